/*
 * Tracks the position within the year and the number of whole years, and derives the winter flag
 * that pauses crop growth. Each Tick adds 5 to epoch. A year is 4*60*60*10 = 144000 units, ten
 * times the day length of DayNightClock, or 28800 ticks; after that epoch returns to 0 and year
 * goes up by one. The values are kept in solas_epoch.data and solas_cycle.data, written on the
 * same 34-tick save schedule as the day-night clock.
 */
using UnityEngine;
using System;
using System.IO;
using System.Threading;

using MigblockServer.MainServer;

namespace MigblockServer.Modules.Clock
{
    public static class SeasonClock
    {
        private static Mutex mutex = new();

        /// <summary>
        /// The first save comes on the 2nd tick, then one every 34 ticks after each reset to 32.
        /// </summary>
        private static int saveTimer = 0;

        // Season //

        private static int epoch = 0;

        private static ulong year = 0;

        // ---------------------------------- //

        public static void Start()
        {
            Load();
            Logging.Log("SeasonClock", "Year Count: " + year.ToString());
        }

        /// <summary>
        /// Besides advancing the clock, Tick rewrites GlobalRuntimeValues.isWinter at its end: the
        /// year fraction times 3 is rounded, and a result of 2 means winter. Epoch 72000 gives 1.5,
        /// which Mathf.RoundToInt rounds to the even value 2. Winter therefore starts halfway
        /// through the year and lasts until the product passes about 2.5, near epoch 120000. Epoch
        /// 0 gives 0, and late-year values round to 3. Start does not set the flag.
        /// </summary>
        public static void Tick()
        {
            mutex.WaitOne();
            try
            {
                epoch += 5;
                // Exact wrap: from 0 in steps of 5 the epoch hits 144000 and is reset to 0.
                if(epoch >= 4*60*60*10)
                {
                    epoch = 0;
                    year++;
                }
                if(saveTimer < 0)
                {
                    // Save re-enters the mutex that Tick already holds, which a Mutex allows for
                    // its owning thread.
                    Save();
                    saveTimer = 32;
                }
                else
                {
                    saveTimer--;
                }
                // Set Global Variables
                GlobalRuntimeValues.isWinter = Mathf.RoundToInt(epoch/(4*60*60*10f)*3f) == 2;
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
                if(!File.Exists(GlobalRuntimeValues.WorldName+"/data/solas_epoch.data"))
                {
                    epoch = 0;
                }
                else
                {
                    // Reads 4 bytes in machine byte order, as Save writes them.
                    epoch = BitConverter.ToInt32(File.ReadAllBytes(GlobalRuntimeValues.WorldName+"/data/solas_epoch.data"),0);
                }

                if(!File.Exists(GlobalRuntimeValues.WorldName+"/data/solas_cycle.data"))
                {
                    year = 0;
                }
                else
                {
                    // Reads 8 bytes for the ulong year count.
                    year = BitConverter.ToUInt64(File.ReadAllBytes(GlobalRuntimeValues.WorldName+"/data/solas_cycle.data"),0);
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
                File.WriteAllBytes(GlobalRuntimeValues.WorldName+"/data/solas_epoch.data",BitConverter.GetBytes(epoch));
                File.WriteAllBytes(GlobalRuntimeValues.WorldName+"/data/solas_cycle.data",BitConverter.GetBytes(year));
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

        public static ulong GetYear()
        {
            ulong value = 0;
            mutex.WaitOne();
            try
            {
                value = year;
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            return(value);
        }
    }
}
