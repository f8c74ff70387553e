/*
 * Declares the Lithium Block as a stone-type block with id 818.
 */
using UnityEngine;

public class LithiumBlock : BlockData
{
    public override ushort blockID => 818;
    public override string blockName => "Lithium Block";
    public override BlockType blockType => BlockType.stone;
}
