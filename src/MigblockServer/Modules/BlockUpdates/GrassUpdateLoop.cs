/*
 * Runs the random grass simulation on its own thread. Each pass visits every block of every loaded
 * chunk. A grass block may turn back to dirt, or may try to turn one of its 24 neighbours (one
 * layer lower, level, or one higher) from the matching dirt into grass. Standard grass that
 * spreads may also place a flower on the block above it. All changes go through SendBlockToggle,
 * and the loop sleeps so that passes start no more often than GlobalRuntimeValues.BlockUpdateRate
 * milliseconds apart.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using MigblockServer.ChunkCache;
using MigblockServer.MainServer.Network.BinDataController;

namespace MigblockServer.Modules.BlockUpdates
{
    /// <summary>
    /// Static, so there is one simulation per process. Its state is the shared flower generator
    /// plus the locals of whichever thread runs UpdateLoop.
    /// </summary>
    public static class GrassUpdateLoop
    {
        /// <summary>
        /// Decides flower placement in GrowPlants. It is separate from the per-pass generator that
        /// picks grass outcomes. Within this class it is reached only through UpdateLoop.
        /// </summary>
        private static System.Random rng = new System.Random();

        /// <summary>
        /// Entry point that logs once and starts the loop on a new thread, so the caller is not
        /// blocked. Each call starts another independent loop thread.
        /// </summary>
        public static void StartLoop()
        {
            Logging.Log("BlockUpdateManager", "Initializing Loop");
            // IsBackground is left at its default of false, so this is a foreground thread. It
            // keeps the process alive until UpdateLoop returns after ShouldStop is seen true, or
            // until an exception escapes outside the inner try.
            Thread loopingThread = new Thread(() => UpdateLoop());
            loopingThread.Start();
        }

        /// <summary>
        /// Endless pass loop. Each pass sleeps away whatever is left of the previous pass's time
        /// budget, then restarts the stopwatch. It then snapshots the loaded sector list and walks
        /// every chunk in it, rolling a random outcome for each grass block. Only the walk itself
        /// is timed, so the sleep adapts to how long the last pass took.
        /// </summary>
        public static void UpdateLoop()
        {
            // Measures only the work of a pass. It is restarted after the sleep, so sleeping never
            // counts against the next budget.
            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();

            // Longest pass seen so far, in milliseconds. It starts at zero, so the first timed
            // pass always sets it.
            double record = 00.000;
            // Shortest pass seen so far. It starts very large, so the first timed pass always
            // lowers it.
            double minimum = 9.999999e+6;
            // ShouldStop is read once per pass, so a stop request takes effect only after the
            // current pass and its sleep finish.
            while (!GlobalRuntimeValues.ShouldStop)
            {
                if (stopwatch.Elapsed.TotalMilliseconds < GlobalRuntimeValues.BlockUpdateRate) //if the block update manager took 55ms, then blockUpdateRate is 100, the Thread will wait for 45ms
                {
                    // On the first pass the stopwatch has never run, so Elapsed is 0 and the
                    // thread sleeps the full rate. The cast truncates: a 55.8 ms pass with rate
                    // 100 sleeps 100 - 55 = 45 ms.
                    Thread.Sleep(GlobalRuntimeValues.BlockUpdateRate - (int)stopwatch.Elapsed.TotalMilliseconds);
                }
                stopwatch.Restart();
                // The list is fetched fresh each pass, so sectors loaded or unloaded between
                // passes are picked up on the next one.
                List<SectorLoc> sectorLocs = ChunkManager.GetSectorLocList();

                // With no sectors loaded, the stopwatch is stopped almost at once. Elapsed stays
                // near zero, so the next pass sleeps nearly the full rate instead of spinning.
                // Record and minimum are not updated for such passes.
                if (sectorLocs.Count == 0) { 
                    stopwatch.Stop();
                }
                else
                {
                    // A new generator is made for every pass. It serves every grass roll in that
                    // pass, while flower rolls use the static rng.
                    Random random = new Random();
                    // Any exception while walking sectors or chunks ends the whole pass. The
                    // remaining sectors are skipped until the next pass, which starts over from a
                    // new sector list.
                    try
                    {
                        foreach (SectorLoc sectorLoc in sectorLocs)
                        {
                            foreach (Chunk chunk in ChunkManager.GetSectorData(sectorLoc))
                            {
                                // Every chunk is scanned as 16 × 32 × 16 = 8192 cells, with y
                                // running 0–31, per pass.
                                for (int x = 0; x < 16; x++)
                                {
                                    for (int y = 0; y < 32; y++)
                                    {
                                        for (int z = 0; z < 16; z++)
                                        {
                                            // Only the two grass kinds do anything. Every other
                                            // block id falls through the switch unchanged.
                                            switch (chunk[x, y, z])
                                            {
                                                case BlockID.STDGrass:
                                                    // Local cell indexes are added to the chunk origin
                                                    // to get world coordinates. For example, chunk
                                                    // position (32, 0, -16) with local (3, 5, 7) gives
                                                    // world (35, 5, -9).
                                                    int worldGrassX = chunk.position.x + x;
                                                    int worldGrassY = chunk.position.y + y;
                                                    int worldGrassZ = chunk.position.z + z;
                                                    // Next(0, 56) yields 0–55. Seven values (0 and
                                                    // 25–30) go to the decay check, giving a 1 in 8
                                                    // chance. Values 1–24 try one specific neighbour
                                                    // each, a 24 in 56 chance overall. The other 25
                                                    // values do nothing.
                                                    switch (random.Next(0, 56))
                                                    {
                                                        // Decay branch. The block becomes STDDirt only when
                                                        // IdKillsGrass returns false for the block directly
                                                        // above it. When it returns true, the grass is left
                                                        // as it is.
                                                        case 0:
                                                        case 25:
                                                        case 26:
                                                        case 27:
                                                        case 28:
                                                        case 29:
                                                        case 30:
                                                            if (Helix.IdKillsGrass(ChunkManager.GetWorldValue(worldGrassX, worldGrassY + 1, worldGrassZ, false)))
                                                            {
                                                                // Inside a switch nested in loops, continue moves to
                                                                // the next z iteration. It is also what ends each
                                                                // switch section, since C# does not allow falling
                                                                // through to the next case.
                                                                continue;
                                                            }
                                                            MainServer.BlockEditing.Updates.SendBlockToggle(worldGrassX, worldGrassY, worldGrassZ, BlockID.STDDirt);
                                                            continue;
                                                        // Cases 1–8 target the eight horizontal neighbours
                                                        // (four sides and four corners) one layer lower.
                                                        // Cases 9–16 target the same eight on the same
                                                        // layer, and 17–24 target them one layer higher.
                                                        case 1:
                                                            SpreadGrass(worldGrassX + 1, worldGrassY - 1, worldGrassZ);
                                                            continue;
                                                        case 2:
                                                            SpreadGrass(worldGrassX - 1, worldGrassY - 1, worldGrassZ);
                                                            continue;
                                                        case 3:
                                                            SpreadGrass(worldGrassX, worldGrassY - 1, worldGrassZ + 1);
                                                            continue;
                                                        case 4:
                                                            SpreadGrass(worldGrassX, worldGrassY - 1, worldGrassZ - 1);
                                                            continue;
                                                        case 5:
                                                            SpreadGrass(worldGrassX + 1, worldGrassY - 1, worldGrassZ + 1);
                                                            continue;
                                                        case 6:
                                                            SpreadGrass(worldGrassX - 1, worldGrassY - 1, worldGrassZ - 1);
                                                            continue;
                                                        case 7:
                                                            SpreadGrass(worldGrassX + 1, worldGrassY - 1, worldGrassZ - 1);
                                                            continue;
                                                        case 8:
                                                            SpreadGrass(worldGrassX - 1, worldGrassY - 1, worldGrassZ + 1);
                                                            continue;
                                                        case 9:
                                                            SpreadGrass(worldGrassX + 1, worldGrassY, worldGrassZ);
                                                            continue;
                                                        case 10:
                                                            SpreadGrass(worldGrassX - 1, worldGrassY, worldGrassZ);
                                                            continue;
                                                        case 11:
                                                            SpreadGrass(worldGrassX, worldGrassY, worldGrassZ + 1);
                                                            continue;
                                                        case 12:
                                                            SpreadGrass(worldGrassX, worldGrassY, worldGrassZ - 1);
                                                            continue;
                                                        case 13:
                                                            SpreadGrass(worldGrassX + 1, worldGrassY, worldGrassZ + 1);
                                                            continue;
                                                        case 14:
                                                            SpreadGrass(worldGrassX - 1, worldGrassY, worldGrassZ - 1);
                                                            continue;
                                                        case 15:
                                                            SpreadGrass(worldGrassX + 1, worldGrassY, worldGrassZ - 1);
                                                            continue;
                                                        case 16:
                                                            SpreadGrass(worldGrassX - 1, worldGrassY, worldGrassZ + 1);
                                                            continue;
                                                        case 17:
                                                            SpreadGrass(worldGrassX + 1, worldGrassY + 1, worldGrassZ);
                                                            continue;
                                                        case 18:
                                                            SpreadGrass(worldGrassX - 1, worldGrassY + 1, worldGrassZ);
                                                            continue;
                                                        case 19:
                                                            SpreadGrass(worldGrassX, worldGrassY + 1, worldGrassZ + 1);
                                                            continue;
                                                        case 20:
                                                            SpreadGrass(worldGrassX, worldGrassY + 1, worldGrassZ - 1);
                                                            continue;
                                                        case 21:
                                                            SpreadGrass(worldGrassX + 1, worldGrassY + 1, worldGrassZ + 1);
                                                            continue;
                                                        case 22:
                                                            SpreadGrass(worldGrassX - 1, worldGrassY + 1, worldGrassZ - 1);
                                                            continue;
                                                        case 23:
                                                            SpreadGrass(worldGrassX + 1, worldGrassY + 1, worldGrassZ - 1);
                                                            continue;
                                                        case 24:
                                                            SpreadGrass(worldGrassX - 1, worldGrassY + 1, worldGrassZ + 1);
                                                            continue;
                                                        // Values 31–55 leave the block unchanged. Because
                                                        // every inner section ends in continue, the outer
                                                        // STDGrass case never reaches the EnchGrass case.
                                                        default:
                                                            continue;
                                                    }
                                                // Same rolls and offsets as standard grass. Decay
                                                // produces EnchDirt instead, and spreading goes
                                                // through SpreadEnchantedGrass, which places no
                                                // plants.
                                                case BlockID.EnchGrass:
                                                    int worldEnchantedGrassX = chunk.position.x + x;
                                                    int worldEnchantedGrassY = chunk.position.y + y;
                                                    int worldEnchantedGrassZ = chunk.position.z + z;
                                                    // A separate roll per enchanted grass block, from
                                                    // the same per-pass generator.
                                                    switch (random.Next(0, 56))
                                                    {
                                                        case 0:
                                                        case 25:
                                                        case 26:
                                                        case 27:
                                                        case 28:
                                                        case 29:
                                                        case 30:
                                                            // The same decay rule as standard grass: the block
                                                            // becomes EnchDirt only when IdKillsGrass returns
                                                            // false for the block above.
                                                            if (Helix.IdKillsGrass(ChunkManager.GetWorldValue(worldEnchantedGrassX, worldEnchantedGrassY + 1, worldEnchantedGrassZ, false)))
                                                            {
                                                                continue;
                                                            }
                                                            MainServer.BlockEditing.Updates.SendBlockToggle(worldEnchantedGrassX, worldEnchantedGrassY, worldEnchantedGrassZ, BlockID.EnchDirt);
                                                            continue;
                                                        case 1:
                                                            // Cases 1–24 use the same neighbour order as the
                                                            // standard grass cases above.
                                                            SpreadEnchantedGrass(worldEnchantedGrassX + 1, worldEnchantedGrassY - 1, worldEnchantedGrassZ);
                                                            continue;
                                                        case 2:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX - 1, worldEnchantedGrassY - 1, worldEnchantedGrassZ);
                                                            continue;
                                                        case 3:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX, worldEnchantedGrassY - 1, worldEnchantedGrassZ + 1);
                                                            continue;
                                                        case 4:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX, worldEnchantedGrassY - 1, worldEnchantedGrassZ - 1);
                                                            continue;
                                                        case 5:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX + 1, worldEnchantedGrassY - 1, worldEnchantedGrassZ + 1);
                                                            continue;
                                                        case 6:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX - 1, worldEnchantedGrassY - 1, worldEnchantedGrassZ - 1);
                                                            continue;
                                                        case 7:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX + 1, worldEnchantedGrassY - 1, worldEnchantedGrassZ - 1);
                                                            continue;
                                                        case 8:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX - 1, worldEnchantedGrassY - 1, worldEnchantedGrassZ + 1);
                                                            continue;
                                                        case 9:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX + 1, worldEnchantedGrassY, worldEnchantedGrassZ);
                                                            continue;
                                                        case 10:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX - 1, worldEnchantedGrassY, worldEnchantedGrassZ);
                                                            continue;
                                                        case 11:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX, worldEnchantedGrassY, worldEnchantedGrassZ + 1);
                                                            continue;
                                                        case 12:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX, worldEnchantedGrassY, worldEnchantedGrassZ - 1);
                                                            continue;
                                                        case 13:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX + 1, worldEnchantedGrassY, worldEnchantedGrassZ + 1);
                                                            continue;
                                                        case 14:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX - 1, worldEnchantedGrassY, worldEnchantedGrassZ - 1);
                                                            continue;
                                                        case 15:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX + 1, worldEnchantedGrassY, worldEnchantedGrassZ - 1);
                                                            continue;
                                                        case 16:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX - 1, worldEnchantedGrassY, worldEnchantedGrassZ + 1);
                                                            continue;
                                                        case 17:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX + 1, worldEnchantedGrassY + 1, worldEnchantedGrassZ);
                                                            continue;
                                                        case 18:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX - 1, worldEnchantedGrassY + 1, worldEnchantedGrassZ);
                                                            continue;
                                                        case 19:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX, worldEnchantedGrassY + 1, worldEnchantedGrassZ + 1);
                                                            continue;
                                                        case 20:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX, worldEnchantedGrassY + 1, worldEnchantedGrassZ - 1);
                                                            continue;
                                                        case 21:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX + 1, worldEnchantedGrassY + 1, worldEnchantedGrassZ + 1);
                                                            continue;
                                                        case 22:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX - 1, worldEnchantedGrassY + 1, worldEnchantedGrassZ - 1);
                                                            continue;
                                                        case 23:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX + 1, worldEnchantedGrassY + 1, worldEnchantedGrassZ - 1);
                                                            continue;
                                                        case 24:
                                                            SpreadEnchantedGrass(worldEnchantedGrassX - 1, worldEnchantedGrassY + 1, worldEnchantedGrassZ + 1);
                                                            continue;
                                                        // Values 31–55: no change.
                                                        default:
                                                            continue;
                                                    }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Only the message is logged. Timing below still runs, so a pass that
                        // ended early can still set record or minimum.
                        Logging.Log("BlockUpdateManager", "Pass ended early: " + e.Message);
                    }
                    // Stopping freezes Elapsed so the sleep at the top of the next pass sees this
                    // pass's duration.
                    stopwatch.Stop();
                    // Keep the extreme pass times. A pass cut short by an exception counts like
                    // any other.
                    if (record < stopwatch.Elapsed.TotalMilliseconds)
                    {
                        record = stopwatch.Elapsed.TotalMilliseconds;
                    }
                    if (minimum > stopwatch.Elapsed.TotalMilliseconds)
                    {
                        minimum = stopwatch.Elapsed.TotalMilliseconds;
                    }
                }
            }
        }
        
        /// <summary>
        /// Converts the target block to standard grass only when both checks pass: IdKillsGrass
        /// must return true for the block above the target, and the target must be STDDirt. Any
        /// other target, such as stone or grass that is already there, returns without change. On
        /// success it may seed a flower above the target.
        /// </summary>
        private static void SpreadGrass(int x, int y, int z)
        {
            //if there's nothing in the way above, becomes grassy
            if (!Helix.IdKillsGrass(ChunkManager.GetWorldValue(x, y + 1, z, false))) { return; }
            // Read with the same false flag as the other lookups in this loop. Anything but
            // standard dirt stops the spread, including enchanted dirt.
            if (ChunkManager.GetWorldValue(x, y, z, false) != BlockID.STDDirt) { return; }
            // The toggle is sent before the flower roll, so a flower can only be placed above a
            // block that was just made grass.
            MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.STDGrass);
            GrowPlants(x, y + 1, z);
        }

        /// <summary>
        /// Enchanted counterpart of SpreadGrass with the same two checks. It only accepts EnchDirt,
        /// turns it into EnchGrass, and never calls GrowPlants.
        /// </summary>
        private static void SpreadEnchantedGrass(int x, int y, int z)
        {
            //if there's nothing in the way above, becomes grassy
            if (!Helix.IdKillsGrass(ChunkManager.GetWorldValue(x, y + 1, z, false))) { return; }
            if (ChunkManager.GetWorldValue(x, y, z, false) != BlockID.EnchDirt) { return; }
            MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.EnchGrass);
        }

        /// <summary>
        /// Places at most one flower at the given spot. The spot is the block above newly spread
        /// standard grass.
        /// </summary>
        private static void GrowPlants(int x, int y, int z)
        {
            // Only Air or Blood may be replaced. Anything else there, such as another plant or a
            // solid block, leaves the spot untouched and uses no roll.
            if (ChunkManager.GetWorldValue(x, y, z, false) != BlockID.Air && ChunkManager.GetWorldValue(x, y, z, false) != BlockID.Blood) { return; }

            // Next(0, 128) yields 0–127. Each of the five values 0–4 places one flower kind, so
            // each kind has a 1 in 128 chance and any flower 5 in 128. The other 123 values leave
            // the spot empty.
            switch (rng.Next(0, 128))
            {
                case 0:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Flower_Rose);
                    return;
                case 1:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Flower_Phalaenopsis);
                    return;
                case 2:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Flower_CGRose);
                    return;
                case 3:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Flower_Yellow);
                    return;
                case 4:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Flower_Godslove);
                    return;
                // No flower this time; the spot keeps its Air or Blood.
                default:
                    return;
            }
        }
    }
}
