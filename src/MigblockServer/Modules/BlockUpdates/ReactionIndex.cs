/*
 * Reacts to a block change at one world position by checking that block and the blocks around it.
 * Water, saplings, blood and crops are registered with their own simulations. Certain plants and
 * blood directly above the position are cleared to air. Any of five flower kinds at the position
 * is turned into a dead plant when the block below is neither standard grass nor standard dirt.
 * Every lookup passes true as GetWorldValue's last argument, unlike the grass loop.
 */
using System;
using MigblockServer.ChunkCache;
using UnityEngine;

namespace MigblockServer.Modules.BlockUpdates
{
    //Knowledge of reactions and world updates, such as water flow and tree growth
    public static class ReactionIndex
    {
        /// <summary>
        /// Used only inside a lock in CheckFace, since a System.Random instance must not be used by
        /// several threads at once.
        /// </summary>
        private static System.Random expiryRandom = new System.Random();

        /// <summary>
        /// Runs, in order: CheckFace on the position and its six face neighbours, CheckRoots on the
        /// block above, then CheckSingle on the position. The crop test comes last and reads the
        /// block again after those steps. Diagonal neighbours are not examined.
        /// </summary>
        public static void CheckReaction(int x, int y, int z)
        {
            CheckFace(x, y, z);
            CheckFace(x + 1, y, z);
            CheckFace(x - 1, y, z);
            CheckFace(x, y + 1, z);
            CheckFace(x, y - 1, z);
            CheckFace(x, y, z + 1);
            CheckFace(x, y, z - 1);
            // Clears the listed blocks above to Air whatever block now sits at (x, y, z). For
            // example, placing or removing a block under a rose makes it Air.
            CheckRoots(x, y + 1, z);
            CheckSingle(x, y, z);

            // Crops are detected only at the changed position itself, not at its neighbours.
            if (CropMatrix.IsCrop(ChunkManager.GetWorldValue(x, y, z, true)))
            {
                CropMatrix.AddCropToSimulation(new Vector3Int(x, y, z));
            }

        }

        /// <summary>
        /// Registers the block at one position with the simulation that owns it. Block ids not
        /// listed here are ignored.
        /// </summary>
        private static void CheckFace(int x, int y, int z)
        {
            switch(ChunkManager.GetWorldValue(x, y, z, true))
            {
                case BlockID.Water:
                    WaterSimulation.AddToSimulation(x, y, z);
                    return;
                // All twelve sapling kinds take the same path and differ only by the id stored in
                // the world.
                case BlockID.Sapling_Banana:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case BlockID.Sapling_Lime:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case BlockID.Sapling_Lemon:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case BlockID.Sapling_Oringe:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case BlockID.Sapling_Apple:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case BlockID.Sapling_Redwood:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case BlockID.Sapling_Pine:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case BlockID.Sapling_Yew:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case BlockID.Sapling_Oak:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case BlockID.Sapling_Furnica:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case BlockID.CherrySapling:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;

                case BlockID.Blood:
                    // Expiry is given a random value from 512 to 1023, because Next excludes its
                    // upper bound, so nodes registered together do not all expire at once. One
                    // generator serves them all: new ones made in the same tick share a seed.
                    int expiry;
                    lock (expiryRandom) { expiry = expiryRandom.Next(512, 1024); }
                    ExpireMatrix.AddNode(new Vector3Int(x, y, z), expiry);
                    return;
            }
        }

        /// <summary>
        /// Removes blood, the five flower kinds, the enchanted toadstool and dead plants by
        /// toggling them to Air. Any other block is left alone.
        /// </summary>
        private static void CheckRoots(int x, int y, int z)
        {
            switch (ChunkManager.GetWorldValue(x, y, z, true))
            {
                case BlockID.Blood:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                    return;
                case BlockID.Flower_Rose:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                    return;
                case BlockID.Flower_Phalaenopsis:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                    return;
                case BlockID.Flower_CGRose:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                    return;
                case BlockID.Flower_Yellow:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                    return;
                case BlockID.Flower_Godslove:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                    return;
                case BlockID.EnchToadstool:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                    return;
                case BlockID.DeadPlant:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.Air);
                    return;
            }
        }

        /// <summary>
        /// Checks whether a flower at the given position still has valid soil. Only the five flower
        /// kinds are checked; other blocks are ignored.
        /// </summary>
        private static void CheckSingle(int x, int y, int z)
        {
            switch (ChunkManager.GetWorldValue(x, y, z, true))
            {
                case BlockID.Flower_Rose:
                    // The block below is read up to twice. A rose above stone, or above enchanted
                    // grass, becomes DeadPlant, while one above STDGrass or STDDirt stays.
                    if (ChunkManager.GetWorldValue(x, y - 1, z, true) != BlockID.STDGrass && ChunkManager.GetWorldValue(x, y - 1, z, true) != BlockID.STDDirt)
                    {
                        MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.DeadPlant);
                    }
                    return;
                case BlockID.Flower_Godslove:
                    if (ChunkManager.GetWorldValue(x, y - 1, z, true) != BlockID.STDGrass && ChunkManager.GetWorldValue(x, y - 1, z, true) != BlockID.STDDirt)
                    {
                        MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.DeadPlant);
                    }
                    return;
                case BlockID.Flower_Yellow:
                    if (ChunkManager.GetWorldValue(x, y - 1, z, true) != BlockID.STDGrass && ChunkManager.GetWorldValue(x, y - 1, z, true) != BlockID.STDDirt)
                    {
                        MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.DeadPlant);
                    }
                    return;
                case BlockID.Flower_CGRose:
                    if (ChunkManager.GetWorldValue(x, y - 1, z, true) != BlockID.STDGrass && ChunkManager.GetWorldValue(x, y - 1, z, true) != BlockID.STDDirt)
                    {
                        MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.DeadPlant);
                    }
                    return;
                case BlockID.Flower_Phalaenopsis:
                    if (ChunkManager.GetWorldValue(x, y - 1, z, true) != BlockID.STDGrass && ChunkManager.GetWorldValue(x, y - 1, z, true) != BlockID.STDDirt)
                    {
                        MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, BlockID.DeadPlant);
                    }
                    return;
            }
        }
    }
}
