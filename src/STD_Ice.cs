/*
 * Declares the Ice block (id 823) and its shaped variants: slabs 843 to 844, stairs 845 to 848,
 * pillar 849, walls 850 to 851 and sideslabs 852 to 855. Every class here overrides solid as
 * false. The shape bases derive from STDIce, so they inherit its stone type. Each further variant,
 * such as STDIce_Slab_NY, derives from the first of its shape and overrides only the id, so it
 * keeps that shape's name.
 */
using UnityEngine;

//ICE//
public class STDIce_Wall_X : STDIce
{
    public override ushort blockID => 850;
    public override string blockName => "Ice Wall";
    public override bool solid => false;
}
public class STDIce_Wall_Z : STDIce_Wall_X { public override ushort blockID => 851; }

public class STDIce_Slab_PY : STDIce
{
    public override ushort blockID => 843;
    public override string blockName => "Ice Slab";
    public override bool solid => false;
}

public class STDIce_Slab_NY : STDIce_Slab_PY { public override ushort blockID => 844; }
public class STDIce_Pillar : STDIce
{
    public override ushort blockID => 849;
    public override string blockName => "Ice Pillar";
    public override bool solid => false;
}

public class STDIce_Sideslab_PX : STDIce
{
    public override ushort blockID => 852;
    public override string blockName => "Ice Sideslab";
    public override bool solid => false;
}

public class STDIce_Sideslab_NX : STDIce_Sideslab_PX { public override ushort blockID => 853; }
public class STDIce_Sideslab_PZ : STDIce_Sideslab_PX { public override ushort blockID => 854; }
public class STDIce_Sideslab_NZ : STDIce_Sideslab_PX { public override ushort blockID => 855; }

public class STDIce_Stairs_PX : STDIce
{
    public override ushort blockID => 845;
    public override string blockName => "Ice Stairs";
    public override bool solid => false;
}

public class STDIce_Stairs_NX : STDIce_Stairs_PX { public override ushort blockID => 846; }
public class STDIce_Stairs_PZ : STDIce_Stairs_PX { public override ushort blockID => 847; }
public class STDIce_Stairs_NZ : STDIce_Stairs_PX { public override ushort blockID => 848; }

/// <summary>
/// This is the base of every ice shape and it sets solid to false itself. C# does not need it to be
/// declared before its subclasses.
/// </summary>
public class STDIce : BlockData
{
    public override ushort blockID => 823;
    public override string blockName => "Ice";
    public override BlockType blockType => BlockType.stone;
    public override bool solid => false;
}
