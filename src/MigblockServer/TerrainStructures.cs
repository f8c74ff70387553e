/*
 * Stamps fixed block shapes into a chunk around a given base position: trees, a bush, a cactus and
 * a rock pile. Most shapes draw their leaf layers first and lay or re-lay the trunk last, so
 * leaves never replace wood. Perlin noise sampled at the base's x and z picks between variants, so
 * the same spot always gets the same shape. Each method wraps its writes in a catch-all: if a
 * write throws, placement stops there, blocks already set stay, and nothing reaches the caller.
 */
using MigblockServer.ChunkCache;
using UnityEngine;

namespace MigblockServer
{
    public static class TerrainStructures
    {
        /// <summary>
        /// Builds a 6-block trunk from y to y+5 with a two-high plus of wood around its foot.
        /// Leaves form a plus at y+3, a 5x5 layer at y+5 and a 3x3 layer at y+6, both layers with
        /// their corners cut.
        /// </summary>
        public static void Generate_YewTree(Chunk chunk, int x, int y, int z)
        {
            try
            {
                // The collar blocks sit at y and y+1, one step out along each axis.
                for (int i = 0; i < 2; i++)
                {
                    chunk[x + 1, y + i, z] = BlockType.Yew_Wood;
                    chunk[x - 1, y + i, z] = BlockType.Yew_Wood;
                    chunk[x, y + i, z + 1] = BlockType.Yew_Wood;
                    chunk[x, y + i, z - 1] = BlockType.Yew_Wood;
                }

                for (int i = 0; i < 6; i++)
                {
                    chunk[x, y + i, z] = BlockType.Yew_Wood;
                }
                // These side blocks were not touched by the collar, which stops at y+1.
                chunk[x + 1, y + 3, z] = BlockType.Yew_Leaf;
                chunk[x - 1, y + 3, z] = BlockType.Yew_Leaf;
                chunk[x, y + 3, z + 1] = BlockType.Yew_Leaf;
                chunk[x, y + 3, z - 1] = BlockType.Yew_Leaf;
                for (int i = -2; i < 3; i++)
                {
                    for (int j = -2; j < 3; j++)
                    {
                        chunk[x + i, y + 5, z + j] = BlockType.Yew_Leaf;
                    }
                }
                for (int i = -1; i < 2; i++)
                {
                    for (int j = -1; j < 2; j++)
                    {
                        chunk[x + i, y + 6, z + j] = BlockType.Yew_Leaf;
                    }
                }
                // The 5x5 loop just put leaves on the trunk's top block; this line restores it to
                // wood.
                chunk[x, y + 5, z] = BlockType.Yew_Wood;
                // Clearing the four corners turns the 5x5 square into a rounded layer of 21
                // blocks.
                chunk[x - 2, y + 5, z + 2] = BlockType.Air;
                chunk[x + 2, y + 5, z - 2] = BlockType.Air;
                chunk[x - 2, y + 5, z - 2] = BlockType.Air;
                chunk[x + 2, y + 5, z + 2] = BlockType.Air;

                // The same trim on the 3x3 layer leaves a plus of 5 leaves.
                chunk[x - 1, y + 6, z + 1] = BlockType.Air;
                chunk[x + 1, y + 6, z - 1] = BlockType.Air;
                chunk[x - 1, y + 6, z - 1] = BlockType.Air;
                chunk[x + 1, y + 6, z + 1] = BlockType.Air;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Fills a cube centred on the base with stone or cobble; the cube's half-width comes from
        /// Perlin noise.
        /// </summary>
        public static void Generate_RockPile(Chunk chunk, int x, int y, int z)
        {
            try
            {
                // Noise times 2, rounded. For example, 0.6 gives 1.2, so size is 1 and the cube is
                // 3x3x3, 27 blocks; size 0 gives a single block.
                int size = Mathf.RoundToInt(Mathf.PerlinNoise(x * 0.69f, z * 0.69f) * 2);
                for (int i = -size; i <= size; i++)
                {
                    for (int j = -size; j <= size; j++)
                    {
                        for(int k = -size; k <= size; k++)
                        {
                            // Simplex noise above zero at each cell chooses stone, otherwise
                            // cobble, so the mix varies block by block.
                            if (SimplexNoise.Noise.Generate(i + x, j + y, k + z) > 0f)
                            {
                                chunk[x + i, y + j, z + k] = BlockType.Stone;
                                continue;
                            }
                            chunk[x + i, y + j, z + k] = BlockType.Cobble;
                        }
                    }
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Builds a small Furnica tree: a 5-block trunk, a 5x5 leaf layer at y+2 with its corners
        /// cut, and a 3x3 leaf block from y+3 to y+4 with one leaf sticking out on each side at
        /// y+3. A leaf plus sits at y+5 and a single leaf at y+6.
        /// </summary>
        public static void Generate_EnchantedFurnicaTree(Chunk chunk, int x, int y, int z)
        {
            try
            {

                // IF PERLIN NOISE HIGHER THAN 0.5, PLUS 1 AND MOVE UP

                if (Mathf.PerlinNoise(x * 0.069f, z * 0.069f) >= 0.5f)
                {
                    y++;
                }
                for (int i = 0; i < 5; i++)
                {
                    // The trunk is laid first, but the leaf layers from y+2 to y+4 overwrite it;
                    // the closing loop puts it back.
                    chunk[x, y + i, z] = (ushort)BlockType.Furnica_Tree;
                }
                // LEAVES

                for(int i = -2; i <= 2; i++)
                {
                    for(int j = -2; j <= 2; j++)
                    {
                        chunk[x + i, y + 2, z + j] = (ushort)BlockType.Furnica_Tree_Leaves;
                    }
                }
                chunk[x - 2, y + 2, z - 2] = (ushort)BlockType.Air;
                chunk[x - 2, y + 2, z + 2] = (ushort)BlockType.Air;
                chunk[x + 2, y + 2, z - 2] = (ushort)BlockType.Air;
                chunk[x + 2, y + 2, z + 2] = (ushort)BlockType.Air;

                for(int i = -1; i <= 1; i++)
                {
                    for(int j = 3; j <= 4; j++)
                    {
                        for(int k = -1; k <= 1; k++)
                        {
                            chunk[x + i, y + j, z + k] = (ushort)BlockType.Furnica_Tree_Leaves;
                        }
                    }
                }

                // These arms sit two blocks out, beyond the edge of the 3x3 block.
                chunk[x, y + 3, z - 2] = (ushort)BlockType.Furnica_Tree_Leaves;
                chunk[x, y + 3, z + 2] = (ushort)BlockType.Furnica_Tree_Leaves;
                chunk[x - 2, y + 3, z] = (ushort)BlockType.Furnica_Tree_Leaves;
                chunk[x + 2, y + 3, z] = (ushort)BlockType.Furnica_Tree_Leaves;

                chunk[x, y + 5, z - 1] = (ushort)BlockType.Furnica_Tree_Leaves;
                chunk[x, y + 5, z + 1] = (ushort)BlockType.Furnica_Tree_Leaves;
                chunk[x - 1, y + 5, z] = (ushort)BlockType.Furnica_Tree_Leaves;
                chunk[x + 1, y + 5, z] = (ushort)BlockType.Furnica_Tree_Leaves;

                // The centre leaf closes the plus at y+5, right above the trunk's top at y+4.
                chunk[x, y + 5, z] = (ushort)BlockType.Furnica_Tree_Leaves;

                chunk[x, y + 6, z] = (ushort)BlockType.Furnica_Tree_Leaves;

                // Re-lays the trunk over the leaves that the layers at y+2, y+3 and y+4 placed in
                // its column.
                for (int i = 0; i < 5; i++)
                {
                    chunk[x, y + i, z] = (ushort)BlockType.Furnica_Tree;
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Builds a larger Furnica tree: an 8-block trunk and a 5x5 leaf layer with cut corners at
        /// y+5. Above it come a 3x3 leaf block from y+6 to y+7 with arms at y+6, a plus with its
        /// centre at y+8 and one leaf at y+9. A small ring of leaves sits lower on the trunk.
        /// </summary>
        public static void Generate_EnchantedBigFurnicaTree(Chunk chunk, int x, int y, int z)
        {
            try
            {

                // IF PERLIN NOISE HIGHER THAN 0.5, PLUS 1 AND MOVE UP

                if (Mathf.PerlinNoise(x * 0.069f, z * 0.069f) >= 0.5f)
                {
                    y++;
                }
                for (int i = 0; i < 8; i++)
                {
                    chunk[x, y + i, z] = (ushort)BlockType.Furnica_Tree;
                }
                // LEAVES

                for (int i = -2; i <= 2; i++)
                {
                    for (int j = -2; j <= 2; j++)
                    {
                        chunk[x + i, y + 5, z + j] = (ushort)BlockType.Furnica_Tree_Leaves;
                    }
                }
                chunk[x - 2, y + 5, z - 2] = (ushort)BlockType.Air;
                chunk[x - 2, y + 5, z + 2] = (ushort)BlockType.Air;
                chunk[x + 2, y + 5, z - 2] = (ushort)BlockType.Air;
                chunk[x + 2, y + 5, z + 2] = (ushort)BlockType.Air;

                for (int i = -1; i <= 1; i++)
                {
                    for (int j = 6; j <= 7; j++)
                    {
                        for (int k = -1; k <= 1; k++)
                        {
                            chunk[x + i, y + j, z + k] = (ushort)BlockType.Furnica_Tree_Leaves;
                        }
                    }
                }

                chunk[x, y + 6, z - 2] = (ushort)BlockType.Furnica_Tree_Leaves;
                chunk[x, y + 6, z + 2] = (ushort)BlockType.Furnica_Tree_Leaves;
                chunk[x - 2, y + 6, z] = (ushort)BlockType.Furnica_Tree_Leaves;
                chunk[x + 2, y + 6, z] = (ushort)BlockType.Furnica_Tree_Leaves;

                chunk[x, y + 8, z - 1] = (ushort)BlockType.Furnica_Tree_Leaves;
                chunk[x, y + 8, z + 1] = (ushort)BlockType.Furnica_Tree_Leaves;
                chunk[x - 1, y + 8, z] = (ushort)BlockType.Furnica_Tree_Leaves;
                chunk[x + 1, y + 8, z] = (ushort)BlockType.Furnica_Tree_Leaves;

                // This is the same noise test as the height shift above, with x and z unchanged.
                // So a raised tree gets its ring at y+4 and an unraised one at y+3.
                if (Mathf.PerlinNoise(x * 0.069f, z * 0.069f) >= 0.5f)
                {
                    chunk[x, y + 4, z - 1] = (ushort)BlockType.Furnica_Tree_Leaves;
                    chunk[x, y + 4, z + 1] = (ushort)BlockType.Furnica_Tree_Leaves;
                    chunk[x - 1, y + 4, z] = (ushort)BlockType.Furnica_Tree_Leaves;
                    chunk[x + 1, y + 4, z] = (ushort)BlockType.Furnica_Tree_Leaves;
                }

                else
                {
                    chunk[x, y + 3, z - 1] = (ushort)BlockType.Furnica_Tree_Leaves;
                    chunk[x, y + 3, z + 1] = (ushort)BlockType.Furnica_Tree_Leaves;
                    chunk[x - 1, y + 3, z] = (ushort)BlockType.Furnica_Tree_Leaves;
                    chunk[x + 1, y + 3, z] = (ushort)BlockType.Furnica_Tree_Leaves;
                }

                chunk[x, y + 8, z] = (ushort)BlockType.Furnica_Tree_Leaves;

                chunk[x, y + 9, z] = (ushort)BlockType.Furnica_Tree_Leaves;

                // Re-lays the 8-block trunk over the leaves that the layers from y+5 to y+7 put in
                // its column.
                for (int i = 0; i < 8; i++)
                {
                    chunk[x, y + i, z] = (ushort)BlockType.Furnica_Tree;
                }
            }
            catch
            {

            }
        }

        // PINE STUFF

        public static void Generate_PineTree(Chunk chunk, int x, int y, int z)
        {
            // Builds a pine tree with an 8-block trunk and tiers of leaves: a 5x5 layer with cut
            // corners at y+2, then a 3x3 block from y+3 to y+4 with arms two blocks out at y+3.
            // Above that come a leaf plus at y+5, another 3x3 block from y+6 to y+7, a plus with
            // its centre at y+8 and a single leaf at y+9.
            try
            {
                for (int i = 0; i < 8; i++)
                {
                    chunk[x, y + i, z] = (ushort)BlockType.Pine_Log;
                }
                for(int i = -1; i <= 1; i++)
                {
                    for(int j = -1; j <= 1; j++)
                    {
                        chunk[x + i, y + 5, z + j] = (ushort)BlockType.Pine_Leaves;
                    }
                }

                // Trimming the corners leaves a plus of leaves around the trunk at y+5.
                chunk[x - 1, y + 5, z - 1] = (ushort)BlockType.Air;
                chunk[x - 1, y + 5, z + 1] = (ushort)BlockType.Air;
                chunk[x + 1, y + 5, z - 1] = (ushort)BlockType.Air;
                chunk[x + 1, y + 5, z + 1] = (ushort)BlockType.Air;

                for (int i = -1; i <= 1; i++)
                {
                    for (int j = 6; j <= 7; j++)
                    {
                        for (int k = -1; k <= 1; k++)
                        {
                            chunk[x + i, y + j, z + k] = (ushort)BlockType.Pine_Leaves;
                        }
                    }
                }

                chunk[x, y + 6, z - 1] = (ushort)BlockType.Pine_Leaves;
                chunk[x, y + 6, z + 1] = (ushort)BlockType.Pine_Leaves;
                chunk[x - 1, y + 6, z] = (ushort)BlockType.Pine_Leaves;
                chunk[x + 1, y + 6, z] = (ushort)BlockType.Pine_Leaves;

                chunk[x, y + 8, z - 1] = (ushort)BlockType.Pine_Leaves;
                chunk[x, y + 8, z + 1] = (ushort)BlockType.Pine_Leaves;
                chunk[x - 1, y + 8, z] = (ushort)BlockType.Pine_Leaves;
                chunk[x + 1, y + 8, z] = (ushort)BlockType.Pine_Leaves;

                chunk[x, y + 8, z] = (ushort)BlockType.Pine_Leaves;

                chunk[x, y + 9, z] = (ushort)BlockType.Pine_Leaves;

                // The lower tiers are drawn after the upper ones, but they touch separate heights,
                // so the order between tiers does not matter.
                for (int i = -2; i <= 2; i++)
                {
                    for( int j = -2; j <= 2; j++)
                    {
                        chunk[x + i, y + 2, z + j] = (ushort)BlockType.Pine_Leaves;
                    }
                }

                chunk[x - 2, y + 2, z - 2] = (ushort)BlockType.Air;
                chunk[x - 2, y + 2, z + 2] = (ushort)BlockType.Air;
                chunk[x + 2, y + 2, z - 2] = (ushort)BlockType.Air;
                chunk[x + 2, y + 2, z + 2] = (ushort)BlockType.Air;
                

                for (int i = -1; i <= 1; i++)
                {
                    for (int j = 3; j <= 4; j++)
                    {
                        for (int k = -1; k <= 1; k++)
                        {
                            chunk[x + i, y + j, z + k] = (ushort)BlockType.Pine_Leaves;
                        }
                    }
                }

                chunk[x, y + 3, z - 2] = (ushort)BlockType.Pine_Leaves;
                chunk[x, y + 3, z + 2] = (ushort)BlockType.Pine_Leaves;
                chunk[x - 2, y + 3, z] = (ushort)BlockType.Pine_Leaves;
                chunk[x + 2, y + 3, z] = (ushort)BlockType.Pine_Leaves;

                chunk[x, y + 5, z - 1] = (ushort)BlockType.Pine_Leaves;
                chunk[x, y + 5, z + 1] = (ushort)BlockType.Pine_Leaves;
                chunk[x - 1, y + 5, z] = (ushort)BlockType.Pine_Leaves;
                chunk[x + 1, y + 5, z] = (ushort)BlockType.Pine_Leaves;

                // This line and the next put leaves in the trunk column at y+5 and y+6; the
                // closing loop turns them back into log.
                chunk[x, y + 5, z] = (ushort)BlockType.Pine_Leaves;

                chunk[x, y + 6, z] = (ushort)BlockType.Pine_Leaves;

                // Laid last, so every leaf written into the trunk column from y to y+7 is replaced
                // by log.
                for (int i = 0; i < 8; i++)
                {
                    chunk[x, y + i, z] = (ushort)BlockType.Pine_Log;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Places one of three bush shapes one block above the base, picked by Perlin noise at x
        /// and z.
        /// </summary>
        public static void Generate_PineBush(Chunk chunk, int x, int y, int z)
        {
            try
            {
                y++;
                float noise = Mathf.PerlinNoise(x * 0.069f, z * 0.069f);

                // Example: noise 0.2 gives a log topped with a leaf plus three side leaves, 0.5
                // gives two leaves side by side, and 0.9 gives a single leaf.
                if(noise < 0.33f)
                {
                    chunk[x, y, z] = BlockType.Pine_Log;
                    chunk[x, y + 1, z] = BlockType.Pine_Leaves;

                    chunk[x, y, z + 1] = BlockType.Pine_Leaves;
                    chunk[x + 1, y, z] = BlockType.Pine_Leaves;
                    chunk[x - 1, y, z] = BlockType.Pine_Leaves;
                }
                else if(noise < 0.77f)
                {
                    chunk[x, y, z] = BlockType.Pine_Leaves;
                    chunk[x, y, z - 1] = BlockType.Pine_Leaves;
                }
                else
                {
                    chunk[x, y, z] = BlockType.Pine_Leaves;
                }

            }
            catch
            {

            }
        }

        // Cactus

        public static void Generate_Cactus(Chunk chunk, int x, int y, int z)
        {
            // Grows a cactus starting one block above the base. One noise sample sets its height
            // and a second chooses between a plain column and a column with two arms.
            try
            {
                y++;
                // x and z are swapped in this sample, so it reads a different noise value from the
                // shape test below; size ranges from 0 to 4.
                int size = Mathf.RoundToInt(Mathf.PerlinNoise(z * 0.069f, x * 0.069f) * 4);
                if (Mathf.PerlinNoise(x * 0.069f, z * 0.069f) > 0.5f)
                {
                    // The bound is inclusive, so the column is size+4 blocks tall; for example,
                    // size 2 fills y to y+5.
                    for (int i = 0; i <= size + 3; i++)
                    {
                        chunk[x, y + i, z] = BlockType.Cactus;
                    }
                    // A third sample, at a coarser scale, lays the arms along z or along x; each
                    // arm is two blocks high, at y+size+1 and y+size+2.
                    if (Mathf.PerlinNoise(x * 0.032f, z * 0.032f) > 0.5f)
                    {
                        chunk[x, y + size + 1, z + 1] = BlockType.Cactus;
                        chunk[x, y + size + 2, z + 1] = BlockType.Cactus;
                        chunk[x, y + size + 1, z - 1] = BlockType.Cactus;
                        chunk[x, y + size + 2, z - 1] = BlockType.Cactus;
                    }
                    else
                    {
                        chunk[x + 1, y + size + 1, z] = BlockType.Cactus;
                        chunk[x + 1, y + size + 2, z] = BlockType.Cactus;
                        chunk[x - 1, y + size + 1, z] = BlockType.Cactus;
                        chunk[x - 1, y + size + 2, z] = BlockType.Cactus;
                    }
                }
                else
                {
                    // Without arms the column is only size+2 blocks tall; for example, size 2
                    // gives 4 blocks.
                    for (int i = 0; i < size + 2; i++)
                    {
                        chunk[x, y + i, z] = BlockType.Cactus;
                    }
                }
            }
            catch
            {

            }
        }


        // HECH TREE

        public static void Generate_HechTree(Chunk chunk, int x, int y, int z)
        {
            // Builds a Hech tree: a 7-block trunk from y to y+6 under a canopy made of a 3x3 layer
            // at y+5, a 5x5 slab from y+6 to y+7 and a 3x3 cap at y+8. The canopy is drawn first
            // and the trunk last, so the trunk replaces the leaves in its column at y+5 and y+6.
            try
            {
                for(int i = -1; i < 2; i++)
                {
                    for(int j = -1; j < 2; j++)
                    {
                        chunk[x + i, y + 8, z + j] = BlockType.HechLeaves;
                    }
                }

                for(int i = -2; i < 3; i++)
                {
                    for(int j = -2; j < 3; j++)
                    {
                        for(int k = 6; k < 8; k++)
                        {
                            chunk[x + i, y + k, z + j] = BlockType.HechLeaves;
                        }
                    }
                }

                for(int i = -1; i < 2; i++)
                {
                    for(int j = -1; j < 2; j++)
                    {
                        chunk[x + i, y + 5, z + j] = BlockType.HechLeaves;
                    }
                }

                for (int i = 0; i < 7; i++)
                {
                    chunk[x, y + i, z] = BlockType.HechWood;
                }
            }
            catch
            {

            }
        }
    }
}
