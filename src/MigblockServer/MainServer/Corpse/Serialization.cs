/*
 * Reads and writes a corpse's display_<key>.mbd file, one call at a time under its own mutex. Both
 * methods refuse any key whose path would fall outside the world's corpses folder.
 */
using System;
using System.Threading;
using System.IO;

namespace MigblockServer.MainServer.Corpse {
    public static class Serialization {
        private static Mutex mutex = new Mutex();

        private static bool IsInFolder(string folder, string filename) {
            string baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(filename).StartsWith(baseDir, StringComparison.Ordinal);
        }

        /// <summary>
        /// Returns null, not an empty array, when the file is missing or the path is refused.
        /// </summary>
        public static byte[] ReadCorpse(string key) {
            mutex.WaitOne();
            byte[] data = null;
            try {
                string filename = GlobalRuntimeValues.WorldName+"/corpses/display_"+key+".mbd";

                if (IsInFolder(GlobalRuntimeValues.WorldName+"/corpses", filename) && File.Exists(filename)) {
                    data = File.ReadAllBytes(filename);
                }
            } finally {
                mutex.ReleaseMutex();
            }
            return data;
        }

        /// <summary>
        /// Any existing file is deleted first and then rewritten with corpseData.
        /// </summary>
        public static void WriteCorpse(string key, byte[] corpseData) {
            mutex.WaitOne();
            try {
                string filename = GlobalRuntimeValues.WorldName+"/corpses/display_"+key+".mbd";

                // On a refused path it returns without writing, and the finally block still
                // releases the mutex.
                if (!IsInFolder(GlobalRuntimeValues.WorldName+"/corpses", filename)) {
                    return;
                }

                if (File.Exists(filename)) {
                    File.Delete(filename);
                }

                File.WriteAllBytes(filename, corpseData);
            } finally {
                mutex.ReleaseMutex();
            }
        }
    }
}
