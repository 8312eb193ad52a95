/*
 * Plays games in the AccessNodeLevel scene through PlayerRun scripts of keys, touches, drags and
 * clicks, then checks the board controller, the game manager, HUD labels and notifications. The
 * constructor subscribes OnNotification to six categories on the shared notification manager,
 * recording each one with the game's in-control time, and Dispose removes those listeners.
 * HeardArgs and HeardAt read that record. MoveCursorUntil walks the cursor to a square meeting a
 * condition, and GrabAndMove builds on it for the three ways of grabbing. SignedInScene wraps the
 * AccessNodeLevel setup with a sign-in and an optional node attempt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 11-15, 17 and 21: a game in AccessNodeLevel (without a node attempt the code's random 8x8x8 board, seed 7), played
// with keys and clicks; and the rules they rest on: the score formula, the drop queue's choice, the drop timer's maximum,
// the alert timing.
public class PlayTests : IDisposable
{
    private const string Hud = "UI Root/GameHUD(Clone)/";
    private readonly PlayerRun Run = new PlayerRun();
    /// <summary>
    /// Heard and HeardAtPlayTime are filled together, so index i of one matches index i of the
    /// other.
    /// </summary>
    private readonly List<KeyValuePair<string, NMEventArgs>> Heard = new List<KeyValuePair<string, NMEventArgs>>();
    private readonly List<float> HeardAtPlayTime = new List<float>();
    private readonly string[] Categories = { GeneralEvents.Notification_ShatterComboComplete, GeneralEvents.Notification_ShapeDropTimerAddedTime,
        GeneralEvents.Notification_EnteredAlertLevelYellow, GeneralEvents.Notification_EnteredAlertLevelRed,
        GeneralEvents.Notification_StatusEffectStarted, GeneralEvents.Notification_StatusEffectEnded };

    public PlayTests()
    {
        // Listeners are added before any run, so notifications from the first frames are recorded.
        Array.ForEach(Categories, category => Engine_NotificationManager.SharedInstance.AddListener(category, OnNotification));
    }

    public void Dispose()
    {
        // The manager is shared, so without this the listeners of a finished test would keep
        // recording into its lists.
        Array.ForEach(Categories, category => Engine_NotificationManager.SharedInstance.RemoveListener(category, OnNotification));
        Run.Dispose();
    }

    private void OnNotification(string category, Component sender, NMEventArgs e)
    {
        Heard.Add(new KeyValuePair<string, NMEventArgs>(category, e));
        // The time recorded is the game's in-control time, the scale on which HeardAt's results
        // are compared with alert and effect durations.
        HeardAtPlayTime.Add(Manager.PlayerInControllerTime);
    }

    private List<T> HeardArgs<T>(string category) where T : NMEventArgs
    {
        // Each args object is cast to T, so T must match what the category sends.
        return Heard.Where(pair => pair.Key == category).Select(pair => (T)pair.Value).ToList();
    }

    private float HeardAt(string category)
    {
        // Only the first notification of the category counts. One never heard gives index -1, and
        // the indexer then throws.
        return HeardAtPlayTime[Heard.FindIndex(pair => pair.Key == category)];
    }

    private static BoardControllerPrototype Controller
    {
        get { return UnityEngine.Object.FindObjectOfType<BoardControllerPrototype>(); }
    }

    private static GameManagerStandard Manager
    {
        get { return UnityEngine.Object.FindObjectOfType<GameManagerStandard>(); }
    }

    // The game entered from the map: signed into profile slot 1, with the attempt of the node when one is given.
    private static string SignedInScene(int mainframe, int node)
    {
        // With mainframe 0 no attempt is set up, so the level builds the random board of the plain
        // scene. Otherwise the node's attempt is in place before the AccessNodeLevel setup runs.
        Scenes.Setups["SignedInNodeLevel"] = () =>
        {
            HACK_ProfileManagerSingleton.Instance.HACK_LoadSlot1();
            if (mainframe > 0)
            {
                Assert.True(MainframeNodeAttemptInfo.SetupForNodeAttempt(mainframe, node, null, 1, new PlayerSuitTypeSetupInfo()));
            }
            Scenes.Setups["AccessNodeLevel"]();
        };
        return "SignedInNodeLevel";
    }

    // Moves the cursor along the board's rows with the arrow keys until the condition holds.
    private void MoveCursorUntil(Func<bool> condition)
    {
        // Up to 64 steps cover an 8x8 layer: rights on steps 0-6, an up on step 7, rights on 8-14,
        // an up on 15, and so on. The final assertion fails the test if no square qualifies.
        for (int i = 0; i < 64 && !condition(); i++)
        {
            Run.Then(i % 8 == 7 ? "key UpArrow\nframes 3" : "key RightArrow\nframes 3");
        }
        Assert.True(condition());
    }

    // Opens the options from the pause menu, clicks these controls of theirs, closes them and resumes the game.
    private void SetOptions(params string[] controls)
    {
        string options = "click UI Root/PlayerOptionsAndSettings(Clone)/";
        // Join puts the click prefix before every control. Example: ("A", "B") clicks .../A then
        // .../B, then Close and Resume follow.
        Run.Then("click " + Hud + "PauseButton\nclick UI Root/StandardPause(Clone)/OptionsButton\n" + options + string.Join("\n" + options, controls)
            + "\n" + options + "CloseButton\nclick UI Root/StandardPause(Clone)/ResumeButton");
    }

    // The first finger, down at (500, 400), moved a step a frame.
    private static string Drags(int stepX, int stepY, int steps)
    {
        // Example: Drags(100, 0, 4) moves finger 0 to (600, 400), (700, 400), (800, 400), (900,
        // 400). The caller must touch it down at (500, 400) first.
        return string.Concat(Enumerable.Range(1, steps).Select(i => "drag 0 " + (500 + stepX * i) + " " + (400 + stepY * i) + "\n"));
    }

    // Grabs the shape under the cursor, moves it where it is blocked, then where it is free, and lets it go; move gives
    // the input that moves it left, right, down or up (0-3). Returns the shape.
    private GameShape GrabAndMove(string grab, Func<int, string> move, string release)
    {
        MoveCursorUntil(Controller.CanGrabShapeAtCursorPosition);
        Run.Then(grab);
        Assert.True(Controller.IsHoldingGrabbedShape());
        // The grabbed shape is the one whose render proxy is the controller's selected proxy.
        GameShape grabbed = Controller.board.ShapeList.Find(shape => shape.GetRenderProxy() == Controller.SelectedShapeProxy);
        BoardPosition anchor = grabbed.GetAnchorBoardPosition();
        bool left, right, down, up;
        Controller.GetGrabbedShapeMoveDirections(out left, out right, out down, out up);
        bool[] free = { left, right, down, up };
        BoardPosition[] offsets = { new BoardPosition(-1, 0, 0), new BoardPosition(1, 0, 0), new BoardPosition(0, -1, 0), new BoardPosition(0, 1, 0) };

        // The first blocked direction is tried first, and the anchor must not move. The shape
        // needs at least one blocked and one free direction, as IndexOf gives -1 otherwise.
        Run.Then(move(Array.IndexOf(free, false)));
        Assert.Equal(anchor, grabbed.GetAnchorBoardPosition());
        Run.Then(move(Array.IndexOf(free, true)));
        // The expected anchor is normalized by the board, so a step past an edge maps back inside
        // it, as the cursor wraps.
        BoardPosition moved = anchor + offsets[Array.IndexOf(free, true)];
        Controller.board.NormalizeBoardPosition(moved, out moved);
        Assert.Equal(moved, grabbed.GetAnchorBoardPosition());
        // The cursor follows the moved shape in X and Y.
        Assert.True(BoardPosition.EqualsXY(moved, Controller.BoardCursorPosition));
        Run.Then(release);
        Assert.False(Controller.IsHoldingGrabbedShape());
        return grabbed;
    }

    [Fact]
    public void TheGameStartsAfterTheCountdownWithTheDropQueueFilledFromTheBoardsLayouts()
    {
        // Z is pressed at 4 s, during the countdown; the HUD has no labels yet.
        string output = Run.Run("AccessNodeLevel", "seconds 4\nkey Z\nlabels");
        GameBoard board = Controller.board;
        int shapes = board.GetShapesOnBoardCount();
        Assert.DoesNotContain("label " + Hud, output);
        output = Run.Then("seconds 1.5\nlabels");
        // 1.5 s later the timer shows 29 and the score 0. The shape count is unchanged, so the
        // early Z dropped nothing.
        Assert.Contains("label " + Hud + "DropTimer: 29", output);
        Assert.Contains("label " + Hud + "Score: 0", output);
        Assert.Equal(shapes, board.GetShapesOnBoardCount());
        Assert.Equal(new[] { 8, 8, 8 }, new[] { board.BoardXSize, board.BoardYSize, board.BoardZSize });

        Dictionary<EShapeLayoutType, int> layouts = new Dictionary<EShapeLayoutType, int>();
        // The queued layouts must be types on the board and never single blocks.
        board.CopyLayoutTypesOnBoardDictionary(layouts, ref shapes);
        DropQueueVisualManager queue = UnityEngine.Object.FindObjectOfType<DropQueueVisualManager>();
        foreach (GameShapeDropQueueInterfaceProxy queued in new[] { queue.FirstShapeProxy, queue.SecondShapeProxy, queue.ThirdShapeProxy })
        {
            Assert.NotEqual(EShapeLayoutType.ShapeSingleBlock, queued.ProxyLayoutType);
            Assert.True(layouts.ContainsKey(queued.ProxyLayoutType));
        }
    }

    [Fact]
    public void ArrowKeysAndHudButtonsMoveTheCursorWrappingAroundTheBoardWithTheCameraFollowing()
    {
        Run.Run(SignedInScene(0, 0), "seconds 6");
        BoardPosition start = Controller.BoardCursorPosition;
        // Left, then 8 - start.Y ups, takes Y to 8, which wraps to 0. Example: start (3, 5) goes
        // to (2, 5), then after three ups to (2, 0). The camera's unclamped position stays at (2,
        // 8), and for start.X 0 it sits at -1 while the cursor wraps to 7.
        Run.Then("key LeftArrow\nframes 3\n" + string.Concat(Enumerable.Repeat("key UpArrow\nframes 3\n", 8 - start.Y)) + "frames 3");
        Assert.Equal(new BoardPosition((start.X + 7) % 8, 0, 0), Controller.BoardCursorPosition);
        Assert.Equal(new BoardPosition(start.X - 1, 8, 0), Controller.CameraBoardPosUnclamped);
        Vector3 camera = Camera.main.transform.position;
        Assert.Equal(new Vector2(start.X - 1, 8), new Vector2(camera.x, camera.y));

        SetOptions("ControlTypeList", "ControlTypeList/Drop-down List/Virtual Controls");
        // MoveRight brings X back to start.X and MoveDown wraps Y from 0 to 7.
        Run.Then("click " + Hud + "ScreenControls/MoveRight\nframes 3\nclick " + Hud + "ScreenControls/MoveDown");
        Assert.Equal(new BoardPosition(start.X, 7, 0), Controller.BoardCursorPosition);
    }

    [Fact]
    public void ASwipeMovesTheCursorAgainstTheFingerAndWithItOnceSwipeInvertIsOff()
    {
        Run.Run("AccessNodeLevel", "seconds 6");
        BoardPosition start = Controller.BoardCursorPosition;
        // A 400-pixel drag to the right moves the cursor one square left while swipe invert is on,
        // as it is by default.
        Run.Then("touch 0 500 400\n" + Drags(100, 0, 4) + "untouch 0\nseconds 1");
        Assert.Equal(new BoardPosition((start.X + 7) % 8, start.Y, 0), Controller.BoardCursorPosition);
        SetOptions("InvertMovementToggle");
        // With invert off the same drag moves it right, back to the start.
        Run.Then("touch 0 500 400\n" + Drags(100, 0, 4) + "untouch 0\nseconds 1");
        Assert.Equal(start, Controller.BoardCursorPosition);
    }

    [Fact]
    public void LeftShiftGrabsTheShapeUnderTheCursorWhichMovesWithTheArrowsUnlessBlocked()
    {
        Run.Run("AccessNodeLevel", "seconds 6");
        string[] keys = { "LeftArrow", "RightArrow", "DownArrow", "UpArrow" };
        GameShape grabbed = GrabAndMove("hold LeftShift", direction => "key " + keys[direction] + "\nframes 3", "release LeftShift");
        BoardPosition anchor = grabbed.GetAnchorBoardPosition();
        Assert.Equal(HACK_BoardLayoutManager.GetLayoutManager().GetWorldCenterPositionForBoardPositionWithWeird(anchor), grabbed.GetRenderProxy().transform.position);
        // Only the free move counts; the blocked one added nothing.
        Assert.Equal(1, Manager.GameStatContainer.STAT_ShapeMoveCounter);
    }

    // With swipe invert on, as it starts, a swipe to the right moves the shape left.
    [Fact]
    public void ASecondFingerDownWhileTheFirstIsHeldGrabsTheShapeWhichTheFirstFingersSwipeMoves()
    {
        Run.Run("AccessNodeLevel", "seconds 6");
        // The order matches GrabAndMove's directions 0-3. With invert on, a right swipe moves the
        // shape left and a left swipe moves it right.
        int[][] swipes = { new[] { 100, 0 }, new[] { -100, 0 }, new[] { 0, 100 }, new[] { 0, -100 } };
        // Finger 0 is lifted after each swipe and put back at (500, 400), so each swipe starts
        // from the same point while finger 1 keeps the grab.
        GrabAndMove("touch 0 500 400\ntouch 1 300 300", direction => Drags(swipes[direction][0], swipes[direction][1], 5) + "untouch 0\ntouch 0 500 400", "untouch 1");
    }

    [Fact]
    public void TheHudGrabControlHeldDownGrabsTheShapeWhichTheHudArrowsMove()
    {
        Run.Run("AccessNodeLevel", "seconds 6");
        SetOptions("ControlTypeList", "ControlTypeList/Drop-down List/Virtual Controls");
        string[] buttons = { "MoveLeft", "MoveRight", "MoveDown", "MoveUp" };
        // press keeps the Grab button down until unpress, holding the grab across the arrow
        // clicks.
        GrabAndMove("press " + Hud + "ScreenControls/Grab", direction => "click " + Hud + "ScreenControls/" + buttons[direction] + "\nframes 3",
            "unpress " + Hud + "ScreenControls/Grab");
    }

    [Fact]
    public void ADropThatShattersScoresAndAddsTimeUpToTheMaximumAndOneThatDoesNotCostsALife()
    {
        Run.Run("AccessNodeLevel", "seconds 6");
        // The second queued layout is noted before the drop, so the queue's advance can be checked
        // after it.
        MoveCursorUntil(Controller.HACK_CanDropAndShatterAtCursorPositionWithLayoutType);
        DropQueueVisualManager queue = UnityEngine.Object.FindObjectOfType<DropQueueVisualManager>();
        EShapeLayoutType next = queue.SecondShapeProxy.ProxyLayoutType;
        // "labels" logs the HUD right after the drop and again 4 s later.
        string output = Run.Then("key Z\nframes 2\nlabels\nseconds 4\nlabels");
        Assert.Equal(next, queue.FirstShapeProxy.ProxyLayoutType);

        GameSettingsStandard settings = new GameSettingsStandard();
        NotificationShatterComboCompleteArgs combo = HeardArgs<NotificationShatterComboCompleteArgs>(GeneralEvents.Notification_ShatterComboComplete).Single();
        // Example: value 10, 4 shapes broken, proximity 5, multiplier 2 give (10 × 2.5 + 5) × 2 =
        // 60.
        int score = (int)((combo.DirectShapesPointValue * (combo.DirectShapesBroken - 1.5f) + combo.ProximityShapesPointValue) * combo.ScoreMultiplierFactorFromShapes);
        Assert.Contains("label " + Hud + "Score: " + score, output);
        // Integer division: 7 shapes at 5 per increment make 1 increment.
        Assert.Equal(combo.DirectShapesBroken / settings.ShapesPerMoneyIncrement * settings.MoneyPerIncrement, Manager.GetPlayerEarnedMoneyFromCombos());
        Assert.Equal(combo.DirectShapesBroken / settings.ShapesPerExperienceIncrement * settings.ExperiencePerIncrement, Manager.GetPlayerEarnedExperienceFromCombos());

        List<NotificationShapeDropTimerAddedTimeEventArgs> added = HeardArgs<NotificationShapeDropTimerAddedTimeEventArgs>(GeneralEvents.Notification_ShapeDropTimerAddedTime);
        float desired = added.Sum(a => a.DesiredExtraTimeToAdd);
        float actual = added.Sum(a => a.ActualExtraTimeAdded);
        Assert.Equal(combo.DirectShapesBroken * settings.ShapeDropTimerAdditionPerShapeShattered, desired, 3);
        // Added time is capped by the drop timer's maximum less the time before the first
        // addition. Example: 3 s desired, maximum 30, 28.5 before it, so 1.5 s added.
        Assert.Equal(Math.Min(desired, settings.ShapeDropTimerOverrideDefaultBaseTime - added[0].PreAddTimerTime), actual, 3);
        // The popup shows the added time to one decimal, e.g. "+1.5s".
        Assert.Contains(Hud + "PointValueTemplate(Clone): " + string.Format("+{0:0.0}s", actual), output);

        // Dropping where nothing shatters costs a life, 3 to 2, and the third life icon switches
        // to its lost form.
        MoveCursorUntil(() => !Controller.HACK_CanDropAndShatterAtCursorPositionWithLayoutType());
        Run.Then("key Z\nframes 2");
        Assert.Equal(2, Manager.GetPlayerLivesRemaining());
        Assert.True(Host.FindByPath(Hud + "Lives/Lost3").activeSelf);
        Assert.False(Host.FindByPath(Hud + "Lives/Remaining3").activeSelf);
    }

    [Fact]
    public void TheDropTimerWarnsAt10And5SecondsAndItsExpiryCostsALifeAndRestartsIt()
    {
        Run.Run("AccessNodeLevel", "seconds 26");
        UILabel timer = Host.FindByPath(Hud + "DropTimer").GetComponent<UILabel>();
        // At 26 s the timer reads between 5 and 10 and has turned yellow.
        Assert.InRange(float.Parse(timer.text), 5f, 10f);
        Assert.Equal(Color.yellow, timer.color);
        Assert.True(Controller.transform.position.z > -5f);
        Run.Then("seconds 5");
        Assert.InRange(float.Parse(timer.text), 0f, 5f);
        Assert.Equal(Color.red, timer.color);
        Assert.Equal(3, Manager.GetPlayerLivesRemaining());
        // Five more seconds pass the expiry. One life is lost and the timer restarts, back near 30
        // and white.
        Run.Then("seconds 5");
        Assert.Equal(2, Manager.GetPlayerLivesRemaining());
        Assert.InRange(float.Parse(timer.text), 25f, 30f);
        Assert.Equal(Color.white, timer.color);
    }

    [Fact]
    public void AlertsRiseAtTheirTimesWithTheNodesStatusEffectDroppingShapes()
    {
        // The storm instance is only read for its settings: shapes dropped, delay and duration.
        StatusEffect_ShapeDropStorm_Level1 storm = new StatusEffect_ShapeDropStorm_Level1();
        // With life loss off, expired drop timers over the 194 s played cannot end the game. The
        // finally block resets the static flag.
        DebugSettings.NoLifeLoss = true;
        try
        {
            Run.Run(SignedInScene(1, 7), "seconds 144", "Android", 0.1f);
            int shapes = Controller.board.GetShapesOnBoardCount();
            string output = Run.Then("seconds 10");
            // The 10 s after 144 s must add exactly the storm's shape count, so nothing else
            // changed the board meanwhile.
            Assert.Equal(shapes + storm.GetNumberShapesToDrop(), Controller.board.GetShapesOnBoardCount());
            Run.Then("seconds 40");
            AlertManagerSettings alerts = MainframeNodeAttemptInfo.Instance.NodeStaticData.AlertSettings;
            float yellow = HeardAt(GeneralEvents.Notification_EnteredAlertLevelYellow);
            float started = HeardAt(GeneralEvents.Notification_StatusEffectStarted);
            // Yellow comes at its trigger time. The effect starts its delay after yellow and lasts
            // its duration. Red is measured from yellow.
            Assert.Equal(alerts.YellowAlertTriggerTime, yellow, 0.15f);
            Assert.Equal(storm.TimeToApplyAfterAlertChange, started - yellow, 0.15f);
            Assert.Equal(storm.ActiveDuration, HeardAt(GeneralEvents.Notification_StatusEffectEnded) - started, 0.15f);
            Assert.Equal(alerts.RedAlertTriggerTime, HeardAt(GeneralEvents.Notification_EnteredAlertLevelRed) - yellow, 0.15f);
            Assert.Contains("Active status effect:ShapesAddedToBoard level:1 Active duration:" + storm.ActiveDuration, output);
        }
        finally
        {
            DebugSettings.NoLifeLoss = false;
        }
    }

    [Fact]
    public void TheHudPauseButtonStopsTheGameUntilResumeAndRestartStartsItAfresh()
    {
        Run.Run("AccessNodeLevel", "seconds 6\nclick " + Hud + "PauseButton");
        // The same timer is read before and after the pause, so paused and resumed times compare
        // directly.
        DropTimeManager timer = Manager.HACK_GetShapeDropTimer();
        float pausedTime = timer.GetCurrentShapeDropTime();
        Run.Then("seconds 3");
        Assert.True(Manager.IsGamePaused());
        // Three paused seconds leave the drop time unchanged.
        Assert.Equal(pausedTime, timer.GetCurrentShapeDropTime());
        Run.Then("click UI Root/StandardPause(Clone)/ResumeButton\nseconds 1");
        Assert.False(Manager.IsGamePaused());
        Assert.False(Host.FindByPath("UI Root/StandardPause(Clone)").activeSelf);
        Assert.True(timer.GetCurrentShapeDropTime() < pausedTime);

        GameManagerStandard game = Manager;
        // Restart asks for confirmation, and Yes (ButtonLeft) builds a new game manager, so the
        // one kept in game is no longer current.
        Run.Then("click " + Hud + "PauseButton\nclick UI Root/StandardPause(Clone)/RestartButton\nclick UI Root/ThreeButtonPopup(Clone)/ButtonLeft\nframes 2");
        Assert.NotSame(game, Manager);
        Assert.False(Manager.IsGamePaused());
    }
}
