/*
 * Call the server's libraries directly, in the test process, with no server running: compression,
 * the Veltavia text encoding, sector storage, world coordinates, the settings file, listener
 * shutdown and block data. Two tests change process-wide state, the current directory and
 * GlobalRuntimeValues, and put it back in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CompressionUtility;
using LibVeltavia;
using MigblockServer.ChunkCache;
using MigblockServer.UdpServer;
using Xunit;

namespace MigblockServer.Tests
{
    public class RuleTests
    {
        [Fact]
        public void RleGivesRunsAndBothCompressionsRoundTrip()
        {
            // RLE gives value-count pairs: three 5s, then one 2.
            Assert.Equal(new ushort[] { 5, 3, 2, 1 }, RLECompression.Compress(new ushort[] { 5, 5, 5, 2 }));
            // 8192 values, the size of a chunk, in runs of 100 cycling through seven values.
            ushort[] values = Enumerable.Range(0, 8192).Select(i => (ushort)(i / 100 % 7)).ToArray();
            Assert.Equal(values, RLECompression.Uncompress(RLECompression.Compress(values)));
            // i * 7 wraps at 256, giving a varied byte pattern.
            byte[] bytes = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray();
            Assert.Equal(bytes, GZipCompression.Decompress(GZipCompression.Compress(bytes)));
        }

        [Fact]
        public void VeltaviaRoundTripsListedCharactersAndGivesAQuestionMarkForOthers()
        {
            Assert.Equal("9152", Veltavia.Toxify("ab"));
            string text = "<Ann>: Hello, World! [42] ~{x=y}";
            Assert.Equal(text, Veltavia.Detox(Veltavia.Toxify(text)));
            // A backtick has no code, so it comes back as a question mark.
            Assert.Equal("a?b", Veltavia.Detox(Veltavia.Toxify("a`b")));
        }

        [Fact]
        public void SectorSerializationRoundTrips()
        {
            Sector sector = new Sector(new SectorLoc(-1, 0, 2));
            // Chunk (-1, 2, 11) sits at [3, 2, 3] in sector (-1, 0, 2): with four chunks a side, x
            // -1 floors to sector -1 at offset 3, y 2 to sector 0 at offset 2, and z 11 to sector
            // 2 at offset 3.
            Chunk chunk = new Chunk(new ChunkLoc(-1, 2, 11)) { filled = true };
            chunk[3, 30, 15] = 777;
            sector[3, 2, 3] = chunk;
            Sector copy = new Sector(sector.location);
            copy.Deserialize(sector.Serialize());
            // Only the one chunk that was set comes back non-null.
            Assert.Single(copy.GetChunks(), loaded => loaded != null);
            Assert.Equal(new ChunkLoc(-1, 2, 11), copy[3, 2, 3].location);
            Assert.True(copy[3, 2, 3].filled);
            Assert.Equal(chunk.GetValues(), copy[3, 2, 3].GetValues());
        }

        [Fact]
        public void LocationsOfNegativeWorldPositionsRoundDown()
        {
            // Division floors: x -1 is chunk -1 (16 wide), y -32 is chunk -1 (32 tall), z -17 is
            // chunk -2; 15, 31, 16 give 0, 0, 1.
            Assert.Equal(new ChunkLoc(-1, -1, -2), ChunkLoc.FromWorldPos(-1, -32, -17));
            Assert.Equal(new ChunkLoc(0, 0, 1), ChunkLoc.FromWorldPos(15, 31, 16));
            // Sectors are 64 wide and 128 tall, so z -65 floors to -2; from chunks, four per side,
            // y -5 floors to -2.
            Assert.Equal(new SectorLoc(-1, -1, -2), SectorLoc.FromWorldPos(-1, -128, -65));
            Assert.Equal(new SectorLoc(-1, -2, 1), SectorLoc.FromChunkPos(new ChunkLoc(-1, -5, 4)));
        }

        [Fact]
        public void ConfigManagerWritesTheDefaultsAndRewritesAFileThatMissesAKey()
        {
            string folder = Directory.CreateTempSubdirectory("migblock").FullName;
            string previous = Directory.GetCurrentDirectory();
            // LoadProperties works on server-properties.ucsd in the current directory, so the test
            // moves into a temp folder and moves back in finally.
            Directory.SetCurrentDirectory(folder);
            try
            {
                ConfigManager.LoadProperties();
                string[] defaults = File.ReadAllLines("server-properties.ucsd");
                Assert.Equal("#Migblock Server Configuration File", defaults[0]);
                Assert.Equal(10, defaults.Count(line => line.Contains('=')));
                Assert.Contains("HOST_PORT=47747", defaults);

                // Changes the port and drops one key; a file missing a key is rewritten with its
                // defaults, and the values it had are kept.
                File.WriteAllLines("server-properties.ucsd", defaults.Select(line => line.Replace("47747", "1234")).Where(line => !line.StartsWith("CROP_GROWTH_RATE")));
                ConfigManager.LoadProperties();
                string[] rewritten = File.ReadAllLines("server-properties.ucsd");
                Assert.Equal(1234, GlobalRuntimeValues.HostPort);
                Assert.Equal("#Migblock Server Configuration File", rewritten[0]);
                Assert.Contains("HOST_PORT=1234", rewritten);
                Assert.Contains("CROP_GROWTH_RATE=1", rewritten);
            }
            finally
            {
                Directory.SetCurrentDirectory(previous);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheListenersLetGoOfTheirPortsOnceTheServerStops()
        {
            GlobalRuntimeValues.HostAddress = "127.0.0.1";
            GlobalRuntimeValues.HostPort = Server.FreePort();
            GlobalRuntimeValues.HostUdpPort = Server.FreePort();
            // Both listeners run in this test process on fresh loopback ports.
            ServerCore.StartServerCore();
            FireBackHandler.StartLoop();
            // Gives them time to bind before the stop flag is set.
            Thread.Sleep(200);
            GlobalRuntimeValues.ShouldStop = true;
            try
            {
                Assert.True(Server.Until(() => Binds(GlobalRuntimeValues.HostPort, GlobalRuntimeValues.HostUdpPort), 10));
            }
            finally
            {
                // Reset so that later in-process code does not start out stopped.
                GlobalRuntimeValues.ShouldStop = false;
            }
        }

        private static bool Binds(int tcpPort, int udpPort)
        {
            try
            {
                TcpListener tcp = new TcpListener(IPAddress.Loopback, tcpPort);
                tcp.Start();
                tcp.Stop();
                // Binding both ports works only once the listeners have let go of them; a
                // SocketException means one is still held.
                new UdpClient(new IPEndPoint(IPAddress.Loopback, udpPort)).Dispose();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        [Fact]
        public void BlockIndexGivesEachIdsFlagsAndUnknownForAnIdWithNoClass()
        {
            BlockData air = BlockIndex.Get(0);
            Assert.True(air.erodable && air.canBePlacedOn && !air.solid);
            BlockData grass = BlockIndex.Get(3);
            // global:: picks the BlockType declared outside any namespace.
            Assert.Equal(global::BlockType.soil, grass.blockType);
            Assert.True(grass.solid && !grass.erodable && !grass.canBePlacedOn);
            BlockData slab = BlockIndex.Get(219);
            Assert.Equal(("Redwood Plank Slab", global::BlockType.wood, false), (slab.blockName, slab.blockType, slab.solid));
            BlockData stone = BlockIndex.Get(1);
            // Id 1 has no class here, so it gets the Unknown entry.
            Assert.Equal((BlockID.Unknown, "Unknown", true, false), (stone.blockID, stone.blockName, stone.solid, stone.erodable));
        }
    }
}
