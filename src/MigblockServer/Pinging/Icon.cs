/*
 * Loads the server icon and builds the byte block returned to ping requests. Load must run before
 * GetPingResponse, which otherwise returns null. The response is built once, so it must be
 * regenerated after the version or inscription changes.
 */
using System.IO;

namespace MigblockServer.Pinging {
    public static class Icon {
        public static byte[] iconData;
        public static byte[] pingResponseData;

        public static void Load() {
            string iconLocation = "icon.png";
            if (File.Exists(iconLocation)) {
                byte[] data = File.ReadAllBytes(iconLocation);
                // An icon larger than 16384 bytes is replaced with an empty array, so the response
                // carries a zero length.
                if (data.Length <= 16384) {
                    iconData = data;
                } else {
                    Logging.Log("Pinging.Icon.Load", "ERROR: Server Icon is too large! (>16384), Default Icon will be used.");
                    iconData = new byte[0];
                }
            } else {
                iconData = new byte[0];
            }
            GeneratePingResponse();
        }

        public static byte[] GetPingResponse() {
            return pingResponseData;
        }

        /// <summary>
        /// Generates the byte ping response.
        /// </summary>
        public static void GeneratePingResponse() {
            // Pre-calculate long values.
            byte[] versionInscriptionBytes = System.Text.Encoding.ASCII.GetBytes(GlobalRuntimeValues.ServerVersion.Replace('~', '-')+"~"+GlobalRuntimeValues.ServerInscription.Replace('~', '-'));

            // Build the actual data.
            byte[] versionInscriptionLengthBytes = System.BitConverter.GetBytes(versionInscriptionBytes.Length);
            // Layout: a 4-byte text length, the text, a 4-byte icon length, then the icon. On a
            // little-endian host, "1.0~Hi" starts with bytes 6, 0, 0, 0.
            byte[] iconDataLengthBytes = System.BitConverter.GetBytes(iconData.Length);
            
            var response = new System.Collections.Generic.List<byte>();
            for (int i = 0; i < versionInscriptionLengthBytes.Length; i++) {
                response.Add(versionInscriptionLengthBytes[i]);
            }
            for (int i = 0; i < versionInscriptionBytes.Length; i++) {
                response.Add(versionInscriptionBytes[i]);
            }
            for (int i = 0; i < iconDataLengthBytes.Length; i++) {
                response.Add(iconDataLengthBytes[i]);
            }
            for (int i = 0; i < iconData.Length; i++) {
                response.Add(iconData[i]);
            }
            
            pingResponseData = response.ToArray();
        }
    }
}
