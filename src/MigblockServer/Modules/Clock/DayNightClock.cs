/*
 * Keeps the time of day and the count of whole days, and stores both in the world's data folder.
 * Each Tick adds 5 to epoch under the mutex. At 4*60*60 = 14400 the epoch returns to 0 and
 * dayCount goes up by one, so a day lasts 2880 ticks. Start loads the saved values before logging
 * the day count, and the getters read them under the same mutex.
 */
using UnityEngine;
using System;
using System.IO;
using System.Threading;

using MigblockServer.MainServer;

namespace MigblockServer.Modules.Clock
{
    public static class DayNightClock
    {
        private static Mutex mutex = new();

        /// <summary>
        /// Starts at 0, and a save happens when it drops below 0, so the first save is on the 2nd
        /// tick. Resetting it to 32 then puts 34 ticks between saves.
        /// </summary>
        private static int saveTimer = 0;

        // Day / Night //

        private static int epoch = 0;

        /// <summary>
        /// Whole days elapsed. Tick only ever adds one to it, at each epoch wrap.
        /// </summary>
        private static ulong dayCount = 0;

        // ---------------------------------- //

        public static void Start()
        {
            Load();
            Logging.Log("DayNightClock", "Day Count: " + dayCount.ToString());
        }

        public static void Tick()
        {
            mutex.WaitOne();
            try
            {
                epoch += 5;
                // The epoch is reset to 0 rather than reduced by 14400. Starting from 0 in steps
                // of 5, it lands exactly on 14400, so no time is lost.
                if(epoch >= 4*60*60)
                {
                    epoch = 0;
                    dayCount++;
                }
                if(saveTimer < 0)
                {
                    // Save takes the mutex again while Tick already holds it. A Mutex can be
                    // re-entered by its owning thread, and every WaitOne is matched by a
                    // ReleaseMutex, so this call does not block.
                    Save();
                    saveTimer = 32;
                }
                else
                {
                    saveTimer--;
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        // ---------------------------------- //

        private static void Load()
        {
            mutex.WaitOne();
            try
            {
                if(!File.Exists(GlobalRuntimeValues.WorldName+"/data/sun_epoch.data"))
                {
                    epoch = 0;
                }
                else
                {
                    // BitConverter reads the first 4 bytes in the machine's byte order, the same
                    // layout Save writes with GetBytes(int).
                    epoch = BitConverter.ToInt32(File.ReadAllBytes(GlobalRuntimeValues.WorldName+"/data/sun_epoch.data"),0);
                }

                if(!File.Exists(GlobalRuntimeValues.WorldName+"/data/sun_cycle.data"))
                {
                    dayCount = 0;
                }
                else
                {
                    // Reads 8 bytes, matching GetBytes(ulong) in Save.
                    dayCount = BitConverter.ToUInt64(File.ReadAllBytes(GlobalRuntimeValues.WorldName+"/data/sun_cycle.data"),0);
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        private static void Save()
        {
            mutex.WaitOne();
            try
            {
                // Both files are overwritten on each save: sun_epoch.data holds 4 bytes and
                // sun_cycle.data holds 8.
                File.WriteAllBytes(GlobalRuntimeValues.WorldName+"/data/sun_epoch.data",BitConverter.GetBytes(epoch));
                File.WriteAllBytes(GlobalRuntimeValues.WorldName+"/data/sun_cycle.data",BitConverter.GetBytes(dayCount));
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        // --- Getter --- //

        public static int GetEpoch()
        {
            // Reading under the mutex means the value is never caught in the middle of a Tick
            // update.
            int value = 0;
            mutex.WaitOne();
            try
            {
                value = epoch;
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            return(value);
        }

        public static ulong GetDayCount()
        {
            ulong value = 0;
            mutex.WaitOne();
            try
            {
                value = dayCount;
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            return(value);
        }
    }
}
