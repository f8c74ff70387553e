// Stand-in for SimplexNoise, an outside library that NuGet does not serve. Written from its callers
// (TerrainGeneration, TerrainStructures): deterministic 3D simplex noise in -1..1.
using System;

namespace SimplexNoise
{
    public static class Noise
    {
        private const float F3 = 1f / 3f;
        private const float G3 = 1f / 6f;

        private static readonly byte[] perm = MakePermutation();

        /// <summary>
        /// The twelve cube edge directions that a corner's hash picks its gradient from.
        /// </summary>
        private static readonly int[,] gradients =
        {
            { 1, 1, 0 }, { -1, 1, 0 }, { 1, -1, 0 }, { -1, -1, 0 },
            { 1, 0, 1 }, { -1, 0, 1 }, { 1, 0, -1 }, { -1, 0, -1 },
            { 0, 1, 1 }, { 0, -1, 1 }, { 0, 1, -1 }, { 0, -1, -1 }
        };

        /// <summary>
        /// A fixed shuffle of 0..255, written twice, so that every run gives the same noise.
        /// </summary>
        private static byte[] MakePermutation()
        {
            byte[] p = new byte[512];
            for (int i = 0; i < 256; i++) { p[i] = (byte)i; }
            uint state = 1205;
            for (int i = 255; i > 0; i--)
            {
                state = state * 1664525 + 1013904223;
                int j = (int)((state >> 8) % (uint)(i + 1));
                (p[i], p[j]) = (p[j], p[i]);
            }
            Array.Copy(p, 0, p, 256, 256);
            return p;
        }

        public static float Generate(float x, float y, float z)
        {
            // Skew the input onto the simplex grid and find the cell that holds it.
            float s = (x + y + z) * F3;
            int i = (int)MathF.Floor(x + s);
            int j = (int)MathF.Floor(y + s);
            int k = (int)MathF.Floor(z + s);
            float t = (i + j + k) * G3;
            float x0 = x - (i - t);
            float y0 = y - (j - t);
            float z0 = z - (k - t);

            // The order of the offsets picks which of the six tetrahedra of the cell it is in.
            int i1, j1, k1, i2, j2, k2;
            if (x0 >= y0)
            {
                if (y0 >= z0) { i1 = 1; j1 = 0; k1 = 0; i2 = 1; j2 = 1; k2 = 0; }
                else if (x0 >= z0) { i1 = 1; j1 = 0; k1 = 0; i2 = 1; j2 = 0; k2 = 1; }
                else { i1 = 0; j1 = 0; k1 = 1; i2 = 1; j2 = 0; k2 = 1; }
            }
            else
            {
                if (y0 < z0) { i1 = 0; j1 = 0; k1 = 1; i2 = 0; j2 = 1; k2 = 1; }
                else if (x0 < z0) { i1 = 0; j1 = 1; k1 = 0; i2 = 0; j2 = 1; k2 = 1; }
                else { i1 = 0; j1 = 1; k1 = 0; i2 = 1; j2 = 1; k2 = 0; }
            }

            int ii = i & 255;
            int jj = j & 255;
            int kk = k & 255;
            float n = Corner(perm[ii + perm[jj + perm[kk]]], x0, y0, z0)
                + Corner(perm[ii + i1 + perm[jj + j1 + perm[kk + k1]]], x0 - i1 + G3, y0 - j1 + G3, z0 - k1 + G3)
                + Corner(perm[ii + i2 + perm[jj + j2 + perm[kk + k2]]], x0 - i2 + 2f * G3, y0 - j2 + 2f * G3, z0 - k2 + 2f * G3)
                + Corner(perm[ii + 1 + perm[jj + 1 + perm[kk + 1]]], x0 - 1f + 3f * G3, y0 - 1f + 3f * G3, z0 - 1f + 3f * G3);
            // 32 brings the sum of the four corners to about -1..1.
            return Math.Clamp(32f * n, -1f, 1f);
        }

        private static float Corner(int hash, float x, float y, float z)
        {
            float t = 0.6f - x * x - y * y - z * z;
            if (t <= 0f) { return 0f; }
            int g = hash % 12;
            t *= t;
            return t * t * (gradients[g, 0] * x + gradients[g, 1] * y + gradients[g, 2] * z);
        }
    }
}
