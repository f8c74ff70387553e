/*
 * Logs chat text and sends it to clients after passing it through Veltavia.Toxify. The overloads
 * choose recipients by where the ID sits: all online, one client (ID first) or all but one (ID
 * last).
 */
using LibVeltavia;

namespace MigblockServer.MainServer.GameChat {
    public static class Messaging {
        public static void SendMessage(string message) {
            Logging.Log("MainServer.GameChat", "Message[ALL]: "+message);
            foreach (int id in UserCache.GetOnlineClientIDs()) {
                // Toxify runs again for every recipient.
                ClientMessenger.SendChatMessage(id, Veltavia.Toxify(message));
            }
        }
        public static void SendMessage(int clientID, string message) {
            Logging.Log("MainServer.GameChat", "Message["+clientID+"]: "+message);
            ClientMessenger.SendChatMessage(clientID, Veltavia.Toxify(message));
        }
        public static void SendMessage(string message, int clientID) {
            // The "All!" tag in the log names the excluded client.
            Logging.Log("MainServer.GameChat", "Message[All!"+clientID+"]: "+message);
            foreach (int id in UserCache.GetOnlineClientIDs()) {
                if (id != clientID) {
                    ClientMessenger.SendChatMessage(id, Veltavia.Toxify(message));
                }
            }
        }
    }
}
