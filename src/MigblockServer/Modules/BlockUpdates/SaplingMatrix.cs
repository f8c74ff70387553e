/*
 * Keeps a saved queue of sapling positions, checks each one once per tick, and turns some of them
 * into fixed-shape trees. Start loads the queue from the world's data folder, and
 * AddSaplingToSimulation appends a position and saves at once. Tick pops each queued position in
 * turn: a sapling on ground that GroundSuitable rejects becomes a dead plant, a 1-in-820 roll
 * calls GrowTree, and anything else goes back to the end of the queue. GrowTree reads the block at
 * the position, picks a shape by sapling ID, and places the tree's blocks through SetTreeBlock,
 * which writes only into air, blood or a few leaf types. Every queue access except Load goes
 * through one shared mutex.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MigblockServer.Modules.BlockUpdates
{
    public static class SaplingMatrix
    {
        /// <summary>
        /// Guards simCache. Save, AddCell, PopCell and Simulate's count read each take it around a
        /// single list or file step, not around a whole tick.
        /// </summary>
        private static System.Threading.Mutex mutex = new System.Threading.Mutex();

        /// <summary>
        /// Queue of sapling positions in processing order. New and surviving entries are appended
        /// and PopCell takes from index 0, so each entry is visited once per tick. Duplicates are
        /// not filtered, so a position added twice is checked twice per tick.
        /// </summary>
        private static List<Vector3Int> simCache = new List<Vector3Int>();

        /// <summary>
        /// One shared generator for the growth roll, the tree variant choices and the fruit-leaf
        /// coin flips.
        /// </summary>
        private static System.Random random = new System.Random();

        /// <summary>
        /// Ticks left until the next periodic Save in Simulate. Starting at 10, the first save
        /// happens on tick 11. After that it is reset to 8, so a save follows every 9 ticks: 8
        /// decrements, then the save on the tick that finds 0.
        /// </summary>
        private static int saveTimer = 10;

        /// <summary>
        /// Replaces simCache with the saved list for the current world, or with an empty list when
        /// no file exists. Because Save deletes the file when the queue is empty, a missing file
        /// and an empty queue mean the same thing. It does not take the mutex and swaps the list
        /// object itself, so Start must run before any Tick or AddSaplingToSimulation.
        /// </summary>
        private static void Load()
        {
            if (System.IO.File.Exists(GlobalRuntimeValues.WorldName + "/data/saplings.data"))
            {
                simCache = UltimateSerializer.USerialization.Deserialize<List<Vector3Int>>(System.IO.File.ReadAllBytes(GlobalRuntimeValues.WorldName + "/data/saplings.data"));
            }
            else
            {
                simCache = new List<Vector3Int>();
            }
        }

        /// <summary>
        /// Writes the whole queue while holding the mutex, so the serialized list cannot change
        /// mid-write. An empty queue deletes the file instead of writing an empty one, so the next
        /// Load takes the no-file path.
        /// </summary>
        private static void Save()
        {
            mutex.WaitOne();
            try
            {
                if (simCache.Count == 0)
                {
                    if (System.IO.File.Exists(GlobalRuntimeValues.WorldName + "/data/saplings.data"))
                    {
                        System.IO.File.Delete(GlobalRuntimeValues.WorldName + "/data/saplings.data");
                    }
                }
                else
                {
                    System.IO.File.WriteAllBytes(GlobalRuntimeValues.WorldName + "/data/saplings.data", UltimateSerializer.USerialization.Serialize(simCache));
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Appends under the mutex. It is used both for newly planted saplings and to requeue
        /// survivors at the back.
        /// </summary>
        private static void AddCell(Vector3Int pos)
        {
            mutex.WaitOne();
            try
            {
                simCache.Add(pos);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }
    
        /// <summary>
        /// Removes and returns the oldest entry. The list must not be empty: reading index 0 of an
        /// empty list throws, and the finally block still releases the mutex before the exception
        /// leaves. Simulate calls it only as many times as the count it read, and this is the only
        /// method here that removes entries.
        /// </summary>
        private static Vector3Int PopCell()
        {
            mutex.WaitOne();
            Vector3Int t;
            try
            {
                t = simCache[0];
                simCache.RemoveAt(0);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            return t;
        }
    
        /// <summary>
        /// Adds a newly placed sapling and saves straight away, so the position survives a restart
        /// before the next periodic save. AddCell releases the mutex before Save takes it again.
        /// </summary>
        public static void AddSaplingToSimulation(Vector3Int pos)
        {
            AddCell(pos);
            Save();
        }
    
        /// <summary>
        /// Loads the saved queue. See Load for why this must come before ticking or adding
        /// saplings.
        /// </summary>
        public static void Start()
        {
            Load();
        }

        public static void Tick()
        {
            Simulate();
        }

        /// <summary>
        /// Reads the count once, then pops exactly that many entries. Everything added during the
        /// loop goes to the back, survivors included. So the popped entries are exactly those
        /// queued before the tick, and requeued ones wait for the next tick. Example: take a queue
        /// [A, B, C] where A stands on stone, B wins the growth roll and C does neither. The tick
        /// turns A into a dead plant, grows B, and leaves the queue as [C].
        /// </summary>
        private static void Simulate()
        {
            int simCount = 0;
            mutex.WaitOne();
            try
            {
                simCount = simCache.Count;
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            for (int i = 0; i < simCount; i++)
            {
                Vector3Int pos = PopCell();
                // Checks the block directly below the sapling. A failed ground check is final: the
                // position gets DeadPlant and is not requeued. The block at pos itself is not read
                // here; only GrowTree looks at it.
                if (!GroundSuitable(MigblockServer.ChunkCache.ChunkManager.GetWorldValue(pos.x, pos.y - 1, pos.z, true)))
                {
                    MigblockServer.MainServer.BlockEditing.Updates.SendBlockUpdate(pos.x, pos.y, pos.z, BlockID.DeadPlant);
                    continue;
                }
                // The chance is 1 in 820 per tick, since random.Next(0, 820) returns 0 to 819, so
                // a sapling waits about 820 ticks on average. The position is not requeued after
                // GrowTree, even when GrowTree finds no matching sapling ID and places nothing.
                if (random.Next(0, 820) == 0)
                {
                    GrowTree(pos.x, pos.y, pos.z);
                    continue;
                }
                // Neither outcome applied, so the sapling goes to the back of the queue for the
                // next tick.
                AddCell(pos);
            }
            // This periodic save runs after the pass, so the file reflects saplings that were
            // dropped or grown. See saveTimer for the interval.
            if (saveTimer <= 0)
            {
                Save();
                saveTimer = 8;
            }
            else
            {
                saveTimer--;
            }
        }

        /// <summary>
        /// Only these four ground IDs keep a sapling alive. Any other block below, air included,
        /// kills it on the next tick.
        /// </summary>
        private static bool GroundSuitable(ushort groundId)
        {
            switch (groundId)
            {
                case BlockID.STDDirt:
                case BlockID.STDGrass:
                case BlockID.EnchDirt:
                case BlockID.EnchGrass:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Places id only when the cell currently holds Air, Blood, FurnicaLeaves, RedwoodLeaves,
        /// OakLeaves, PineLeaves or YewLeaves. Anything else is left as it is, including logs,
        /// fruit-tree leaves, ground and saplings. This makes call order matter inside GrowTree. A
        /// log placed after one of these leaf types overwrites it, while a leaf placed after a log
        /// is skipped. Placing Air carves out a cell only if the cell holds one of the listed IDs.
        /// </summary>
        private static void SetTreeBlock(int x, int y, int z, ushort id)
        {
            ushort id2 = MigblockServer.ChunkCache.ChunkManager.GetWorldValue(x, y, z, true);
            // The negated chain of inequalities is true exactly when id2 equals one of the listed
            // IDs.
            if (!(id2 != BlockID.Air && id2 != BlockID.Blood && id2 != BlockID.FurnicaLeaves && id2 != BlockID.RedwoodLeaves && id2 != BlockID.OakLeaves && id2 != BlockID.PineLeaves
                && id2 != BlockID.YewLeaves))
            {
                MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, id);
            }
        }

        /// <summary>
        /// Builds the tree for whichever sapling ID is at the position; an ID with no branch here
        /// places nothing. Each branch first sets the sapling cell to Air, because a sapling ID is
        /// not replaceable by SetTreeBlock and the trunk starts at y + 0. Every offset below is
        /// relative to the sapling cell.
        /// </summary>
        private static void GrowTree(int x, int y, int z)
        {
            ushort curBlock = MigblockServer.ChunkCache.ChunkManager.GetWorldValue(x, y, z, true);
            //These are custom tree sapling algorithms that pre-define the structure.
            if (curBlock == BlockID.Sapling_Banana)
            {
                // Banana tree: the redwood shape plus fruit clusters at y + 9. The two leaf loops
                // draw a cross three cells wide along x and along z at heights 10 to 12, placing
                // the centre column twice.
                MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                for (int i = 10; i < 13; i++)
                {
                    for (int i2 = -1; i2 < 2; i2++)
                    {
                        SetTreeBlock(x + i2, y + i, z, BlockID.RedwoodLeaves);
                    }
                }
                for (int i = 10; i < 13; i++)
                {
                    for (int i2 = -1; i2 < 2; i2++)
                    {
                        SetTreeBlock(x, y + i, z + i2, BlockID.RedwoodLeaves);
                    }
                }
                // The trunk runs from y + 0 to y + 10 and is placed after the leaves. At y + 10 it
                // replaces the centre leaf, because RedwoodLeaves is replaceable; the centre
                // leaves at y + 11 and y + 12 stay.
                for (int i = 0; i < 11; i++)
                {
                    SetTreeBlock(x, y + i, z, BlockID.RedwoodLog);
                }
                SetTreeBlock(x, y + 13, z, BlockID.RedwoodLeaves);
                // Each of the four cells beside the trunk at y + 9 independently gets a fruit
                // cluster with chance 1/2. For example, all four appear with chance 1/16, and none
                // with chance 1/16.
                if (random.Next(0, 2) == 0)
                {
                    SetTreeBlock(x + 1, y + 9, z, BlockID.Banana_Cump);
                }
                if (random.Next(0, 2) == 0)
                {
                    SetTreeBlock(x - 1, y + 9, z, BlockID.Banana_Cump);
                }
                if (random.Next(0, 2) == 0)
                {
                    SetTreeBlock(x, y + 9, z + 1, BlockID.Banana_Cump);
                }
                if (random.Next(0, 2) == 0)
                {
                    SetTreeBlock(x, y + 9, z - 1, BlockID.Banana_Cump);
                }
            }
            else if (curBlock == BlockID.Sapling_Lime)
            {
                // Lime and lemon share one shape. The trunk runs from y + 0 to y + 6, with a 3x3
                // leaf layer at y + 8, a 5x5 block at y + 6 and y + 7, and a 3x3 layer at y + 5.
                // The trunk is placed first, and a log is not replaceable, so the leaf calls at y
                // + 5 and y + 6 skip the trunk column.
                MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                for (int i = 0; i < 7; i++)
                {
                    SetTreeBlock(x, y + i, z, BlockID.OakLog);
                }
                for (int i = -1; i < 2; i++)
                {
                    for (int i2 = -1; i2 < 2; i2++)
                    {
                        // Each leaf carries fruit with chance 1/2; the 5x5x2 block alone draws 50
                        // such flips. A flip is still drawn for a cell that SetTreeBlock then
                        // skips.
                        if (random.Next(0, 2) == 0)
                        {
                            SetTreeBlock(x + i, y + 8, z + i2, BlockID.Lime_Leaves_WFruit);
                        }
                        else
                        {
                            SetTreeBlock(x + i, y + 8, z + i2, BlockID.Lime_Leaves);
                        }
                    }
                }
                for (int i = -2; i < 3; i++)
                {
                    for (int i2 = -2; i2 < 3; i2++)
                    {
                        for (int i3 = 6; i3 < 8; i3++)
                        {
                            if (random.Next(0, 2) == 0)
                            {
                                SetTreeBlock(x + i, y + i3, z + i2, BlockID.Lime_Leaves_WFruit);
                            }
                            else
                            {
                                SetTreeBlock(x + i, y + i3, z + i2, BlockID.Lime_Leaves);
                            }
                        }
                    }
                }
                for (int i = -1; i < 2; i++)
                {
                    for (int i2 = -1; i2 < 2; i2++)
                    {
                        if (random.Next(0, 2) == 0)
                        {
                            SetTreeBlock(x + i, y + 5, z + i2, BlockID.Lime_Leaves_WFruit);
                        }
                        else
                        {
                            SetTreeBlock(x + i, y + 5, z + i2, BlockID.Lime_Leaves);
                        }
                    }
                }
            }
            else if (curBlock == BlockID.Sapling_Lemon)
            {
                // Same shape and fruit rule as the Sapling_Lime branch, with lemon leaves.
                MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                for (int i = 0; i < 7; i++)
                {
                    SetTreeBlock(x, y + i, z, BlockID.OakLog);
                }
                for (int i = -1; i < 2; i++)
                {
                    for (int i2 = -1; i2 < 2; i2++)
                    {
                        if (random.Next(0, 2) == 0)
                        {
                            SetTreeBlock(x + i, y + 8, z + i2, BlockID.Lemon_Leaves_WFruit);
                        }
                        else
                        {
                            SetTreeBlock(x + i, y + 8, z + i2, BlockID.Lemon_Leaves);
                        }
                    }
                }
                for (int i = -2; i < 3; i++)
                {
                    for (int i2 = -2; i2 < 3; i2++)
                    {
                        for (int i3 = 6; i3 < 8; i3++)
                        {
                            if (random.Next(0, 2) == 0)
                            {
                                SetTreeBlock(x + i, y + i3, z + i2, BlockID.Lemon_Leaves_WFruit);
                            }
                            else
                            {
                                SetTreeBlock(x + i, y + i3, z + i2, BlockID.Lemon_Leaves);
                            }
                        }
                    }
                }
                for (int i = -1; i < 2; i++)
                {
                    for (int i2 = -1; i2 < 2; i2++)
                    {
                        if (random.Next(0, 2) == 0)
                        {
                            SetTreeBlock(x + i, y + 5, z + i2, BlockID.Lemon_Leaves_WFruit);
                        }
                        else
                        {
                            SetTreeBlock(x + i, y + 5, z + i2, BlockID.Lemon_Leaves);
                        }
                    }
                }
            }
            else if (curBlock == BlockID.Sapling_Oringe)
            {
                // Sapling_Oringe, Sapling_Apple and CherrySapling share a shorter shape. The trunk
                // runs from y + 0 to y + 4, with 3x3 leaves at y + 6, a 5x5 block at y + 4 and y +
                // 5, and a 3x3 layer at y + 3. The leaf calls at y + 3 and y + 4 skip the trunk,
                // while the cell at y + 5 above it gets a leaf.
                MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                for (int i = 0; i < 5; i++)
                {
                    SetTreeBlock(x, y + i, z, BlockID.OakLog);
                }
                for (int i = -1; i < 2; i++)
                {
                    for (int i2 = -1; i2 < 2; i2++)
                    {
                        if (random.Next(0, 2) == 0)
                        {
                            SetTreeBlock(x + i, y + 6, z + i2, BlockID.Oringe_Leaves_WFruit);
                        }
                        else
                        {
                            SetTreeBlock(x + i, y + 6, z + i2, BlockID.Oringe_Leaves);
                        }
                    }
                }
                for (int i = -2; i < 3; i++)
                {
                    for (int i2 = -2; i2 < 3; i2++)
                    {
                        for (int i3 = 4; i3 < 6; i3++)
                        {
                            if (random.Next(0, 2) == 0)
                            {
                                SetTreeBlock(x + i, y + i3, z + i2, BlockID.Oringe_Leaves_WFruit);
                            }
                            else
                            {
                                SetTreeBlock(x + i, y + i3, z + i2, BlockID.Oringe_Leaves);
                            }
                        }
                    }
                }
                for (int i = -1; i < 2; i++)
                {
                    for (int i2 = -1; i2 < 2; i2++)
                    {
                        if (random.Next(0, 2) == 0)
                        {
                            SetTreeBlock(x + i, y + 3, z + i2, BlockID.Oringe_Leaves_WFruit);
                        }
                        else
                        {
                            SetTreeBlock(x + i, y + 3, z + i2, BlockID.Oringe_Leaves);
                        }
                    }
                }
            }
            else if (curBlock == BlockID.Sapling_Apple)
            {
                // Same shape and fruit rule as the Sapling_Oringe branch, with apple leaves.
                MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                for (int i = 0; i < 5; i++)
                {
                    SetTreeBlock(x, y + i, z, BlockID.OakLog);
                }
                for (int i = -1; i < 2; i++)
                {
                    for (int i2 = -1; i2 < 2; i2++)
                    {
                        if (random.Next(0, 2) == 0)
                        {
                            SetTreeBlock(x + i, y + 6, z + i2, BlockID.Apple_Leaves_WFruit);
                        }
                        else
                        {
                            SetTreeBlock(x + i, y + 6, z + i2, BlockID.Apple_Leaves);
                        }
                    }
                }
                for (int i = -2; i < 3; i++)
                {
                    for (int i2 = -2; i2 < 3; i2++)
                    {
                        for (int i3 = 4; i3 < 6; i3++)
                        {
                            if (random.Next(0, 2) == 0)
                            {
                                SetTreeBlock(x + i, y + i3, z + i2, BlockID.Apple_Leaves_WFruit);
                            }
                            else
                            {
                                SetTreeBlock(x + i, y + i3, z + i2, BlockID.Apple_Leaves);
                            }
                        }
                    }
                }
                for (int i = -1; i < 2; i++)
                {
                    for (int i2 = -1; i2 < 2; i2++)
                    {
                        if (random.Next(0, 2) == 0)
                        {
                            SetTreeBlock(x + i, y + 3, z + i2, BlockID.Apple_Leaves_WFruit);
                        }
                        else
                        {
                            SetTreeBlock(x + i, y + 3, z + i2, BlockID.Apple_Leaves);
                        }
                    }
                }
            }
            else if (curBlock == BlockID.CherrySapling)
            {
                // Same shape again, but with a PineLog trunk and cherry leaves.
                MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                for (int i = 0; i < 5; i++)
                {
                    SetTreeBlock(x, y + i, z, BlockID.PineLog);
                }
                for (int i = -1; i < 2; i++)
                {
                    for (int i2 = -1; i2 < 2; i2++)
                    {
                        if (random.Next(0, 2) == 0)
                        {
                            SetTreeBlock(x + i, y + 6, z + i2, BlockID.CherryFruityLeaves);
                        }
                        else
                        {
                            SetTreeBlock(x + i, y + 6, z + i2, BlockID.CherryLeaves);
                        }
                    }
                }
                for (int i = -2; i < 3; i++)
                {
                    for (int i2 = -2; i2 < 3; i2++)
                    {
                        for (int i3 = 4; i3 < 6; i3++)
                        {
                            if (random.Next(0, 2) == 0)
                            {
                                SetTreeBlock(x + i, y + i3, z + i2, BlockID.CherryFruityLeaves);
                            }
                            else
                            {
                                SetTreeBlock(x + i, y + i3, z + i2, BlockID.CherryLeaves);
                            }
                        }
                    }
                }
                for (int i = -1; i < 2; i++)
                {
                    for (int i2 = -1; i2 < 2; i2++)
                    {
                        if (random.Next(0, 2) == 0)
                        {
                            SetTreeBlock(x + i, y + 3, z + i2, BlockID.CherryFruityLeaves);
                        }
                        else
                        {
                            SetTreeBlock(x + i, y + 3, z + i2, BlockID.CherryLeaves);
                        }
                    }
                }
            }
            else if (curBlock == BlockID.Sapling_Redwood)
            {
                // Same layout as the banana branch without fruit. The leaves cross at y + 10 to y
                // + 12, the trunk from y + 0 to y + 10 is placed afterwards so it takes over the
                // centre leaf at y + 10, and a single leaf sits on top at y + 13.
                MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                for (int i = 10; i < 13; i++)
                {
                    for (int i2 = -1; i2 < 2; i2++)
                    {
                        SetTreeBlock(x + i2, y + i, z, BlockID.RedwoodLeaves);
                    }
                }
                for (int i = 10; i < 13; i++)
                {
                    for (int i2 = -1; i2 < 2; i2++)
                    {
                        SetTreeBlock(x, y + i, z + i2, BlockID.RedwoodLeaves);
                    }
                }
                for (int i = 0; i < 11; i++)
                {
                    SetTreeBlock(x, y + i, z, BlockID.RedwoodLog);
                }
                SetTreeBlock(x, y + 13, z, BlockID.RedwoodLeaves);
            }
            else if (curBlock == BlockID.Sapling_Pine)
            {
                MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                // One pine in 12 becomes a tiny variant, and r1 picks each of its three forms with
                // chance 1/3. The other 11 in 12 grow the full tree.
                if (random.Next(0, 12) == 0)
                {
                    //Very small
                    int r1 = random.Next(0, 3);
                    if (r1 == 0)
                    {
                        // With r1 = 0, a one-block log gets a leaf above it and leaves on three
                        // sides: z + 1, x + 1 and x - 1.
                        SetTreeBlock(x, y, z, BlockID.PineLog);
                        SetTreeBlock(x, y + 1, z, BlockID.PineLeaves);
                        SetTreeBlock(x, y, z + 1, BlockID.PineLeaves);
                        SetTreeBlock(x + 1, y, z, BlockID.PineLeaves);
                        SetTreeBlock(x - 1, y, z, BlockID.PineLeaves);
                    }
                    else if (r1 == 1)
                    {
                        // With r1 = 1 there is no log, just two leaves.
                        SetTreeBlock(x, y, z, BlockID.PineLeaves);
                        SetTreeBlock(x, y, z - 1, BlockID.PineLeaves);
                    }
                    else
                    {
                        SetTreeBlock(x, y, z, BlockID.PineLeaves);
                    }
                }
                else
                {
                    // Full pine: the trunk from y + 0 to y + 7 is placed first, so each later leaf
                    // call on the trunk column is skipped, for example at y + 5 and y + 6.
                    for (int i = 0; i < 8; i++)
                    {
                        SetTreeBlock(x, y + i, z, BlockID.PineLog);
                    }
                    for (int i = -1; i <= 1; i++)
                    {
                        for (int i2 = -1; i2 <= 1; i2++)
                        {
                            SetTreeBlock(x + i, y + 5, z + i2, BlockID.PineLeaves);
                        }
                    }
                    // These Air calls turn the 3x3 layer at y + 5 into a plus shape. They take
                    // effect because those cells were just set to PineLeaves, which SetTreeBlock
                    // may replace.
                    SetTreeBlock(x - 1, y + 5, z - 1, BlockID.Air);
                    SetTreeBlock(x - 1, y + 5, z + 1, BlockID.Air);
                    SetTreeBlock(x + 1, y + 5, z - 1, BlockID.Air);
                    SetTreeBlock(x + 1, y + 5, z + 1, BlockID.Air);
                    for (int i = -1; i <= 1; i++)
                    {
                        for (int i2 = 6; i2 <= 7; i2++)
                        {
                            for (int i3 = -1; i3 <= 1; i3++)
                            {
                                SetTreeBlock(x + i, y + i2, z + i3, BlockID.PineLeaves);
                            }
                        }
                    }
                    SetTreeBlock(x, y + 6, z - 1, BlockID.PineLeaves);
                    SetTreeBlock(x, y + 6, z + 1, BlockID.PineLeaves);
                    SetTreeBlock(x - 1, y + 6, z, BlockID.PineLeaves);
                    SetTreeBlock(x + 1, y + 6, z, BlockID.PineLeaves);
                    // These calls sit above the trunk top at y + 7: a plus shape with a centre at
                    // y + 8 and a single tip at y + 9.
                    SetTreeBlock(x, y + 8, z - 1, BlockID.PineLeaves);
                    SetTreeBlock(x, y + 8, z + 1, BlockID.PineLeaves);
                    SetTreeBlock(x - 1, y + 8, z, BlockID.PineLeaves);
                    SetTreeBlock(x + 1, y + 8, z, BlockID.PineLeaves);
                    SetTreeBlock(x, y + 8, z, BlockID.PineLeaves);
                    SetTreeBlock(x, y + 9, z, BlockID.PineLeaves);
                    // Lower tier: y + 2 is a 5x5 square whose corners are carved back to air,
                    // leaving 21 cells with the trunk included. Above it, y + 3 and y + 4 are 3x3
                    // squares, and y + 3 is widened by one extra cell in each axis direction.
                    for (int i = -2; i <= 2; i++)
                    {
                        for (int i2 = -2; i2 <= 2; i2++)
                        {
                            SetTreeBlock(x + i, y + 2, z + i2, BlockID.PineLeaves);
                        }
                    }
                    SetTreeBlock(x - 2, y + 2, z - 2, BlockID.Air);
                    SetTreeBlock(x - 2, y + 2, z + 2, BlockID.Air);
                    SetTreeBlock(x + 2, y + 2, z - 2, BlockID.Air);
                    SetTreeBlock(x + 2, y + 2, z + 2, BlockID.Air);
                    for (int i = -1; i <= 1; i++)
                    {
                        for (int i2 = 3; i2 <= 4; i2++)
                        {
                            for (int i3 = -1; i3 <= 1; i3++)
                            {
                                SetTreeBlock(x + i, y + i2, z + i3, BlockID.PineLeaves);
                            }
                        }
                    }
                    SetTreeBlock(x, y + 3, z - 2, BlockID.PineLeaves);
                    SetTreeBlock(x, y + 3, z + 2, BlockID.PineLeaves);
                    SetTreeBlock(x - 2, y + 3, z, BlockID.PineLeaves);
                    SetTreeBlock(x + 2, y + 3, z, BlockID.PineLeaves);
                    SetTreeBlock(x, y + 5, z - 1, BlockID.PineLeaves);
                    SetTreeBlock(x, y + 5, z + 1, BlockID.PineLeaves);
                    SetTreeBlock(x - 1, y + 5, z, BlockID.PineLeaves);
                    SetTreeBlock(x + 1, y + 5, z, BlockID.PineLeaves);
                    SetTreeBlock(x, y + 5, z, BlockID.PineLeaves);
                    SetTreeBlock(x, y + 6, z, BlockID.PineLeaves);
                    for (int i = 0; i < 8; i++)
                    {
                        SetTreeBlock(x, y + i, z, BlockID.PineLog);
                    }
                }
            }
            else if (curBlock == BlockID.Sapling_Yew)
            {
                // Yew: logs on the four sides of the trunk at y + 0 and y + 1 form a base, and the
                // trunk runs from y + 0 to y + 5. Leaves sit on the trunk's four sides at y + 3,
                // in a 5x5 layer at y + 5 and in a 3x3 layer at y + 6 above the trunk top.
                MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                for (int i = 0; i < 2; i++)
                {
                    SetTreeBlock(x + 1, y + i, z, BlockID.YewLog);
                    SetTreeBlock(x - 1, y + i, z, BlockID.YewLog);
                    SetTreeBlock(x, y + i, z + 1, BlockID.YewLog);
                    SetTreeBlock(x, y + i, z - 1, BlockID.YewLog);
                }
                for (int i = 0; i < 6; i++)
                {
                    SetTreeBlock(x, y + i, z, BlockID.YewLog);
                }
                SetTreeBlock(x + 1, y + 3, z, BlockID.YewLeaves);
                SetTreeBlock(x - 1, y + 3, z, BlockID.YewLeaves);
                SetTreeBlock(x, y + 3, z + 1, BlockID.YewLeaves);
                SetTreeBlock(x, y + 3, z - 1, BlockID.YewLeaves);
                for (int i = -2; i < 3; i++)
                {
                    for (int i2 = -2; i2 < 3; i2++)
                    {
                        SetTreeBlock(x + i, y + 5, z + i2, BlockID.YewLeaves);
                    }
                }
                for (int i = -1; i < 2; i++)
                {
                    for (int i2 = -1; i2 < 2; i2++)
                    {
                        SetTreeBlock(x + i, y + 6, z + i2, BlockID.YewLeaves);
                    }
                }
                SetTreeBlock(x, y + 5, z, BlockID.YewLog);
                // The corners of both leaf layers are carved to air, which works only because
                // YewLeaves is replaceable. That leaves 20 leaves around the trunk at y + 5 and a
                // five-cell plus at y + 6.
                SetTreeBlock(x - 2, y + 5, z + 2, BlockID.Air);
                SetTreeBlock(x + 2, y + 5, z - 2, BlockID.Air);
                SetTreeBlock(x - 2, y + 5, z - 2, BlockID.Air);
                SetTreeBlock(x + 2, y + 5, z + 2, BlockID.Air);
                SetTreeBlock(x - 1, y + 6, z + 1, BlockID.Air);
                SetTreeBlock(x + 1, y + 6, z - 1, BlockID.Air);
                SetTreeBlock(x - 1, y + 6, z - 1, BlockID.Air);
                SetTreeBlock(x + 1, y + 6, z + 1, BlockID.Air);
            }
            else if (curBlock == BlockID.Sapling_Oak)
            {
                // Oak places its leaves before the trunk. OakLeaves is replaceable, so the trunk
                // loop at the end overwrites the centre leaves at y + 5 and y + 6, and the trunk
                // still reaches y + 6. Putting the trunk loop first would give the same tree,
                // since leaves skip log cells.
                MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                for (int i = -1; i < 2; i++)
                {
                    for (int i2 = -1; i2 < 2; i2++)
                    {
                        SetTreeBlock(x + i, y + 8, z + i2, BlockID.OakLeaves);
                    }
                }
                for (int i = -2; i < 3; i++)
                {
                    for (int i2 = -2; i2 < 3; i2++)
                    {
                        for (int i3 = 6; i3 < 8; i3++)
                        {
                            SetTreeBlock(x + i, y + i3, z + i2, BlockID.OakLeaves);
                        }
                    }
                }
                for (int i = -1; i < 2; i++)
                {
                    for (int i2 = -1; i2 < 2; i2++)
                    {
                        SetTreeBlock(x + i, y + 5, z + i2, BlockID.OakLeaves);
                    }
                }
                for (int i = 0; i < 7; i++)
                {
                    SetTreeBlock(x, y + i, z, BlockID.OakLog);
                }
            }
            else if (curBlock == BlockID.Sapling_Furnica)
            {
                MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                // One Furnica in 8 takes the tall form, with a trunk from y + 0 to y + 7 and
                // leaves up to y + 9. The other 7 in 8 take the small form, with a trunk from y +
                // 0 to y + 4 and leaves up to y + 6.
                if (random.Next(0, 8) == 0)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        SetTreeBlock(x, y + i, z, BlockID.FurnicaLog);
                    }
                    //Leaves
                    for (int i = -2; i <= 2; i++)
                    {
                        for (int i2 = -2; i2 <= 2; i2++)
                        {
                            SetTreeBlock(x + i, y + 5, z + i2, BlockID.FurnicaLeaves);
                        }
                    }
                    // Carves the 5x5 layer at y + 5 down to 21 cells. FurnicaLeaves is
                    // replaceable, so the Air calls take effect.
                    SetTreeBlock(x - 2, y + 5, z - 2, BlockID.Air);
                    SetTreeBlock(x - 2, y + 5, z + 2, BlockID.Air);
                    SetTreeBlock(x + 2, y + 5, z - 2, BlockID.Air);
                    SetTreeBlock(x + 2, y + 5, z + 2, BlockID.Air);
                    for (int i = -1; i <= 1; i++)
                    {
                        for (int i2 = 6; i2 <= 7; i2++)
                        {
                            for (int i3 = -1; i3 <= 1; i3++)
                            {
                                SetTreeBlock(x + i, y + i2, z + i3, BlockID.FurnicaLeaves);
                            }
                        }
                    }
                    SetTreeBlock(x, y + 6, z - 2, BlockID.FurnicaLeaves);
                    SetTreeBlock(x, y + 6, z + 2, BlockID.FurnicaLeaves);
                    SetTreeBlock(x - 2, y + 6, z, BlockID.FurnicaLeaves);
                    SetTreeBlock(x + 2, y + 6, z, BlockID.FurnicaLeaves);
                    SetTreeBlock(x, y + 8, z - 1, BlockID.FurnicaLeaves);
                    SetTreeBlock(x, y + 8, z + 1, BlockID.FurnicaLeaves);
                    SetTreeBlock(x - 1, y + 8, z, BlockID.FurnicaLeaves);
                    SetTreeBlock(x + 1, y + 8, z, BlockID.FurnicaLeaves);
                    // A coin flip puts an extra ring of four leaves beside the trunk at either y +
                    // 4 or y + 3.
                    if (random.Next(0, 2) == 0)
                    {
                        SetTreeBlock(x, y + 4, z - 1, BlockID.FurnicaLeaves);
                        SetTreeBlock(x, y + 4, z + 1, BlockID.FurnicaLeaves);
                        SetTreeBlock(x - 1, y + 4, z, BlockID.FurnicaLeaves);
                        SetTreeBlock(x + 1, y + 4, z, BlockID.FurnicaLeaves);
                    }
                    else
                    {
                        SetTreeBlock(x, y + 3, z - 1, BlockID.FurnicaLeaves);
                        SetTreeBlock(x, y + 3, z + 1, BlockID.FurnicaLeaves);
                        SetTreeBlock(x - 1, y + 3, z, BlockID.FurnicaLeaves);
                        SetTreeBlock(x + 1, y + 3, z, BlockID.FurnicaLeaves);
                    }
                    SetTreeBlock(x, y + 8, z, BlockID.FurnicaLeaves);
                    SetTreeBlock(x, y + 9, z, BlockID.FurnicaLeaves);
                    for (int i = 0; i < 8; i++)
                    {
                        SetTreeBlock(x, y + i, z, BlockID.FurnicaLog);
                    }
                }
                else
                {
                    //Small
                    for (int i = 0; i < 5; i++)
                    {
                        SetTreeBlock(x, y + i, z, BlockID.FurnicaLog);
                    }
                    for (int i = -2; i <= 2; i++)
                    {
                        for (int i2 = -2; i2 <= 2; i2++)
                        {
                            SetTreeBlock(x + i, y + 2, z + i2, BlockID.FurnicaLeaves);
                        }
                    }
                    // The small form repeats the tall form's corner carving one tier lower, at y +
                    // 2.
                    SetTreeBlock(x - 2, y + 2, z - 2, BlockID.Air);
                    SetTreeBlock(x - 2, y + 2, z + 2, BlockID.Air);
                    SetTreeBlock(x + 2, y + 2, z - 2, BlockID.Air);
                    SetTreeBlock(x + 2, y + 2, z + 2, BlockID.Air);
                    for (int i = -1; i <= 1; i++)
                    {
                        for (int i2 = 3; i2 <= 4; i2++)
                        {
                            for (int i3 = -1; i3 <= 1; i3++)
                            {
                                SetTreeBlock(x + i, y + i2, z + i3, BlockID.FurnicaLeaves);
                            }
                        }
                    }
                    SetTreeBlock(x, y + 3, z - 2, BlockID.FurnicaLeaves);
                    SetTreeBlock(x, y + 3, z + 2, BlockID.FurnicaLeaves);
                    SetTreeBlock(x - 2, y + 3, z, BlockID.FurnicaLeaves);
                    SetTreeBlock(x + 2, y + 3, z, BlockID.FurnicaLeaves);
                    SetTreeBlock(x, y + 5, z - 1, BlockID.FurnicaLeaves);
                    SetTreeBlock(x, y + 5, z + 1, BlockID.FurnicaLeaves);
                    SetTreeBlock(x - 1, y + 5, z, BlockID.FurnicaLeaves);
                    SetTreeBlock(x + 1, y + 5, z, BlockID.FurnicaLeaves);
                    SetTreeBlock(x, y + 5, z, BlockID.FurnicaLeaves);
                    SetTreeBlock(x, y + 6, z, BlockID.FurnicaLeaves);
                    for (int i = 0; i < 5; i++)
                    {
                        SetTreeBlock(x, y + i, z, BlockID.FurnicaLog);
                    }
                }
            }
        }
    }
}
