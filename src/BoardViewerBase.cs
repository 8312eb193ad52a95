using System;
using UnityEngine;

public class BoardViewerBase : CoreMonoBehaviour
{
    public Transform MyTransformProp { get; }
    public void RegisterBoardController(BoardControllerBase c) { throw new NotImplementedException(); }
    public void NotifyBoardCreated(GameBoard b) { throw new NotImplementedException(); }
    public bool SetCameraPositionForBoardPosition(BoardPosition p, bool a1) { throw new NotImplementedException(); }
    public bool TweenCameraPositionToBoardPosition(BoardPosition p, bool a1) { throw new NotImplementedException(); }
    public bool TweenCameraPositionToBoardPosition(BoardPosition p, bool a1, float t) { throw new NotImplementedException(); }
    public void UpdateCameraPositionForShape(GameShapeProxy p) { throw new NotImplementedException(); }
}
