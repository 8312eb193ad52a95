/*
 * Fills chosen Z layers of an existing GameBoard with randomly picked shape layouts. StartBuilding
 * checks its inputs, builds a de-duplicated layout list in InternalData, then runs the placement
 * worker on each flagged layer. A layer that already holds shapes is cleared first or skipped. The
 * worker makes five random passes over the layer's slots and undoes any placement whose shatter
 * combo exceeds the configured limit; it can then fill the gaps with breakable single blocks.
 * Every add and removal goes through helpers that raise NotifyGameShapeAddedEvent or
 * NotifyGameShapeRemovedEvent, so listeners can mirror the board.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomBoardBuilder
{
    /// <summary>
    /// Raised before the board removal is attempted, so listeners see the shape even if the removal
    /// then fails.
    /// </summary>
    public event System.Action<GameShape> NotifyGameShapeRemovedEvent;

    /// <summary>
    /// Raised only after AddShapeToBoard succeeds, and carries the position the shape was added at.
    /// </summary>
    public event System.Action<GameShape, BoardPosition> NotifyGameShapeAddedEvent;


    #region RandomBoardBuilder Members
    /// <summary>
    /// Per-run state, rebuilt by SetupInternalData at the start of each StartBuilding call.
    /// </summary>
    protected struct InternalBuilderData
    {
        /// <summary>
        /// BuilderParams.ShapeLayoutTypesToUse with None entries and duplicates removed, kept in
        /// first-seen order.
        /// </summary>
        public List<EShapeLayoutType> CleanShapeLayoutTypeList;
    }

    protected InternalBuilderData InternalData;

    public RandomBoardBuilder(RandomBoardBuilderParams builderParams, GameBoard boardToWork)
    {
        BuilderParams = builderParams;
        BoardToWork = boardToWork;
    }

    public GameBoard BoardToWork { get; set; }
    public RandomBoardBuilderParams BuilderParams { get; set; }
    public bool BoardInputsValid()
    {
        if (!GameBoardHelpers.IsBoardCreatedAndInitialized(BoardToWork))
        {
            Debug.LogWarning("Board to randomize isn't created/initialized");
            return false;
        }
        if (BuilderParams == null)
        {
            Debug.LogWarning("BuilderParams have invalid values");
            return false;
        }
        return true;
    }

    public void StartBuilding()
    {
        if (!BoardInputsValid())
        {
            return;
        }
        bool setupResult = SetupInternalData();
        if (!setupResult)
        {
            return;
        }
        // LayersZToPopulate is a per-Z flag list: a true at index i populates layer i, so [false,
        // true] fills only Z = 1. Indices beyond the board's depth are screened out later by
        // IsSafeBoardPositionZ.
        int numLayersToProcess = BuilderParams.LayersZToPopulate.Count;
        for (int zIndex = 0; zIndex < numLayersToProcess; ++zIndex)
        {
            bool shouldWorkLayer = BuilderParams.LayersZToPopulate[zIndex];
            if (shouldWorkLayer)
            {
                StartRandomShapeLayoutOnLayerWithShapeCombinations(zIndex);
            }
        }
    }

   
    protected bool SetupInternalData()
    {
        // A fresh struct each run, so a layout list from an earlier run never carries into this
        // one.
        InternalData = new InternalBuilderData();

        // build clean list 
        List<EShapeLayoutType> cleanList = new List<EShapeLayoutType>();

        List<EShapeLayoutType> sourceList = BuilderParams.ShapeLayoutTypesToUse;
        foreach (EShapeLayoutType layoutItem in sourceList)
        {
            // For example, [None, A, B, A] yields [A, B]; a duplicate would otherwise raise that
            // layout's chance of being picked at random.
            if (layoutItem != EShapeLayoutType.None && !cleanList.Contains(layoutItem))
            {
                cleanList.Add(layoutItem);
            }
        }

        InternalData.CleanShapeLayoutTypeList = cleanList;

        return true;
    }

    protected void StartRandomShapeLayoutOnLayerWithShapeCombinations(int layerZToPopulateToDo)
    {
        // An empty cleaned list means nothing could be placed, so the layer is left untouched,
        // including its existing shapes.
        bool validLayout = InternalData.CleanShapeLayoutTypeList.Count > 0;
        if (BoardToWork.IsSafeBoardPositionZ(layerZToPopulateToDo))
        {
            List<GameShape> shapesThisZLayer = GameBoardHelpers.GetGameShapesForXYPlane(BoardToWork, layerZToPopulateToDo);
            int numShapesOnThisLayer = shapesThisZLayer.Count;
            // check first that there aren't any gameshapes on the board if we don't want to burn the current ones
            // if we do want to burn the current ones, then remove them
            bool canPlaceLayer = numShapesOnThisLayer == 0 || numShapesOnThisLayer > 0 && BuilderParams.RemoveExistingShapesOnLayersToPopulate;
            // A layer that already holds shapes is worked only when
            // RemoveExistingShapesOnLayersToPopulate is set; otherwise it is skipped entirely.
            if (canPlaceLayer)
            {
                // kill off existing shapes if not empty and we want to remove them
                if (validLayout)
                {
                    // if we didn't have a 0 shape count then need to delete the existing shapes
                    if (numShapesOnThisLayer > 0 && BuilderParams.RemoveExistingShapesOnLayersToPopulate)
                    {
                        // Removal happens before the worker reads the layer's slots, so those
                        // slots are empty when placement starts.
                        RemoveShapesFromBoard(shapesThisZLayer);
                    }
                    RandomShapeLayoutOnLayerWithShapeCombinations_Worker(layerZToPopulateToDo);
                }
            }
        }
    }

    protected bool RemoveShapesFromBoard(List<GameShape> shapesToRemove)
    {
        bool result = false;
        if (shapesToRemove.Count > 0)
        {
            int origCount = shapesToRemove.Count;
            int numShapesRemoved = 0;

            for (int removeIndex = shapesToRemove.Count - 1; removeIndex >= 0; removeIndex--)
            {
                GameShape shapeToRemove = shapesToRemove[removeIndex];
                if (NotifyGameShapeRemovedEvent != null)
                {
                    NotifyGameShapeRemovedEvent(shapeToRemove);
                }
                bool removeSuccess = BoardToWork.RemoveShapeFromBoard(shapeToRemove);
                if (removeSuccess)
                {
                    numShapesRemoved++;
                }
                else
                {
                    Debug.LogWarning("Unable to remove shape from board for shape "
                        + shapeToRemove.GetShapeClassType() + " "
                        + shapeToRemove.GetShapeLayoutType() + " at:"
                        + shapeToRemove.GetAnchorBoardPosition().ToString(false)
                        );
                }
            }
            // Returns true only when the list was non-empty and every shape came off the board; an
            // empty list logs a message and returns false.
            if (origCount == numShapesRemoved)
            {
                result = true;
            }
            else
            {
                Debug.LogWarning("Didn't remove all the shapes expected, original:" + origCount + " deleted:" + numShapesRemoved);
                result = false;
            }
        }
        else
        {
            Debug.Log("No shapes to delete in list");
        }
        return result;
    }

    protected GameShape TryToAddShapeOfLayoutAndClassAtPosition(BoardPosition inPosition, EShapeLayoutType layoutType, EShapeClassType classType)
    {
        GameShape createdShape = null;
        // A shape is created only after CanFitShapeLayoutNoEncroachment accepts the layout here. A
        // null return means the layout did not fit, the factory gave no shape, or the add failed.
        bool canFitShape = BoardToWork.CanFitShapeLayoutNoEncroachment(layoutType, inPosition);
        if (canFitShape)
        {
            GameShape shape = ShapeFactory.CreateShape(layoutType, classType);
            if (shape != null)
            {
                bool addedShapeSuccess = AddShapeAtPlace(shape, inPosition);
                if (addedShapeSuccess)
                {
                    createdShape = shape;
                }
            }
        }
        return createdShape;
    }

    protected List<EShapeLayoutType> GetShapesLayoutsThatFitAtPosition(BoardPosition inPosition)
    {
        List<EShapeLayoutType> allFittingShapes = new List<EShapeLayoutType>();
        // Builds the list in cleaned-list order, keeping each layout the board accepts at the
        // position.
        foreach (EShapeLayoutType layoutType in InternalData.CleanShapeLayoutTypeList)
        {
            bool canFitShape = BoardToWork.CanFitShapeLayoutNoEncroachment(layoutType, inPosition);
            if (canFitShape)
            {
                allFittingShapes.Add(layoutType);
            }
        }
        return allFittingShapes;
    }

    protected bool AddShapeAtPlace(GameShape newshape, BoardPosition newpos)
    {
        bool result = false;
        BoardPosition copyOfNewPos = newpos;
        bool addShapeSuccess = BoardToWork.AddShapeToBoard(newshape, copyOfNewPos);
        if (addShapeSuccess)
        {
            if (NotifyGameShapeAddedEvent != null)
            {
                NotifyGameShapeAddedEvent(newshape, copyOfNewPos);
            }
            result = true;
        }
        return result;
    }
   
    protected void RandomShapeLayoutOnLayerWithShapeCombinations_Worker(int layerZToPopulateToDo)
    {
        // for each box on this layer, select a random type of brick and try to place it there
        List<EShapeLayoutType> shapesToUseList = InternalData.CleanShapeLayoutTypeList;
        // Slots are gathered once; a shape placed earlier in a pass can cover later slots, which
        // then simply fail the fit test.
        List<BoardSlot> slotsNeedPopulating = GameBoardHelpers.GetBoardSlotsForXYPlane(BoardToWork, layerZToPopulateToDo);


        // Counts whole passes; the loop always makes exactly five, however many slots are still
        // empty, and each pass gives every empty slot a fresh random layout.
        int retryCount = 0;
        // make a fixed number of placement passes over the layer
        do
        {
            foreach (BoardSlot everySlot in slotsNeedPopulating)
            {
                // The int overload of Random.Range excludes the upper bound, so the index stays
                // inside the list, which the caller has already checked is non-empty.
                int randomShapeIndex = Random.Range(0, shapesToUseList.Count);
                EShapeLayoutType randomShapeLayoutTryLayout = shapesToUseList[randomShapeIndex];
                // single block is only breakable.   anything else is combination at this point in development
                EShapeClassType shapeClassTypeToUse = (randomShapeLayoutTryLayout != EShapeLayoutType.ShapeSingleBlock) ? EShapeClassType.Normal : EShapeClassType.Breakable;
                GameShape shapeAdded = TryToAddShapeOfLayoutAndClassAtPosition(everySlot.BoardPos, randomShapeLayoutTryLayout, shapeClassTypeToUse);

                // VALIDATE COMBO SIZE
                bool didAddShape = shapeAdded != null;
                // Only shapes that can start a combo directly are measured. With
                // MaxAllowedComboSize 4, a placement that forms a combo of 5 shapes is taken back
                // off the board, and the removal event is raised.
                if (didAddShape && shapeAdded.CanShatterComboAsDirectShape())
                {
                    Dictionary<GameShape, int> rawCombo = ShatterComboUtilities.DetermineShatterCombo(shapeAdded);
                    if (BuilderParams.HasMaxAllowedComboLimit && rawCombo.Count > BuilderParams.MaxAllowedComboSize)
                    {
                        List<GameShape> removeList = new List<GameShape>();
                        removeList.Add(shapeAdded);
                        RemoveShapesFromBoard(removeList);
                    }
                }
            }
            ++retryCount;
        } while (retryCount < 5);

        // Filling runs after all five passes, so single blocks only take slots that the random
        // layouts left empty.
        if (BuilderParams.IncludeSingleBlocksAsFiller)
        {
            List<BoardSlot> emptySlotList = GameBoardHelpers.GetEmptyBoardSlotsForXYPlane(BoardToWork, layerZToPopulateToDo);
            foreach (BoardSlot emptySlot in emptySlotList)
            {
                // Checked again because the empty-slot list was taken before this loop began
                // adding blocks.
                if (!emptySlot.HasFilledShape())
                {
                    TryToAddShapeOfLayoutAndClassAtPosition(
                        emptySlot.BoardPos,
                        EShapeLayoutType.ShapeSingleBlock,
                        EShapeClassType.Breakable);
                }
            }
        }
    }
    #endregion
}
