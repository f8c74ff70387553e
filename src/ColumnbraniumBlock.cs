/*
 * Declares the Columnbranium Block as a stone-type block with id 820.
 */
using UnityEngine;

public class ColumnbraniumBlock : BlockData
{
    public override ushort blockID => 820;
    public override string blockName => "Columnbranium Block";
    public override BlockType blockType => BlockType.stone;
}
