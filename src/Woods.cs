/*
 * Defines the pine plank block and its shaped variants using the same pattern as the other wood
 * families. A base class per shape sets the name and non-solid, and its directional siblings
 * override only blockID. Every variant inherits wood as blockType from PinePlank.
 */
using UnityEngine;

public class PinePlank : BlockData {
    public override ushort blockID => 74;
    public override string blockName => "Pine Plank";

    //boilerplate
    public override BlockType blockType => BlockType.wood;
}

/// <summary>
/// Pine slabs are 172 and 173, followed by stairs at 174 to 177, the pillar at 178 and walls at 179
/// and 180, but the sideslabs jump to 183 through 186.
/// </summary>
public class PinePlank_Slab_PY : PinePlank {
    public override ushort blockID => 172;
    public override string blockName => "Pine Plank Slab";
    public override bool solid => false;
}
public class PinePlank_Slab_NY : PinePlank_Slab_PY {
    public override ushort blockID => 173;
}

public class PinePlank_Sideslab_PX : PinePlank {
    public override ushort blockID => 183;
    public override string blockName => "Pine Plank Sideslab";
    public override bool solid => false;
}
public class PinePlank_Sideslab_NX : PinePlank_Sideslab_PX {
    public override ushort blockID => 184;
}
public class PinePlank_Sideslab_PZ : PinePlank_Sideslab_PX {
    public override ushort blockID => 185;
}
public class PinePlank_Sideslab_NZ : PinePlank_Sideslab_PX {
    public override ushort blockID => 186;
}

//stairs
public class PinePlank_Stairs_PX : PinePlank {
    public override ushort blockID => 174;
    public override string blockName => "Pine Plank Stairs";

    public override bool solid => false;
}
/// <summary>
/// NX, PZ and NZ follow PX at 174 in that order, the same direction order every stairs and sideslab
/// family here uses.
/// </summary>
public class PinePlank_Stairs_NX : PinePlank_Stairs_PX {
    public override ushort blockID => 175;
}
public class PinePlank_Stairs_PZ : PinePlank_Stairs_PX {
    public override ushort blockID => 176;
}
public class PinePlank_Stairs_NZ : PinePlank_Stairs_PX {
    public override ushort blockID => 177;
}

//pillar
public class PinePlank_Pillar : PinePlank {
    public override ushort blockID => 178;
    public override string blockName => "Pine Plank Pillar";

    public override bool solid => false;
}

public class PinePlank_Wall_X : PinePlank {
    public override ushort blockID => 179;
    public override string blockName => "Pine Plank Wall";

    public override bool solid => false;
}
public class PinePlank_Wall_Z : PinePlank_Wall_X {
    public override ushort blockID => 180;
}
