/// <summary>
/// Defines the yew plank block and its shaped variants. The slab and stairs classes appear before
/// YewPlank, which C# allows because the order of types in a file does not matter. Each shape's
/// base class derives from YewPlank at 11 and sets a name and non-solid, and its directional
/// siblings override only blockID, so they inherit name, wood type and solidity.
/// </summary>
public class YewPlank_Slab_PY : YewPlank {
    public override ushort blockID => 85;
    public override string blockName => "Yew Plank Slab";
    public override bool solid => false;
}
public class YewPlank_Slab_NY : YewPlank_Slab_PY {
    public override ushort blockID => 86;
}

//STAIRS
public class YewPlank_Stairs_PX : YewPlank {
    public override ushort blockID => 87;
    public override string blockName => "Yew Plank Stairs";
    public override bool solid => false;
}
public class YewPlank_Stairs_NX : YewPlank_Stairs_PX {
    public override ushort blockID => 88;
}
public class YewPlank_Stairs_PZ : YewPlank_Stairs_PX {
    public override ushort blockID => 89;
}
public class YewPlank_Stairs_NZ : YewPlank_Stairs_PX {
    public override ushort blockID => 90;
}
public class YewPlank : BlockData {
    public override ushort blockID => 11;
    public override string blockName => "Yew Plank";

    public override BlockType blockType => BlockType.wood;
}

//pillar
public class YewPlank_Pillar : YewPlank {
    public override ushort blockID => 92;
    public override string blockName => "Yew Plank Pillar";

    public override bool solid => false;
}

//sideslabs
public class YewPlank_Sideslab_PX : YewPlank {
    public override ushort blockID => 105;
    public override string blockName => "Yew Plank Sideslab";
    public override bool solid => false;
}
/// <summary>
/// Sideslab ids 105 to 108 and the walls at 101 and 102 sit above the pillar at 92, apart from the
/// slabs and stairs at 85 to 90.
/// </summary>
public class YewPlank_Sideslab_NX : YewPlank_Sideslab_PX {
    public override ushort blockID => 106;
}
public class YewPlank_Sideslab_PZ : YewPlank_Sideslab_PX {
    public override ushort blockID => 107;
}
public class YewPlank_Sideslab_NZ : YewPlank_Sideslab_PX {
    public override ushort blockID => 108;
}

//walls
public class YewPlank_Wall_X : YewPlank {
    public override ushort blockID => 101;
    public override string blockName => "Yew Plank Wall";
    public override bool solid => false;
}

public class YewPlank_Wall_Z : YewPlank_Wall_X {
    public override ushort blockID => 102;
}
