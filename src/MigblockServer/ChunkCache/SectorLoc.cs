/*
 * An immutable sector coordinate that mirrors ChunkLoc. It converts from block coordinates or from
 * chunk coordinates, and it has the same equality and hash rules, so it can serve as a dictionary
 * key.
 */
using System;


namespace MigblockServer.ChunkCache
{
    [Serializable]
    public struct SectorLoc : IEquatable<SectorLoc>
    {
        public readonly int X;
        public readonly int Y;
        public readonly int Z;

        public SectorLoc(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static SectorLoc FromWorldPos(int x, int y, int z)
        {
            // 64 = 4 chunks of 16 and 128 = 4 chunks of 32, so this matches
            // FromChunkPos(ChunkLoc.FromWorldPos(...)). Block (-1, 200, 70) gives sector (-1, 1,
            // 1) either way.
            return new SectorLoc(x >> 6, y >> 7, z >> 6);
        }

        public static SectorLoc FromChunkPos(ChunkLoc loc)
        {
            // Chunk x 5 maps to sector 1, and chunk x -1 maps to sector -1, because the shift
            // floors.
            return new SectorLoc(loc.X >> 2, loc.Y >> 2, loc.Z >> 2);
        }

        public bool Equals(SectorLoc other)
        {
            return X == other.X && Y == other.Y && Z == other.Z;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            return obj is SectorLoc loc && Equals(loc);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = X;
                result = (result * 397) ^ Y;
                result = (result * 397) ^ Z;
                return result;
            }
        }

        public static bool operator ==(SectorLoc left, SectorLoc right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(SectorLoc left, SectorLoc right)
        {
            return !left.Equals(right);
        }
    }
}
