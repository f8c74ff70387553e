/*
 * Decodes one packet from a client and hands it to the subsystem its action code names. Every
 * packet starts with a 4-byte int at offset 0 and the action code at offset 4, both read with
 * BitConverter in the machine's byte order. The payload from offset 8 is laid out per action:
 * fixed ints, floats and ushorts, a string running to the end, or a 4-byte length followed by a
 * key and then contents. The sending client's ID is used to look up its cached username, which
 * becomes the owner, author or controller in most requests. An action code with no case is
 * ignored.
 */
using LibVeltavia;
using MigblockServer.MainServer.GameChat;
using MigblockServer.MainServer.MetaData;
using MigblockServer.MainServer.ParticleSystem;
using MigblockServer.MainServer.PlayerData;
using MigblockServer.MainServer.SoundSystem;
using MigblockServer.MainServer.UserAccountManager;
using MigblockServer.Modules.Clock;
using MigblockServer.Modules.Creature;
using MigblockServer.Modules.Entity.Corpse;
using MigblockServer.Modules.FloatingItem;
using System;
using Vector3Int = UnityEngine.Vector3Int;




namespace MigblockServer.MainServer
{
    public static class PacketParser
    {
        /// <summary>
        /// The ID names the connection the packet arrived on, and data is the whole packet
        /// including its 8-byte header.
        /// </summary>
        public static void ParsePacket(int clientID, byte[] data)
        {
            int seq = BitConverter.ToInt32(data, 0);

            int action = BitConverter.ToInt32(data, 4);

            // Each case copies only the part of the packet it needs. Nothing is returned; any
            // reply goes out through ClientMessenger or Messaging.
            switch (action)
            {
                // requests
                case PacketTypes.ChunkRequest:
                    {
                        // Chunk coordinates sit at offsets 8, 12 and 16. The request is only
                        // queued here, in UserCache's per-client chunk queue, and is served later
                        // by whatever drains that queue.
                        int x = BitConverter.ToInt32(data, 8);
                        int y = BitConverter.ToInt32(data, 12);
                        int z = BitConverter.ToInt32(data, 16);

                        Vector3Int chunkPos = new Vector3Int(x, y, z);
                        UserCache.AddChunkRequest(clientID, chunkPos);

                        break;
                    }


                // chat messages
                case PacketTypes.ChatMessageRequest:
                    {
                        // Everything after the 8-byte header is the message text, read as ASCII.
                        byte[] messageBytes = new byte[data.Length - 8];
                        Buffer.BlockCopy(data, 8, messageBytes, 0, messageBytes.Length);
                        string message = System.Text.Encoding.ASCII.GetString(messageBytes);
                        message = Veltavia.Detox(message);
                        // The sender's cached name is wrapped in angle brackets, so the message hi
                        // from a player cached as P reads <P>: hi.
                        Messaging.SendMessage("<" + UserCache.GetClientUsernameCache(clientID) + ">: " + message);
                        break;
                    }


                case PacketTypes.SavePlayerDataRequest:
                    {
                        // The whole payload is the player's save data. It is stored under the
                        // sender's cached username, not under a name sent in the packet.
                        byte[] playerData = new byte[data.Length - 8];
                        Buffer.BlockCopy(data, 8, playerData, 0, playerData.Length);
                        Serialization.SavePlayerData(UserCache.GetClientUsernameCache(clientID), playerData);
                        break;
                    }


                case PacketTypes.ChestContentsRequest:
                    {
                        int x = BitConverter.ToInt32(data, 8);
                        int y = BitConverter.ToInt32(data, 12);
                        int z = BitConverter.ToInt32(data, 16);
                        // Chests are keyed by their position joined with underscores, e.g. (4, -2,
                        // 10) becomes 4_-2_10.
                        string chestPos = x.ToString() + "_" + y.ToString() + "_" + z.ToString();
                        bool inUse = false;
                        // GetChestContents sets inUse through the ref argument, and the contents
                        // are only sent when it comes back false.
                        byte[] chestContents = ChestContainers.Contents.GetChestContents(chestPos, UserCache.GetClientUsernameCache(clientID), ref inUse);
                        if (!inUse)
                        {
                            ClientMessenger.SendChestData(clientID, chestContents);

                        }
                        else
                        {
                            Messaging.SendMessage(clientID, "This Chest is occupied!");
                        }

                        break;
                    }

                case PacketTypes.ChestContentsSetRequest:
                    {
                        int x = BitConverter.ToInt32(data, 8);
                        int y = BitConverter.ToInt32(data, 12);
                        int z = BitConverter.ToInt32(data, 16);
                        string chestPos = x.ToString() + "_" + y.ToString() + "_" + z.ToString();

                        // The new contents are everything from offset 20 on, after the three
                        // coordinates.
                        byte[] contentsData = new byte[data.Length - 20];
                        Buffer.BlockCopy(data, 20, contentsData, 0, contentsData.Length);
                        ChestContainers.Contents.SetChestContents(chestPos, contentsData);
                        break;
                    }


                case PacketTypes.PlaySoundRequest:
                    {
                        int x = BitConverter.ToInt32(data, 8);
                        int y = BitConverter.ToInt32(data, 12);
                        int z = BitConverter.ToInt32(data, 16);

                        // The sound name runs from offset 20 to the end of the packet.
                        byte[] soundNameBytes = new byte[data.Length - 20];
                        Buffer.BlockCopy(data, 20, soundNameBytes, 0, soundNameBytes.Length);
                        string soundName = System.Text.Encoding.ASCII.GetString(soundNameBytes);

                        // This overload sends the sound to every online client, the sender
                        // included.
                        Audio.PlaySound(x, y, z, soundName);
                        break;
                    }


                case PacketTypes.LocaleUpdate:
                    {
                        int x = BitConverter.ToInt32(data, 8);
                        int y = BitConverter.ToInt32(data, 12);
                        int z = BitConverter.ToInt32(data, 16);
                        // Stores the sender's position in UserCache; nothing is sent back.
                        UserCache.SetPlayerPos(clientID, new Vector3Int(x, y, z));
                        break;
                    }

                case PacketTypes.CreateNewCorpseRequest:
                    {
                        int x = BitConverter.ToInt32(data, 8);
                        int y = BitConverter.ToInt32(data, 12);
                        int z = BitConverter.ToInt32(data, 16);

                        byte[] corpseData = new byte[data.Length - 20];
                        Buffer.BlockCopy(data, 20, corpseData, 0, corpseData.Length);

                        // The coordinates are joined with no separator behind a leading 0, e.g.
                        // (1, 2, 3) gives 0123. The same key names both the written corpse and its
                        // sync entry.
                        string key = "0" + x.ToString() + y.ToString() + z.ToString();

                        Corpse.Serialization.WriteCorpse(key, corpseData);

                        MigblockServer.Modules.Entity.Corpse.Syncing.AddToSync(key, new Vector3Int(x, y, z));
                        break;
                    }

                case PacketTypes.CorpseContentsRequest:
                    {
                        // The payload is the corpse key as ASCII text, in the same form built when
                        // the corpse was created.
                        byte[] posStringBytes = new byte[data.Length - 8];

                        Buffer.BlockCopy(data, 8, posStringBytes, 0, posStringBytes.Length);
                        bool inUse = false;

                        byte[] corpseContents = Corpse.Contents.GetCorpseContents(System.Text.Encoding.ASCII.GetString(posStringBytes), UserCache.GetClientUsernameCache(clientID), ref inUse);

                        if (!inUse)
                        {
                            ClientMessenger.SendCorpseData(clientID, corpseContents);
                        }
                        else
                        {
                            Messaging.SendMessage(clientID, "This Corpse is occupied!");
                        }


                        break;
                    }


                case PacketTypes.CorpseContentsSetRequest:
                    {
                        // Layout: key length at offset 8, the key from offset 12, then the
                        // contents to the end.
                        int posStringLength = BitConverter.ToInt32(data, 8);
                        if (posStringLength < 0 || posStringLength > data.Length - 12) { break; } // A length that the packet can't hold.

                        byte[] posStringBytes = new byte[posStringLength];
                        Buffer.BlockCopy(data, 12, posStringBytes, 0, posStringBytes.Length);

                        // E.g. a 30-byte packet with a key length of 10 has the key at 12..21 and
                        // 8 bytes of contents at 22..29, and 30 - (10 + 12) = 8.
                        byte[] contentsData = new byte[data.Length - (posStringLength + 12)];
                        Buffer.BlockCopy(data, posStringLength + 12, contentsData, 0, contentsData.Length);


                        Corpse.Contents.SetCorpseContents(System.Text.Encoding.ASCII.GetString(posStringBytes), contentsData);
                        break;
                    }

                case PacketTypes.PlayParticleRequest:
                    {
                        int x = BitConverter.ToInt32(data, 8);
                        int y = BitConverter.ToInt32(data, 12);
                        int z = BitConverter.ToInt32(data, 16);

                        // The particle name runs from offset 20 to the end.
                        byte[] particleBytes = new byte[data.Length - 20];
                        Buffer.BlockCopy(data, 20, particleBytes, 0, particleBytes.Length);
                        string particle = System.Text.Encoding.ASCII.GetString(particleBytes);

                        // This overload reaches every online client, the sender included.
                        Particles.PlayParticle(x, y, z, particle);
                        break;
                    }

                case PacketTypes.DamagePlayerRequest:
                    {
                        // Offset 8 holds the target's client ID and offset 12 the damage amount.
                        int playerId = BitConverter.ToInt32(data, 8);
                        int dmg = BitConverter.ToInt32(data, 12);

                        ClientMessenger.DamagePlayer(playerId, dmg);
                        // The log line names the sender by client ID and username, and the target
                        // by username.
                        Logging.Log("PLAYER DAMAGE REQ FROM CLIENTID: " + clientID.ToString() + ", ATACKER USERNAME: " + UserCache.GetClientUsernameCache(clientID) + ", ATACKEE USERNAME: " + UserCache.GetClientUsernameCache(playerId) + ", DAMAGE AMOUNT: " + dmg.ToString());
                        break;
                    }
                // blockUpdates
                case PacketTypes.BlockEditRequest:
                    {
                        int x = BitConverter.ToInt32(data, 8);
                        int y = BitConverter.ToInt32(data, 12);
                        int z = BitConverter.ToInt32(data, 16);
                        // The block type is a 2-byte ushort at offset 20, so this packet must be
                        // at least 22 bytes long.
                        ushort type = BitConverter.ToUInt16(data, 20);

                        // CheckReaction is called after the update has been handed on, for the
                        // same coordinates.
                        BlockEditing.Updates.SendBlockUpdate(x, y, z, type, clientID);

                        Modules.BlockUpdates.ReactionIndex.CheckReaction(x, y, z);
                        break;
                    }
                case PacketTypes.BlockToggleRequest:
                    {
                        int x = BitConverter.ToInt32(data, 8);
                        int y = BitConverter.ToInt32(data, 12);
                        int z = BitConverter.ToInt32(data, 16);
                        ushort type = BitConverter.ToUInt16(data, 20);

                        // This uses the same layout as a block edit; only the call differs.
                        BlockEditing.Updates.SendBlockToggle(x, y, z, type, clientID);


                        Modules.BlockUpdates.ReactionIndex.CheckReaction(x, y, z);
                        break;
                    }

                case PacketTypes.DeathMessageRequest:
                    {
                        byte[] messageBytes = new byte[data.Length - 8];
                        Buffer.BlockCopy(data, 8, messageBytes, 0, messageBytes.Length);
                        string message = System.Text.Encoding.ASCII.GetString(messageBytes);
                        message = Veltavia.Detox(message);
                        // The text is appended to the sender's cached name after a space, so the
                        // client sends only the part that follows the name.
                        Messaging.SendMessage(UserCache.GetClientUsernameCache(clientID) + " " + message);
                        break;
                    }


                case PacketTypes.ProjectileCreateRequest:
                    {
                        // The payload is relayed unchanged to every online client, the sender
                        // included, and the server does not parse it.
                        byte[] projBytes = new byte[data.Length - 8];
                        Buffer.BlockCopy(data, 8, projBytes, 0, projBytes.Length);
                        int[] onlineClients = UserCache.GetOnlineClientIDs();
                        foreach (var id in onlineClients)
                        {
                            ClientMessenger.SendProjectileResponse(id, projBytes);
                        }

                        break;
                    }

                case PacketTypes.MetaDataGetRequest:
                    {
                        byte[] metaDataKeyRaw = new byte[data.Length - 8];
                        Buffer.BlockCopy(data, 8, metaDataKeyRaw, 0, metaDataKeyRaw.Length);
                        // The key is everything after the header, read as ASCII. A missing key
                        // yields an empty array, which is still sent back together with the key.
                        byte[] metaData = FetchsNet.GetMetaData(System.Text.Encoding.ASCII.GetString(metaDataKeyRaw));
                        ClientMessenger.SendMetaData(clientID, System.Text.Encoding.ASCII.GetString(metaDataKeyRaw), metaData);
                        break;
                    }

                case PacketTypes.MetaDataSetRequest:
                    {
                        // This uses the same length-prefixed layout as the corpse contents set
                        // request: key length at 8, the key from 12, and the data after it.
                        int metaDataKeyLength = BitConverter.ToInt32(data, 8);
                        if (metaDataKeyLength < 0 || metaDataKeyLength > data.Length - 12) { break; } // A length that the packet can't hold.

                        byte[] metaDataKeyBytes = new byte[metaDataKeyLength];
                        Buffer.BlockCopy(data, 12, metaDataKeyBytes, 0, metaDataKeyBytes.Length);

                        byte[] metaDataContents = new byte[data.Length - (metaDataKeyLength + 12)];
                        Buffer.BlockCopy(data, metaDataKeyLength + 12, metaDataContents, 0, metaDataContents.Length);

                        FetchsNet.SetMetaData(System.Text.Encoding.ASCII.GetString(metaDataKeyBytes), metaDataContents);
                        // Only the size of the stored data is logged.
                        Logging.Log("saved meta data: bytes: " + metaDataContents.Length);

                        break;
                    }

                case PacketTypes.PingCheckRequest:
                    {
                        // One of these lines is chosen at random and sent only to the asking
                        // client.
                        string[] messages = { "The Connection is stable!", "Everything is okay!", "You're still connected!" };
                        Random rnd = new Random();


                        // Next with an upper bound of messages.Length never returns that bound, so
                        // the chosen index is always 0, 1 or 2.
                        Messaging.SendMessage(clientID,"[Server]: " + messages[rnd.Next(0, messages.Length)]);


                        break;
                    }

                case PacketTypes.GetDayEpochRequest:
                    {
                        // Both epoch requests take no payload and reply only to the asker.
                        ClientMessenger.SendDayEpoch(clientID, DayNightClock.GetEpoch());
                        break;
                    }

                case PacketTypes.GetSeasonEpochRequest:
                    {
                        ClientMessenger.SendSeasonEpoch(clientID, SeasonClock.GetEpoch());
                        break;
                    }

                case PacketTypes.CreatureControlRequest:
                    {
                        // An 8-byte creature ID sits at offset 8, and control passes to the
                        // sender's cached username.
                        UInt64 uniqueID = BitConverter.ToUInt64(data, 8);
                        Modules.Creature.Core.UpdateControllingPlayer(uniqueID, UserCache.GetClientUsernameCache(clientID));

                        break;

                    }

                case PacketTypes.SpawnCreatureRequest:
                    {
                        // The creature type ID is at 8, then the spawn position as three floats at
                        // 12, 16 and 20.
                        int creatureID = BitConverter.ToInt32(data, 8);
                        float x = BitConverter.ToSingle(data, 12);
                        float y = BitConverter.ToSingle(data, 16);
                        float z = BitConverter.ToSingle(data, 20);

                        Modules.Creature.Core.CreateCreature(creatureID, x, y, z);
                        break;

                    }

                case PacketTypes.InteractWithCreatureRequest:
                    {
                        UInt64 uniqueID = BitConverter.ToUInt64(data, 8);
                        // The 8-byte creature ID fills offsets 8..15, so the interaction code
                        // starts at 16.
                        int interaction = BitConverter.ToInt32(data, 16);

                        Modules.Creature.Core.InteractWithCreature(uniqueID, interaction);
                        break;

                    }

                case PacketTypes.DamageCreatureRequest:
                    {
                        UInt64 uniqueID = BitConverter.ToUInt64(data, 8);
                        // Damage sits at 16 because the creature ID before it is 8 bytes long.
                        int dmg = BitConverter.ToInt32(data, 16);

                        Modules.Creature.Core.DamageCreature(uniqueID, dmg);
                        break;

                    }

                case PacketTypes.CreateFloatingItemRequest:
                    {
                        // An int creation ID sits at offset 8, followed by the item's data to the
                        // end of the packet.
                        int creationID = BitConverter.ToInt32(data, 8);
                        byte[] itemData = new byte[data.Length - 12];
                        Buffer.BlockCopy(data, 12, itemData, 0, itemData.Length);
                        Relay.CreateFloatingItem(creationID, itemData);

                        break;
                    }

                case PacketTypes.DestroyFloatingItemRequest:
                    {
                        int destroyID = BitConverter.ToInt32(data, 8);

                        // The sender's ID is passed along with the item ID.
                        Relay.DestroyFloatingItem(destroyID, clientID);
                        break;
                    }

                case PacketTypes.ObscureChestContentsRequest:
                    {
                        // Unlike the chest request above, the position arrives as a ready-made
                        // ASCII string rather than three ints.
                        byte[] chestPosBytes = new byte[data.Length - 8];
                        Buffer.BlockCopy(data, 8, chestPosBytes, 0, chestPosBytes.Length);
                        string chestPos = System.Text.Encoding.ASCII.GetString(chestPosBytes);

                        bool inUse = false;
                        byte[] chestContents = ChestContainers.Contents.GetChestContents(chestPos, UserCache.GetClientUsernameCache(clientID), ref inUse);
                        if (!inUse)
                        {
                            ClientMessenger.SendChestData(clientID, chestContents);
                        }
                        else
                        {
                            // This is the same occupancy check as the chest request, with a
                            // different notice.
                            Messaging.SendMessage(clientID, "This Container is occupied!");
                        }

                        break;
                    }

                case PacketTypes.ObscureChestContentsSetRequest:
                    {
                        // The key and contents are length-prefixed, laid out as in the corpse
                        // contents set request, and the result is stored through the chest store.
                        int posStringLength = BitConverter.ToInt32(data, 8);
                        if (posStringLength < 0 || posStringLength > data.Length - 12) { break; } // A length that the packet can't hold.

                        byte[] posStringBytes = new byte[posStringLength];
                        Buffer.BlockCopy(data, 12, posStringBytes, 0, posStringBytes.Length);

                        byte[] contentsData = new byte[data.Length - (posStringLength + 12)];
                        Buffer.BlockCopy(data, posStringLength + 12, contentsData, 0, contentsData.Length);


                        ChestContainers.Contents.SetChestContents(System.Text.Encoding.ASCII.GetString(posStringBytes), contentsData);
                    
                        
                    break;
                    }

                case PacketTypes.WarphengeInfoRequest:
                    {
                        int x = BitConverter.ToInt32(data, 8);
                        int y = BitConverter.ToInt32(data, 12);
                        int z = BitConverter.ToInt32(data, 16);




                        // The reply carries whatever the Warphenge module returns for these
                        // coordinates.
                        byte[] warphengeData = Modules.Warphenge.Core.GetWarphengeData(x, y, z);
                        ClientMessenger.SendWarphengeData(clientID, warphengeData);
                        break;
                    }

                case PacketTypes.WarphengeInfoWriteRequest:
                    {
                        int x = BitConverter.ToInt32(data, 8);
                        int y = BitConverter.ToInt32(data, 12);
                        int z = BitConverter.ToInt32(data, 16);
                        // Everything after the three coordinates is stored as the new data.
                        byte[] warphengeRaw = new byte[(data.Length - 20)];
                        Buffer.BlockCopy(data, 20, warphengeRaw, 0, warphengeRaw.Length);
                        Modules.Warphenge.Core.SetWarphengeData(x, y, z, warphengeRaw);
                        break;

                    }


                    

                    
            }
        }
    }
}
