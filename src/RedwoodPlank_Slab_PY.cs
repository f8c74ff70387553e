/// <summary>
/// Derives from RedwoodPlank. Slab ids are 219 for PY and
/// 220 for NY.
/// </summary>
public class RedwoodPlank_Slab_PY : RedwoodPlank {
    public override ushort blockID => 219;
    public override string blockName => "Redwood Plank Slab";

    public override bool solid => false;
}
public class RedwoodPlank_Slab_NY : RedwoodPlank_Slab_PY {
    public override ushort blockID => 220;
}
