namespace MigblockServer.MainServer.Network.BinDataController
{
    public static class Helix
    {
        /// <summary>
        /// True when a block with this id leaves room for grass below it: grass stays and spreads
        /// only under blocks that are not solid.
        /// </summary>
        public static bool IdKillsGrass(ushort id)
        {
            return !BlockIndex.Get(id).solid;
        }
    }
}
