/*
 * Declares Air (id 0), Water (6) and Blood (207); all three are non-solid and override
 * canBePlacedOn to true, and of the three only Air is also erodable.
 */
using UnityEngine;

public class Air : BlockData
{
    /// <summary>
    /// Id 0 is also the default value of a ushort, so an id that was never set equals Air's id.
    /// </summary>
    public override ushort blockID => 0;
    public override string blockName => "Air";
    public override BlockType blockType => BlockType.other;
    public override bool canBePlacedOn => true;
    public override bool erodable => true;
    public override bool solid => false;
}

public class Water : BlockData
{
    public override ushort blockID => 6;

    public override string blockName => "Water";

    public override BlockType blockType => BlockType.stone;

    public override bool canBePlacedOn => true;

    public override bool solid => false;
}

public class Blood : BlockData
{
    public override ushort blockID => 207;

    public override string blockName => "Blood";

    public override BlockType blockType => BlockType.other;

    public override bool canBePlacedOn => true;

    public override bool solid => false;
}
