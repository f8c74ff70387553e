/*
 * Compresses and decompresses whole byte arrays in memory with the GZip format, and Decompress
 * reverses Compress.
 */
using System.IO; 
using System.IO.Compression;

namespace CompressionUtility
{
	public static class GZipCompression
	{
		public static byte[] Compress(byte[] input)
		{
			using (MemoryStream speicher = new MemoryStream())
			{
			   // leaveOpen is true, so disposing the GZip stream flushes its trailer but leaves
			   // the memory stream readable for ToArray below.
			   using (GZipStream komprim = new GZipStream(speicher,CompressionMode.Compress, true))
			   {
				  komprim.Write(input, 0, input.Length);
			   }
			   return speicher.ToArray();
			}
		}
		
		public static byte[] Decompress(byte[] input)
		{
			using (GZipStream komprim = new GZipStream(new MemoryStream(input),CompressionMode.Decompress))
			{
				const int groesse = 4096;
				byte[] daten = new byte[groesse];
				using (MemoryStream speicher = new MemoryStream())
				 {
					int anzahl = 0;
					// Reads chunks of up to 4096 bytes until Read returns 0 at the end of the
					// stream.
					do
					{
					  anzahl = komprim.Read(daten, 0, groesse);
					  if (anzahl > 0)
					  {
						speicher.Write(daten, 0, anzahl);
					  }
					}
					while (anzahl > 0);
					return speicher.ToArray();
				  }
			}
		}
	}
}
