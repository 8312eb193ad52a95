using UnityEngine;

public class GameShapeImmoveable : GameShape { public GameShapeImmoveable(EShapeLayoutType t, ShapeLayoutBase l) : base(t, l) { } }
