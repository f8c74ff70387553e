/// <summary>
/// Declares six decorative plant blocks, each deriving directly from BlockData rather than from
/// another plant, so nothing is shared by inheritance and every class repeats the same overrides.
/// All of them report wood as their type, return true for canBePlacedOn and erodable, and are
/// non-solid. They differ only in blockID, which spans 699 to 704, and in blockName.
/// </summary>
public class Tilia : BlockData {

      public override ushort blockID => 700;
    public override string blockName => "Tilia";
    public override BlockType blockType => BlockType.wood;

    public override bool canBePlacedOn => true;
    public override bool erodable => true;

    public override bool solid => false;
}

/// <summary>
/// The ids are not assigned in declaration order, since 703 sits between 700 and 699 here, so a new
/// plant's id has to be checked against all six.
/// </summary>
public class Phalaenopsis : BlockData {
    public override ushort blockID => 703;
    public override string blockName => "Phalaenopsis";
    public override BlockType blockType => BlockType.wood;

    public override bool canBePlacedOn => true;
    public override bool erodable => true;

    public override bool solid => false;
}
public class Rose : BlockData {
    public override ushort blockID => 699;
    public override string blockName => "Rose";
    public override BlockType blockType => BlockType.wood;

    public override bool canBePlacedOn => true;
    public override bool erodable => true;

    public override bool solid => false;
}
public class FinglishRose : BlockData {
    public override ushort blockID => 702;
    public override string blockName => "Finglish Rose";
    public override BlockType blockType => BlockType.wood;

    public override bool canBePlacedOn => true;
    public override bool erodable => true;

    public override bool solid => false;
}
public class YellowFlower : BlockData {
    public override ushort blockID => 701;
    public override string blockName => "Flower";
    public override BlockType blockType => BlockType.wood;

    public override bool canBePlacedOn => true;
    public override bool erodable => true;

    public override bool solid => false;
}
public class DeadPlant : BlockData {

    public override ushort blockID => 704;
    public override string blockName => "Completely Healthy Plant";
    public override BlockType blockType => BlockType.wood;

    public override bool canBePlacedOn => true;
    public override bool erodable => true;

    public override bool solid => false;
}
