/*
 * Debug utilities for the board. One fills every slot of a board with copies of a given object.
 * The other finds which touching shapes would form a shatter combo with a given shape and logs
 * only how many there are.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugHelpers : CoreMonoBehaviour 
{
    /// <summary>
    /// Any null argument makes this a no-op. A 4x5x2 grid yields 40 instances, each placed at a
    /// slot's world center as given by the layout manager. Every grid cell must hold a slot, since
    /// its BoardPos is read directly.
    /// </summary>
    public static void AddShapeToAllSlots(GameBoard board, GameObject shapeToSpawn, BoardLayoutManager layoutManager)
    {
        if(board == null || shapeToSpawn == null || layoutManager == null)
        {
            return;
        }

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
                    theSlot = thegrid[ix, iy, iz];

                    Vector3 WorldPosition = layoutManager.GetWorldCenterPositionForBoardPosition(theSlot.BoardPos); 
                    Instantiate(shapeToSpawn, WorldPosition,Quaternion.identity);
                }
            }
        }
    }

    public void DoShatterCheckForShape(GameShape checkShape)
    {
        Dictionary<GameShape, int> shapesdictionary = new Dictionary<GameShape, int>();
        // The shape itself fills the dictionary with the shapes it touches; the loop below walks
        // only its keys.
        checkShape.GetTouchingShapesAndCounts(shapesdictionary);

        List<GameShape> FoundShatterShapes = new List<GameShape>();

        foreach(GameShape testShape in shapesdictionary.Keys)
        {
            // Null entries are skipped, and only shapes with the same layout type as the checked
            // shape go on to the shatter position test.
            if((testShape != null) && (testShape.ShapeLayoutType == checkShape.ShapeLayoutType))
            {
                bool valid = ShatterComboUtilities.ShapeLayoutAndPositionValidForShatter(checkShape, testShape);
                if(valid)
                {  
                    FoundShatterShapes.Add(testShape);
                    continue;
                }
            }
        }

        Debug.Log("Found " + FoundShatterShapes.Count + " shatter shapes");

    }
}
