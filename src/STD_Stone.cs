/*
 * Declares basic terrain blocks: Sand, Grass, Gravel, Dirt, Farmland and Mushy Wack as soil, Glass
 * as non-solid stone, and two cactus blocks typed wood. Each class derives directly from BlockData
 * and overrides only constant values, so there is no shared state and no call order.
 */
using UnityEngine;

//STONE//
public class STDSand : BlockData
{
    public override ushort blockID => 5;
    public override string blockName => "Sand";
    public override BlockType blockType => BlockType.soil;
}

/// <summary>
/// Glass is typed stone but overrides solid as false.
/// </summary>
public class STDGlass : BlockData
{
    public override ushort blockID => 13;
    public override string blockName => "Glass";
    public override BlockType blockType => BlockType.stone;
    public override bool solid => false;
}

//DIRT//
public class STDGrass : BlockData
{
    public override ushort blockID => 3;
    public override string blockName => "Grass";
    public override BlockType blockType => BlockType.soil;
}

public class Gravel : BlockData
{
    public override ushort blockID => 744;
    public override string blockName => "Gravel";
    public override BlockType blockType => BlockType.soil;
}

public class STDDirt : BlockData
{
    public override ushort blockID => 2;
    public override string blockName => "Dirt";
    public override BlockType blockType => BlockType.soil;
}

/// <summary>
/// Farmland, Mushy Wack and Gravel take ids 742 to 744, well away from the low ids of Dirt and
/// Grass.
/// </summary>
public class FarmLand : BlockData
{
    public override ushort blockID => 742;
    public override string blockName => "Farmland";
    public override BlockType blockType => BlockType.soil;
}

public class MushWack : BlockData
{
    public override ushort blockID => 743;
    public override string blockName => "Mushy Wack";
    public override BlockType blockType => BlockType.soil;
}

//CACTUS//
public class STDCactusSprout : BlockData
{
    public override ushort blockID => 15;
    public override string blockName => "Cactus Sprout";
    public override BlockType blockType => BlockType.wood;
    public override bool solid => false;
    public override bool erodable => true;
}

public class STDCactus : BlockData
{
    public override ushort blockID => 9;
    public override string blockName => "Cactus";
    public override BlockType blockType => BlockType.wood;
}
