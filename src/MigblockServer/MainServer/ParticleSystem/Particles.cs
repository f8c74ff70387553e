/*
 * Sends a particle effect at a block position to online clients. The three overloads are told
 * apart by where the client ID stands: with none, everyone online gets it; with one first, only
 * that client does; with one last, everyone but that client does.
 */
namespace MigblockServer.MainServer.ParticleSystem
{
    public static class Particles
    {
        public static void PlayParticle(int x, int y, int z, string particle)
        {
            int[] clientIDs = UserCache.GetOnlineClientIDs();

            foreach (int id in clientIDs)
            {
                ClientMessenger.SendParticle(id, x, y, z, particle);
            }
        }

        public static void PlayParticle(int clientID, int x, int y, int z, string particle)
        {
            
                ClientMessenger.SendParticle(clientID, x, y, z, particle);
            
        }

        public static void PlayParticle(int x, int y, int z, string particle, int clientID)
        {
            // The online IDs are taken once, so a client joining during the loop isn't reached.
            int[] clientIDs = UserCache.GetOnlineClientIDs();

            foreach (int id in clientIDs)
            {
                if (id != clientID)
                {
                    ClientMessenger.SendParticle(id, x, y, z, particle);
                }
            }
        }
    }
    
}
