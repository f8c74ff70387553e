using UnityEngine;

/// <summary>
/// Base Tar Rock block. Its shapes use ids 794 to 806 with gaps: slabs 794 to 795, pillar 800,
/// sideslabs 803 to 806.
/// </summary>
public class TarRock : BlockData {
    public override ushort blockID => 793;
    public override string blockName => "Tar Rock";
    public override BlockType blockType => BlockType.stone;
}

/// <summary>
/// Sideslab facings follow the PX, NX, PZ, NZ order as in the plank sets, taking ids 803 to 806.
/// </summary>
public class TarRock_Sideslab_PX : TarRock {
    public override ushort blockID => 803;
    public override string blockName => "Tar Rock Sideslab";
    public override bool solid => false;
}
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
/// Takes 800, which leaves 796 to 799 unused here. Check for conflicts before filling them.
/// </summary>
public class TarRock_Pillar : TarRock {
    public override ushort blockID => 800;
    public override string blockName => "Tar Rock Pillar";
    public override bool solid => false;
}
