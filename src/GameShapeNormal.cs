/*
 * Shape of class type Normal that inherits all GameShape behavior unchanged.
 */
using UnityEngine;

public class GameShapeNormal : GameShape
{
    public GameShapeNormal(EShapeLayoutType t, ShapeLayoutBase l) : base(t, l, EShapeClassType.Normal)
    {
    }
}
