/*
 * Declares Warp Rock (id 876) and its shapes as one contiguous run: slabs 877 to 878, stairs 879
 * to 882, pillar 883, walls 884 to 885 and sideslabs 886 to 889. Shape bases derive from WarpRock
 * for the stone type and override the name and set solid to false. Later variants derive from the
 * first of each shape and change only the id.
 */
using UnityEngine;

//WARPROCK//
public class WarpRock_Pillar : WarpRock
{
    public override ushort blockID => 883;
    public override string blockName => "Warp Rock Pillar";
    public override bool solid => false;
}

public class WarpRock_Slab_PY : WarpRock
{
    public override ushort blockID => 877;
    public override string blockName => "Warp Rock Slab";
    public override bool solid => false;
}

/// <summary>
/// Shares the Warp Rock Slab name and solid false with WarpRock_Slab_PY.
/// </summary>
public class WarpRock_Slab_NY : WarpRock_Slab_PY { public override ushort blockID => 878; }

public class WarpRock_Wall_X : WarpRock
{
    public override ushort blockID => 884;
    public override string blockName => "Warp Rock Wall";
    public override bool solid => false;
}
public class WarpRock_Wall_Z : WarpRock_Wall_X { public override ushort blockID => 885; }

/// <summary>
/// Sets the stone type that every shape here inherits and leaves solid to BlockData.
/// </summary>
public class WarpRock : BlockData
{
    public override ushort blockID => 876;
    public override string blockName => "Warp Rock";
    public override BlockType blockType => BlockType.stone;
}

public class WarpRock_Stairs_PX : WarpRock
{
    public override ushort blockID => 879;
    public override string blockName => "Warp Rock Stairs";
    public override bool solid => false;
}

public class WarpRock_Stairs_NX : WarpRock_Stairs_PX { public override ushort blockID => 880; }
public class WarpRock_Stairs_PZ : WarpRock_Stairs_PX { public override ushort blockID => 881; }
public class WarpRock_Stairs_NZ : WarpRock_Stairs_PX { public override ushort blockID => 882; }


public class WarpRock_Sideslab_PX : WarpRock
{
    public override ushort blockID => 886;
    public override string blockName => "Warp Rock Sideslab";
    public override bool solid => false;
}

public class WarpRock_Sideslab_NX : WarpRock_Sideslab_PX { public override ushort blockID => 887; }
public class WarpRock_Sideslab_PZ : WarpRock_Sideslab_PX { public override ushort blockID => 888; }
public class WarpRock_Sideslab_NZ : WarpRock_Sideslab_PX { public override ushort blockID => 889; }
