/*
 * Share one server through the World fixture, which xUnit creates once for the class and disposes
 * after its last test. The keeper client stays logged in throughout and sees every join and leave.
 * Leave uses the keeper to learn when the server has dropped a client. Each test logs in under
 * names of its own, so tests don't disturb each other's accounts or locks. Replies are read
 * through Next, which throws away the packets it skips.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using CompressionUtility;
using LibVeltavia;
using Xunit;
using static MigblockServer.Tests.Client;

namespace MigblockServer.Tests
{
    /// <summary>
    /// One server for the jobs that do not need a fresh one. Its keeper stays online, so the
    /// server never clears its caches between tests; its season is winter.
    /// </summary>
    public sealed class World : IDisposable
    {
        /// <summary>
        /// Written as icon.png and expected back byte for byte in the ping reply.
        /// </summary>
        public static readonly byte[] Icon = { 137, 80, 78, 71, 1, 2, 3 };
        public readonly Server Server = new Server("SERVER_INSCRIPTION=Test World\n", prepare: folder =>
        {
            File.WriteAllBytes(Path.Combine(folder, "icon.png"), Icon);
            Directory.CreateDirectory(Path.Combine(folder, "world", "data"));
            // Stored as the season epoch before the first start; the day test expects the epoch to
            // keep growing past this value.
            File.WriteAllBytes(Path.Combine(folder, "world", "data", "solas_epoch.data"), BitConverter.GetBytes(80000));
        });
        public readonly Client Keeper;

        public World()
        {
            Keeper = new Client(Server.Port, "keeper");
        }

        public Client Join(string name) => new Client(Server.Port, name);

        /// <summary>
        /// Leaves once the server handles the client's packets, and waits until it has seen the
        /// client go (packet 8 to the keeper).
        /// </summary>
        public void Leave(Client client)
        {
            // Makes sure every packet the client sent is handled before its socket closes.
            client.RoundTrip();
            client.Dispose();
            // Packet 8 carries the id of the player that left.
            Keeper.Expect(8, body => BitConverter.ToInt32(body, 0) == client.Id);
        }

        public void Dispose()
        {
            Keeper.Dispose();
            Server.Dispose();
        }
    }

    public class WorldTests : IClassFixture<World>
    {
        private readonly World world;

        public WorldTests(World world)
        {
            this.world = world;
        }

        [Fact]
        public void PingAnswersVersionInscriptionAndIcon()
        {
            using TcpClient ping = new TcpClient("127.0.0.1", world.Server.Port);
            NetworkStream stream = ping.GetStream();
            // The reply is the total length, then the text length and text, then the icon length
            // and icon.
            stream.WriteByte(2);
            int length = ReadInt(stream);
            byte[] text = Read(stream, ReadInt(stream));
            byte[] icon = Read(stream, ReadInt(stream));
            Assert.Equal(Server.Version + "~Test World", Encoding.ASCII.GetString(text));
            Assert.Equal(World.Icon, icon);
            // The total counts both 4-byte lengths as well as the text and the icon.
            Assert.Equal(8 + text.Length + icon.Length, length);

            // A pinger that has gone before the answer leaves no exception on the server.
            using (TcpClient gone = new TcpClient("127.0.0.1", world.Server.Port) { LingerState = new LingerOption(true, 0) })
            {
                // A zero linger turns the close into a reset, so the server's write of the answer
                // fails.
                gone.GetStream().WriteByte(2);
            }
            Regex escaped = new Regex(@"NetworkStream\.Write\(.*\)\s+at MigblockServer\.ServerCore\.HandleConnection");
            // Waits up to 5 seconds for either line; the result is not checked, so the assertion
            // below also holds when neither appears.
            Server.Until(() => world.Server.Output.Contains("Ping Error") || escaped.IsMatch(world.Server.Output), 5);
            Assert.DoesNotMatch(escaped, world.Server.Output);
        }

        [Fact]
        public void NewAccountLogsInAndOthersSeeTheJoinAndTheLeave()
        {
            using Client first = world.Join("ann");
            Client second = world.Join("ben");
            Assert.True(first.Id >= 0);
            Assert.Null(first.Data);
            // Packet 7 announces a join as id, name length and name, then the length and bytes of
            // "looks" from the login.
            first.Expect(7, body => body.SequenceEqual(Bytes(second.Id, 3, "ben", 5, "looks")));
            second.Expect(7, body => body.SequenceEqual(Bytes(first.Id, 3, "ann", 5, "looks")));
            world.Leave(second);
            // The first client also sees the second one leave.
            first.Expect(8, body => body.SequenceEqual(Bytes(second.Id)));

            // A client that goes during its login, or as soon as it is in, does not keep its name
            // online.
            using (TcpClient quitter = new TcpClient("127.0.0.1", world.Server.Port) { LingerState = new LingerOption(true, 0) })
            {
                byte[] credentials = Bytes("eli%pw%" + Server.Version);
                // The full login is sent and the socket reset at once, before any reply is read.
                quitter.GetStream().Write(Bytes(new byte[] { 0 }, credentials.Length, credentials, 5, "looks"));
            }
            string[] brief = { "fin0", "fin1", "fin2", "fin3", "fin4" };
            foreach (string name in brief)
            {
                // Each of these names logs in and leaves at once.
                world.Join(name).Dispose();
            }
            foreach (string name in brief.Prepend("eli"))
            {
                // A name still held online would be refused with id -2, so each must log in again
                // within 15 seconds.
                Assert.True(Server.Until(() =>
                {
                    using Client again = world.Join(name);
                    return again.Id >= 0;
                }, 15), name);
            }
        }

        [Fact]
        public void LoginIsRefusedForAWrongPassphraseANameOnlineOrAnotherVersion()
        {
            world.Leave(world.Join("cat"));
            // The account file does not hold the passphrase as it was sent.
            Assert.NotEqual("pw", File.ReadAllText(world.Server.InFolder("world", "useraccountdata", "cat")));
            using (Client wrong = new Client(world.Server.Port, "cat", "other"))
            {
                Assert.Equal(-2, wrong.Id);
                Assert.Equal("Failed to Authenticate Credentials on the server!", wrong.Refusal);
            }
            using Client online = world.Join("cat");
            using (Client twice = world.Join("cat"))
            {
                // A second login under a name that is already online is refused.
                Assert.Equal("A Player with the username 'cat' is already connected to this server.", twice.Refusal);
            }
            using Client old = new Client(world.Server.Port, "dan", version: "0.0.1");
            Assert.Equal("The Server is on Version: '" + Server.Version + "' and you are on version: '0.0.1'.", old.Refusal);

            // An account saved with its plain passphrase, before hashing, still logs in.
            string plain = world.Server.InFolder("world", "useraccountdata", "abe");
            // The plain passphrase is written as the stored account before abe's first login.
            File.WriteAllText(plain, "secret");
            world.Leave(new Client(world.Server.Port, "abe", "secret"));
            // After the login the file holds another form of the passphrase.
            Assert.NotEqual("secret", File.ReadAllText(plain));

            // A login without all three fields is refused.
            using TcpClient solo = new TcpClient("127.0.0.1", world.Server.Port);
            solo.GetStream().ReadTimeout = 15000;
            // "solo" has no % separators, so the passphrase and version fields are missing.
            solo.GetStream().Write(Bytes(new byte[] { 0 }, 4, "solo", 5, "looks"));
            Assert.Equal(-2, ReadInt(solo.GetStream()));
        }

        [Fact]
        public void ChunksComeAsGeneratedTerrainAndTheSameTwice()
        {
            using Client client = world.Join("eve");
            // Chunk y 1 covers world heights 32 to 63, where the generated terrain has blocks.
            ushort[] ground = client.Chunk(0, 1, 0);
            Assert.Equal(8192, ground.Length);
            Assert.Contains(ground, id => id != 0);
            // Asked for again, the same chunk comes back unchanged.
            Assert.Equal(ground, client.Chunk(0, 1, 0));
            // Chunk (-1, -1, -1), below the origin, is filled completely.
            Assert.DoesNotContain(client.Chunk(-1, -1, -1), id => id == 0);

            // A chunk connection for this client from another address is closed.
            using TcpClient stranger = new TcpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), 0));
            stranger.Connect("127.0.0.1", world.Server.Port);
            stranger.GetStream().ReadTimeout = 15000;
            stranger.GetStream().Write(Bytes(new byte[] { 1 }, client.Id));
            // A Read returning 0 means the server closed the connection.
            Assert.Equal(0, stranger.GetStream().Read(new byte[1]));
        }

        [Fact]
        public void BlockEditsAndTogglesReachTheOthersAndAreStored()
        {
            using Client editor = world.Join("fay");
            using Client other = world.Join("gus");
            // Action 3 sets a block and reaches the others as 4; action 31 toggles one and reaches
            // them as 32; both carry x, y, z and the id.
            editor.Send(3, 17, 400, -3, (ushort)42);
            editor.Send(31, 18, 400, -3, (ushort)43);
            other.ExpectAll(15, Bytes(4, 17, 400, -3, (ushort)42), Bytes(32, 18, 400, -3, (ushort)43));
            bool echoed = false;
            editor.Send(39);
            // Reads up to the answer to 39 and notes any echo of the edits sent back to the editor
            // itself.
            editor.Next((type, body) => { echoed |= type == 4 || type == 32; return type == 6; });
            Assert.False(echoed);
            // Block (17, 400, -3) lies in chunk (1, 12, -1) at index 781.
            Assert.Equal(42, editor.Block(17, 400, -3));
            Assert.Equal(43, editor.Block(18, 400, -3));
        }

        [Fact]
        public void ChatAndDeathMessagesAreBroadcastAndTheConnectionCheckAnswered()
        {
            using Client talker = world.Join("hal");
            using Client listener = world.Join("ivy");
            // Chat goes out Veltavia-encoded and comes back with the sender's name in angle
            // brackets; action 33 is a death message, sent out after the name.
            talker.Send(5, Veltavia.Toxify("hello there"));
            listener.ExpectChat("<hal>: hello there");
            talker.Send(33, Veltavia.Toxify("fell from a cliff"));
            listener.ExpectChat("hal fell from a cliff");
            // The answer to 39 arrives as a [Server] chat line.
            talker.RoundTrip();

            // A frame whose length can't hold an action ends the connection.
            using Client broken = world.Join("jon");
            // A frame length of 0 is too short for the 4-byte action that follows, so the server
            // drops the client and the keeper sees it leave.
            broken.Write(0, 4, 39);
            world.Keeper.Expect(8, body => BitConverter.ToInt32(body, 0) == broken.Id);
        }

        [Fact]
        public void PlayerDataIsSentBackAtTheNextLogin()
        {
            Client first = world.Join("jay");
            // Action 9 stores the body as the player's data, which comes back in the next login
            // reply.
            first.Send(9, "inventory");
            world.Leave(first);
            using Client again = world.Join("jay");
            Assert.Equal(Bytes("inventory"), again.Data);
        }

        [Fact]
        public void ChestsAndContainersKeepTheirContentsAndAreLockedWhileOpen()
        {
            using Client owner = world.Join("kim");
            using Client other = world.Join("lee");
            owner.Send(11, 1, 2, 3);
            // A new chest at (1, 2, 3) opens empty; action 14 writes its contents.
            Assert.Empty(owner.Expect(12));
            owner.Send(14, 1, 2, 3, "three apples");
            // The owner can open the chest again while it holds the lock.
            owner.Send(11, 1, 2, 3);
            Assert.Equal(Bytes("three apples"), owner.Expect(12));
            other.Send(11, 1, 2, 3);
            other.ExpectChat("This Chest is occupied!");

            // Containers go by name: 58 opens one, and 59 writes the name length, the name and the
            // contents.
            owner.Send(58, "crate");
            Assert.Empty(owner.Expect(12));
            owner.Send(59, 5, "crate", "rope");
            owner.Send(58, "crate");
            Assert.Equal(Bytes("rope"), owner.Expect(12));
            other.Send(58, "crate");
            other.ExpectChat("This Container is occupied!");
        }

        [Fact]
        public void CorpsesAreShownNearbyKeepContentsAndGoWithTwentySixBytes()
        {
            using Client near = world.Join("max");
            using Client far = world.Join("ned");
            // Action 17 moves this client far away, so news of the corpse reaches only the near
            // one.
            far.Send(17, 5000, 70, 5000);
            far.RoundTrip();
            near.Send(18, 10, 70, 10, "body");
            // Packet 23 shows a new corpse to the players nearby.
            near.Expect(23, body => body.SequenceEqual(Bytes(0, "body")));
            Assert.Null(far.Next((type, body) => type == 23, 3));

            // The key is used as it stands for opening, writing and removing the corpse.
            string key = "0107010";
            near.Send(20, key);
            // A new corpse opens empty, through action 20 and reply 21.
            Assert.Empty(near.Expect(21));
            far.Send(20, key);
            far.ExpectChat("This Corpse is occupied!");
            near.Send(22, 100, key); // A length that the packet can't hold is ignored.
            // The key length, the key, then the contents.
            near.Send(22, key.Length, key, "sword");
            near.Send(20, key);
            Assert.Equal(Bytes("sword"), near.Expect(21));
            // Contents of 26 bytes remove the corpse: packet 24 names the key, and the display
            // file is gone.
            near.Send(22, key.Length, key, new byte[26]);
            near.Expect(24, body => body.SequenceEqual(Bytes(key)));
            Assert.False(File.Exists(world.Server.InFolder("world", "corpses", "display_" + key + ".mbd")));
        }

        [Fact]
        public void PlayIsRelayedToTheOtherClients()
        {
            using Client actor = world.Join("oda");
            using Client other = world.Join("pam");
            // Each action reaches the other client under the next type with the same body, except
            // 56, whose relay adds the actor's id, and 29, whose relay keeps only the value after
            // the target id.
            actor.Send(15, 1, 2, 3, "boom");
            actor.Send(27, 4, 5, 6, "smoke");
            actor.Send(34, "arrow");
            actor.Send(29, other.Id, 7);
            actor.Send(54, 99, "gem");
            actor.Send(56, 99);
            actor.Send(52, (ulong)5, 3);
            actor.Send(50, (ulong)5, 11);
            other.ExpectAll(15,
                Bytes(16, 1, 2, 3, "boom"),
                Bytes(28, 4, 5, 6, "smoke"),
                Bytes(35, "arrow"),
                Bytes(30, 7),
                Bytes(55, 99, "gem"),
                Bytes(57, 99, actor.Id),
                Bytes(53, (ulong)5, 3),
                Bytes(51, (ulong)5, 11));
        }

        [Fact]
        public void MetadataThatIsWrittenComesBack()
        {
            using Client client = world.Join("quin");
            client.Send(37, 100, "sign"); // A length that the packet can't hold is ignored.
            // 37 writes the key length, key and value; 36 asks for a key, and 38 answers with the
            // same three fields.
            client.Send(37, 4, "sign", "Welcome");
            client.Send(36, "sign");
            Assert.Equal(Bytes(4, "sign", "Welcome"), client.Expect(38));
        }

        [Fact]
        public void DayAndSeasonEpochsMoveWithTheTicksAreSavedAndItIsWinter()
        {
            using Client client = world.Join("ray");
            // 40 asks for the day epoch (answer 41), 42 for the season epoch (answer 43).
            client.Send(40);
            client.Send(42);
            int day = BitConverter.ToInt32(client.Expect(41));
            int season = BitConverter.ToInt32(client.Expect(43));
            Assert.True(season > 80000);
            // Both epochs must move within 1.2 seconds and be written to their files.
            Thread.Sleep(1200);
            client.Send(40);
            client.Send(42);
            Assert.True(BitConverter.ToInt32(client.Expect(41)) > day);
            Assert.True(BitConverter.ToInt32(client.Expect(43)) > season);
            Assert.True(BitConverter.ToInt32(File.ReadAllBytes(world.Server.InFolder("world", "data", "sun_epoch.data"))) > 0);
            Assert.True(BitConverter.ToInt32(File.ReadAllBytes(world.Server.InFolder("world", "data", "solas_epoch.data"))) > 80000);

            // In winter water stays where it is put.
            client.Send(3, 500, 400, 500, (ushort)6);
            // Block 6 placed at (500, 400, 500) must not spread to x 499 within 2 seconds; any
            // packet with that body counts.
            Assert.Null(world.Keeper.Next((type, body) => body.SequenceEqual(Bytes(499, 400, 500, (ushort)6)), 2));
        }

        [Fact]
        public void CreaturesAreStoredShownNearbyAndTheirControlReachesEveryone()
        {
            using Client near = world.Join("sam");
            using Client far = world.Join("tess");
            // This client moves far away, so news of the spawn reaches only the near one.
            far.Send(17, -5000, 70, 0);
            far.RoundTrip();
            // 46 spawns creature type 7 at (1, 2, 3); 47 answers with a new ulong id followed by
            // the same fields.
            near.Send(46, 7, 1f, 2f, 3f);
            byte[] spawn = near.Expect(47);
            ulong id = BitConverter.ToUInt64(spawn);
            Assert.Equal(Bytes(id, 7, 1f, 2f, 3f), spawn);
            // Each creature is stored in a file named by its id.
            Assert.True(File.Exists(world.Server.InFolder("world", "creatures", id + ".mbcd")));
            Assert.Null(far.Next((type, body) => type == 47, 3));
            // Control (44) reaches even the far client, as 45 with the id and the controller's
            // name.
            near.Send(44, id);
            far.Expect(45, body => body.SequenceEqual(Bytes(id, "sam")));
        }

        [Fact]
        public void WarphengeDataWrittenComesBackInItsNetworksList()
        {
            using Client client = world.Join("uma");
            // Each entry is x, y, z, then the name and the network, each as a ushort length and
            // its text.
            byte[] home = Bytes(5, 6, 7, (ushort)4, "Home", (ushort)4, "net1");
            byte[] away = Bytes(8, 9, 10, (ushort)4, "Away", (ushort)4, "net1");
            client.Send(62, 5, 6, 7, home);
            client.Send(62, 8, 9, 10, away);
            // This entry is in net2, so it is left out of the net1 list.
            client.Send(62, 11, 12, 13, Bytes(11, 12, 13, (ushort)5, "Other", (ushort)4, "net2"));
            // 60 asks for the network of the warphenge at (5, 6, 7); 61 returns a GZip'd list of
            // entries, each led by its ushort length.
            client.Send(60, 5, 6, 7);
            byte[] list = GZipCompression.Decompress(client.Expect(61));
            Assert.Equal(Bytes((ushort)home.Length, home, (ushort)away.Length, away), list);
            Assert.True(File.Exists(world.Server.InFolder("world", "data", "warphengebank.data")));
        }

        [Fact]
        public void UdpDatagramsAreRelayedToTheOtherEndpoints()
        {
            using UdpClient first = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            using UdpClient second = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            first.Client.ReceiveTimeout = second.Client.ReceiveTimeout = 10000;
            IPEndPoint server = new IPEndPoint(IPAddress.Loopback, world.Server.UdpPort);
            IPEndPoint from = null;
            // This datagram only lets the server learn first's endpoint.
            first.Send(Bytes("hello"), server);
            // Gives the server time to handle it before second sends.
            Thread.Sleep(200);
            second.Send(Bytes("from second"), server);
            // first receives what second sent, and then second receives what first sent.
            Assert.Equal(Bytes("from second"), first.Receive(ref from));
            first.Send(Bytes("from first"), server);
            Assert.Equal(Bytes("from first"), second.Receive(ref from));
        }
    }
}
