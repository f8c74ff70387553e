/*
 * Declares Sandrock (id 19) and its shapes: slabs 287 to 288, stairs 289 to 292, pillar 293, walls
 * 294 to 295 and sideslabs 298 to 301. Shape bases derive from STDSandrock for the stone type and
 * set their own name and solid false. Further variants derive from the first of each shape and
 * override only the id.
 */
using UnityEngine;

//SANDROCK//
public class STDSandrock_Slab_PY : STDSandrock
{
    public override ushort blockID => 287;
    public override string blockName => "Sandrock Slab";
    public override bool solid => false;
}

public class STDSandrock_Slab_NY : STDSandrock_Slab_PY { public override ushort blockID => 288; }
public class STDSandrock_Stairs_PX : STDSandrock
{
    public override ushort blockID => 289;
    public override string blockName => "Sandrock Stairs";
    public override bool solid => false;
}

public class STDSandrock_Stairs_NX : STDSandrock_Stairs_PX { public override ushort blockID => 290; }
public class STDSandrock_Stairs_PZ : STDSandrock_Stairs_PX { public override ushort blockID => 291; }
public class STDSandrock_Stairs_NZ : STDSandrock_Stairs_PX { public override ushort blockID => 292; }

public class STDSandrock_Pillar : STDSandrock
{
    public override ushort blockID => 293;
    public override string blockName => "Sandrock Pillar";
    public override bool solid => false;
}

public class STDSandrock_Wall_X : STDSandrock
{
    public override ushort blockID => 294;
    public override string blockName => "Sandrock Wall";
    public override bool solid => false;
}
/// <summary>
/// Ids in this family skip 296 and 297 between the walls and the sideslabs.
/// </summary>
public class STDSandrock_Wall_Z : STDSandrock_Wall_X { public override ushort blockID => 295; }

public class STDSandrock_Sideslab_PX : STDSandrock
{
    public override ushort blockID => 298;
    public override string blockName => "Sandrock Sideslab";
    public override bool solid => false;
}

public class STDSandrock_Sideslab_NX : STDSandrock_Sideslab_PX { public override ushort blockID => 299; }
public class STDSandrock_Sideslab_PZ : STDSandrock_Sideslab_PX { public override ushort blockID => 300; }
public class STDSandrock_Sideslab_NZ : STDSandrock_Sideslab_PX { public override ushort blockID => 301; }

/// <summary>
/// The base id, 19, lies far from its shapes' range of 287 to 301, so shape ids here cannot be
/// found by adding an offset to the base id.
/// </summary>
public class STDSandrock : BlockData
{
    public override ushort blockID => 19;
    public override string blockName => "Sandrock";
    public override BlockType blockType => BlockType.stone;
}
