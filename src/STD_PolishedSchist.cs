/*
 * Declares Polished Schist (id 414) and its shaped variants: slabs 415 to 416, stairs 417 to 420,
 * pillar 421, walls 422 to 423 and sideslabs 424 to 427. Each shape base derives from
 * STDSchist_Polished, inheriting its stone type, and overrides the name and sets solid to false.
 * The other variants of a shape derive from its first variant and change only the id. The ids
 * continue straight after plain Schist's run of 400 to 413.
 */
using UnityEngine;

//POLISHED SCHIST//
public class STDSchist_Polished_Sideslab_PX : STDSchist_Polished
{
    public override ushort blockID => 424;
    public override string blockName => "Polished Schist Sideslab";
    public override bool solid => false;
}

/// <summary>
/// Inherits the name Polished Schist Sideslab and solid false from the _PX class, so a change there
/// reaches all four sideslabs.
/// </summary>
public class STDSchist_Polished_Sideslab_NX : STDSchist_Polished_Sideslab_PX { public override ushort blockID => 425; }
public class STDSchist_Polished_Sideslab_PZ : STDSchist_Polished_Sideslab_PX { public override ushort blockID => 426; }
public class STDSchist_Polished_Sideslab_NZ : STDSchist_Polished_Sideslab_PX { public override ushort blockID => 427; }

public class STDSchist_Polished_Stairs_PX : STDSchist_Polished
{
    public override ushort blockID => 417;
    public override string blockName => "Polished Schist Stairs";
    public override bool solid => false;
}

public class STDSchist_Polished_Stairs_NX : STDSchist_Polished_Stairs_PX { public override ushort blockID => 418; }
public class STDSchist_Polished_Stairs_PZ : STDSchist_Polished_Stairs_PX { public override ushort blockID => 419; }
public class STDSchist_Polished_Stairs_NZ : STDSchist_Polished_Stairs_PX { public override ushort blockID => 420; }

public class STDSchist_Polished_Wall_X : STDSchist_Polished
{
    public override ushort blockID => 422;
    public override string blockName => "Polished Schist Wall";
    public override bool solid => false;
}
public class STDSchist_Polished_Wall_Z : STDSchist_Polished_Wall_X { public override ushort blockID => 423; }

/// <summary>
/// Overrides no solid value, so its solidity comes from BlockData.
/// </summary>
public class STDSchist_Polished : BlockData
{
    public override ushort blockID => 414;
    public override string blockName => "Polished Schist";
    public override BlockType blockType => BlockType.stone;
}

public class STDSchist_Polished_Slab_PY : STDSchist_Polished
{
    public override ushort blockID => 415;
    public override string blockName => "Polished Schist Slab";
    public override bool solid => false;
}

public class STDSchist_Polished_Slab_NY : STDSchist_Polished_Slab_PY { public override ushort blockID => 416; }
public class STDSchist_Polished_Pillar : STDSchist_Polished
{
    public override ushort blockID => 421;
    public override string blockName => "Polished Schist Pillar";
    public override bool solid => false;
}
