/*
 * Decides which clients have been sent which creatures. The positions of all synced creatures are
 * kept in a dictionary saved to data/creatureList.dat. viewCache remembers, per client id, the
 * creatures already spawned to that client. Every fourth RunSync call compares each creature with
 * each online client. A creature within range that the client has not been sent is spawned with
 * its stored data, and one out of range that was sent is despawned. syncList_Mutex guards the
 * position list during a pass and during changes.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;
using System.Threading;
using UltimateSerializer;

using MigblockServer.MainServer;

namespace MigblockServer.Modules.Creature
{
    public static class Syncing
    {

        // ---------------------------------- //

        private static int timer = 0;

        /// <summary>
        /// Per client id, the creature ids already spawned to that client. Entries are created on
        /// demand during a pass, and the whole map is cleared when no clients are cached.
        /// </summary>
        private static Dictionary<int, List<ulong>> viewCache = new ();

        // ---------------------------------- //

        private static Dictionary<ulong, Vector3Int> syncList = new();
        /// <summary>
        /// Guards syncList and is held for the whole sync pass, so additions and removals wait
        /// until a pass ends.
        /// </summary>
        private static Mutex syncList_Mutex = new Mutex();

        // ---------------------------------- //

        public static void Start()
        {
            LoadList();
        }

        public static void RunSync()
        {
            // Runs on every call, before the tick gate. With no cached clients the whole cache is
            // dropped, so a client that later gets an old id starts with nothing marked as already
            // sent.
            if(UserCache.CachedClients() == 0 && viewCache.Count != 0){viewCache.Clear();}
            timer++;
            // timer counts calls from 1 to 4. Only every fourth call does the sync work, and then
            // the counter restarts at 0.
            if(timer != 4){return;}else{timer=0;}
            syncList_Mutex.WaitOne();
            try
            {
                foreach(ulong creatureID in syncList.Keys)
                {
                    foreach(int clientID in UserCache.GetOnlineClientIDs())
                    {
                        // The client's list is created the first time the client is seen, so the
                        // lookups below always find it.
                        if(!viewCache.ContainsKey(clientID)){viewCache.Add(clientID,new());}
                        // DistanceGet returns the true straight-line distance, not its square, so
                        // the limit is 16*16 = 256 blocks. Example: a creature at (0,0,0) and a
                        // player at (200,0,100) are sqrt(50000) ≈ 223.6 apart, which is under 256,
                        // so the creature is spawned.
                        if(DistanceGet(syncList[creatureID], UserCache.GetPlayerPos(clientID)) < 16*16)
                        {
                            if(!viewCache[clientID].Contains(creatureID))
                            {
                                viewCache[clientID].Add(creatureID);
                                // The spawn sends the bytes from Manager.GetCreatureData, which
                                // are null if the creature has no data file.
                                Core.SpawnCreatureToClient(clientID, creatureID, Manager.GetCreatureData(creatureID));
                            }
                        }
                        else
                        {
                            if(viewCache[clientID].Contains(creatureID))
                            {
                                viewCache[clientID].Remove(creatureID);
                                Core.DespawnCreatureToClient(clientID, creatureID);
                            }
                        }
                    }
                }
            }
            finally
            {
                syncList_Mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Euclidean distance: the squares of the integer differences are summed, the root is taken
        /// in double, narrowed to float, and returned as double.
        /// </summary>
        private static double DistanceGet(Vector3Int p1, Vector3Int p2)
        {
            Vector3Int value = new Vector3Int(p1.x-p2.x,p1.y-p2.y,p1.z-p2.z);
            return((float)Math.Sqrt(value.x*value.x + value.y*value.y + value.z*value.z));
        }

        /// <summary>
        /// Adds a creature only if its id is new; an existing id keeps its stored position. The
        /// list is saved to disk only when something was added.
        /// </summary>
        public static void AddToSync(ulong key, Vector3Int pos)
        {
            syncList_Mutex.WaitOne();
            try
            {
                if(!syncList.ContainsKey(key))
                {
                    syncList.Add(key,pos);
                    SaveList();
                }
            }
            finally
            {
                syncList_Mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Removing an unknown id does nothing, and a real removal is saved at once.
        /// </summary>
        public static void RemFromSync(ulong key)
        {
            syncList_Mutex.WaitOne();
            try
            {
                if(syncList.ContainsKey(key))
                {
                    syncList.Remove(key);
                    SaveList();
                }
            }
            finally
            {
                syncList_Mutex.ReleaseMutex();
            }
        }

        // ---------------------------------- //

        private static void LoadList()
        {
            string savePath = GlobalRuntimeValues.WorldName+"/data/creatureList.dat";
            if(File.Exists(savePath))
            {
                syncList = USerialization.Deserialize<Dictionary<ulong,Vector3Int>>(File.ReadAllBytes(savePath));
            }
            else
            {
                syncList = new Dictionary<ulong,Vector3Int>();
            }
        }

        /// <summary>
        /// Serializes and writes the whole dictionary. Both callers hold syncList_Mutex around this
        /// call.
        /// </summary>
        private static void SaveList()
        {
            string savePath = GlobalRuntimeValues.WorldName+"/data/creatureList.dat";
            byte[] serializedData = USerialization.Serialize(syncList);
            File.WriteAllBytes(savePath, serializedData);
        }
    }
}
