/*
 * Runs one player's TCP connection from login to disconnect. HandleClient reserves a client ID and
 * reads two length-prefixed blocks, credentials then looks. It checks them and replies with the ID
 * and the stored player data. It then starts SendLoop on a new thread and runs RecvLoop on the
 * calling thread; both run while UserCache reports the ID online. SendLoop drains the queue that
 * ClientMessenger fills, RecvLoop hands each complete frame to PacketParser, and RecvLoop alone
 * does the teardown. After login, every frame in both directions is a 4-byte length in the
 * machine's byte order followed by that many bytes.
 */
using MigblockServer.MainServer.PlayerJoinLeave;
using MigblockServer.MainServer.UserAccountManager;
using MigblockServer.UdpServer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MigblockServer.MainServer
{
    public static class ClientHandling
    {
        /// <summary>
        /// Polls the client's send queue every 16 ms and writes out everything queued, so a queued
        /// packet waits about one poll at most. Ends when the client goes offline or a write
        /// throws, and never closes the client itself.
        /// </summary>
        private static void SendLoop(TcpClient client, int clientID)
        {
            // Taken in the loop's try, as RecvLoop may have closed the client already.
            NetworkStream stream = null;

            while (UserCache.ClientIsOnline(clientID))
            {
                try
                {
                    stream = stream ?? client.GetStream();
                    while (UserCache.GetSendQueueCount(clientID) != 0)
                    {
                        byte[] packet = UserCache.PopSendQueue(clientID);

                        // The prefix counts only the packet's own bytes, not these 4; a 12-byte
                        // packet goes out as 16 bytes on the wire.
                        byte[] packetLength = BitConverter.GetBytes(packet.Length);

                        stream.Write(packetLength, 0, 4);
                        stream.Write(packet, 0, packet.Length);
                    }
                }
                catch (Exception e)
                {
                    // The connection has gone; RecvLoop sees it too and handles the leave.
                    Logging.Log("Exception while sending to client `" + clientID + "': " + e.Message);
                    break;
                }

                Thread.Sleep(16);
            }
        }

        /// <summary>
        /// Reads the socket one byte at a time into messageBuffer, which holds the current frame
        /// with its 4-byte prefix. Stage 0 waits for the prefix, and stage 1 waits until the whole
        /// frame is in, parses it and goes back to stage 0.
        /// </summary>
        private static void RecvLoop(TcpClient client, int clientID)
        {
            // Taken in the loop's try: once a send has failed, GetStream throws, and the leave
            // must still be handled.
            NetworkStream stream = null;

            // 0 = getpacket
            // 1 = dataArrive
            int stage = 0;
            int targetBuf = 0;

            List<byte> messageBuffer = new List<byte>();

            byte[] singleBuffer = new byte[1];
            int rec;

            while (UserCache.ClientIsOnline(clientID))
            {
                try
                {
                    stream = stream ?? client.GetStream();
                    rec = stream.Read(singleBuffer, 0, 1);
                    messageBuffer.Add(singleBuffer[0]);

                    // A read of 0 bytes means the peer closed the stream, which ends the loop and
                    // runs the teardown below.
                    if (rec == 0) { break; }

                    switch (stage)
                    {
                        case 0:
                            if (messageBuffer.Count >= 4)
                            {
                                byte[] lengthBytes = new byte[4];

                                Buffer.BlockCopy(messageBuffer.ToArray(), 0, lengthBytes, 0, 4);

                                // For example, a prefix of 10 gives targetBuf 14, because
                                // messageBuffer still holds the 4 prefix bytes.
                                targetBuf = BitConverter.ToInt32(lengthBytes, 0) + 4; // this num doesn't contain the 4 bytes passed!

                                stage = 1;
                            }
                            break;
                        case 1:
                            // A length below 4 gives a frame too short to parse, which ends the
                            // connection.
                            if (messageBuffer.Count >= targetBuf)
                            {
                                // The parser receives the whole frame with its length prefix still
                                // at the front.
                                PacketParser.ParsePacket(clientID, messageBuffer.ToArray());

                                messageBuffer.Clear();

                                stage = 0;
                            }
                            break;
                    }
                }
                catch (Exception e)
                {
                    Logging.Log("Excpetion from client `" + clientID + "': " + e.Message);
                    break;
                }
            }
            Logging.Log("MainServer", "'" + UserCache.GetClientUsernameCache(clientID) + "' disconencted from the Server. ClientID: " + clientID + ".");

            // The client is marked offline first, so SendLoop's loop ends and the OnlineClients
            // count below no longer includes it.
            UserCache.SetClientOffline(clientID);

            Syncing.SendPlayerLeave(clientID);

            stream?.Close();
            client.Close();

            // Only the last client to leave triggers the cache clear, the chunk save and the chunk
            // garbage collection.
            if (UserCache.OnlineClients() == 0)
            {
                Logging.Log("MainServer", "All Users are offline, clearing Cache...");
                UserCache.ClearAllCache();
                MigblockServer.ChunkCache.ChunkManager.RunSave();
                MigblockServer.ChunkCache.ChunkManager.CollectGarbage();
                FireBackHandler.Phase();
            }
        }

        /// <summary>
        /// Blocks the calling thread for the whole session, because RecvLoop runs on it. Every
        /// refusal path marks the reserved ID offline and closes the client before it returns.
        /// </summary>
        public static void HandleClient(TcpClient client)
        {
            int clientID = UserCache.GetNewClientID();

            byte[] credentials_b = ReadSizedBlock(client.GetStream());

            // Looks are read only when the credentials block arrived in full.
            byte[] looks_b = credentials_b == null ? null : ReadSizedBlock(client.GetStream());

            if (credentials_b == null || looks_b == null)
            {
                UserCache.SetClientOffline(clientID);

                client.Close();

                return;
            }

            // Credentials arrive as ASCII "username%password%version", and any fields after the
            // third are ignored.
            string[] cred = Encoding.ASCII.GetString(credentials_b).Split('%');

            if (cred.Length < 3 || !Accounting.CheckCredentials(cred[0], cred[1]))
            {
                Logging.Log("MainServer", clientID + ": As '" + cred[0] + "' failed to validate!");
                
                ConnectionFailPing(-1, "Failed to Authenticate Credentials on the server!", client.GetStream());

                UserCache.SetClientOffline(clientID);

                client.Close();

                return;
            } 
            
            // This check runs before this ID's username is cached, so it can only match another
            // session.
            if (UserCache.ClientOnlineByUsername(cred[0]))
            {
                Logging.Log("MainServer", clientID + ": As '" + cred[0] + "' Username Already Online!");

                ConnectionFailPing(-2, "A Player with the username '" + cred[0] + "' is already connected to this server.", client.GetStream());

                UserCache.SetClientOffline(clientID);

                client.Close();

                return;
            } 
            
            if (GlobalRuntimeValues.ServerVersion != cred[2])
            {
                Logging.Log("MainServer", clientID + ": As '" + cred[0] + "' Incorrect Version! Client is: '" + cred[2] + "'");

                ConnectionFailPing(-3, "The Server is on Version: '" + GlobalRuntimeValues.ServerVersion + "' and you are on version: '" + cred[2] + "'.", client.GetStream());

                UserCache.SetClientOffline(clientID);

                client.Close();

                return;
            }

            Logging.Log("MainServer", "'" + cred[0] + "' joined the Server! ClientID: " + clientID + ", IP: " + client.Client.RemoteEndPoint);

            UserCache.SetClientUsernameCache(clientID, cred[0]);

            UserCache.SetPlayerLooks(clientID, looks_b);

            UserCache.SetClientAddress(clientID, ((IPEndPoint)client.Client.RemoteEndPoint).Address);

            // On success the first four bytes sent back are the client ID; a refusal puts -2 in
            // that slot instead.
            byte[] clientIDPacket = BitConverter.GetBytes(clientID);

            try
            {
                client.GetStream().Write(clientIDPacket, 0, 4);

                byte[] playerData = PlayerData.Serialization.LoadPlayerData(cred[0]);

                if (playerData != null)
                {
                    client.GetStream().Write(BitConverter.GetBytes(playerData.Length), 0, 4);
                    client.GetStream().Write(playerData, 0, playerData.Length);
                }
                else
                {
                    // A length of -1 tells the client that no saved player data exists.
                    client.GetStream().Write(BitConverter.GetBytes(-1), 0, 4);
                }
            }
            catch (IOException e)
            {
                // The client left during its login, so its name must not stay online.
                Logging.Log("MainServer", "'" + cred[0] + "' left while joining: " + e.Message);

                UserCache.SetClientOffline(clientID);

                client.Close();

                return;
            }

            // The join is announced only after the login reply has been written.
            Syncing.SendPlayerJoin(clientID, cred[0]);

            Syncing.SyncPlayersToClient(clientID);

            new Thread(() =>
            {
                SendLoop(client, clientID);
            }).Start();

            RecvLoop(client, clientID);
        }

        /// <summary>
        /// Reads a 4-byte length and then exactly that many bytes, looping because one Read may
        /// return fewer bytes than asked. Returns null if the stream ends early or the length is
        /// negative. A length of 0 gives an empty array.
        /// </summary>
        private static byte[] ReadSizedBlock(NetworkStream stream)
        {
            byte[] lengthBytes = new byte[4];
            int got = 0;

            while (got < 4)
            {
                int r = stream.Read(lengthBytes, got, 4 - got);
                if (r <= 0) { return null; }
                got += r;
            }

            int length = BitConverter.ToInt32(lengthBytes, 0);

            if (length < 0) { return null; }

            using (var ms = new MemoryStream())
            {
                // Reads at most 4096 bytes at a time, so a length of 10000 takes at least three
                // reads (4096, 4096 and 1808).
                byte[] chunk = new byte[Math.Min(length, 4096)];
                int remaining = length;

                while (remaining > 0)
                {
                    int r = stream.Read(chunk, 0, Math.Min(remaining, chunk.Length));
                    if (r <= 0) { return null; }
                    ms.Write(chunk, 0, r);
                    remaining -= r;
                }

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Sends a login refusal: the int -2, then the message's length, then the message as ASCII.
        /// </summary>
        public static void ConnectionFailPing(int failID, string failMessage, NetworkStream stream)
        {
            try
            {
                byte[] type = BitConverter.GetBytes(-2);

                stream.Write(type, 0, 4);

                // ASCII writes one byte per character, so the character count equals the number of
                // bytes written below.
                byte[] failMessage_len = BitConverter.GetBytes(failMessage.Length);

                stream.Write(failMessage_len, 0, 4);

                byte[] fail_message = Encoding.ASCII.GetBytes(failMessage);

                stream.Write(fail_message, 0, fail_message.Length);
            }
            catch (IOException e)
            {
                // A client that has already gone can't be told; the caller still closes it.
                Logging.Log("MainServer", "Refusal not sent: " + e.Message);
            }
        }
    }
}
