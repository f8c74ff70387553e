/*
 * Wraps creature operations for the server. Ownership changes are stored through Manager and then
 * broadcast to every online client, while interaction and damage are only relayed to all online
 * clients, with no state changed here. CreatureData is the byte form of a creature: a fixed
 * 16-byte header of type and position, then free-form metadata bytes. Its byte-array constructor
 * decodes that form and GetData rebuilds it.
 */
using System;
using System.Text;
using MigblockServer.MainServer;

namespace MigblockServer.Modules.Creature
{
    public static class Core
    {
        public static void UpdateControllingPlayer(ulong creatureID, string newPlayer)
        {
            // The owner is stored before the broadcast, so a GetControllingPlayer lookup made
            // after any client receives the update already returns the new owner.
            Manager.SetControllingPlayer(creatureID, newPlayer);
            foreach(int clientID in UserCache.GetOnlineClientIDs())
            {
                ClientMessenger.UpdateCreatureControllingPlayer(clientID, creatureID, newPlayer);
            }
        }

        public static string GetControllingPlayer(ulong creatureID)
        {
            return Manager.GetControllingPlayer(creatureID);
        }

        public static void CreateCreature(int type, float xPos, float yPos, float zPos)
        {
            // Only type and position are set, so meta_data stays the empty array and GetData on
            // this object yields exactly 16 bytes.
            Manager.MakeNewCreature(
                new CreatureData
                {
                    type = type,
                    x = xPos,
                    y = yPos,
                    z = zPos
                }
                );
        }

        public static void SpawnCreatureToClient(int clientID, ulong creatureID, byte[] data)
        {
            ClientMessenger.SpawnCreatureResponse(clientID, creatureID, data);
        }

        public static void DespawnCreatureToClient(int clientID, ulong creatureID)
        {
            ClientMessenger.DespawnCreatureResponse(clientID, creatureID);
        }

        public static void UpdateCreatureData(ulong creatureID, byte[] newData)
        {
        }

        public static void InteractWithCreature(ulong creatureID, int interactingClientID)
        {
            // Every online client gets the relay, including the one whose ID is passed as
            // interactingClientID.
            foreach(int clientID in UserCache.GetOnlineClientIDs())
            {
                ClientMessenger.InteractCallRelay(clientID, creatureID, interactingClientID);
            }
        }

        public static void DamageCreature(ulong creatureID, int damageAmount)
        {
            foreach(int clientID in UserCache.GetOnlineClientIDs())
            {
                ClientMessenger.AttackCallRelay(clientID, creatureID, damageAmount);
            }
        }
    }

    public class CreatureData
    {
        public int type = 0;
        public float x = 0, y = 0, z = 0;
        public byte[] meta_data = new byte[0];

        public CreatureData()
        {

        }

        /// <summary>
        /// Needs at least 16 bytes, or BitConverter throws before the whole header is read. Offsets
        /// are multiples of sizeof(int), which is 4 and also the width of a float.
        /// </summary>
        public CreatureData(byte[] data)
        {
            type = BitConverter.ToInt32(data, 0 * sizeof(int));
            x = BitConverter.ToSingle(data, 1 * sizeof(int));
            y = BitConverter.ToSingle(data, 2 * sizeof(int));
            z = BitConverter.ToSingle(data, 3 * sizeof(int));

            // Anything past the header is metadata. For example, a 20-byte array leaves 4 bytes
            // copied from offset 16, while an array of exactly 16 bytes keeps the empty default.
            if(data.Length != (4 * sizeof(int)))
            {
                meta_data = new byte[data.Length - (sizeof(int) * 4)];
                Buffer.BlockCopy(data, 4 * sizeof(int), meta_data, 0, data.Length - (sizeof(int) * 4));
            }
        }

        public byte[] GetData()
        {
            // Mirrors the constructor's layout, so new CreatureData(d.GetData()) reproduces type,
            // position and metadata; both sides use the machine's byte order, as BitConverter
            // does.
            byte[] result = new byte[((4 * sizeof(int)) + meta_data.Length)];
            byte[] typeBytes = BitConverter.GetBytes(type);
            byte[] x = BitConverter.GetBytes(this.x);
            byte[] y = BitConverter.GetBytes(this.y);
            byte[] z = BitConverter.GetBytes(this.z);
            // Each BitConverter result is 4 bytes, so one pass fills type at 0–3, x at 4–7, y at
            // 8–11 and z at 12–15.
            for (int i = 0; i < 4; i++)
            {
                result[i] = typeBytes[i];
                result[i + 4] = x[i];
                result[i + 8] = y[i];
                result[i + 12] = z[i];
            }
            for (int i = 0; i < meta_data.Length; i++)
            {
                result[i + (4 * sizeof(int))] = meta_data[i];
            }
            return result;
        }
    }


}
