/// <summary>
/// Defines shared codes for the server: block material kinds, biome kinds, network packet type
/// numbers and entity type numbers. It holds only data and no behaviour. Code that stores or
/// compares these values depends on the exact numbers, so renumbering a member changes what
/// existing values mean.
/// </summary>
public enum BlockType
{
    /// <summary>
    /// Each value is set explicitly, so reordering members keeps their numbers; wood, at 0, is also
    /// what default(BlockType) gives.
    /// </summary>
    wood = 0,
    stone = 1,
    soil = 2,
    other = 3
}
namespace MigblockServer
{


    /// <summary>
    /// No values are given, so members count up from 0 in declaration order: Plains1 is 0, Ocean 8
    /// and DesertMountains 13. Inserting or reordering a member shifts every member after it.
    /// </summary>
    public enum BiomeType
    {
        Plains1, Plains2, Highlands, CrazyMountains, StoneMountains, Mountains, EnchantedForest,
        InsaneMountains, Ocean, Beach, LightForest, Forest, Desert, DesertMountains
    };
}

namespace MigblockServer.MainServer
{
    /// <summary>
    /// These are const ints rather than an enum, so they work directly as int values in switches.
    /// C# copies const values into the code that uses them, so changing a number means rebuilding
    /// every assembly that refers to it.
    /// </summary>
    public static class PacketTypes
    {
        /// <summary>
        /// No response constant in this class pairs with ChunkRequest.
        /// </summary>
        public const int ChunkRequest = 0;
        public const int PlayerPosUpdateRequest = 1;
        public const int PlayerPosUpdateResponse = 2;
        public const int BlockEditRequest = 3;
        public const int BlockEditResponse = 4;
        public const int ChatMessageRequest = 5;
        public const int ChatMessageResponse = 6;
        public const int PlayerJoinResponse = 7;
        public const int PlayerLeaveResponse = 8;
        public const int SavePlayerDataRequest = 9;
        public const int UpdatePlayerDataResponse = 10;
        public const int ChestContentsRequest = 11;
        public const int ChestContentsResponse = 12;
        /// <summary>
        /// Numbering jumps from 12 to 14 here, and no constant in this class uses 13.
        /// </summary>
        public const int ChestContentsSetRequest = 14;
        public const int PlaySoundRequest = 15;
        public const int PlaySoundResponse = 16;
        public const int LocaleUpdate = 17;
        public const int CreateNewCorpseRequest = 18;
        public const int DestroyCorpseRequest = 19;
        public const int CorpseContentsRequest = 20;
        public const int CorpseContentsResponse = 21;
        public const int CorpseContentsSetRequest = 22;
        public const int CreateEntityResponse = 23;
        public const int DestroyEntityResponse = 24;
        public const int SetHandDisplay = 25;
        public const int SwingHand = 26;
        public const int PlayParticleRequest = 27;
        public const int PlayParticleResponse = 28;
        public const int DamagePlayerRequest = 29;
        public const int TakeDamageResponse = 30;
        public const int BlockToggleRequest = 31;
        public const int BlockToggleResponse = 32;
        public const int DeathMessageRequest = 33;
        public const int ProjectileCreateRequest = 34;
        public const int ProjectileCreateResponse = 35;
        public const int MetaDataGetRequest = 36;
        public const int MetaDataSetRequest = 37;
        public const int MetaDataGetResponse = 38;
        public const int PingCheckRequest = 39;
        public const int GetDayEpochRequest = 40;
        public const int GetDayEpochResponse = 41;
        public const int GetSeasonEpochRequest = 42;
        public const int GetSeasonEpochResponse = 43;
        public const int CreatureControlRequest = 44;
        public const int CreatureControlResponse = 45;
        public const int SpawnCreatureRequest = 46;
        public const int SpawnCreatureResponse = 47;
        public const int DespawnCreatureRequest = 48;
        public const int DespawnCreatureResponse = 49;
        public const int DamageCreatureRequest = 50;
        public const int DamageCreatureResponse = 51;
        public const int InteractWithCreatureRequest = 52;
        public const int InteractWithCreatureResponse = 53;
        public const int CreateFloatingItemRequest = 54;
        public const int CreateFloatingItemResponse = 55;
        public const int DestroyFloatingItemRequest = 56;
        public const int DestroyFloatingItemResponse = 57;
        public const int ObscureChestContentsRequest = 58;
        public const int ObscureChestContentsSetRequest = 59;
        public const int WarphengeInfoRequest = 60;
        public const int WarphengeInfoResponse = 61;
        public const int WarphengeInfoWriteRequest = 62;
    }
}

namespace MigblockServer.Modules.Entity
{
    /// <summary>
    /// These ids are a separate numbering from PacketTypes: Corpse is 0, the same number as
    /// ChunkRequest, so the two sets must not be mixed.
    /// </summary>
    public static class EntityTypes
    {
        public const int Corpse = 0;
        public const int BreakEffect = 1;
    }
}
