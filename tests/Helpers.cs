/*
 * Runs the server as a child process and talks to it in its own wire format. Server writes a
 * settings file with fresh loopback ports into a temp folder and starts the program with dotnet.
 * It collects stdout and stderr into one locked buffer, which WaitFor polls. Client logs in on the
 * main connection and frames each packet as a length, an action and a body. It reads replies by
 * skipping unwanted packets, so a packet read past is gone for later calls. Both own a process or
 * sockets and must be disposed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using CompressionUtility;
using Xunit;

namespace MigblockServer.Tests
{
    /// <summary>
    /// A server run by the start program in a process and folder of its own, on free ports of
    /// 127.0.0.1.
    /// </summary>
    public sealed class Server : IDisposable
    {
        /// <summary>
        /// Player.dll is expected beside the test assembly; its version, cut to three parts, is
        /// what clients send at login and what the ping reply starts with.
        /// </summary>
        private static readonly string player = Path.Combine(AppContext.BaseDirectory, "Player.dll");
        public static readonly string Version = AssemblyName.GetAssemblyName(player).Version.ToString(3);

        public readonly string Folder;
        public readonly int Port;
        /// <summary>
        /// Taken from a TCP listener, like Port; the port is free only at the moment it is probed.
        /// </summary>
        public readonly int UdpPort = FreePort();
        private readonly Process process;
        /// <summary>
        /// Filled from the process's event threads, so every access takes its lock.
        /// </summary>
        private readonly StringBuilder output = new StringBuilder();

        /// <summary>
        /// Settings null keeps the folder's own server-properties.ucsd; prepare runs on the folder
        /// before the start.
        /// </summary>
        public Server(string settings = "", int port = 0, string folder = null, Action<string> prepare = null, bool waitForStart = true)
        {
            // With no folder given a fresh temp folder is made; passing an existing one starts the
            // server again on its files.
            Folder = folder ?? Directory.CreateTempSubdirectory("migblock").FullName;
            Port = port != 0 ? port : FreePort();
            if (settings != null)
            {
                // The three host lines come first and the caller's settings follow them, so with
                // an empty string the program fills in every other key itself.
                File.WriteAllText(Path.Combine(Folder, "server-properties.ucsd"), $"HOST_ADDRESS=127.0.0.1\nHOST_PORT={Port}\nHOST_UDP_PORT={UdpPort}\n{settings}");
            }
            // Runs after the settings file is written and before the process starts, so the files
            // it adds are there at startup.
            prepare?.Invoke(Folder);
            process = new Process { StartInfo = new ProcessStartInfo("dotnet", player) { WorkingDirectory = Folder, RedirectStandardOutput = true, RedirectStandardError = true } };
            // Stdout and stderr share one handler, so their lines interleave in arrival order; the
            // null Data at the end of a stream adds an empty line.
            DataReceivedEventHandler record = (sender, line) => { lock (output) { output.AppendLine(line.Data); } };
            process.OutputDataReceived += record;
            process.ErrorDataReceived += record;
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // With waitForStart false the caller does its own waiting, as for a server that is
            // expected to quit.
            if (waitForStart)
            {
                // The whole output doubles as the failure message.
                Assert.True(WaitFor("Server started!"), Output);
            }
        }

        public string Output { get { lock (output) { return output.ToString(); } } }

        public string InFolder(params string[] parts) => Path.Combine(parts.Prepend(Folder).ToArray());

        public bool WaitFor(string text, int seconds = 60)
        {
            // Stops early once the process has exited, then checks the text again, so an exit
            // without the text gives false instead of waiting out the timeout.
            return Until(() => Output.Contains(text) || process.HasExited, seconds) && Output.Contains(text);
        }

        /// <summary>
        /// The second wait lets the output of an exited process be read to its end.
        /// </summary>
        public bool WaitForExit(int seconds = 60) => process.WaitForExit(seconds * 1000) && process.WaitForExit(-1);

        /// <summary>
        /// Binds kill from the C library, so Stop works only where libc is present.
        /// </summary>
        [DllImport("libc", SetLastError = true)]
        private static extern int kill(int pid, int signal);

        /// <summary>
        /// Sends SIGTERM, which the start program takes as it takes Ctrl+C, and returns the exit
        /// code.
        /// </summary>
        public int Stop()
        {
            kill(process.Id, 15);
            Assert.True(WaitForExit(), Output);
            return process.ExitCode;
        }

        public void Kill()
        {
            if (!process.HasExited)
            {
                // Kills the whole process tree, not just the dotnet host.
                process.Kill(true);
            }
            // Waits even when the process had already exited, so the redirected output is read to
            // its end.
            process.WaitForExit();
        }

        public void Dispose()
        {
            Kill();
            // IOException also covers a folder that is already gone, as when a restarted server
            // shares it with the first.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }

        public static bool Until(Func<bool> condition, int seconds = 30)
        {
            // Checks the condition first and then every 50 ms; gives false once the deadline
            // passes with the condition still unmet.
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !condition(); Thread.Sleep(50))
            {
                if (DateTime.Now > end) { return false; }
            }
            return true;
        }

        public static int FreePort()
        {
            // Port 0 lets the OS choose a free port; the listener is stopped again, so the port is
            // only reported, not held.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// A game client on the main connection (mode 0), with a chunk connection (mode 1) opened
    /// when first needed.
    /// </summary>
    public sealed class Client : IDisposable
    {
        public readonly string Name;
        public readonly int Id;
        public readonly byte[] Data;
        /// <summary>
        /// Set only when the login is refused with id -2.
        /// </summary>
        public readonly string Refusal;
        private readonly int port;
        private readonly TcpClient main;
        private readonly NetworkStream stream;
        /// <summary>
        /// Null until Chunk first needs it.
        /// </summary>
        private TcpClient chunks;

        public Client(int port, string name, string passphrase = "pw", string version = null)
        {
            this.port = port;
            Name = name;
            main = new TcpClient("127.0.0.1", port);
            stream = main.GetStream();
            stream.ReadTimeout = 30000;
            // Fields are joined as name%passphrase%version; with no version given the server's own
            // is sent, so the login passes the version check.
            byte[] credentials = Encoding.ASCII.GetBytes(name + "%" + passphrase + "%" + (version ?? Server.Version));
            // Mode byte 0, the credential length and bytes, then a length of 5 and the five ASCII
            // bytes of "looks".
            stream.Write(Bytes(new byte[] { 0 }, credentials.Length, credentials, 5, "looks"));
            Id = ReadInt(stream);
            int length = ReadInt(stream);
            // Id -2 means refused and the length counts the reason text; otherwise a negative
            // length means no saved data, so Data stays null, as for a new account.
            if (Id == -2)
            {
                Refusal = Encoding.ASCII.GetString(Read(stream, length));
            }
            else if (length >= 0)
            {
                Data = Read(stream, length);
            }
        }

        public static byte[] Bytes(params object[] values)
        {
            // Numbers go through BitConverter, so host byte order; strings are ASCII with no
            // length, so callers add one where the protocol needs it. E.g. Bytes(4, "ab") is 6
            // bytes. Any other type, a plain byte included, throws.
            return values.SelectMany(value => value switch
            {
                int number => BitConverter.GetBytes(number),
                ushort id => BitConverter.GetBytes(id),
                ulong id => BitConverter.GetBytes(id),
                float number => BitConverter.GetBytes(number),
                string text => Encoding.ASCII.GetBytes(text),
                byte[] bytes => bytes,
                _ => throw new ArgumentException(value.ToString())
            }).ToArray();
        }

        public static int ReadInt(Stream from) => BitConverter.ToInt32(Read(from, 4), 0);

        public static byte[] Read(Stream from, int length)
        {
            byte[] bytes = new byte[length];
            // ReadExactly throws at the end of the stream instead of returning fewer bytes.
            from.ReadExactly(bytes);
            return bytes;
        }

        public void Send(int action, params object[] values)
        {
            byte[] payload = Bytes(values);
            // The frame length counts the 4-byte action plus the body, so Send(39) writes the ints
            // 4 and 39.
            Write(payload.Length + 4, action, payload);
        }

        public void Write(params object[] values)
        {
            stream.Write(Bytes(values));
        }

        /// <summary>
        /// Reads packets, skipping others, until one that wanted takes (its type and body); null
        /// when none comes in time.
        /// </summary>
        public byte[] Next(Func<int, byte[], bool> wanted, double seconds = 15)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end;)
            {
                // Waits only for the time left, at least 1 µs, since a negative timeout would make
                // Poll wait forever; no data in time ends the loop.
                if (!main.Client.Poll((int)Math.Max(1, (end - DateTime.Now).TotalMicroseconds), SelectMode.SelectRead))
                {
                    break;
                }
                // Once data is there the whole packet is read, blocking up to the 30-second read
                // timeout; its first 4 bytes are the type.
                byte[] packet = Read(stream, ReadInt(stream));
                byte[] body = packet.Skip(4).ToArray();
                // Unwanted packets are dropped, not kept for later calls.
                if (wanted(BitConverter.ToInt32(packet, 0), body))
                {
                    return body;
                }
            }
            return null;
        }

        public byte[] Expect(int type, Func<byte[], bool> match = null, double seconds = 15)
        {
            byte[] body = Next((got, packet) => got == type && (match == null || match(packet)), seconds);
            Assert.True(body != null, Name + " got no packet " + type);
            return body;
        }

        /// <summary>
        /// Waits for each of these packets (type and body), in any order.
        /// </summary>
        public void ExpectAll(double seconds, params byte[][] packets)
        {
            List<byte[]> missing = packets.ToList();
            Next((type, body) =>
            {
                // Each expected entry is the type followed by the body, so the packet read is
                // rebuilt the same way for the comparison; one packet removes every equal entry.
                missing.RemoveAll(packet => packet.SequenceEqual(Bytes(type, body)));
                return missing.Count == 0;
            }, seconds);
            // Lists in hex what never came.
            Assert.True(missing.Count == 0, Name + " still waits for " + string.Join(", ", missing.Select(Convert.ToHexString)));
        }

        /// <summary>
        /// Sends the connection check (39) and waits for its answer, so that the server has
        /// handled every packet sent before it.
        /// </summary>
        public void RoundTrip()
        {
            Send(39);
            // Chat replies are Veltavia-encoded; the answer is the first one that decodes to a
            // [Server] line, and every packet before it is skipped.
            Expect(6, body => LibVeltavia.Veltavia.Detox(Encoding.ASCII.GetString(body)).StartsWith("[Server]: "));
        }

        public byte[] ExpectChat(string text)
        {
            // Compares the raw body with the encoded text, so the line must match exactly.
            return Expect(6, body => Encoding.ASCII.GetString(body) == LibVeltavia.Veltavia.Toxify(text));
        }

        /// <summary>
        /// Asks for a chunk (action 0) and reads it from the chunk connection: the GZip'd RLE of
        /// its 8192 values.
        /// </summary>
        public ushort[] Chunk(int x, int y, int z)
        {
            if (chunks == null)
            {
                // The chunk connection opens with mode byte 1 and this client's id, tying it to
                // the logged-in player.
                chunks = new TcpClient("127.0.0.1", port);
                chunks.GetStream().ReadTimeout = 30000;
                chunks.GetStream().Write(Bytes(new byte[] { 1 }, Id));
            }
            Send(0, x, y, z);
            Stream from = chunks.GetStream();
            // The reply repeats the chunk position, then a length and that many GZip bytes.
            Assert.Equal(new[] { x, y, z }, new[] { ReadInt(from), ReadInt(from), ReadInt(from) });
            byte[] packed = GZipCompression.Decompress(Read(from, ReadInt(from)));
            // The decompressed bytes are read as ushort value-count pairs in host byte order.
            ushort[] pairs = new ushort[packed.Length / 2];
            Buffer.BlockCopy(packed, 0, pairs, 0, packed.Length);
            return RLECompression.Uncompress(pairs);
        }

        public ushort Block(int x, int y, int z)
        {
            // The shifts round down for negatives, matching chunks 16 wide, 32 tall and 16 deep;
            // inside the chunk the index is x*512 + y*16 + z. E.g. (17, 400, -3) reads chunk (1,
            // 12, -1) at 1*512 + 16*16 + 13 = 781.
            return Chunk(x >> 4, y >> 5, z >> 4)[(x & 15) * 512 + (y & 31) * 16 + (z & 15)];
        }

        public void Dispose()
        {
            chunks?.Dispose();
            main.Dispose();
        }
    }
}
