using UnityEngine;

/// <summary>
/// Base Redwood block; its slabs are in RedwoodPlank_Slab_PY.cs.
/// </summary>
public class RedwoodPlank : BlockData {
    public override ushort blockID => 218;
    public override string blockName => "Redwood Plank";
    public override BlockType blockType => BlockType.wood;
}
