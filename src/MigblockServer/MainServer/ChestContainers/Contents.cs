/*
 * Stores chest contents as files under the world's chests folder and lets one user hold a chest
 * open at a time. GetChestContents reads a chest and locks it to the requesting username.
 * SetChestContents writes the new data and clears the lock, and LockCycle regularly clears locks
 * whose holders are no longer online. All three hold the same mutex, so the lock map and the chest
 * files are changed by one thread at a time.
 */
using System;
using System.Collections.Generic;
using MigblockServer.SaveManagement;
using System.Threading;
using System.IO;

namespace MigblockServer.MainServer.ChestContainers {
    public static class Contents {
        /// <summary>
        /// Maps a chest ID to the username holding it. An empty string means unlocked, and entries
        /// are blanked, never removed.
        /// </summary>
        private static Dictionary<string, string> chestLocks = new Dictionary<string, string>();

        private static void LockChest(string chestID, string username) {
            if (chestLocks.ContainsKey(chestID)) {
                chestLocks[chestID] = username;
            } else {
                chestLocks.Add(chestID, username);
            }
        }

        private static void UnlockChest(string chestID) {
            if (chestLocks.ContainsKey(chestID)) {
                chestLocks[chestID] = "";
            } else {
                chestLocks.Add(chestID, "");
            }
        }

        private static bool ChestIsLocked(string chestID) {
            return (chestLocks.ContainsKey(chestID) && chestLocks[chestID] != "");
        }

        private static bool IsInFolder(string folder, string filename) {
            // The trailing separator stops a sibling such as "chests2" from matching "chests".
            // GetFullPath resolves "..", so an ID that climbs out of the folder is refused.
            string baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(filename).StartsWith(baseDir, StringComparison.Ordinal);
        }

        /// <summary>
        /// Counts LockCycle calls, so the sweep runs on every 33rd call.
        /// </summary>
        private static int lockCheck = 0;
        public static void LockCycle() {
            mutex.WaitOne();
            try {
                lockCheck += 1;

                if (lockCheck > 32) {
                    lockCheck = 0;

                    // Keys are collected first because a Dictionary cannot be changed while it is
                    // enumerated.
                    List<string> removeKeys = new List<string>();

                    foreach (KeyValuePair<string, string> entry in chestLocks) {
                        if (entry.Value != "" && !UserCache.ClientOnlineByUsername(entry.Value)) {
                            Logging.Log("ChestContainers", "Cleared Loose ChestLock: "+entry.Value);
                            removeKeys.Add(entry.Key);
                        }
                    }

                    for (int i = 0; i < removeKeys.Count; i++) {
                        UnlockChest(removeKeys[i]);
                    }
                }
            } finally {
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Sets locked to true and returns an empty array when any user already holds the chest,
        /// including the caller. Otherwise it locks the chest to username and returns the file's
        /// bytes, or an empty array when the file is missing or its path is refused.
        /// </summary>
        public static byte[] GetChestContents(string chestID, string username, ref bool locked) {
            mutex.WaitOne();
            byte[] data = new byte[0];
            try {
                if (!ChestIsLocked(chestID)) {
                    string filename = GlobalRuntimeValues.WorldName+"/chests/"+chestID+".mbc";

                    if (IsInFolder(GlobalRuntimeValues.WorldName+"/chests", filename) && File.Exists(filename)) {
                        data = File.ReadAllBytes(filename);
                    }

                    LockChest(chestID, username);

                    locked = false;
                } else {
                    locked = true;
                }
            } finally {
                mutex.ReleaseMutex();
            }
            return data;
        }

        /// <summary>
        /// Clears the lock whoever held it, and even when the path is refused and nothing is
        /// written.
        /// </summary>
        public static void SetChestContents(string chestID, byte[] chestData) {
            mutex.WaitOne();
            try {
                string filename = GlobalRuntimeValues.WorldName+"/chests/"+chestID+".mbc";

                if (IsInFolder(GlobalRuntimeValues.WorldName+"/chests", filename)) {
                    if (File.Exists(filename)) {
                        File.Delete(filename);
                    }

                    File.WriteAllBytes(filename, chestData);
                }

                UnlockChest(chestID);
            } finally {
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Static field initializers run before any static method is called, so the mutex exists
        /// before its first use even though it is declared last.
        /// </summary>
        private static Mutex mutex = new Mutex();
    }
}
