/*
 * Starts the crop, sapling and expiry simulations, then on each tick advances the water simulation
 * first and the three block timers after it, in a fixed order.
 */
using MigblockServer.MainServer;

namespace MigblockServer.Modules.BlockUpdates
{
    public static class Core
    {
        public static void Start()
        {
            CropMatrix.Start();
            SaplingMatrix.Start();
            ExpireMatrix.Start();
        }

        public static void TickCycle()
        {
            WaterSimulation.Tick();
            CropMatrix.Tick();
            SaplingMatrix.Tick();
            ExpireMatrix.Tick();
        }
    }
}
