using UnityEngine;

// elbow in a 2x2 box: the anchor and its neighbours in +X and +Y
public class ShapeLayoutL : ShapeLayoutBase
{
    public ShapeLayoutL() : base(new BoardPosition(0, 0, 0), new BoardPosition(1, 0, 0), new BoardPosition(0, 1, 0))
    {
    }
}
