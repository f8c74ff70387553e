using System.Collections.Generic;
using System.IO;
using MigblockServer.Modules.BlockUpdates;
using UltimateSerializer;
using Xunit;
using static MigblockServer.Tests.Client;
using UnityEngine;

namespace MigblockServer.Tests
{
    public class SimulationTests
    {
        [Fact]
        public void BlockEditsStartTheWorldSimulations()
        {
            // An expiry saved for (200, 400, 0) that runs out 6 ticks after the start.
            using Server server = new Server("BLOCK_UPDATE_RATE=20\nCROP_GROWTH_RATE=1000\n", prepare: folder =>
            {
                Directory.CreateDirectory(Path.Combine(folder, "world", "data"));
                File.WriteAllBytes(Path.Combine(folder, "world", "data", "expirations.data"), USerialization.Serialize(
                    new List<ExpireMatrix.ExpiryNode> { new ExpireMatrix.ExpiryNode { pos = new Vector3Int(200, 400, 0), timer = 6 } }));
            });
            using Client gardener = new Client(server.Port, "gardener");
            using Client watcher = new Client(server.Port, "watcher");

            gardener.Send(3, 1, 400, 0, (ushort)1);
            gardener.Send(3, 0, 400, 0, (ushort)6);
            gardener.Send(3, 64, 399, 0, (ushort)742);
            gardener.Send(3, 64, 400, 0, (ushort)705);
            gardener.Send(3, 128, 400, 0, (ushort)705);
            gardener.Send(3, 130, 400, 0, (ushort)745);
            gardener.Send(3, 200, 400, 0, (ushort)207);
            gardener.Send(3, 256, 400, 0, (ushort)3);
            gardener.Send(3, 256, 401, 0, (ushort)1);
            gardener.Send(3, 260, 400, 0, (ushort)3);
            gardener.Send(3, 261, 400, 0, (ushort)2);

            watcher.ExpectAll(30,
                Bytes(4, -1, 400, 0, (ushort)6),        // water spreads into air
                Bytes(32, 64, 400, 0, (ushort)706),     // a crop on farmland grows a stage
                Bytes(32, 128, 400, 0, (ushort)704),    // a crop on air withers
                Bytes(4, 130, 400, 0, (ushort)704),     // so does a sapling
                Bytes(32, 200, 400, 0, (ushort)0),      // the blood expires
                Bytes(32, 256, 400, 0, (ushort)2),      // grass dies under stone
                Bytes(32, 261, 400, 0, (ushort)3));     // and spreads into dirt beside it
            // Water passes only into erodable cells, not into the stone beside it.
            Assert.Equal(1, gardener.Block(1, 400, 0));
        }
    }
}
