/*
 * Loads server settings from server-properties.ucsd into GlobalRuntimeValues, creating the file
 * first when it is absent. Each setting is looked up by key. A missing key has its default added
 * to the parsed dictionary and sets GlobalRuntimeValues.FailedToLoadConfig, and if that flag is
 * set once all keys are read, the whole dictionary is written back to the file. On a first run the
 * generated file holds only a header line, so every key is missing and the rewrite fills in all
 * defaults.
 */
using System.Collections.Generic;
using System.IO;

namespace MigblockServer
{
	public static class ConfigManager
	{
		public static void LoadProperties()
		{
			Logging.Log("ConfigManager","Loading Properties...");
			if(File.Exists("server-properties.ucsd"))
			{
				Logging.Log("ConfigManager","server-properties.ucsd found! Reading...");
				ReadConfigFile();
			}
			else
			{
				// GenerateConfigFile must come before ReadConfigFile so that there is a file to
				// read.
				Logging.Log("ConfigManager","server-properties.ucsd not found! Generating Defaults...");
				GenerateConfigFile();
				ReadConfigFile();
			}
			Logging.Log("ConfigManager","Successfully Loaded Properties!");
		}

		/// <summary>
		/// On a missing key the ref target is left untouched, so the field keeps whatever it
		/// already held; defaultValue only goes into the dictionary for the write-back.
		/// </summary>
		private static void LoadProperty(ref string value,string key,ref Dictionary<string,string> properties,string defaultValue)
		{
			if(properties.ContainsKey(key))
			{
				value = properties[key];
				Logging.Log("ConfigManager","Loaded: '"+key+"' as '"+value+"'.");
			}
			else
			{
				properties.Add(key,defaultValue);
				Logging.Log("ConfigManager","Failed to Load: '"+key+"' use default: '"+defaultValue+"'.");
				GlobalRuntimeValues.FailedToLoadConfig = true;
			}
		}

		private static void LoadProperty(ref int value,string key,ref Dictionary<string,string> properties,int defaultValue)
		{
			if(properties.ContainsKey(key))
			{
				// int.Parse throws FormatException or OverflowException on a malformed value, and
				// nothing here catches it.
				value = int.Parse(properties[key]);
				Logging.Log("ConfigManager","Loaded: '"+key+"' as '"+value+"'.");
			}
			else
			{
				properties.Add(key,defaultValue+"");
				Logging.Log("ConfigManager","Failed to Load: '"+key+"' use default: '"+defaultValue+"'.");
				GlobalRuntimeValues.FailedToLoadConfig = true;
			}
		}

		private static void LoadProperty(ref float value,string key,ref Dictionary<string,string> properties,float defaultValue)
		{
			if(properties.ContainsKey(key))
			{
				// float.Parse uses the current culture, so a value such as 0.00282 may parse
				// differently or fail where the decimal separator is a comma.
				value = float.Parse(properties[key]);
				Logging.Log("ConfigManager","Loaded: '"+key+"' as '"+value+"'.");
			}
			else
			{
				properties.Add(key,defaultValue+"");
				Logging.Log("ConfigManager","Failed to Load: '"+key+"' use default: '"+defaultValue+"'.");
				GlobalRuntimeValues.FailedToLoadConfig = true;
			}
		}

		private static void ReadConfigFile()
		{
			var testDict = UCSDLib.UCSD.ReadUCSD_Dictionary("server-properties.ucsd");
			LoadProperty(ref GlobalRuntimeValues.HostAddress,"HOST_ADDRESS",ref testDict,"0.0.0.0");
			LoadProperty(ref GlobalRuntimeValues.HostPort,"HOST_PORT",ref testDict,47747);
			LoadProperty(ref GlobalRuntimeValues.HostUdpPort,"HOST_UDP_PORT",ref testDict,47787);
			LoadProperty(ref GlobalRuntimeValues.WorldName,"WORLD_NAME",ref testDict,"world");
			LoadProperty(ref GlobalRuntimeValues.SaveRate,"SAVE_RATE",ref testDict,16384);
			LoadProperty(ref GlobalRuntimeValues.BlockUpdateRate,"BLOCK_UPDATE_RATE",ref testDict,4096);
			LoadProperty(ref GlobalRuntimeValues.SectorGarbageCollectorRate,"CHUNK_GARBAGE_COLLECTION_RATE",ref testDict,131072);
			LoadProperty(ref GlobalRuntimeValues.BiomeScale,"BIOME_SCALE",ref testDict,0.00282f);
			LoadProperty(ref GlobalRuntimeValues.ServerInscription,"SERVER_INSCRIPTION",ref testDict,"Migblock Server.");
			LoadProperty(ref GlobalRuntimeValues.cropRate,"CROP_GROWTH_RATE",ref testDict,1);

			// Checked after every key has been read, so a single write covers all missing keys;
			// the flag is only ever set, never cleared, here.
			if(GlobalRuntimeValues.FailedToLoadConfig)
			{
				UCSDLib.UCSD.WriteUCSD("server-properties.ucsd",testDict);
			}
		}

		private static void GenerateConfigFile()
		{
			List<string> lines = new List<string>{"#Migblock Server Configuration File"};
			UCSDLib.UCSD.WriteUCSD("server-properties.ucsd",lines);
		}
	}
}
