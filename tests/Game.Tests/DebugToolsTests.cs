/*
 * Drives scenes with PlayerRun scripts of clicks, IMGUI button presses, key presses and waits,
 * then checks the static debug flags, the camera, the profile and the printed output. Passing
 * "Editor" to Run is what brings up the debug menus; the first test's last run omits it and finds
 * no debug button. Then continues the same run and returns its output, which the tests search for
 * button captions, labels and logged calls. Dispose puts the static DebugSettings flags back,
 * since they would otherwise carry into later tests.
 */
using System;
using UnityEngine;
using Xunit;

// Jobs 29-31: the game's debug tools in the editor (the in-game debug menu, PlaceholderHUD, DisplayBoardInfo, the debug
// keys; the map's debug menu with its suit menu, Menu_LoadTester, DebugRewardComplexPanelHelper) and Stan's state machine.
public class DebugToolsTests : IDisposable
{
    /// <summary>
    /// UI path prefix of the game HUD, joined to child names in click commands.
    /// </summary>
    private const string Hud = "UI Root/GameHUD(Clone)/";
    private readonly PlayerRun Run = new PlayerRun();

    public void Dispose()
    {
        // The first test switches these static flags. Resetting them here means every test starts
        // with the three flags off and culling on.
        DebugSettings.ShapeDropTimerPaused = DebugSettings.NoLifeLoss = DebugSettings.NoPlayerAbilityCooldowns = false;
        DebugSettings.ShapeCullingEnabled = true;
        Run.Dispose();
    }

    private static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    [Fact]
    public void InTheEditorThePauseMenuOpensTheDebugMenuWhoseButtonsSetTheDebugFlagsShowTheStatsAndLeaveTheLevel()
    {
        // Waits 6 seconds for the level, pauses, opens the debug menu and presses each toggle
        // once. The labels command prints the current buttons and labels, and each toggled button
        // now offers the opposite action.
        string output = Run.Run("AccessNodeLevel", "seconds 6\nclick " + Hud + "PauseButton\ngui Show Debug Menu\ngui Debug: Set Drop Timer Off\n"
            + "gui Debug: Turn Life Loss Off\ngui Debug: Turn Ability Cooldowns Off\ngui turn shape culling off\ngui Debug: Turn Debug Info On\nframes 1\nlabels", "Editor");
        Assert.True(DebugSettings.ShapeDropTimerPaused && DebugSettings.NoLifeLoss && DebugSettings.NoPlayerAbilityCooldowns);
        Assert.False(DebugSettings.ShapeCullingEnabled);
        Assert.Contains("gui Debug: Set Drop Timer On\ngui Debug: Turn Life Loss On", output);
        // The debug info shows the controller's current cursor position in its ToString(false)
        // form.
        Assert.Contains("gui Board Cursor " + Find<BoardControllerPrototype>().BoardCursorPosition.ToString(false), output);

        // With the Crystal Block picked from the shape selection, one RightArrow counts a cursor
        // move but no shape move. The turn off button disables the debug menu component.
        output = Run.Then("gui Close\nclick UI Root/StandardPause(Clone)/ResumeButton\ngui Show Shape Selection\ngui Crystal Block\nkey RightArrow\ngui turn off\nframes 1\nlabels");
        Assert.False(Find<GameStandardDebugMenu>().enabled);
        Assert.Contains("gui CursorMoveCounter: 1\ngui ShapeMoveCounter: 0", output);
        Assert.Contains("gui Visible Count: 0", output);
        // Exactly one active preview block clone exists after the Crystal Block is picked.
        Assert.Single(Host.AllGameObjects(), go => go.name == "ShapePreviewAssemblyBlock(Clone)" && go.activeSelf);

        // Main Menu leaves the level for the map. The new run after it, without the Editor
        // argument, gets a pause menu with no debug button.
        Run.Then("click " + Hud + "PauseButton\ngui Show Debug Menu\ngui Main Menu\nframes 3\nscene");
        Assert.Equal("MainframeSelectionScene", Application.loadedLevelName);
        Assert.DoesNotContain("Show Debug Menu", Run.Run("AccessNodeLevel", "seconds 6\nclick " + Hud + "PauseButton\nframes 1\nlabels"));
    }

