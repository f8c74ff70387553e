using UnityEngine;

namespace MigblockServer
{
	/// <summary>
	/// A field keeps its initial value here when its key is missing from the settings file, since
	/// LoadProperty does not assign the default.
	/// </summary>
	public static class GlobalRuntimeValues
	{
		public static bool FailedToStartServer = false;	// Set to true if server cannot start for some reason.
		public static bool FailedToLoadConfig = false;	// Set to true if a config file failed to fully load.
		/// <summary>
		/// Checked by the main loop before each iteration, so a running iteration completes first.
		/// </summary>
		public static bool ShouldStop = false;			// Set to true by the server whenever the game wants to shut down.
		public static string WorldName = "world";		// Set by .ucsd file.
		public static string HostAddress = "0.0.0.0";	// Set by .ucsd file.
		public static string ServerVersion = "";		// Set by the Unity engine on load.
		public static string ServerInscription = "";	// Set by .ucsd file.
		public static bool isWinter = false;
		public static int HostPort = 47747;				// Set by .ucsd file.
		/// <summary>
		/// Set by .ucsd file.
		/// </summary>
		public static int HostUdpPort = 47787;
		public static int SaveRate = 16384;					// Set by .ucsd file.
		/// <summary>
		/// Milliseconds slept between main-loop iterations. Not read from the settings file.
		/// </summary>
		public static int TickRate = 500;
		public static int BlockUpdateRate = 4096;			//set by .ucsd file
		public static int SectorGarbageCollectorRate = 131072;	// Set by .ucsd file.
		public static float BiomeScale = 0.00282f;			// Set by .ucsd file.
		public static int generationSeed = 1205;
		/// <summary>
		/// Set by .ucsd file.
		/// </summary>
		public static int cropRate = 1;
		public static int expireRate = 1;
	}
}
