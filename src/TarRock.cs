/*
 * Declares Tar Rock (id 793) and its shapes. Each shape is a subclass that overrides the name and
 * sets solid to false, and inherits the stone type from TarRock. Directional variants derive from
 * their first variant and override only the id, so the four sideslabs share one name, as do both
 * slabs, both walls and the four stairs. Shape ids sit at offsets 1 to 13 from the base in the
 * same order as the Schist and Warp Rock runs; for example, the last stairs variant is 793 + 6 =
 * 799.
 */
using UnityEngine;

//TARROCK//
/// <summary>
/// Base Tar Rock block. Its shapes use ids 794 to 806: slabs 794 to 795, stairs 796 to 799,
/// pillar 800, walls 801 to 802, sideslabs 803 to 806.
/// </summary>
public class TarRock : BlockData {
    public override ushort blockID => 793;
    public override string blockName => "Tar Rock";
    public override BlockType blockType => BlockType.stone;
}

public class TarRock_Sideslab_PX : TarRock {
    public override ushort blockID => 803;
    public override string blockName => "Tar Rock Sideslab";
    public override bool solid => false;
}
/// <summary>
/// Only the id changes; the name and solid come from TarRock_Sideslab_PX.
/// </summary>
public class TarRock_Sideslab_NX : TarRock_Sideslab_PX {
    public override ushort blockID => 804;
}
public class TarRock_Sideslab_PZ : TarRock_Sideslab_PX {
    public override ushort blockID => 805;
}
public class TarRock_Sideslab_NZ : TarRock_Sideslab_PX {
    public override ushort blockID => 806;
}

public class TarRock_Slab_PY : TarRock {
    public override ushort blockID => 794;
    public override string blockName => "Tar Rock Slab";
    public override bool solid => false;
}
public class TarRock_Slab_NY : TarRock_Slab_PY {
    public override ushort blockID => 795;
}

/// <summary>
/// Takes 800, between the stairs and the walls.
/// </summary>
public class TarRock_Pillar : TarRock {
    public override ushort blockID => 800;
    public override string blockName => "Tar Rock Pillar";
    public override bool solid => false;
}

public class TarRock_Wall_X : TarRock
{
    public override ushort blockID => 801;
    public override string blockName => "Tar Rock Wall";
    public override bool solid => false;
}

/// <summary>
/// Like the other paired shapes, it keeps its parent's name and solid value.
/// </summary>
public class TarRock_Wall_Z : TarRock_Wall_X { public override ushort blockID => 802; }

public class TarRock_Stairs_PX : TarRock
{
    public override ushort blockID => 796;
    public override string blockName => "Tar Rock Stairs";
    public override bool solid => false;
}

public class TarRock_Stairs_NX : TarRock_Stairs_PX { public override ushort blockID => 797; }
public class TarRock_Stairs_PZ : TarRock_Stairs_PX { public override ushort blockID => 798; }
public class TarRock_Stairs_NZ : TarRock_Stairs_PX { public override ushort blockID => 799; }
