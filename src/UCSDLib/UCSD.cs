using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UCSDLib
{
	/// <summary>
	/// The settings format: one KEY=VALUE a line. Lines starting with '#' are comments.
	/// </summary>
	public static class UCSD
	{
		public static Dictionary<string,string> ReadUCSD_Dictionary(string path)
		{
			Dictionary<string,string> values = new Dictionary<string,string>();
			foreach(string line in File.ReadAllLines(path))
			{
				int split = line.IndexOf('=');
				if(line.StartsWith("#") || split < 0)
				{
					continue;
				}
				values[line.Substring(0,split)] = line.Substring(split+1);
			}
			return values;
		}

		/// <summary>
		/// Keeps the comment lines already in the file, such as its header, and writes the values
		/// after them.
		/// </summary>
		public static void WriteUCSD(string path,Dictionary<string,string> values)
		{
			List<string> lines = File.Exists(path) ? File.ReadAllLines(path).Where(line => line.StartsWith("#")).ToList() : new List<string>();
			lines.AddRange(values.Select(entry => entry.Key+"="+entry.Value));
			WriteUCSD(path,lines);
		}

		public static void WriteUCSD(string path,List<string> lines)
		{
			File.WriteAllLines(path,lines);
		}
	}
}
