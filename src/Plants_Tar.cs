/*
 * Describes crop blocks as growth-stage families. Each crop has a Stage_0 class deriving from
 * BlockData that sets the name, wood type, erodable and non-solid, and every later stage derives
 * from Stage_0 and overrides only blockID. Stages of one crop therefore differ by id alone, so
 * anything that tells them apart must go by blockID or the concrete type, not by blockName. Unlike
 * the flower blocks, none of these crops overrides canBePlacedOn, so each takes BlockData's value.
 * Nothing in these classes links one stage to the next.
 */
using UnityEngine;

/// <summary>
/// Grumroom has four stages at ids 734 through 737, and a stage's number is its id minus 734.
/// </summary>
public class Crop_Grumroom_Stage_0 : BlockData
{
    public override ushort blockID => 734;
    public override string blockName => "Grumroom Plant";
    public override BlockType blockType => BlockType.wood;
    public override bool erodable => true;

    public override bool solid => false;
}
public class Crop_Grumroom_Stage_1 : Crop_Grumroom_Stage_0
{
    public override ushort blockID => 735;
}
public class Crop_Grumroom_Stage_2 : Crop_Grumroom_Stage_0
{
    public override ushort blockID => 736;
}
public class Crop_Grumroom_Stage_3 : Crop_Grumroom_Stage_0
{
    public override ushort blockID => 737;
}

/// <summary>
/// Grape stages 0 to 4 map to ids 729 to 733, so a stage's id is 729 plus its number, for example
/// Stage_3 is 732.
/// </summary>
public class Crop_Grape_Stage_0 : BlockData
{
    public override ushort blockID => 729;
    public override string blockName => "Grape Plant";
    public override BlockType blockType => BlockType.wood;
    public override bool erodable => true;

    public override bool solid => false;
}
public class Crop_Grape_Stage_1 : Crop_Grape_Stage_0
{
    public override ushort blockID => 730;
}
public class Crop_Grape_Stage_2 : Crop_Grape_Stage_0
{
    public override ushort blockID => 731;
}
public class Crop_Grape_Stage_3 : Crop_Grape_Stage_0
{
    public override ushort blockID => 732;
}
public class Crop_Grape_Stage_4 : Crop_Grape_Stage_0
{
    public override ushort blockID => 733;
}

/// <summary>
/// Spud uses six stages from 718 to 723, so Stage_5 at 723 sits one below Carrot's first id of 724.
/// </summary>
public class Crop_Spud_Stage_0 : BlockData
{
    public override ushort blockID => 718;
    public override string blockName => "Spud Plant";
    public override BlockType blockType => BlockType.wood;
    public override bool erodable => true;

    public override bool solid => false;
}
public class Crop_Spud_Stage_1 : Crop_Spud_Stage_0
{
    public override ushort blockID => 719;
}
public class Crop_Spud_Stage_2 : Crop_Spud_Stage_0
{
    public override ushort blockID => 720;
}
public class Crop_Spud_Stage_3 : Crop_Spud_Stage_0
{
    public override ushort blockID => 721;
}
public class Crop_Spud_Stage_4 : Crop_Spud_Stage_0
{
    public override ushort blockID => 722;
}
public class Crop_Spud_Stage_5 : Crop_Spud_Stage_0
{
    public override ushort blockID => 723;
}

/// <summary>
/// Corn's ids are not a plain offset. Stages 0 and 1 are 711 and 712, then stages 2 to 5 run from
/// 714 to 717, so Stage_2 is 714 rather than 713.
/// </summary>
public class Crop_Corn_Stage_0 : BlockData
{
    public override ushort blockID => 711;
    public override string blockName => "Corn Plant";
    public override BlockType blockType => BlockType.wood;
    public override bool erodable => true;

    public override bool solid => false;
}
public class Crop_Corn_Stage_1 : Crop_Corn_Stage_0
{
    public override ushort blockID => 712;
}
public class Crop_Corn_Stage_2 : Crop_Corn_Stage_0
{
    public override ushort blockID => 714;
}
public class Crop_Corn_Stage_3 : Crop_Corn_Stage_0
{
    public override ushort blockID => 715;
}
public class Crop_Corn_Stage_4 : Crop_Corn_Stage_0
{
    public override ushort blockID => 716;
}
public class Crop_Corn_Stage_5 : Crop_Corn_Stage_0
{
    public override ushort blockID => 717;
}

/// <summary>
/// Plumphelmet has four stages at 738 to 741, the highest crop ids in this file.
/// </summary>
public class Crop_Plumphelmet_Stage_0 : BlockData
{
    public override ushort blockID => 738;
    public override string blockName => "Plumphelmet Plant";
    public override BlockType blockType => BlockType.wood;
    public override bool erodable => true;

    public override bool solid => false;
}
public class Crop_Plumphelmet_Stage_1 : Crop_Plumphelmet_Stage_0
{
    public override ushort blockID => 739;
}
public class Crop_Plumphelmet_Stage_2 : Crop_Plumphelmet_Stage_0
{
    public override ushort blockID => 740;
}
public class Crop_Plumphelmet_Stage_3 : Crop_Plumphelmet_Stage_0
{
    public override ushort blockID => 741;
}

/// <summary>
/// Carrot stages 0 to 4 occupy 724 to 728, directly after Spud and just before Grape at 729.
/// </summary>
public class Crop_Carrot_Stage_0 : BlockData
{
    public override ushort blockID => 724;
    public override string blockName => "Carrot Plant";
    public override BlockType blockType => BlockType.wood;
    public override bool erodable => true;

    public override bool solid => false;
}
public class Crop_Carrot_Stage_1 : Crop_Carrot_Stage_0
{
    public override ushort blockID => 725;
}
public class Crop_Carrot_Stage_2 : Crop_Carrot_Stage_0
{
    public override ushort blockID => 726;
}
public class Crop_Carrot_Stage_3 : Crop_Carrot_Stage_0
{
    public override ushort blockID => 727;
}
public class Crop_Carrot_Stage_4 : Crop_Carrot_Stage_0
{
    public override ushort blockID => 728;
}

/// <summary>
/// Wheat opens the crop id range at 705, with six stages up to 710, right after the flower block
/// ids that end at 704.
/// </summary>
public class Crop_Wheat_Stage_0 : BlockData
{
    public override ushort blockID => 705;
    public override string blockName => "Wheat Plant";
    public override BlockType blockType => BlockType.wood;
    public override bool erodable => true;

    public override bool solid => false;
}
public class Crop_Wheat_Stage_1 : Crop_Wheat_Stage_0
{
    public override ushort blockID => 706;
}
public class Crop_Wheat_Stage_2 : Crop_Wheat_Stage_0
{
    public override ushort blockID => 707;
}
public class Crop_Wheat_Stage_3 : Crop_Wheat_Stage_0
{
    public override ushort blockID => 708;
}
public class Crop_Wheat_Stage_4 : Crop_Wheat_Stage_0
{
    public override ushort blockID => 709;
}
public class Crop_Wheat_Stage_5 : Crop_Wheat_Stage_0
{
    public override ushort blockID => 710;
}
