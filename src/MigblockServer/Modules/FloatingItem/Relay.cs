/*
 * Broadcasts floating item creation and removal, keyed by the item's fid, to every online client;
 * nothing is stored here, and the collector receives the destroy too.
 */
using MigblockServer.MainServer;

namespace MigblockServer.Modules.FloatingItem
{
    public static class Relay
    {
        public static void CreateFloatingItem(int fid, byte[] itemData)
        {
            foreach(int clientID in UserCache.GetOnlineClientIDs())
            {
                ClientMessenger.FloatingItemCreate(clientID, fid, itemData);
            }
        }

        public static void DestroyFloatingItem(int fid, int collectorId)
        {
            foreach (int clientID in UserCache.GetOnlineClientIDs())
            {
                ClientMessenger.FloatingItemDestroy(clientID, fid, collectorId);
            }
        }
    }
}
