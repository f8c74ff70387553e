using MigblockServer.MainServer;

namespace MigblockServer.Modules.FloatingItem
{
    public static class Relay
    {
        public static void CreateFloatingItem(int fid, byte[] itemData)
        {
            foreach(int t in UserCache.GetOnlineClientIDs())
            {
                ClientMessenger.FloatingItemCreate(t, fid, itemData);
            }
        }

        public static void DestroyFloatingItem(int fid, int collectorId)
        {
            foreach (int t in UserCache.GetOnlineClientIDs())
            {
                ClientMessenger.FloatingItemDestroy(t, fid, collectorId);
            }
        }
    }
}
