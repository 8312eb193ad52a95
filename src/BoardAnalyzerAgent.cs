/*
 * Loads a game board from saved data and builds a BoardDetailedInformation report for it, then
 * prints timing and combo statistics to the console. RunBoardAnalysis walks the board's shape list
 * once. Every non-null shape is tallied into board-wide and per-layer summaries. Each eligible
 * shape not already covered by an earlier combo gets a shatter-combo check, whose result is stored
 * and whose shapes are marked visited. The visited set is local to one call, so repeated calls
 * start fresh.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

public class BoardAnalyzerAgent
{
    /// <summary>
    /// Builds a fresh GameBoard and fills it from SavedData; on failure the out parameter is null
    /// and false is returned, so callers must check the return value before using loadedBoard.
    /// </summary>
    public bool MainThread_LoadGameBoard(BoardSavedData SavedData, out GameBoard loadedBoard)
    {
        bool bLoadSucceeded = false;

        GameBoard gameBoard = new GameBoard();
        if (gameBoard.LoadGameBoardFromDataStorage(SavedData, false))
        {
            loadedBoard = gameBoard;
            bLoadSucceeded = true;
        }
        else
        {
            loadedBoard = null;
            bLoadSucceeded = false;
        }

        return bLoadSucceeded;
    }

    public BoardDetailedInformation RunBoardAnalysis(GameBoard board)
    {
        System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
        watch.Start();
        
        BoardDetailedInformation bdi = new BoardDetailedInformation();
        // Per-layer summaries must exist before the loop, because ProcessShapesOnBoardCounters
        // indexes them by each shape's Z position.
        bdi.InitWithBoardDimensions(board.BoardXSize, board.BoardYSize, board.BoardZSize);

        // keep track of all the shapes analyzed to avoid duplicates
        Dictionary<GameShape, int> allShapesVisitedBin = new Dictionary<GameShape, int>();

        int numShapes = board.ShapeList.Count;

        int numCombosChecks = 0;
        int shapesFoundInAlreadyCheckedBin = 0;
        int shapesWithNoComboCheck = 0;

        foreach (GameShape checkShape in board.ShapeList)
        {
            if (checkShape != null)
            {
                // Counting happens before the visited check, so every non-null shape is tallied
                // even when it already belonged to an earlier combo.
                ProcessShapesOnBoardCounters(checkShape, bdi);

                // have we seen this shape already?
                if (allShapesVisitedBin.ContainsKey(checkShape))
                {
                    // increment number of shapes already visited
                    shapesFoundInAlreadyCheckedBin++;
                    continue;
                }
                
                
                // Only shapes whose class and layout qualify as combo direct shapes start a check;
                // a shape reaching this point is in no earlier combo, so each combo is recorded
                // from its first eligible member in list order.
                if (ShapeClassAndLayoutValidForShatterCheck(checkShape.GetShapeClassType(), checkShape.GetShapeLayoutType()))
                {
                    Dictionary<GameShape, int> shatterMap = ShatterComboUtilities.DetermineShatterCombo(checkShape);
                    ComboDetailedInformation comboInfo = ComboDetailedInformation.CreateNewComboDetailedInformation();
                    comboInfo.ParseShatterComboResults(checkShape.GetShapeLayoutType(), shatterMap);
                    bdi.CombosOnBoardSummary.AddCombo(comboInfo);

                    // Marking every shape in the combo as visited stops later members of the same
                    // combo from starting a duplicate check; the ContainsKey guard is needed
                    // because Dictionary.Add throws on an existing key.
                    foreach (KeyValuePair<GameShape, int> entry in shatterMap)
                    {
                        GameShape shapeInCombo = entry.Key;
                        if (!allShapesVisitedBin.ContainsKey(shapeInCombo))
                        {
                            allShapesVisitedBin.Add(shapeInCombo, 0);
                        }
                    }

                    numCombosChecks++;
                }
                else
                {
                    shapesWithNoComboCheck++;
                }


                // The checked shape is marked too, which covers ineligible shapes and combos whose
                // map does not contain the starting shape.
                if (!allShapesVisitedBin.ContainsKey(checkShape))
                {
                    allShapesVisitedBin.Add(checkShape, 0);
                }
            }
            else
            {
                System.Console.WriteLine("------------------------------------------");
            }
        }

        watch.Stop();

        System.Console.WriteLine("RunBoardAnalysis took {0}", watch.Elapsed);

        System.Console.WriteLine("shapesFoundInAlreadyCheckedBin {0}", shapesFoundInAlreadyCheckedBin);
        System.Console.WriteLine("ShapeCount On Board {0}", numShapes);
        System.Console.WriteLine("Combo checks run {0}", numCombosChecks);
        System.Console.WriteLine("Non-check combo checked shapes {0}", shapesWithNoComboCheck);
        
        // Collects the direct shape count of each recorded combo, keeps only counts above
        // MinCountToReport and sorts them largest first; counts 5, 2, 3 and 8 are reported as 8,
        // 5, 3.
        List<int> test = new List<int>();
        for ( int i = 0; i < bdi.CombosOnBoardSummary.Combos.Count; i++)
        {
            ComboDetailedInformation temp = bdi.CombosOnBoardSummary.Combos[i];
            int totalDirect = temp.ComboDirectShapesSummary.TotalCount;
            test.Add(totalDirect);
        }

        int MinCountToReport = 2;

        IEnumerable<int> query = from element in test
                                let orderOnIndex = element
                                orderby orderOnIndex descending
                                where element > MinCountToReport
                                select element;

        List<int> orderedlist = query.ToList();


        System.Console.WriteLine("\t\tFound {0} combos were more than {1} shapes are involved", orderedlist.Count, MinCountToReport);

        int DisplayCount = 10;
        // Prints at most DisplayCount entries, numbered from 1.
        for (int i = 0; i < orderedlist.Count && i < DisplayCount; i++)
        {
            int counter = i + 1;
            System.Console.WriteLine("combo {0} count {1}", counter, orderedlist[i]);
        }
        return bdi;
    }

    /// <summary>
    /// Adds the shape to the board-wide summary and to its layer's summary, with the number of
    /// slots it can fill; a Z outside 0 to BoardZSize - 1 throws from the list indexer.
    /// </summary>
    protected void ProcessShapesOnBoardCounters(GameShape shape, BoardDetailedInformation bdi)
    {
        ShapeClassAndLayoutTypeHolder layoutClassHolder = new ShapeClassAndLayoutTypeHolder(shape.GetShapeLayoutType(), shape.GetShapeClassType());
        bdi.ShapesOnBoardSummary.IncrementShapeCounters(layoutClassHolder, 1, shape.GetNumSlotsThisShapeCanFill());

        int layerIndex = shape.GetAnchorBoardPosition().Z;
        bdi.ShapesPerLayerSummary[layerIndex].IncrementShapeCounters(layoutClassHolder, 1, shape.GetNumSlotsThisShapeCanFill());
    }

    /// <summary>
    /// Returns false for a null shape instead of throwing.
    /// </summary>
    private static bool ShapeValidForShatterCheck(GameShape shape)
    {
        bool bValid = false;
        if (shape != null)
        {
            bValid = ShapeClassAndLayoutValidForShatterCheck(shape.GetShapeClassType(), shape.GetShapeLayoutType());
        }
        return bValid;
    }

    private static bool ShapeClassAndLayoutValidForShatterCheck(EShapeClassType shapeClass, EShapeLayoutType shapeLayout)
    {
        bool bIsComboDirectShape = false;
        ShatterComboUtilities.ShapeClassAndLayoutValidShatterComboDirectShape(shapeClass, shapeLayout, out bIsComboDirectShape);
        return bIsComboDirectShape;
    }
}
