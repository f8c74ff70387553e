/*
 * Boots the server when Unity loads: Unity calls OnRuntimeMethodLoad, which starts logging,
 * records environment details and hands off to a separate thread running MainLoop. MainLoop loads
 * the configuration, save data and seed, starts the server core and helper loops, then repeats
 * saving, sector cleanup, container lock cycles and module ticks until
 * GlobalRuntimeValues.ShouldStop is set.
 */
using System;
using System.IO;
using System.Threading;
using System.Linq;
using UnityEngine;
using MigblockServer.SaveManagement;
using MigblockServer.Pinging;
using MigblockServer.Modules.BlockUpdates;
using MigblockServer.UdpServer;

namespace MigblockServer
{
	public static class Main
	{
		[RuntimeInitializeOnLoadMethod]
		public static void OnRuntimeMethodLoad()
		{
			GlobalRuntimeValues.ServerVersion = Application.version;
			
			Logging.StartNewLog();
			Logging.Log("Main","Logging Started.");
			LogInfo();
			// A new Thread is a foreground thread by default, so it keeps the process alive until
			// MainLoop returns.
			Thread major = new Thread(() => { MainLoop(); });
			major.Start();
		}

		private static void MainLoop()
		{
			ConfigManager.LoadProperties();

			SaveManager.CheckSave();
			
			SaveManager.LoadSeed();

			ServerCore.StartServerCore();
			GrassUpdateLoop.StartLoop();

			Icon.Load(); // Load the server icon

			// On failure, ShouldStop is raised and MainLoop returns before the tick loop is
			// entered.
			if(GlobalRuntimeValues.FailedToStartServer)
			{
				Logging.Log("Main","Server Not Started, Quitting...");
				GlobalRuntimeValues.ShouldStop = true;
				return;
			}
			FireBackHandler.StartLoop();

			File.WriteAllText("init",DateTime.Now.ToString());

			CoreMethods.InitiateSystems();
			Logging.Log("Main","Server started!");
			while(!GlobalRuntimeValues.ShouldStop)
			{
				// Any exception is logged and the loop continues, but the remaining steps of that
				// pass are skipped.
				try
				{
					// Sleeps before the work, so each pass takes TickRate (500 ms by default) plus
					// the time the work takes.
					Thread.Sleep(GlobalRuntimeValues.TickRate);

					SaveManager.SaveCycle();

					Modules.SectorGarbageCollection.SectorGarbageCollector.CollectionCycle();
					MainServer.ChestContainers.Contents.LockCycle();
					MainServer.Corpse.Contents.LockCycle();

					CoreMethods.SimulateTick();
				}
				catch(Exception e)
				{
					Logging.Log("Main: ERROR: "+e.Message);
				}
			}
			Logging.Log("Shutting down the server!");
		}

		private static void LogInfo()
		{
			// Unity
			Logging.Log("Running Migblock Server Version: "+Application.version);
			Logging.Log("Compiled from Unity Build: "+Application.unityVersion);
			Logging.Log("Running on: "+Application.platform);

			// C#
			Logging.Log("OS: "+Environment.OSVersion);
			// Reports amd64 for any 64-bit operating system and i386 otherwise.
			Logging.Log("Machine Type: "+(Environment.Is64BitOperatingSystem?"amd64":"i386"));
			Logging.Log("Machine Name: "+Environment.MachineName);
			Logging.Log("Running in CLI: "+Environment.CommandLine);
			Logging.Log("Running in C# Build: "+Environment.Version);
			Logging.Log("Working Set: "+Environment.WorkingSet);
			Logging.Log("Working in: "+Environment.CurrentDirectory);
		}
	}
}
