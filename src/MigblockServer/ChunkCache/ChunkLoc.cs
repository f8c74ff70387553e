/*
 * An immutable chunk coordinate that serves as a value key. FromWorldPos maps block coordinates to
 * it, and Equals, the == operators and GetHashCode all compare the three axes, so equal locations
 * hash alike in dictionaries and sets.
 */
using System;


namespace MigblockServer.ChunkCache
{
    [Serializable]
    public struct ChunkLoc : IEquatable<ChunkLoc>
    {
        public readonly int X;
        public readonly int Y;
        public readonly int Z;

        public ChunkLoc(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static ChunkLoc FromWorldPos(int x, int y, int z)
        {
            // The arithmetic right shift floors toward negative infinity, so block x = -1 falls in
            // chunk -1, not 0. Dividing x and z by 16 and y by 32 matches Chunk's size.
            return new ChunkLoc(x >> 4, y >> 5, z >> 4);
        }

        public bool Equals(ChunkLoc other)
        {
            return X == other.X && Y == other.Y && Z == other.Z;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            return obj is ChunkLoc loc && Equals(loc);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Folds the axes together by multiplying by 397 and XOR-ing. The unchecked block
                // lets overflow wrap instead of throwing.
                int result = X;
                result = (result * 397) ^ Y;
                result = (result * 397) ^ Z;
                return result;
            }
        }

        public static bool operator ==(ChunkLoc left, ChunkLoc right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(ChunkLoc left, ChunkLoc right)
        {
            return !left.Equals(right);
        }
    }
}
