/*
 * Accepts TCP connections on the configured host address and port and sends each one to a handler
 * chosen by its first byte. StartServerCore creates and starts the listener, then starts a
 * background accept loop; if starting fails, it sets FailedToStartServer and no loop runs. The
 * accept loop keeps polling until ShouldStop is set, then stops the listener. Each accepted client
 * is handled on its own thread, and pings are answered here with a length-prefixed response.
 */
using MigblockServer.ChunkServer;
using MigblockServer.MainServer;
using MigblockServer.Pinging;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace MigblockServer
{
    public static class ServerCore
    {
        /// <summary>
        /// Set by StartServerCore before the accept thread starts, and then used by that thread
        /// alone.
        /// </summary>
        private static TcpListener listener;

        public static void StartServerCore()
        {
            listener = new TcpListener(System.Net.IPAddress.Parse(GlobalRuntimeValues.HostAddress), GlobalRuntimeValues.HostPort);
            Logging.Log("ServerCore","Starting Server on: '" +
                      GlobalRuntimeValues.HostAddress + ":" + GlobalRuntimeValues.HostPort + "'.");

            try
            {
                listener.Start();
                new Thread(() => ClientCatchLoop()).Start();

                Logging.Log("ServerCore", "Successfully initialized Client Catch Loop...");
            }
            catch (Exception ex)
            {
                Logging.Log("ServerCore", "[ERROR] Failed to start listener: " + ex.Message);
                GlobalRuntimeValues.FailedToStartServer = true;

                Logging.Log("ServerCore", "[ERROR] Didn't initialized Client Catch Loop...");
            }
        }
        private static void ClientCatchLoop()
        {
            while (!GlobalRuntimeValues.ShouldStop)
            {
                // Waits at most a second for a connection, so ShouldStop is seen without one.
                if (!listener.Server.Poll(1000000, SelectMode.SelectRead))
                {
                    continue;
                }
                // Poll reported the socket readable, which means a connection is pending, so this
                // accept normally returns at once.
                var client = listener.AcceptTcpClient();
                // A thread per connection keeps a slow or long-lived client from holding up
                // further accepts.
                new Thread(() => HandleConnection(client)).Start();
            }
            Logging.Log("ServerCore", "Closing Listener...");
            // Only the listener is stopped here; connection threads already started keep running.
            listener.Stop();
            Logging.Log("ServerCore", "Closed Listener. ServerCore Ended.");
        }
        private static void HandleConnection(TcpClient client)
        {
            byte[] modeBuf = new byte[1];
            // One byte picks the mode: 0 main client, 1 chunk client, 2 ping, anything else is
            // dropped, as is a peer that closes before sending it.
            if (client.GetStream().Read(modeBuf, 0, modeBuf.Length) == 0)
            {
                client.Close();
            }
            else if (modeBuf[0] == 0)
            {
                //This is a main client.
                ClientHandling.HandleClient(client);
            }
            else if (modeBuf[0] == 1)
            {
                //This is a chunk client.
                ChunkClientHandling.HandleChunkClient(client);
            }
            else if (modeBuf[0] == 2)
            {
                //Ping(Example: from multiplayer launcher)
                Logging.Log("ServerCore", "Ping: " + client.Client.RemoteEndPoint);

                //Send icon
                byte[] response = Icon.GetPingResponse();
                // The prefix is the Int32 length as 4 bytes in host byte order, so a 300-byte
                // response is preceded by 2C 01 00 00 on a little-endian machine.
                byte[] lengthBytes = BitConverter.GetBytes(response.Length);
                try
                {
                    client.GetStream().Write(lengthBytes, 0, lengthBytes.Length);
                    client.GetStream().Write(response, 0, response.Length);
                }
                catch (System.IO.IOException e)
                {
                    // A failed write, such as a peer that disconnected, is only logged, and the
                    // client is still closed below.
                    Logging.Log("ServerCore", "Ping Error: " + e.Message);
                }

                client.Close();
            }
            else
            {
                //Client, this does not know what it wants, lets ignore it :)
                Logging.Log("ServerCore", "Client Error, Dropping: " + client.Client.RemoteEndPoint);
                client.Close();
            }
        }
    }
}
