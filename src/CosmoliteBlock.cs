/*
 * Declares the Cosmolite Block as a stone-type block with id 819.
 */
using UnityEngine;

public class CosmoliteBlock : BlockData
{
    public override ushort blockID => 819;
    public override string blockName => "Cosmolite Block";
    public override BlockType blockType => BlockType.stone;
}
