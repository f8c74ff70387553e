using UnityEngine;

//TARROCK//
public class TarRock_Wall_X : TarRock
{
    /// <summary>
    /// The walls take 801 (X) and 802 (Z). Each shape inherits its category from TarRock.
    /// </summary>
    public override ushort blockID => 801;
    public override string blockName => "Tar Rock Wall";
    public override bool solid => false;
}

public class TarRock_Wall_Z : TarRock_Wall_X { public override ushort blockID => 802; }

/// <summary>
/// The stairs take 796 to 799, ordered PX, NX, PZ, NZ, with the walls following at 801.
/// </summary>
public class TarRock_Stairs_PX : TarRock
{
    public override ushort blockID => 796;
    public override string blockName => "Tar Rock Stairs";
    public override bool solid => false;
}

/// <summary>
/// These subclasses change only the ID; the name and non-solid flag come from the PX stairs.
/// </summary>
public class TarRock_Stairs_NX : TarRock_Stairs_PX { public override ushort blockID => 797; }
public class TarRock_Stairs_PZ : TarRock_Stairs_PX { public override ushort blockID => 798; }
public class TarRock_Stairs_NZ : TarRock_Stairs_PX { public override ushort blockID => 799; }
