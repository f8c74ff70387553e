/*
 * Sends a positioned sound to online clients. As with the particle overloads, no client ID means
 * all online clients, a leading one means only that client, and a trailing one means all but that
 * client.
 */
namespace MigblockServer.MainServer.SoundSystem
{
    public static class Audio
    {
        public static void PlaySound(int x, int y, int z, string sound)
        {
            int[] clientIDs = UserCache.GetOnlineClientIDs();

            foreach(int id in clientIDs)
            {
                ClientMessenger.SendSound(id, x, y, z, sound);
            }
        }

        public static void PlaySound(int clientID, int x, int y, int z, string sound)
        {
            ClientMessenger.SendSound(clientID, x, y, z, sound);
        }

        public static void PlaySound(int x, int y, int z, string sound, int clientID)
        {
            int[] clientIDs = UserCache.GetOnlineClientIDs();

            foreach (int id in clientIDs)
            {
                // Only the given ID is skipped; an ID that isn't online excludes nobody.
                if (id != clientID)
                {
                    ClientMessenger.SendSound(id, x, y, z, sound);
                }
            }
        }
    }
}
