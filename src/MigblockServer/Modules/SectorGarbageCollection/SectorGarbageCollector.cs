/*
 * Counts down by the tick rate on each call. Once the counter reaches zero it is reset, and
 * ChunkManager is asked to collect garbage if any sectors exist.
 */
using MigblockServer.ChunkCache;

namespace MigblockServer.Modules.SectorGarbageCollection
{
    public static class SectorGarbageCollector
    {
        /// <summary>
        /// Example: with a TickRate of 20, the first collection comes on the 6554th call.
        /// </summary>
        static int collectionCounter = 131072;

        public static void CollectionCycle()
        {
            collectionCounter -= GlobalRuntimeValues.TickRate;

            if (collectionCounter <= 0)
            {
                collectionCounter = GlobalRuntimeValues.SectorGarbageCollectorRate;

                if (ChunkManager.GetSectorCount() == 0) { return; }

                ChunkManager.CollectGarbage();
            }
        }
    }
}
