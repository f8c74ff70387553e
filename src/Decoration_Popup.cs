/*
 * Builds a small hierarchy: Popup_Base sets id 824 and the name Popup, Popup_SmallBase changes the
 * id to 825, and the sign and torch blocks derive from Popup_SmallBase and override the id, name,
 * wood type, erodability and solidity.
 */
using UnityEngine;

/// <summary>
/// Overrides no block type, so that value comes from BlockData for this class and for
/// Popup_SmallBase.
/// </summary>
public class Popup_Base : BlockData
{
    public override ushort blockID => 824;

    public override string blockName => "Popup";
}

/// <summary>
/// Keeps the Popup name and changes only the id; the sign and every torch derive from it but
/// replace all the values it would pass down.
/// </summary>
public class Popup_SmallBase : Popup_Base
{
    public override ushort blockID => 825;
}

public class Popup_Sign : Popup_SmallBase
{
    public override ushort blockID => 209;

    public override string blockName => "Sign";

    public override BlockType blockType => BlockType.wood;

    public override bool erodable => true;

    public override bool solid => false;
}

public class Popup_RhodoliteTorch : Popup_SmallBase
{
    public override ushort blockID => 901;

    public override string blockName => "Rhodolite Torch";

    public override BlockType blockType => BlockType.wood;

    public override bool erodable => true;

    public override bool solid => false;
}

public class Popup_Torch : Popup_SmallBase
{
    public override ushort blockID => 126;

    public override string blockName => "Torch";

    public override BlockType blockType => BlockType.wood;

    public override bool erodable => true;

    public override bool solid => false;
}

public class Popup_SparktenTorch : Popup_SmallBase
{
    public override ushort blockID => 856;

    public override string blockName => "Sparkten Torch";

    public override BlockType blockType => BlockType.wood;

    public override bool erodable => true;

    public override bool solid => false;
}
