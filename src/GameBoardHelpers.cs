/*
 * Static setup and queries for GameBoard. It creates a board with its wrap flags, checks whether a
 * board exists and is initialized, computes the wrap-aware offset between two positions, and
 * collects slots or shapes on a single Z plane. The plane queries return an empty list for a null
 * or uninitialized board, and the empty-slot query builds on the full-plane one.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameBoardHelpers
{
    /// <summary>
    /// A null board counts as not initialized.
    /// </summary>
    public static bool IsBoardCreatedAndInitialized(GameBoard checkboard)
    {
        bool returnValue = false;
        if(checkboard != null) {if(checkboard.IsBoardInitialized()){returnValue = true;}}

        return returnValue;
    }

     /// <summary>
     /// This also returns false for null, so a missing board fails both this check and the
     /// initialized check.
     /// </summary>
     public static bool IsBoardCreatedAndUninitialized(GameBoard checkboard)
    {
        bool returnValue = false;
        if(checkboard != null) {if(!checkboard.IsBoardInitialized()){returnValue = true;}}

        return returnValue;
    }

    /// <summary>
    /// Z wrapping is always turned off, with a warning. When InitializeGameBoard fails, the method
    /// returns false and sets newBoard to null; the wrap flags are set only on success.
    /// </summary>
    public static bool CreateGameBoard(out GameBoard newBoard, int xSize, int ySize, int zSize, bool wrapX, bool wrapY, bool wrapZ)
    {
        bool returnValid = false;

        if(wrapZ == true)
        {
            Debug.LogWarning("WrapZ true for create game board, this isn't supported, defaulting to false"); 
            wrapZ = false;
        }

        newBoard = new GameBoard();
        if(newBoard.InitializeGameBoard(xSize, ySize, zSize))
        {
            newBoard.WrapXAxis = wrapX;
            newBoard.WrapYAxis = wrapY;
            newBoard.WrapZAxis = wrapZ;
            returnValid = true;
        }
        else
        {
            newBoard = null;
            returnValid = false;
        }
        

        return returnValid;
    }
    

    //Determines the shortest path for XY wrapping, defaults to absolute value difference for nonwrapped
    public static BoardPosition DetermineShortestDistanceToBoardPositionXY(BoardPosition startXY, BoardPosition targetXY, GameBoard checkboard)
    {
        int boardXSize = checkboard.BoardXSize;
        int boardYSize = checkboard.BoardYSize;

        // A wrapped offset is folded once its size reaches half the board plus one. For a 10-wide
        // board xMiddle is 6: going from X 1 to X 8, the raw offset 7 becomes 7-10 = -3, while an
        // offset of 5 is kept. For a 9-wide board xMiddle is 5, so an offset of 5 becomes -4.
        int xMiddle = (boardXSize / 2) + 1;
        int yMiddle = (boardYSize / 2) + 1;

        BoardPosition normalizedStart;
        // Both ends pass through the board's normalization before the subtraction, so the offset
        // is taken between normalized positions.
        checkboard.NormalizeBoardPosition(startXY, out normalizedStart);

        BoardPosition normalizedEnd;
        checkboard.NormalizeBoardPosition(targetXY, out normalizedEnd);

        // On an axis without wrapping, the result keeps this plain difference, sign included.
        BoardPosition normalizedReturnPos = (normalizedEnd - normalizedStart);
        if(checkboard.WrapXAxis)
        {
            int xDistance = Mathf.Abs(normalizedReturnPos.X);
            if(xDistance >= xMiddle)
            {

                //add or subtract boardxsize as necessary 
                //in other words if distance is negative, add boardxsize
                if(normalizedReturnPos.X > 0)
                {
                    normalizedReturnPos.X -= boardXSize;
                }

                else if(normalizedReturnPos.X < 0)
                {
                    normalizedReturnPos.X += boardXSize;
                }
            }
        }

        // Y is folded the same way as X, against yMiddle and the board's Y size; Z is never
        // folded.
        if(checkboard.WrapYAxis)
        {
            int yDistance = Mathf.Abs(normalizedReturnPos.Y);
            if(yDistance >= yMiddle)
            {
                if(normalizedReturnPos.Y > 0)
                {
                    normalizedReturnPos.Y -= boardYSize;
                }
                else if(normalizedReturnPos.Y < 0)
                {
                    normalizedReturnPos.Y += boardYSize;
                }
            }
        }

        return normalizedReturnPos;
    }

    //Returns a list of board slots for the given XY plane at a Z-Integer
    public static List<BoardSlot> GetBoardSlotsForXYPlane(GameBoard board, int planeIndexZ)
    {
        List<BoardSlot> returnList = new List<BoardSlot>();

        if(IsBoardCreatedAndInitialized(board))
        {
            BoardSlot theSlot = null;

            BoardSlot[,,] thegrid = board.TheGameBoard;
            for (int ix = 0;
                ix < thegrid.GetLength(0); ix++)
            {
                for (int iy = 0;
                    iy < thegrid.GetLength(1); iy++)
                {
                    for (int iz = 0;
                        iz < thegrid.GetLength(2); iz++)
                    {
                        // Every cell of the grid is visited, and a slot is kept by its stored
                        // BoardPos.Z rather than by the loop index iz.
                        theSlot = thegrid[ix, iy, iz];

                        if(theSlot.BoardPos.Z == planeIndexZ)
                        {
                            returnList.Add(theSlot);
                        }
                    }
                }
            }
        }

        return returnList;
    }

    //Returns a list of empty board slots for the given XY plane at a Z-intereger
    public static List<BoardSlot> GetEmptyBoardSlotsForXYPlane(GameBoard board, int planeIndexZ)
    {
        List<BoardSlot> returnList = new List<BoardSlot>();
        if(IsBoardCreatedAndInitialized(board))
        {
            List<BoardSlot> boardSlots = GetBoardSlotsForXYPlane(board, planeIndexZ);

            foreach(BoardSlot slot in boardSlots)
            {
                // A slot counts as empty when HasFilledShape reports false.
                if(!slot.HasFilledShape())
                {
                    returnList.Add(slot);
                }
            }
            return returnList;
        }

        return returnList;
    }

    public static int GetNumEmptyBoardSlotsForXYPlane(GameBoard board, int planeIndexZ)
    {
        // This builds the whole empty-slot list just to count it, so it costs a full grid scan.
        List<BoardSlot> emptySlots = GetEmptyBoardSlotsForXYPlane(board, planeIndexZ);
        return emptySlots.Count;
    }

    public static List<GameShape> GetGameShapesForXYPlane(GameBoard board, int planeIndexZ)
    {
        List<GameShape> returnList = new List<GameShape>();
        if(IsBoardCreatedAndInitialized(board))
        {     
            foreach(GameShape shape in board.ShapeList)
            {
                // Shapes are matched by the Z of their anchor position only.
                if(shape.GetAnchorBoardPosition().Z == planeIndexZ)
                {
                    returnList.Add(shape);
                    continue;
                }
            }
            return returnList;
        }

        return returnList;
    }
}
