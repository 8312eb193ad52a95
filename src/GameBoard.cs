using System;
using System.Collections.Generic;
using UnityEngine;

// A grid of slots in X, Y and Z; shapes lie flat in one Z layer. Z 0 is the top of the board, nearest the camera.
public class GameBoard
{
    // the six directions in which slots touch
    public static readonly BoardPosition[] TouchDirections =
    {
        new BoardPosition(1, 0, 0), new BoardPosition(-1, 0, 0),
        new BoardPosition(0, 1, 0), new BoardPosition(0, -1, 0),
        new BoardPosition(0, 0, 1), new BoardPosition(0, 0, -1)
    };

    // layers a game board gets over its saved layers: the reserved layer (Z 0), where nothing may come to rest,
    // and the preview layer (Z 1) over the stack
    private const int ReservedAndPreviewLayerCount = 2;
    /// <summary>
    /// -1 matches no slot Z, so IsReservedLayerZ is false everywhere until a load creates the
    /// reserved layer.
    /// </summary>
    private int ReservedLayerZ = -1;

    /// <summary>
    /// This stays zero until SetupGravity is called, and a zero direction makes FallToRest move
    /// nothing.
    /// </summary>
    private BoardPosition GravityDirection;
    private bool GravityEnabled;

    public int BoardXSize { get; private set; }
    public int BoardYSize { get; private set; }
    public int BoardZSize { get; private set; }
    public bool WrapXAxis { get; set; }
    public bool WrapYAxis { get; set; }
    // Z never wraps
    public bool WrapZAxis { get; set; }
    public List<GameShape> ShapeList { get; private set; }
    public BoardSlot[,,] TheGameBoard { get; private set; }
    // the number of filled slots in each vertical (Z) column: zero where the core shows through
    public byte[,] VerticalColumnShapeTracker { get; private set; }

    /// <summary>
    /// Any size below 1 is rejected and nothing changes. Otherwise the shape list and every slot
    /// are replaced, so shapes placed earlier are no longer listed.
    /// </summary>
    public bool InitializeGameBoard(int x, int y, int z)
    {
        if (x <= 0 || y <= 0 || z <= 0)
        {
            Debug.LogError("Invalid board size " + x + "x" + y + "x" + z);
            return false;
        }
        BoardXSize = x;
        BoardYSize = y;
        BoardZSize = z;
        ShapeList = new List<GameShape>();
        TheGameBoard = new BoardSlot[x, y, z];
        // Each column count is a byte, so it stays right only while a column holds at most 255
        // filled slots.
        VerticalColumnShapeTracker = new byte[x, y];
        for (int ix = 0; ix < x; ix++)
        {
            for (int iy = 0; iy < y; iy++)
            {
                for (int iz = 0; iz < z; iz++)
                {
                    TheGameBoard[ix, iy, iz] = new BoardSlot(new BoardPosition(ix, iy, iz));
                }
            }
        }
        return true;
    }

    public bool IsBoardInitialized()
    {
        return TheGameBoard != null;
    }

    /// <summary>
    /// Each saved Z moves down by the extra layers. With reserved and preview layers, a shape saved
    /// at Z 0 lands at Z 2. Shapes that fail to load are skipped with a warning, and the load still
    /// returns true.
    /// </summary>
    public bool LoadGameBoardFromDataStorage(BoardSavedData data, bool createReservedAndPreviewLayers)
    {
        SavedBoardPropertiesInfo properties = data.BoardProperties.LoadFixedup();
        int extraLayers = createReservedAndPreviewLayers ? ReservedAndPreviewLayerCount : 0;
        if (!InitializeGameBoard(properties.BoardXSize, properties.BoardYSize, properties.BoardZSize + extraLayers))
        {
            return false;
        }
        // This is set only after the size check passes, so a failed load keeps the old value.
        ReservedLayerZ = createReservedAndPreviewLayers ? 0 : -1;
        foreach (SavedShapeInfo savedShape in data.SavedShapeList)
        {
            SavedShapeInfo shapeInfo = SavedShapeInfo.ProcessLoadingShapeInfo(savedShape);
            GameShape shape = ShapeFactory.CreateShape(shapeInfo.ShapeLayoutType, shapeInfo.ShapeClassType);
            BoardPosition anchor = shapeInfo.ShapeAnchorPosition.ToBoardPosition() + new BoardPosition(0, 0, extraLayers);
            if (shape == null || !AddShapeToBoard(shape, anchor))
            {
                Debug.LogWarning("Unable to load shape " + shapeInfo.GetAsString() + " of board " + data.name);
            }
        }
        return true;
    }

