/*
 * Declares the Rhodolite Block as a stone-type block with id 816.
 */
using UnityEngine;

public class RhodoliteBlock : BlockData
{
    public override ushort blockID => 816;
    public override string blockName => "Rhodolite Block";
    public override BlockType blockType => BlockType.stone;
}
