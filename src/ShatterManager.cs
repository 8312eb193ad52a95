using System;
using UnityEngine;

public class ShatterManager : CoreMonoBehaviour
{
    public int TotalDirectShapesBrokenInCombo { get; }
    public int TotalDirectShapesPointValueForCombo { get; }
    public bool CanShatterComboFromCursorPositionWithLayoutType(BoardPosition p, EShapeLayoutType l, GameBoard b) { throw new NotImplementedException(); }
    public bool IsShatterComboActive() { throw new NotImplementedException(); }
    public void NotifyBoardCreated(GameBoard b) { throw new NotImplementedException(); }
    public void SetDelayBetweenShapeDestructionGlobalModifier(float f) { throw new NotImplementedException(); }
    public bool StartShatterComboFromShape(GameShape s) { throw new NotImplementedException(); }
}
