/*
 * Shape of class type Breakable that inherits all GameShape behavior unchanged.
 */
using UnityEngine;

public class GameShapeBreakable : GameShape
{
    public GameShapeBreakable(EShapeLayoutType t, ShapeLayoutBase l) : base(t, l, EShapeClassType.Breakable)
    {
    }
}
