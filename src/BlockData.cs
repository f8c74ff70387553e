using UnityEngine;

/// <summary>
/// Base of every block class. Its values are the ones the block classes inherit: not placeable-on,
/// not erodable, solid. A plain BlockData stands for BlockID.Unknown.
/// </summary>
public class BlockData {
    public virtual ushort blockID => BlockID.Unknown;
    public virtual string blockName => "Unknown";
    public virtual BlockType blockType => BlockType.other;
    public virtual bool canBePlacedOn => false;
    public virtual bool erodable => false;
    public virtual bool solid => true;
}
