using System;
using System.IO;
using System.Threading;



namespace MigblockServer.MainServer.UserAccountManager
{
    public static class Accounting
    {
        static Mutex mutex = new Mutex();
        public static bool CheckCredentials(string username, string passphrase)
        {

            mutex.WaitOne();

            bool result = false;


            try
            {
                string path = GlobalRuntimeValues.WorldName + "/useraccountdata";
                EnsureDirectory(path);
                string folder = path;
                path += "/" + username;


                if (!IsInsideFolder(path, folder))
                {
                    result = false;
                }
                else if (File.Exists(path))
                {
                    if (File.ReadAllText(path) == passphrase)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    File.WriteAllText(path, passphrase);
                    result = true;
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }

            return result;
        }

        private static bool IsInsideFolder(string path, string folder)
        {
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.Ordinal);
        }

        private static void EnsureDirectory(string directoryName)
        {
            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }
        }
    }





}
