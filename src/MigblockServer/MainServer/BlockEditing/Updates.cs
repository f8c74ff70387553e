/*
 * Writes a block change into the chunk store and then tells clients about it. For each message
 * kind, three overloads pick the recipients by where the client ID sits: no ID means all online
 * clients, ID first means only that client, ID last means everyone except that client. The world
 * is always updated before any message goes out, so the stored state changes even when no client
 * is online.
 */
using MigblockServer.ChunkCache;

namespace MigblockServer.MainServer.BlockEditing {
    public static class Updates {
        public static void SendBlockUpdate(int x, int y, int z, ushort id) {
            ChunkManager.SetWorldValue(x, y, z, id);
            var onlineClients = UserCache.GetOnlineClientIDs();
            foreach (int clientID in onlineClients) {
                ClientMessenger.SendBlockEdit(clientID, x, y, z, id);
            }
        }

        /// <summary>
        /// Only this client gets the message, but the stored world still changes for everyone.
        /// </summary>
        public static void SendBlockUpdate(int clientID, int x, int y, int z, ushort id) {
            ChunkManager.SetWorldValue(x, y, z, id);
            ClientMessenger.SendBlockEdit(clientID, x, y, z, id);
        }

        /// <summary>
        /// Every online client except the given one is told.
        /// </summary>
        public static void SendBlockUpdate(int x, int y, int z, ushort id, int clientID) {
            ChunkManager.SetWorldValue(x, y, z, id);
            var onlineClients = UserCache.GetOnlineClientIDs();
            foreach (int usedClientID in onlineClients) {
                if (usedClientID != clientID) {
                    ClientMessenger.SendBlockEdit(usedClientID, x, y, z, id);
                }
            }
        }

        /// <summary>
        /// Uses the same recipient rules as SendBlockUpdate but sends a toggle message instead of
        /// an edit.
        /// </summary>
        public static void SendBlockToggle(int x, int y, int z, ushort id) {
            ChunkManager.SetWorldValue(x, y, z, id);
            var onlineClients = UserCache.GetOnlineClientIDs();
            foreach (int clientID in onlineClients) {
                ClientMessenger.SendBlockToggle(clientID, x, y, z, id);
            }
        }

        public static void SendBlockToggle(int clientID, int x, int y, int z, ushort id) {
            ChunkManager.SetWorldValue(x, y, z, id);
            ClientMessenger.SendBlockToggle(clientID, x, y, z, id);
        }

        public static void SendBlockToggle(int x, int y, int z, ushort id, int clientID) {
            ChunkManager.SetWorldValue(x, y, z, id);
            var onlineClients = UserCache.GetOnlineClientIDs();
            foreach (int usedClientID in onlineClients) {
                if (usedClientID != clientID) {
                    ClientMessenger.SendBlockToggle(usedClientID, x, y, z, id);
                }
            }
        }
    }
}
