/// <summary>
/// Gives names to numeric block IDs as public ushort constants. The class has no methods, no state
/// and no required call order, so callers can write names in place of raw numbers. Most building
/// materials form a family: a base ID plus Slab_PY/NY, Stairs PX/NX/PZ/NZ, Pillar, Wall_X/Z and
/// Sideslab PX/NX/PZ/NZ. That is fourteen members, usually on a run of nearby numbers, though the
/// order inside a run and where the base sits vary by family. Const values are copied into each
/// compiled caller, so a changed number only takes effect in code recompiled against it.
/// </summary>
public static class BlockID
{
    /// <summary>
    /// Popup_Base and Popup_SmallBase are adjacent, at 824 and 825. The Popup torches are
    /// scattered: 126, 856 and the consecutive 900 to 902. A single range test such as 900 to 902
    /// would therefore miss Popup_Torch and Popup_SparktenTorch.
    /// </summary>
    public const ushort Popup_Base = 824;
    public const ushort Popup_SmallBase = 825;
    public const ushort Sign = 209;
    public const ushort Popup_AmythestTorch = 900;
    public const ushort Popup_RhodoliteTorch = 901;
    public const ushort Popup_WarptiteTorch = 902;
    public const ushort Popup_SparktenTorch = 856;
    public const ushort Popup_Torch = 126;
    /// <summary>
    /// EnchDirt and EnchGrass are adjacent at 60 and 61, while EnchToadstool is 71; nothing in this
    /// class fills the values between them.
    /// </summary>
    public const ushort EnchGrass = 61;
    public const ushort EnchDirt = 60;
    public const ushort EnchToadstool = 71;
    /// <summary>
    /// Air is 0, which is also the default value of ushort. A freshly allocated ushort array, or a
    /// ushort field never assigned, already compares equal to Air without an explicit fill.
    /// </summary>
    public const ushort Air = 0;
    public const ushort Water = 6;
    public const ushort Blood = 207;
    /// <summary>
    /// Polished schist fills 414 to 427 with no gap: base 414, slabs 415–416, stairs 417–420,
    /// pillar 421, walls 422–423, sideslabs 424–427. It directly follows plain STDSchist at
    /// 400–413, which has the same member order. The declarations are not in numeric order, so read
    /// the values, not the position in the list.
    /// </summary>
    public const ushort STDSchist_Polished_Sideslab_PX = 424;
    public const ushort STDSchist_Polished_Sideslab_NX = 425;
    public const ushort STDSchist_Polished_Sideslab_PZ = 426;
    public const ushort STDSchist_Polished_Sideslab_NZ = 427;
    public const ushort STDSchist_Polished_Stairs_PX = 417;
    public const ushort STDSchist_Polished_Stairs_NX = 418;
    public const ushort STDSchist_Polished_Stairs_PZ = 419;
    public const ushort STDSchist_Polished_Stairs_NZ = 420;
    public const ushort STDSchist_Polished_Wall_X = 422;
    public const ushort STDSchist_Polished_Wall_Z = 423;
    public const ushort STDSchist_Polished = 414;
    public const ushort STDSchist_Polished_Slab_PY = 415;
    public const ushort STDSchist_Polished_Slab_NY = 416;
    public const ushort STDSchist_Polished_Pillar = 421;
    /// <summary>
    /// The ice variants run from 843 to 855 in the order slabs, stairs, pillar, walls, sideslabs,
    /// but the base STDIce is 823. That is twenty below the first variant, so the base cannot be
    /// found by subtracting one from Slab_PY, as it can for schist (401 − 1 = 400).
    /// </summary>
    public const ushort STDIce_Wall_X = 850;
    public const ushort STDIce_Wall_Z = 851;
    public const ushort STDIce_Slab_PY = 843;
    public const ushort STDIce_Slab_NY = 844;
    public const ushort STDIce_Pillar = 849;
    public const ushort STDIce_Sideslab_PX = 852;
    public const ushort STDIce_Sideslab_NX = 853;
    public const ushort STDIce_Sideslab_PZ = 854;
    public const ushort STDIce_Sideslab_NZ = 855;
    public const ushort STDIce_Stairs_PX = 845;
    public const ushort STDIce_Stairs_NX = 846;
    public const ushort STDIce_Stairs_PZ = 847;
    public const ushort STDIce_Stairs_NZ = 848;
    /// <summary>
    /// Ice names the same value as STDIce, 823; C# resolves this reference to a constant declared
    /// on the next line. Because the two are equal, a switch listing Ice and STDIce as separate
    /// case labels fails to compile with a duplicate case. A dictionary keyed by the value would
    /// also throw if both were added with Add.
    /// </summary>
    public const ushort Ice = STDIce;
    public const ushort STDIce = 823;
    /// <summary>
    /// The four STD metal blocks are not contiguous: Iron is 24, Gold 25 and Diamond 30 among the
    /// low IDs, while Coal is 211, next to STDStone_CoalOre at 210.
    /// </summary>
    public const ushort STDCoalBlock = 211;
    public const ushort STDGoldBlock = 25;
    public const ushort STDIronBlock = 24;
    public const ushort STDDiamondBlock = 30;
    /// <summary>
    /// The sandrock variants start at 287 with the slabs, then stairs 289–292, pillar 293, walls
    /// 294–295 and sideslabs 298–301. Values 296 and 297 are left unnamed in this class. The base,
    /// STDSandrock, is 19, far below its variants.
    /// </summary>
    public const ushort STDSandrock_Slab_PY = 287;
    public const ushort STDSandrock_Slab_NY = 288;
    public const ushort STDSandrock_Stairs_PX = 289;
    public const ushort STDSandrock_Stairs_NX = 290;
    public const ushort STDSandrock_Stairs_PZ = 291;
    public const ushort STDSandrock_Stairs_NZ = 292;
    public const ushort STDSandrock_Pillar = 293;
    public const ushort STDSandrock_Wall_X = 294;
    public const ushort STDSandrock_Wall_Z = 295;
    public const ushort STDSandrock_Sideslab_PX = 298;
    public const ushort STDSandrock_Sideslab_NX = 299;
    public const ushort STDSandrock_Sideslab_PZ = 300;
    public const ushort STDSandrock_Sideslab_NZ = 301;
    public const ushort STDSandrock = 19;
    /// <summary>
    /// Plain schist is a complete fourteen-value run with the base first: 400 base, 401–402 slabs,
    /// 403–406 stairs, 407 pillar, 408–409 walls, 410–413 sideslabs. An offset lookup gives Pillar
    /// as 400 + 7 = 407, but that arithmetic holds only in families laid out this way.
    /// </summary>
    public const ushort STDSchist_Wall_X = 408;
    public const ushort STDSchist_Wall_Z = 409;
    public const ushort STDSchist_Pillar = 407;
    public const ushort STDSchist = 400;
    public const ushort STDSchist_Stairs_PX = 403;
    public const ushort STDSchist_Stairs_NX = 404;
    public const ushort STDSchist_Stairs_PZ = 405;
    public const ushort STDSchist_Stairs_NZ = 406;
    public const ushort STDSchist_Sideslab_PX = 410;
    public const ushort STDSchist_Sideslab_NX = 411;
    public const ushort STDSchist_Sideslab_PZ = 412;
    public const ushort STDSchist_Sideslab_NZ = 413;
    public const ushort STDSchist_Slab_PY = 401;
    public const ushort STDSchist_Slab_NY = 402;
    /// <summary>
    /// The ground and plant blocks here mix low and high ranges: STDDirt 2, STDGrass 3, STDSand 5,
    /// STDCactus 9, STDGlass 13 and STDCactusSprout 15. FarmLand 742, MushWack 743 and Gravel 744
    /// are consecutive, right after the last crop stage at 741.
    /// </summary>
    public const ushort STDSand = 5;
    public const ushort STDGlass = 13;
    public const ushort STDGrass = 3;
    public const ushort Gravel = 744;
    public const ushort STDDirt = 2;
    public const ushort FarmLand = 742;
    public const ushort MushWack = 743;
    public const ushort STDCactusSprout = 15;
    public const ushort STDCactus = 9;
    /// <summary>
    /// WarpRock keeps the base-first order over 876–889: base 876, slabs 877–878, stairs 879–882,
    /// pillar 883, walls 884–885, sideslabs 886–889. Toolbench_WarpRock at 890 and Forge_WarpRock
    /// at 892 sit just above.
    /// </summary>
    public const ushort WarpRock_Pillar = 883;
    public const ushort WarpRock_Slab_PY = 877;
    public const ushort WarpRock_Slab_NY = 878;
    public const ushort WarpRock_Wall_X = 884;
    public const ushort WarpRock_Wall_Z = 885;
    public const ushort WarpRock = 876;
    public const ushort WarpRock_Stairs_PX = 879;
    public const ushort WarpRock_Stairs_NX = 880;
    public const ushort WarpRock_Stairs_PZ = 881;
    public const ushort WarpRock_Stairs_NZ = 882;
    public const ushort WarpRock_Sideslab_PX = 886;
    public const ushort WarpRock_Sideslab_NX = 887;
    public const ushort WarpRock_Sideslab_PZ = 888;
    public const ushort WarpRock_Sideslab_NZ = 889;
    /// <summary>
    /// The three Warphenge values are consecutive: Core 903, Piece 904 and Piece_Active 905. 905 is
    /// the largest ID in the class, well inside the 0 to 65535 range of ushort.
    /// </summary>
    public const ushort Warphenge_Piece_Active = 905;
    public const ushort Warphenge_Core = 903;
    public const ushort Warphenge_Piece = 904;
    /// <summary>
    /// These seven blocks form the run 815–821: Osmium, Rhodolite, Amythest, Lithium, Cosmolite,
    /// Columnbranium, Tenticlicium. The first four share names with the TarStone ores at 807–810,
    /// but the ores come in another order (Lithium 807, Amythest 808, Osmium 809, Rhodolite 810).
    /// So Lithium maps 807 to 818 (+11) while Amythest maps 808 to 817 (+9), and no fixed offset
    /// joins an ore to its block.
    /// </summary>
    public const ushort CosmoliteBlock = 819;
    public const ushort TenticliciumBlock = 821;
    public const ushort ColumnbraniumBlock = 820;
    public const ushort OsmiumBlock = 815;
    public const ushort RhodoliteBlock = 816;
    public const ushort LithiumBlock = 818;
    public const ushort AmythestBlock = 817;
    /// <summary>
    /// TarRock uses the base-first order over 793–806. It sits directly after the TarStone run at
    /// 779–792, which has the same layout, and the TarStone ores follow at 807.
    /// </summary>
    public const ushort TarRock_Wall_X = 801;
    public const ushort TarRock_Wall_Z = 802;
    public const ushort TarRock_Stairs_PX = 796;
    public const ushort TarRock_Stairs_NX = 797;
    public const ushort TarRock_Stairs_PZ = 798;
    public const ushort TarRock_Stairs_NZ = 799;
    public const ushort TarRock = 793;
    public const ushort TarRock_Sideslab_PX = 803;
    public const ushort TarRock_Sideslab_NX = 804;
    public const ushort TarRock_Sideslab_PZ = 805;
    public const ushort TarRock_Sideslab_NZ = 806;
    public const ushort TarRock_Slab_PY = 794;
    public const ushort TarRock_Slab_NY = 795;
    public const ushort TarRock_Pillar = 800;
    /// <summary>
    /// Each forge is named after a rock: STDRock 80, BeckRock 260, TarRock 771 and WarpRock 892.
    /// The four values share no pattern, so no single range test can tell whether an ID is a forge.
    /// </summary>
    public const ushort Forge_STDRock = 80;
    public const ushort Forge_WarpRock = 892;
    public const ushort Forge_BeckRock = 260;
    public const ushort Forge_TarRock = 771;
    /// <summary>
    /// The five crafters match a plank by name, at Yew 26, Furnica 76, Pine 77, Redwood 253 and Oak
    /// 256. RainbowBench, at 203, stands apart from all of them.
    /// </summary>
    public const ushort Crafter_YewPlank = 26;
    public const ushort Crafter_PinePlank = 77;
    public const ushort Crafter_RedwoodPlank = 253;
    public const ushort Crafter_OakPlank = 256;
    public const ushort Crafter_FurnicaPlank = 76;
    public const ushort RainbowBench = 203;
    /// <summary>
    /// Crop stages are numbered from Stage_0 upward, and the crops together cover 705–741: Wheat
    /// 705–710, Corn 711–717, Spud 718–723, Carrot 724–728, Grape 729–733, Grumroom 734–737,
    /// Plumphelmet 738–741. Stage counts differ: six for Wheat, Corn and Spud, five for Carrot and
    /// Grape, four for Grumroom and Plumphelmet. The last stage of a crop therefore has to come
    /// from its own name, not from a shared count.
    /// </summary>
    public const ushort Crop_Grumroom_Stage_0 = 734;
    public const ushort Crop_Grumroom_Stage_1 = 735;
    public const ushort Crop_Grumroom_Stage_2 = 736;
    public const ushort Crop_Grumroom_Stage_3 = 737;
    public const ushort Crop_Grape_Stage_0 = 729;
    public const ushort Crop_Grape_Stage_1 = 730;
    public const ushort Crop_Grape_Stage_2 = 731;
    public const ushort Crop_Grape_Stage_3 = 732;
    public const ushort Crop_Grape_Stage_4 = 733;
    public const ushort Crop_Spud_Stage_0 = 718;
    public const ushort Crop_Spud_Stage_1 = 719;
    public const ushort Crop_Spud_Stage_2 = 720;
    public const ushort Crop_Spud_Stage_3 = 721;
    public const ushort Crop_Spud_Stage_4 = 722;
    public const ushort Crop_Spud_Stage_5 = 723;
    /// <summary>
    /// Corn skips 713: Stage_1 is 712 and Stage_2 is 714, so adding one to Stage_1 gives 713, which
    /// names no corn stage. For every other crop here, Stage_n equals Stage_0 plus n; for example,
    /// Crop_Wheat_Stage_3 = 705 + 3 = 708. For corn that rule holds only up to Stage_1.
    /// </summary>
    public const ushort Crop_Corn_Stage_0 = 711;
    public const ushort Crop_Corn_Stage_1 = 712;
    public const ushort Crop_Corn_Stage_2 = 714;
    public const ushort Crop_Corn_Stage_3 = 715;
    public const ushort Crop_Corn_Stage_4 = 716;
    public const ushort Crop_Corn_Stage_5 = 717;
    public const ushort Crop_Plumphelmet_Stage_0 = 738;
    public const ushort Crop_Plumphelmet_Stage_1 = 739;
    public const ushort Crop_Plumphelmet_Stage_2 = 740;
    public const ushort Crop_Plumphelmet_Stage_3 = 741;
    public const ushort Crop_Carrot_Stage_0 = 724;
    public const ushort Crop_Carrot_Stage_1 = 725;
    public const ushort Crop_Carrot_Stage_2 = 726;
    public const ushort Crop_Carrot_Stage_3 = 727;
    public const ushort Crop_Carrot_Stage_4 = 728;
    public const ushort Crop_Wheat_Stage_0 = 705;
    public const ushort Crop_Wheat_Stage_1 = 706;
    public const ushort Crop_Wheat_Stage_2 = 707;
    public const ushort Crop_Wheat_Stage_3 = 708;
    public const ushort Crop_Wheat_Stage_4 = 709;
    public const ushort Crop_Wheat_Stage_5 = 710;
    /// <summary>
    /// The five flowers and DeadPlant fill 699–704, with Rose lowest at 699 and DeadPlant at 704,
    /// just before Crop_Wheat_Stage_0 at 705.
    /// </summary>
    public const ushort Flower_Godslove = 700;
    public const ushort Flower_Phalaenopsis = 703;
    public const ushort Flower_Rose = 699;
    public const ushort Flower_CGRose = 702;
    public const ushort Flower_Yellow = 701;
    public const ushort DeadPlant = 704;
    /// <summary>
    /// FurnicaPlank's base is 73, while its variants run 157–171: slabs 157–158, stairs 159–162,
    /// pillar 163, walls 164–165, sideslabs 168–171, with 166 and 167 unnamed. PinePlank's base,
    /// 74, is next to Furnica's. Its variants continue at 172 in the same layout up to 186, again
    /// with a two-value gap (181, 182) before the sideslabs.
    /// </summary>
    public const ushort FurnicaPlank = 73;
    public const ushort FurnicaPlank_Sideslab_PX = 168;
    public const ushort FurnicaPlank_Sideslab_NX = 169;
    public const ushort FurnicaPlank_Sideslab_PZ = 170;
    public const ushort FurnicaPlank_Sideslab_NZ = 171;
    public const ushort FurnicaPlank_Slab_PY = 157;
    public const ushort FurnicaPlank_Slab_NY = 158;
    public const ushort FurnicaPlank_Pillar = 163;
    public const ushort FurnicaPlank_Wall_X = 164;
    public const ushort FurnicaPlank_Wall_Z = 165;
    public const ushort FurnicaPlank_Stairs_PX = 159;
    public const ushort FurnicaPlank_Stairs_NX = 160;
    public const ushort FurnicaPlank_Stairs_PZ = 161;
    public const ushort FurnicaPlank_Stairs_NZ = 162;
    public const ushort PinePlank = 74;
    public const ushort PinePlank_Slab_PY = 172;
    public const ushort PinePlank_Slab_NY = 173;
    public const ushort PinePlank_Sideslab_PX = 183;
    public const ushort PinePlank_Sideslab_NX = 184;
    public const ushort PinePlank_Sideslab_PZ = 185;
    public const ushort PinePlank_Sideslab_NZ = 186;
    public const ushort PinePlank_Stairs_PX = 174;
    public const ushort PinePlank_Stairs_NX = 175;
    public const ushort PinePlank_Stairs_PZ = 176;
    public const ushort PinePlank_Stairs_NZ = 177;
    public const ushort PinePlank_Pillar = 178;
    public const ushort PinePlank_Wall_X = 179;
    public const ushort PinePlank_Wall_Z = 180;
    /// <summary>
    /// OakPlank is a base-first run from 237 to 252 with one gap: base 237, slabs 238–239, stairs
    /// 240–243, pillar 244, walls 245–246, then sideslabs 249–252 after unnamed 248 and 247.
    /// OakLeaves and OakLog are nearby at 234–235, and the oak crafter and chest are at 256–257.
    /// </summary>
    public const ushort OakPlank = 237;
    public const ushort OakPlank_Sideslab_PX = 249;
    public const ushort OakPlank_Sideslab_NX = 250;
    public const ushort OakPlank_Sideslab_PZ = 251;
    public const ushort OakPlank_Sideslab_NZ = 252;
    public const ushort OakPlank_Wall_X = 245;
    public const ushort OakPlank_Wall_Z = 246;
    public const ushort OakPlank_Slab_PY = 238;
    public const ushort OakPlank_Slab_NY = 239;
    public const ushort OakPlank_Pillar = 244;
    public const ushort OakPlank_Stairs_PX = 240;
    public const ushort OakPlank_Stairs_NX = 241;
    public const ushort OakPlank_Stairs_PZ = 242;
    public const ushort OakPlank_Stairs_NZ = 243;
    /// <summary>
    /// YewPlank's base is 11, and its variants are spread across 85–108 with other blocks between
    /// them: slabs 85–86, stairs 87–90, pillar 92, walls 101–102, sideslabs 105–108. Values 91,
    /// 93–94 and 97–100 in that span are STDRock variants, so a range test over 85–108 would also
    /// catch STDRock members.
    /// </summary>
    public const ushort YewPlank_Slab_PY = 85;
    public const ushort YewPlank_Slab_NY = 86;
    public const ushort YewPlank_Stairs_PX = 87;
    public const ushort YewPlank_Stairs_NX = 88;
    public const ushort YewPlank_Stairs_PZ = 89;
    public const ushort YewPlank_Stairs_NZ = 90;
    public const ushort YewPlank = 11;
    public const ushort YewPlank_Pillar = 92;
    public const ushort YewPlank_Sideslab_PX = 105;
    public const ushort YewPlank_Sideslab_NX = 106;
    public const ushort YewPlank_Sideslab_PZ = 107;
    public const ushort YewPlank_Sideslab_NZ = 108;
    public const ushort YewPlank_Wall_X = 101;
    public const ushort YewPlank_Wall_Z = 102;
    /// <summary>
    /// RedwoodPlank follows the oak layout: base 218, slabs 219–220, stairs 221–224, pillar 225,
    /// walls 226–227, then sideslabs 230–233 after unnamed 228 and 229.
    /// </summary>
    public const ushort RedwoodPlank_Slab_PY = 219;
    public const ushort RedwoodPlank_Slab_NY = 220;
    public const ushort RedwoodPlank_Sideslab_PX = 230;
    public const ushort RedwoodPlank_Sideslab_NX = 231;
    public const ushort RedwoodPlank_Sideslab_PZ = 232;
    public const ushort RedwoodPlank_Sideslab_NZ = 233;
    public const ushort RedwoodPlank_Wall_X = 226;
    public const ushort RedwoodPlank_Wall_Z = 227;
    public const ushort RedwoodPlank_Stairs_PX = 221;
    public const ushort RedwoodPlank_Stairs_NX = 222;
    public const ushort RedwoodPlank_Stairs_PZ = 223;
    public const ushort RedwoodPlank_Stairs_NZ = 224;
    public const ushort RedwoodPlank_Pillar = 225;
    public const ushort RedwoodPlank = 218;
    /// <summary>
    /// Five trees pair their leaves with the log one value higher: Yew 7/8, Furnica 64/65, Pine
    /// 66/67, Redwood 215/216 and Oak 234/235. Every Sapling_ name falls in 745–754, while
    /// CherrySapling is 770 and BaseSapling is 840.
    /// </summary>
    public const ushort PineLog = 67;
    public const ushort Sapling_Pine = 750;
    public const ushort PineLeaves = 66;
    public const ushort YewLeaves = 7;
    public const ushort Sapling_Yew = 751;
    public const ushort YewLog = 8;
    public const ushort CherrySapling = 770;
    public const ushort CherryLeaves = 768;
    public const ushort CherryFruityLeaves = 769;
    /// <summary>
    /// Each of these fruit trees has plain leaves and WFruit leaves one value apart, with WFruit
    /// first: Lime 755/756, Lemon 757/758, Oringe 759/760, Apple 761/762. Cherry reverses the pair,
    /// with CherryLeaves at 768 and CherryFruityLeaves at 769. Switching between fruiting and plain
    /// leaves by adding or subtracting one needs the direction chosen per tree.
    /// </summary>
    public const ushort Lime_Leaves_WFruit = 755;
    public const ushort Sapling_Lime = 746;
    public const ushort Lime_Leaves = 756;
    public const ushort Sapling_Redwood = 749;
    public const ushort RedwoodLog = 216;
    public const ushort RedwoodLeaves = 215;
    public const ushort Lemon_Leaves = 758;
    public const ushort Lemon_Leaves_WFruit = 757;
    public const ushort Sapling_Lemon = 748;
    public const ushort Banana_Cump = 763;
    public const ushort Sapling_Banana = 745;
    public const ushort Oringe_Leaves_WFruit = 759;
    public const ushort Oringe_Leaves = 760;
    public const ushort Sapling_Oringe = 747;
    public const ushort Sapling_Furnica = 753;
    public const ushort FurnicaLeaves = 64;
    public const ushort FurnicaLog = 65;
    public const ushort DeadLeaves = 838;
    public const ushort Apple_Leaves = 762;
    public const ushort Apple_Leaves_WFruit = 761;
    public const ushort Sapling_Apple = 754;
    public const ushort OakLog = 235;
    public const ushort OakLeaves = 234;
    public const ushort Sapling_Oak = 752;
    /// <summary>
    /// These four metal blocks run 775–778 as Cobalt, Mythril, Sparkten, Titanium. The BeckStone
    /// ores of the same names are at 695–698 in the order Sparkten, Cobalt, Mythril, Titanium. So
    /// Cobalt ore 696 pairs with block 775 and Sparkten ore 695 with 777, with no common offset.
    /// </summary>
    public const ushort TitaniumBlock = 778;
    public const ushort CobaltBlock = 775;
    public const ushort MythrilBlock = 776;
    public const ushort SparktenBlock = 777;
    /// <summary>
    /// BeckRock's base is 51, and its variants use 127–141 in an unusual order. Slab_NY is 127 and
    /// Slab_PY is 141, with stairs 128–131, pillar 132, walls 133–134 and sideslabs 137–140 between
    /// them. Code that takes Slab_PY as Slab_NY minus one, as holds in most families here, would
    /// get 126, which is Popup_Torch.
    /// </summary>
    public const ushort BeckRock_Sideslab_PX = 137;
    public const ushort BeckRock_Sideslab_NX = 138;
    public const ushort BeckRock_Sideslab_PZ = 139;
    public const ushort BeckRock_Sideslab_NZ = 140;
    public const ushort BeckRock_Pillar = 132;
    public const ushort BeckRock_Slab_PY = 141;
    public const ushort BeckRock_Slab_NY = 127;
    public const ushort BeckRock = 51;
    public const ushort BeckRock_Stairs_PX = 128;
    public const ushort BeckRock_Stairs_NX = 129;
    public const ushort BeckRock_Stairs_PZ = 130;
    public const ushort BeckRock_Stairs_NZ = 131;
    public const ushort BeckRock_Wall_X = 133;
    public const ushort BeckRock_Wall_Z = 134;
    /// <summary>
    /// BaseLeaves 839, BaseSapling 840 and BaseLog 841 are consecutive, directly after DeadLeaves
    /// at 838. Unlike the paired trees above, here the log comes two values after the leaves, with
    /// the sapling between them.
    /// </summary>
    public const ushort BaseLog = 841;
    public const ushort BaseLeaves = 839;
    public const ushort BaseSapling = 840;
    /// <summary>
    /// Plain sandstone has its base at 18, and its variants sit at 272–286: slabs 272–273, stairs
    /// 274–277, pillar 278, walls 279–280, then sideslabs 283–286 after unnamed 281 and 282.
    /// </summary>
    public const ushort STDSandstone_Sideslab_PX = 283;
    public const ushort STDSandstone_Sideslab_NX = 284;
    public const ushort STDSandstone_Sideslab_PZ = 285;
    public const ushort STDSandstone_Sideslab_NZ = 286;
    public const ushort STDSandstone = 18;
    public const ushort STDSandstone_Pillar = 278;
    public const ushort STDSandstone_Stairs_PX = 274;
    public const ushort STDSandstone_Stairs_NX = 275;
    public const ushort STDSandstone_Stairs_PZ = 276;
    public const ushort STDSandstone_Stairs_NZ = 277;
    public const ushort STDSandstone_Slab_PY = 272;
    public const ushort STDSandstone_Slab_NY = 273;
    public const ushort STDSandstone_Wall_X = 279;
    public const ushort STDSandstone_Wall_Z = 280;
    /// <summary>
    /// The sandstone styles follow one another: Polished 638–651, Bricks 652–665, Gliphs 667–680
    /// and Rubblebrick 681–694, each laid out as base, slabs, stairs, pillar, walls, sideslabs. The
    /// value 666, between Bricks and Gliphs, is unnamed. Within such a run each variant is the base
    /// plus a fixed offset; for example, Gliphs Wall_Z = 667 + 9 = 676.
    /// </summary>
    public const ushort STDSandstone_Bricks_Wall_X = 660;
    public const ushort STDSandstone_Bricks_Wall_Z = 661;
    public const ushort STDSandstone_Bricks_Sideslab_PX = 662;
    public const ushort STDSandstone_Bricks_Sideslab_NX = 663;
    public const ushort STDSandstone_Bricks_Sideslab_PZ = 664;
    public const ushort STDSandstone_Bricks_Sideslab_NZ = 665;
    public const ushort STDSandstone_Bricks_Pillar = 659;
    public const ushort STDSandstone_Bricks = 652;
    public const ushort STDSandstone_Bricks_Slab_PY = 653;
    public const ushort STDSandstone_Bricks_Slab_NY = 654;
    public const ushort STDSandstone_Bricks_Stairs_PX = 655;
    public const ushort STDSandstone_Bricks_Stairs_NX = 656;
    public const ushort STDSandstone_Bricks_Stairs_PZ = 657;
    public const ushort STDSandstone_Bricks_Stairs_NZ = 658;
    public const ushort STDSandstone_Polished_Stairs_PX = 641;
    public const ushort STDSandstone_Polished_Stairs_NX = 642;
    public const ushort STDSandstone_Polished_Stairs_PZ = 643;
    public const ushort STDSandstone_Polished_Stairs_NZ = 644;
    public const ushort STDSandstone_Polished = 638;
    public const ushort STDSandstone_Polished_Wall_X = 646;
    public const ushort STDSandstone_Polished_Wall_Z = 647;
    public const ushort STDSandstone_Polished_Pillar = 645;
    public const ushort STDSandstone_Polished_Slab_PY = 639;
    public const ushort STDSandstone_Polished_Slab_NY = 640;
    public const ushort STDSandstone_Polished_Sideslab_PX = 648;
    public const ushort STDSandstone_Polished_Sideslab_NX = 649;
    public const ushort STDSandstone_Polished_Sideslab_PZ = 650;
    public const ushort STDSandstone_Polished_Sideslab_NZ = 651;
    public const ushort STDSandstone_Gliphs_Pillar = 674;
    public const ushort STDSandstone_Gliphs_Wall_X = 675;
    public const ushort STDSandstone_Gliphs_Wall_Z = 676;
    public const ushort STDSandstone_Gliphs_Sideslab_PX = 677;
    public const ushort STDSandstone_Gliphs_Sideslab_NX = 678;
    public const ushort STDSandstone_Gliphs_Sideslab_PZ = 679;
    public const ushort STDSandstone_Gliphs_Sideslab_NZ = 680;
    public const ushort STDSandstone_Gliphs_Stairs_PX = 670;
    public const ushort STDSandstone_Gliphs_Stairs_NX = 671;
    public const ushort STDSandstone_Gliphs_Stairs_PZ = 672;
    public const ushort STDSandstone_Gliphs_Stairs_NZ = 673;
    public const ushort STDSandstone_Gliphs = 667;
    public const ushort STDSandstone_Gliphs_Slab_PY = 668;
    public const ushort STDSandstone_Gliphs_Slab_NY = 669;
    public const ushort STDSandstone_Rubblebrick_Stairs_PX = 684;
    public const ushort STDSandstone_Rubblebrick_Stairs_NX = 685;
    public const ushort STDSandstone_Rubblebrick_Stairs_PZ = 686;
    public const ushort STDSandstone_Rubblebrick_Stairs_NZ = 687;
    public const ushort STDSandstone_Rubblebrick_Slab_PY = 682;
    public const ushort STDSandstone_Rubblebrick_Slab_NY = 683;
    public const ushort STDSandstone_Rubblebrick_Wall_X = 689;
    public const ushort STDSandstone_Rubblebrick_Wall_Z = 690;
    public const ushort STDSandstone_Rubblebrick_Sideslab_PX = 691;
    public const ushort STDSandstone_Rubblebrick_Sideslab_NX = 692;
    public const ushort STDSandstone_Rubblebrick_Sideslab_PZ = 693;
    public const ushort STDSandstone_Rubblebrick_Sideslab_NZ = 694;
    public const ushort STDSandstone_Rubblebrick = 681;
    public const ushort STDSandstone_Rubblebrick_Pillar = 688;
    /// <summary>
    /// Plain STDStone has its base at 1 and its variants in 109–124, in a different order from the
    /// styled stones: walls 109–110, sideslabs 114–117, slabs 118–119, stairs 120–123, pillar 124.
    /// Its stairs are also not in PX, NX, PZ, NZ order by value: PX is 120, PZ 121, NX 122, NZ 123.
    /// Indexing the stairs by offset from PX therefore gives a different member than in other
    /// families.
    /// </summary>
    public const ushort STDStone_Stairs_PX = 120;
    public const ushort STDStone_Stairs_NX = 122;
    public const ushort STDStone_Stairs_PZ = 121;
    public const ushort STDStone_Stairs_NZ = 123;
    public const ushort STDStone_Wall_X = 109;
    public const ushort STDStone_Wall_Z = 110;
    public const ushort STDStone_Pillar = 124;
    public const ushort STDStone_Sideslab_PX = 114;
    public const ushort STDStone_Sideslab_NX = 115;
    public const ushort STDStone_Sideslab_PZ = 116;
    public const ushort STDStone_Sideslab_NZ = 117;
    public const ushort STDStone = 1;
    public const ushort STDStone_Slab_PY = 118;
    public const ushort STDStone_Slab_NY = 119;
    /// <summary>
    /// The styled stones form five back-to-back, base-first runs of fourteen: Bricks 568–581,
    /// Polished 582–595, Quadbrick 596–609, Mortar 610–623 and Scalebrick 624–637. Sandstone
    /// Polished starts right after, at 638.
    /// </summary>
    public const ushort STDStone_Scalebrick_Sideslab_PX = 634;
    public const ushort STDStone_Scalebrick_Sideslab_NX = 635;
    public const ushort STDStone_Scalebrick_Sideslab_PZ = 636;
    public const ushort STDStone_Scalebrick_Sideslab_NZ = 637;
    public const ushort STDStone_Scalebrick_Stairs_PX = 627;
    public const ushort STDStone_Scalebrick_Stairs_NX = 628;
    public const ushort STDStone_Scalebrick_Stairs_PZ = 629;
    public const ushort STDStone_Scalebrick_Stairs_NZ = 630;
    public const ushort STDStone_Scalebrick_Wall_X = 632;
    public const ushort STDStone_Scalebrick_Wall_Z = 633;
    public const ushort STDStone_Scalebrick_Pillar = 631;
    public const ushort STDStone_Scalebrick_Slab_PY = 625;
    public const ushort STDStone_Scalebrick_Slab_NY = 626;
    public const ushort STDStone_Scalebrick = 624;
    public const ushort STDStone_Quadbrick_Slab_PY = 597;
    public const ushort STDStone_Quadbrick_Slab_NY = 598;
    public const ushort STDStone_Quadbrick_Sideslab_PX = 606;
    public const ushort STDStone_Quadbrick_Sideslab_NX = 607;
    public const ushort STDStone_Quadbrick_Sideslab_PZ = 608;
    public const ushort STDStone_Quadbrick_Sideslab_NZ = 609;
    public const ushort STDStone_Quadbrick_Pillar = 603;
    public const ushort STDStone_Quadbrick_Wall_X = 604;
    public const ushort STDStone_Quadbrick_Wall_Z = 605;
    public const ushort STDStone_Quadbrick = 596;
    public const ushort STDStone_Quadbrick_Stairs_PX = 599;
    public const ushort STDStone_Quadbrick_Stairs_NX = 600;
    public const ushort STDStone_Quadbrick_Stairs_PZ = 601;
    public const ushort STDStone_Quadbrick_Stairs_NZ = 602;
    public const ushort STDStone_Polished_Pillar = 589;
    public const ushort STDStone_Polished_Wall_X = 590;
    public const ushort STDStone_Polished_Wall_Z = 591;
    public const ushort STDStone_Polished_Stairs_PX = 585;
    public const ushort STDStone_Polished_Stairs_NX = 586;
    public const ushort STDStone_Polished_Stairs_PZ = 587;
    public const ushort STDStone_Polished_Stairs_NZ = 588;
    public const ushort STDStone_Polished = 582;
    public const ushort STDStone_Polished_Slab_PY = 583;
    public const ushort STDStone_Polished_Slab_NY = 584;
    public const ushort STDStone_Polished_Sideslab_PX = 592;
    public const ushort STDStone_Polished_Sideslab_NX = 593;
    public const ushort STDStone_Polished_Sideslab_PZ = 594;
    public const ushort STDStone_Polished_Sideslab_NZ = 595;
    /// <summary>
    /// Iron and coal ores sit one below their blocks (IronOre 23 and STDIronBlock 24, CoalOre 210
    /// and STDCoalBlock 211). Gold (21 and 25) and diamond (20 and 30) do not, so the one-below
    /// relation cannot be used for every STD ore.
    /// </summary>
    public const ushort STDStone_IronOre = 23;
    public const ushort STDStone_DiamondOre = 20;
    public const ushort STDStone_CoalOre = 210;
    public const ushort STDStone_GoldOre = 21;
    public const ushort STDStone_Bricks_Sideslab_PX = 578;
    public const ushort STDStone_Bricks_Sideslab_NX = 579;
    public const ushort STDStone_Bricks_Sideslab_PZ = 580;
    public const ushort STDStone_Bricks_Sideslab_NZ = 581;
    public const ushort STDStone_Bricks_Stairs_PX = 571;
    public const ushort STDStone_Bricks_Stairs_NX = 572;
    public const ushort STDStone_Bricks_Stairs_PZ = 573;
    public const ushort STDStone_Bricks_Stairs_NZ = 574;
    public const ushort STDStone_Bricks = 568;
    public const ushort STDStone_Bricks_Wall_X = 576;
    public const ushort STDStone_Bricks_Wall_Z = 577;
    public const ushort STDStone_Bricks_Pillar = 575;
    public const ushort STDStone_Bricks_Slab_PY = 569;
    public const ushort STDStone_Bricks_Slab_NY = 570;
    public const ushort STDStone_Mortar_Slab_PY = 611;
    public const ushort STDStone_Mortar_Slab_NY = 612;
    public const ushort STDStone_Mortar_Stairs_PX = 613;
    public const ushort STDStone_Mortar_Stairs_NX = 614;
    public const ushort STDStone_Mortar_Stairs_PZ = 615;
    public const ushort STDStone_Mortar_Stairs_NZ = 616;
    public const ushort STDStone_Mortar_Wall_X = 618;
    public const ushort STDStone_Mortar_Wall_Z = 619;
    public const ushort STDStone_Mortar = 610;
    public const ushort STDStone_Mortar_Pillar = 617;
    public const ushort STDStone_Mortar_Sideslab_PX = 620;
    public const ushort STDStone_Mortar_Sideslab_NX = 621;
    public const ushort STDStone_Mortar_Sideslab_PZ = 622;
    public const ushort STDStone_Mortar_Sideslab_NZ = 623;
    /// <summary>
    /// STDRock's base is 4. Its stairs 54–57 and slabs 58–59 sit apart from its pillar 91, walls
    /// 93–94 and sideslabs 97–100, which are interleaved with YewPlank variants.
    /// </summary>
    public const ushort STDRock_Pillar = 91;
    public const ushort STDRock_Wall_X = 93;
    public const ushort STDRock_Wall_Z = 94;
    public const ushort STDRock_Sideslab_PX = 97;
    public const ushort STDRock_Sideslab_NX = 98;
    public const ushort STDRock_Sideslab_PZ = 99;
    public const ushort STDRock_Sideslab_NZ = 100;
    public const ushort STDRock_Stairs_PX = 54;
    public const ushort STDRock_Stairs_NX = 55;
    public const ushort STDRock_Stairs_PZ = 56;
    public const ushort STDRock_Stairs_NZ = 57;
    public const ushort STDRock = 4;
    public const ushort STDRock_Slab_PY = 58;
    public const ushort STDRock_Slab_NY = 59;
    /// <summary>
    /// WarpStone is a standard base-first run from 862 to 875: base, slabs 863–864, stairs 865–868,
    /// pillar 869, walls 870–871, sideslabs 872–875. Its four ores follow at 896–899 as Warptite,
    /// Aarken, Pebrio, Zipica.
    /// </summary>
    public const ushort WarpStone_Slab_PY = 863;
    public const ushort WarpStone_Slab_NY = 864;
    public const ushort WarpStone_Stairs_PX = 865;
    public const ushort WarpStone_Stairs_NX = 866;
    public const ushort WarpStone_Stairs_PZ = 867;
    public const ushort WarpStone_Stairs_NZ = 868;
    public const ushort WarpStone_Sideslab_PX = 872;
    public const ushort WarpStone_Sideslab_NX = 873;
    public const ushort WarpStone_Sideslab_PZ = 874;
    public const ushort WarpStone_Sideslab_NZ = 875;
    public const ushort WarpStone = 862;
    public const ushort WarpStone_Wall_X = 870;
    public const ushort WarpStone_Wall_Z = 871;
    public const ushort WarpStone_Pillar = 869;
    public const ushort WarpStone_PebrioOre = 898;
    public const ushort WarpStone_WarptiteOre = 896;
    public const ushort WarpStone_AarkenOre = 897;
    public const ushort WarpStone_ZipicaOre = 899;
    public const ushort TarStone_Sideslab_PX = 789;
    public const ushort TarStone_Sideslab_NX = 790;
    public const ushort TarStone_Sideslab_PZ = 791;
    public const ushort TarStone_Sideslab_NZ = 792;
    public const ushort TarStone = 779;
    public const ushort TarStone_Wall_X = 787;
    public const ushort TarStone_Wall_Z = 788;
    public const ushort TarStone_Slab_PY = 780;
    public const ushort TarStone_Slab_NY = 781;
    public const ushort TarStone_Pillar = 786;
    public const ushort TarStone_Stairs_PX = 782;
    public const ushort TarStone_Stairs_NX = 783;
    public const ushort TarStone_Stairs_PZ = 784;
    public const ushort TarStone_Stairs_NZ = 785;
    /// <summary>
    /// The TarStone ores occupy 807–810. The toolbenches named Lithium, Amythest and Osmium, at
    /// 812–814, sit exactly five above the ores of the same names (807, 808, 809). Rhodolite ore at
    /// 810 has no toolbench in this class.
    /// </summary>
    public const ushort TarStone_RhodoliteOre = 810;
    public const ushort TarStone_OsmiumOre = 809;
    public const ushort TarStone_AmythestOre = 808;
    public const ushort TarStone_LithiumOre = 807;
    /// <summary>
    /// Chest IDs are scattered: YewPlank 29, Furnica 82, Pine 83, Oak 257, Redwood 258, then Rift
    /// 858, Iron 859, Cobalt 860 and Lithium 861. Only 858–861 forms a contiguous group of more
    /// than two, so testing for any chest needs each value compared or gathered into a set.
    /// </summary>
    public const ushort Chest_Rift = 858;
    public const ushort Chest_OakPlank = 257;
    public const ushort Chest_FurnicaPlank = 82;
    public const ushort Chest_PinePlank = 83;
    public const ushort Chest_RedwoodPlank = 258;
    public const ushort Chest_YewPlank = 29;
    public const ushort Chest_Cobalt = 860;
    public const ushort Chest_Lithium = 861;
    public const ushort Chest_Iron = 859;
    /// <summary>
    /// Toolbenches are spread over several groups: STDRock and BeckRock at 254–255; Iron, Gold and
    /// Diamond at 269–271; Cobalt, Mythril and Titanium at 772–774; TarRock, Lithium, Amythest and
    /// Osmium at 811–814; STDDirt alone at 857; WarpRock 890, Warptite 891, then Aarken, Pebrio and
    /// Zipica at 893–895. The value 892, inside that last group, is Forge_WarpRock, not a
    /// toolbench.
    /// </summary>
    public const ushort Toolbench_STDRock = 254;
    public const ushort Toolbench_Iron = 269;
    public const ushort Toolbench_STDDirt = 857;
    public const ushort Toolbench_Diamond = 271;
    public const ushort Toolbench_Gold = 270;
    public const ushort Toolbench_Pebrio = 894;
    public const ushort Toolbench_Aarken = 893;
    public const ushort Toolbench_Zipica = 895;
    public const ushort Toolbench_Warptite = 891;
    public const ushort Toolbench_WarpRock = 890;
    public const ushort Toolbench_Lithium = 812;
    public const ushort Toolbench_Amythest = 813;
    public const ushort Toolbench_Osmium = 814;
    public const ushort Toolbench_TarRock = 811;
    public const ushort Toolbench_Cobalt = 772;
    public const ushort Toolbench_Mythril = 773;
    public const ushort Toolbench_Titanium = 774;
    public const ushort Toolbench_BeckRock = 255;
    /// <summary>
    /// BeckStone's base is 50, and its variants at 142–156 follow the usual slab, stairs, pillar,
    /// wall, sideslab order. The values 151 and 152 are unnamed before the sideslabs at 153–156.
    /// The BeckStone ores are at 695–698, just before the flowers at 699.
    /// </summary>
    public const ushort BeckStone_Stairs_PX = 144;
    public const ushort BeckStone_Stairs_NX = 145;
    public const ushort BeckStone_Stairs_PZ = 146;
    public const ushort BeckStone_Stairs_NZ = 147;
    public const ushort BeckStone_Pillar = 148;
    public const ushort BeckStone_Sideslab_PX = 153;
    public const ushort BeckStone_Sideslab_NX = 154;
    public const ushort BeckStone_Sideslab_PZ = 155;
    public const ushort BeckStone_Sideslab_NZ = 156;
    public const ushort BeckStone = 50;
    public const ushort BeckStone_Wall_X = 149;
    public const ushort BeckStone_Wall_Z = 150;
    public const ushort BeckStone_Slab_PY = 142;
    public const ushort BeckStone_Slab_NY = 143;
    public const ushort BeckStone_TitaniumOre = 698;
    public const ushort BeckStone_SparktenOre = 695;
    public const ushort BeckStone_CobaltOre = 696;
    public const ushort BeckStone_MythrilOre = 697;
    /// <summary>
    /// The painted STDRock colours each take a run of fourteen between 428 and 567: Red 428–441,
    /// Yellow 442–455, Green 456–469, Cyan 470–483, Blue 484–497, Magenta 498–511, Black 512–525,
    /// White 526–539, Purple 540–553, Aqua 554–567. Every colour except Red puts its base first,
    /// followed by slabs, stairs, pillar, walls and sideslabs.
    /// </summary>
    public const ushort STDRock_Painted_White_Stairs_PX = 529;
    public const ushort STDRock_Painted_White_Stairs_NX = 530;
    public const ushort STDRock_Painted_White_Stairs_PZ = 531;
    public const ushort STDRock_Painted_White_Stairs_NZ = 532;
    public const ushort STDRock_Painted_White_Pillar = 533;
    public const ushort STDRock_Painted_White_Slab_PY = 527;
    public const ushort STDRock_Painted_White_Slab_NY = 528;
    public const ushort STDRock_Painted_White_Wall_X = 534;
    public const ushort STDRock_Painted_White_Wall_Z = 535;
    public const ushort STDRock_Painted_White_Sideslab_PX = 536;
    public const ushort STDRock_Painted_White_Sideslab_NX = 537;
    public const ushort STDRock_Painted_White_Sideslab_PZ = 538;
    public const ushort STDRock_Painted_White_Sideslab_NZ = 539;
    public const ushort STDRock_Painted_White = 526;
    public const ushort STDRock_Painted_Cyan_Stairs_PX = 473;
    public const ushort STDRock_Painted_Cyan_Stairs_NX = 474;
    public const ushort STDRock_Painted_Cyan_Stairs_PZ = 475;
    public const ushort STDRock_Painted_Cyan_Stairs_NZ = 476;
    public const ushort STDRock_Painted_Cyan = 470;
    public const ushort STDRock_Painted_Cyan_Wall_X = 478;
    public const ushort STDRock_Painted_Cyan_Wall_Z = 479;
    public const ushort STDRock_Painted_Cyan_Sideslab_PX = 480;
    public const ushort STDRock_Painted_Cyan_Sideslab_NX = 481;
    public const ushort STDRock_Painted_Cyan_Sideslab_PZ = 482;
    public const ushort STDRock_Painted_Cyan_Sideslab_NZ = 483;
    public const ushort STDRock_Painted_Cyan_Pillar = 477;
    public const ushort STDRock_Painted_Cyan_Slab_PY = 471;
    public const ushort STDRock_Painted_Cyan_Slab_NY = 472;
    public const ushort STDRock_Painted_Blue_Wall_X = 492;
    public const ushort STDRock_Painted_Blue_Wall_Z = 493;
    public const ushort STDRock_Painted_Blue_Sideslab_PX = 494;
    public const ushort STDRock_Painted_Blue_Sideslab_NX = 495;
    public const ushort STDRock_Painted_Blue_Sideslab_PZ = 496;
    public const ushort STDRock_Painted_Blue_Sideslab_NZ = 497;
    public const ushort STDRock_Painted_Blue_Pillar = 491;
    public const ushort STDRock_Painted_Blue_Slab_PY = 485;
    public const ushort STDRock_Painted_Blue_Slab_NY = 486;
    public const ushort STDRock_Painted_Blue = 484;
    public const ushort STDRock_Painted_Blue_Stairs_PX = 487;
    public const ushort STDRock_Painted_Blue_Stairs_NX = 488;
    public const ushort STDRock_Painted_Blue_Stairs_PZ = 489;
    public const ushort STDRock_Painted_Blue_Stairs_NZ = 490;
    public const ushort STDRock_Painted_Green_Stairs_PX = 459;
    public const ushort STDRock_Painted_Green_Stairs_NX = 460;
    public const ushort STDRock_Painted_Green_Stairs_PZ = 461;
    public const ushort STDRock_Painted_Green_Stairs_NZ = 462;
    public const ushort STDRock_Painted_Green_Slab_PY = 457;
    public const ushort STDRock_Painted_Green_Slab_NY = 458;
    public const ushort STDRock_Painted_Green_Pillar = 463;
    public const ushort STDRock_Painted_Green_Wall_X = 464;
    public const ushort STDRock_Painted_Green_Wall_Z = 465;
    public const ushort STDRock_Painted_Green_Sideslab_PX = 466;
    public const ushort STDRock_Painted_Green_Sideslab_NX = 467;
    public const ushort STDRock_Painted_Green_Sideslab_PZ = 468;
    public const ushort STDRock_Painted_Green_Sideslab_NZ = 469;
    public const ushort STDRock_Painted_Green = 456;
    /// <summary>
    /// Red puts its base last, at 441, after slabs 428–429, stairs 430–433, pillar 434, walls
    /// 435–436 and sideslabs 437–440. A base-plus-offset lookup that works for the other colours
    /// fails here: 441 + 7 = 448 is Yellow's Stairs_NZ, while Red's pillar is 434.
    /// </summary>
    public const ushort STDRock_Painted_Red_Sideslab_PX = 437;
    public const ushort STDRock_Painted_Red_Sideslab_NX = 438;
    public const ushort STDRock_Painted_Red_Sideslab_PZ = 439;
    public const ushort STDRock_Painted_Red_Sideslab_NZ = 440;
    public const ushort STDRock_Painted_Red_Pillar = 434;
    public const ushort STDRock_Painted_Red_Wall_X = 435;
    public const ushort STDRock_Painted_Red_Wall_Z = 436;
    public const ushort STDRock_Painted_Red = 441;
    public const ushort STDRock_Painted_Red_Slab_PY = 428;
    public const ushort STDRock_Painted_Red_Slab_NY = 429;
    public const ushort STDRock_Painted_Red_Stairs_PX = 430;
    public const ushort STDRock_Painted_Red_Stairs_NX = 431;
    public const ushort STDRock_Painted_Red_Stairs_PZ = 432;
    public const ushort STDRock_Painted_Red_Stairs_NZ = 433;
    public const ushort STDRock_Painted_Yellow = 442;
    public const ushort STDRock_Painted_Yellow_Stairs_PX = 445;
    public const ushort STDRock_Painted_Yellow_Stairs_NX = 446;
    public const ushort STDRock_Painted_Yellow_Stairs_PZ = 447;
    public const ushort STDRock_Painted_Yellow_Stairs_NZ = 448;
    public const ushort STDRock_Painted_Yellow_Pillar = 449;
    public const ushort STDRock_Painted_Yellow_Slab_PY = 443;
    public const ushort STDRock_Painted_Yellow_Slab_NY = 444;
    public const ushort STDRock_Painted_Yellow_Sideslab_PX = 452;
    public const ushort STDRock_Painted_Yellow_Sideslab_NX = 453;
    public const ushort STDRock_Painted_Yellow_Sideslab_PZ = 454;
    public const ushort STDRock_Painted_Yellow_Sideslab_NZ = 455;
    public const ushort STDRock_Painted_Yellow_Wall_X = 450;
    public const ushort STDRock_Painted_Yellow_Wall_Z = 451;
    public const ushort STDRock_Painted_Purple_Slab_PY = 541;
    public const ushort STDRock_Painted_Purple_Slab_NY = 542;
    public const ushort STDRock_Painted_Purple_Stairs_PX = 543;
    public const ushort STDRock_Painted_Purple_Stairs_NX = 544;
    public const ushort STDRock_Painted_Purple_Stairs_PZ = 545;
    public const ushort STDRock_Painted_Purple_Stairs_NZ = 546;
    public const ushort STDRock_Painted_Purple_Pillar = 547;
    public const ushort STDRock_Painted_Purple = 540;
    public const ushort STDRock_Painted_Purple_Wall_X = 548;
    public const ushort STDRock_Painted_Purple_Wall_Z = 549;
    public const ushort STDRock_Painted_Purple_Sideslab_PX = 550;
    public const ushort STDRock_Painted_Purple_Sideslab_NX = 551;
    public const ushort STDRock_Painted_Purple_Sideslab_PZ = 552;
    public const ushort STDRock_Painted_Purple_Sideslab_NZ = 553;
    public const ushort STDRock_Painted_Black_Wall_X = 520;
    public const ushort STDRock_Painted_Black_Wall_Z = 521;
    public const ushort STDRock_Painted_Black_Pillar = 519;
    public const ushort STDRock_Painted_Black = 512;
    public const ushort STDRock_Painted_Black_Slab_PY = 513;
    public const ushort STDRock_Painted_Black_Slab_NY = 514;
    public const ushort STDRock_Painted_Black_Sideslab_PX = 522;
    public const ushort STDRock_Painted_Black_Sideslab_NX = 523;
    public const ushort STDRock_Painted_Black_Sideslab_PZ = 524;
    public const ushort STDRock_Painted_Black_Sideslab_NZ = 525;
    public const ushort STDRock_Painted_Black_Stairs_PX = 515;
    public const ushort STDRock_Painted_Black_Stairs_NX = 516;
    public const ushort STDRock_Painted_Black_Stairs_PZ = 517;
    public const ushort STDRock_Painted_Black_Stairs_NZ = 518;
    public const ushort STDRock_Painted_Magenta_Pillar = 505;
    public const ushort STDRock_Painted_Magenta_Sideslab_PX = 508;
    public const ushort STDRock_Painted_Magenta_Sideslab_NX = 509;
    public const ushort STDRock_Painted_Magenta_Sideslab_PZ = 510;
    public const ushort STDRock_Painted_Magenta_Sideslab_NZ = 511;
    public const ushort STDRock_Painted_Magenta_Slab_PY = 499;
    public const ushort STDRock_Painted_Magenta_Slab_NY = 500;
    public const ushort STDRock_Painted_Magenta = 498;
    public const ushort STDRock_Painted_Magenta_Wall_X = 506;
    public const ushort STDRock_Painted_Magenta_Wall_Z = 507;
    public const ushort STDRock_Painted_Magenta_Stairs_PX = 501;
    public const ushort STDRock_Painted_Magenta_Stairs_NX = 502;
    public const ushort STDRock_Painted_Magenta_Stairs_PZ = 503;
    public const ushort STDRock_Painted_Magenta_Stairs_NZ = 504;
    /// <summary>
    /// Aqua is the last painted colour and ends just before STDStone_Bricks at 568. The schist,
    /// painted, styled stone and first two sandstone runs together fill 400 to 665 without a gap.
    /// </summary>
    public const ushort STDRock_Painted_Aqua = 554;
    public const ushort STDRock_Painted_Aqua_Stairs_PX = 557;
    public const ushort STDRock_Painted_Aqua_Stairs_NX = 558;
    public const ushort STDRock_Painted_Aqua_Stairs_PZ = 559;
    public const ushort STDRock_Painted_Aqua_Stairs_NZ = 560;
    public const ushort STDRock_Painted_Aqua_Wall_X = 562;
    public const ushort STDRock_Painted_Aqua_Wall_Z = 563;
    public const ushort STDRock_Painted_Aqua_Sideslab_PX = 564;
    public const ushort STDRock_Painted_Aqua_Sideslab_NX = 565;
    public const ushort STDRock_Painted_Aqua_Sideslab_PZ = 566;
    public const ushort STDRock_Painted_Aqua_Sideslab_NZ = 567;
    public const ushort STDRock_Painted_Aqua_Slab_PY = 555;
    public const ushort STDRock_Painted_Aqua_Slab_NY = 556;
    public const ushort STDRock_Painted_Aqua_Pillar = 561;
    /// <summary>
    /// Unknown is 69, not 0, so it differs from Air and from the ushort default value. A slot meant
    /// to hold Unknown must be assigned it explicitly rather than left at its default.
    /// </summary>
    public const ushort Unknown = 69;
}
