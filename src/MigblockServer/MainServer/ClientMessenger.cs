/*
 * Builds server-to-client packets and queues them for one client. Each method returns at once if
 * the target is offline, so a message to a client that has left is dropped without error.
 * Otherwise it lays out a 4-byte PacketTypes value followed by the payload, in the machine's byte
 * order, and adds it to that client's queue in UserCache. SendLoop later puts a length prefix in
 * front of each packet. A string or byte block at the end carries no length field, except the key
 * in SendMetaData, so its size is whatever remains of the frame.
 */
using MigblockServer.MainServer.PlayerJoinLeave;
using System;
using System.Text;

namespace MigblockServer.MainServer
{
    public static class ClientMessenger
    {
        /// <summary>
        /// Queues the buffer unchanged, so the caller must already have placed the 4-byte packet
        /// type at its start.
        /// </summary>
        public static void SendBuffer(int targetClientID, byte[] buffer)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            UserCache.AddToSendQueue(targetClientID, buffer);
        }        
        public static void SendChatMessage(int targetClientID, string chatMessage)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            // Sized by character count; ASCII encodes each character as one byte, so this matches
            // messageBytes. For example, "hi" gives a 6-byte packet with the type in bytes 0-3 and
            // the text in bytes 4-5.
            byte[] buffer = new byte[chatMessage.Length + 4];

            byte[] packetType = BitConverter.GetBytes(PacketTypes.ChatMessageResponse);

            for (int i = 0; i < 4; i++)
            {
                buffer[i] = packetType[i];
            }

            byte[] messageBytes = Encoding.ASCII.GetBytes(chatMessage);

            for (int i = 0; i < chatMessage.Length; i++)
            {
                buffer[i + 4] = messageBytes[i];
            }

