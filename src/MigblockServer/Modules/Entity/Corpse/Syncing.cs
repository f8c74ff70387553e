/*
 * Streams corpses to players by proximity, using a saved map of corpse key to world position that
 * is checked on every fourth tick. Each online client is sent an entity create when it comes
 * within 256 units of a corpse, and a destroy when it moves away again. A per-client cache of
 * positions already sent keeps a corpse from being spawned twice for the same client. AddToSync
 * and RemFromSync edit the map under the same mutex the sync pass holds, and write the whole map
 * to disk after each change. Start must run first to load the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using UltimateSerializer;
using MigblockServer.MainServer;
using UnityEngine;

namespace MigblockServer.Modules.Entity.Corpse
{
    public static class Syncing
    {
        /// <summary>
        /// Counts RunSync calls; the sync pass only runs when this reaches 4.
        /// </summary>
        static int timer = 0;
        /// <summary>
        /// Maps a client ID to the corpse positions that client has already been sent a create for.
        /// </summary>
        static Dictionary<int, List<Vector3Int>> viewCache = new Dictionary<int, List<Vector3Int>>();
        static Dictionary<string, Vector3Int> syncList = new Dictionary<string, Vector3Int>();
        static Mutex syncList_Mutex = new Mutex();

        public static void Start()
        {
            LoadList();
        }

        public static void RunSync()
        {
            // With nobody connected the cache is dropped, so players who join later are sent every
            // nearby corpse afresh.
            if(UserCache.CachedClients() == 0) { if(viewCache.Count != 0) { viewCache.Clear(); } }

            timer++;

            // Example: calls one to three return early with timer at 1, 2 and 3; the fourth call
            // resets it to 0 and runs the pass.
            if(timer == 4)
            {
                timer = 0;
            }
            else
            {
                return;
            }

            syncList_Mutex.WaitOne();

            try
            {
                foreach(KeyValuePair<string, Vector3Int> entry in syncList)
                {
                    Vector3Int point = entry.Value;
                    string key = entry.Key;
                    foreach(int clientID in UserCache.GetOnlineClientIDs())
                    {
                        // A client seen for the first time gets an empty list, so every corpse in
                        // range is new to it.
                        if(!viewCache.ContainsKey(clientID))
                        {
                            viewCache.Add(clientID, new List<Vector3Int>());
                        }

                        // The test is strictly under 256, so a corpse exactly 256 away counts as
                        // out of range.
                        if(DistanceGet(point, UserCache.GetPlayerPos(clientID)) < 256)
                        {
                            if (!viewCache[clientID].Contains(point))
                            {
                                viewCache[clientID].Add(point);
                                // The corpse's serialized data is read again by its key each time
                                // the corpse enters a client's view.
                                Entity.Manager.CreateEntity(clientID, EntityTypes.Corpse, MigblockServer.MainServer.Corpse.Serialization.ReadCorpse(key));
                            }
                        }
                        else if(viewCache[clientID].Contains(point))
                        {
                            // Only clients that were sent a create get a destroy, so staying out
                            // of range does not repeat it.
                            viewCache[clientID].Remove(point);
                            Entity.Manager.DestroyEntity(clientID, key);
                        }
                    }
                }
            }
            finally
            {
                syncList_Mutex.ReleaseMutex();
            }
        }

        private static double DistanceGet(Vector3Int p1, Vector3Int p2)
        {
            Vector3Int off = new Vector3Int(p1.x - p2.x, p1.y - p2.y, p1.z - p2.z);
            // Plain Euclidean distance; for example, (0,0,0) to (3,4,0) gives 5.
            return (float)Math.Sqrt((off.x * off.x) + (off.y * off.y) + (off.z * off.z));
        }

        public static void AddToSync(string key, Vector3Int pos)
        {
            syncList_Mutex.WaitOne();
            try
            {
                // A key already present is left alone, keeping its first position and skipping the
                // save.
                if(!syncList.ContainsKey(key))
                {
                    syncList.Add(key, pos);
                    SaveList();
                }
            }
            finally
            {
                syncList_Mutex.ReleaseMutex();
            }
        }

        public static void RemFromSync(string key)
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

        private static void LoadList()
        {
            // The file sits under the world's folder. With no file the map starts empty, and a
            // load replaces the whole map object.
            string path = $"{GlobalRuntimeValues.WorldName}/data/corpseList.dat";
            if(File.Exists(path))
            {
                syncList = USerialization.Deserialize<Dictionary<string, Vector3Int>>(File.ReadAllBytes(path));
                return;
            }

            syncList = new Dictionary<string, Vector3Int>();
        }

        private static void SaveList()
        {
            string path = $"{GlobalRuntimeValues.WorldName}/data/corpseList.dat";
            byte[] data = USerialization.Serialize(syncList);
            File.WriteAllBytes(path, data);
        }
    }
}
