using System;
using MigblockServer.ChunkCache;
using UnityEngine;

namespace MigblockServer.Modules.BlockUpdates
{
    //Knowledge of reactions and world updates, such as water flow and tree growth
    public static class ReactionIndex
    {
        private static System.Random expiryRandom = new System.Random();

        /// <summary>
        /// Runs after a block changes at (x, y, z). It checks the block and its six face neighbours
        /// for simulations to start, clears plant-like blocks sitting on top, and re-checks whether
        /// a plant at this spot still has valid ground.
        /// </summary>
        public static void CheckReaction(int x, int y, int z)
        {
            // The centre is included, so a block placed here is registered too, not only its
            // neighbours.
            CheckFace(x, y, z);
            CheckFace(x + 1, y, z);
            CheckFace(x - 1, y, z);
            CheckFace(x, y + 1, z);
            CheckFace(x, y - 1, z);
            CheckFace(x, y, z + 1);
            CheckFace(x, y, z - 1);
            // This runs after CheckFace has already looked at (x, y + 1, z). A 207 above is added
            // to ExpireMatrix and then, in the same call, replaced with 0.
            CheckRoots(x, y + 1, z);
            // This runs last, so the centre block is checked after the block above it has been
            // cleared.
            CheckSingle(x, y, z);

            // The crop check reads the centre again after all the toggles above and registers the
            // spot if it is a crop.
            if (CropMatrix.IsCrop(ChunkManager.GetWorldValue(x, y, z, true)))
            {
                CropMatrix.AddCropToSimulation(new Vector3Int(x, y, z));
            }

        }

        /// <summary>
        /// Starts at most one simulation per position, chosen by the block id. Ids not listed are
        /// ignored.
        /// </summary>
        private static void CheckFace(int x, int y, int z)
        {
            // Every return leaves after a single registration. A position is never added to more
            // than one matrix by one call.
            switch(ChunkManager.GetWorldValue(x, y, z, true))
            {
                case (ushort)6:
                    WaterSimulation.AddToSimulation(x, y, z);
                    return;
                case (ushort)745:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case (ushort)746:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case (ushort)748:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case (ushort)747:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case (ushort)754:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case (ushort)749:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case (ushort)750:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case (ushort)751:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case (ushort)752:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case (ushort)753:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;
                case (ushort)770:
                    SaplingMatrix.AddSaplingToSimulation(new Vector3Int(x, y, z));
                    return;

                case (ushort)207:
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
        /// Any of these ids directly above a changed block is replaced with 0, whatever the changed
        /// block became. This includes the five ids GrowPlants places, plus 207, 71 and 704.
        /// </summary>
        private static void CheckRoots(int x, int y, int z)
        {
            switch (ChunkManager.GetWorldValue(x, y, z, true))
            {
                case (ushort)207:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, 0);
                    return;
                case (ushort)699:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, 0);
                    return;
                case (ushort)703:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, 0);
                    return;
                case (ushort)702:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, 0);
                    return;
                case (ushort)701:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, 0);
                    return;
                case (ushort)700:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, 0);
                    return;
                case (ushort)71:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, 0);
                    return;
                case (ushort)704:
                    MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, 0);
                    return;
            }
        }

        /// <summary>
        /// A plant at the changed spot that has neither 3 nor 2 beneath it is turned into 704. With
        /// 3 or 2 below, it is left alone.
        /// </summary>
        private static void CheckSingle(int x, int y, int z)
        {
            switch (ChunkManager.GetWorldValue(x, y, z, true))
            {
                case (ushort)699:
                    // Both 3 and 2 count as valid ground, so a plant survives when the grass under
                    // it turns back into 2.
                    if (ChunkManager.GetWorldValue(x, y - 1, z, true) != 3 && ChunkManager.GetWorldValue(x, y - 1, z, true) != 2)
                    {
                        MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, (ushort)704);
                    }
                    return;
                case (ushort)700:
                    if (ChunkManager.GetWorldValue(x, y - 1, z, true) != 3 && ChunkManager.GetWorldValue(x, y - 1, z, true) != 2)
                    {
                        MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, (ushort)704);
                    }
                    return;
                case (ushort)701:
                    if (ChunkManager.GetWorldValue(x, y - 1, z, true) != 3 && ChunkManager.GetWorldValue(x, y - 1, z, true) != 2)
                    {
                        MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, (ushort)704);
                    }
                    return;
                case (ushort)702:
                    if (ChunkManager.GetWorldValue(x, y - 1, z, true) != 3 && ChunkManager.GetWorldValue(x, y - 1, z, true) != 2)
                    {
                        MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, (ushort)704);
                    }
                    return;
                case (ushort)703:
                    if (ChunkManager.GetWorldValue(x, y - 1, z, true) != 3 && ChunkManager.GetWorldValue(x, y - 1, z, true) != 2)
                    {
                        MainServer.BlockEditing.Updates.SendBlockToggle(x, y, z, (ushort)704);
                    }
                    return;
            }
        }
    }
}
