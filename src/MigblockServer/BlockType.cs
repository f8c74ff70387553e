namespace MigblockServer
{
    /// <summary>
    /// The block ids that TerrainStructures places, under the names it gives them. The global
    /// BlockType is the category enum of the block catalogue.
    /// </summary>
    public static class BlockType
    {
        public const ushort Air = BlockID.Air;
        public const ushort Stone = BlockID.STDStone;
        public const ushort Cobble = BlockID.STDRock;
        public const ushort Yew_Wood = BlockID.YewLog;
        public const ushort Yew_Leaf = BlockID.YewLeaves;
        public const ushort Furnica_Tree = BlockID.FurnicaLog;
        public const ushort Furnica_Tree_Leaves = BlockID.FurnicaLeaves;
        public const ushort Pine_Log = BlockID.PineLog;
        public const ushort Pine_Leaves = BlockID.PineLeaves;
        public const ushort Cactus = BlockID.STDCactus;
        public const ushort HechWood = BlockID.OakLog;
        public const ushort HechLeaves = BlockID.OakLeaves;
    }
}
