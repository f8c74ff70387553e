/*
 * Fills one chunk of 16 by 32 by 16 cells with blocks chosen from noise, seeded by
 * GlobalRuntimeValues.generationSeed and sized by GlobalRuntimeValues.BiomeScale. Chunks below y 0
 * are filled cell by cell from one of three stone-and-ore layers picked by depth. Chunks at y 0 or
 * above get one terrain height per column. FillChunk samples GetMasterHeight only at the corners
 * of four 8 by 8 quadrants and smooths between them. FillBlockStack then builds the column from
 * stone, cover, surface, water and structure calls for the biome GetBiome returns. Height, block
 * choice and getBiomeName all shift x by +seed and z by -seed before GetBiome, so they agree on
 * the biome.
 */
using UnityEngine;
using SimplexNoise;

namespace MigblockServer
{
    /// <summary>
    /// Every member is static. The only state is the quadrant fields below, which FillChunk sets
    /// before each use.
    /// </summary>
    public static class TerrainGeneration
    {
        /// <summary>
        /// Bounds of the quadrant FillChunk is filling, in world coordinates. The max bounds are
        /// exclusive for the column loops but are still sampled as corners. All four are rewritten
        /// for every quadrant before they are read.
        /// </summary>
        static int xMin = 0;
        static int xMax = 0;
        static int zMin = 0;
        static int zMax = 0;
        /// <summary>
        /// Terrain heights at the four corners of the current quadrant. Left means xMin, right
        /// xMax, bottom zMin and top zMax. SmoothInterpolateBilinearly blends them for each column
        /// inside the quadrant.
        /// </summary>
        static int bottomLeft;
        static int topLeft;
        static int bottomRight;
        static int topRight;

