/*
 * Keeps a registry of warphenges keyed by block position, each with a network name and a comment,
 * and saves it to a file in the world's data folder. GetWarphengeData looks up the henge at a
 * position, creating one on the default network if none exists. It then returns every henge on
 * that same network as length-prefixed records, gzip-compressed. SetWarphengeData decodes a client
 * record, stores or replaces it by the position it carries, and rewrites the file. All dictionary
 * access outside Load goes through one mutex, and Start must be called to load the file before
 * anything else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading;
using UnityEngine;

namespace MigblockServer.Modules.Warphenge
{
    public static class Core
    {
        /// <summary>
        /// Guards hengeList across Add, both Gets and Save.
        /// </summary>
        private static Mutex mutex = new Mutex();
        private static Dictionary<Vector3Int, WarphengeData> hengeList = new Dictionary<Vector3Int, WarphengeData>();

        public static void Start()
        {
            Load();
        }

        private static void Load()
        {
            // Without a saved file the registry starts empty; this load takes no lock.
            if (File.Exists(GlobalRuntimeValues.WorldName + "/data/warphengebank.data"))
            {
                hengeList =
                    UltimateSerializer.USerialization.Deserialize<Dictionary<Vector3Int, WarphengeData>>(
                    File.ReadAllBytes(GlobalRuntimeValues.WorldName + "/data/warphengebank.data"));
            }
            else
            {
                hengeList = new Dictionary<Vector3Int, WarphengeData>();
            }
        }

        private static void Save()
        {
            mutex.WaitOne();

            try
            {
                Logging.Log("MigblockServer.Modules.Warphenge.Core.Save(): " +
                    $"hengeList.Count == {hengeList.Count}");

                // An empty registry deletes the file instead of writing one, so the next Load also
                // starts empty.
                if (hengeList.Count == 0)
                {
                    if (File.Exists(GlobalRuntimeValues.WorldName + "/data/warphengebank.data"))
                    {
                        File.Delete(GlobalRuntimeValues.WorldName + "/data/warphengebank.data");
                    }

                    return;
                }

                File.WriteAllBytes(GlobalRuntimeValues.WorldName + "/data/warphengebank.data",
                    UltimateSerializer.USerialization.Serialize(hengeList));
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        private static void Add(WarphengeData henge)
        {
            mutex.WaitOne();

            try
            {
                // Position is the key, so a record for a known position replaces the old henge.
                if (hengeList.ContainsKey(henge.pos))
                {
                    hengeList[henge.pos] = henge; // Simple assignment
                    return;
                }

                hengeList.Add(henge.pos, henge);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        private static WarphengeData Get(Vector3Int key)
        {
            mutex.WaitOne();

            try
            {
                // An unknown position gets a new henge on the "default" network. It is kept in
                // memory and only reaches the file at the next Save.
                if (!hengeList.ContainsKey(key))
                {
                    WarphengeData newHenge = new WarphengeData();
                    newHenge.network = "default";
                    newHenge.pos = key;
                    hengeList.Add(newHenge.pos, newHenge);
                    return newHenge;
                }

                return hengeList[key];
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        private static WarphengeData[] Get(string networkKey)
        {
            mutex.WaitOne();

            try
            {
                List<WarphengeData> matchedNetwork = new List<WarphengeData>();

                // A linear scan over all henges; the result includes the henge whose network was
                // asked for.
                foreach (WarphengeData henge in hengeList.Values)
                {
                    if (henge.network == networkKey)
                    {
                        matchedNetwork.Add(henge);
                    }
                }

                return matchedNetwork.ToArray();
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }


        public static byte[] GetWarphengeData(int x, int y, int z)
        {
            WarphengeData inQuestion = Get(new Vector3Int(x, y, z));

            WarphengeData[] networkHenges = Get(inQuestion.network);

            List<byte> sendingData = new List<byte>();

            foreach (WarphengeData data in networkHenges)
            {
                byte[] hengeBytes = data.Get();
                // Each record is prefixed with its length as 2 bytes so the reader can split them.
                // For example, records of 20 and 25 bytes give 2+20+2+25 = 49 bytes before
                // compression.
                foreach (byte b in BitConverter.GetBytes((ushort)hengeBytes.Length))
                {
                    sendingData.Add(b);
                }
                foreach (byte b in hengeBytes)
                {
                    sendingData.Add(b);
                }
            }

            return CompressionUtility.GZipCompression.Compress(sendingData.ToArray());
        }

        public static void SetWarphengeData(int x, int y, int z, byte[] data)
        {
            // The key is the position encoded inside data, not the x, y and z arguments.
            Add(new WarphengeData(data));

            Save();
        }
    }

    [Serializable]
    public class WarphengeData
    {
        public Vector3Int pos = new Vector3Int(0, 0, 0);
        public string comment = "";
        public string network = "";

        public WarphengeData(){}
        public WarphengeData(byte[] data)
        {
            Set(data);
        }

        /// <summary>
        /// Layout: x, y and z as 4-byte ints at 0, 4 and 8, then a 2-byte comment length at 12 with
        /// the comment from 14, then a 2-byte network length and the network. Example: comment "ab"
        /// and network "x" put the network length at 16 and the network byte at 18, 19 bytes in
        /// all.
        /// </summary>
        public void Set(byte[] data)
        {
            pos.x = BitConverter.ToInt32(data, 0);
            pos.y = BitConverter.ToInt32(data, 4);
            pos.z = BitConverter.ToInt32(data, 8);

            byte[] commentBytes = new byte[BitConverter.ToUInt16(data, 12)]; // Each text is sent after its 2 byte length
            Buffer.BlockCopy(data, 14, commentBytes, 0, commentBytes.Length);
            comment = Encoding.ASCII.GetString(commentBytes);

            // The network length sits right after the comment, so its offset moves with the
            // comment's length.
            byte[] networkBytes = new byte[BitConverter.ToUInt16(data, 14 + commentBytes.Length)];
            Buffer.BlockCopy(data, 16 + commentBytes.Length, networkBytes, 0, networkBytes.Length);
            network = Encoding.ASCII.GetString(networkBytes);
        }

        public byte[] Get()
        {
            // ASCII encoding turns any non-ASCII character into '?', so such text does not survive
            // a round trip.
            byte[] commentBytes = Encoding.ASCII.GetBytes(comment);
            byte[] networkBytes = Encoding.ASCII.GetBytes(network);

            // 16 fixed bytes: 12 for the position and 2 for each length prefix.
            byte[] result = new byte[(4 * 4) + commentBytes.Length + networkBytes.Length];
            Buffer.BlockCopy(BitConverter.GetBytes(pos.x), 0, result, 0, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(pos.y), 0, result, 4, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(pos.z), 0, result, 8, 4);
            Buffer.BlockCopy(BitConverter.GetBytes((ushort)commentBytes.Length), 0, result, 12, 2);
            Buffer.BlockCopy(commentBytes, 0, result, 12 + 2, commentBytes.Length);
            Buffer.BlockCopy(BitConverter.GetBytes((ushort)networkBytes.Length), 0, result, 12 + 2 + commentBytes.Length, 2);
            Buffer.BlockCopy(networkBytes, 0, result, 12 + 4 + commentBytes.Length, networkBytes.Length);

            return result;
        }
    }
}
