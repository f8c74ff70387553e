/*
 * Starts creature syncing by loading its saved list, then passes each tick on to the sync pass.
 */
using MigblockServer.MainServer;

namespace MigblockServer.Modules.Creature
{
    public static class TickMaster
    {
        public static void Start()
        {
            Syncing.Start();
        }

        public static void Tick()
        {
            Syncing.RunSync();
        }
    }
}
