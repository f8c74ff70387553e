/*
 * Hooks the entity module into server start-up and ticking, which here means loading and running
 * corpse syncing. It also sends entity create and destroy messages to clients. Each message comes
 * in three forms: to one client, to every online client, or to every online client but one.
 */
using MigblockServer.MainServer;

namespace MigblockServer.Modules.Entity
{
    public static class Core
    {
        public static void Start()
        {
            // Loads the saved corpse list; Tick's sync pass works on whatever this leaves in
            // place.
            Corpse.Syncing.Start();
        }

        public static void Tick()
        {
            Corpse.Syncing.RunSync();
        }
    }

    public static class Manager
    {
        public static void CreateEntity(int targetClientID, int entityType, byte[] entityData)
        {
            ClientMessenger.EntityCreate(targetClientID, entityType, entityData);
        }

        public static void CreateEntity(int entityType, byte[] entityData)
        {
            foreach (int clientID in UserCache.GetOnlineClientIDs())
            {
                ClientMessenger.EntityCreate(clientID, entityType, entityData);
            }
        }

        /// <summary>
        /// The excluded client comes last, which is what sets this overload apart from the
        /// single-target one that takes the client first.
        /// </summary>
        public static void CreateEntity(int entityType, byte[] entityData, int clientID)
        {
            foreach (int currentClientID in UserCache.GetOnlineClientIDs())
            {
                if (currentClientID == clientID) { continue; }
                ClientMessenger.EntityCreate(currentClientID, entityType, entityData);
            }
        }

        public static void DestroyEntity(int targetClientID, string entityKey)
        {
            ClientMessenger.EntityDestroy(targetClientID, entityKey);
        }

        public static void DestroyEntity(string entityKey)
        {
            foreach (int clientID in UserCache.GetOnlineClientIDs())
            {
                ClientMessenger.EntityDestroy(clientID, entityKey);
            }
        }

        /// <summary>
        /// Same exclusion rule as the matching CreateEntity: the client passed last is skipped.
        /// </summary>
        public static void DestroyEntity(string entityKey, int clientID)
        {
            foreach (int currentClientID in UserCache.GetOnlineClientIDs())
            {
                if (currentClientID == clientID) { continue; }
                ClientMessenger.EntityDestroy(currentClientID, entityKey);
            }
        }
    }
}
