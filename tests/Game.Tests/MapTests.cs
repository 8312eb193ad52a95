/*
 * Drives the mainframe map through PlayerRun scripts on profiles prepared with the game's own
 * profile calls, then checks label texts, active objects, the saved prefs file and progression
 * results. Map registers a "PreparedProfile" setup that builds the profile through Profile,
 * applies the optional callback, saves and loads MainframeSelectionScene. Run.Run then plays the
 * script after one frame, and Run.Then continues the same run so later steps see the state earlier
 * ones left. Progression skips the scene and queries the progression table directly. PlayNode
 * enters node 1-3 in a suit prepared by Wear.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 4-8 and 10: the mainframe map, on profiles made by the game's own save code; the progression rules.
public class MapTests : IDisposable
{
    /// <summary>
    /// Nav prefixes View with the script's click command, so Nav + "X" clicks the navigator child
    /// X, while Active and Text take the bare View path.
    /// </summary>
    private const string View = "UI Root/MainframeNavigator(Clone)/";
    private const string Nav = "click " + View;
    /// <summary>
    /// Each test gets its own run, because xUnit builds a new instance per test and calls Dispose
    /// after it. Tests read the run's PrefsPath to see what the game saved.
    /// </summary>
    private readonly PlayerRun Run = new PlayerRun();

    public void Dispose()
    {
        Run.Dispose();
    }

    // Signs into slot 1 with the nodes ("mainframe-node ...", the tutorial mainframe is 4) completed and the Bytes given.
    private static ProfileManager Profile(string completed, int money)
    {
        // Slot 1 is loaded before money and completions are applied, so they land on that slot's
        // profile. Later Map calls in the same test add to what earlier ones saved: a second map
        // given 0 Bytes still shows the 850 a previous one earned.
        ProfileManager profile = HACK_ProfileManagerSingleton.Instance;
        profile.HACK_LoadSlot1();
        profile.DebugGiveMoney(money);
        // Example: "4-1 1-5" gives the tokens "4-1" and "1-5", which complete mainframe 4 node 1
        // and mainframe 1 node 5. RemoveEmptyEntries makes "" complete nothing. A token with no
        // hyphen fails at index 1.
        foreach (string node in completed.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            profile.DEBUG_HACK_SetNodeToCompleted(int.Parse(node.Split('-')[0]), int.Parse(node.Split('-')[1]));
        }
        return profile;
    }

    // The map opened on such a profile, saved first, focused on the mainframe given, after its first frame.
    private string Map(string completed, int money, int mainframe, string script, Action<ProfileManager> more = null)
    {
        // The setup is replaced on every call, so each Map call runs with its own arguments even
        // when one test opens the map several times.
        Scenes.Setups["PreparedProfile"] = () =>
        {
            ProfileManager profile = Profile(completed, money);
            // Focus 0 opens the map on the tutorial mainframe, and 1 opens it on Mainframe 1.
            profile.SetLastMainframeMenuFocusedID(mainframe);
            if (more != null)
            {
                // The callback runs after the focus is set and before the save. Its changes, such
                // as a viewed story, a reported attempt or a worn suit, are therefore in place
                // when the map scene loads.
                more(profile);
            }
            // Saving before the scene loads puts the prepared state in the prefs file that tests
            // later read through Run.PrefsPath.
            profile.SaveSignedInProfile(true);
            Application.LoadLevel("MainframeSelectionScene");
        };
        // The one-frame wait lets the map build its labels and buttons before the script clicks
        // them. The returned output is searched for logged lines such as popup texts or scene
        // names.
        return Run.Run("PreparedProfile", "frames 1\n" + script);
    }

    private static bool Active(string path)
    {
        // A missing object and an inactive one both give false here.
        GameObject go = Host.FindByPath(path);
        return go != null && go.activeInHierarchy;
    }

    private static string Text(string label)
    {
        // Unlike Active, a label that is not found makes this throw, which fails the test.
        return Host.FindByPath(View + label).GetComponent<UILabel>().text;
    }

    [Fact]
    public void BrowsingGoesFromTheTutorialToMainframe3AndShowsEachNodesStateMoneyAndSuit()
    {
        // Nodes 4-1, 4-2 and 1-1 are completed. On Mainframe 1 this leaves node 1 complete, node 2
        // open and node 3 locked. Focus 0 starts on the tutorial mainframe, which has nothing
        // before it, so Prev is hidden.
        Map("4-1 4-2 1-1", 320, 0, "");
        Assert.Equal("320", Text("MoneyDisplay"));
        Assert.Equal("Default", Text("EquippedSuit"));
        Assert.False(Active(View + "PrevMainframeButton"));
        foreach (string name in new[] { "Tutorial Mainframe", "Mainframe 1", "Mainframe 2", "Mainframe 3" })
        {
            Assert.Equal(name, Text("CurrentMainframe"));
            // The one-second wait lets each switch finish before the next click or label read.
            Run.Then(Nav + "NextMainframeButton\nseconds 1");
        }
        // The fourth Next click, made on Mainframe 3, finds the button hidden and does nothing.
        // The two Prev clicks then go 3 to 2 to 1.
        Assert.False(Active(View + "NextMainframeButton"));
        Run.Then(Nav + "PrevMainframeButton\nseconds 1\n" + Nav + "PrevMainframeButton\nseconds 1");
        Assert.Equal("Mainframe 1", Text("CurrentMainframe"));
        // Select is lazy, but Assert.Equal enumerates it in order, so the nodes are clicked 1, 2,
        // 3 and each status is read right after its own click.
        Assert.Equal(new[] { "COMPLETE", "INCOMPLETE", "LOCKED" }, new[] { "Node1", "Node2", "Node3" }.Select(Status));
    }

    // The state the secondary-objective panel shows for a node of mainframe 1 clicked.
    private string Status(string node)
    {
        // Node objects are found from the scene root under Mainframe1, not under the navigator's
        // View path.
        Run.Then("click Mainframe1/" + node);
        return Text("SecondaryObjInfo/Status");
    }

    [Fact]
    public void ClickingANodeShowsItsNameItsObjectiveAndEnterWhereItCanBeAttemptedAndTheNextNodeHasTheCallout()
    {
        // The tutorial nodes are done but 1-1 is not, so 1-2 is locked and 1-1 is the node the
        // player can attempt.
        Map("4-1 4-2", 0, 1, "click Mainframe1/Node2");
        Assert.Equal(new[] { "Node 1-2", "Primary Objective", "LOCKED", "Locked: complete Node 1-1." },
            new[] { "CurrentNode", "SecondaryObjInfo/Objective", "SecondaryObjInfo/Status", "SecondaryObjInfo/Description" }.Select(Text));
        Assert.False(Active(View + "EnterNodeButton"));
        Run.Then("click Mainframe1/Node1");
        Assert.Equal(new[] { "Node 1-1", "INCOMPLETE", "Expose 10% of the core." },
            new[] { "CurrentNode", "SecondaryObjInfo/Status", "SecondaryObjInfo/Description" }.Select(Text));
        Assert.True(Active(View + "EnterNodeButton"));
        Assert.False(Active(View + "SelectFirstNode"));
        // The callout sits on node 1-1, the node the player is led to next.
        Assert.Equal(Host.FindByPath("Mainframe1/Node1").transform.position, Host.FindByPath("NextNodeCallout(Clone)").transform.position);
    }

    [Theory]
    [InlineData(250, true, 50)]
    [InlineData(150, false, 150)]
    public void ARewardPathIsBoughtWithBytesOnYesAndRefusedWithTooFew(int money, bool bought, int left)
    {
        // With 1-5 done, clicking node 6 raises the purchase popup. "labels" logs its texts before
        // Yes (ButtonLeft) is clicked. With 250 Bytes the 200 are paid and 50 remain. With 150 the
        // purchase is refused, so money stays 150 and the path stays locked.
        string output = Map("1-5", money, 1, "click Mainframe1/Node6\nlabels\nclick UI Root/ThreeButtonPopup(Clone)/ButtonLeft");
        Assert.Contains("Body: Would you like to unlock the path for 200 Bytes?", output);
        Assert.Equal(left.ToString(), Text("MoneyDisplay"));
        Assert.Equal(bought, Active(View + "EnterNodeButton"));
        Assert.Equal(bought ? "INCOMPLETE" : "LOCKED", Text("SecondaryObjInfo/Status"));
        // The prefs file stores the profile as JSON inside a string, hence the escaped quotes; a
        // bought path lists reward path 1.
        Assert.Equal(bought, File.ReadAllText(Run.PrefsPath).Contains("\\\"RewardPathsUnlocked\\\":[1]"));
    }

    [Theory]
    [InlineData("Mainframe1/Node1", false, "Node1-1", "AccessNodeLevel")]
    [InlineData("Mainframe1/Node7", false, "Node1-7", "NGUI_StanStoryM1PreBoss")]
    [InlineData("Mainframe1/Node7", true, "Node1-7", "AccessNodeLevel")]
    public void EnteringANodeLoadsItsBoardAfterItsPreBossStoryWhereThatIsUnseen(string node, bool storySeen, string board, string scene)
    {
        // The script clicks the node and Enter, waits, logs the scene name, then clicks a story
        // Continue button. Where the story was already seen, the board scene loads directly and
        // that click finds nothing. Where it was not seen, the story scene comes first and
        // Continue leads on to the board.
        string output = Map("4-2 1-5", 0, 1, "click " + node + "\n" + Nav + "EnterNodeButton\nseconds 1\nscene\nclick StoryDisplay/ContinueButton\nframes 2",
            profile => { if (storySeen) profile.SetStoryDisplayViewed(EStoryDisplayId.M1PreBoss); });
        Assert.Contains("scene " + scene, output);
        // The logged text has no space before the board name, e.g. "...for boardNode1-7".
        Assert.Contains("Using game progression board loading for board" + board, output);
        Assert.Equal(board, MainframeNodeAttemptInfo.Instance.GameBoardForNode.name);
        // "Mainframe1/" is 11 characters, so "Mainframe1/Node7".Substring(11) is "Node7", which
        // must equal the attempted node ID's name.
        Assert.Equal(node.Substring(11), MainframeNodeAttemptInfo.Instance.NodeConfigData.NodeID.ToString());
    }

    [Fact]
    public void MapTutorialsShowOnceAtTheirMomentsAreSavedAsViewedAndTheHelpMenuReopensThem()
    {
        // A new profile on the tutorial mainframe shows TutorialSet3. The script closes it, waits
        // 1.1 s for it to go and quits, and the prefs file then lists Tutorial3 under the viewed
        // key.
        Map("", 0, 0, "click UI Root/TutorialSet3(Clone)/CloseButton\nseconds 1.1\nquit");
        Assert.Contains("\\\"tvwd\\\":[\\\"Tutorial3\\\"]", File.ReadAllText(Run.PrefsPath));
        // The callback ignores its profile and reports a beaten attempt of 1-1 through
        // MainframeNodeAttemptInfo's static calls, as a finished game would, before the map opens.
        Map("1-1", 0, 1, "", profile => Attempt(1, 1, true));
        Assert.False(Active("UI Root/TutorialSet3(Clone)"));
        Assert.True(Active("UI Root/TutorialSet6(Clone)"));
        // The help menu reopens Tutorial3 even though it is saved as viewed.
        Run.Then(Nav + "HelpButton\nclick UI Root/HelpNavigator(Clone)/Tutorial3");
        Assert.True(Active("UI Root/TutorialSet3(Clone)"));
    }

    // What a game leaves for the map: the node attempted and whether it was beaten.
    private static void Attempt(int mainframe, int node, bool beaten)
    {
        MainframeNodeAttemptInfo.SetupForNodeAttempt(mainframe, node, null, 1, null);
        // The result is reported for the attempt set up on the line above; beaten goes in as the
        // second flag.
        MainframeNodeAttemptInfo.ReportNodeAttemptResults(true, beaten, 0, 0, 0, null);
    }

    [Fact]
    public void LikingTheFacebookPageGives750BytesOnceAndHandsItsAddressToTheBrowser()
    {
        // The like button opens a Yes/No popup; Yes hands the page to Application.OpenURL, whose
        // call is logged.
        string output = Map("", 100, 0, Nav + "LikeFacebookButton\nclick UI Root/ThreeButtonPopup(Clone)/ButtonLeft\nquit");
        Assert.Contains("Application.OpenURL: http://m.facebook.com/SyratorGames", output);
        // 850 is the 100 Bytes given plus the 750 award.
        Assert.Contains("\\\"lmkat\\\":850", File.ReadAllText(Run.PrefsPath));
        // On the next map the button is gone, so the click finds no active object. The money still
        // shows 850 because this map was given 0 Bytes.
        Assert.Contains("click: no active object", Map("", 0, 0, Nav + "LikeFacebookButton"));
        Assert.Equal("850", Text("MoneyDisplay"));
    }

    [Fact]
    public void TheNavigatorOpensTheOptionsMenu()
    {
        // One click turns music off, so music is on by default for this profile.
        Map("", 0, 0, Nav + "SettingsButton\nclick UI Root/PlayerOptionsAndSettings(Clone)/MusicToggle");
        Assert.False(Game_SettingsBase.MusicEnabled());
    }

    [Fact]
    public void TheReviewIsAskedForOnTheMapOnceThreeNodesWereBeaten()
    {
        // Four maps open one after another, and each first reports one more beaten attempt of 4-1.
        // Only the third map's output holds the prompt. It appears when the count reaches three
        // and not again on the fourth.
        Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(0, 4)
            .Select(i => Map("", 0, 0, "", profile => Attempt(4, 1, true)).Contains("ReviewRequest prompt")));
    }

    // The progression table on a profile with the nodes completed and the reward path bought.
    private MainframePlayerProgressionTable Progression(string completed, int rewardPath)
    {
        // An empty run with no scene sets up the host so the profile and the table can be used
        // directly.
        Run.Run("NoScene", "");
        // 1500 Bytes covers the path price of 200 seen on the map.
        ProfileManager profile = Profile(completed, 1500);
        // 0 means no path is bought; any other path's purchase must succeed.
        Assert.True(rewardPath == 0 || profile.HACK_PurchaseRewardPathUnlock(rewardPath));
        MainframePlayerProgressionTable table = HACK_MainframePlayerProgressionTable.GetInstance();
        table.DeterminePlayerProgressionFromProfile(profile, true);
        return table;
    }

    /// <summary>
    /// Cases: an empty profile leaves tutorial node 4-2 locked. Completing 4-2 unlocks node 1-1.
    /// With 1-5 done, node 1-6 stays locked until reward path 1 is bought.
    /// </summary>
    [Theory]
    [InlineData("", 0, 4, 2, false)]
    [InlineData("4-2", 0, 1, 1, true)]
    [InlineData("1-5", 0, 1, 6, false)]
    [InlineData("1-5", 1, 1, 6, true)]
    public void ANodeIsUnlockedByTheCompletionsAndTheRewardPathItsRulesName(string completed, int rewardPath, int mainframe, int node, bool unlocked)
    {
        MainframeNodePlayerStatus status;
        // The lookup itself must succeed, or status would hold nothing to check.
        Assert.True(Progression(completed, rewardPath).GetMainframeNodePlayerStatusAsIntID(mainframe, node, out status));
        Assert.Equal(unlocked ? ENodeAvailability.Unlocked : ENodeAvailability.Locked, status.PlayerAvailability);
    }

    /// <summary>
    /// With 1-1 through 1-5 done, the next node, 1-6, is the reward-path node, so the suggestion
    /// skips to 1-7.
    /// </summary>
    [Theory]
    [InlineData("4-1 4-2 1-1 1-2 1-3 1-4 1-5", "Mainframe1 Node7")]
    public void TheSuggestedNodeIsTheFirstUnlockedUncompletedNodeThatIsNoRewardNode(string completed, string suggested)
    {
        MainframeNodePlayerStatus next = Progression(completed, 0).GetNextNodePlayerShouldAttempt();
        Assert.Equal(suggested, next.MainframeID + " " + next.NodeID);
    }

    // The suit unlocked up to the level and worn, with the Electric Spark program equipped where it has charges, as the
    // inventory menu leaves them in the profile.
    private static void Wear(ProfileManager profile, ESuitType suit, uint level, int programCharges)
    {
        // After unlocking, each call raises the suit one level and reports the level reached; the
        // loop stops once that reaches level. Example: level 10 takes nine calls, and level 1
        // takes none.
        HACK_SuitUnlockHelper.UnlockSuitTypeForPlayerUse(suit, profile);
        for (uint reached = 1; reached < level; )
        {
            HACK_SuitUnlockHelper.DEBUG_GivePlayerNextHigherSuitTypeLevel(suit, profile, out reached, true, null);
        }
        profile.SaveLastEquippedSuit(suit);
        // Charges of 0 still go through this call; whether the program then fires is what
        // TheProgramKeyFires... checks.
        profile.Debug_TryUnlockAndAddChargesForInventory(EInventoryID.Program_ElectricSpark, programCharges, false);
        // A new setup info is switched to the worn suit on the profile, then the Electric Spark
        // program is loaded into the program slot.
        PlayerSuitTypeSetupInfo setup = new PlayerSuitTypeSetupInfo();
        setup.ChangeSuitToType(suit, profile);
        setup.CheckAvailabilityAndLoadAttachmentInSlotByInventoryID(EAttachmentSlotType.Program, EInventoryID.Program_ElectricSpark, true);
    }

    // Node 1-3 (a 6x6 board of two layers of squares, no tutorial before it) entered from the map in the suit, past
    // the countdown.
    private string PlayNode(ESuitType suit, uint level, int programCharges, string script)
    {
        // Completing 1-2 unlocks 1-3. The callback dresses the profile before the save, so the
        // game starts in that suit.
        return Map("1-2", 0, 1, "click Mainframe1/Node3\n" + Nav + "EnterNodeButton\nseconds 7\n" + script,
            profile => Wear(profile, suit, level, programCharges));
    }

    private static GameManagerStandard Game
    {
        // Null until a game scene with a GameManagerStandard is running.
        get { return UnityEngine.Object.FindObjectOfType<GameManagerStandard>(); }
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(0, false)]
    public void TheProgramKeyFiresTheEquippedProgramUsingACharge(int charges, bool fires)
    {
        // B fires the program. With 2 charges one is used, leaving 1, and the board must drop
        // below 18 shapes. With 0 charges nothing fires, so 0 remain and at least 18 shapes stay.
        PlayNode(ESuitType.ST_Default, 1, charges, "key B\nseconds 1");
        bool unlocked;
        int left;
        HACK_ProfileManagerSingleton.Instance.GetInventoryUnlockAndCharges(EInventoryID.Program_ElectricSpark, out unlocked, out left);
        Assert.Equal(fires ? 1 : 0, left);
        Assert.Equal(fires, UnityEngine.Object.FindObjectOfType<BoardControllerPrototype>().board.GetShapesOnBoardCount() < 18);
    }

    [Theory]
    [InlineData(ESuitType.ST_Default, 1, false)]
    [InlineData(ESuitType.ST_Juggernaut, 10, true)]
    public void TheJuggernautBreaksTheShapesOfACombo155TimesAsFast(ESuitType suit, uint level, bool clearedInTime)
    {
        // The cursor moves left and down, Z drops there, and after 2.8 s only the level-10
        // Juggernaut has cleared the whole board.
        PlayNode(suit, level, 0, "key LeftArrow\nframes 3\nkey DownArrow\nframes 3\nkey Z\nseconds 2.8");
        Assert.Equal(clearedInTime, UnityEngine.Object.FindObjectOfType<BoardControllerPrototype>().board.GetShapesOnBoardCount() == 0);
    }

    [Fact]
    public void TheGuardianAtLevel7RegainsALostLifeAfter90Seconds()
    {
        // The drop one square right of the start costs a life, as the next assertion checks.
        PlayNode(ESuitType.ST_Guardian, 7, 0, "key RightArrow\nframes 3\nkey Z\nseconds 1");
        Assert.Equal(Game.GetPlayerLivesRemainingMax() - 1, Game.GetPlayerLivesRemaining());
        DebugSettings.NoLifeLoss = true; // the drop timer's expiries meanwhile cost no life
        try
        {
            // 1 s plus 89 s is 90 s after the loss and the life is still missing. Two more seconds
            // (92 s) bring it back.
            Run.Then("seconds 89");
            Assert.Equal(Game.GetPlayerLivesRemainingMax() - 1, Game.GetPlayerLivesRemaining());
            Run.Then("seconds 2");
            Assert.Equal(Game.GetPlayerLivesRemainingMax(), Game.GetPlayerLivesRemaining());
        }
        finally
        {
            // The flag is static, so it is reset here even when an assertion fails, keeping later
            // tests from running with lives protected.
            DebugSettings.NoLifeLoss = false;
        }
    }
}
