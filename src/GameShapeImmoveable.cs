using UnityEngine;

// the player can neither grab nor move it
public class GameShapeImmoveable : GameShape
{
    public GameShapeImmoveable(EShapeLayoutType t, ShapeLayoutBase l) : base(t, l, EShapeClassType.PlayerImmovable) { }

    public override bool CanMoveByPlayerGrab()
    {
        return false;
    }
}
