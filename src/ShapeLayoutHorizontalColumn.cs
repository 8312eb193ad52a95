using UnityEngine;

// 3x1 column along X, centred on the anchor
public class ShapeLayoutHorizontalColumn : ShapeLayoutBase
{
    public ShapeLayoutHorizontalColumn() : base(new BoardPosition(-1, 0, 0), new BoardPosition(0, 0, 0), new BoardPosition(1, 0, 0))
    {
    }
}
