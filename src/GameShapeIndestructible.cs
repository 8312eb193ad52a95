/*
 * Shape of class type Indestructible that inherits all GameShape behavior unchanged.
 */
using UnityEngine;

public class GameShapeIndestructible : GameShape
{
    public GameShapeIndestructible(EShapeLayoutType t, ShapeLayoutBase l) : base(t, l, EShapeClassType.Indestructible)
    {
    }
}
