/*
 * Stores and loads byte blobs as files under the world's metadata folder, one file per key, named
 * after the key with the .mbmd extension. Reads and writes take the same static mutex, so a read
 * never sees a write half done. Both refuse any key whose path resolves outside that folder.
 */
using System;
using System.IO;
using System.Threading;

namespace MigblockServer.MainServer.MetaData
{
    public static class FetchsNet
    {
        /// <summary>
        /// GetMetaData and SetMetaData share this mutex, and each releases it in a finally block,
        /// so a failing file call still frees it.
        /// </summary>
        static Mutex mutex = new Mutex();
        public static byte[] GetMetaData(string metaDataKey)
        {
            mutex.WaitOne();

            // This stays empty when the key is missing or rejected, so callers get the same result
            // as for an empty file.
            byte[] result = new byte[0];
            try
            {
                string path = GlobalRuntimeValues.WorldName + "/metadata/" + metaDataKey + ".mbmd";
                if (IsInsideFolder(path, GlobalRuntimeValues.WorldName + "/metadata") && File.Exists(path))
                {
                    result = File.ReadAllBytes(path);
                }

            }
            finally
            {
                mutex.ReleaseMutex();
            }
            return result;
        }

        public static void SetMetaData(string metaDataKey, byte[] data)
        {
            mutex.WaitOne();

            try
            {
                string path = GlobalRuntimeValues.WorldName + "/metadata/" + metaDataKey + ".mbmd";

                if (!IsInsideFolder(path, GlobalRuntimeValues.WorldName + "/metadata"))
                {
                    return;
                }

                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                File.WriteAllBytes(path, data);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        private static bool IsInsideFolder(string path, string folder)
        {
            // The trailing separator keeps a sibling such as metadata2 from passing as inside
            // metadata. A key like ../x resolves to the world folder itself and fails the prefix
            // check.
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.Ordinal);
        }
    }
}