    #region Adding, removing and moving shapes

    /// <summary>
    /// This fails on null, on a shape already on a board, or where any slot is filled or off the
    /// board. No breakables list is given, so Breakable shapes block too.
    /// </summary>
    public bool AddShapeToBoard(GameShape s, BoardPosition p)
    {
        bool added = false;
        if (s != null && !s.IsOnGameBoard() && CanFitLayout(s.Layout, p, null, new List<BoardSlot>(), null))
        {
            PlaceShape(s, p);
            ShapeList.Add(s);
            added = true;
        }
        return added;
    }

    public bool RemoveShapeFromBoard(GameShape s)
    {
        bool removed = false;
        if (ShapeIsOnBoard(s))
        {
            // Lifting first empties the slots and takes back the column counts before the shape is
            // told it was removed.
            LiftShape(s);
            ShapeList.Remove(s);
            s.NotifyRemovedFromBoard();
            removed = true;
        }
        return removed;
    }

    // broken by a combo, a program or a grab move: it leaves the board as a removed shape does
    public bool RemoveShapeFromBoardByShapeBreaker(GameShape s)
    {
        return RemoveShapeFromBoard(s);
    }

    public bool ShapeIsOnBoard(GameShape s)
    {
        return ShapeList.Contains(s);
    }

    public bool CanFitShapeLayoutNoEncroachment(EShapeLayoutType l, BoardPosition p)
    {
        ShapeLayoutBase layout = ShapeFactory.GetStaticLayoutContainer(l);
        return layout != null && CanFitLayout(layout, p, null, new List<BoardSlot>(), null);
    }

    public bool CanMoveShapeOnBoardWithPlayerGrabByOffsetFourWayCheck(GameShape s, out bool xDown, out bool xUp, out bool yDown, out bool yUp)
    {
        // Each check gets a throwaway list, so Breakable shapes in the way don't block and nothing
        // breaks here. The result only says whether the shape is on the board; the four outs carry
        // the answers.
        xDown = CanMoveShapeByPlayerGrab(s, new BoardPosition(-1, 0, 0), new List<GameShape>());
        xUp = CanMoveShapeByPlayerGrab(s, new BoardPosition(1, 0, 0), new List<GameShape>());
        yDown = CanMoveShapeByPlayerGrab(s, new BoardPosition(0, -1, 0), new List<GameShape>());
        yUp = CanMoveShapeByPlayerGrab(s, new BoardPosition(0, 1, 0), new List<GameShape>());
        return ShapeIsOnBoard(s);
    }

    // a grab move in its layer: Breakable shapes in the way break (ScoreEvent_PlayerMoveBreak), any other shape blocks it
    public bool MoveShapeOnBoardWithPlayerGrabByOffset(GameShape s, BoardPosition offset, bool applyGravity)
    {
        bool moved = false;
        List<GameShape> encroached = new List<GameShape>();
        if (CanMoveShapeByPlayerGrab(s, offset, encroached))
        {
            List<BoardSlot> changedSlots = new List<BoardSlot>();
            // The old slots are copied before the move, since lifting clears OccupiedSlots.
            // Together with the broken shapes' slots and the new ones, they give gravity every
            // column the move touched.
            s.GetOccupiedSlotsCopy(changedSlots);
            int breakPoints = 0;
            foreach (GameShape breakable in encroached)
            {
                breakPoints += breakable.GetBasePointValue();
                breakable.GetOccupiedSlotsCopy(changedSlots);
                // Breakables leave before MoveShape. Lifting them after the mover was placed would
                // empty slots the mover had just filled.
                RemoveShapeFromBoardByShapeBreaker(breakable);
            }
            MoveShape(s, s.GetAnchorBoardPosition() + offset);
            s.GetOccupiedSlotsCopy(changedSlots);
            if (encroached.Count > 0)
            {
                Engine_NotificationManager.SharedInstance.SendNotification(ScoreEvents.ScoreEvent_PlayerMoveBreak, null, new ScoreEventPlayerMoveBreakPoints(breakPoints));
            }
            if (applyGravity)
            {
                PostShatterGravityDrop(changedSlots);
            }
            moved = true;
        }
        return moved;
    }

    private bool CanMoveShapeByPlayerGrab(GameShape s, BoardPosition offset, List<GameShape> encroached)
    {
        return ShapeIsOnBoard(s) && s.CanMoveByPlayerGrab()
            && CanFitLayout(s.Layout, s.GetAnchorBoardPosition() + offset, s, new List<BoardSlot>(), encroached);
    }