            UserCache.AddToSendQueue(targetClientID, buffer);
        }
        /// <summary>
        /// Builds an 18-byte packet: type in 0-3, x in 4-7, y in 8-11, z in 12-15 and the block ID
        /// in 16-17.
        /// </summary>
        public static void SendBlockEdit(int targetClientID, int x, int y, int z, ushort id)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] type = BitConverter.GetBytes(PacketTypes.BlockEditResponse);
            byte[] px = BitConverter.GetBytes(x);
            byte[] py = BitConverter.GetBytes(y);
            byte[] pz = BitConverter.GetBytes(z);
            byte[] pid= BitConverter.GetBytes(id);

            byte[] data = new byte[18];

            for (int i = 0; i < 4; i++)
            {
                data[i] = type[i];
                data[i + 4] = px[i];
                data[i + 8] = py[i];
                data[i + 12] = pz[i];
            }

            // The ushort ID is only two bytes, so it is copied by its own loop after the four-byte
            // fields.
            for (int i = 0; i < 2; i++)
            {
                data[i + 16] = pid[i];
            }

            UserCache.AddToSendQueue(targetClientID, data);
        }
        /// <summary>
        /// The player data is copied unchanged after the type, so 20 bytes of data give a 24-byte
        /// packet.
        /// </summary>
        public static void SendPlayerData(int targetClientID, byte[] playerData)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] type = BitConverter.GetBytes(PacketTypes.UpdatePlayerDataResponse);

            byte[] data = new byte[playerData.Length + 4];

            for (int i = 0; i < 4; i++)
            {
                data[i] = type[i];
            }

            for (int i = 0; i < playerData.Length; i++)
            {
                data[i + 4] = playerData[i];
            }

            UserCache.AddToSendQueue(targetClientID, data);
        }

        /// <summary>
        /// Framed the same way as SendPlayerData, under the chest contents type.
        /// </summary>
        public static void SendChestData(int targetClientID, byte[] chestData)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] type = BitConverter.GetBytes(PacketTypes.ChestContentsResponse);

            byte[] data = new byte[chestData.Length + 4];

            for (int i = 0; i < 4; i++)
            {
                data[i] = type[i];
            }

            for (int i = 0; i < chestData.Length; i++)
            {
                data[i + 4] = chestData[i];
            }

            UserCache.AddToSendQueue(targetClientID, data);
        }
        /// <summary>
        /// Layout is the type in 0-3, then x, y and z at offsets 4, 8 and 12, then the sound name
        /// as ASCII from byte 16 to the end. An empty name leaves a 16-byte packet.
        /// </summary>
        public static void SendSound(int targetClientID, int x, int y, int z, string sound)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] packetType = BitConverter.GetBytes(PacketTypes.PlaySoundResponse);
            byte[] soundStringAsBytes = Encoding.ASCII.GetBytes(sound);
            byte[] xx = BitConverter.GetBytes(x);
            byte[] yy = BitConverter.GetBytes(y);
            byte[] zz = BitConverter.GetBytes(z);


            byte[] data = new byte[16 + soundStringAsBytes.Length];

            for (int i = 0; i < 4; i++)
            {
                data[i] = packetType[i];
                data[i + 4] = xx[i];
                data[i + 8] = yy[i];
                data[i + 12] = zz[i];
            }

            for (int i = 0; i < soundStringAsBytes.Length; i++)
            {
                data[i + 16] = soundStringAsBytes[i];
            }
            
            UserCache.AddToSendQueue(targetClientID, data);
        }

        /// <summary>
        /// Layout is the type in 0-3, the entity type in 4-7 and the entity data from byte 8, so 10
        /// data bytes give 18 bytes in all.
        /// </summary>
        public static void EntityCreate(int targetClientID, int entityType, byte[] entityData)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] type = BitConverter.GetBytes(PacketTypes.CreateEntityResponse);
            byte[] entityTypeBytes = BitConverter.GetBytes(entityType);

            byte[] buffer = new byte[entityData.Length + 8];

            for (int i = 0; i < 4; i++)
            {
                buffer[i] = type[i];
                buffer[i + 4] = entityTypeBytes[i];
            }

            for (int i = 0; i < entityData.Length; i++)
            {
                buffer[i + 8] = entityData[i];
            }

            UserCache.AddToSendQueue(targetClientID, buffer);
        }
        /// <summary>
        /// The ASCII key fills everything after the 4-byte type, so an empty key gives a 4-byte
        /// packet.
        /// </summary>
        public static void EntityDestroy(int targetClientID, string entityKey)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] type = BitConverter.GetBytes(PacketTypes.DestroyEntityResponse);

            byte[] keyBytes = Encoding.ASCII.GetBytes(entityKey);

            byte[] buffer = new byte[keyBytes.Length + 4];

            for (int i = 0; i < 4; i++)
            {
                buffer[i] = type[i];
            }

            for (int i = 0; i < keyBytes.Length; i++)
            {
                buffer[i + 4] = keyBytes[i];
            }

            UserCache.AddToSendQueue(targetClientID, buffer);
        }

        /// <summary>
        /// The corpse data is copied unchanged after the type, with the same framing as chest data.
        /// </summary>
        public static void SendCorpseData(int targetClientID, byte[] corpseData)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] type = BitConverter.GetBytes(PacketTypes.CorpseContentsResponse);

            byte[] buffer = new byte[corpseData.Length + 4];

            for (int i = 0; i < 4; i++)
            {
                buffer[i] = type[i];
            }

            for (int i = 0; i < corpseData.Length; i++)
            {
                buffer[i + 4] = corpseData[i];
            }

            UserCache.AddToSendQueue(targetClientID, buffer);
        }
        /// <summary>
        /// Same 16-byte header as SendSound, with the particle name as ASCII from byte 16.
        /// </summary>
        public static void SendParticle(int targetClientID, int x, int y, int z, string particle)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] type = BitConverter.GetBytes(PacketTypes.PlayParticleResponse);

            byte[] xx = BitConverter.GetBytes(x);
            byte[] yy = BitConverter.GetBytes(y);
            byte[] zz = BitConverter.GetBytes(z);

            byte[] particleAsBytes = Encoding.ASCII.GetBytes(particle);

            byte[] data = new byte[16 + particleAsBytes.Length];

            for (int i = 0; i < 4; i++)
            {
                data[i] = type[i];
                data[i + 4] = xx[i];
                data[i + 8] = yy[i];
                data[i + 12] = zz[i];
            }

            for (int i = 0; i < particleAsBytes.Length; i++)
            {
                data[i + 16] = particleAsBytes[i];
            }

            UserCache.AddToSendQueue(targetClientID, data);
        }

        /// <summary>
        /// Builds an 8-byte packet: the type in 0-3 and the damage amount in 4-7.
        /// </summary>
        public static void DamagePlayer(int targetClientID, int damageToDeal)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] type = BitConverter.GetBytes(PacketTypes.TakeDamageResponse);
            byte[] damage = BitConverter.GetBytes(damageToDeal);

            byte[] buffer = new byte[8];

            for (int i = 0; i < 4; i++)
            {
                buffer[i] = type[i];
                buffer[i + 4] = damage[i];
            }

            UserCache.AddToSendQueue(targetClientID, buffer);
        } 
        /// <summary>
        /// Same 18-byte layout as SendBlockEdit; only the packet type differs.
        /// </summary>
        public static void SendBlockToggle(int targetClientID, int x, int y, int z, ushort id)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] type = BitConverter.GetBytes(PacketTypes.BlockToggleResponse);
            byte[] px = BitConverter.GetBytes(x);
            byte[] py = BitConverter.GetBytes(y);
            byte[] pz = BitConverter.GetBytes(z);
            byte[] pid= BitConverter.GetBytes(id);

            byte[] data = new byte[18];

            for (int i = 0; i < 4; i++)
            {
                data[i] = type[i];
                data[i + 4] = px[i];
                data[i + 8] = py[i];
                data[i + 12] = pz[i];
            }

            for (int i = 0; i < 2; i++)
            {
                data[i + 16] = pid[i];
            }

            UserCache.AddToSendQueue(targetClientID, data);
        }

        /// <summary>
        /// The projectile data is copied unchanged after the 4-byte type.
        /// </summary>
        public static void SendProjectileResponse(int targetClientID, byte[] projectileData)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] data = new byte[projectileData.Length + 4];
            byte[] type = BitConverter.GetBytes(PacketTypes.ProjectileCreateResponse);

            for (int i = 0; i < 4; i++)
            {
                data[i] = type[i];
            }

            for (int i = 0; i < projectileData.Length; i++)
            {
                data[i + 4] = projectileData[i];
            }

            UserCache.AddToSendQueue(targetClientID, data);
        }

        /// <summary>
        /// The only packet here whose text carries its own length, so the data after the key can be
        /// located. Layout is the type in 0-3, the key length in 4-7, the key from byte 8, then the
        /// data. For example, key "ab" with 3 data bytes gives 13 bytes, with the data at 10-12.
        /// </summary>
        public static void SendMetaData(int targetClientID, string key, byte[] data)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] type = BitConverter.GetBytes(PacketTypes.MetaDataGetResponse);

            byte[] key_c = Encoding.ASCII.GetBytes(key);

            byte[] keyLength = BitConverter.GetBytes(key_c.Length);

            byte[] buffer = new byte[8 + data.Length + key_c.Length];

            for (int i = 0; i < 4; i++)
            {
                buffer[i] = type[i];
                buffer[i + 4] = keyLength[i];
            }

            for (int i = 0; i < key_c.Length; i++)
            {
                buffer[i + 8] = key_c[i];
            }

            for (int i = 0; i < data.Length; i++)
            {
                buffer[i + 8 + key_c.Length] = data[i];
            }

            UserCache.AddToSendQueue(targetClientID, buffer);
        }

        /// <summary>
        /// Builds an 8-byte packet: the type in 0-3 and the day epoch in 4-7.
        /// </summary>
        public static void SendDayEpoch(int targetClientID, int epoch)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] type = BitConverter.GetBytes(PacketTypes.GetDayEpochResponse);
            byte[] epoch_c = BitConverter.GetBytes(epoch);

            byte[] data = new byte[8];

            for (int i = 0; i < 4; i++)
            {
                data[i] = type[i];
                data[i + 4] = epoch_c[i];
            }

            UserCache.AddToSendQueue(targetClientID, data);
        }

        /// <summary>
        /// Same 8-byte layout as SendDayEpoch, with the season epoch.
        /// </summary>
        public static void SendSeasonEpoch(int targetClientID, int epoch)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] type = BitConverter.GetBytes(PacketTypes.GetSeasonEpochResponse);
            byte[] epoch_c = BitConverter.GetBytes(epoch);

            byte[] data = new byte[8];

            for (int i = 0; i < 4; i++)
            {
                data[i] = type[i];
                data[i + 4] = epoch_c[i];
            }

            UserCache.AddToSendQueue(targetClientID, data);
        }

        /// <summary>
        /// Layout is the type in 0-3, the 8-byte creature ID in 4-11 and the player name as ASCII
        /// from byte 12. The size comes from player.Length, which matches the ASCII byte count.
        /// </summary>
        public static void UpdateCreatureControllingPlayer(int targetClientID, ulong creatureID, string player)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] data = new byte[player.Length + 12];

            byte[] type = BitConverter.GetBytes(PacketTypes.CreatureControlResponse);
            byte[] id = BitConverter.GetBytes(creatureID);
            byte[] pusername = Encoding.ASCII.GetBytes(player);


            for (int i = 0; i < 4; i++)
            {
                data[i] = type[i];
            }

            for (int i = 0; i < 8; i++)
            {
                data[i + 4] = id[i];
            }

            for (int i = 0; i < player.Length; i++)
            {
                data[i + 12] = pusername[i];
            }

            UserCache.AddToSendQueue(targetClientID, data);
        }

        /// <summary>
        /// Same 12-byte header as UpdateCreatureControllingPlayer, followed by the creature data
        /// from byte 12. These loops count by destination index and subtract the offset to read the
        /// source.
        /// </summary>
        public static void SpawnCreatureResponse(int targetClientID, ulong creatureID, byte[] data)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] packetType = BitConverter.GetBytes(PacketTypes.SpawnCreatureResponse);
            byte[] id = BitConverter.GetBytes(creatureID);

            byte[] buffer = new byte[12 + data.Length];

            for (int i = 0; i < 4; i++)
            {
                buffer[i] = packetType[i];
            }

            for (int i = 4; i < 12; i++)
            {
                buffer[i] = id[i - 4];
            }

            for (int i = 12; i < data.Length + 12; i++)
            {
                buffer[i] = data[i - 12];
            }

            UserCache.AddToSendQueue(targetClientID, buffer);
        }

        /// <summary>
        /// Builds a 12-byte packet: the type, then the 8-byte creature ID.
        /// </summary>
        public static void DespawnCreatureResponse(int targetClientID, ulong creatureID)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] type = BitConverter.GetBytes(PacketTypes.DespawnCreatureResponse);
            byte[] id = BitConverter.GetBytes(creatureID);

            byte[] buffer = new byte[12];

            for (int i = 0; i < 4; i++)
            {
                buffer[i] = type[i];
            }

            for (int i = 4; i < 12; i++)
            {
                buffer[i] = id[i - 4];
            }

            UserCache.AddToSendQueue(targetClientID, buffer);
        }

        /// <summary>
        /// Builds a 16-byte packet: the type in 0-3, the creature ID in 4-11 and the interacting
        /// client's ID in 12-15.
        /// </summary>
        public static void InteractCallRelay(int targetClientID, ulong creatureID, int interactingClientID)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] type = BitConverter.GetBytes(PacketTypes.InteractWithCreatureResponse);
            byte[] id = BitConverter.GetBytes(creatureID);
            byte[] cid = BitConverter.GetBytes(interactingClientID);

            byte[] buffer = new byte[16];

            for (int i = 0; i < 4; i++)
            {
                buffer[i] = type[i];
            }

            for (int i = 0; i < 8; i++)
            {
                buffer[i + 4] = id[i];
            }

            for (int i = 0; i < 4; i++)
            {
                buffer[i + 12] = cid[i];
            }

            UserCache.AddToSendQueue(targetClientID, buffer);
        }

        /// <summary>
        /// Same 16-byte layout as InteractCallRelay, with the damage amount in 12-15.
        /// </summary>
        public static void AttackCallRelay(int targetClientID, ulong creatureID, int damageAmount)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] type = BitConverter.GetBytes(PacketTypes.DamageCreatureResponse);
            byte[] id = BitConverter.GetBytes(creatureID);
            byte[] damage = BitConverter.GetBytes(damageAmount);

            byte[] buffer = new byte[16];

            for (int i = 0; i < 4; i++)
            {
                buffer[i] = type[i];
            }

            for (int i = 0; i < 8; i++)
            {
                buffer[i + 4] = id[i];
            }

            for (int i = 0; i < 4; i++)
            {
                buffer[i + 12] = damage[i];
            }

            UserCache.AddToSendQueue(targetClientID, buffer);
        }

        /// <summary>
        /// Layout is the type in 0-3, fid in 4-7 and the item data from byte 8.
        /// </summary>
        public static void FloatingItemCreate(int targetClientID, int fid, byte[] itemData)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] type = BitConverter.GetBytes(PacketTypes.CreateFloatingItemResponse);
            byte[] id = BitConverter.GetBytes(fid);

            byte[] buffer = new byte[itemData.Length + 8];

            for (int i = 0; i < 4; i++)
            {
                buffer[i] = type[i];
                buffer[i + 4] = id[i];
            }

            for (int i = 0; i < itemData.Length; i++)
            {
                buffer[i + 8] = itemData[i];
            }

            UserCache.AddToSendQueue(targetClientID, buffer);
        }

        /// <summary>
        /// Builds a 12-byte packet: the type in 0-3, fid in 4-7 and the collector's ID in 8-11.
        /// </summary>
        public static void FloatingItemDestroy(int targetClientID, int fid, int collectorId)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] type = BitConverter.GetBytes(PacketTypes.DestroyFloatingItemResponse);
            byte[] id = BitConverter.GetBytes(fid);
            byte[] cid = BitConverter.GetBytes(collectorId);

            byte[] buffer = new byte[12];

            for (int i = 0; i < 4; i++)
            {
                buffer[i] = type[i];
                buffer[i + 4] = id[i];
                buffer[i + 8] = cid[i];
            }

            UserCache.AddToSendQueue(targetClientID, buffer);
        }

        /// <summary>
        /// The Warphenge data is copied unchanged after the 4-byte type.
        /// </summary>
        public static void SendWarphengeData(int targetClientID, byte[] data)
        {
            if (!UserCache.ClientIsOnline(targetClientID)) { return; }

            byte[] buffer = new byte[data.Length + 4];

            byte[] type = BitConverter.GetBytes(PacketTypes.WarphengeInfoResponse);

            for (int i = 0; i < 4; i++)
            {
                buffer[i] = type[i];
            }

            for (int i = 0; i < data.Length; i++)
            {
                buffer[i + 4] = data[i];
            }

            UserCache.AddToSendQueue(targetClientID, buffer);
        }
    }
}
