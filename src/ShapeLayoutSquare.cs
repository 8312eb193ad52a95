using UnityEngine;

// 2x2 square from the anchor towards +X and +Y
public class ShapeLayoutSquare : ShapeLayoutBase
{
    public ShapeLayoutSquare() : base(new BoardPosition(0, 0, 0), new BoardPosition(1, 0, 0), new BoardPosition(0, 1, 0), new BoardPosition(1, 1, 0))
    {
    }
}
