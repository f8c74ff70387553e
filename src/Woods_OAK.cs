/// <summary>
/// Defines the oak plank block at 237 and its shaped variants, following the pattern of the other
/// plank families. Each shape's base class derives from OakPlank, sets a name and marks itself
/// non-solid, and its directional siblings override only blockID. The ids lie between 238 and 252
/// and rise through slabs, stairs, pillar, walls and sideslabs, even though the classes are
/// declared with sideslabs first.
/// </summary>
public class OakPlank : BlockData {
    public override ushort blockID => 237;
    public override string blockName => "Oak Plank";

    //boilerplate
    public override BlockType blockType => BlockType.wood;
}


//Sideslabs
public class OakPlank_Sideslab_PX : OakPlank {
    public override ushort blockID => 249;
    public override string blockName => "Oak Plank Sideslab";
    public override bool solid => false;
}
public class OakPlank_Sideslab_NX : OakPlank_Sideslab_PX {
    public override ushort blockID => 250;
}
public class OakPlank_Sideslab_PZ : OakPlank_Sideslab_PX {
    public override ushort blockID => 251;
}
public class OakPlank_Sideslab_NZ : OakPlank_Sideslab_PX {
    public override ushort blockID => 252;
}

//Walls
public class OakPlank_Wall_X : OakPlank {
    public override ushort blockID => 245;
    public override string blockName => "Oak Plank Wall";
    public override bool solid => false;
}
/// <summary>
/// Wall_Z at 246 shares the name "Oak Plank Wall" with Wall_X, so only blockID or the type tells
/// the two orientations apart.
/// </summary>
public class OakPlank_Wall_Z : OakPlank_Wall_X {
    public override ushort blockID => 246;
}

//Slabs
public class OakPlank_Slab_PY : OakPlank {
    public override ushort blockID => 238;
    public override string blockName => "Oak Plank Slab";
    public override bool solid => false;
}
public class OakPlank_Slab_NY : OakPlank_Slab_PY {
    public override ushort blockID => 239;
}

//pillar
public class OakPlank_Pillar : OakPlank {
    public override ushort blockID => 244;
    public override string blockName => "Oak Plank Pillar";

    public override bool solid => false;
}
//stairs
public class OakPlank_Stairs_PX : OakPlank {
    public override ushort blockID => 240;
    public override string blockName => "Oak Plank Stairs";
    public override bool solid => false;
}
public class OakPlank_Stairs_NX : OakPlank_Stairs_PX {
    public override ushort blockID => 241;
}
public class OakPlank_Stairs_PZ : OakPlank_Stairs_PX {
    public override ushort blockID => 242;
}
public class OakPlank_Stairs_NZ : OakPlank_Stairs_PX {
    public override ushort blockID => 243;
}
