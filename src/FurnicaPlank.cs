/*
 * Defines the Furnica plank block and its shaped variants as BlockData subclasses whose
 * expression-bodied overrides return constants. Each shape family has one base class that derives
 * from FurnicaPlank, sets the display name and marks the block non-solid. Its directional siblings
 * derive from that base and override only blockID, so they share its name, wood type and solidity.
 */
using UnityEngine;

public class FurnicaPlank : BlockData {
    public override ushort blockID => 73;
    public override string blockName => "Furnica Plank";
    public override BlockType blockType => BlockType.wood;
}

/// <summary>
/// Every variant inherits blockType wood from FurnicaPlank, while only the plain plank at 73 keeps
/// whatever solid value BlockData supplies.
/// </summary>
public class FurnicaPlank_Sideslab_PX : FurnicaPlank {
    public override ushort blockID => 168;
    public override string blockName => "Furnica Plank Sideslab";

    public override bool solid => false;
}
/// <summary>
/// NX, PZ and NZ take 169, 170 and 171 after PX at 168, and through inheritance they report the
/// name "Furnica Plank Sideslab" and stay non-solid.
/// </summary>
public class FurnicaPlank_Sideslab_NX : FurnicaPlank_Sideslab_PX {
    public override ushort blockID => 169;
}
public class FurnicaPlank_Sideslab_PZ : FurnicaPlank_Sideslab_PX {
    public override ushort blockID => 170;
}
public class FurnicaPlank_Sideslab_NZ : FurnicaPlank_Sideslab_PX {
    public override ushort blockID => 171;
}

public class FurnicaPlank_Slab_PY : FurnicaPlank {
    public override ushort blockID => 157;
    public override string blockName => "Furnica Plank Slab";

    public override bool solid => false;
}
public class FurnicaPlank_Slab_NY : FurnicaPlank_Slab_PY {
    public override ushort blockID => 158;
}

public class FurnicaPlank_Pillar : FurnicaPlank {
    public override ushort blockID => 163;
    public override string blockName => "Furnica Plank Pillar";

    public override bool solid => false;
}

public class FurnicaPlank_Wall_X : FurnicaPlank {
    public override ushort blockID => 164;
    public override string blockName => "Furnica Plank Wall";

    public override bool solid => false;
}
public class FurnicaPlank_Wall_Z : FurnicaPlank_Wall_X {
    public override ushort blockID => 165;
}

//stairs
public class FurnicaPlank_Stairs_PX : FurnicaPlank {
    public override ushort blockID => 159;
    public override string blockName => "Furnica Plank Stairs";

    public override bool solid => false;
}
public class FurnicaPlank_Stairs_NX : FurnicaPlank_Stairs_PX {
    public override ushort blockID => 160;
}
public class FurnicaPlank_Stairs_PZ : FurnicaPlank_Stairs_PX {
    public override ushort blockID => 161;
}
public class FurnicaPlank_Stairs_NZ : FurnicaPlank_Stairs_PX {
    public override ushort blockID => 162;
}
