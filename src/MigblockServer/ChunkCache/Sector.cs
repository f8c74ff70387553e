/*
 * Groups 4×4×4 chunks, 64×128×64 blocks, and converts them to and from a flat binary form.
 * Serialize writes the slot count and then, for each slot, a presence flag. A present chunk adds
 * its location, its filled flag, a value count (-1 for a null array) and the values. Deserialize
 * reads the same fields in the same order and replaces the whole chunk array only at the end.
 */
using System;
using System.IO;
using UnityEngine;


namespace MigblockServer.ChunkCache
{
    [Serializable]
    public class Sector
    {
        public SectorLoc location;
        public Vector3Int position;
        /// <summary>
        /// A null slot means no chunk is held at that position.
        /// </summary>
        private Chunk[] chunks = new Chunk[64];

        public Sector(SectorLoc loc)
        {
            location = loc;
            // Sector (1, 0, -1) gives the origin (64, 0, -64).
            position = new Vector3Int(loc.X*64, loc.Y*128, loc.Z*64);
        }

        public Chunk this[int x, int y, int z]
        {
            // Index = x·16 + y·4 + z with each axis 0–3, so (1, 2, 3) maps to 27.
            get => chunks[(x * (4*4)) + (y * 4) + z];
            set => chunks[(x * (4*4)) + (y * 4) + z] = value;
        }

        public Chunk[] GetChunks() {
            return chunks;
        }

        public void SetChunks(Chunk[] data) {
            chunks = data;
        }


        public byte[] Serialize()
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                writer.Write(chunks.Length);
                foreach (Chunk chunk in chunks)
                {
                    // The flag is written for empty slots too, so the reader keeps slot positions
                    // aligned.
                    writer.Write(chunk != null);
                    if (chunk == null)
                    {
                        continue;
                    }
                    writer.Write(chunk.location.X);
                    writer.Write(chunk.location.Y);
                    writer.Write(chunk.location.Z);
                    writer.Write(chunk.filled);
                    ushort[] values = chunk.GetValues();
                    // A count of -1 marks a null array, which keeps it apart from an empty one
                    // (0).
                    writer.Write(values == null ? -1 : values.Length);
                    if (values != null)
                    {
                        foreach (ushort value in values)
                        {
                            writer.Write(value);
                        }
                    }
                }
                writer.Flush();
                return ms.ToArray();
            }
        }
        public void Deserialize(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            using (BinaryReader reader = new BinaryReader(ms))
            {
                // The slot count comes from the data, not from the constant 64. Slots whose flag
                // is false stay null.
                Chunk[] newChunks = new Chunk[reader.ReadInt32()];
                for (int i = 0; i < newChunks.Length; i++)
                {
                    if (!reader.ReadBoolean())
                    {
                        continue;
                    }
                    // C# evaluates the arguments left to right, so X, Y and Z are read in the
                    // order they were written. The constructor's default array is then replaced by
                    // SetValues.
                    Chunk chunk = new Chunk(new ChunkLoc(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32()));
                    chunk.filled = reader.ReadBoolean();
                    int count = reader.ReadInt32();
                    ushort[] values = null;
                    if (count >= 0)
                    {
                        values = new ushort[count];
                        for (int j = 0; j < count; j++)
                        {
                            values[j] = reader.ReadUInt16();
                        }
                    }
                    chunk.SetValues(values);
                    newChunks[i] = chunk;
                }
                // The array is swapped in only after every read succeeds. A truncated stream
                // throws before this point and leaves the existing chunks untouched.
                chunks = newChunks;
            }
        }
    }
}