    private void MoveShape(GameShape s, BoardPosition anchor)
    {
        // Lift comes before place, so slots shared by the old and new spots end up filled by the
        // shape, and each column count drops and rises once.
        LiftShape(s);
        PlaceShape(s, anchor);
    }

    private void PlaceShape(GameShape s, BoardPosition anchor)
    {
        NormalizeBoardPosition(anchor, out s.AnchorPosition);
        // Callers check the fit first, since the result here is not looked at. Slots come from the
        // unwrapped anchor, which GetSlot wraps.
        GetSlotsForLayout(s.Layout, anchor, s.OccupiedSlots);
        foreach (BoardSlot slot in s.OccupiedSlots)
        {
            slot.FilledShape = s;
            VerticalColumnShapeTracker[slot.BoardPos.X, slot.BoardPos.Y]++;
        }
        s.OnBoard = this;
        if (s.HasRenderProxy())
        {
            s.GetRenderProxy().ShapeMovedToNewAnchorPosition(s.AnchorPosition);
        }
    }

    private void LiftShape(GameShape s)
    {
        foreach (BoardSlot slot in s.OccupiedSlots)
        {
            slot.FilledShape = null;
            VerticalColumnShapeTracker[slot.BoardPos.X, slot.BoardPos.Y]--;
        }
        s.OccupiedSlots.Clear();
    }

    // the slots the layout fills at the anchor; false where one is off the board
    private bool GetSlotsForLayout(ShapeLayoutBase layout, BoardPosition anchor, List<BoardSlot> slots)
    {
        // On false, the list holds only the slots found before the first offset that falls off the
        // board.
        slots.Clear();
        foreach (BoardPosition offset in layout.GetSlotOffsets())
        {
            BoardSlot slot = GetSlot(anchor + offset);
            if (slot == null)
            {
                return false;
            }
            slots.Add(slot);
        }
        return true;
    }

    // whether the layout fits at the anchor: each slot empty or filled by ignoreShape, or, where breakables
    // is given, by a Breakable shape (gathered there)
    private bool CanFitLayout(ShapeLayoutBase layout, BoardPosition anchor, GameShape ignoreShape, List<BoardSlot> slots, List<GameShape> breakables)
    {
        if (!GetSlotsForLayout(layout, anchor, slots))
        {
            return false;
        }
        foreach (BoardSlot slot in slots)
        {
            GameShape filler = slot.FilledShape;
            // Slots of ignoreShape count as empty, so a shape never blocks its own move.
            if (filler != null && filler != ignoreShape)
            {
                if (breakables == null || filler.ShapeClassType != EShapeClassType.Breakable)
                {
                    return false;
                }
                // A Breakable shape over several slots is listed once, so its points count once.
                if (!breakables.Contains(filler))
                {
                    breakables.Add(filler);
                }
            }
        }
        return true;
    }

    #endregion

    #region Positions and layers

    /// <summary>
    /// Counts add onto what d already holds, and shapeCount is not reset. A missing layout starts
    /// from 0 through TryGetValue.
    /// </summary>
    public bool CopyLayoutTypesOnBoardDictionary(Dictionary<EShapeLayoutType, int> d, ref int shapeCount)
    {
        if (!IsBoardInitialized())
        {
            return false;
        }
        foreach (GameShape shape in ShapeList)
        {
            int layoutCount;
            d.TryGetValue(shape.ShapeLayoutType, out layoutCount);
            d[shape.ShapeLayoutType] = layoutCount + 1;
            shapeCount++;
        }
        return true;
    }

    // wraps the position on the wrapping axes and clamps it onto the board on the others
    public void CreateSafeBoardPosition(ref BoardPosition p)
    {
        NormalizeBoardPosition(p, out p);
        // Clamping follows wrapping, so it only changes axes that don't wrap. With BoardXSize 4, X
        // 6 becomes 3 without wrapping and 2 with it.
        p.X = Mathf.Clamp(p.X, 0, BoardXSize - 1);
        p.Y = Mathf.Clamp(p.Y, 0, BoardYSize - 1);
        p.Z = Mathf.Clamp(p.Z, 0, BoardZSize - 1);
    }

