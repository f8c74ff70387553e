using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using MigblockServer;
using MigblockServer.ChunkCache;
using MigblockServer.MainServer;
using UltimateSerializer;
using Vector3Int = UnityEngine.Vector3Int;

namespace MigblockServer.Modules.BlockUpdates
{
    /// <summary>
    /// A queue of crop blocks. Each cell counts down and then moves its block to the next growth
    /// stage.
    /// </summary>
    public static class CropMatrix
    {
        private static Mutex mutex = new Mutex();

        [Serializable]
        public class CropCell
        {
            public Vector3Int pos;
            public int timer;
        }

        private static List<CropCell> simCache = new();

        /// <summary>
        /// Starts at 10, so the first periodic save comes on the 11th simulate pass. After that, a
        /// save comes every 9 passes.
        /// </summary>
        private static int saveTimer = 10;

        private static Random random = new();

        // ---------------------------------- //

        private static void Load()
        {
            if(File.Exists(GlobalRuntimeValues.WorldName+"/data/crops.data"))
            {
                simCache = USerialization.Deserialize<List<CropCell>>(File.ReadAllBytes(GlobalRuntimeValues.WorldName+"/data/crops.data"));
            }
            else
            {
                simCache = new List<CropCell>();
            }
        }

        private static void Save()
        {
            mutex.WaitOne();
            try
            {
                // An empty queue deletes the file rather than writing an empty list, so Load then
                // starts from a fresh list.
                if(simCache.Count==0)
                {
                    if(File.Exists(GlobalRuntimeValues.WorldName+"/data/crops.data"))
                    {
                        File.Delete(GlobalRuntimeValues.WorldName+"/data/crops.data");
                    }
                }
                else
                {
                    File.WriteAllBytes(GlobalRuntimeValues.WorldName+"/data/crops.data",USerialization.Serialize(simCache));
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        private static void AddCell(CropCell cell)
        {
            mutex.WaitOne();
            try
            {
                simCache.Add(cell);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// The caller must make sure the queue is not empty.
        /// </summary>
        private static CropCell PopCell()
        {
            CropCell cell;
            mutex.WaitOne();
            try
            {
                cell = simCache[0];
                simCache.RemoveAt(0);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            return(cell);
        }

        // ---------------------------------- //


        public static void AddCropToSimulation(Vector3Int pos)
        {
            // The timer comes from the block that is at this position now. A block that is not a
            // crop gets a timer of 0, so it moves on at its first pass.
            AddCell(new CropCell(){pos=pos,timer=GetCropTime(ChunkManager.GetWorldValue(pos.x,pos.y,pos.z,true))});
            Save();
        }

        public static void Start()
        {
            Load();
        }

        public static void Tick()
        {
            // Crops do not grow in winter: the timers are frozen, and the periodic save is skipped
            // too.
            if(GlobalRuntimeValues.isWinter){return;}
            Simulate();
        }

        private static void Simulate()
        {
            // The count is taken before the loop, so cells put back during this pass wait until
            // the next tick.
            int count=0;
            mutex.WaitOne();
            try
            {
                count = simCache.Count;
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            for(int i = 0; i < count; i++)
            {
                CropCell cell = PopCell();
                if(!IsCrop(ChunkManager.GetWorldValue(cell.pos.x,cell.pos.y,cell.pos.z,true)))
                {
                    continue;
                }
                if(!GroundSuitable(ChunkManager.GetWorldValue(cell.pos.x,cell.pos.y,cell.pos.z,true),ChunkManager.GetWorldValue(cell.pos.x,cell.pos.y-1,cell.pos.z,true)))
                {
                    // A cell standing on ground it cannot use has its block set to id 704 and is
                    // dropped from the queue.
                    MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(cell.pos.x,cell.pos.y,cell.pos.z,704);
                    continue;
                }
                // A cropRate of 0 or less means the timers never reach 0.
                cell.timer-=GlobalRuntimeValues.cropRate;
                if(cell.timer <= 0)
                {
                    // A cell goes back in the queue only when the stage it grew into can still
                    // grow. Final stages drop out.
                    if(ToggleNext(cell.pos.x,cell.pos.y,cell.pos.z))
                    {
                        // The new timer is read after the toggle. This only gives a nonzero timer
                        // if the toggle has already changed the world value by then.
                        cell.timer = GetCropTime(ChunkManager.GetWorldValue(cell.pos.x,cell.pos.y,cell.pos.z,true));
                        AddCell(cell);
                    }
                }
                else
                {
                    AddCell(cell);
                }
            }
            if(saveTimer <= 0)
            {
                Save();
                saveTimer = 8;
            }
            else
            {
                saveTimer--;
            }
        }

        // ------------------------ //

        private static bool ToggleNext(int x, int y, int z)
        {
            // Each line of stages runs up one id at a time, except that 712 goes straight to 714.
            // The return value tells whether the new stage grows again. An id that is not a stage,
            // or is a final stage, returns false and changes nothing.
            switch(ChunkManager.GetWorldValue(x,y,z,true))
            {
                default: return(false);

                case 705: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,706); return(true);

                case 706: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,707); return(true);

                case 707: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,708); return(true);

                case 708: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,709); return(true);

                case 709: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,710); return(false);

                case 711: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,712); return(true);

                case 712: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,714); return(true);

                case 714: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,715); return(true);

                case 715: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,716); return(true);