        /// <summary>
        /// Entry point for one chunk. It writes through the chunk indexer only and returns nothing.
        /// Underground chunks are filled cell by cell with stone and ore. Surface chunks are filled
        /// column by column from an interpolated height, so GetMasterHeight runs 16 times per chunk
        /// instead of 256.
        /// </summary>
        public static void FillChunk(ChunkCache.Chunk chunk)
        {
            // The sign of the chunk's base y picks the path. Any chunk whose base is 0 or higher
            // goes to height-based terrain, however high it sits.
            if (chunk.position.y < 0)
            {
                // Depth bands checked from the top down, first match wins: -1 to -128 uses
                // BeckStone, -129 to -310 TarStone, and everything lower WarpStone. The last two
                // branches call the same filler, so any depth below -310 ends in WarpStone. For
                // example, a chunk at y -160 fails the first test and passes the second, so it
                // gets TarStone.
                if (chunk.position.y >= -128) FillLayer_BeckStone(chunk);
                else if (chunk.position.y >= -310) FillLayer_TarStone(chunk);
                else if (chunk.position.y >= -512) FillLayer_WarpStone(chunk);
                else FillLayer_WarpStone(chunk);
                // Underground chunks skip the height pass entirely, so no surface, water or
                // structures are placed below y 0.
                return;
            }

            // Splits the 16 by 16 chunk footprint into four 8 by 8 quadrants, with X and Z each
            // taking 1 and 2. Each quadrant gets its own four corner heights.
            for (int X = 1; X <= 2; X++)
            {
                for (int Z = 1; Z <= 2; Z++)
                {
                    // For a chunk at x 32, z 48 with X 2 and Z 1, this gives xMin 40, xMax 48,
                    // zMin 48 and zMax 56. The max edge is the next quadrant's min edge, or the
                    // next chunk's first edge, so neighbouring quadrants share corner heights and
                    // the terrain has no steps at their seams.
                    xMin = chunk.position.x + ((X - 1) * 8);
                    xMax = chunk.position.x + (X * 8);
                    zMin = chunk.position.z + ((Z - 1) * 8);
                    zMax = chunk.position.z + (Z * 8);

                    // Corners are passed as world coordinates. GetMasterHeight applies the seed
                    // shift itself, so callers must not shift them again.
                    bottomLeft = GetMasterHeight(xMin, zMin);
                    topLeft = GetMasterHeight(xMin, zMax);
                    bottomRight = GetMasterHeight(xMax, zMin);
                    topRight = GetMasterHeight(xMax, zMax);

                    // Covers the quadrant's 8 by 8 columns with xMax and zMax excluded. The corner
                    // at xMax or zMax feeds the blend only and belongs to the next quadrant's
                    // columns.
                    for (int x = xMin; x < xMax; x++)
                    {
                        for (int z = zMin; z < zMax; z++)
                        {
                            // Blends the four corner heights with smoothstep weighting and rounds
                            // to a whole block height. A column at a corner gets exactly that
                            // corner's height.
                            int y = Mathf.RoundToInt(SmoothInterpolateBilinearly(bottomLeft, topLeft, bottomRight, topRight, xMin, xMax, zMin, zMax, x, z));
                            // x & 15 and z & 15 turn world coordinates into 0 to 15 column
                            // indices. This equals x minus chunk.position.x only when the chunk's
                            // x and z positions are multiples of 16. For example, world x 40 in a
                            // chunk at 32 gives 40 & 15 = 8. Negative coordinates also wrap into 0
                            // to 15 through two's complement, so -5 gives 11.
                            FillBlockStack(chunk, x & 15, z & 15, y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks the block for one cell below the surface in most surface biomes. It tests four 3D
        /// noise samples with permuted axes, all at frequency 0.069, and the first one over its
        /// threshold decides the result. The last two split by world height. For example, at y 30
        /// with only the third sample above 0.95, the result is 21; at y 40 it would be 210. If no
        /// sample passes, it returns block 1.
        /// </summary>
        static ushort GenerateStoneLayer(int x, int y, int z)
        {
            // Swapping the axis order gives each ore its own independent pattern from the same
            // noise function without a second seed.
            if (Noise.Generate(y * 0.069f, x * 0.069f, z * 0.069f) > 0.92f) return 210; //ore copper
            if (Noise.Generate(y * 0.069f, z * 0.069f, x * 0.069f) > 0.92f) return 23; //ore coal
            // These last two tests run only when the first two fail, and their stricter 0.95
            // threshold makes their ores sparser.
            if (Noise.Generate(x * 0.069f, y * 0.069f, z * 0.069f) > 0.95f)
            {
                if (y >= 37) return 210; //ore copper
                else return 21; //ore tinbit
            }
            if (Noise.Generate(z * 0.069f, x * 0.069f, y * 0.069f) > 0.95f)
            {
                if (y >= 24) return 23; //ore coal
                else return 20; //ore gold
            }

            // Plain fill when no ore sample passes.
            return 1;
        }

        /// <summary>
        /// Same scheme as GenerateStoneLayer for chunks from y -1 to -128. It returns 695 to 698
        /// for ore hits and 50 otherwise. The depth splits at -82 and -100 choose the deeper
        /// variant of each ore.
        /// </summary>
        static ushort GenerateLayer_BeckStone(int x, int y, int z)
        {
            // This first test uses threshold 0.93, slightly stricter than the 0.92 used by the
            // first test of the other layers.
            if (Noise.Generate(y * 0.069f, x * 0.069f, z * 0.069f) > 0.93f) return 695;
            if (Noise.Generate(y * 0.069f, z * 0.069f, x * 0.069f) > 0.92f) return 696;
            if (Noise.Generate(x * 0.069f, y * 0.069f, z * 0.069f) > 0.95f)
            {
                if (y >= -82) return 695;
                else return 697;
            }
            if (Noise.Generate(z * 0.069f, x * 0.069f, y * 0.069f) > 0.95f)
            {
                if (y >= -100) return 696;
                else return 698;
            }

            // Default fill for the BeckStone band.
            return 50;
        }

        /// <summary>
        /// Ore and fill picker for chunks from -129 to -310, with the same four-sample scheme.
        /// Below -200 the third test yields 810 instead of 808, and below -256 the fourth yields
        /// 809 instead of 807. The fill is 779.
        /// </summary>
        static ushort GenerateLayer_TarStone(int x, int y, int z)
        {
            if (Noise.Generate(y * 0.069f, x * 0.069f, z * 0.069f) > 0.92f) return 808; //ore reden/ yellow
            if (Noise.Generate(y * 0.069f, z * 0.069f, x * 0.069f) > 0.92f) return 807; //ore gronxx
            if (Noise.Generate(x * 0.069f, y * 0.069f, z * 0.069f) > 0.95f)
            {
                if (y >= -200) return 808; //ore orange
                else return 810; //ore blue
            }
            if (Noise.Generate(z * 0.069f, x * 0.069f, y * 0.069f) > 0.95f)
            {
                if (y >= -256) return 807; //ore gronxx
                else return 809; //ore pearlescenze
            }

            // Default fill for the TarStone band.
            return 779;
        }

        /// <summary>
        /// Ore and fill picker for every chunk below -310, including those under -512. Its depth
        /// splits fall at -420 and -442, which lie inside the -311 to -512 range. Deeper cells
        /// therefore always take the second ore of each split. The fill is 862.
        /// </summary>
        static ushort GenerateLayer_WarpStone(int x, int y, int z)
        {
            if (Noise.Generate(y * 0.069f, x * 0.069f, z * 0.069f) > 0.92f) return 896; //ore blueoots
            if (Noise.Generate(y * 0.069f, z * 0.069f, x * 0.069f) > 0.92f) return 897; //ore magnetto
            if (Noise.Generate(x * 0.069f, y * 0.069f, z * 0.069f) > 0.95f)
            {
                if (y >= -420) return 897; //ore magnetto
                else return 898; //ore shrinnetite
            }
            if (Noise.Generate(z * 0.069f, x * 0.069f, y * 0.069f) > 0.95f)
            {
                if (y >= -442) return 896; //ore blueoots
                else return 899; //ore cherry
            }

            // Default fill for the WarpStone band.
            return 862;
        }

        /// <summary>
        /// Writes every cell of the chunk, 16 by 32 by 16 in local coordinates, through the
        /// indexer. Each cell's generator is given world coordinates, so ore noise stays continuous
        /// across chunk borders.
        /// </summary>
        static void FillLayer_BeckStone(ChunkCache.Chunk chunk)
        {
            for (int x = 0; x < 16; x++)
            {
                for (int y = 0; y < 32; y++)
                {
                    for (int z = 0; z < 16; z++)
                    {
                        chunk[x, y, z] = GenerateLayer_BeckStone(chunk.position.x + x, chunk.position.y + y, chunk.position.z + z);
                    }
                }
            }
        }

        /// <summary>
        /// Same full-chunk pass as FillLayer_BeckStone, with the TarStone generator.
        /// </summary>
        static void FillLayer_TarStone(ChunkCache.Chunk chunk)
        {
            for (int x = 0; x < 16; x++)
            {
                for (int y = 0; y < 32; y++)
                {
                    for (int z = 0; z < 16; z++)
                    {
                        chunk[x, y, z] = GenerateLayer_TarStone(chunk.position.x + x, chunk.position.y + y, chunk.position.z + z);
                    }
                }
            }
        }

        /// <summary>
        /// Same full-chunk pass, with the WarpStone generator. FillChunk uses it both for the -311
        /// to -512 band and for anything deeper.
        /// </summary>
        static void FillLayer_WarpStone(ChunkCache.Chunk chunk)
        {
            for (int x = 0; x < 16; x++)
            {
                for (int y = 0; y < 32; y++)
                {
                    for (int z = 0; z < 16; z++)
                    {
                        chunk[x, y, z] = GenerateLayer_WarpStone(chunk.position.x + x, chunk.position.y + y, chunk.position.z + z);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the terrain height for one world column, and its value decides where
        /// FillBlockStack places the surface. It first takes a broad offset yVar, then adds a
        /// biome-specific shape. Most biomes land roughly between 60 and 160. Desert and
        /// DesertMountains return without yVar. Any biome value that has no case here gives 0.
        /// </summary>
        static int GetMasterHeight(int x, int z)
        {
            // The seed shift is applied before GetBiome is called with the shifted x and z, as
            // FillBlockStack and getBiomeName shift them too.
            x = x + GlobalRuntimeValues.generationSeed;
            z = z - GlobalRuntimeValues.generationSeed;

            // Very low frequency offset shared by most biomes, so whole regions rise or sink
            // together. The noise sample is scaled by 16 and then has 16 subtracted. For example,
            // a sample of 0.5 gives 8 - 16 = -8.
            int yVar = Mathf.RoundToInt(Noise.Generate((float)x * 0.0016f, 0f, (float)z * 0.0016f) * 16f - 16f);
            // Must use the same shifted x and z as the noise above. FillBlockStack then has to
            // reach the same biome for this column.
            BiomeType biome = GetBiome(x, z);

            switch (biome)
            {
                // Three octaves with amplitudes 1, 0.5 and 0.25 at rising frequencies. Negative
                // sums are folded to their absolute value, and Pow with exponent 1 leaves the
                // value unchanged. A folded sum of 0.4 gives 0.4*12+69 = 73.8, which rounds to 74.
                // With yVar -8 the height becomes 66.
                case BiomeType.Plains1:
                    {
                        float heightVar = 1f * Noise.Generate((float)x * 0.00182f, 0f, (float)z * 0.00182f) + 0.5f * Noise.Generate((float)x * 0.0096f, 0f, (float)z * 0.0096f) + 0.25f * Noise.Generate((float)x * 0.037f, 0f, (float)z * 0.037f);
                        if (heightVar < 0f) { heightVar = Mathf.Abs(heightVar); } 
                        return yVar + Mathf.RoundToInt(Mathf.Pow(heightVar, 1f) * 12f + 69f);
                    }

                // Same height formula as Plains1. The two biomes differ only in how FillBlockStack
                // fills the column.
                case BiomeType.Plains2:
                    {
                        float heightVar = 1f * Noise.Generate((float)x * 0.00182f, 0f, (float)z * 0.00182f) + 0.5f * Noise.Generate((float)x * 0.0096f, 0f, (float)z * 0.0096f) + 0.25f * Noise.Generate((float)x * 0.037f, 0f, (float)z * 0.037f);
                        if (heightVar < 0f) { heightVar = Mathf.Abs(heightVar); } 
                        return yVar + Mathf.RoundToInt(Mathf.Pow(heightVar, 1f) * 12f + 69f);
                    }

                // The same folded three-octave sum feeds a steeper curve: a power term, plus small
                // exponential and tangent terms, scaled by 16 on top of 99. CeilToInt rounds up.
                case BiomeType.Highlands:
                    {
                        float heightVar = 1f * Noise.Generate((float)x * 0.00182f, 0f, (float)z * 0.00182f) + 0.5f * Noise.Generate((float)x * 0.0096f, 0f, (float)z * 0.0096f) + 0.25f * Noise.Generate((float)x * 0.037f, 0f, (float)z * 0.037f);
                        if (heightVar < 0f) { heightVar = Mathf.Abs(heightVar); }
                        // Worked example for h = 0.5: 0.5^4.26 is about 0.052, 0.23*e^0.5 is about
                        // 0.379, and 0.23*tan(0.5) is about 0.126. The sum is about 0.557. Times
                        // 16 plus 99 gives about 107.9, which rounds up to 108, before yVar is
                        // added.
                        return yVar + Mathf.CeilToInt((Mathf.Pow(heightVar, 4.26f) + 0.23f * Mathf.Exp(heightVar) + 0.23f * Mathf.Tan(heightVar)) * 16f + 99f);
                    }

                case BiomeType.StoneMountains:
                    // The rounded test n*32+128 > 96 passes whenever n is above about -0.98. The
                    // inner branch then bases the height on the folded noise value.
                    if (Mathf.RoundToInt(Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 32f + 128f) > 96) //Heigher StoneMountains
                    {
                        // This resamples the same noise as the test above, so heightVar2 is that
                        // value folded to be non-negative.
                        float heightVar2 = Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f);
                        if (heightVar2 < 0f) { heightVar2 = Mathf.Abs(heightVar2); }
                        if (heightVar2 > 140f) //Heigher StoneMountains
                        {
                            float heightVar3 = Noise.Generate((float)x * 0.69f, 0f, (float)z * 0.69f);
                            if (heightVar3 < 0f) { heightVar3 = Mathf.Abs(heightVar2); }
                            return yVar + Mathf.RoundToInt(heightVar3 * 32f + 128f);
                        }

                        // For n = -0.5 the folded value 0.5 gives 0.5*64+128 = 160 before yVar.
                        return yVar + Mathf.RoundToInt(heightVar2 * 64f + 128f);
                    }
                    // Reached only when the rounded value is 96 or lower. It uses the unfolded,
                    // smaller 32 amplitude around 128.
                    return yVar + Mathf.RoundToInt(Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 32f + 128f);

                case BiomeType.Mountains:
                    // This test passes when n*32+100 rounds above 96, that is for n above about
                    // -0.11. Lower noise falls to the gentler formula at the end of the case.
                    if (Mathf.RoundToInt(Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 32f + 100f) > 96) //Heigher Mountains
                    {
                        float heightVar2 = Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f);
                        if (heightVar2 < 0f) { heightVar2 = Mathf.Abs(heightVar2); }
                        if (heightVar2 > 140f) //Heigher
                        {
                            float heightVar3 = Noise.Generate((float)x * 0.69f, 0f, (float)z * 0.69f);
                            if (heightVar3 < 0f) { heightVar3 = Mathf.Abs(heightVar2); }
                            return yVar + Mathf.RoundToInt(heightVar3 * 96f + 100f);
                        }

                        // For n = 0.25 this gives 0.25*64+100 = 116 before yVar.
                        return yVar + Mathf.RoundToInt(heightVar2 * 64f + 100f);
                    }
                    // For n = -0.5 this gives -16+100 = 84. With the threshold above, this branch
                    // only produces heights up to 96.
                    return yVar + Mathf.RoundToInt(Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 32f + 100f);

                // Same gate and inner formulas as Mountains. The larger 128 amplitude in the high
                // branch and the 69 amplitude in the fallback make the height more uneven.
                case BiomeType.CrazyMountains:
                    if (Mathf.RoundToInt(Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 32f + 100f) > 96) //Heigher Mountains
                    {
                        float heightVar2 = Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f);
                        if (heightVar2 < 0f) { heightVar2 = Mathf.Abs(heightVar2); }
                        if (heightVar2 > 140f) //Heigher
                        {
                            float heightVar3 = Noise.Generate((float)x * 0.69f, 0f, (float)z * 0.69f);
                            if (heightVar3 < 0f) { heightVar3 = Mathf.Abs(heightVar2); }
                            return yVar + Mathf.RoundToInt(heightVar3 * 128f + 100f);
                        }

                        return yVar + Mathf.RoundToInt(heightVar2 * 64f + 100f);
                    }
                    // Larger amplitude than in Mountains: n = -0.4 gives -27.6+100 = 72.4, which
                    // rounds to 72 before yVar.
                    return yVar + Mathf.RoundToInt(Noise.Generate((float)x * 0.0069f, 0, (float)z * 0.0069f) * 69f + 100f);

                case BiomeType.EnchantedForest:
                    // The sign of one mid-frequency sample picks between two shapes.
                    if (Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) > 0f) //SeaFloor or Lower
                    {
                        // Squaring the sample keeps the lift small near zero. For example, 0.5
                        // gives 0.25*16+82 = 86 before yVar.
                        return yVar + Mathf.RoundToInt(Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 16f + 82f);
                    }
                    else //Heigher
                    {
                        // Samples a ten times lower frequency, giving broad slow swells of ±21
                        // around 82.
                        return yVar + Mathf.RoundToInt(Noise.Generate((float)x * 0.00069f, 0f, (float)z * 0.00069f) * 21f + 82f);
                    }

                // This case and DesertMountains return without yVar, so their height does not
                // follow the broad offset the other biomes share.
                case BiomeType.Desert:
                    // Two sign tests choose among four variants. They differ in the
                    // tangent-plus-sine amplitude (3 or 4), in the low-frequency amplitude (5 or
                    // 12), and in the base (69 or 75).
                    if (Noise.Generate((float)x * 0.00182f, 0f, (float)z * 0.00182f) > 0f)
                    {
                        if (Noise.Generate((float)x * 0.0182f, 0f, (float)z * 0.0182f) > 0f)
                        {
                            // The tangent and sine terms add small dunes, and the final noise term
                            // adds a gentle slope. Inside the tangent, x and z are scaled by
                            // different factors. If every sample is 0 this yields ceil(0+69) = 69.
                            // A final sample of 0.4 instead gives ceil(0.4*5+69) = 71.
                            return Mathf.CeilToInt((Mathf.Tan(Noise.Generate((float)x * 0.095f, 0f, (float)z * 0.0095f)) + Mathf.Sin(Noise.Generate((float)z * 0.0095f, 0f, (float)x * 0.095f))) * 3f + (Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 5f + 69f));
                        }
                        else
                        {
                            return Mathf.CeilToInt((Mathf.Tan(Noise.Generate((float)x * 0.0082f, 0f, (float)z * 0.082f)) + Mathf.Sin(Noise.Generate((float)z * 0.082f, 0f, (float)x * 0.0082f))) * 4f + (Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 5f + 69f));
                        }
                    }
                    else
                    {
                        if (Noise.Generate((float)x * 0.0182f, 0f, (float)z * 0.0182f) > 0f)
                        {
                            // Same dune term, with a 12-block slope on a base of 75. For example,
                            // a slope sample of 0.5 gives about 81 before the dune term.
                            return Mathf.CeilToInt((Mathf.Tan(Noise.Generate((float)x * 0.095f, 0f, (float)z * 0.0095f)) + Mathf.Sin(Noise.Generate((float)z * 0.0095f, 0f, (float)x * 0.095f))) * 3f + (Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 12f + 75f));
                        }
                        else
                        {
                            return Mathf.CeilToInt((Mathf.Tan(Noise.Generate((float)x * 0.0082f, 0f, (float)z * 0.082f)) + Mathf.Sin(Noise.Generate((float)z * 0.082f, 0f, (float)x * 0.0082f))) * 4f + (Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 12f + 69f));
                        }
                    }

                // Same dune construction as Desert with a much larger slope term, 32 on a base of
                // 111 or 46 on a base of 105. No yVar is added.
                case BiomeType.DesertMountains:
                    if (Noise.Generate((float)x * 0.0182f, 0f, (float)z * 0.0182f) > 0f)
                    {
                        return Mathf.CeilToInt((Mathf.Tan(Noise.Generate((float)x * 0.095f, 0f, (float)z * 0.0095f)) + Mathf.Sin(Noise.Generate((float)z * 0.0095f, 0f, (float)x * 0.095f))) * 3f + (Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 32f + 111f));
                    }
                    else
                    {
                        return Mathf.CeilToInt((Mathf.Tan(Noise.Generate((float)x * 0.0082f, 0f, (float)z * 0.082f)) + Mathf.Sin(Noise.Generate((float)z * 0.082f, 0f, (float)x * 0.0082f))) * 4f + (Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 46f + 105f));
                    }

                // Averages two heights: a desert-mountain style one, heightVar, with bases 137 or
                // 100, and a Mountains style one, heightVar2. The average is then added to yVar.
                // For example, 137 and 101 average to 119.
                case BiomeType.InsaneMountains:
                    {
                        // Same two dune variants as DesertMountains, each on its own base.
                        int heightVar = 0;
                        if (Noise.Generate((float)x * 0.0182f, 0f, (float)z * 0.0182f) > 0f)
                        {
                            heightVar = Mathf.CeilToInt((Mathf.Tan(Noise.Generate((float)x * 0.095f, 0f, (float)z * 0.0095f)) + Mathf.Sin(Noise.Generate((float)z * 0.0095f, 0f, (float)x * 0.095f))) * 3f + (Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 32f + 137f));
                        }
                        else
                        {
                            heightVar = Mathf.CeilToInt((Mathf.Tan(Noise.Generate((float)x * 0.0082f, 0f, (float)z * 0.082f)) + Mathf.Sin(Noise.Generate((float)z * 0.082f, 0f, (float)x * 0.0082f))) * 4f + (Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 46f + 100f));
                        }

                        // Mirrors the Mountains gate and formulas, but stores the result for
                        // averaging instead of returning it.
                        int heightVar2 = 0;
                        if (Mathf.RoundToInt(Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 32f + 100f) > 96) //Heigher Mountains
                        {
                            float heightVar3 = Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f);
                            if (heightVar3 < 0f) { heightVar3 = Mathf.Abs(heightVar3); }
                            if (heightVar3 > 140f) //Heigher
                            {
                                float heightVar4 = Noise.Generate((float)x * 0.69f, 0f, (float)z * 0.69f);
                                if (heightVar4 < 0f) { heightVar4 = Mathf.Abs(heightVar3); }
                                heightVar2 = Mathf.RoundToInt(heightVar4 * 96f + 100f);
                            }
                            else
                            {
                                heightVar2 = Mathf.RoundToInt(heightVar3 * 64f + 100f);
                            }
                        }
                        else
                        {
                            heightVar2 = Mathf.RoundToInt(Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 32f + 100f);
                        }

                        // Pow with exponent 1 returns its base, so both sides of this test give
                        // the same rounded average.
                        if (Mathf.PerlinNoise((float)z * 0.00137f, (float)x * 0.00237f) > 0.5f)
                        {
                            return yVar + Mathf.RoundToInt(Mathf.Pow((float)heightVar * 0.5f + (float)heightVar2 * 0.5f, 1f));
                        }
                        else
                        {
                            return yVar + Mathf.RoundToInt((float)heightVar * 0.5f + (float)heightVar2 * 0.5f);
                        }
                    }
                    
                // The product of two samples with mixed x and z scaling stays near zero most of
                // the time. This keeps the bed flat around 69. For example, 0.5*0.5*4+69 = 70
                // before yVar.
                case BiomeType.Ocean:
                    return yVar + Mathf.RoundToInt(Noise.Generate((float)x * 0.069f, 0f, (float)z * 0.0069f) * Noise.Generate((float)z * 0.0069f, 0f, (float)x * 0.069f) * 4f + 69f);

                // Same construction as Ocean with a 6 amplitude instead of 4.
                case BiomeType.Beach:
                    return yVar + Mathf.RoundToInt(Noise.Generate((float)x * 0.069f, 0f, (float)z * 0.0069f) * Noise.Generate((float)z * 0.0069f, 0f, (float)x * 0.069f) * 6f + 69f);

                // A Mathf.PerlinNoise sample, which is mostly between 0 and 1, picks one of two
                // ways of combining the same pair of terms as InsaneMountains.
                case BiomeType.Forest:
                    {
                        // Above 0.69 the average is lowered by 24. For example, an average of 120
                        // gives 96 before yVar.
                        if (Mathf.PerlinNoise((float)x * 0.0069f, (float)z * 0.0069f) > 0.69f)
                        {
                            int heightVar = 0;
                            if (Noise.Generate((float)x * 0.0182f, 0f, (float)z * 0.0182f) > 0f)
                            {
                                heightVar = Mathf.CeilToInt((Mathf.Tan(Noise.Generate((float)x * 0.095f, 0f, (float)z * 0.0095f)) + Mathf.Sin(Noise.Generate((float)z * 0.0095f, 0f, (float)x * 0.095f))) * 3f + (Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 32f + 137f));
                            }
                            else
                            {
                                heightVar = Mathf.CeilToInt((Mathf.Tan(Noise.Generate((float)x * 0.0082f, 0f, (float)z * 0.082f)) + Mathf.Sin(Noise.Generate((float)z * 0.082f, 0f, (float)x * 0.0082f))) * 4f + (Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 46f + 100f));
                            }

                            int heightVar2 = 0;
                            if (Mathf.RoundToInt(Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 32f + 100f) > 96) //Heigher Mountains
                            {
                                float heightVar3 = Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f);
                                if (heightVar3 < 0f) { heightVar3 = Mathf.Abs(heightVar3); }
                                if (heightVar3 > 140f) //Heigher
                                {
                                    float heightVar4 = Noise.Generate((float)x * 0.69f, 0f, (float)z * 0.69f);
                                    if (heightVar4 < 0f) { heightVar4 = Mathf.Abs(heightVar3); }
                                    heightVar2 = Mathf.RoundToInt(heightVar4 * 96f + 100f);
                                }
                                else
                                {
                                    heightVar2 = Mathf.RoundToInt(heightVar3 * 64f + 100f);
                                }
                            }
                            else
                            {
                                // This fallback uses a 69 amplitude, while the other branch below
                                // uses 42 on a base of 134.
                                heightVar2 = Mathf.RoundToInt(Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 69f + 100f);
                            }

                            // Pow with exponent 1 leaves the average unchanged, so only the -24
                            // shift applies.
                            return yVar + Mathf.RoundToInt(Mathf.Pow((float)heightVar * 0.5f + (float)heightVar2 * 0.5f, 1f) - 24f);
                        }
                        else
                        {
                            int heightVar = 0;
                            if (Noise.Generate((float)x * 0.0182f, 0f, (float)z * 0.0182f) > 0f)
                            {
                                heightVar = Mathf.CeilToInt((Mathf.Tan(Noise.Generate((float)x * 0.095f, 0f, (float)z * 0.0095f)) + Mathf.Sin(Noise.Generate((float)z * 0.0095f, 0f, (float)x * 0.095f))) * 3f + (Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 32f + 137f));
                            }
                            else
                            {
                                heightVar = Mathf.CeilToInt((Mathf.Tan(Noise.Generate((float)x * 0.0082f, 0f, (float)z * 0.082f)) + Mathf.Sin(Noise.Generate((float)z * 0.082f, 0f, (float)x * 0.0082f))) * 4f + (Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 46f + 100f));
                            }

                            int heightVar2 = 0;
                            if (Mathf.RoundToInt(Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 32f + 100f) > 96) //Heigher Mountains
                            {
                                float heightVar3 = Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f);
                                if (heightVar3 < 0f) { heightVar3 = Mathf.Abs(heightVar3); }
                                if (heightVar3 > 140f) //Heigher
                                {
                                    float heightVar4 = Noise.Generate((float)x * 0.69f, 0f, (float)z * 0.69f);
                                    if (heightVar4 < 0f) { heightVar4 = Mathf.Abs(heightVar3); }
                                    heightVar2 = Mathf.RoundToInt(heightVar4 * 96f + 100f);
                                }
                                else
                                {
                                    heightVar2 = Mathf.RoundToInt(heightVar3 * 64f + 100f);
                                }
                            }
                            else
                            {
                                heightVar2 = Mathf.RoundToInt(Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 42f + 134f);
                            }

                            // The 0.82 power compresses tall averages. For example, 120^0.82 is
                            // about 50.7, which rounds to 51. Adding 24 gives 75 before yVar.
                            return yVar + Mathf.RoundToInt(Mathf.Pow((float)heightVar * 0.5f + (float)heightVar2 * 0.5f, 0.82f)) + 24;
                        }
                    }

                // Same two-term average as InsaneMountains, compressed harder by a 0.69 power and
                // raised by 48.
                case BiomeType.LightForest:
                    {
                        int heightVar = 0;
                        if (Noise.Generate((float)x * 0.0182f, 0f, (float)z * 0.0182f) > 0f)
                        {
                            heightVar = Mathf.CeilToInt((Mathf.Tan(Noise.Generate((float)x * 0.095f, 0f, (float)z * 0.0095f)) + Mathf.Sin(Noise.Generate((float)z * 0.0095f, 0f, (float)x * 0.095f))) * 3f + (Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 32f + 137f));
                        }
                        else
                        {
                            heightVar = Mathf.CeilToInt((Mathf.Tan(Noise.Generate((float)x * 0.0082f, 0f, (float)z * 0.082f)) + Mathf.Sin(Noise.Generate((float)z * 0.082f, 0f, (float)x * 0.0082f))) * 4f + (Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 46f + 100f));
                        }

                        int heightVar2 = 0;
                        if (Mathf.RoundToInt(Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 32f + 100f) > 96) //Heigher Mountains
                        {
                            float heightVar3 = Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f);
                            if (heightVar3 < 0f) { heightVar3 = Mathf.Abs(heightVar3); }
                            if (heightVar3 > 140f) //Heigher
                            {
                                float heightVar4 = Noise.Generate((float)x * 0.69f, 0f, (float)z * 0.69f);
                                if (heightVar4 < 0f) { heightVar4 = Mathf.Abs(heightVar3); }
                                heightVar2 = Mathf.RoundToInt(heightVar4 * 96f + 100f);
                            }
                            else
                            {
                                heightVar2 = Mathf.RoundToInt(heightVar3 * 64f + 100f);
                            }
                        }
                        else
                        {
                            heightVar2 = Mathf.RoundToInt(Noise.Generate((float)x * 0.0069f, 0f, (float)z * 0.0069f) * 32f + 100f);
                        }

                        // For an average of 120: 120^0.69 is about 27.2, which rounds to 27.
                        // Adding 48 gives 75 before yVar.
                        return yVar + Mathf.RoundToInt(Mathf.Pow((float)heightVar * 0.5f + (float)heightVar2 * 0.5f, 0.69f)) + 48;
                    }

            }

            // Fallback for any biome value without a case above, which puts the column's surface
            // at y 0.
            return 0;
        }

        /// <summary>
        /// Writes one column of the chunk, with x and z local (0 to 15) and height in world blocks.
        /// It walks the 32 cells from the chunk base upward. Each cell is compared with height: it
        /// becomes stone, a few cover blocks, the surface block, or block 6 up to y 69. Structures
        /// are started from the surface cell. Cells that match no branch are left as they were.
        /// </summary>
        static void FillBlockStack(ChunkCache.Chunk chunk, int x, int z, int height)
        {
            // World coordinates of the column, used for noise and for GenerateStoneLayer. The
            // chunk indexer still takes local x, Y and z.
            int vecX = chunk.position.x + x;
            int vecY = chunk.position.y;
            int vecZ = chunk.position.z + z;

            // The biome is looked up again at the seed-shifted position, the one its height came
            // from.
            switch (GetBiome(vecX + GlobalRuntimeValues.generationSeed, vecZ - GlobalRuntimeValues.generationSeed))
            {
                // Layering shared by most cases. Cells below height-3 are stone. The three cells
                // from height-3 to height-1 are block 5 near sea level (height 72 or lower) and
                // block 2 above it. The cell at height is the top block, and above that block 6
                // fills up to 69. For a chunk at y 64 with height 66: cells 64 and 65 get 5, cell
                // 66 gets 5, 67 to 69 get 6, and 70 to 95 stay untouched.
                case BiomeType.Plains1:
                    {
                        for (int Y = 0; Y < 32; Y++)
                        {
                            if (Y + vecY < height - 3)
                            {
                                chunk[x, Y, z] = GenerateStoneLayer(vecX, Y + vecY, vecZ);
                            }
                            else if (Y + vecY < height)
                            {
                                // The same 72 cut-off picks the top block below, so low columns
                                // get block 5 from top to cover.
                                chunk[x, Y, z] = (height <= 72) ? (ushort)5 : (ushort)2;
                            }
                            else if (Y + vecY == height)
                            {
                                if (height <= 72)
                                {
                                    chunk[x, Y, z] = 5;
                                }
                                else
                                {
                                    chunk[x, Y, z] = 3;

                                    // Structures start only on high columns, and each uses its own
                                    // noise frequency, 0.16 or 0.37. Both tests can pass at the
                                    // same spot, and then the rock pile and the yew tree are both
                                    // generated there.
                                    if (Noise.Generate((float)vecZ * 0.16f, 0f, (float)vecX * 0.16f) > 0.95f)
                                    {
                                        TerrainStructures.Generate_RockPile(chunk, x, Y, z);
                                    }

                                    if (Noise.Generate((float)vecX * 0.37f, 0f, (float)vecZ * 0.37f) > 0.95f)
                                    {
                                        TerrainStructures.Generate_YewTree(chunk, x, Y, z);
                                    }
                                }
                            }
                            else if (Y + vecY <= 69)
                            {
                                // Fills cells above the surface with block 6 up to world y 69.
                                // Columns whose height is 69 or more get none.
                                chunk[x, Y, z] = 6;
                            }
                        }
                    }
                    break;

                case BiomeType.Plains2:
                    {
                        for (int Y = 0; Y < 32; Y++)
                        {
                            // Cells where both 3D samples pass are skipped before any layering,
                            // which leaves openings in the column. The first sample adds vecY
                            // unscaled to Y*0.0069f, while the second scales only Y by 0.069f. The
                            // openings therefore depend on the chunk's base height as well as on
                            // position.
                            if (Noise.Generate((float)vecZ * 0.0069f, (float)vecY + (float)Y * 0.0069f, (float)vecX * 0.0069f) > 0f && Noise.Generate((float)vecX * 0.069f, (float)vecY + (float)Y * 0.069f, (float)vecZ * 0.069f) > 0.32f)//PlainTree
                            {
                                continue;
                            }

                            if (Y + vecY < height - 3)
                            {
                                chunk[x, Y, z] = GenerateStoneLayer(vecX, Y + vecY, vecZ);
                            }
                            else if (Y + vecY < height)
                            {
                                chunk[x, Y, z] = (height <= 72) ? (ushort)5 : (ushort)2;
                            }
                            else if (Y + vecY == height)
                            {
                                if (height <= 72)
                                {
                                    chunk[x, Y, z] = 5;
                                }
                                else
                                {
                                    chunk[x, Y, z] = 3;

                                    if (Noise.Generate((float)vecX * 0.37f, 0f, (float)vecZ * 0.37f) > 0.95f)
                                    {
                                        TerrainStructures.Generate_YewTree(chunk, x, Y, z);
                                    }
                                }
                            }
                            else if (Y + vecY <= 69)
                            {
                                chunk[x, Y, z] = 6;
                            }
                        }
                    }
                    break;


                case BiomeType.Highlands:
                    {
                        for (int Y = 0; Y < 32; Y++)
                        {
                            // The cave test runs only for columns of height 112 or more and may
                            // write block 400. The layering chain below still runs for the same
                            // cell and overwrites any cell at or under height, and any up to y 69.
                            // Block 400 therefore remains only above both.
                            if (height >= 112)
                            {
                                float paddingX = Noise.Generate((float)vecX * 0.025f, (float)(vecY + Y) * 0.025f, (float)vecZ * 0.025f);
                                // This ratio shrinks with altitude. For example, at y 114 it is
                                // 0.5, so the test below becomes (p+4)/8 <= 0.5, which holds for p
                                // <= 0. At y 228 the ratio is 0.25 and the test needs p <= -2.
                                // When vecY+Y is 0, the float division gives infinity rather than
                                // an error.
                                float entranceY = 57f / (float)(vecY + Y);

                                if (((paddingX + 4f) / 8 <= entranceY))
                                    chunk[x, Y, z] = (ushort)400;//cave
                            }

                            if (Y + vecY < height - 3)
                            {
                                chunk[x, Y, z] = GenerateStoneLayer(vecX, Y + vecY, vecZ);
                            }
                            else if (Y + vecY < height)
                            {
                                // Highlands use blocks 60 and 61 where the other grassland cases
                                // use 2 and 3.
                                chunk[x, Y, z] = (height <= 72) ? (ushort)5 : (ushort)60;
                            }
                            else if (Y + vecY == height)
                            {
                                if (height <= 72)
                                {
                                    chunk[x, Y, z] = 5;
                                }
                                else
                                {
                                    chunk[x, Y, z] = 61;

                                    if (Noise.Generate((float)vecX * 0.37f, 0f, (float)vecZ * 0.37f) > 0.95f)
                                    {
                                        TerrainStructures.Generate_EnchantedFurnicaTree(chunk, x, Y, z);
                                    }
                                }
                            }
                            else if (Y + vecY <= 69)
                            {
                                chunk[x, Y, z] = 6;
                            }
                        }
                    }
                    break;

                case BiomeType.StoneMountains:
                    {
                        for (int Y = 0; Y < 32; Y++)
                        {
                            // Branch order matters. Above 100 every cell under height is stone,
                            // with no cover layer. Above 116 the surface cell itself also becomes
                            // stone, so no surface block or tree is placed there. For columns of
                            // 100 or lower, the usual height-3 layering applies.
                            if (height > 100 && Y + vecY < height)
                            {
                                chunk[x, Y, z] = GenerateStoneLayer(vecX, Y + vecY, vecZ);
                            }
                            else if (height > 116 && Y + vecY <= height)
                            {
                                chunk[x, Y, z] = GenerateStoneLayer(vecX, Y + vecY, vecZ);
                            }
                            else if (Y + vecY < height - 3)
                            {
                                chunk[x, Y, z] = GenerateStoneLayer(vecX, Y + vecY, vecZ);
                            }

                            else if (Y + vecY < height)
                            {
                                chunk[x, Y, z] = (height <= 72) ? (ushort)5 : (ushort)2;
                            }
                            else if (Y + vecY == height)
                            {
                                if (height <= 72)
                                {
                                    chunk[x, Y, z] = 5;
                                }
                                else
                                {
                                    chunk[x, Y, z] = 3;
                                    // Where this Perlin sample exceeds 0.5, pines need the looser
                                    // 0.82 test but only under height 100. Elsewhere they need
                                    // 0.95 at any height.
                                    if (Mathf.PerlinNoise((float)vecZ * 0.0069f, (float)vecX * 0.0069f) > 0.5f) //except where mystJungle
                                    {
                                        if (height < 100 && Noise.Generate((float)vecX * 0.64f, 0f, (float)vecZ * 0.64f) > 0.82f)
                                        {
                                            TerrainStructures.Generate_PineTree(chunk, x, Y, z);
                                        }
                                    }
                                    else if (Noise.Generate((float)vecX * 0.37f, 0f, (float)vecZ * 0.37f) > 0.95f)
                                    {
                                        TerrainStructures.Generate_PineTree(chunk, x, Y, z);
                                    }
                                }
                            }
                            else if (Y + vecY <= 69)
                            {
                                chunk[x, Y, z] = 6;
                            }
                        }
                    }
                    break;

                case BiomeType.Mountains:
                    {
                        for (int Y = 0; Y < 32; Y++)
                        {
                            if (Y + vecY < height - 3)
                            {
                                chunk[x, Y, z] = GenerateStoneLayer(vecX, Y + vecY, vecZ);
                            }
                            else if (Y + vecY < height)
                            {
                                chunk[x, Y, z] = (height <= 72) ? (ushort)5 : (ushort)2;
                            }
                            else if (Y + vecY == height)
                            {
                                if (height <= 72)
                                {
                                    chunk[x, Y, z] = 5;
                                }
                                else
                                {
                                    chunk[x, Y, z] = 3;

                                    // Same pine rule as StoneMountains, without the height-100
                                    // limit.
                                    if (Mathf.PerlinNoise((float)vecZ * 0.0069f, (float)vecX * 0.0069f) > 0.5f) //except where mystJungle
                                    {
                                        if (Noise.Generate((float)vecX * 0.64f, 0f, (float)vecZ * 0.64f) > 0.82f)
                                        {
                                            TerrainStructures.Generate_PineTree(chunk, x, Y, z);
                                        }
                                    }
                                    else if (Noise.Generate((float)vecX * 0.37f, 0f, (float)vecZ * 0.37f) > 0.95f)
                                    {
                                        TerrainStructures.Generate_PineTree(chunk, x, Y, z);
                                    }
                                }
                            }
                            else if (Y + vecY <= 69)
                            {
                                chunk[x, Y, z] = 6;
                            }
                        }
                    }
                    break;

                case BiomeType.CrazyMountains:
                    {
                        for (int Y = 0; Y < 32; Y++)
                        {
                            // Cells high up are skipped by 3D noise before layering, which cuts
                            // overhangs into the slopes. Above 120 the threshold is 0.16, so more
                            // cells are removed. From 83 to 120 the threshold is 0.32. At 82 and
                            // below nothing is skipped.
                            if (Y + vecY > 120)
                            {
                                if (Noise.Generate((float)vecX * 0.016f, (float)(vecY + Y) * 0.06f, (float)vecZ * 0.016f) > 0.16f)//Rock Overhung
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                // A skipped cell is never written in this call, so any block
                                // already in it stays.
                                if (Y + vecY > 82 && Noise.Generate((float)vecX * 0.016f, (float)(vecY + Y) * 0.06f, (float)vecZ * 0.016f) > 0.32f)//Rock Overhung
                                {
                                    continue;
                                }
                            }

                            if (Y + vecY < height - 3)
                            {
                                chunk[x, Y, z] = GenerateStoneLayer(vecX, Y + vecY, vecZ);
                            }
                            else if (Y + vecY < height)
                            {
                                chunk[x, Y, z] = (height <= 72) ? (ushort)5 : (ushort)2;
                            }
                            else if (Y + vecY == height)
                            {
                                if (height <= 72)
                                {
                                    chunk[x, Y, z] = 5;
                                }
                                else
                                {
                                    chunk[x, Y, z] = 3;
                                    // Uses a looser 0.9 test than the 0.95 used in Mountains, so
                                    // pines are denser here.
                                    if (Noise.Generate((float)vecX * 0.37f, 0f, (float)vecZ * 0.37f) > 0.9f)
                                    {
                                        TerrainStructures.Generate_PineTree(chunk, x, Y, z);
                                    }
                                }
                            }
                            else if (Y + vecY <= 69)
                            {
                                chunk[x, Y, z] = 6;
                            }
                        }

                        break;
                    }

                case BiomeType.EnchantedForest:
                    {
                        for (int Y = 0; Y < 32; Y++)
                        {
                            if (Y + vecY < height - 3)
                            {
                                chunk[x, Y, z] = GenerateStoneLayer(vecX, Y + vecY, vecZ);
                            }
                            else if (Y + vecY < height)
                            {
                                chunk[x, Y, z] = (height <= 72) ? (ushort)5 : (ushort)60;
                            }
                            else if (Y + vecY == height)
                            {
                                if (height <= 72)
                                {
                                    chunk[x, Y, z] = 5;
                                }
                                else
                                {
                                    chunk[x, Y, z] = 61;
                                    // Up to four tests, tried in order; the first one to pass
                                    // places a tree, so at most one tree per column. The last two
                                    // add the local x and z to the world coordinate before
                                    // scaling, so they sample a different noise pattern from the
                                    // first two.
                                    if (Noise.Generate((float)vecX * 0.37f, 0f, (float)vecZ * 0.37f) > 0.9f)
                                    {
                                        TerrainStructures.Generate_EnchantedFurnicaTree(chunk, x, Y, z);
                                    }
                                    else if (Noise.Generate((float)vecZ * 0.37f, 0f, (float)vecX * 0.37f) > 0.9f)
                                    {
                                        TerrainStructures.Generate_EnchantedBigFurnicaTree(chunk, x, Y, z);
                                    }
                                    else if (Noise.Generate((float)vecX + (float)x * 0.37f, 0f, (float)vecZ + (float)z * 0.37f) > 0.9f)
                                    {
                                        TerrainStructures.Generate_EnchantedFurnicaTree(chunk, x, Y, z);
                                    }
                                    else if (Noise.Generate((float)vecZ + (float)z * 0.37f, 0f, (float)vecX + (float)x * 0.37f) > 0.9f)
                                    {
                                        TerrainStructures.Generate_EnchantedBigFurnicaTree(chunk, x, Y, z);
                                    }
                                }
                            }
                            else if (Y + vecY == height + 1)
                            {
                                if (height <= 72)
                                {
                                    chunk[x, Y, z] = 5;
                                }
                                else
                                {
                                    if (Noise.Generate((float)vecZ + (float)x * 0.37f, 0f, (float)vecX + (float)z * 0.37f) > 0.9f)
                                    {
                                        chunk[x, Y, z] = 71; //enchanted mushroom
                                    }
                                }
                            }

                            else if (Y + vecY <= 69)
                            {
                                chunk[x, Y, z] = 6;
                            }
                        }

                        break;
                    }

                case BiomeType.Desert:
                    {
                        for (int Y = 0; Y < 32; Y++)
                        {
                            // The desert uses a deeper profile. Stone lies below height-16, block
                            // 18 runs from height-16 to height-6, and block 5 covers the top five
                            // cells and the surface. For height 70 this gives stone below 54,
                            // block 18 at 54 to 64 and block 5 at 65 to 70.
                            if (Y + vecY < height - 16)
                            {
                                chunk[x, Y, z] = GenerateStoneLayer(vecX, Y + vecY, vecZ);
                            }
                            else if (Y + vecY < height - 5)
                            {
                                chunk[x, Y, z] = 18;
                            }
                            else if (Y + vecY < height)
                            {
                                chunk[x, Y, z] = 5;
                            }
                            else if (Y + vecY == height)
                            {
                                if (height <= 72)
                                {
                                    chunk[x, Y, z] = 5;
                                }
                                else
                                {
                                    chunk[x, Y, z] = 5;
                                    // Cacti are tried only on columns above 72. The threshold is
                                    // 0.96.
                                    if (Noise.Generate((float)vecX * 0.37f, 0f, (float)vecZ * 0.37f) > 0.96f)
                                    {
                                        TerrainStructures.Generate_Cactus(chunk, x, Y, z);
                                    }
                                }
                            }
                            else if (Y + vecY <= 69)
                            {
                                chunk[x, Y, z] = 6;
                            }
                        }
                    }

                    break;

                case BiomeType.DesertMountains:
                    {
                        for (int Y = 0; Y < 32; Y++)
                        {
                            // Same deep profile and cactus rule as Desert.
                            if (Y + vecY < height - 16)
                            {
                                chunk[x, Y, z] = GenerateStoneLayer(vecX, Y + vecY, vecZ);
                            }
                            else if (Y + vecY < height - 5)
                            {
                                chunk[x, Y, z] = 18;
                            }
                            else if (Y + vecY < height)
                            {
                                chunk[x, Y, z] = 5;
                            }
                            else if (Y + vecY == height)
                            {
                                if (height <= 72)
                                {
                                    chunk[x, Y, z] = 5;
                                }
                                else
                                {
                                    chunk[x, Y, z] = 5;
                                    if (Noise.Generate((float)vecX * 0.37f, 0f, (float)vecZ * 0.37f) > 0.96f)
                                    {
                                        TerrainStructures.Generate_Cactus(chunk, x, Y, z);
                                    }
                                }
                            }
                            else if (Y + vecY <= 69)
                            {
                                chunk[x, Y, z] = 6;
                            }
                        }
                    }

                    break;

                case BiomeType.InsaneMountains:
                    {
                        // A low-frequency Perlin sample splits this biome into two column
                        // builders. Above 0.37 the grassland layering with pine rules is used.
                        // Otherwise an overhang builder similar to CrazyMountains runs with higher
                        // cut-offs.
                        if (Mathf.PerlinNoise((float)vecZ * 0.0069f, (float)vecX * 0.0069f) > 0.37f)
                        {
                            //Hills Around Plains
                            for (int Y = 0; Y < 32; Y++)
                            {
                                if (Y + vecY < height - 3)
                                {
                                    chunk[x, Y, z] = GenerateStoneLayer(vecX, Y + vecY, vecZ);
                                }
                                else if (Y + vecY < height)
                                {
                                    chunk[x, Y, z] = (height <= 72) ? (ushort)5 : (ushort)2;
                                }
                                else if (Y + vecY == height)
                                {
                                    if (height <= 72)
                                    {
                                        chunk[x, Y, z] = 5;
                                    }
                                    else
                                    {
                                        chunk[x, Y, z] = 3;
                                        // This samples the same Perlin coordinates as the split
                                        // above, so it only sees columns already above 0.37.
                                        if (Mathf.PerlinNoise((float)vecZ * 0.0069f, (float)vecX * 0.0069f) > 0.5f) //except where mystJungle
                                        {
                                            if (Noise.Generate((float)vecX * 0.64f, 0f, (float)vecZ * 0.64f) > 0.82f)
                                            {
                                                TerrainStructures.Generate_PineTree(chunk, x, Y, z);
                                            }
                                        }
                                        else if (Noise.Generate((float)vecX * 0.37f, 0f, (float)vecZ * 0.37f) > 0.95f)
                                        {
                                            TerrainStructures.Generate_PineTree(chunk, x, Y, z);
                                        }
                                    }
                                }
                                else if (Y + vecY <= 69)
                                {
                                    chunk[x, Y, z] = 6;
                                }
                            }
                        }
                        else
                        {
                            //Crazy Mountains
                            for (int Y = 0; Y < 32; Y++)
                            {
                                // Overhang cuts start higher than in CrazyMountains, from 117 to
                                // 140 at threshold 0.52 and above 140 at 0.37. The lower parts of
                                // the slopes stay solid.
                                if (Y + vecY > 140)
                                {
                                    if (Noise.Generate((float)vecX * 0.016f, (float)(vecY + Y) * 0.06f, (float)vecZ * 0.016f) > 0.37f)//Rock Overhung
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    if (Y + vecY > 116 && Noise.Generate((float)vecX * 0.016f, (float)(vecY + Y) * 0.06f, (float)vecZ * 0.016f) > 0.52f)//Rock Overhung
                                    {
                                        continue;
                                    }
                                }

                                if (Y + vecY < height - 3)
                                {
                                    chunk[x, Y, z] = GenerateStoneLayer(vecX, Y + vecY, vecZ);
                                }
                                else if (Y + vecY < height)
                                {
                                    chunk[x, Y, z] = (height <= 72) ? (ushort)5 : (ushort)2;
                                }
                                else if (Y + vecY == height)
                                {
                                    if (height <= 72)
                                    {
                                        chunk[x, Y, z] = 5;
                                    }
                                    else
                                    {
                                        chunk[x, Y, z] = 3;
                                        if (Noise.Generate((float)vecX * 0.37f, 0f, (float)vecZ * 0.37f) > 0.9f)
                                        {
                                            TerrainStructures.Generate_PineTree(chunk, x, Y, z);
                                        }
                                    }
                                }
                                else if (Y + vecY <= 69)
                                {
                                    chunk[x, Y, z] = 6;
                                }
                            }
                        }

                        break;
                    }

                case BiomeType.Ocean:
                    {
                        for (int Y = 0; Y < 32; Y++)
                        {
                            // The ocean column has no surface cell at height. Stone lies below
                            // height-37, block 2 fills the next five cells, block 5 fills the six
                            // after that, and block 6 fills up to 69. For height 69: stone below
                            // 32, block 2 at 32 to 36, block 5 at 37 to 42, and block 6 at 43 to
                            // 69.
                            if (Y + vecY < height - 37)
                            {
                                chunk[x, Y, z] = GenerateStoneLayer(vecX, Y + vecY, vecZ);
                            }
                            else if (Y + vecY < height - 32)
                            {
                                chunk[x, Y, z] = 2;
                            }
                            else if (Y + vecY < height - 26) //SeaFloor
                            {
                                chunk[x, Y, z] = 5;
                            }
                            else if (Y + vecY <= 69)
                            {
                                chunk[x, Y, z] = 6;
                            }
                        }
                    }

                    break;

                case BiomeType.Beach:
                    for (int Y = 0; Y < 32; Y++)
                    {
                        // Stone below height-6, then block 5 from height-6 up to and including
                        // height, then block 6 up to 69.
                        if (Y + vecY < height - 6)
                        {
                            chunk[x, Y, z] = GenerateStoneLayer(vecX, Y + vecY, vecZ);
                        }
                        else if (Y + vecY < height)
                        {
                            chunk[x, Y, z] = 5;
                        }
                        else if (Y + vecY == height)
                        {
                            chunk[x, Y, z] = 5;
                        }
                        else if (Y + vecY <= 69)
                        {
                            chunk[x, Y, z] = 6;
                        }
                    }
                    break;


                case BiomeType.Forest:
                    {
                        for (int Y = 0; Y < 32; Y++)
                        {
                            if (Y + vecY < height - 3)
                            {
                                chunk[x, Y, z] = GenerateStoneLayer(vecX, Y + vecY, vecZ);
                            }
                            else if (Y + vecY < height)
                            {
                                chunk[x, Y, z] = (height <= 72) ? (ushort)5 : (ushort)2;
                            }
                            else if (Y + vecY == height)
                            {
                                // Every Perlin sample in this case uses the same column
                                // coordinates, so one value per column drives all of these
                                // choices. Above 0.75 the surface becomes block 2 and the column
                                // gets logs. That threshold is above both leaf thresholds, so such
                                // columns also receive every leaf band.
                                if (Mathf.PerlinNoise((float)vecX * 0.37f, (float)vecZ * 0.37f) > 0.75f)
                                {
                                    chunk[x, Y, z] = (ushort)2;
                                }
                                else
                                {
                                    chunk[x, Y, z] = (height <= 72) ? (ushort)5 : (ushort)3;
                                }
                            }
                            else if (Y + vecY <= 69)
                            {
                                chunk[x, Y, z] = 6;
                            }
                            else if (Y + vecY < height + 10)
                            {
                                if (Mathf.PerlinNoise((float)vecX * 0.37f, (float)vecZ * 0.37f) > 0.75f)
                                {
                                    chunk[x, Y, z] = 216; //yew logs
                                }
                            }
                            else if (Y + vecY < height + 16)
                            {
                                if (Mathf.PerlinNoise((float)vecX * 0.37f, (float)vecZ * 0.37f) > 0.42f)
                                {
                                    chunk[x, Y, z] = 215; //yew leaves
                                }
                            }
                            else if (Y + vecY < height + 18)
                            {
                                if (Mathf.PerlinNoise((float)vecX * 0.37f, (float)vecZ * 0.37f) > 0.69f)
                                {
                                    chunk[x, Y, z] = 215; //yew leaves
                                }
                            }
                        }

                        break;
                    }

                case BiomeType.LightForest:
                    {
                        for (int Y = 0; Y < 32; Y++)
                        {
                            if (Y + vecY < height - 3)
                            {
                                chunk[x, Y, z] = GenerateStoneLayer(vecX, Y + vecY, vecZ);
                            }
                            else if (Y + vecY < height)
                            {
                                chunk[x, Y, z] = (height <= 72) ? (ushort)5 : (ushort)2;
                            }
                            else if (Y + vecY == height)
                            {
                                if (height <= 72)
                                {
                                    chunk[x, Y, z] = 5;
                                }
                                else
                                {
                                    chunk[x, Y, z] = 3;

                                    // Same four-test cascade as EnchantedForest. All four tests
                                    // place the same tree, so the cascade only raises the chance
                                    // of a tree.
                                    if (Noise.Generate((float)vecX * 0.37f, 0f, (float)vecZ * 0.37f) > 0.9f)
                                    {
                                        TerrainStructures.Generate_HechTree(chunk, x, Y, z);
                                    }
                                    else if (Noise.Generate((float)vecZ * 0.37f, 0f, (float)vecX * 0.37f) > 0.9f)
                                    {
                                        TerrainStructures.Generate_HechTree(chunk, x, Y, z);
                                    }
                                    else if (Noise.Generate((float)vecX + (float)x * 0.37f, 0f, (float)vecZ + (float)z * 0.37f) > 0.9f)
                                    {
                                        TerrainStructures.Generate_HechTree(chunk, x, Y, z);
                                    }
                                    else if (Noise.Generate((float)vecZ + (float)z * 0.37f, 0f, (float)vecX + (float)x * 0.37f) > 0.9f)
                                    {
                                        TerrainStructures.Generate_HechTree(chunk, x, Y, z);
                                    }
                                }
                            }
                            else if (Y + vecY <= 69)
                            {
                                chunk[x, Y, z] = 6;
                            }
                        }

                        break;
                    }

            }
        }

        /// <summary>
        /// Maps an already seed-shifted column to a biome through a fixed decision tree of 2D noise
        /// signs. Every path ends in a return. BiomeScale multiplies each frequency, so doubling it
        /// halves the size of biome regions. The tree tests samples at base factors 0.00069,
        /// 0.0069, 0.069, 0.69, 1 and 0.5 in that order.
        /// </summary>
        static BiomeType GetBiome(int x, int z)
        {
            float BIOME_SCALE = GlobalRuntimeValues.BiomeScale;
            // The two coarsest samples split the world into four large quarters. Each quarter has
            // its own ocean cut-off and its own table of leaf biomes.
            if (Noise.Generate((float)x * BIOME_SCALE * 0.00069f, 0f, (float)z * BIOME_SCALE * 0.00069f) > 0f)
            {
                if (Noise.Generate((float)x * BIOME_SCALE * 0.0069f, 0f, (float)z * BIOME_SCALE * 0.0069f) > 0f)
                {
                    // When both coarse samples are positive, a 0.069 sample at or below -0.69
                    // makes Ocean. The lower cut-off leaves little ocean in this quarter.
                    if (Noise.Generate((float)x * BIOME_SCALE * 0.069f, 0f, (float)z * BIOME_SCALE * 0.069f) > -0.69f)
                    {
                        // The sign of the same 0.069 sample, then the 0.69, 1 and 0.5 samples,
                        // pick one of 16 leaves. For example, if all are positive the result is
                        // Mountains.
                        if (Noise.Generate((float)x * BIOME_SCALE * 0.069f, 0f, (float)z * BIOME_SCALE * 0.069f) > 0f)
                        {
                            if (Noise.Generate((float)x * BIOME_SCALE * 0.69f, 0f, (float)z * BIOME_SCALE * 0.69f) > 0f)
                            {
                                if (Noise.Generate((float)x * BIOME_SCALE * 1f, 0f, (float)z * BIOME_SCALE * 1f) > 0f)
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Mountains;
                                    else
                                        return BiomeType.Highlands;
                                }
                                else
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.StoneMountains;
                                    else
                                        return BiomeType.DesertMountains;
                                }
                            }
                            else
                            {
                                if (Noise.Generate((float)x * BIOME_SCALE * 1f, 0f, (float)z * BIOME_SCALE * 1f) > 0f)
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Plains1;
                                    else
                                        return BiomeType.Mountains;
                                }
                                else
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Forest;
                                    else
                                        return BiomeType.Desert;
                                }
                            }
                        }
                        else
                        {
                            if (Noise.Generate((float)x * BIOME_SCALE * 0.69f, 0f, (float)z * BIOME_SCALE * 0.69f) > 0f)
                            {
                                if (Noise.Generate((float)x * BIOME_SCALE * 1f, 0f, (float)z * BIOME_SCALE * 1f) > 0f)
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Mountains;
                                    else
                                        return BiomeType.Forest;
                                }
                                else
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Desert;
                                    else
                                        return BiomeType.Plains2;
                                }
                            }
                            else
                            {
                                if (Noise.Generate((float)x * BIOME_SCALE * 1f, 0f, (float)z * BIOME_SCALE * 1f) > 0f)
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Plains1;
                                    else
                                        return BiomeType.LightForest;
                                }
                                else
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Desert;
                                    else
                                        return BiomeType.Forest;
                                }
                            }

                        }
                    }
                    else
                    {
                        return BiomeType.Ocean;
                    }

                }
                else
                {
                    // When the coarse samples have opposite signs, the ocean cut-off is 0.25
                    // instead of -0.69. Any 0.069 sample at or below 0.25 becomes Ocean, so this
                    // quarter holds much more ocean.
                    if (Noise.Generate((float)x * BIOME_SCALE * 0.069f, 0f, (float)z * BIOME_SCALE * 0.069f) > 0.25f)
                    {
                        if (Noise.Generate((float)x * BIOME_SCALE * 0.069f, 0f, (float)z * BIOME_SCALE * 0.069f) > 0f)
                        {
                            if (Noise.Generate((float)x * BIOME_SCALE * 0.69f, 0f, (float)z * BIOME_SCALE * 0.69f) > 0f)
                            {
                                if (Noise.Generate((float)x * BIOME_SCALE * 1f, 0f, (float)z * BIOME_SCALE * 1f) > 0f)
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Mountains;
                                    else
                                        return BiomeType.Desert;
                                }
                                else
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Plains1;
                                    else
                                        return BiomeType.InsaneMountains;
                                }
                            }
                            else
                            {
                                if (Noise.Generate((float)x * BIOME_SCALE * 1f, 0f, (float)z * BIOME_SCALE * 1f) > 0f)
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.StoneMountains;
                                    else
                                        return BiomeType.CrazyMountains;
                                }
                                else
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Highlands;
                                    else
                                        return BiomeType.Forest;
                                }
                            }
                        }
                        else
                        {
                            if (Noise.Generate((float)x * BIOME_SCALE * 0.69f, 0f, (float)z * BIOME_SCALE * 0.69f) > 0f)
                            {
                                if (Noise.Generate((float)x * BIOME_SCALE * 1f, 0f, (float)z * BIOME_SCALE * 1f) > 0f)
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.LightForest;
                                    else
                                        return BiomeType.Desert;
                                }
                                else
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.EnchantedForest;
                                    else
                                        return BiomeType.Plains1;
                                }
                            }
                            else
                            {
                                if (Noise.Generate((float)x * BIOME_SCALE * 1f, 0f, (float)z * BIOME_SCALE * 1f) > 0f)
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Plains2;
                                    else
                                        return BiomeType.Desert;
                                }
                                else
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Forest;
                                    else
                                        return BiomeType.LightForest;
                                }
                            }
                        }
                    }
                    else
                    {
                        return BiomeType.Ocean;
                    }
                }
            }
            else
            {
                // This quarter, with the coarse sample at or below 0, mirrors the leaf table of
                // the first quarter. Its ocean cut-off is 0.25.
                if (Noise.Generate((float)x * BIOME_SCALE * 0.0069f, 0f, (float)z * BIOME_SCALE * 0.0069f) > 0f)
                {
                    if (Noise.Generate((float)x * BIOME_SCALE * 0.069f, 0f, (float)z * BIOME_SCALE * 0.069f) > 0.25f)
                    {
                        if (Noise.Generate((float)x * BIOME_SCALE * 0.069f, 0f, (float)z * BIOME_SCALE * 0.069f) > 0f)
                        {
                            if (Noise.Generate((float)x * BIOME_SCALE * 0.69f, 0f, (float)z * BIOME_SCALE * 0.69f) > 0f)
                            {
                                if (Noise.Generate((float)x * BIOME_SCALE * 1f, 0f, (float)z * BIOME_SCALE * 1f) > 0f)
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Mountains;
                                    else
                                        return BiomeType.Highlands;
                                }
                                else
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.StoneMountains;
                                    else
                                        return BiomeType.DesertMountains;
                                }
                            }
                            else
                            {
                                if (Noise.Generate((float)x * BIOME_SCALE * 1f, 0f, (float)z * BIOME_SCALE * 1f) > 0f)
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Plains1;
                                    else
                                        return BiomeType.Mountains;
                                }
                                else
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Forest;
                                    else
                                        return BiomeType.Desert;
                                }
                            }

                        }
                        else
                        {
                            if (Noise.Generate((float)x * BIOME_SCALE * 0.69f, 0f, (float)z * BIOME_SCALE * 0.69f) > 0f)
                            {
                                if (Noise.Generate((float)x * BIOME_SCALE * 1f, 0f, (float)z * BIOME_SCALE * 1f) > 0f)
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Mountains;
                                    else
                                        return BiomeType.Forest;
                                }
                                else
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Desert;
                                    else
                                        return BiomeType.Plains2;
                                }
                            }
                            else
                            {
                                if (Noise.Generate((float)x * BIOME_SCALE * 1f, 0f, (float)z * BIOME_SCALE * 1f) > 0f)
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Plains1;
                                    else
                                        return BiomeType.LightForest;
                                }
                                else
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Desert;
                                    else
                                        return BiomeType.Forest;
                                }
                            }

                        }
                    }
                    else
                    {
                        return BiomeType.Ocean;
                    }
                }
                else
                {
                    // With both coarse samples at or below 0, the ocean cut-off returns to -0.69.
                    // The leaves follow the second quarter's table.
                    if (Noise.Generate((float)x * BIOME_SCALE * 0.069f, 0f, (float)z * BIOME_SCALE * 0.069f) > -0.69f)
                    {
                        if (Noise.Generate((float)x * BIOME_SCALE * 0.069f, 0f, (float)z * BIOME_SCALE * 0.069f) > 0f)
                        {
                            if (Noise.Generate((float)x * BIOME_SCALE * 0.69f, 0f, (float)z * BIOME_SCALE * 0.69f) > 0f)
                            {
                                if (Noise.Generate((float)x * BIOME_SCALE * 1f, 0f, (float)z * BIOME_SCALE * 1f) > 0f)
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Mountains;
                                    else
                                        return BiomeType.Desert;
                                }
                                else
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Plains1;
                                    else
                                        return BiomeType.InsaneMountains;
                                }
                            }
                            else
                            {
                                if (Noise.Generate((float)x * BIOME_SCALE * 1f, 0f, (float)z * BIOME_SCALE * 1f) > 0f)
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.StoneMountains;
                                    else
                                        return BiomeType.CrazyMountains;
                                }
                                else
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Highlands;
                                    else
                                        return BiomeType.Forest;
                                }
                            }
                        }
                        else
                        {
                            if (Noise.Generate((float)x * BIOME_SCALE * 0.69f, 0f, (float)z * BIOME_SCALE * 0.69f) > 0f)
                            {
                                if (Noise.Generate((float)x * BIOME_SCALE * 1f, 0f, (float)z * BIOME_SCALE * 1f) > 0f)
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.LightForest;
                                    else
                                        return BiomeType.Desert;
                                }
                                else
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.EnchantedForest;
                                    else
                                        return BiomeType.Plains1;
                                }
                            }
                            else
                            {
                                if (Noise.Generate((float)x * BIOME_SCALE * 1f, 0f, (float)z * BIOME_SCALE * 1f) > 0f)
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Plains2;
                                    else
                                        return BiomeType.Desert;
                                }
                                else
                                {
                                    if (Noise.Generate((float)x * BIOME_SCALE * 0.5f, 0f, (float)z * BIOME_SCALE * 0.5f) > 0f)
                                        return BiomeType.Forest;
                                    else
                                        return BiomeType.LightForest;
                                }
                            }
                        }
                    }
                    else
                    {
                        return BiomeType.Ocean;
                    }
                }
            }
        }

        /// <summary>
        /// Display name of the biome at the given world column, which the seed shifts as
        /// GetMasterHeight does; any biome not listed gives "Unknown".
        /// </summary>
        public static string getBiomeName(int x, int z)
        {
            // Adds the seed shift here, since GetBiome expects coordinates that are already
            // shifted.
            BiomeType biome = GetBiome(x + GlobalRuntimeValues.generationSeed, z - GlobalRuntimeValues.generationSeed);
            switch (biome)
            {
                case BiomeType.Plains1: return "Plains1";
                case BiomeType.Plains2: return "Plains2";
                case BiomeType.Highlands: return "Highlands";
                case BiomeType.CrazyMountains: return "CrazyMountains";
                case BiomeType.StoneMountains: return "StoneMountains";
                case BiomeType.Mountains: return "Mountains";
                case BiomeType.EnchantedForest: return "EnchantedForest";
                case BiomeType.InsaneMountains: return "InsaneMountains";
                case BiomeType.Ocean: return "Ocean";
                case BiomeType.Beach: return "Beach";
                case BiomeType.LightForest: return "LightForest";
                case BiomeType.Forest: return "Forest";
                case BiomeType.Desert: return "Desert";
                case BiomeType.DesertMountains: return "DesertMountains";
                default: return "Unknown";
            }
        }

        /// <summary>
        /// Eases its weight with t*t*(3-2t) and then blends between the two values, but never reads
        /// the value's range. A weight of 1 returns edge0 and a weight of 0 returns edge1. For
        /// example, a weight of 0.75 becomes 0.84375, giving 0.84375*edge0 + 0.15625*edge1.
        /// </summary>
        static float smoothstep(float edge0, float edge1, float x)
        {
            // The curve has zero slope at 0 and 1. Blends made with it change slowly near the
            // corners, which rounds off the joins between quadrants.
            x = x * x * (3f - 2f * x);
            return (edge0 * x) + (edge1 * (1f - x));
        }

        /// <summary>
        /// Two-step eased blend of four corner values over a rectangle. It blends along x at the
        /// bottom and at the top, then along z between those two results. FillChunk passes the
        /// quadrant's corner heights with x and z inside it. A zero-width or zero-length rectangle
        /// divides by zero.
        /// </summary>
        static float SmoothInterpolateBilinearly(float bottomLeft, float topLeft, float bottomRight, float topRight, float xMin, float xMax, float zMin, float zMax, float x, float z)
        {
            float totalWidth = xMax - xMin;
            float totalLength = zMax - zMin;

            // This weight is 1 at xMin and falls toward 0 at xMax. Because smoothstep returns its
            // first argument at weight 1, left corners dominate near xMin. For example, x = xMin+2
            // in an 8-wide quadrant gives a weight of 0.75.
            float leftOrRightLerp = (x - xMin) / totalWidth * -1 + 1;
            float downOrUpLerp = 1 - (z - zMin) / totalLength;

            // Eased blends along x: Ip between the bottom corners and Iq between the top ones.
            float Ip = smoothstep(bottomLeft, bottomRight, leftOrRightLerp);
            float Iq = smoothstep(topLeft, topRight, leftOrRightLerp);

            // Eased blend along z. Its weight is 1 at zMin and falls toward 0 at zMax, so the
            // result goes from Ip at the bottom to Iq at the top. At the quadrant's middle, both
            // weights are 0.5 and the result is the average of all four corners.
            float I = smoothstep(Ip, Iq, downOrUpLerp);

            return I;
        }

        /// <summary>
        /// Plain bilinear blend of four corners with no easing. Each corner is weighted by the area
        /// of the opposite sub-rectangle, divided by the total area. The four weights add up to
        /// one, and a zero-area rectangle divides by zero.
        /// </summary>
        static float InterpolateBilinearly(float bottomLeft, float topLeft, float bottomRight, float topRight, float xMin, float xMax, float zMin, float zMax, float x, float z)
        {
            float totalWidth = xMax - xMin;
            float totalLength = zMax - zMin;

            float invTotalWidth = xMax - x;
            float invTotalLength = zMax - z;

            float localWidth = x - xMin;
            float localHeight = z - zMin;

            // At x = xMin+2 and z = zMin+4 in an 8 by 8 quadrant, the weights are: bottomLeft
            // 6*4/64 = 0.375, bottomRight 2*4/64 = 0.125, topLeft 6*4/64 = 0.375 and topRight
            // 2*4/64 = 0.125.
            float I = 1.0f / (totalWidth * totalLength) * (bottomLeft * invTotalWidth * invTotalLength
                                                         + bottomRight * localWidth * invTotalLength
                                                         + topLeft * invTotalWidth * localHeight
                                                         + topRight * localWidth * localHeight);
            return I;
        }
    }
}
