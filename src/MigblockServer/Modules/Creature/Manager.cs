/*
 * Creates and stores creatures. Each one gets a number from a counter kept in data/creatureID.dat,
 * and its data bytes live in their own creatures/<id>.mbcd file under the world folder.
 * MakeNewCreature allocates the id, writes the data and registers the creature's position with
 * Syncing so that nearby clients can be sent it. The other public methods overwrite or read a
 * creature's file and keep an in-memory map from creature id to a player name. One mutex wraps
 * every public method.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;

using MigblockServer;
using MigblockServer.MainServer;
using UnityEngine;

namespace MigblockServer.Modules.Creature
{
    public static class Manager
    {

        // ---------------------------------- //

        private static Mutex mutex = new Mutex();

        // ---------------------------------- //

        private static Dictionary<ulong,string> controllingPlayers = new();

        // ---------------------------------- //

        private static ulong GenerateNewID()
        {
            // Returns the stored value and writes that value plus one back, so ids start at 0 when
            // the file is missing. Example: a file holding 7 yields id 7 and then holds 8. This
            // method does not lock; its caller in this file, MakeNewCreature, holds the mutex
            // around it.
            string creatureIDFile = GlobalRuntimeValues.WorldName+"/data/creatureID.dat";
            ulong prevCreatureID = 0;
            if(File.Exists(creatureIDFile))
            {
                prevCreatureID = BitConverter.ToUInt64(File.ReadAllBytes(creatureIDFile),0);
            }
            File.WriteAllBytes(creatureIDFile, BitConverter.GetBytes(prevCreatureID+1));
            return prevCreatureID;
        }

        // ---------------------------------- //

        private static void SaveCreatureData(ulong creatureID, byte[] data)
        {
            // Replaces the whole file. File.WriteAllBytes does not create the creatures folder, so
            // that folder must already exist.
            File.WriteAllBytes(GlobalRuntimeValues.WorldName+"/creatures/"+creatureID.ToString()+".mbcd", data);
        }

        private static byte[] LoadCreatureData(ulong creatureID)
        {
           string creatureDataPath = GlobalRuntimeValues.WorldName+"/creatures/"+creatureID.ToString()+".mbcd";
           // Returns null rather than throwing when a creature has no file, and GetCreatureData
           // passes that null on.
           if(!File.Exists(creatureDataPath)){return(null);}else{return(File.ReadAllBytes(creatureDataPath));}
        }


        // --- Public --- //

        public static ulong MakeNewCreature(CreatureData creatureData)
        {
            mutex.WaitOne();
            try
            {
                ulong creatureID = GenerateNewID();
                SaveCreatureData(creatureID, creatureData.GetData());
                // The (int) casts drop any fractional part of the coordinates toward zero, so the
                // synced position is a whole block. Syncing keeps the first position registered
                // for an id.
                Modules.Creature.Syncing.AddToSync(creatureID, new Vector3Int((int)creatureData.x, (int)creatureData.y, (int)creatureData.z));
                return(creatureID);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Overwrites the creature's file only; its synced position is left unchanged.
        /// </summary>
        public static void SetCreatureData(ulong creatureID, byte[] newData)
        {
            mutex.WaitOne();
            try
            {
                SaveCreatureData(creatureID, newData);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        public static byte[] GetCreatureData(ulong creatureID)
        {
            mutex.WaitOne();
            try
            {
                return(LoadCreatureData(creatureID));
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Adds or replaces the name for the creature. This map is kept in memory and is not
        /// written to disk here.
        /// </summary>
        public static void SetControllingPlayer(ulong creatureID, string playerUsername)
        {
            mutex.WaitOne();
            try
            {
                if(controllingPlayers.ContainsKey(creatureID))
                {
                    controllingPlayers[creatureID] = playerUsername;
                }
                else
                {
                    controllingPlayers.Add(creatureID, playerUsername);
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        public static string GetControllingPlayer(ulong creatureID)
        {
            // An unknown creature id yields an empty string, not null.
            string controllingPlayer = "";
            mutex.WaitOne();
            try
            {
                if(controllingPlayers.ContainsKey(creatureID))
                {
                    controllingPlayer = controllingPlayers[creatureID];
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            return(controllingPlayer);
        }

    }
}
