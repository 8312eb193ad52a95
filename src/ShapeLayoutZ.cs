using UnityEngine;

// 3x2 zee: two in the anchor's row towards +X, two in the row above towards -X
public class ShapeLayoutZ : ShapeLayoutBase
{
    public ShapeLayoutZ() : base(new BoardPosition(0, 0, 0), new BoardPosition(1, 0, 0), new BoardPosition(-1, 1, 0), new BoardPosition(0, 1, 0))
    {
    }
}
