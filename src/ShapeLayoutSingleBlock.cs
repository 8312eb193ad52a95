using UnityEngine;

// one block at the anchor
public class ShapeLayoutSingleBlock : ShapeLayoutBase
{
    public ShapeLayoutSingleBlock() : base(new BoardPosition(0, 0, 0))
    {
    }
}
