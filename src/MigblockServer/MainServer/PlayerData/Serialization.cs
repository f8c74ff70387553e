/*
 * Loads and saves each player's raw save bytes as a file under the world's playerdata folder,
 * named after the username with no extension. Both calls take the class's own static mutex and
 * release it in finally. Both ignore any username whose path resolves outside that folder.
 */
using System;
using System.IO;
using System.Threading;
namespace MigblockServer.MainServer.PlayerData
{
    public static class Serialization
    {
        static Mutex mutex = new Mutex();
        public static byte[] LoadPlayerData(string username)
        {
            mutex.WaitOne();
            // This stays null for a missing or rejected name, unlike the metadata store, which
            // gives an empty array.
            byte[] result = null;

            try
            {
                string savePath = GlobalRuntimeValues.WorldName + "/playerdata/" + username;

                if (IsInsideFolder(savePath, GlobalRuntimeValues.WorldName + "/playerdata") && File.Exists(savePath))
                {
                    result = File.ReadAllBytes(savePath);
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }

            return result;
        }

        public static void SavePlayerData(string username, byte[] playerData)
        {
            mutex.WaitOne();
            try
            {
                string path = GlobalRuntimeValues.WorldName + "/playerdata/" + username;

                if (!IsInsideFolder(path, GlobalRuntimeValues.WorldName + "/playerdata"))
                {
                    return;
                }

                // Any old file is removed first and the new bytes are written in its place, all
                // under the mutex.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                File.WriteAllBytes(path, playerData);
            }
            finally
            {
                mutex.ReleaseMutex();
            }

        }

        private static bool IsInsideFolder(string path, string folder)
        {
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.Ordinal);
        }
    }
}
