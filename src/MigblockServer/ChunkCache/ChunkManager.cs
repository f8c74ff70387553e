using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace MigblockServer.ChunkCache
{
    /// <summary>
    /// The world store. Sectors are cached in memory, loaded from their files under
    /// &lt;world&gt;/area/ when first used, and chunks that were never made are generated. One lock
    /// guards the cache and the generation, since TerrainGeneration keeps its state in static
    /// fields.
    /// </summary>
    public static class ChunkManager
    {
        private static readonly object cacheLock = new object();
        private static Dictionary<SectorLoc, Sector> sectors = new Dictionary<SectorLoc, Sector>();
        private static HashSet<SectorLoc> unsavedSectors = new HashSet<SectorLoc>();

        private static string SectorFile(SectorLoc loc)
        {
            return GlobalRuntimeValues.WorldName + "/area/" + loc.X + "_" + loc.Y + "_" + loc.Z + ".mbs";
        }

        /// <summary>
        /// With load false, a chunk that is not cached gives null instead of being loaded or
        /// generated.
        /// </summary>
        private static Chunk GetChunk(ChunkLoc loc, bool load)
        {
            SectorLoc sectorLoc = SectorLoc.FromChunkPos(loc);
            if (!sectors.TryGetValue(sectorLoc, out Sector sector))
            {
                if (!load)
                {
                    return null;
                }
                sector = new Sector(sectorLoc);
                if (File.Exists(SectorFile(sectorLoc)))
                {
                    sector.Deserialize(CompressionUtility.GZipCompression.Decompress(File.ReadAllBytes(SectorFile(sectorLoc))));
                }
                sectors.Add(sectorLoc, sector);
            }

            Chunk chunk = sector[loc.X & 3, loc.Y & 3, loc.Z & 3];
            if (chunk == null && load)
            {
                chunk = new Chunk(loc);
                TerrainGeneration.FillChunk(chunk);
                chunk.filled = true;
                sector[loc.X & 3, loc.Y & 3, loc.Z & 3] = chunk;
            }
            return chunk;
        }

        /// <summary>
        /// Returns a copy of the chunk's 8192 values.
        /// </summary>
        public static ushort[] GetChunkValues(ChunkLoc loc)
        {
            lock (cacheLock)
            {
                return (ushort[])GetChunk(loc, true).GetValues().Clone();
            }
        }

        public static ushort GetWorldValue(int x, int y, int z, bool load)
        {
            lock (cacheLock)
            {
                Chunk chunk = GetChunk(ChunkLoc.FromWorldPos(x, y, z), load);
                return chunk == null ? (ushort)0 : chunk[x & 15, y & 31, z & 15];
            }
        }

        public static void SetWorldValue(int x, int y, int z, ushort id)
        {
            lock (cacheLock)
            {
                ChunkLoc loc = ChunkLoc.FromWorldPos(x, y, z);
                GetChunk(loc, true)[x & 15, y & 31, z & 15] = id;
                unsavedSectors.Add(SectorLoc.FromChunkPos(loc));
            }
        }

        public static int GetUnsavedCount()
        {
            lock (cacheLock)
            {
                return unsavedSectors.Count;
            }
        }

        public static void RunSave()
        {
            lock (cacheLock)
            {
                foreach (SectorLoc loc in unsavedSectors)
                {
                    File.WriteAllBytes(SectorFile(loc), CompressionUtility.GZipCompression.Compress(sectors[loc].Serialize()));
                }
                Logging.Log("ChunkManager", "Saved " + unsavedSectors.Count + " Sectors.");
                unsavedSectors.Clear();
            }
        }

        public static int GetSectorCount()
        {
            lock (cacheLock)
            {
                return sectors.Count;
            }
        }

        /// <summary>
        /// Saves what is unsaved and drops every sector from the cache; they load again from
        /// their files when next used.
        /// </summary>
        public static void CollectGarbage()
        {
            lock (cacheLock)
            {
                RunSave();
                sectors.Clear();
            }
        }

        public static List<SectorLoc> GetSectorLocList()
        {
            lock (cacheLock)
            {
                return sectors.Keys.ToList();
            }
        }

        public static Chunk[] GetSectorData(SectorLoc loc)
        {
            lock (cacheLock)
            {
                return sectors.TryGetValue(loc, out Sector sector) ? sector.GetChunks().Where(chunk => chunk != null).ToArray() : new Chunk[0];
            }
        }
    }
}
