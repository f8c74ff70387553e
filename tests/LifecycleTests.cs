/*
 * Start a server of their own for each test and check startup, saving and locks through the files
 * it writes and the replies it sends. Each server runs in its own temp folder on fresh ports and
 * is killed and deleted when its using scope ends.
 */
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MigblockServer.ChunkCache;
using CompressionUtility;
using Xunit;
using static MigblockServer.Tests.Client;

namespace MigblockServer.Tests
{
    public class LifecycleTests
    {
        [Fact]
        public void StartUpFillsInTheSettingsFileUsesItsValuesAndEndsOnATakenPort()
        {
            using Server server = new Server("WORLD_NAME=realm\nSERVER_INSCRIPTION=Hello\n");
            string[] settings = File.ReadAllLines(server.InFolder("server-properties.ucsd"));
            // The file is filled out to ten settings: the given ones are kept, and defaults such
            // as SAVE_RATE are added.
            Assert.Equal(10, settings.Count(line => line.Contains('=')));
            Assert.Contains("WORLD_NAME=realm", settings);
            Assert.Contains("SAVE_RATE=16384", settings);
            foreach (string folder in new[] { "area", "useraccountdata", "playerdata", "chests", "corpses", "data", "metadata", "creatures" })
            {
                Assert.True(Directory.Exists(server.InFolder("realm", folder)), folder);
            }
            // The world folder takes its name from WORLD_NAME, and a fresh world stores 128 as its
            // seed.
            Assert.Equal("128", File.ReadAllText(server.InFolder("realm", "seed.data")));
            Assert.True(File.Exists(server.InFolder("init")));
            Assert.Contains("Server started!", File.ReadAllText(Directory.GetFiles(server.Folder, "log_*.txt").Single()));
            using (TcpClient ping = new TcpClient("127.0.0.1", server.Port))
            {
                // Mode byte 2 is a ping; the first int is the total length, the second the length
                // of the text that follows.
                ping.GetStream().WriteByte(2);
                ReadInt(ping.GetStream());
                Assert.Equal(Server.Version + "~Hello", Encoding.ASCII.GetString(Read(ping.GetStream(), ReadInt(ping.GetStream()))));
            }

            using Server second = new Server("", server.Port, waitForStart: false);
            // A second server on the first one's port must exit by itself, without writing init.
            Assert.True(second.WaitForExit(), second.Output);
            Assert.Contains("Server Not Started, Quitting...", second.Output);
            Assert.False(File.Exists(second.InFolder("init")));
        }

        [Fact]
        public void AnEditedBlockSurvivesASaveGarbageCollectionAndARestart()
        {
            using Server server = new Server("SAVE_RATE=500\n");
            using (Client builder = new Client(server.Port, "builder"))
            {
                builder.Send(3, 5, 400, 5, (ushort)42);
                // Block (5, 400, 5) lies in sector (0, 3, 0): sectors are 128 blocks tall, and 400
                // >> 7 = 3.
                Assert.True(Server.Until(() => File.Exists(server.InFolder("world", "area", "0_3_0.mbs")), 15));
            }
            // Everyone has left: the server saves and drops its sectors.
            Assert.True(server.WaitFor("All Users are offline"));
            // Only output after the last offline notice counts; a split into three or more parts
            // means at least two Saved lines.
            Assert.True(Server.Until(() => server.Output.Split("All Users are offline").Last().Split("Saved").Length >= 3));
            using (Client builder = new Client(server.Port, "builder"))
            {
                Assert.Equal(42, builder.Block(5, 400, 5));
            }
            // Kill, not Stop, so only what was already saved on disk can bring the block back.
            server.Kill();
            using Server restarted = new Server(null, server.Port, server.Folder);
            // Null settings keep the saved file; both servers share the folder, so whichever is
            // disposed second finds it gone and its IOException is swallowed.
            using (Client builder = new Client(restarted.Port, "builder"))
            {
                Assert.Equal(42, builder.Block(5, 400, 5));
            }
        }

        [Fact]
        public void QuittingSavesTheUnsavedChunksAndEndsTheProcess()
        {
            using Server server = new Server();
            using Client builder = new Client(server.Port, "builder");
            builder.Send(3, 5, 400, 5, (ushort)42);
            // Makes sure the edit is handled before the file check, so the save can only come from
            // quitting.
            builder.RoundTrip();
            Assert.False(File.Exists(server.InFolder("world", "area", "0_3_0.mbs")));
            // The process must end with exit code 0 after SIGTERM.
            Assert.Equal(0, server.Stop());
            Assert.Contains("Saving Chunks", server.Output);
            Sector sector = new Sector(new SectorLoc(0, 3, 0));
            sector.Deserialize(GZipCompression.Decompress(File.ReadAllBytes(server.InFolder("world", "area", "0_3_0.mbs"))));
            // Chunk y 12 is the first chunk of sector y 3, and 400 & 31 = 16 is the height inside
            // it.
            Assert.Equal(42, sector[0, 0, 0][5, 400 & 31, 5]);
        }
    }

    public class LockTests
    {
        [Fact]
        public void ChestAndCorpseLocksClearOnceTheHolderHasLeft()
        {
            using Server server = new Server();
            using Client other = new Client(server.Port, "other");
            using (Client holder = new Client(server.Port, "holder"))
            {
                // The holder takes the chest at (1, 2, 3) and the corpse with key "0123"; the
                // other client is then refused with a chat line.
                holder.Send(11, 1, 2, 3);
                holder.Expect(12);
                holder.Send(20, "0123");
                holder.Expect(21);
                other.Send(11, 1, 2, 3);
                other.ExpectChat("This Chest is occupied!");
                other.Send(20, "0123");
                other.ExpectChat("This Corpse is occupied!");
            }
            // The lock cycle runs every 33 ticks, so the chest opens within about 17 seconds.
            bool Opens(int request, int reply, params object[] values)
            {
                // Keeps the type of the last packet read; a chat line (6) means the request was
                // refused again.
                int answer = 0;
                other.Send(request, values);
                other.Next((type, body) => (answer = type) == reply || type == 6);
                if (answer != reply)
                {
                    // Spaces out the retries that Until makes.
                    Thread.Sleep(500);
                }
                return answer == reply;
            }
            Assert.True(Server.Until(() => Opens(11, 12, 1, 2, 3), 40));
            // The corpse gets only 5 seconds, as it is expected to be free once the chest is.
            Assert.True(Server.Until(() => Opens(20, 21, "0123"), 5));
        }
    }
}