    // where a shape dropped at p comes to rest; a rest on the reserved layer only where allowed
    public bool DetermineNewShapePositionForPreviewShape(GameShape s, BoardPosition p, ref BoardPosition r, bool allowReservedLayer)
    {
        // r keeps its old value when no rest spot is found.
        BoardPosition restPos = new BoardPosition();
        bool found = GetLowestUniformEmptyBoardSlotsForLayout(p, s, ref restPos, new List<BoardSlot>())
            && (allowReservedLayer || !IsReservedLayerZ(restPos.Z));
        if (found)
        {
            r = restPos;
        }
        return found;
    }

    public bool IsReservedLayerZ(int z)
    {
        return z == ReservedLayerZ;
    }

    public bool IsSafeBoardPositionZ(int z)
    {
        return z >= 0 && z < BoardZSize;
    }

    // wraps X and Y onto the board where the axis wraps
    public void NormalizeBoardPosition(BoardPosition p, out BoardPosition r)
    {
        r = p;
        if (WrapXAxis)
        {
            // C# % keeps the sign of the left side, so -5 % 4 is -1. Adding the size and taking %
            // again gives 3.
            r.X = ((p.X % BoardXSize) + BoardXSize) % BoardXSize;
        }
        if (WrapYAxis)
        {
            r.Y = ((p.Y % BoardYSize) + BoardYSize) % BoardYSize;
        }
    }

    // the slot at the position after wrapping, null off the board
    private BoardSlot GetSlot(BoardPosition p)
    {
        NormalizeBoardPosition(p, out p);
        if (p.X < 0 || p.X >= BoardXSize || p.Y < 0 || p.Y >= BoardYSize || !IsSafeBoardPositionZ(p.Z))
        {
            return null;
        }
        return TheGameBoard[p.X, p.Y, p.Z];
    }

    #endregion

    #region Queries

    public void GetAllShapesForXY(BoardPosition p, List<GameShape> outList, bool skipShapesInList)
    {
        for (int z = 0; z < BoardZSize; z++)
        {
            BoardSlot slot = GetSlot(new BoardPosition(p.X, p.Y, z));
            if (slot != null && slot.HasFilledShape() && !(skipShapesInList && outList.Contains(slot.FilledShape)))
            {
                outList.Add(slot.FilledShape);
            }
        }
    }

    // the top shape of the column
    public GameShape GetFirstShapeForXY(BoardPosition p)
    {
        return FindShapeInColumn(p, EShapeLayoutType.None);
    }

    // the first shape from the top of the column that is anchored there and has the layout
    public GameShape GetFirstShapeForXYAnchorAndLayout(BoardPosition p, EShapeLayoutType l)
    {
        return FindShapeInColumn(p, l);
    }

    // the first shape from the top of the column; with a layout, the first anchored in the column with that layout
    private GameShape FindShapeInColumn(BoardPosition p, EShapeLayoutType l)
    {
        // Z 0 is the top, so counting up walks the column from the top down.
        for (int z = 0; z < BoardZSize; z++)
        {
            BoardSlot slot = GetSlot(new BoardPosition(p.X, p.Y, z));
            GameShape shape = (slot != null) ? slot.FilledShape : null;
            // Only X and Y of the anchor are compared, so a shape anchored in this column at
            // another Z still matches.
            if (shape != null && (l == EShapeLayoutType.None
                || (shape.ShapeLayoutType == l && BoardPosition.EqualsXY(shape.AnchorPosition, slot.BoardPos))))
            {
                return shape;
            }
        }
        return null;
    }

    // the slots where each block of the shape, dropped in at the top over p, would come to rest on its own
    public void GetLowestNonUniformEmptyBoardSlotsForLayout(BoardPosition p, GameShape s, ref List<BoardSlot> slots)
    {
        // Each block starts at Z 0, and only its offset's X and Y are used. Blocks whose top slot
        // is filled or off the board are left out, so the list can be shorter than the layout.
        // Blocks don't stop each other's fall.
        slots.Clear();
        ShapeLayoutBase block = ShapeFactory.GetStaticLayoutContainer(EShapeLayoutType.ShapeSingleBlock);
        foreach (BoardPosition offset in s.Layout.GetSlotOffsets())
        {
            BoardPosition blockPos = new BoardPosition(p.X + offset.X, p.Y + offset.Y, 0);
            BoardSlot topSlot = GetSlot(blockPos);
            if (topSlot != null && !topSlot.HasFilledShape())
            {
                FallToRest(block, null, ref blockPos);
                slots.Add(GetSlot(blockPos));
            }
        }
    }

