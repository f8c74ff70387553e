/*
 * Manages a corpse's stowage file and open-lock, following the same pattern as the chest contents.
 * GetCorpseContents reads stowage_<id>.mbc and locks the corpse to the requesting username.
 * SetCorpseContents replaces the file and clears the lock, and LockCycle regularly clears locks
 * held by users who are offline. A stored payload of exactly 26 bytes instead removes the corpse:
 * its stowage and display files, its sync entry and its entity. One mutex serializes every
 * operation here.
 */
using System;
using System.Collections.Generic;
using MigblockServer.SaveManagement;
using System.Threading;
using System.IO;

namespace MigblockServer.MainServer.Corpse {
    public static class Contents {
        /// <summary>
        /// Maps a corpse ID to the username holding it. An empty string means unlocked.
        /// </summary>
        private static Dictionary<string, string> corpseLocks = new Dictionary<string, string>();

        private static void LockCorpse(string corpseID, string username) {
            if (corpseLocks.ContainsKey(corpseID)) {
                corpseLocks[corpseID] = username;
            } else {
                corpseLocks.Add(corpseID, username);
            }
        }

        private static void UnlockCorpse(string corpseID) {
            if (corpseLocks.ContainsKey(corpseID)) {
                corpseLocks[corpseID] = "";
            } else {
                corpseLocks.Add(corpseID, "");
            }
        }

        private static bool CorpseIsLocked(string corpseID) {
            return (corpseLocks.ContainsKey(corpseID) && corpseLocks[corpseID] != "");
        }

        private static bool IsInFolder(string folder, string filename) {
            // Adds a trailing separator and resolves ".." so that only paths inside the folder
            // pass.
            string baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(filename).StartsWith(baseDir, StringComparison.Ordinal);
        }

        /// <summary>
        /// The sweep runs on every 33rd LockCycle call.
        /// </summary>
        private static int lockCheck = 0;
        public static void LockCycle() {
            mutex.WaitOne();
            try {
                lockCheck += 1;

                if (lockCheck > 32) {
                    lockCheck = 0;

                    // Keys are gathered first because the dictionary cannot be changed during the
                    // foreach.
                    List<string> removeKeys = new List<string>();

                    foreach (KeyValuePair<string, string> entry in corpseLocks) {
                        if (entry.Value != "" && !UserCache.ClientOnlineByUsername(entry.Value)) {
                            Logging.Log("CorpseContainers", "Cleared Loose CorpseLock: "+entry.Value);
                            removeKeys.Add(entry.Key);
                        }
                    }

                    for (int i = 0; i < removeKeys.Count; i++) {
                        UnlockCorpse(removeKeys[i]);
                    }
                }
            } finally {
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Sets locked to true and returns an empty array if anyone holds the corpse. Otherwise it
        /// locks the corpse to username and returns the stowage bytes, or an empty array if the
        /// file is missing or its path is refused.
        /// </summary>
        public static byte[] GetCorpseContents(string corpseID, string username, ref bool locked) {
            mutex.WaitOne();
            byte[] data = new byte[0];
            try {
                if (!CorpseIsLocked(corpseID)) {
                    string filename = GlobalRuntimeValues.WorldName+"/corpses/stowage_"+corpseID+".mbc";

                    if (IsInFolder(GlobalRuntimeValues.WorldName+"/corpses", filename) && File.Exists(filename)) {
                        data = File.ReadAllBytes(filename);
                    }

                    LockCorpse(corpseID, username);

                    locked = false;
                } else {
                    locked = true;
                }
            } finally {
                mutex.ReleaseMutex();
            }
            return data;
        }

        public static void SetCorpseContents(string corpseID, byte[] corpseData) {
            mutex.WaitOne();
            try {

                string filename = GlobalRuntimeValues.WorldName+"/corpses/stowage_"+corpseID+".mbc";
                string displayFilename = GlobalRuntimeValues.WorldName+"/corpses/display_"+corpseID+".mbd";

                // Both paths must stay inside corpses before any file is touched.
                if (IsInFolder(GlobalRuntimeValues.WorldName+"/corpses", filename) && IsInFolder(GlobalRuntimeValues.WorldName+"/corpses", displayFilename)) {
                    if (File.Exists(filename)) {
                        File.Delete(filename);
                    }

                    // With exactly 26 bytes, no new stowage is written, since the old one was
                    // already deleted. The display file, the sync entry and the entity are then
                    // removed. Any other length is stored as the new stowage.
                    if (corpseData.Length == 26) {
                        File.Delete(displayFilename);
                        Modules.Entity.Corpse.Syncing.RemFromSync(corpseID);
                        Modules.Entity.Manager.DestroyEntity(corpseID);
                    } else {
                        File.WriteAllBytes(filename, corpseData);
                    }
                }

                // Runs on every path, including a refused path or the corpse being removed.
                UnlockCorpse(corpseID);
            } finally {
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// This mutex is separate from the chest and Serialization mutexes, so operations guarded
        /// by one do not wait on the others.
        /// </summary>
        private static Mutex mutex = new Mutex();
    }
}
