/*
 * Builds player join and leave packets and sends them to the right online clients. A join packet
 * holds the action, player ID, username length, the username in ASCII, the looks length and the
 * looks bytes. SendPlayerJoin tells everyone else about one player, while SyncPlayersToClient
 * tells one player about everyone else, so calling both for a newcomer lets each side see the
 * other. A leave packet is just the action and the player ID.
 */
using System;
namespace MigblockServer.MainServer.PlayerJoinLeave
{
    public static class Syncing
    {
        public static void SendPlayerJoin(int id, string username)
        {
            byte[] actionBytes = BitConverter.GetBytes(PacketTypes.PlayerJoinResponse);
            byte[] idBytes = BitConverter.GetBytes(id);

            byte[] usernameBytes = System.Text.Encoding.ASCII.GetBytes(username);


            // A player with no stored looks gives an empty array, which is written as length 0
            // with no bytes after it.
            byte[] playerLooksRaw = UserCache.GetPlayerLooks(id);



            // The size is four 4-byte ints plus the two variable parts. E.g. a 5-byte name and 20
            // bytes of looks make 41 bytes, with the looks length at offset 17 and the looks at
            // 21.
            byte[] result = new byte[usernameBytes.Length + playerLooksRaw.Length + 4 + 4 + 4 + 4];

            Buffer.BlockCopy(actionBytes, 0, result, 0, 4);
            Buffer.BlockCopy(idBytes, 0, result, 4, 4);

            Buffer.BlockCopy(BitConverter.GetBytes(usernameBytes.Length), 0, result, 8, 4);
            Buffer.BlockCopy(usernameBytes, 0, result, 12, usernameBytes.Length);

            Buffer.BlockCopy(BitConverter.GetBytes(playerLooksRaw.Length), 0, result, 12 + usernameBytes.Length, 4);
            Buffer.BlockCopy(playerLooksRaw, 0, result, 16 + usernameBytes.Length, playerLooksRaw.Length);
            int[] clientIDs = UserCache.GetOnlineClientIDs();

            foreach (int clientID in clientIDs)
            {
                // The joining player is skipped here; it learns of the others through
                // SyncPlayersToClient.
                if (clientID != id)
                {
                    ClientMessenger.SendBuffer(clientID, result);
                }
            }
        }

        public static void SendPlayerLeave(int id)
        {
            byte[] actionBytes = BitConverter.GetBytes(PacketTypes.PlayerLeaveResponse);
            byte[] idBytes = BitConverter.GetBytes(id);

            byte[] result = new byte[8];

            // The action code goes in bytes 0..3 and the ID in 4..7.
            for (int i = 0; i < 4; i++)
            {
                result[i] = actionBytes[i];
                result[i + 4] = idBytes[i];
            }


            int[] clientIDs = UserCache.GetOnlineClientIDs();

            foreach (int clientID in clientIDs)
            {
                if (clientID != id)
                {
                    ClientMessenger.SendBuffer(clientID, result);
                }
            }
        }

        public static void SyncPlayersToClient(int clientID)
        {
            int[] clientIDs = UserCache.GetOnlineClientIDs();

            foreach (int id in clientIDs)
            {
                if (clientID != id)
                {
                    // Each online player other than the receiver gets its own packet, built
                    // exactly as in SendPlayerJoin but with the name read from the cache.
                    byte[] actionBytes = BitConverter.GetBytes(PacketTypes.PlayerJoinResponse);
                    byte[] idBytes = BitConverter.GetBytes(id);

                    byte[] usernameBytes = System.Text.Encoding.ASCII.GetBytes(UserCache.GetClientUsernameCache(id));

                    byte[] playerLooksRaw = UserCache.GetPlayerLooks(id);



                    byte[] result = new byte[usernameBytes.Length + playerLooksRaw.Length + 4 + 4 + 4 + 4];

                    Buffer.BlockCopy(actionBytes, 0, result, 0, 4);
                    Buffer.BlockCopy(idBytes, 0, result, 4, 4);

                    Buffer.BlockCopy(BitConverter.GetBytes(usernameBytes.Length), 0, result, 8, 4);
                    Buffer.BlockCopy(usernameBytes, 0, result, 12, usernameBytes.Length);

                    Buffer.BlockCopy(BitConverter.GetBytes(playerLooksRaw.Length), 0, result, 12 + usernameBytes.Length, 4);
                    Buffer.BlockCopy(playerLooksRaw, 0, result, 16 + usernameBytes.Length, playerLooksRaw.Length);

                    ClientMessenger.SendBuffer(clientID, result);



                }
            }
        }
    }
}
