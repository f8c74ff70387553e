/*
 * Prepares the world save's folder layout, loads the generation seed and triggers periodic chunk
 * saves. CheckSave creates any missing folder and a default seed file. Running it before LoadSeed
 * guarantees the seed file exists to parse. SaveCycle is meant to be called once per tick and
 * counts down by TickRate until a save is due.
 */
using MigblockServer.ChunkCache;
using System.IO;
using System;

namespace MigblockServer.SaveManagement {
    public static class SaveManager {
        /// <summary>
        /// A countdown in the same units as TickRate. It starts at 4096 and is set to SaveRate
        /// after each expiry.
        /// </summary>
        private static int saveCounter = 4096;

        private static void CheckDirectory(string directoryName) {
            if (!Directory.Exists(directoryName)) {
                Logging.Log("SaveManager", "Directory '"+directoryName+"' was missing! It was created.");
                Directory.CreateDirectory(directoryName);
            }
        }
        private static void CheckTextFile(string fileName, string defaultContents) {
            if (!File.Exists(fileName)) {
                Logging.Log("SaveManager", "File '"+fileName+"' was missing! It was created with defaults.");
                File.WriteAllText(fileName, defaultContents);
            }
        }

        public static void CheckSave() {
            Logging.Log("SaveManager", "Checking Save '"+GlobalRuntimeValues.WorldName+"'...");

            CheckDirectory(GlobalRuntimeValues.WorldName);
            CheckDirectory(GlobalRuntimeValues.WorldName+"/area");
            CheckDirectory(GlobalRuntimeValues.WorldName+"/useraccountdata");
            CheckDirectory(GlobalRuntimeValues.WorldName+"/playerdata");
            CheckDirectory(GlobalRuntimeValues.WorldName+"/chests");
            CheckDirectory(GlobalRuntimeValues.WorldName+"/corpses");
            CheckDirectory(GlobalRuntimeValues.WorldName+"/data");
            CheckDirectory(GlobalRuntimeValues.WorldName+"/metadata");
            CheckDirectory(GlobalRuntimeValues.WorldName+"/creatures");
            // The seed is stored as text. LoadSeed parses it with Int32.Parse, which throws on
            // anything that is not an integer.
            CheckTextFile(GlobalRuntimeValues.WorldName+"/seed.data", "128");

            Logging.Log("SaveManager", "Check successfull, save is ready!");
        }

        public static void LoadSeed() {
            string filename = GlobalRuntimeValues.WorldName+"/seed.data";

            if (File.Exists(filename)) {
                GlobalRuntimeValues.generationSeed = Int32.Parse(File.ReadAllText(filename));
                Logging.Log("SaveManager", "Loaded World Generation Seed: "+GlobalRuntimeValues.generationSeed);
            } else {
                Logging.Log("SaveManager", "World Seed File Not Found, Default Seed '1205' Will Be Used!");
            }
        }

        public static void SaveCycle() {
            // If TickRate were 50, the 82nd call would bring 4096 to -4 and trigger the first
            // check.
            saveCounter -= GlobalRuntimeValues.TickRate;
            if (saveCounter <= 0) {
                saveCounter = GlobalRuntimeValues.SaveRate;

                // The counter has already been reset, so when nothing is unsaved the next check
                // still waits a full SaveRate.
                if (ChunkManager.GetUnsavedCount() == 0) {
                    return;
                }

                ChunkManager.RunSave();
            }
        }
    }
}
