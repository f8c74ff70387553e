/*
 * Declares four stone-type blocks: Coal Block (211), Gold Block (25), Iron Block (24) and Gemstone
 * Block (30).
 */
using UnityEngine;

//METAL//
public class CoalBlock : BlockData
{
    public override ushort blockID => 211;
    public override string blockName => "Coal Block";
    public override BlockType blockType => BlockType.stone;
}

public class GoldBlock : BlockData
{
    public override ushort blockID => 25;
    public override string blockName => "Gold Block";
    public override BlockType blockType => BlockType.stone;
}

public class IronBlock : BlockData
{
    public override ushort blockID => 24;
    public override string blockName => "Iron Block";
    public override BlockType blockType => BlockType.stone;
}

/// <summary>
/// The class name and the blockName differ here, so search by either one when looking for this
/// block.
/// </summary>
public class DiamondBlock : BlockData
{
    public override ushort blockID => 30;
    public override string blockName => "Gemstone Block";
    public override BlockType blockType => BlockType.stone;
}
