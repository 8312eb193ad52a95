using System;
using System.Collections.Generic;
using UnityEngine;

public class GameBoard
{
    public int BoardXSize { get; }
    public int BoardYSize { get; }
    public int BoardZSize { get; }
    public bool WrapXAxis { get; set; }
    public bool WrapYAxis { get; set; }
    public bool WrapZAxis { get; set; }
    public List<GameShape> ShapeList { get; }
    public BoardSlot[,,] TheGameBoard { get; }
    public byte[,] VerticalColumnShapeTracker { get; }
    public bool InitializeGameBoard(int x, int y, int z) { throw new NotImplementedException(); }
    public bool IsBoardInitialized() { throw new NotImplementedException(); }
    public bool LoadGameBoardFromDataStorage(BoardSavedData data, bool a1) { throw new NotImplementedException(); }
    public bool AddShapeToBoard(GameShape s, BoardPosition p) { throw new NotImplementedException(); }
    public bool RemoveShapeFromBoard(GameShape s) { throw new NotImplementedException(); }
    public bool RemoveShapeFromBoardByShapeBreaker(GameShape s) { throw new NotImplementedException(); }
    public bool ShapeIsOnBoard(GameShape s) { throw new NotImplementedException(); }
    public bool CanFitShapeLayoutNoEncroachment(EShapeLayoutType l, BoardPosition p) { throw new NotImplementedException(); }
    public bool CanMoveShapeOnBoardWithPlayerGrabByOffsetFourWayCheck(GameShape s, out bool xDown, out bool xUp, out bool yDown, out bool yUp) { throw new NotImplementedException(); }
    public bool MoveShapeOnBoardWithPlayerGrabByOffset(GameShape s, BoardPosition offset, bool a2) { throw new NotImplementedException(); }
    public bool CopyLayoutTypesOnBoardDictionary(Dictionary<EShapeLayoutType, int> d, ref int a1) { throw new NotImplementedException(); }
    public void CreateSafeBoardPosition(ref BoardPosition p) { throw new NotImplementedException(); }
    public bool DetermineNewShapePositionForPreviewShape(GameShape s, BoardPosition p, ref BoardPosition r, bool a3) { throw new NotImplementedException(); }
    public void GetAllShapesForXY(BoardPosition p, List<GameShape> outList, bool a2) { throw new NotImplementedException(); }
    public GameShape GetFirstShapeForXY(BoardPosition p) { throw new NotImplementedException(); }
    public GameShape GetFirstShapeForXYAnchorAndLayout(BoardPosition p, EShapeLayoutType l) { throw new NotImplementedException(); }
    public void GetLowestNonUniformEmptyBoardSlotsForLayout(BoardPosition p, GameShape s, ref List<BoardSlot> slots) { throw new NotImplementedException(); }
    public bool GetLowestUniformEmptyBoardSlotsForLayout(BoardPosition p, GameShape s, ref BoardPosition r, List<BoardSlot> slots) { throw new NotImplementedException(); }
    public bool GetNumberFilledBoardSlotsForXY(BoardPosition p, out byte n) { throw new NotImplementedException(); }
    public int GetShapesOnBoardCount() { throw new NotImplementedException(); }
    public bool IsReservedLayerZ(int z) { throw new NotImplementedException(); }
    public bool IsSafeBoardPositionZ(int z) { throw new NotImplementedException(); }
    public void NormalizeBoardPosition(BoardPosition p, out BoardPosition r) { throw new NotImplementedException(); }
    public void PostShatterGravityDrop(List<BoardSlot> slots) { throw new NotImplementedException(); }
    public void SetupGravity(BoardPosition p, bool a1) { throw new NotImplementedException(); }
}
