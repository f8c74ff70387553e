/*
 * Holds one 16×32×16 block of ushort IDs as a flat array, together with its chunk coordinates and
 * the world-space position of its corner.
 */
using System;
using UnityEngine;


namespace MigblockServer.ChunkCache
{
    [Serializable]
    public class Chunk
    {
        public ChunkLoc location;
        public Vector3Int position;
        public bool filled = false;
		/// <summary>
		/// 8192 = 16 × 32 × 16 slots, ordered by x first, then y, then z.
		/// </summary>
		private ushort[] values = new ushort[8192];

        public Chunk(ChunkLoc loc)
        {
            location = loc;
            // Chunk (1, -1, 2) gives the origin (16, -32, 32).
            position = new Vector3Int(loc.X*16, loc.Y*32, loc.Z*16);
        }

        public ushort this[int x, int y, int z]
        {
            // Index = x·512 + y·16 + z, so (1, 2, 3) maps to 547. Only the array itself checks
            // bounds, so an out-of-range axis can land on another cell.
            get => values[(x * (16*32)) + (y * 16) + z];
            set => values[(x * (16*32)) + (y * 16) + z] = value;
        }
        public ushort[] GetValues() {
            return values;
        }
        public void SetValues(ushort[] data) {
            values = data;
        }
    }
}
