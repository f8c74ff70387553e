/*
 * Declares the three stone-typed Warphenge blocks: Core (903), Piece (904) and Activated Piece
 * (905). Each is a separate BlockData subclass with no shared state.
 */
using UnityEngine;

/// <summary>
/// This class does not derive from Warphenge_Piece, so it shares none of that class's overrides.
/// </summary>
public class Warphenge_Piece_Active : BlockData
{
    public override ushort blockID => 905;

    public override string blockName => "Activated Warphenge Piece";

    public override BlockType blockType => BlockType.stone;
}

public class Warphenge_Core : BlockData
{
    public override ushort blockID => 903;

    public override string blockName => "Warphenge Core";

    public override BlockType blockType => BlockType.stone;
}

public class Warphenge_Piece : BlockData
{
    public override ushort blockID => 904;

    public override string blockName => "Warphenge Piece";

    public override BlockType blockType => BlockType.stone;
}
