/*
 * Checks a login against the per-user file under the world's useraccountdata folder, and creates
 * that file on first login. Passphrases are kept as a random salt and a PBKDF2 hash. An older file
 * holding the plain passphrase is accepted by plain comparison and then rewritten in hashed form.
 * All of it runs under one static mutex, so two logins for the same name can't both create the
 * account.
 */
using System;
using System.IO;
using System.Security.Cryptography;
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
                // The folder is created on first use, so the existence check and the write below
                // find a directory.
                EnsureDirectory(path);
                string folder = path;
                path += "/" + username;


                if (!IsInsideFolder(path, folder))
                {
                    result = false;
                }
                else if (File.Exists(path))
                {
                    // An account saved before hashing holds its plain passphrase, which can't hold
                    // '%' (the login's separator) as a saved hash does; it is hashed at its next
                    // login.
                    string saved = File.ReadAllText(path);
                    bool hashed = saved.Contains('%');
                    // A hashed record is checked by recomputing the hash with its stored salt.
                    if (hashed ? MatchesHash(saved, passphrase) : saved == passphrase)
                    {
                        if (!hashed) { File.WriteAllText(path, HashPassphrase(passphrase)); }
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    // An unknown username is registered with the given passphrase and counts as a
                    // successful login.
                    File.WriteAllText(path, HashPassphrase(passphrase));
                    result = true;
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }

            return result;
        }

        // Saved as salt%hash, both in Base64.
        private static string HashPassphrase(string passphrase)
        {
            byte[] salt = new byte[16];
            // A fresh 16-byte salt for each save means the same passphrase gives a different
            // record each time.
            RandomNumberGenerator.Fill(salt);
            return Convert.ToBase64String(salt) + "%" + Convert.ToBase64String(Hash(passphrase, salt));
        }

        private static bool MatchesHash(string saved, string passphrase)
        {
            string[] parts = saved.Split('%');
            // Part 0 is the salt and part 1 the stored hash. FixedTimeEquals compares them in time
            // that doesn't depend on where they differ.
            return CryptographicOperations.FixedTimeEquals(Convert.FromBase64String(parts[1]), Hash(passphrase, Convert.FromBase64String(parts[0])));
        }

        private static byte[] Hash(string passphrase, byte[] salt)
        {
            // This is PBKDF2 with SHA-256 and 100,000 iterations, yielding a 32-byte hash. Saving
            // and checking both come through here, so they always use the same settings.
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(passphrase, salt, 100000, HashAlgorithmName.SHA256))
            {
                return pbkdf2.GetBytes(32);
            }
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
