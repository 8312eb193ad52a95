using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class GameShape
{
    protected GameShape(EShapeLayoutType layoutType, ShapeLayoutBase layout) { }
    public EShapeLayoutType ShapeLayoutType { get; }
    public EShapeClassType ShapeClassType { get; }
    public BoardPosition GetAnchorBoardPosition() { throw new NotImplementedException(); }
    public EShapeClassType GetShapeClassType() { throw new NotImplementedException(); }
    public EShapeLayoutType GetShapeLayoutType() { throw new NotImplementedException(); }
    public int GetBasePointValue() { throw new NotImplementedException(); }
    public int GetNumSlotsThisShapeCanFill() { throw new NotImplementedException(); }
    public void GetOccupiedSlotsCopy(List<BoardSlot> slots) { throw new NotImplementedException(); }
    public void GetTouchingShapesAndCounts(Dictionary<GameShape, int> d) { throw new NotImplementedException(); }
    public void GetTouchingShapesInDirection(BoardPosition dir, List<GameShape> outList) { throw new NotImplementedException(); }
    public bool CanJoinShatterCombo() { throw new NotImplementedException(); }
    public bool CanMoveByPlayerGrab() { throw new NotImplementedException(); }
    public bool CanShatterComboAsDirectShape() { throw new NotImplementedException(); }
    public bool IsOnGameBoard() { throw new NotImplementedException(); }
    public bool IsPendingDestroy() { throw new NotImplementedException(); }
    public void TEMP_MarkForDestroy() { throw new NotImplementedException(); }
    public void NotifyRemovedFromBoard() { throw new NotImplementedException(); }
    public bool HasRenderProxy() { throw new NotImplementedException(); }
    public GameShapeProxyBase GetRenderProxy() { throw new NotImplementedException(); }
    public void LinkupRenderProxy(GameShapeProxyBase p) { throw new NotImplementedException(); }
}
