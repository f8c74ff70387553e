using System.IO;
using System.Runtime.Serialization;

namespace UltimateSerializer
{
	/// <summary>
	/// Turns the saved lists and dictionaries under the world's data folder into bytes and back.
	/// </summary>
	public static class USerialization
	{
		public static byte[] Serialize(object data)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new DataContractSerializer(data.GetType()).WriteObject(stream,data);
				return stream.ToArray();
			}
		}

		public static T Deserialize<T>(byte[] data)
		{
			using (MemoryStream stream = new MemoryStream(data))
			{
				return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
			}
		}
	}
}
