/*
 * Serves chunk data over one TCP connection per client. The client first sends a 4-byte ID, which
 * must be non-negative and belong to a client logged in from the same IP address. While that
 * client stays online, the handler polls every 8 ms for a queued chunk request and fetches the
 * chunk's values. It compresses them with RLE and then GZip, and writes the coordinates, the byte
 * length and the payload.
 */
using System.Net.Sockets;
using System.Threading;
using MigblockServer.ChunkCache;
using System;
using UnityEngine;

namespace MigblockServer.ChunkServer
{
    public static class ChunkClientHandling
    {
        private static void SendInt(NetworkStream stream, int data)
        {
            // BitConverter uses the host byte order, so the client must read four bytes in that
            // order.
            byte[] dataBytes = System.BitConverter.GetBytes(data);
            stream.Write(dataBytes, 0, 4);
        }

        public static void HandleChunkClient(TcpClient client)
        {
            // Check Validity
            byte[] header = new byte[4];
            client.GetStream().Read(header, 0, 4);
            int clientID = System.BitConverter.ToInt32(header, 0);
            // Only from the address that the client logged in from.
            if (clientID<0 || !MainServer.UserCache.ClientHasAddress(clientID, ((System.Net.IPEndPoint)client.Client.RemoteEndPoint).Address)) {
                client.Close();
                return;
            }

            NetworkStream stream = client.GetStream();

            while (MainServer.UserCache.ClientIsOnline(clientID)) {
                try {
                    // The sleep keeps the loop from spinning, and each pass serves at most one
                    // request.
                    Thread.Sleep(8);

                    if (!MainServer.UserCache.ChunkRequestAvailable(clientID)) {
                        continue;
                    }

                    Vector3Int request = MainServer.UserCache.PopChunkRequest(clientID);

                    ushort[] chunkValues = ChunkManager.GetChunkValues(new ChunkLoc(request.x, request.y, request.z));

                    ushort[] newValues = CompressionUtility.RLECompression.Compress(chunkValues);
                    SendInt(stream, request.x);
                    SendInt(stream, request.y);
                    SendInt(stream, request.z);

                    // Copies the raw ushort memory, two bytes per value in host order, so 100 RLE
                    // values become 200 bytes before GZip.
                    byte[] dataTemp = new byte[newValues.Length * 2];
                    System.Buffer.BlockCopy(newValues, 0, dataTemp, 0, dataTemp.Length);
                    dataTemp = CompressionUtility.GZipCompression.Compress(dataTemp);

                    // The length prefix tells the reader how many compressed bytes follow the
                    // three coordinates.
                    SendInt(stream, dataTemp.Length);
                    stream.Write(dataTemp, 0, dataTemp.Length);
                } catch (Exception e) {
                    Logging.Log("Excpetion from chunk_client `"+clientID+"': "+e.Message);
                    // Any failure ends the loop, and the stream and socket are then closed below.
                    break;
                }
            }

            stream.Close();
            client.Close();
        }
    }
}
