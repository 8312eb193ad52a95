using UnityEngine;

// 3x2 tee: a row of three centred on the anchor, the stem in +Y
public class ShapeLayoutT : ShapeLayoutBase
{
    public ShapeLayoutT() : base(new BoardPosition(-1, 0, 0), new BoardPosition(0, 0, 0), new BoardPosition(1, 0, 0), new BoardPosition(0, 1, 0))
    {
    }
}
