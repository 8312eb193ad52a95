using System;
using UnityEngine;

public class BoardLayoutManager : CoreMonoBehaviour
{
    public void NotifyBoardCreated(GameBoard b, BoardPosition p) { throw new NotImplementedException(); }
    public void NotifyCameraMovedToFixupLocation(BoardPosition p, Vector3 v) { throw new NotImplementedException(); }
    public void DoStuffForCameraMoveBigRandomOffsetXY(BoardPosition p) { throw new NotImplementedException(); }
    public bool GetBoardPositionForWorldPositionXYWithWeird(Vector3 w, out BoardPosition p) { throw new NotImplementedException(); }
    public Vector3 GetWorldCenterPositionForBoardPosition(BoardPosition p) { throw new NotImplementedException(); }
    public Vector3 GetWorldCenterPositionForBoardPositionWithWeird(BoardPosition p) { throw new NotImplementedException(); }
}
