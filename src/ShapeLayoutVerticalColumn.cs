using UnityEngine;

// 1x3 column along Y, centred on the anchor
public class ShapeLayoutVerticalColumn : ShapeLayoutBase
{
    public ShapeLayoutVerticalColumn() : base(new BoardPosition(0, -1, 0), new BoardPosition(0, 0, 0), new BoardPosition(0, 1, 0))
    {
    }
}