                case 716: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,717); return(false);

                case 718: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,719); return(true);

                case 719: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,720); return(true);

                case 720: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,721); return(true);

                case 721: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,722); return(true);

                case 722: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,723); return(false);

                case 724: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,725); return(true);

                case 725: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,726); return(true);

                case 726: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,727); return(true);

                case 727: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,728); return(false);

                case 729: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,730); return(true);

                case 730: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,731); return(true);

                case 731: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,732); return(true);

                case 732: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,733); return(false);

                case 734: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,735); return(true);

                case 735: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,736); return(true);

                case 736: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,737); return(false);

                case 738: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,739); return(true);

                case 739: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,740); return(true);

                case 740: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,741); return(false);
            }
        }

        /// <summary>
        /// This list must cover every id that ToggleNext and GroundSuitable handle, since Simulate
        /// drops a cell when this returns false.
        /// </summary>
        public static bool IsCrop(ushort id)
        {
            switch(id)
            {
                default: return(false);
                
                case 705: return(true);
                case 706: return(true);
                case 707: return(true);
                case 708: return(true);
                case 709: return(true);
                case 710: return(true);
                case 711: return(true);
                case 712: return(true);

                case 714: return(true);
                case 715: return(true);
                case 716: return(true);
                case 717: return(true);

                case 718: return(true);
                case 719: return(true);
                case 720: return(true);
                case 721: return(true);
                case 722: return(true);
                case 723: return(true);

                case 724: return(true);
                case 725: return(true);
                case 726: return(true);
                case 727: return(true);
                case 728: return(true);

                case 729: return(true);
                case 730: return(true);
                case 731: return(true);
                case 732: return(true);
                case 733: return(true);

                case 734: return(true);
                case 735: return(true);
                case 736: return(true);
                case 737: return(true);

                case 738: return(true);
                case 739: return(true);
                case 740: return(true);
                case 741: return(true);
            }
        }

        private static int GetCropTime(ushort id)
        {
            if(!IsCrop(id)){return(0);}
            // Random.Next leaves out the upper bound, so the timer is 69 to 819. With a cropRate
            // of 1, a stage takes that many passes.
            return(random.Next(69,820));
        }

        /// <summary>
        /// Crops from 705 through 733 need ground id 742 below them; crops from 734 through 741
        /// need ground id 744.
        /// </summary>
        private static bool GroundSuitable(ushort cropId, ushort groundId)
        {
            switch(cropId)
            {
                default: return(false);
                
                case 705: return(groundId==742);
                case 706: return(groundId==742);
                case 707: return(groundId==742);
                case 708: return(groundId==742);
                case 709: return(groundId==742);
                case 710: return(groundId==742);
                case 711: return(groundId==742);
                case 712: return(groundId==742);

                case 714: return(groundId==742);
                case 715: return(groundId==742);
                case 716: return(groundId==742);
                case 717: return(groundId==742);

                case 718: return(groundId==742);
                case 719: return(groundId==742);
                case 720: return(groundId==742);
                case 721: return(groundId==742);
                case 722: return(groundId==742);
                case 723: return(groundId==742);

                case 724: return(groundId==742);
                case 725: return(groundId==742);
                case 726: return(groundId==742);
                case 727: return(groundId==742);
                case 728: return(groundId==742);

                case 729: return(groundId==742);
                case 730: return(groundId==742);
                case 731: return(groundId==742);
                case 732: return(groundId==742);
                case 733: return(groundId==742);

                case 734: return(groundId==744);
                case 735: return(groundId==744);
                case 736: return(groundId==744);
                case 737: return(groundId==744);

                case 738: return(groundId==744);
                case 739: return(groundId==744);
                case 740: return(groundId==744);
                case 741: return(groundId==744);
            }
        }
    }
}
