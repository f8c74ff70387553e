/*
 * Declares Schist (id 400) and its shapes as one contiguous run: slabs 401 to 402, stairs 403 to
 * 406, pillar 407, walls 408 to 409 and sideslabs 410 to 413. Shape bases derive from STDSchist
 * for the stone type and override the name and set solid to false. Further variants derive from
 * the first of each shape and change only the id.
 */
using UnityEngine;

//SCHIST//
public class STDSchist_Wall_X : STDSchist
{
    public override ushort blockID => 408;
    public override string blockName => "Schist Wall";
    public override bool solid => false;
}
public class STDSchist_Wall_Z : STDSchist_Wall_X { public override ushort blockID => 409; }

public class STDSchist_Pillar : STDSchist
{
    public override ushort blockID => 407;
    public override string blockName => "Schist Pillar";
    public override bool solid => false;
}

/// <summary>
/// Only this base class sets blockType, so changing it here also changes the type of every schist
/// shape class.
/// </summary>
public class STDSchist : BlockData
{
    public override ushort blockID => 400;
    public override string blockName => "Schist";
    public override BlockType blockType => BlockType.stone;
}

public class STDSchist_Stairs_PX : STDSchist
{
    public override ushort blockID => 403;
    public override string blockName => "Schist Stairs";
    public override bool solid => false;
}

/// <summary>
/// The NX, PZ and NZ stairs override only the id and keep the Schist Stairs name.
/// </summary>
public class STDSchist_Stairs_NX : STDSchist_Stairs_PX { public override ushort blockID => 404; }
public class STDSchist_Stairs_PZ : STDSchist_Stairs_PX { public override ushort blockID => 405; }
public class STDSchist_Stairs_NZ : STDSchist_Stairs_PX { public override ushort blockID => 406; }

public class STDSchist_Sideslab_PX : STDSchist
{
    public override ushort blockID => 410;
    public override string blockName => "Schist Sideslab";
    public override bool solid => false;
}

public class STDSchist_Sideslab_NX : STDSchist_Sideslab_PX { public override ushort blockID => 411; }
public class STDSchist_Sideslab_PZ : STDSchist_Sideslab_PX { public override ushort blockID => 412; }
public class STDSchist_Sideslab_NZ : STDSchist_Sideslab_PX { public override ushort blockID => 413; }

public class STDSchist_Slab_PY : STDSchist
{
    public override ushort blockID => 401;
    public override string blockName => "Schist Slab";
    public override bool solid => false;
}

public class STDSchist_Slab_NY : STDSchist_Slab_PY { public override ushort blockID => 402; }
