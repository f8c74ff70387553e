/*
 * Runs a UDP relay on its own thread. Every datagram received on the host address and UDP port is
 * forwarded to every other endpoint that has ever sent one. Senders are added to clientPoints the
 * first time they are heard from, and Phase empties that list.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MigblockServer.UdpServer
{
    public static class FireBackHandler
    {
        public static void StartLoop()
        {
            // The thread keeps looping until GlobalRuntimeValues.ShouldStop is set.
            new Thread(()=>Loop(GlobalRuntimeValues.HostUdpPort)).Start();
        }

        private static List<IPEndPoint> clientPoints = new List<IPEndPoint>(); // These are the clients who use the UDP Service.

        private static void Loop(int hostPort) // This loop will get itself invoked each time it's told to start.
        {
            IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(GlobalRuntimeValues.HostAddress), GlobalRuntimeValues.HostUdpPort);
            using UdpClient udpc = new UdpClient(endPoint); // Closed however the loop ends, so the port is freed.

            Logging.Log("UdpServer", "Hosting Udp FireBack on: '" + GlobalRuntimeValues.HostAddress + ":" + GlobalRuntimeValues.HostUdpPort.ToString() + "'.");

            while (!GlobalRuntimeValues.ShouldStop)
            {
                // Waits at most a second for a datagram, so ShouldStop is seen without one.
                if (!udpc.Client.Poll(1000000, SelectMode.SelectRead))
                {
                    continue;
                }

                byte[] data;
                try
                {
                    // Receive replaces endPoint with the sender's address, which the code below
                    // uses as the sender's identity.
                    data = udpc.Receive(ref endPoint);
                }
                catch (SocketException e) when (e.SocketErrorCode == SocketError.ConnectionReset)
                {
                    // A client that has gone answered a relay with port unreachable; the others
                    // are still served.
                    continue;
                }

                // IPEndPoint equality compares address and port, so each sender is stored once.
                if (!clientPoints.Contains(endPoint))
                {
                    clientPoints.Add(endPoint);
                }

                foreach (IPEndPoint otherEndPoints in clientPoints) // Iterate through clients
                {
                    // The sender never gets its own datagram back.
                    if (!otherEndPoints.Equals(endPoint))
                    {
                        udpc.Send(data, data.Length, otherEndPoints.Address.ToString(), otherEndPoints.Port);
                    }
                }

            }
        }

        public static void Phase()
        {
            // A new empty list means that only endpoints heard from after this point are relayed
            // to.
            clientPoints = new List<IPEndPoint>();
        }
    }
}
