/*
 * Finds the set of shapes that shatter together with a root shape by walking breadth-first over
 * touching shapes, and decides which shape class and layout pairs can take part in such a combo.
 * DetermineShatterCombo seeds the result map with the root and passes it to
 * DoDeepShatterCheckForShapeNonRecurse. That method drains a queue, calling ShatterEvalHelper for
 * each shape. The helper asks ShapeLayoutAndPositionValidForShatter about each untested neighbour;
 * a shape that passes is recorded in the shared map and queued. The map also serves as the visited
 * set, so no shape is queued twice.
 */
using System.Collections.Generic;
using UnityEngine;

using TouchScript;
using TouchScript.Behaviors;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using TouchScript.Layers;
using TouchScript.Hit;

public class ShatterComboUtilities
{
    /// <summary>
    /// Orders shapes by comparing the GetHashCode values of their anchor board positions; two
    /// shapes whose anchor hashes match return 0 and count as equal to a sorted collection.
    /// </summary>
    public class GameShapeComparer : Comparer<GameShape>
    {
        public override int Compare(GameShape x, GameShape y)
        {
            BoardPosition xBasePos = x.GetAnchorBoardPosition();
            BoardPosition yBasePos = y.GetAnchorBoardPosition();

            if (xBasePos.GetHashCode() > yBasePos.GetHashCode())
            {
                return 1;
            }

            if (xBasePos.GetHashCode() < yBasePos.GetHashCode())
            {
                return -1;
            }

            return 0;
        }

    }

    static SortedList<GameShape, int> HACK_ScratchList;

    public ShatterComboUtilities()
    {
    }

    /// <summary>
    /// Returns a map whose keys are every shape reached from rootShape through chains of accepted
    /// touching neighbours, rootShape included, with every value stored as 0. Returns an empty map
    /// when rootShape is null, off the board or cannot join a shatter combo, so callers test Count
    /// rather than null.
    /// </summary>
    public static Dictionary<GameShape, int> DetermineShatterCombo(GameShape rootShape)
    {
        
        Dictionary<GameShape, int> shatterMap = new Dictionary<GameShape, int>();

        if (rootShape != null && rootShape.IsOnGameBoard() && rootShape.CanJoinShatterCombo() )
        {
            // The root goes in first so the walk treats it as already tested and never adds it
            // again when a neighbour touches it back.
            shatterMap.Add(rootShape, 0);
            int curStep = 1;
            DoDeepShatterCheckForShapeNonRecurse(rootShape, curStep, shatterMap);
        }

        return shatterMap;
    }


    /// <summary>
    /// Drains a FIFO queue that starts at currentRootShape, filling shatterMap in place. Returns
    /// true once the walk has run and false only when the start shape is null or off the board.
    /// Unlike DetermineShatterCombo, it does not check CanJoinShatterCombo on the start shape.
    /// </summary>
    private static bool DoDeepShatterCheckForShapeNonRecurse(GameShape currentRootShape, int currentDistanceFromRoot, Dictionary<GameShape, int> shatterMap)
    {
        bool success = false;

        if (currentRootShape != null && currentRootShape.IsOnGameBoard())
        {
            System.Collections.Generic.Queue<GameShape> processingQueue = new System.Collections.Generic.Queue<GameShape>();
            // Shared by every ShatterEvalHelper call in this walk as scratch space for neighbour
            // lookups; the helper clears it on entry.
            System.Collections.Generic.Dictionary<GameShape, int> touchers = new System.Collections.Generic.Dictionary<GameShape, int>();

            processingQueue.Enqueue(currentRootShape);

            // Guards the Add, which would throw on a duplicate key when DetermineShatterCombo has
            // already seeded the root.
            if( !shatterMap.ContainsKey(currentRootShape) )
            {
                shatterMap.Add(currentRootShape, 0);                
            }

            //Safeguard against a loop that keeps processing the same shapes over and over
            int processCount = 0;


            while(processingQueue.Count > 0)
            {
                GameShape dqdGameShape = processingQueue.Dequeue();
                ShatterEvalHelper(dqdGameShape, touchers, processingQueue, shatterMap); 
                processCount++;

                // Past ten million iterations the walk logs an error and stops, so shatterMap
                // holds whatever was found so far and success is still reported as true.
                if(processCount > 10000000)
                {
                    SyratorDebug.CustomDebugLogError("Infinite loop detected, breaking out");
                    break;
                }
            }

            success = true;
        }

        return success;
    }

