/*
 * Declares the Amythest Block as a stone-type block with id 817.
 */
using UnityEngine;

public class AmythestBlock : BlockData
{
    public override ushort blockID => 817;
    public override string blockName => "Amythest Block";
    public override BlockType blockType => BlockType.stone;
}
