using System;
using UnityEngine;

public class BoardControllerEditorMode : BoardControllerBase
{
    public bool IsShowingOnlySelectedShatterComboShapes { get; }
    public bool EditorBoardInitialized() { throw new NotImplementedException(); }
    public void ClearSelectedShapeProxy() { throw new NotImplementedException(); }
    public GameShapeEditorProxy GetSelectedShapeProxy() { throw new NotImplementedException(); }
    public void SetSelectedShapeProxy(GameShapeEditorProxy p) { throw new NotImplementedException(); }
    public void GetShatterInfoForSelectedShape(out bool a0, out int a1) { throw new NotImplementedException(); }
    public void MoveShapeOnBoardWithPlayerGrabByOffset(GameShape s, BoardPosition offset) { throw new NotImplementedException(); }
    public void RemoveShapeFromBoard(GameShape s) { throw new NotImplementedException(); }
    public void SetActiveLayoutType(EShapeLayoutType t) { throw new NotImplementedException(); }
    public void ShiftCameraPosByOffsetXY(BoardPosition offset) { throw new NotImplementedException(); }
    public void ShowAllShapes() { throw new NotImplementedException(); }
    public void ShowOnlySelectedShatterComboShapeProxiesGroup() { throw new NotImplementedException(); }
    public GameShape TryToAddSelectedShapeAtPlace(BoardPosition p) { throw new NotImplementedException(); }
    public void UpdateCameraPositionForShape(GameShapeEditorProxy p) { throw new NotImplementedException(); }
}