    /// <summary>
    /// Accepts a neighbour of rootShape only if it is non-null, not already in shatterMap, able to
    /// join a combo and passing the layout and position rules. Here rootShape is the shape just
    /// dequeued, not the combo's first shape, so membership spreads link by link. Accepted shapes
    /// go into the map before they are queued, which keeps any shape from being queued twice.
    /// </summary>
    public static void ShatterEvalHelper(GameShape rootShape, Dictionary<GameShape, int> touchers, System.Collections.Generic.Queue<GameShape> shapeProcessingQueue, System.Collections.Generic.Dictionary<GameShape, int> shatterMap )
    {
        // Cleared first because the dictionary is reused across every call in a walk; otherwise
        // the previous shape's neighbours would be checked again against this one. The counts it
        // holds are not read here.
        touchers.Clear();
        rootShape.GetTouchingShapesAndCounts(touchers);

        foreach (KeyValuePair<GameShape, int> rootTouchPair in touchers)
        {
            GameShape currentRootTouchShape = rootTouchPair.Key;

            if(currentRootTouchShape != null)
            {
                int shatterMapDistanceVal;
                bool alreadyTested = shatterMap.TryGetValue(currentRootTouchShape, out shatterMapDistanceVal);

                // Only accepted shapes and the root are ever stored, never rejected ones, so a
                // shape rejected as a neighbour of one shape can still be accepted later through
                // another.
                if(alreadyTested)
                {
                    continue;
                }

                bool shapeCanJoinShatterCombo = currentRootTouchShape.CanJoinShatterCombo();

                if (shapeCanJoinShatterCombo)
                {
                    bool passShatterMembershipRulesCurrent = ShapeLayoutAndPositionValidForShatter(rootShape, currentRootTouchShape);

                    if (passShatterMembershipRulesCurrent )
                    {
                        shatterMap.Add(currentRootTouchShape, 0);
                        shapeProcessingQueue.Enqueue(currentRootTouchShape);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shapes whose anchors share a Z value always pass, whatever their X and Y. Shapes on
    /// different Z values pass only when BoardPosition.EqualsXY holds for the two anchors.
    /// </summary>
    static bool ValidForShatterSingleTouch(GameShape ShatterRoot, GameShape checkShape)
    {
        bool valid = false;

        BoardPosition rootPosition = ShatterRoot.GetAnchorBoardPosition();
        BoardPosition checkPosition = checkShape.GetAnchorBoardPosition();

        if (rootPosition.Z == checkPosition.Z)
        {
            valid = true;
        }
        else if (BoardPosition.EqualsXY(rootPosition, checkPosition))
        {
            valid = true;
        }

        return valid;
    }

    static bool ValidForShatterSingleTouch(BoardPosition shatterRootAnchor, BoardPosition checkShapeAnchor)
    {
        bool valid = false;

        if (shatterRootAnchor.Z == checkShapeAnchor.Z)
        {
            valid = true;
        }
        else if (BoardPosition.EqualsXY(shatterRootAnchor, checkShapeAnchor))
        {
            valid = true;
        }

        return valid;
    }

    /// <summary>
    /// Stricter than the single-touch rule: anchors on the same Z must also share an X or a Y.
    /// Example: root (2,3,0) accepts (2,7,0) and (9,3,0) but rejects (5,1,0). Across different Z
    /// values, EqualsXY alone decides.
    /// </summary>
    static bool ValidForShatterFullTouch(GameShape ShatterRoot, GameShape checkShape)
    {
        bool valid = false;

        BoardPosition rootPosition = ShatterRoot.GetAnchorBoardPosition();
        BoardPosition checkPosition = checkShape.GetAnchorBoardPosition();

        if (rootPosition.Z == checkPosition.Z)
        {
            if (rootPosition.X == checkPosition.X || rootPosition.Y == checkPosition.Y)
            {
                valid = true;
            }
        }
        else if (BoardPosition.EqualsXY(rootPosition, checkPosition))
        {
            valid = true;
        }

        return valid;
    }
    /// <summary>
    /// Anchor-position form of the full-touch rule; it matches the GameShape version so that both
    /// ShapeLayoutAndPositionValidForShatter overloads give the same answer.
    /// </summary>
    static bool ValidForShatterFullTouch(BoardPosition shatterRootAnchor, BoardPosition checkShapeAnchor)
    {
        bool valid = false;

        if (shatterRootAnchor.Z == checkShapeAnchor.Z)
        {
            if (shatterRootAnchor.X == checkShapeAnchor.X || shatterRootAnchor.Y == checkShapeAnchor.Y)
            {
                valid = true;
            }
        }
        else if (BoardPosition.EqualsXY(shatterRootAnchor, checkShapeAnchor))
        {
            valid = true;
        }

        return valid;
    }

    /// <summary>
    /// Checks checkShape against a combo root given only by its anchor and layout, without needing
    /// the root GameShape. Layouts must match exactly. L, T and Z use the single-touch rule;
    /// columns and squares use the full-touch rule. None, ShapeSingleBlock and any other layout
    /// return false.
    /// </summary>
    public static bool ShapeLayoutAndPositionValidForShatter(BoardPosition shatterShapeRoot, EShapeLayoutType shatterShapeLayoutType, GameShape checkShape)
    {
        bool passShatterMembershipRulesCurrent = false;

        if (checkShape.ShapeLayoutType == shatterShapeLayoutType)
        {
            switch (shatterShapeLayoutType)
            {
                case EShapeLayoutType.None:
                    break;
                case EShapeLayoutType.ShapeL:
                    passShatterMembershipRulesCurrent = ValidForShatterSingleTouch(shatterShapeRoot, checkShape.GetAnchorBoardPosition());
                    break;
                case EShapeLayoutType.ShapeHorizontalColumn:
                    passShatterMembershipRulesCurrent = ValidForShatterFullTouch(shatterShapeRoot, checkShape.GetAnchorBoardPosition());
                    break;
                case EShapeLayoutType.ShapeVerticalColumn:
                    passShatterMembershipRulesCurrent = ValidForShatterFullTouch(shatterShapeRoot, checkShape.GetAnchorBoardPosition());
                    break;
                case EShapeLayoutType.ShapeSquare:
                    passShatterMembershipRulesCurrent = ValidForShatterFullTouch(shatterShapeRoot, checkShape.GetAnchorBoardPosition());
                    break;
                case EShapeLayoutType.ShapeT:
                    passShatterMembershipRulesCurrent = ValidForShatterSingleTouch(shatterShapeRoot, checkShape.GetAnchorBoardPosition());
                    break;
                case EShapeLayoutType.ShapeZ:
                    passShatterMembershipRulesCurrent = ValidForShatterSingleTouch(shatterShapeRoot, checkShape.GetAnchorBoardPosition());
                    break;
                default:
                    break;
            }
        }

        return passShatterMembershipRulesCurrent;
    }

    /// <summary>
    /// GameShape form of the same table, used by ShatterEvalHelper. The switch is keyed on the
    /// root's layout, which equals checkShape's once the first test passes.
    /// </summary>
    public static bool ShapeLayoutAndPositionValidForShatter(GameShape ShatterRoot, GameShape checkShape)
    {
        bool passShatterMembershipRulesCurrent = false;

        if (checkShape.ShapeLayoutType == ShatterRoot.ShapeLayoutType)
        {
            switch (ShatterRoot.ShapeLayoutType)
            {
                case EShapeLayoutType.None:
                    break;
                case EShapeLayoutType.ShapeL:
                    passShatterMembershipRulesCurrent = ValidForShatterSingleTouch(ShatterRoot, checkShape);
                    break;
                case EShapeLayoutType.ShapeHorizontalColumn:
                    passShatterMembershipRulesCurrent = ValidForShatterFullTouch(ShatterRoot, checkShape);
                    break;
                case EShapeLayoutType.ShapeVerticalColumn:
                    passShatterMembershipRulesCurrent = ValidForShatterFullTouch(ShatterRoot, checkShape);
                    break;
                case EShapeLayoutType.ShapeSquare:
                    passShatterMembershipRulesCurrent = ValidForShatterFullTouch(ShatterRoot, checkShape);
                    break;
                case EShapeLayoutType.ShapeT:
                    passShatterMembershipRulesCurrent = ValidForShatterSingleTouch(ShatterRoot, checkShape);
                    break;
                case EShapeLayoutType.ShapeZ:
                    passShatterMembershipRulesCurrent = ValidForShatterSingleTouch(ShatterRoot, checkShape);
                    break;
                default:
                    break;
            }
        }

        return passShatterMembershipRulesCurrent;
    }

    

    /// <summary>
    /// Returns false when the class or layout is not one listed here and true otherwise; the out
    /// value says whether that pair can shatter in a combo. It is true only for Normal or
    /// PlayerImmovable shapes with an L, column, square, T or Z layout. Example: (Breakable,
    /// ShapeSquare) returns true with combinationCanShatter false.
    /// </summary>
    public static bool ShapeClassAndLayoutValidShatterComboDirectShape(EShapeClassType shapeClass, EShapeLayoutType shapeLayout, out bool combinationCanShatter)
    {
        bool validCombination = true;
        // Assigned up front so every exit path has set the out parameter.
        combinationCanShatter = false;

        if (shapeClass == EShapeClassType.None)
        {
            switch (shapeLayout)
            {
                case EShapeLayoutType.None:
                case EShapeLayoutType.ShapeL:
                case EShapeLayoutType.ShapeHorizontalColumn:
                case EShapeLayoutType.ShapeVerticalColumn:
                case EShapeLayoutType.ShapeSquare:
                case EShapeLayoutType.ShapeT:
                case EShapeLayoutType.ShapeZ:
                case EShapeLayoutType.ShapeSingleBlock:
                    combinationCanShatter = false;
                    break;
                default:
                    validCombination = false;
                    combinationCanShatter = false;
                    break;
            }
        }
        else if (shapeClass == EShapeClassType.Normal)
        {
            switch (shapeLayout)
            {
                case EShapeLayoutType.None:
                case EShapeLayoutType.ShapeSingleBlock:
                    combinationCanShatter = false;
                    break;
                case EShapeLayoutType.ShapeL:
                case EShapeLayoutType.ShapeHorizontalColumn:
                case EShapeLayoutType.ShapeVerticalColumn:
                case EShapeLayoutType.ShapeSquare:
                case EShapeLayoutType.ShapeT:
                case EShapeLayoutType.ShapeZ:
                    combinationCanShatter = true;
                    break;
                default:
                    validCombination = false;
                    combinationCanShatter = false;
                    break;
            }
        }
        else if (shapeClass == EShapeClassType.Breakable)
        {
            switch (shapeLayout)
            {
                case EShapeLayoutType.None:
                case EShapeLayoutType.ShapeL:
                case EShapeLayoutType.ShapeHorizontalColumn:
                case EShapeLayoutType.ShapeVerticalColumn:
                case EShapeLayoutType.ShapeSquare:
                case EShapeLayoutType.ShapeT:
                case EShapeLayoutType.ShapeZ:
                case EShapeLayoutType.ShapeSingleBlock:
                    combinationCanShatter = false;
                    break;
                default:
                    validCombination = false;
                    combinationCanShatter = false;
                    break;
            }
        }
        else if (shapeClass == EShapeClassType.PlayerImmovable)
        {
            switch (shapeLayout)
            {
                case EShapeLayoutType.None:
                case EShapeLayoutType.ShapeSingleBlock:
                    combinationCanShatter = false;
                    break;
                case EShapeLayoutType.ShapeL:
                case EShapeLayoutType.ShapeHorizontalColumn:
                case EShapeLayoutType.ShapeVerticalColumn:
                case EShapeLayoutType.ShapeSquare:
                case EShapeLayoutType.ShapeT:
                case EShapeLayoutType.ShapeZ:
                    combinationCanShatter = true;
                    break;
                default:
                    validCombination = false;
                    combinationCanShatter = false;
                    break;
            }
        }
        else if (shapeClass == EShapeClassType.Indestructible)
        {
            switch (shapeLayout)
            {
                case EShapeLayoutType.None:
                    combinationCanShatter = false;
                    break;
                case EShapeLayoutType.ShapeL:
                case EShapeLayoutType.ShapeHorizontalColumn:
                case EShapeLayoutType.ShapeVerticalColumn:
                case EShapeLayoutType.ShapeSquare:
                case EShapeLayoutType.ShapeT:
                case EShapeLayoutType.ShapeZ:
                case EShapeLayoutType.ShapeSingleBlock:
                    combinationCanShatter = false;
                    break;
                default:
                    validCombination = false;
                    combinationCanShatter = false;
                    break;
            }
        }
        else
        {
            combinationCanShatter = false;
            validCombination = false;
        }

        return validCombination;
    }
}
