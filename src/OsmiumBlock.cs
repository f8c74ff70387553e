/*
 * Declares the Osmium Block as a stone-type block with id 815.
 */
using UnityEngine;

public class OsmiumBlock : BlockData
{
    public override ushort blockID => 815;
    public override string blockName => "Osmium Block";
    public override BlockType blockType => BlockType.stone;
}
