/// <summary>
/// Declares workstation blocks, each a direct BlockData subclass that overrides only blockID,
/// blockName and blockType, so solidity and every other property come from BlockData. There are
/// four stone forges, five wood crafting tables and one stone paint bench.
/// </summary>
public class Forge_STDRock : BlockData
{
    public override ushort blockID => 80;
    public override string blockName => "Forge lvl:1";
    public override BlockType blockType => BlockType.stone;                             
}

/// <summary>
/// The forges are declared as levels 1, 4, 2 and 3, but their ids rise with level: 80, 260, 771 and
/// 892 for levels 1 to 4.
/// </summary>
public class Forge_WarpRock : BlockData
{
    public override ushort blockID => 892;
    public override string blockName => "Forge lvl:4";
    public override BlockType blockType => BlockType.stone;
}

public class Forge_BeckRock : BlockData
{
    public override ushort blockID => 260;
    public override string blockName => "Forge lvl:2";
    public override BlockType blockType => BlockType.stone;
}

public class Forge_TarRock : BlockData
{
    public override ushort blockID => 771;
    public override string blockName => "Forge lvl:3";
    public override BlockType blockType => BlockType.stone;
}

/// <summary>
/// Each table's id is separate from its plank's, for example Yew Plank is 11 while its table is 26.
/// </summary>
public class Crafter_YewPlank : BlockData
{
    public override ushort blockID => 26;                           
    public override string blockName => "Yew Crafting Table";
    public override BlockType blockType => BlockType.wood;
}
public class Crafter_PinePlank : BlockData
{
    public override ushort blockID => 77;
    public override string blockName => "Pine Crafting Table";
    public override BlockType blockType => BlockType.wood;
}
public class Crafter_RedwoodPlank : BlockData
{
    public override ushort blockID => 253;
    public override string blockName => "Redwood Crafting Table";
    public override BlockType blockType => BlockType.wood;
}
public class Crafter_OakPlank : BlockData
{
    public override ushort blockID => 256;
    public override string blockName => "Oak Crafting Table";
    public override BlockType blockType => BlockType.wood;
}
public class Crafter_FurnicaPlank : BlockData
{
    public override ushort blockID => 76;
    public override string blockName => "Furnica Crafting Table";
    public override BlockType blockType => BlockType.wood;
}

/// <summary>
/// The class name and its display name "Paintbench" differ, and it is stone like the forges,
/// whereas the crafting tables are wood.
/// </summary>
public class RainbowBench : BlockData
{
    public override ushort blockID => 203;
    public override string blockName => "Paintbench";
    public override BlockType blockType => BlockType.stone;
}
