/*
 * Spreads water through a queue of droplet positions that AddToSimulation fills and each Tick
 * drains. While GlobalRuntimeValues.isWinter is set, Tick returns early and the queue is left
 * untouched. For each droplet whose cell still holds water, Flow tries the cell below and the four
 * horizontal neighbours, never the one above. A neighbour whose block is marked erodable becomes
 * water and is queued as a new droplet for the next tick.
 */
using System.Collections.Generic;

namespace MigblockServer.Modules.BlockUpdates
{
    public static class WaterSimulation
{
    public struct Droplet
    {
        public int x;

        public int y;

        public int z;

        public Droplet(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    private static System.Threading.Mutex mutex = new System.Threading.Mutex();

    /// <summary>
    /// Droplets waiting to spread, with duplicates kept. A processed droplet is not requeued, so
    /// water keeps spreading only through newly converted cells.
    /// </summary>
    private static List<Droplet> dropList = new List<Droplet>();

    public static void AddToSimulation(int x, int y, int z)
    {
        mutex.WaitOne();
        try
        {
            dropList.Add(new Droplet(x, y, z));
        }
        finally
        {
            mutex.ReleaseMutex();
        }
    }

    public static bool IsWater(ushort id)
    {
        return id == BlockID.Water;
    }

    public static void Tick()
    {
        if (GlobalRuntimeValues.isWinter)
        {
            return;
        }
        Simulate();
    }

    private static void Simulate()
    {
        int length = 0;
        mutex.WaitOne();
        try
        {
            length = dropList.Count;
        }
        finally
        {
            mutex.ReleaseMutex();
        }
        // Only droplets queued before this pass are handled. Those that Flow adds during the loop
        // go to the back and wait for the next Tick.
        for (int i = 0; i < length; i++)
        {
            mutex.WaitOne();
            Droplet droplet;
            try
            {
                droplet = dropList[0];
                dropList.RemoveAt(0);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            // A droplet whose cell no longer holds water is dropped without spreading.
            if (IsWater(MigblockServer.ChunkCache.ChunkManager.GetWorldValue(droplet.x, droplet.y, droplet.z, true)))
            {
                Flow(droplet.x, droplet.y, droplet.z, droplet.x, droplet.y - 1, droplet.z);
                Flow(droplet.x, droplet.y, droplet.z, droplet.x + 1, droplet.y, droplet.z);
                Flow(droplet.x, droplet.y, droplet.z, droplet.x - 1, droplet.y, droplet.z);
                Flow(droplet.x, droplet.y, droplet.z, droplet.x, droplet.y, droplet.z + 1);
                Flow(droplet.x, droplet.y, droplet.z, droplet.x, droplet.y, droplet.z - 1);
            }
        }
    }

    private static void Flow(int ox, int oy, int oz, int x, int y, int z)
    {
        if (!WaterCanPass(MigblockServer.ChunkCache.ChunkManager.GetWorldValue(x, y, z, true)))
        {
            return;
        }
        MigblockServer.MainServer.BlockEditing.Updates.SendBlockUpdate(x, y, z, BlockID.Water);
        mutex.WaitOne();
        try
        {
            dropList.Add(new Droplet(x, y, z));
        }
        finally
        {
            mutex.ReleaseMutex();
        }
    }

    private static bool WaterCanPass(ushort blockID)
    {
        return BlockIndex.Get(blockID).erodable;
    }
}
}
