/*
 * Builds small GameBoards through the game's own factories and checks placement, grab moves,
 * wrapping, gravity drops, shatter combos, the exposed-area win check, asset loading and random
 * filling. xUnit makes a new instance for each test. The constructor subscribes OnNotification to
 * the five categories on the shared notification manager and Dispose removes it again, so Heard
 * holds only what the current test raised. NewBoard and Add assert their own success, so a refused
 * board or shape fails the test at setup rather than at some later assertion. Gravity is set along
 * +Z, so z 0 is the top layer and falling shapes move toward larger z.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The board model's rules, through the game's own classes.
public class BoardTests : IDisposable
{
    /// <summary>
    /// Every heard notification in arrival order, as (category, args). Tests read the keys to check
    /// order and cast the values to the args type of the event they expect.
    /// </summary>
    private readonly List<KeyValuePair<string, NMEventArgs>> Heard = new List<KeyValuePair<string, NMEventArgs>>();
    /// <summary>
    /// Only these categories are heard, so a check such as Heard.Single() counts notifications of
    /// these five kinds and ignores all others.
    /// </summary>
    private readonly string[] Categories = { GeneralEvents.Notification_PlayerShapeDropComboTrigger, GeneralEvents.Notification_PlayerShapeDropNoCombo,
        GeneralEvents.Notification_ShapeBreakComboDirect, GeneralEvents.Notification_ShatterComboComplete, ScoreEvents.ScoreEvent_PlayerMoveBreak };

    public BoardTests()
    {
        // SharedInstance outlasts each test object. Without the matching removal in Dispose, the
        // manager would go on calling this instance's handler while later tests run.
        foreach (string category in Categories)
        {
            Engine_NotificationManager.SharedInstance.AddListener(category, OnNotification);
        }
    }

    public void Dispose()
    {
        foreach (string category in Categories)
        {
            Engine_NotificationManager.SharedInstance.RemoveListener(category, OnNotification);
        }
    }

    /// <summary>
    /// Has the listener signature the manager calls; the sender is not kept.
    /// </summary>
    private void OnNotification(string category, Component sender, NMEventArgs e)
    {
        Heard.Add(new KeyValuePair<string, NMEventArgs>(category, e));
    }

    /// <summary>
    /// Makes an x by y by z board that wraps in both X and Y when wrap is set, and points gravity
    /// along +Z so drops move toward the highest z.
    /// </summary>
    private static GameBoard NewBoard(int x, int y, int z, bool wrap)
    {
        GameBoard board;
        Assert.True(GameBoardHelpers.CreateGameBoard(out board, x, y, z, wrap, wrap, false));
        board.SetupGravity(new BoardPosition(0, 0, 1), true);
        return board;
    }

    /// <summary>
    /// Places the new shape with its anchor at (x, y, z) and fails the test at once if the board
    /// refuses, so later asserts can take the shape as placed.
    /// </summary>
    private static GameShape Add(GameBoard board, EShapeLayoutType layout, EShapeClassType shapeClass, int x, int y, int z)
    {
        GameShape shape = ShapeFactory.CreateShape(layout, shapeClass);
        Assert.True(board.AddShapeToBoard(shape, new BoardPosition(x, y, z)));
        return shape;
    }

    [Fact]
    public void Placing_RefusesEncroachment_AndAGrabMoveBreaksOnlyBreakablesInItsWay()
    {
        GameBoard board = NewBoard(4, 4, 2, false);
        GameShape square = Add(board, EShapeLayoutType.ShapeSquare, EShapeClassType.Normal, 0, 0, 1);
        // A second square anchored at (1,1,1) would overlap the first one's slots and is refused.
        // At (3,3,1) a square would run past the edge of a board that does not wrap.
        Assert.False(board.AddShapeToBoard(ShapeFactory.CreateShape(EShapeLayoutType.ShapeSquare, EShapeClassType.Normal), new BoardPosition(1, 1, 1)));
        Assert.False(board.CanFitShapeLayoutNoEncroachment(EShapeLayoutType.ShapeSquare, new BoardPosition(3, 3, 1)));
        // The Breakable block lies one step along +X in the square's path. The Normal column at x
        // 3 is the obstacle for the step after that.
        GameShape breakable = Add(board, EShapeLayoutType.ShapeSingleBlock, EShapeClassType.Breakable, 2, 0, 1);
        Add(board, EShapeLayoutType.ShapeVerticalColumn, EShapeClassType.Normal, 3, 1, 1);

        // The grab move through the Breakable block succeeds by breaking it. The only notification
        // raised is the move-break score event, worth 1 point.
        Assert.True(board.MoveShapeOnBoardWithPlayerGrabByOffset(square, new BoardPosition(1, 0, 0), true));
        Assert.False(breakable.IsOnGameBoard());
        Assert.Equal(1, ((ScoreEventPlayerMoveBreakPoints)Heard.Single().Value).PointValue);
        bool xDown, xUp, yDown, yUp;
        // After the move the square can go back along -X and can go along +Y. It cannot go +X,
        // where the Normal column stands, or -Y, because the board does not wrap past y 0.
        Assert.True(board.CanMoveShapeOnBoardWithPlayerGrabByOffsetFourWayCheck(square, out xDown, out xUp, out yDown, out yUp));
        Assert.Equal(new[] { true, false, false, true }, new[] { xDown, xUp, yDown, yUp });
        // A Normal shape is not broken by a grab move, so the second step is refused and the
        // anchor stays where the first move left it.
        Assert.False(board.MoveShapeOnBoardWithPlayerGrabByOffset(square, new BoardPosition(1, 0, 0), true));
        Assert.Equal(new BoardPosition(1, 0, 1), square.GetAnchorBoardPosition());
    }

    [Fact]
    public void AGrabMoveThatBreaksAShapeDropsWhatLayOnItsSlotsOutsideTheMovedShape()
    {
        // The move breaks the Breakable column. The single block at z 0 rests on one of the
        // column's slots that the square does not take over, so it loses its support and falls one
        // layer, to z 1.
        GameBoard board = NewBoard(5, 4, 2, false);
        GameShape square = Add(board, EShapeLayoutType.ShapeSquare, EShapeClassType.Normal, 0, 0, 1);
        Add(board, EShapeLayoutType.ShapeHorizontalColumn, EShapeClassType.Breakable, 3, 0, 1);
        GameShape above = Add(board, EShapeLayoutType.ShapeSingleBlock, EShapeClassType.Normal, 4, 0, 0);

        Assert.True(board.MoveShapeOnBoardWithPlayerGrabByOffset(square, new BoardPosition(1, 0, 0), true));
        Assert.Equal(new BoardPosition(4, 0, 1), above.GetAnchorBoardPosition());
    }

    /// <summary>
    /// A column anchored at the origin fits only when the board wraps, so it reaches past the
    /// board's edge. A single block at z 2 or z -1 lies outside the two layers and is refused even
    /// with wrap on, because Z never wraps.
    /// </summary>
    [Theory]
    [InlineData(EShapeLayoutType.ShapeHorizontalColumn, 0, true, true)]
    [InlineData(EShapeLayoutType.ShapeHorizontalColumn, 0, false, false)]
    [InlineData(EShapeLayoutType.ShapeVerticalColumn, 0, true, true)]
    [InlineData(EShapeLayoutType.ShapeVerticalColumn, 0, false, false)]
    [InlineData(EShapeLayoutType.ShapeSingleBlock, 2, true, false)]
    [InlineData(EShapeLayoutType.ShapeSingleBlock, -1, true, false)]
    public void XAndYWrapWhereSet_ZNever(EShapeLayoutType layout, int z, bool wrap, bool fits)
    {
        GameBoard board = NewBoard(4, 4, 2, wrap);
        Assert.Equal(fits, board.AddShapeToBoard(ShapeFactory.CreateShape(layout, EShapeClassType.Normal), new BoardPosition(0, 0, z)));
        byte filled;
        // The XY query at (-1,-1) succeeds exactly when the board wraps, whether or not the shape
        // was placed.
        Assert.Equal(wrap, board.GetNumberFilledBoardSlotsForXY(new BoardPosition(-1, -1, 0), out filled));
        // A refused placement leaves no shape behind.
        Assert.Equal(fits ? 1 : 0, board.GetShapesOnBoardCount());
    }

    [Theory]
    [InlineData(EShapeLayoutType.ShapeVerticalColumn, 3, 1, 3)]
    [InlineData(EShapeLayoutType.ShapeSquare, 2, 2, 2)]
    public void ADropComesToRestOnTheFirstShapeUnderAnyOfItsBlocks(EShapeLayoutType layout, int x, int y, int restZ)
    {
        // The bottom layer z 3 holds a Normal square over (0,0) and a Breakable block at (3,3).
        // The column dropped from (3,1) meets neither and reaches z 3. The square dropped from
        // (2,2) covers (3,3) and stops on the Breakable block at z 2, so Breakable blocks stop
        // drops even though grab moves break them.
        GameBoard board = NewBoard(4, 4, 4, true);
        Add(board, EShapeLayoutType.ShapeSquare, EShapeClassType.Normal, 0, 0, 3);
        Add(board, EShapeLayoutType.ShapeSingleBlock, EShapeClassType.Breakable, 3, 3, 3);
        BoardPosition drop = new BoardPosition();
        // The drop start goes in by value and the resting position comes back through the ref. The
        // final false is used for every drop except one case in the asset test, where true lets
        // the top layer take the shape.
        Assert.True(board.DetermineNewShapePositionForPreviewShape(ShapeFactory.CreateShape(layout, EShapeClassType.Normal), new BoardPosition(x, y, 0), ref drop, false));
        Assert.Equal(new BoardPosition(x, y, restZ), drop);
    }

    [Fact]
    public void ACombo_BreaksTouchingSameLayoutShapesInTurn_WithTheirBreakableNeighbours_ThenGravityDrops()
    {
        // Host.Reset is called before the ShatterManager's GameObject is made. The manager is
        // given the board through NotifyBoardCreated before any shape is added or any combo
        // starts.
        Host.Reset();
        ShatterManager shatter = new GameObject("Board").AddComponent<ShatterManager>();
        GameBoard board = NewBoard(4, 4, 4, false);
        shatter.NotifyBoardCreated(board);
        Add(board, EShapeLayoutType.ShapeSquare, EShapeClassType.Normal, 0, 0, 3);
        Add(board, EShapeLayoutType.ShapeSingleBlock, EShapeClassType.Breakable, 0, 2, 3);
        // The L shape sits on the square one layer up, at z 2. The check at the end shows it fell
        // to z 3 once the squares under it broke.
        GameShape elbow = Add(board, EShapeLayoutType.ShapeL, EShapeClassType.Normal, 0, 0, 2);
        // A horizontal column with no touching shape of its layout starts no combo. It still
        // raises PlayerShapeDropNoCombo, which is why that notification comes first in Heard.
        Assert.False(shatter.StartShatterComboFromShape(Add(board, EShapeLayoutType.ShapeHorizontalColumn, EShapeClassType.Normal, 2, 3, 3)));

        // The cursor serves as both start and result: the drop reads it and writes the resting
        // position back into it, and AddShapeToBoard then places the square there.
        BoardPosition cursor = new BoardPosition(2, 0, 0);
        Assert.True(shatter.CanShatterComboFromCursorPositionWithLayoutType(cursor, EShapeLayoutType.ShapeSquare, board));
        GameShape dropped = ShapeFactory.CreateShape(EShapeLayoutType.ShapeSquare, EShapeClassType.Normal);
        Assert.True(board.DetermineNewShapePositionForPreviewShape(dropped, cursor, ref cursor, false));
        Assert.True(board.AddShapeToBoard(dropped, cursor));
        Assert.True(shatter.StartShatterComboFromShape(dropped));
        // The combo plays out over frames. The 30-frame cap stops a combo that never ends from
        // hanging the test.
        for (int frame = 0; frame < 30 && shatter.IsShatterComboActive(); frame++)
        {
            Host.RunFrame();
        }

        // One direct-break notification comes for each square in the chain, then a single
        // completion notification.
        Assert.Equal(new[] { GeneralEvents.Notification_PlayerShapeDropNoCombo, GeneralEvents.Notification_PlayerShapeDropComboTrigger,
            GeneralEvents.Notification_ShapeBreakComboDirect, GeneralEvents.Notification_ShapeBreakComboDirect, GeneralEvents.Notification_ShatterComboComplete },
            Heard.Select(h => h.Key));
        NotificationShatterComboCompleteArgs done = (NotificationShatterComboCompleteArgs)Heard.Last().Value;
        // The completion args report 2 direct shapes (both squares), 1 proximity shape (the
        // Breakable block at (0,2,3)), point values of 8 and 1 for those groups, and 1 break
        // chain.
        Assert.Equal(new[] { 2, 1, 8, 1, 1 }, new[] { done.DirectShapesBroken, done.ProximityShapesBroken, done.DirectShapesPointValue, done.ProximityShapesPointValue, done.BreakChainsInCombo });
        Assert.Equal(new BoardPosition(0, 0, 3), elbow.GetAnchorBoardPosition());
        // Two shapes remain: the fallen L and the horizontal column.
        Assert.Equal(2, board.GetShapesOnBoardCount());
    }

    [Theory]
    [InlineData(2, 2, true)]
    [InlineData(2, 3, false)]
    public void TheCoreIsExposedWhereAnAreaOfColumnsIsEmpty_AcrossTheWrap(int areaX, int areaY, bool exposed)
    {
        // Fills every column except the four whose x and y are each 0 or 3. The parity of x + y
        // alternates the block between z 1 and z 2; for example (1,0) gets z 2 and (1,1) gets z 1.
        GameBoard board = NewBoard(4, 4, 3, true);
        for (int x = 0; x < 4; x++)
        {
            for (int y = 0; y < 4; y++)
            {
                if (x % 3 != 0 || y % 3 != 0)
                {
                    Add(board, EShapeLayoutType.ShapeSingleBlock, EShapeClassType.Breakable, x, y, 1 + (x + y) % 2);
                }
            }
        }
        // The extra block at (0,0,2) is removed again through XY (4,4), which reaches column (0,0)
        // only by wrapping. After that the corner columns (0,0), (0,3), (3,0) and (3,3) are the
        // only empty ones.
        Add(board, EShapeLayoutType.ShapeSingleBlock, EShapeClassType.Breakable, 0, 0, 2);
        Assert.True(board.RemoveShapeFromBoard(board.GetFirstShapeForXY(new BoardPosition(4, 4, 0))));
        int goodX = -1, goodY = -1;
        // Across the wrap the four empty corners form one 2 by 2 area, reported at (0,0). No 2 by
        // 3 area is empty, and in that case goodX and goodY keep their starting -1.
        Assert.Equal(exposed, WinTracker.CheckForWinCondition_ContinuousArea_FixedSize(board, areaX, areaY, ref goodX, ref goodY));
        Assert.Equal(exposed ? new[] { 0, 0 } : new[] { -1, -1 }, new[] { goodX, goodY });
    }

    [Fact]
    public void ABoardAssetLoads_WithTheReservedAndPreviewLayersOverItsShapes()
    {
        Host.Reset();
        BoardSavedData data = Resources.Load("Boards/Test/StackedSquares", typeof(BoardSavedData)) as BoardSavedData;
        GameBoard board;
        // Loaded for play, the board is four layers deep with its shapes at z 2 and 3, leaving z 0
        // and 1 empty above them. The editor load further down keeps a depth of 2.
        Assert.True(BoardLoader.LoadGameBoardFromDataStorage(data, out board, true));
        Assert.Equal(new[] { 4, 4, 4 }, new[] { board.BoardXSize, board.BoardYSize, board.BoardZSize });
        Assert.Equal(new[] { 2, 3, 3 }, board.ShapeList.Select(s => s.GetAnchorBoardPosition().Z));
        // The first listed shape is in a combo of 2 touching shapes.
        Assert.Equal(2, ShatterComboUtilities.DetermineShatterCombo(board.ShapeList[0]).Count);

        board.SetupGravity(new BoardPosition(0, 0, 1), true);
        GameShape dropped = ShapeFactory.CreateShape(EShapeLayoutType.ShapeSquare, EShapeClassType.Normal);
        BoardPosition rest = new BoardPosition();
        // A square dropped at (0,0) comes to rest at z 1. With z 1 taken, the next square fits
        // only when the last argument is true, which lets it use z 0.
        Assert.True(board.DetermineNewShapePositionForPreviewShape(dropped, new BoardPosition(0, 0, 0), ref rest, false));
        Assert.True(board.AddShapeToBoard(dropped, rest));
        GameShape next = ShapeFactory.CreateShape(EShapeLayoutType.ShapeSquare, EShapeClassType.Normal);
        Assert.False(board.DetermineNewShapePositionForPreviewShape(next, new BoardPosition(0, 0, 0), ref rest, false));
        Assert.True(board.DetermineNewShapePositionForPreviewShape(next, new BoardPosition(0, 0, 0), ref rest, true));
        Assert.Equal(new[] { 1, 0 }, new[] { dropped.GetAnchorBoardPosition().Z, rest.Z });

        GameBoard editorBoard;
        BoardAnalyzerAgent analyzer = new BoardAnalyzerAgent();
        // BoardAnalyzerAgent loads the same asset on its own path and gets a board only 2 layers
        // deep. Its summary counts 2 Normal squares.
        Assert.True(analyzer.MainThread_LoadGameBoard(data, out editorBoard));
        BoardDetailedInformation info = analyzer.RunBoardAnalysis(editorBoard);
        Assert.Equal(2, editorBoard.BoardZSize);
        Assert.Equal(2, info.ShapesOnBoardSummary.ShapeLayoutClassSummary[new ShapeClassAndLayoutTypeHolder(EShapeLayoutType.ShapeSquare, EShapeClassType.Normal)].NumberOfThisType);
    }

    [Fact]
    public void TheRandomBoardFillsOnlyTheLayersAsked_WithTheLayoutsAsked_AndNoComboOverTheLimit()
    {
        Host.Reset();
        // An 8 by 8 by 8 board with no wrap. Layers 2 to 7 are asked for and layers 0 and 1 are
        // not.
        GameBoard board = NewBoard(8, 8, 8, false);
        RandomBoardBuilderParams builderParams = new RandomBoardBuilderParams();
        builderParams.IncludeSingleBlocksAsFiller = true;
        builderParams.MaxAllowedComboSize = 3;
        builderParams.LayersZToPopulate = new List<bool> { false, false, true, true, true, true, true, true };
        builderParams.ShapeLayoutTypesToUse = new List<EShapeLayoutType> { EShapeLayoutType.ShapeHorizontalColumn, EShapeLayoutType.ShapeSquare, EShapeLayoutType.ShapeZ };
        new RandomBoardBuilder(builderParams, board).StartBuilding();

        // Each layer left out keeps all 64 (8 by 8) slots empty. Each layer asked for ends with no
        // empty slot, with single blocks allowed as filler.
        Assert.Equal(new[] { 64, 64, 0, 0, 0, 0, 0, 0 }, Enumerable.Range(0, 8).Select(z => GameBoardHelpers.GetNumEmptyBoardSlotsForXYPlane(board, z)));
        // Exactly the three layouts asked for appear, plus the single-block filler.
        Assert.Equal(new[] { EShapeLayoutType.ShapeHorizontalColumn, EShapeLayoutType.ShapeSquare, EShapeLayoutType.ShapeZ, EShapeLayoutType.ShapeSingleBlock },
            board.ShapeList.Select(s => s.ShapeLayoutType).Distinct().OrderBy(l => l));
        // No combo exceeds MaxAllowedComboSize of 3, and a shape that can start a combo as a
        // direct shape counts at least itself. The next check shows the limit is actually reached
        // somewhere on the board.
        Assert.All(board.ShapeList, s => Assert.InRange(ShatterComboUtilities.DetermineShatterCombo(s).Count, s.CanShatterComboAsDirectShape() ? 1 : 0, 3));
        Assert.Contains(board.ShapeList, s => ShatterComboUtilities.DetermineShatterCombo(s).Count == 3);
    }
}
