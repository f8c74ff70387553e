/*
 * Grows planted crops over time by keeping a queue of cells, each a block position with a
 * countdown, in the world's data/crops.data file. Start loads the queue, and AddCropToSimulation
 * appends a cell with a random countdown and saves at once. Each Tick outside winter runs one pass
 * over every cell present at the start: a cell is dropped if its block is no longer a crop, and
 * its block becomes a dead plant if the ground below is wrong. Otherwise the cell is counted down,
 * and an expired cell moves its block one growth stage. Surviving cells go back to the end of the
 * queue, one mutex guards list access after loading, and a countdown saves the queue every few
 * passes.
 */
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
    public static class CropMatrix
    {
        /// <summary>
        /// Held around each read or change of simCache and around Save. A System.Threading.Mutex
        /// can be taken again by the thread that owns it. Each WaitOne here is paired with a
        /// ReleaseMutex in a finally block, so an exception cannot leave it held.
        /// </summary>
        private static Mutex mutex = new Mutex();

        /// <summary>
        /// One queued crop: the block position and the countdown left before its next growth stage,
        /// serialized as part of the whole list.
        /// </summary>
        [Serializable]
        public class CropCell
        {
            public Vector3Int pos;
            /// <summary>
            /// Goes down by GlobalRuntimeValues.cropRate on each pass and is set from GetCropTime,
            /// so it starts between 69 and 819.
            /// </summary>
            public int timer;
        }

        /// <summary>
        /// Used as a first-in, first-out queue: PopCell takes index 0 and AddCell appends, so cells
        /// are visited in turn. Load replaces the whole list object.
        /// </summary>
        private static List<CropCell> simCache = new();

        /// <summary>
        /// Counts the passes left before the next save. It starts at 10 and resets to 8, so the
        /// first save happens on the 11th pass and then on every 9th pass after that. Winter passes
        /// skip Simulate and do not count.
        /// </summary>
        private static int saveTimer = 10;

        /// <summary>
        /// Shared generator, used by GetCropTime.
        /// </summary>
        private static Random random = new();

        // ---------------------------------- //

        private static void Load()
        {
            // A missing file means no crops are tracked, which matches Save deleting the file once
            // the queue is empty.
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
                // An empty queue removes the file instead of writing an empty list, so the next
                // Load falls back to a new empty list.
                if(simCache.Count==0)
                {
                    if(File.Exists(GlobalRuntimeValues.WorldName+"/data/crops.data"))
                    {
                        File.Delete(GlobalRuntimeValues.WorldName+"/data/crops.data");
                    }
                }
                else
                {
                    // Rewrites the whole file with the full queue each time.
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
        /// Removes and returns the front cell. The list must not be empty, because simCache[0] on
        /// an empty list throws. Simulate calls this exactly as many times as the count it read.
        /// RemoveAt(0) shifts every remaining element, so each pop costs time in proportion to the
        /// queue length.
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
            // The countdown comes from the block currently at pos. If that block is not a crop,
            // GetCropTime returns 0, and the next pass drops the cell at its IsCrop check before
            // the timer is used.
            AddCell(new CropCell(){pos=pos,timer=GetCropTime(ChunkManager.GetWorldValue(pos.x,pos.y,pos.z,true))});
            // Saving right away keeps a newly planted crop across a restart instead of waiting for
            // the periodic save.
            Save();
        }

        public static void Start()
        {
            Load();
        }

        public static void Tick()
        {
            // In winter the whole pass is skipped: countdowns pause and saveTimer does not move.
            if(GlobalRuntimeValues.isWinter){return;}
            Simulate();
        }

        private static void Simulate()
        {
            // Snapshot of the queue length, taken under the lock. Popping exactly this many cells
            // handles each cell queued at the start of the pass once, because re-queued cells and
            // cells added during the pass land behind them. Example: for queue [A,B,C], count is
            // 3. A and B are re-added, giving [C,A,B] after two pops, and the third pop takes C.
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
                // A cell whose block is no longer any crop stage, for example because it was
                // harvested or replaced, is not re-added, which is how cells leave the queue.
                if(!IsCrop(ChunkManager.GetWorldValue(cell.pos.x,cell.pos.y,cell.pos.z,true)))
                {
                    continue;
                }
                // The ground is the block directly below, at y - 1. On the wrong ground the crop
                // block becomes DeadPlant and the cell is dropped, whatever stage it had reached.
                if(!GroundSuitable(ChunkManager.GetWorldValue(cell.pos.x,cell.pos.y,cell.pos.z,true),ChunkManager.GetWorldValue(cell.pos.x,cell.pos.y-1,cell.pos.z,true)))
                {
                    MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(cell.pos.x,cell.pos.y,cell.pos.z,BlockID.DeadPlant);
                    continue;
                }
                // Worked example: a timer of 300 with a cropRate of 5 reaches 0 on the 60th pass,
                // and that pass advances the stage.
                cell.timer-=GlobalRuntimeValues.cropRate;
                if(cell.timer <= 0)
                {
                    // ToggleNext returns true only when the new stage can still grow, in which
                    // case the cell is re-queued. A false return, from stepping into the final
                    // stage or from a block that is already final, drops the cell and ends its
                    // simulation.
                    if(ToggleNext(cell.pos.x,cell.pos.y,cell.pos.z))
                    {
                        // The new countdown is drawn from whatever GetWorldValue returns after the
                        // toggle. GetCropTime only checks IsCrop, so every stage gets the same
                        // 69–819 range, and a non-crop result gives 0.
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
            // Moves the block at (x,y,z) one growth stage forward through SendBlockToggle and
            // reports whether the new stage can grow further. Wheat, corn and spud have stages 0
            // to 5, carrot and grape 0 to 4, and grumroom and plumphelmet 0 to 3. The step into
            // the last stage returns false. Example: Carrot_Stage_3 becomes Carrot_Stage_4 and
            // returns false, so Simulate stops tracking it.
            switch(ChunkManager.GetWorldValue(x,y,z,true))
            {
                // Final stages and any other block fall here: nothing is changed, and the caller
                // drops the cell.
                default: return(false);

                case BlockID.Crop_Wheat_Stage_0: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Wheat_Stage_1); return(true);

                case BlockID.Crop_Wheat_Stage_1: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Wheat_Stage_2); return(true);

                case BlockID.Crop_Wheat_Stage_2: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Wheat_Stage_3); return(true);

                case BlockID.Crop_Wheat_Stage_3: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Wheat_Stage_4); return(true);

                case BlockID.Crop_Wheat_Stage_4: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Wheat_Stage_5); return(false);

                case BlockID.Crop_Corn_Stage_0: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Corn_Stage_1); return(true);

                case BlockID.Crop_Corn_Stage_1: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Corn_Stage_2); return(true);

                case BlockID.Crop_Corn_Stage_2: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Corn_Stage_3); return(true);

                case BlockID.Crop_Corn_Stage_3: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Corn_Stage_4); return(true);

                case BlockID.Crop_Corn_Stage_4: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Corn_Stage_5); return(false);

                case BlockID.Crop_Spud_Stage_0: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Spud_Stage_1); return(true);

                case BlockID.Crop_Spud_Stage_1: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Spud_Stage_2); return(true);

                case BlockID.Crop_Spud_Stage_2: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Spud_Stage_3); return(true);

                case BlockID.Crop_Spud_Stage_3: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Spud_Stage_4); return(true);

                case BlockID.Crop_Spud_Stage_4: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Spud_Stage_5); return(false);

                case BlockID.Crop_Carrot_Stage_0: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Carrot_Stage_1); return(true);

                case BlockID.Crop_Carrot_Stage_1: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Carrot_Stage_2); return(true);

                case BlockID.Crop_Carrot_Stage_2: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Carrot_Stage_3); return(true);

                case BlockID.Crop_Carrot_Stage_3: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Carrot_Stage_4); return(false);

                case BlockID.Crop_Grape_Stage_0: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Grape_Stage_1); return(true);

                case BlockID.Crop_Grape_Stage_1: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Grape_Stage_2); return(true);

                case BlockID.Crop_Grape_Stage_2: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Grape_Stage_3); return(true);

                case BlockID.Crop_Grape_Stage_3: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Grape_Stage_4); return(false);

                case BlockID.Crop_Grumroom_Stage_0: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Grumroom_Stage_1); return(true);

                case BlockID.Crop_Grumroom_Stage_1: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Grumroom_Stage_2); return(true);

                case BlockID.Crop_Grumroom_Stage_2: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Grumroom_Stage_3); return(false);

                case BlockID.Crop_Plumphelmet_Stage_0: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Plumphelmet_Stage_1); return(true);

                case BlockID.Crop_Plumphelmet_Stage_1: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Plumphelmet_Stage_2); return(true);

                case BlockID.Crop_Plumphelmet_Stage_2: MigblockServer.MainServer.BlockEditing.Updates.SendBlockToggle(x,y,z,BlockID.Crop_Plumphelmet_Stage_3); return(false);
            }
        }

        /// <summary>
        /// True for every stage of every listed crop, final stages included. The set matches the
        /// ids GroundSuitable handles, so a block that passes here always gets a real ground check.
        /// </summary>
        public static bool IsCrop(ushort id)
        {
            switch(id)
            {
                default: return(false);
                
                case BlockID.Crop_Wheat_Stage_0: return(true);
                case BlockID.Crop_Wheat_Stage_1: return(true);
                case BlockID.Crop_Wheat_Stage_2: return(true);
                case BlockID.Crop_Wheat_Stage_3: return(true);
                case BlockID.Crop_Wheat_Stage_4: return(true);
                case BlockID.Crop_Wheat_Stage_5: return(true);
                case BlockID.Crop_Corn_Stage_0: return(true);
                case BlockID.Crop_Corn_Stage_1: return(true);

                case BlockID.Crop_Corn_Stage_2: return(true);
                case BlockID.Crop_Corn_Stage_3: return(true);
                case BlockID.Crop_Corn_Stage_4: return(true);
                case BlockID.Crop_Corn_Stage_5: return(true);

                case BlockID.Crop_Spud_Stage_0: return(true);
                case BlockID.Crop_Spud_Stage_1: return(true);
                case BlockID.Crop_Spud_Stage_2: return(true);
                case BlockID.Crop_Spud_Stage_3: return(true);
                case BlockID.Crop_Spud_Stage_4: return(true);
                case BlockID.Crop_Spud_Stage_5: return(true);

                case BlockID.Crop_Carrot_Stage_0: return(true);
                case BlockID.Crop_Carrot_Stage_1: return(true);
                case BlockID.Crop_Carrot_Stage_2: return(true);
                case BlockID.Crop_Carrot_Stage_3: return(true);
                case BlockID.Crop_Carrot_Stage_4: return(true);

                case BlockID.Crop_Grape_Stage_0: return(true);
                case BlockID.Crop_Grape_Stage_1: return(true);
                case BlockID.Crop_Grape_Stage_2: return(true);
                case BlockID.Crop_Grape_Stage_3: return(true);
                case BlockID.Crop_Grape_Stage_4: return(true);

                case BlockID.Crop_Grumroom_Stage_0: return(true);
                case BlockID.Crop_Grumroom_Stage_1: return(true);
                case BlockID.Crop_Grumroom_Stage_2: return(true);
                case BlockID.Crop_Grumroom_Stage_3: return(true);

                case BlockID.Crop_Plumphelmet_Stage_0: return(true);
                case BlockID.Crop_Plumphelmet_Stage_1: return(true);
                case BlockID.Crop_Plumphelmet_Stage_2: return(true);
                case BlockID.Crop_Plumphelmet_Stage_3: return(true);
            }
        }

        /// <summary>
        /// Returns 0 for a non-crop id and otherwise a random countdown that does not depend on the
        /// crop or stage.
        /// </summary>
        private static int GetCropTime(ushort id)
        {
            if(!IsCrop(id)){return(0);}
            // Random.Next excludes its upper bound, so the value runs from 69 to 819.
            return(random.Next(69,820));
        }

        /// <summary>
        /// Checks the block under a crop: wheat, corn, spud, carrot and grape need FarmLand, while
        /// grumroom and plumphelmet need Gravel. Any id that is not a crop stage returns false.
        /// </summary>
        private static bool GroundSuitable(ushort cropId, ushort groundId)
        {
            switch(cropId)
            {
                default: return(false);
                
                case BlockID.Crop_Wheat_Stage_0: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Wheat_Stage_1: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Wheat_Stage_2: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Wheat_Stage_3: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Wheat_Stage_4: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Wheat_Stage_5: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Corn_Stage_0: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Corn_Stage_1: return(groundId==BlockID.FarmLand);

                case BlockID.Crop_Corn_Stage_2: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Corn_Stage_3: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Corn_Stage_4: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Corn_Stage_5: return(groundId==BlockID.FarmLand);

                case BlockID.Crop_Spud_Stage_0: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Spud_Stage_1: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Spud_Stage_2: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Spud_Stage_3: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Spud_Stage_4: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Spud_Stage_5: return(groundId==BlockID.FarmLand);

                case BlockID.Crop_Carrot_Stage_0: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Carrot_Stage_1: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Carrot_Stage_2: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Carrot_Stage_3: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Carrot_Stage_4: return(groundId==BlockID.FarmLand);

                case BlockID.Crop_Grape_Stage_0: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Grape_Stage_1: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Grape_Stage_2: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Grape_Stage_3: return(groundId==BlockID.FarmLand);
                case BlockID.Crop_Grape_Stage_4: return(groundId==BlockID.FarmLand);

                case BlockID.Crop_Grumroom_Stage_0: return(groundId==BlockID.Gravel);
                case BlockID.Crop_Grumroom_Stage_1: return(groundId==BlockID.Gravel);
                case BlockID.Crop_Grumroom_Stage_2: return(groundId==BlockID.Gravel);
                case BlockID.Crop_Grumroom_Stage_3: return(groundId==BlockID.Gravel);

                case BlockID.Crop_Plumphelmet_Stage_0: return(groundId==BlockID.Gravel);
                case BlockID.Crop_Plumphelmet_Stage_1: return(groundId==BlockID.Gravel);
                case BlockID.Crop_Plumphelmet_Stage_2: return(groundId==BlockID.Gravel);
                case BlockID.Crop_Plumphelmet_Stage_3: return(groundId==BlockID.Gravel);
            }
        }
    }
}
