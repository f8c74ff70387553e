/*
 * Keeps per-client server state in memory: online flags, queued chunk requests, queued outgoing
 * packets, usernames, looks, positions and login addresses. A client ID is an index into the
 * online-flag list, handed out in order from 0 and not reused until ClearAllCache. Going offline
 * only flips the flag, so the other maps keep their entries. Every method takes the one static
 * mutex and releases it in finally, so all collections are seen consistently. Getters return a
 * default instead of throwing when an ID has no entry.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using UnityEngine;

namespace MigblockServer.MainServer
{
    public static class UserCache
    {
        // mutex for thread safety
        static Mutex mutex = new Mutex();

        /// <summary>
        /// This is a per-client FIFO of chunk positions; a client's list is created on its first
        /// request.
        /// </summary>
        static Dictionary<int, List<Vector3Int>> chunkRequestLists = new Dictionary<int, List<Vector3Int>>();

        /// <summary>
        /// Index i holds whether client i is online, and the list's Count is also the next ID to
        /// hand out.
        /// </summary>
        static List<bool> clientStatusList = new List<bool>();

        /// <summary>
        /// This is a per-client FIFO of whole outgoing packets, filled by AddToSendQueue and
        /// drained by PopSendQueue.
        /// </summary>
        static Dictionary<int, List<byte[]>> clientSendQueueLists = new Dictionary<int, List<byte[]>>();

        static Dictionary<int, string> usernameCache = new Dictionary<int, string>();

        static Dictionary<int, byte[]> playerLooksData = new Dictionary<int, byte[]>();

        static Dictionary<int, Vector3Int> playerPosData = new Dictionary<int, Vector3Int>();

        /// <summary>
        /// Filled by SetClientAddress and checked by ClientHasAddress.
        /// </summary>
        static Dictionary<int, IPAddress> clientAddresses = new Dictionary<int, IPAddress>();

        // add chunk request to selected clientIDs list

        public static void AddChunkRequest(int clientID, Vector3Int chunkRequest)
        {
            mutex.WaitOne();

            try
            {
                if (!chunkRequestLists.ContainsKey(clientID))
                {
                    chunkRequestLists.Add(clientID, new List<Vector3Int>());
                }

                // New requests are appended at the end, so PopChunkRequest serves them in arrival
                // order.
                chunkRequestLists[clientID].Add(chunkRequest);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        // get the count of chunk requests for a clientID
        public static int GetChunkRequestCount(int clientID)
        {
            mutex.WaitOne();

            int result = 0;

            try
            {
                if (chunkRequestLists.ContainsKey(clientID))
                {
                    result = chunkRequestLists[clientID].Count;
                }

            }
            finally
            {
                mutex.ReleaseMutex();
            }

            return result;

        }

        public static Vector3Int PopChunkRequest(int clientID)
        {
            mutex.WaitOne();

            // This is also what an empty or unknown queue returns, which looks the same as a
            // request for chunk (0, 0, 0), so check ChunkRequestAvailable first.
            Vector3Int res = new Vector3Int(0, 0, 0);

            try
            {
                if (chunkRequestLists.ContainsKey(clientID) && chunkRequestLists[clientID].Count > 0)
                {
                    res = chunkRequestLists[clientID][0];
                    chunkRequestLists[clientID].RemoveAt(0);
                }

            }
            finally
            {
                // release the mutex
                mutex.ReleaseMutex();
            }

            return res;
        }

        public static bool ChunkRequestAvailable(int clientID)
        {
            mutex.WaitOne();

            bool result = false;

            try
            {
                if (chunkRequestLists.ContainsKey(clientID))
                {
                    result = chunkRequestLists[clientID].Count != 0;
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }

            return result;
        }

        public static int GetNewClientID()
        {
            mutex.WaitOne();

            int newClientID = -1;

            try
            {
                // The new ID equals the list's length before the add, e.g. with three clients ever
                // connected the next one is 3. Its flag starts as online.
                newClientID = clientStatusList.Count;
                clientStatusList.Add(true);

            }
            finally
            {
                mutex.ReleaseMutex();
            }

            return newClientID;

        }

        public static bool ClientIsOnline(int clientID)
        {
            mutex.WaitOne();

            bool result = false;

            try
            {
                // IDs past the end of the list were never handed out and count as offline.
                if (clientStatusList.Count > clientID)
                {
                    result = clientStatusList[clientID];
                }

            }
            finally
            {
                mutex.ReleaseMutex();
            }

            return result;

        }

        public static void SetClientOffline(int clientID)
        {
            mutex.WaitOne();

            try
            {
                // The ID must have come from GetNewClientID. An index past the end throws from the
                // List indexer, and finally still releases the mutex.
                clientStatusList[clientID] = false;
        }
            finally
            {
                mutex.ReleaseMutex();
            }

        }

        public static int OnlineClients()
        {
            mutex.WaitOne();

            int result = 0;

            try
            {
                // Only true flags are counted, so clients that have gone offline are left out;
                // CachedClients gives the total ever allocated.
                for (int i = 0; i < (clientStatusList.Count); i++)
                {
                    if (clientStatusList[i])
                    {
                        result += 1;
                    }
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }

            return result;
        }

        public static int CachedClients()
        {
            mutex.WaitOne();

            int result = 0;

            try
            {
                // This includes offline clients, so it equals the next ID GetNewClientID will
                // return.
                result = clientStatusList.Count;
            }
            finally
            {
                mutex.ReleaseMutex();
            }

            return result;

        }



        public static int[] GetOnlineClientIDs()
        {
            mutex.WaitOne();

            List<int> result = new List<int>();

            try
            {
                // The result is a snapshot array, so a caller's loop is unaffected by clients
                // joining or leaving after the mutex is released.
                for (int i = 0; i < (clientStatusList.Count); i++)
                {
                    if (clientStatusList[i])
                    {
                        result.Add(i);
                    }
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }

            return result.ToArray();
        }

        public static int[] GetClientIDs()
        {
            mutex.WaitOne();

            List<int> result = new List<int>();

            try
            {
                // This returns every ID ever allocated, online or not, in ascending order.
                for (int i = 0; i < (clientStatusList.Count); i++)
                {
                    result.Add(i);
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }

            return result.ToArray();
        }

        public static void AddToSendQueue(int clientID, byte[] sendData)
        {
            mutex.WaitOne();

            try
            {
                if (!clientSendQueueLists.ContainsKey(clientID))
                {
                    clientSendQueueLists.Add(clientID, new List<byte[]>());
                }

                // Queued packets go out in the order they were added, since PopSendQueue takes
                // them from the front.
                clientSendQueueLists[clientID].Add(sendData);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        public static int GetSendQueueCount(int clientID)
        {
            mutex.WaitOne();

            int result = 0;

            try
            {
                if (clientSendQueueLists.ContainsKey(clientID))
                {
                    result = clientSendQueueLists[clientID].Count;
                }

            }
            finally
            {
                mutex.ReleaseMutex();
            }

            return result;

        }



        public static byte[] PopSendQueue(int clientID)
        {
            mutex.WaitOne();

            // An empty array here means nothing was queued, and a caller can't tell it from a
            // queued empty packet.
            byte[] result = new byte[0];

            try
            {
                if (clientSendQueueLists.ContainsKey(clientID) && clientSendQueueLists[clientID].Count > 0)
                {
                    result = clientSendQueueLists[clientID][0];
                    clientSendQueueLists[clientID].RemoveAt(0);
                }

            }
            finally
            {
                mutex.ReleaseMutex();
            }

            return result;
        }

        public static void SetClientUsernameCache(int clientID, string username)
        {
            mutex.WaitOne();

            try
            {
                if (usernameCache.ContainsKey(clientID))
                {
                    usernameCache[clientID] = username;
                }
                else
                {
                    usernameCache.Add(clientID, username);
                }

            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        public static string GetClientUsernameCache(int clientID)
        {
            mutex.WaitOne();

            string result = "";

            try
            {
                if (usernameCache.ContainsKey(clientID))
                {
                    result = usernameCache[clientID];
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }

            return result;
        }

        public static int ClientIDFromUsername(string username)
        {
            mutex.WaitOne();

            int result = -1;

            try
            {

                // The loop has no break, so if several IDs hold the name, the last one enumerated
                // wins; -1 means none.
                foreach (KeyValuePair<int, string> kvp in usernameCache)
                {
                    if (kvp.Value == username)
                    {
                        result = kvp.Key;
                    }
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }

            return result;
        }

        public static bool ClientOnlineByUsername(string username)
        {
            mutex.WaitOne();

            bool result = false;

            try
            {
                foreach (KeyValuePair<int, string> kvp in usernameCache)
                {
                    if (kvp.Value == username)
                    {
                        // Each matching ID overwrites result, so when several IDs share one name,
                        // the last one enumerated decides.
                        if (clientStatusList.Count > kvp.Key)
                        {
                            result = clientStatusList[kvp.Key];
                        }
                    }
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }

            return result;

        }

        public static void SetPlayerLooks(int clientID, byte[] data)
        {
            mutex.WaitOne();

            try
            {
                if (playerLooksData.ContainsKey(clientID))
                {
                    playerLooksData[clientID] = data;
                }
                else
                {
                    playerLooksData.Add(clientID, data);
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        public static byte[] GetPlayerLooks(int clientID)
        {
            mutex.WaitOne();

            try
            {
                if (playerLooksData.ContainsKey(clientID))
                {
                    // A return inside try still runs finally, so the mutex is released after the
                    // value is read. The stored array itself is handed out.
                    return playerLooksData[clientID];

                }
                else
                {
                    return new byte[0];
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        public static void SetPlayerPos(int clientID, Vector3Int pos)
        {
            mutex.WaitOne();

            try
            {
                if (playerPosData.ContainsKey(clientID))
                {
                    playerPosData[clientID] = pos;
                }
                else
                {
                    playerPosData.Add(clientID, pos);
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        public static Vector3Int GetPlayerPos(int clientID)
        {
            mutex.WaitOne();

            try
            {
                if (playerPosData.ContainsKey(clientID))
                {
                    return playerPosData[clientID];

                }
                else
                {
                    // A client with no reported position reads as the origin.
                    return new Vector3Int(0, 0, 0);
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        // The address a client logged in from; its chunk connection must come from there too.
        public static void SetClientAddress(int clientID, IPAddress address)
        {
            mutex.WaitOne();

            try
            {
                clientAddresses[clientID] = address;
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        public static bool ClientHasAddress(int clientID, IPAddress address)
        {
            mutex.WaitOne();

            try
            {
                // This is false for an ID with no stored address; otherwise IPAddress.Equals
                // compares the addresses by value.
                return clientAddresses.ContainsKey(clientID) && clientAddresses[clientID].Equals(address);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        public static void ClearAllCache()
        {
            mutex.WaitOne();

            try
            {
                // Clearing clientStatusList also resets ID allocation, so the next GetNewClientID
                // returns 0 again.
                chunkRequestLists.Clear();
                clientSendQueueLists.Clear();
                usernameCache.Clear();
                clientStatusList.Clear();
                playerLooksData.Clear();
                playerPosData.Clear();
                clientAddresses.Clear();
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }
    }





}
