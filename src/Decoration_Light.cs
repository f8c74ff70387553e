/*
 * Declares two torch blocks on Popup_SmallBase, with ids 900 and 902; each sets its own name, wood
 * type, erodable and non-solid, the same as Popup_Torch and the other torches.
 */
using UnityEngine;

public class Popup_AmythestTorch : Popup_SmallBase
{
    public override ushort blockID => 900;

    public override string blockName => "Amythest Torch";

    public override BlockType blockType => BlockType.wood;

    public override bool erodable => true;

    public override bool solid => false;
}

public class Popup_WarptiteTorch : Popup_SmallBase
{
    public override ushort blockID => 902;

    public override string blockName => "Warptite Torch";

    public override BlockType blockType => BlockType.wood;

    public override bool erodable => true;

    public override bool solid => false;
}
