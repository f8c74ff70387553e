/*
 * Encodes ushort arrays as flat (value, run length) pairs and expands them back, and Uncompress
 * takes the pair array that Compress returns.
 */
using System.Collections.Generic;

namespace CompressionUtility
{
	public static class RLECompression
	{
		public static ushort[] Compress(ushort[] data)
		{
			List<ushort> output = new List<ushort>();
			
			// Reads data[0] before looping, so an empty array throws; for example, [5,5,7] becomes
			// [5,2,7,1].
			ushort val = data[0];
			ushort runLength = 1;
			
			for(int i=1;i<data.Length;i++)
			{
				if(data[i]==val)
				{
					runLength++;
				}
				else
				{
					output.Add(val);
					output.Add(runLength);
					val = data[i];
					runLength = 1;
				}
			}
			
			output.Add(val);
			output.Add(runLength);
			ushort[] uOutput = output.ToArray();
			
			return uOutput;
		}
		
		public static ushort[] Uncompress(ushort[] data)
		{
			List<ushort> output = new List<ushort>();
			
			// Steps two at a time, expecting an even-length array of value and count pairs.
			for(int i=0;i<data.Length;i+=2)
			{
				ushort val = data[i];
				ushort runLength = data[i+1];
				for(int j=0;j<runLength;j++)
				{
					output.Add(val);
				}
			}
			
			ushort[] uOutput = output.ToArray();
			
			return uOutput;
		}
	}
}