    [Fact]
    public void TheDebugKeysFlyTheCameraInAndStartAShapeDropStorm()
    {
        // Key H widens the main camera's field of view to 179. Key P brings it back to 60 and
        // starts drops every 1.5 seconds, so three seconds later the board holds more shapes than
        // before.
        Run.Run("AccessNodeLevel", "seconds 6\nkey H");
        Assert.Equal(179f, Camera.main.fieldOfView);
        int shapes = Find<BoardControllerPrototype>().board.GetShapesOnBoardCount();
        string output = Run.Then("key P\nseconds 3");
        Assert.Equal(60f, Camera.main.fieldOfView);
        Assert.Contains("executing shape drops every:1.5", output);
        Assert.True(Find<BoardControllerPrototype>().board.GetShapesOnBoardCount() > shapes);
    }

    [Fact]
    public void InTheEditorTheMapsDebugMenuSetsNodesGivesBytesPicksTheSuitReachesTheServicesAndResetsTheProfile()
    {
        // Clicking Tutorial1/Node1 selects the node that the completion check below names as
        // mainframe 4, node 1.
        string output = Run.Run("MainframeSelectionScene", "frames 1\ngui Show Debug Tools\nclick Tutorial1/Node1\ngui D:Set Node Complete\n"
            + "gui Debug:Give 5000 Bytes\ngui D:Open Debug Inv\ngui unlock Jugg\ngui Use Jugg\ngui Close\ngui Play Std Movie\ngui Send Tweet\ngui FB Status\ngui Review", "Editor");
        ProfileManager profile = HACK_ProfileManagerSingleton.Instance;
        Assert.True(profile.HasCompletedMainframeNode(4, 1));
        Assert.Equal(5000, profile.GetMoney());
        Assert.Equal(ESuitType.ST_Juggernaut, profile.GetLastEquippedSuit());
        // After the debug inventory closes, the suit menu component is disabled.
        Assert.False(Find<PlaceholderSuitMenuRender>().enabled);
        // Each media, posting and review button shows up in the output only as a logged call with
        // its arguments.
        Assert.Contains("Handheld.PlayFullScreenMovie: Test_Video_Low.mp4", output);
        Assert.Contains("SyratorTwitterManager SendTweet (TweetedGeneric): This is a twitter string", output);
        Assert.Contains("SyratorFacebookManager PostMessage: This is a facebook string", output);
        Assert.Contains("ReviewRequest prompt", output);

        Run.Then("gui D:Set Node Incomplete\nframes 1");
        Assert.False(profile.HasCompletedMainframeNode(4, 1));
        // Reset Profile brings the money back to 0. The TutorialSet3 menu's create button adds an
        // active TutorialSet3 clone under the UI root.
        Run.Then("gui Debug:Reset Profile\ngui TutorialSet3\ngui create menu\nframes 1");
        Assert.Equal(0, profile.GetMoney());
        Assert.True(Host.FindByPath("UI Root/TutorialSet3(Clone)").activeInHierarchy);

        // A new editor run of the level. Setup 3 Reward Test fills the reward popup, whose summary
        // names the Guardian Suit unlock.
        output = Run.Run("AccessNodeLevel", "frames 2\ngui Setup 3 Reward Test\nframes 2\nlabels", "Editor");
        Assert.Contains("label UI Root/RewardDisplayComplex(Clone)/RewardSummary: Guardian Suit unlocked!", output);
    }

    // The game scene with an EZ GUI button that sends a PlayMaker event on a click (no scene the code loads holds one).
    [Fact]
    public void StansStateMachineSetsTheDepthOfStansCameraAndAnEzGuiButtonSendsItsEvent()
    {
        // The setup builds the level through the registered AccessNodeLevel setup, then adds a
        // root EventButton whose click component sends MoveStanToFrontAndCenter. Assigning by name
        // replaces any earlier setup registered under the same name.
        Scenes.Setups["LevelWithEventButton"] = () =>
        {
            Scenes.Setups["AccessNodeLevel"]();
            GameObject button = Scenes.Root("EventButton");
            SYRATOR_Ent_EZ_GUI_UIButton_Click_Event sender = button.AddComponent<SYRATOR_Ent_EZ_GUI_UIButton_Click_Event>();
            sender.ButtonToDetectClick = button.AddComponent<EZGUI.UIButton>();
            sender.PlayMakerEventToSendOnButtonClick = "MoveStanToFrontAndCenter";
        };
        string output = Run.Run("LevelWithEventButton", "frames 2");
        Camera stanCamera = Host.FindByPath("StanLoader/StanCamera").GetComponent<Camera>();
        // Before the click, StanLoader's camera sits at depth -1. The event moves the state
        // machine into FrontAndCenter, and the depth becomes 1.
        Assert.Equal(-1f, stanCamera.depth);
        output = Run.Then("click EventButton\nframes 1");
        Assert.Equal(1f, stanCamera.depth);
        Assert.Contains("PlayMakerFSM StanLoader: state FrontAndCenter", output);
    }
}