    // where the shape, dropped in at the top over p, comes to rest in one piece, and the slots it fills there
    public bool GetLowestUniformEmptyBoardSlotsForLayout(BoardPosition p, GameShape s, ref BoardPosition r, List<BoardSlot> slots)
    {
        BoardPosition anchor = new BoardPosition(p.X, p.Y, 0);
        // The shape must fit at the top layer before it falls; otherwise the result is false and r
        // is unchanged.
        if (!CanFitLayout(s.Layout, anchor, s, slots, null))
        {
            return false;
        }
        FallToRest(s.Layout, s, ref anchor);
        NormalizeBoardPosition(anchor, out r);
        // Checking again refills slots with the slots at the rest spot.
        return CanFitLayout(s.Layout, anchor, s, slots, null);
    }

    public bool GetNumberFilledBoardSlotsForXY(BoardPosition p, out byte n)
    {
        BoardSlot slot = GetSlot(new BoardPosition(p.X, p.Y, 0));
        // Off the board (after wrapping), this gives 0 and false.
        n = (slot != null) ? VerticalColumnShapeTracker[slot.BoardPos.X, slot.BoardPos.Y] : (byte)0;
        return slot != null;
    }

    public int GetShapesOnBoardCount()
    {
        return ShapeList.Count;
    }

    // adds the shapes other than ignoreShape next to the slots in the directions, each with the number of slot faces it touches
    public void GetTouchingShapesForSlots(List<BoardSlot> slots, GameShape ignoreShape, BoardPosition[] directions, Dictionary<GameShape, int> touchers)
    {
        // A shape counts once per touching face, so one touching two of the slots gets 2. Faces
        // also meet across a wrapping edge.
        foreach (BoardSlot slot in slots)
        {
            foreach (BoardPosition direction in directions)
            {
                BoardSlot neighbour = GetSlot(slot.BoardPos + direction);
                if (neighbour != null && neighbour.HasFilledShape() && neighbour.FilledShape != ignoreShape)
                {
                    int faces;
                    touchers.TryGetValue(neighbour.FilledShape, out faces);
                    touchers[neighbour.FilledShape] = faces + 1;
                }
            }
        }
    }

    #endregion

    #region Gravity

    // lets the shapes over the changed slots fall; those nearest the floor settle first, so each falls onto shapes at rest
    public void PostShatterGravityDrop(List<BoardSlot> slots)
    {
        // The caller's list is copied. It grows with each fallen shape's old slots, so shapes
        // stacked above them also fall in this pass.
        List<BoardSlot> openedSlots = new List<BoardSlot>(slots);
        List<GameShape> settleOrder = new List<GameShape>(ShapeList);
        // With GravityDirection.Z at 1, anchors at Z 5 and Z 3 give (3 - 5) * 1 = -2, so Z 5 comes
        // first. A zero Z makes every pair equal. Sorting goes by anchor Z, not by the lowest
        // slot.
        settleOrder.Sort((a, b) => (b.AnchorPosition.Z - a.AnchorPosition.Z) * GravityDirection.Z);
        foreach (GameShape shape in settleOrder)
        {
            BoardPosition anchor = shape.AnchorPosition;
            if (SharesColumnWithSlots(shape, openedSlots) && FallToRest(shape.Layout, shape, ref anchor))
            {
                shape.GetOccupiedSlotsCopy(openedSlots);
                MoveShape(shape, anchor);
            }
        }
    }

    public void SetupGravity(BoardPosition p, bool enabled)
    {
        GravityDirection = p;
        GravityEnabled = enabled;
    }

    // moves the anchor along gravity while the layout fits there; true where it moved
    private bool FallToRest(ShapeLayoutBase layout, GameShape ignoreShape, ref BoardPosition anchor)
    {
        bool fell = false;
        List<BoardSlot> slots = new List<BoardSlot>();
        // The fall stops at the first step that doesn't fit, including a step off the board.
        while (GravityEnabled && !GravityDirection.IsZero() && CanFitLayout(layout, anchor + GravityDirection, ignoreShape, slots, null))
        {
            anchor = anchor + GravityDirection;
            fell = true;
        }
        return fell;
    }

    /// <summary>
    /// Slots match on X and Y only, at any Z.
    /// </summary>
    private static bool SharesColumnWithSlots(GameShape s, List<BoardSlot> slots)
    {
        foreach (BoardSlot ownSlot in s.OccupiedSlots)
        {
            foreach (BoardSlot slot in slots)
            {
                if (BoardPosition.EqualsXY(ownSlot.BoardPos, slot.BoardPos))
                {
                    return true;
                }
            }
        }
        return false;
    }

    #endregion
}
