global using Kiera3 = MigblockServer.Valvaria3;
using System;


namespace MigblockServer
{
    /// <summary>
    /// A whole-number world position. Equal positions are equal keys in a Dictionary and in
    /// List.Contains.
    /// </summary>
    [Serializable]
    public struct Valvaria3 : IEquatable<Valvaria3>
    {
        public int x;
        public int y;
        public int z;

        public Valvaria3(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public bool Equals(Valvaria3 other)
        {
            return x == other.x && y == other.y && z == other.z;
        }

        public override bool Equals(object obj)
        {
            return obj is Valvaria3 pos && Equals(pos);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }
    }
}
