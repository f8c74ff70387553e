/*
 * Declares the Tenticlicium Block as a stone-type block with id 821.
 */
using UnityEngine;

public class TenticliciumBlock : BlockData
{
    public override ushort blockID => 821;
    public override string blockName => "Tenticlicium Block";
    public override BlockType blockType => BlockType.stone;
}
