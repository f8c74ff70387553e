/*
 * Declares Enchanted Grass and Enchanted Dirt as soil blocks with ids 61 and 60, and a Toadstool
 * with id 71.
 */
using UnityEngine;

public class EnchGrass : BlockData
{
    public override ushort blockID => 61;

    public override string blockName => "Enchanted Grass";

    public override BlockType blockType => BlockType.soil;
}

public class EnchDirt : BlockData
{
    public override ushort blockID => 60;

    public override string blockName => "Enchanted Dirt";

    public override BlockType blockType => BlockType.soil;
}

/// <summary>
/// The Toadstool is wood-typed, erodable and non-solid, and it overrides canBePlacedOn to true, as
/// Air, Water and Blood also do.
/// </summary>
public class EnchToadstool : BlockData
{
    public override ushort blockID => 71;

    public override string blockName => "Toadstool";

    public override BlockType blockType => BlockType.wood;

    public override bool canBePlacedOn => true;

    public override bool erodable => true;

    public override bool solid => false;
}
