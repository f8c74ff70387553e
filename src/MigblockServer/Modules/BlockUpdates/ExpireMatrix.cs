/*
 * Turns blocks into air after a delay. Each node pairs a block position with a countdown, and
 * AddNode queues one and saves at once. Every Tick, in any season, lowers each queued node by
 * GlobalRuntimeValues.expireRate and replaces its block with Air once the count reaches zero or
 * less. The queue, its mutex, its data/expirations.data file and its save schedule work the same
 * way as the crop queue.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using MigblockServer;
using MigblockServer.MainServer;
using UltimateSerializer;
using UnityEngine;

namespace MigblockServer.Modules.BlockUpdates
{
    public static class ExpireMatrix
    {
        private static Mutex mutex = new Mutex();

        [Serializable]
        public class ExpiryNode
        {
            public Vector3Int pos;
            /// <summary>
            /// Worked example: a timer of 100 with an expireRate of 10 sets the block to Air on the
            /// 10th pass. A starting timer of 0 or less still waits for the next pass, since the
            /// check comes after the subtraction.
            /// </summary>
            public int timer;
        }

        private static List<ExpiryNode> simCache = new();

        /// <summary>
        /// Counts passes between saves: the first save comes on the 11th pass, then one every 9th
        /// pass.
        /// </summary>
        private static int saveTimer = 10;

        // ---------------------------------- //

        private static void Load()
        {
            if(File.Exists(GlobalRuntimeValues.WorldName+"/data/expirations.data"))
            {
                simCache = USerialization.Deserialize<List<ExpiryNode>>(File.ReadAllBytes(GlobalRuntimeValues.WorldName+"/data/expirations.data"));
            }
            else
            {
                simCache = new List<ExpiryNode>();
            }
        }

        private static void Save()
        {
            mutex.WaitOne();
            try
            {
                // An empty queue deletes the file, so a later Load starts from an empty list.
                if(simCache.Count==0)
                {
                    if(File.Exists(GlobalRuntimeValues.WorldName+"/data/expirations.data"))
                    {
                        File.Delete(GlobalRuntimeValues.WorldName+"/data/expirations.data");
                    }
                }
                else
                {
                    File.WriteAllBytes(GlobalRuntimeValues.WorldName+"/data/expirations.data",USerialization.Serialize(simCache));
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        private static void AddCell(ExpiryNode cell)
        {
            mutex.WaitOne();
            try
            {
                simCache.Add(cell);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        private static ExpiryNode PopCell()
        {
            ExpiryNode cell;
            mutex.WaitOne();
            try
            {
                cell = simCache[0];
                simCache.RemoveAt(0);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            return(cell);
        }

        // ---------------------------------- //

        public static void AddNode(Vector3Int pos, int timer)
        {
            // The node is saved immediately so that a pending removal survives a restart.
            AddCell(new ExpiryNode(){pos=pos,timer=timer});
            Save();
        }

        public static void Start()
        {
            Load();
        }

        public static void Tick()
        {
            Simulate();
        }

        private static void Simulate()
        {
            int count=0;
            mutex.WaitOne();
            try
            {
                count = simCache.Count;
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            // Only the nodes queued when the pass started are processed, because nodes re-added
            // here or added by AddNode go to the back.
            for(int i = 0; i < count; i++)
            {
                ExpiryNode cell = PopCell();
                cell.timer-=GlobalRuntimeValues.expireRate;
                if(cell.timer <= 0)
                {
                    // The block is set to Air without checking what it is, and the node is not
                    // re-queued, so each node fires once.
                    MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(cell.pos.x,cell.pos.y,cell.pos.z,BlockID.Air);
                }
                else
                {
                    AddCell(cell);
                }
            }
            if(saveTimer <= 0)
            {
                Save();
                saveTimer = 8;
            }
            else
            {
                saveTimer--;
            }
        }
    }
}
