/*
 * Starts and ticks the server's game modules, wrapping each call in its own try so that one
 * module's exception is logged and the rest still run. InitiateSystems starts five modules, and
 * SimulateTick ticks four of them in the same order, without Warphenge.
 */
using System;

using MigblockServer.Modules.BlockUpdates;
using MigblockServer.Modules.Entity;
using MigblockServer.Modules.Clock;
using MigblockServer.Modules.Creature;
using MigblockServer.Modules.Warphenge;

namespace MigblockServer
{
	public static class CoreMethods
	{
		public static void InitiateSystems()
		{
			try
			{
				Modules.BlockUpdates.Core.Start(); //Block Update System
			}
			catch(Exception e)
			{
				QLog(e.Message);
			}
			try
			{
				Modules.Entity.Core.Start();
			}
			catch(Exception e)
			{
				QLog(e.Message);
			}
			try
			{
				Modules.Clock.Core.Start();
			}
			catch(Exception e)
			{
				QLog(e.Message);
			}
			try
			{
				Modules.Creature.TickMaster.Start();
			}
			catch(Exception e)
			{
				QLog(e.Message);
			}
			try
			{
				Modules.Warphenge.Core.Start();
			}
			catch(Exception e)
			{
				QLog(e.Message);
			}
		}

		public static void SimulateTick()
		{
			try
			{
				// Block updates tick first in each cycle, before entities, the clock and
				// creatures.
				Modules.BlockUpdates.Core.TickCycle(); //Block Update tick
			}
			catch(Exception e)
			{
				QLog(e.Message);
			}

			try
			{
				Modules.Entity.Core.Tick();
			}
			catch(Exception e)
			{
				QLog(e.Message);
			}
			try
			{
				Modules.Clock.Core.Tick();
			}
			catch(Exception e)
			{
				QLog(e.Message);
			}
			try
			{
				Modules.Creature.TickMaster.Tick();
			}
			catch(Exception e)
			{
				QLog(e.Message);
			}
		}

		/// <summary>
		/// Logs only the exception message, with no stack trace or module name.
		/// </summary>
		private static void QLog(string msg)
		{
			Logging.Log("CoreMethods: ERROR: "+msg);
		}
	}
}
