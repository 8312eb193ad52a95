/*
 * Plays nodes end to end from a prepared save slot, checking rewards, summaries, saving and
 * reboots, then checks the reward, XP and cost rules directly. Prepare writes slot 1 through
 * ProfileManager. Enter registers that work as a scene setup that opens the map and enters a node,
 * and Drop steers the cursor to a spot where a drop would shatter and presses Z. Each test then
 * steps the same run with Then and reads labels by UI path, or reloads the saved slot to see what
 * was stored. The rule tests use SignedIn, which signs the slot in with no scene and collects the
 * reward records in a transcript.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 19, 20, 25 and 26: games entered from the map and won or lost; the reward popup and the win summary; and the
// rules they rest on: unlocks by node and by suit level, suit XP tiers and level-ups, the reboot cost.
public class EndOfGameTests : IDisposable
{
    /// <summary>
    /// Command prefix for clicking children of the map's navigator panel.
    /// </summary>
    private const string Nav = "click UI Root/MainframeNavigator(Clone)/";
    private const string Popup = "UI Root/RewardDisplayComplex(Clone)/";
    private const string Summary = "UI Root/GameOverWin(Clone)/";
    private const string Failure = "UI Root/GameOverFailure(Clone)/";
    private readonly PlayerRun Run = new PlayerRun();

    public void Dispose()
    {
        Run.Dispose();
    }

    private static ProfileManager Profile
    {
        get { return HACK_ProfileManagerSingleton.Instance; }
    }

    private static GameManagerStandard Manager
    {
        get { return UnityEngine.Object.FindObjectOfType<GameManagerStandard>(); }
    }

    // Slot 1 with the nodes ("mainframe-node ...") completed, the Bytes given and the tutorials off, changed further by
    // more; saved by the game's own code.
    private static void Prepare(string completed, int money, Action<ProfileManager> more)
    {
        Profile.HACK_LoadSlot1();
        Profile.DebugGiveMoney(money);
        Profile.GetTutorialData().TutorialsDisabled = true;
        // Each token is mainframe-node; for example "1-3" marks node 3 of mainframe 1 complete.
        // RemoveEmptyEntries lets an empty string complete nothing.
        foreach (string node in completed.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            Profile.DEBUG_HACK_SetNodeToCompleted(int.Parse(node.Split('-')[0]), int.Parse(node.Split('-')[1]));
        }
        if (more != null)
        {
            more(Profile);
        }
        // The save comes after more has run, so changes such as an equipped suit are in the stored
        // slot.
        Profile.SaveSignedInProfile(true);
    }

    // The map on such a profile: the node of mainframe 1 clicked and entered, the game run to its start.
    private string Enter(string completed, int money, int node, Action<ProfileManager> more = null)
    {
        // The lambda captures this call's arguments. Assigning by name replaces the setup of any
        // earlier call.
        Scenes.Setups["PreparedProfile"] = () =>
        {
            Prepare(completed, money, more);
            Profile.SetLastMainframeMenuFocusedID(1);
            Application.LoadLevel("MainframeSelectionScene");
        };
        // Clicks the given node of mainframe 1 on the map, presses Enter and waits 6 seconds for
        // the game to start.
        return Run.Run("PreparedProfile", "frames 1\nclick Mainframe1/Node" + node + "\n" + Nav + "EnterNodeButton\nseconds 6");
    }

    // Moves the cursor with the arrow keys to where a drop shatters and drops; the boards of mainframe 1 are won so.
    private string Drop(string then)
    {
        BoardControllerPrototype controller = UnityEngine.Object.FindObjectOfType<BoardControllerPrototype>();
        // Makes at most 64 moves: seven RightArrow steps, then one UpArrow, repeated, stopping at
        // the first position where a drop would shatter; steps 7, 15 and 23 are UpArrow steps. If
        // no such position turns up in 64 moves, the drop happens wherever the cursor ended.
        for (int i = 0; i < 64 && !controller.HACK_CanDropAndShatterAtCursorPositionWithLayoutType(); i++)
        {
            Run.Then(i % 8 == 7 ? "key UpArrow\nframes 3" : "key RightArrow\nframes 3");
        }
        // Z drops the shape. The caller's commands run in the same step, and their output is
        // returned.
        return Run.Then("key Z\nframes 2\n" + then);
    }

    private static string Text(string path)
    {
        return Host.FindByPath(path).GetComponent<UILabel>().text;
    }

    private static bool Active(string path)
    {
        GameObject go = Host.FindByPath(path);
        // A missing object counts as inactive, so a destroyed panel reads the same as a hidden
        // one.
        return go != null && go.activeInHierarchy;
    }

    private static void EquipJuggernaut(ProfileManager profile, uint level, uint xp)
    {
        // Unlocks the Juggernaut, writes the level and XP into its saved data, then equips it.
        // Prepare saves the slot afterwards.
        HACK_SuitUnlockHelper.UnlockSuitTypeForPlayerUse(ESuitType.ST_Juggernaut, profile);
        SuitTypeSavedData suit;
        HACK_SuitUnlockHelper.GetSuitTypeSavedDataForSignedInPlayer(ESuitType.ST_Juggernaut, profile, out suit);
        suit.LastSuitLevelUnlocked = level;
        suit.SuitTypeExpGainedCurrentLevel = xp;
        profile.SaveLastEquippedSuit(ESuitType.ST_Juggernaut);
    }

    [Fact]
    public void AWinSavesTheCompletionAndBytesShowsTheSummaryCountedUpAndContinueShowsTheNextNodeUnlocked()
    {
        Enter("4-1 4-2", 100, 1);
        Drop("seconds 8\nclick " + Popup + "CloseButton\nseconds 1.5");
        MainframeNodeAttemptInfo.MainframeNodeAttemptResultInfo result;
        Assert.True(MainframeNodeAttemptInfo.Instance.GetResultInfo(out result) && result.NodeBeaten);
        // Just after the popup closes, the summary shows the score, the 100 Bytes held, and the
        // Bytes and XP earned, before anything is counted up.
        Assert.Equal(new[] { result.Score.ToString(), "100", result.MoneyEarned.ToString(), result.ExperienceEarned.ToString() },
            new[] { "Score", "PlayerMoney", "EarnedMoney", "EarnedXp" }.Select(l => Text(Summary + l)));
        Assert.Equal(Manager.GameStatContainer.STAT_HighestComboDirectShapeCount.ToString(), Text(Summary + "LargestCombo"));
        // The time reads 00:0 followed by one digit, so the win took under ten seconds.
        Assert.Matches("^00:0[0-9]$", Text(Summary + "TimeElapsed"));
        Run.Then("seconds 4");
        // Four seconds later the earned Bytes have been moved into the total: earned reads 0 and
        // the total reads 100 + MoneyEarned.
        Assert.Equal(new[] { "0", (100 + result.MoneyEarned).ToString() }, new[] { "EarnedMoney", "PlayerMoney" }.Select(l => Text(Summary + l)));
        ProfileSaveData saved;
        // Reads slot 1 back from storage, so these checks cover what the win saved and not only
        // what is in memory.
        Assert.True(ProfileManager.LoadProfileDataFromSlot(EPlayerProfileSlot.Slot1, out saved));
        Assert.True(saved.MainframeCampaign1.GetProgressionData(1, 1).PrimaryObjectiveComplete);
        Assert.Equal(100 + result.MoneyEarned, saved.PlayerInventory.CurrentGameMoney);

        string output = Run.Then("click " + Summary + "ContinueButton\nframes 3\nscene\nclick Mainframe1/Node2");
        Assert.Contains("scene MainframeSelectionScene", output);
        // Continue returns to the map, where node 2 can now be entered and shows its secondary
        // objective as not yet done.
        Assert.Equal("INCOMPLETE", Text("UI Root/MainframeNavigator(Clone)/SecondaryObjInfo/Status"));
        Assert.True(Active("UI Root/MainframeNavigator(Clone)/EnterNodeButton"));
    }

    [Fact]
    public void ANodeWithASecondaryObjectiveWonAgainWithoutLosingALifePaysItsFirstTimeBytesAndSavesItsCompletion()
    {
        Enter("4-1 4-2 1-1 1-2 1-3", 100, 3);
        // Node 3 is already complete, so this is a replay. With no life lost, the log records the
        // secondary objective as beaten.
        Assert.Contains("Secondary objective for mainframe 1 node 3 beaten:True", Drop("seconds 8"));
        Assert.Equal("Secondary objective complete!", Text(Popup + "RewardSummary"));
        MainframeNodeAttemptInfo.MainframeNodeAttemptResultInfo result;
        Assert.True(MainframeNodeAttemptInfo.Instance.GetResultInfo(out result) && result.NodeBeaten);
        ProfileSaveData saved;
        Assert.True(ProfileManager.LoadProfileDataFromSlot(EPlayerProfileSlot.Slot1, out saved));
        Assert.True(saved.MainframeCampaign1.GetProgressionData(1, 3).SecondaryObjectiveComplete);
        // The saved total is the 100 held, plus what the win earned, plus 45 for the secondary
        // objective's first completion.
        Assert.Equal(100 + result.MoneyEarned + 45, saved.PlayerInventory.CurrentGameMoney);
    }

    // The panels of the reward popup, paged through with its Next button.
    private List<string> Panels()
    {
        // Reads the shown panel, then clicks Next while that button is active, so the list runs
        // from the first panel to the last. A popup with one panel gives one entry.
        List<string> panels = new List<string> { Text(Popup + "RewardSummary") };
        while (Active(Popup + "NextButton"))
        {
            Run.Then("click " + Popup + "NextButton");
            panels.Add(Text(Popup + "RewardSummary"));
        }
        return panels;
    }

    [Fact]
    public void AWinWithTheJuggernautGivesItsXpWithALevelUpAndTheUnlocksOfTheNewLevelAndOfTheNode()
    {
        // The Juggernaut starts at level 1 with 480 XP.
        Enter("4-1 4-2 1-1", 0, 2, profile => EquipJuggernaut(profile, 1, 480));
        Drop("seconds 8");
        Assert.Equal(new[] { "Suit experience gained!", "Combo Multiplier unlocked!", "Detection Slowdown unlocked!", "Electric Spark unlocked!" }, Panels());
        Run.Then("click " + Popup + "CloseButton\nseconds 1.5");
        // Before the count-up, the summary still shows the old level and 480 XP of a 500 tier.
        Assert.Equal(new[] { "Level 1", "480/500" }, new[] { "SuitLevel", "SuitXpProgression" }.Select(l => Text(Summary + l)));
        Run.Then("seconds 6");
        // After the count-up, the win's XP has taken 480 past the 500 tier of level 1 and carried
        // 24 into level 2, whose tier is 1000. So the win earned 44 XP.
        Assert.Equal(new[] { "Level 2", "24/1000", "0" }, new[] { "SuitLevel", "SuitXpProgression", "EarnedXp" }.Select(l => Text(Summary + l)));

        Assert.Equal(2u, HACK_SuitUnlockHelper.GetSuitTypeCurrentLevelForPlayer(ESuitType.ST_Juggernaut, Profile));
        bool unlocked;
        int charges = 0;
        // Both attachments and the node's program are unlocked and highlighted in the store.
        // charges keeps the value from the last item, Electric Spark, which has 1.
        foreach (EInventoryID item in new[] { EInventoryID.Attachment_Head_ComboMultiplier, EInventoryID.Attachment_Head_DetectionSlowdown, EInventoryID.Program_ElectricSpark })
        {
            Assert.True(Profile.GetInventoryUnlockAndCharges(item, out unlocked, out charges) && unlocked && Profile.IsItemHighlightedInStore(item));
        }
        Assert.Equal(1, charges);
    }

    [Fact]
    public void TheRewardPopupPagesThroughItsPanelsAndPostsTheShownOneAsTheSummaryPostsTheGame()
    {
        Enter("4-1 4-2 1-1 1-2 1-3 1-4", 0, 5);
        Drop("seconds 8");
        // The popup has two panels, and the Prev button is hidden on the first.
        Assert.Equal("1/2", Text(Popup + "TabNavigation"));
        Assert.False(Active(Popup + "PrevButton"));
        // Each post button posts the panel shown at that moment: Electric Burst from the first
        // panel, Pulse Spark from the second after Next.
        string output = Run.Then("click " + Popup + "PostFacebook/Button\nclick " + Popup + "NextButton\nclick " + Popup + "PostTwitter/Button");
        Assert.Equal(new[] { "2/2", "Pulse Spark unlocked!" }, new[] { "TabNavigation", "RewardSummary" }.Select(l => Text(Popup + l)));
        Assert.False(Active(Popup + "NextButton"));
        Assert.Contains("SyratorFacebookManager PostMessage: I unlocked a new program, the Electric Burst in Shatter Crash!", output);
        Assert.Contains("SyratorTwitterManager SendTweet (TweetedGeneric): I unlocked a new program, the Pulse Spark in Shatter Crash!", output);
        Run.Then("click " + Popup + "PrevButton");
        Assert.Equal("Electric Burst unlocked!", Text(Popup + "RewardSummary"));

        output = Run.Then("click " + Popup + "CloseButton\nseconds 1.5\nclick " + Summary + "FacebookButton\nclick " + Summary + "TwitterButton");
        // Both game posts carry the score, the largest combo and the time. The Facebook text says
        // points and the tweet says pts.
        string game = "I completed Node 1-5 with " + Manager.GetPlayerScore();
        Assert.Contains("SyratorFacebookManager PostMessage: " + game + " points and a 19 shape combo in 00:02", output);
        Assert.Contains("SyratorTwitterManager SendTweet (TweetedGameWin): " + game + " pts and a 19 shape combo in 00:02", output);
    }

    [Fact]
    public void ABossBeatenReachesTheOnlineSystemAndContinueShowsItsPostBossStoryOnceThenTheMap()
    {
        // the online system of an earlier run in this process went with its scene, as a new process would not have it
        typeof(ManagerOnlineSystem).GetField("SingletonInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // Mainframe 1 nodes 1 to 5 are done and node 7 is entered. The pre-boss story is marked
        // viewed so it does not come up before the game.
        Enter("4-1 4-2 1-1 1-2 1-3 1-4 1-5", 0, 7, profile => profile.SetStoryDisplayViewed(EStoryDisplayId.M1PreBoss));
        string output = Drop("seconds 8");
        Assert.Contains("OnlineSystemEmpty UnlockAchievement: DefeatedBoss1", output);
        Assert.Equal(new[] { "MAINFRAME 1 Boss Defeated!", "Guardian Suit unlocked!" }, Panels());
        // Continue goes through the post-boss story scene before the map, and afterwards that
        // story is marked so it is not shown again.
        output = Run.Then("click " + Popup + "CloseButton\nseconds 1.5\nclick " + Summary + "ContinueButton\nframes 1\nscene\nclick StoryDisplay/ContinueButton\nframes 3\nscene");
        Assert.Contains("scene NGUI_StanStoryM1PostBoss\n", output);
        Assert.EndsWith("scene MainframeSelectionScene\n", output);
        Assert.False(Profile.ShouldShowStoryDisplay(EStoryDisplayId.M1PostBoss));
    }

    [Fact]
    public void LosingAllLivesOffersARebootBoughtWithBytesThatResumesPlayAndRefusedWithTooFew()
    {
        Enter("4-1 4-2", 60, 1);
        // With no moves made, 92 seconds runs the player out of lives. The failure panel shows 60
        // Bytes and a reboot price of 50.
        Run.Then("seconds 92");
        Assert.Equal(new[] { "60", "REBOOT: 50 BYTES" }, new[] { "MoneyDisplay", "RebootButton/Label" }.Select(l => Text(Failure + l)));
        // Buying the reboot closes the panel, restores 3 lives, leaves 10 of the 60 Bytes and lets
        // the player move again.
        Run.Then("click " + Failure + "RebootButton\nseconds 1");
        Assert.False(Active(Failure));
        Assert.Equal(new[] { 3, 10 }, new[] { Manager.GetPlayerLivesRemaining(), Profile.GetMoney() });
        Assert.True(Manager.PlayerCanMove());

        // After the second loss only 10 Bytes remain, below the price of 50. The click changes
        // nothing: the panel stays open with 0 lives.
        Run.Then("seconds 92\nclick " + Failure + "RebootButton\nseconds 1");
        Assert.True(Active(Failure));
        Assert.False(Manager.PlayerCanMove());
        Assert.Equal(new[] { 0, 10 }, new[] { Manager.GetPlayerLivesRemaining(), Profile.GetMoney() });
        Assert.Contains("scene MainframeSelectionScene", Run.Then("click " + Failure + "MainframeButton\nframes 3\nscene"));
        // Losing and then leaving for the map does not complete the node.
        Assert.False(Profile.HasCompletedMainframeNode(1, 1));
    }

    // Slot 1 signed in outside any scene, with the nodes completed.
    private List<RewardAndUnlockTranscript> SignedIn(string completed)
    {
        // Starts a run of the NoScene setup with an empty script, so the profile is prepared
        // outside any scene.
        Run.Run("NoScene", "");
        Prepare(completed, 0, null);
        return new List<RewardAndUnlockTranscript>();
    }

    private static string Records(List<RewardAndUnlockTranscript> transcript)
    {
        // Gives one entry per record: its type, then either the suit or the item and its program
        // count, such as "UnlockedSuitType ST_Juggernaut". An empty transcript gives "".
        return string.Join(", ", transcript.Select(r => r.RecordType + " " + (r.SuitType != ESuitType.ST_Default ? r.SuitType.ToString() : r.UnifiedInventoryItemID + " " + r.ProgramCount)));
    }

    /// <summary>
    /// Node 1 unlocks the Juggernaut and node 2 unlocks Electric Spark. Node 6 gives 2 Electric
    /// Spark charges unless it is already completed, and node 3 gives nothing.
    /// </summary>
    [Theory]
    [InlineData(1, 1, "", "UnlockedSuitType ST_Juggernaut")]
    [InlineData(1, 2, "", "UnlockedProgram Program_ElectricSpark 0")]
    [InlineData(1, 6, "", "RewardedProgram Program_ElectricSpark 2")]
    [InlineData(1, 6, "1-6", "")]
    [InlineData(1, 3, "", "")]
    public void ANodeUnlocksItsSuitOrProgramsOnceAndGivesItsProgramsOnTheFirstCompletionOnly(int mainframe, int node, string completed, string records)
    {
        List<RewardAndUnlockTranscript> transcript = SignedIn(completed);
        RewardManager.GiveRewardsForNodeCompletion(mainframe, node, null, Profile, transcript);
        Assert.Equal(records, Records(transcript));
        foreach (RewardAndUnlockTranscript record in transcript.Where(r => r.SuitType == ESuitType.ST_Default))
        {
            bool unlocked;
            int charges;
            Assert.True(Profile.GetInventoryUnlockAndCharges(record.UnifiedInventoryItemID, out unlocked, out charges));
            // An unlocked program is recorded with a count of 0 yet holds 1 charge. A rewarded
            // program holds exactly its recorded count.
            Assert.Equal(record.RecordType == ERewardUnlockTranscriptType.UnlockedProgram ? 1 : record.ProgramCount, charges);
        }
        transcript.Clear();
        // A second call on the same profile repeats no unlock. Program rewards may recur, because
        // nothing here marks the node complete between the calls.
        RewardManager.GiveRewardsForNodeCompletion(mainframe, node, null, Profile, transcript);
        Assert.DoesNotContain(transcript, r => r.RecordType != ERewardUnlockTranscriptType.RewardedProgram);
    }

    /// <summary>
    /// The Guardian at level 10 unlocks 5 attachments, each highlighted in the store. The
    /// Juggernaut at level 1 and the default suit unlock none.
    /// </summary>
    [Theory]
    [InlineData(ESuitType.ST_Juggernaut, 1, 0)]
    [InlineData(ESuitType.ST_Guardian, 10, 5)]
    [InlineData(ESuitType.ST_Default, 10, 0)]
    public void ASuitLevelUnlocksTheAttachmentsOfItsTierOnce(ESuitType suit, uint level, int attachments)
    {
        List<RewardAndUnlockTranscript> transcript = SignedIn("");
        RewardManager.GiveRewardsForSuitLevel(suit, level, Profile, transcript);
        Assert.Equal(attachments, transcript.Count(r => r.RecordType == ERewardUnlockTranscriptType.UnlockedSuitAttachment && Profile.IsItemHighlightedInStore(r.UnifiedInventoryItemID)));
        // The second call appends to the same transcript, so an unchanged count shows that nothing
        // was unlocked twice.
        RewardManager.GiveRewardsForSuitLevel(suit, level, Profile, transcript);
        Assert.Equal(attachments, transcript.Count);
    }

    /// <summary>
    /// The tiers here are 500 at level 1 and 1000 at level 2. So 1600 XP from level 1 fills 500 +
    /// 1000 and leaves 100 at level 3. From level 9 with 9990, 50 more reaches level 10 with
    /// nothing carried. At level 10, XP stays 0 with no level-up.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 100, 1, 100, false)]
    [InlineData(1, 480, 44, 2, 24, true)]
    [InlineData(1, 0, 1600, 3, 100, true)]
    [InlineData(9, 9990, 50, 10, 0, true)]
    [InlineData(10, 0, 50, 10, 0, false)]
    public void SuitXpFillsEachLevelsTierAndLevelsUpWithTheRestCarriedOver(uint level, uint xp, int given, uint endLevel, uint endXp, bool leveledUp)
    {
        List<RewardAndUnlockTranscript> transcript = SignedIn("");
        EquipJuggernaut(Profile, level, xp);
        SuitTypeXpAllocationSummary summary;
        HACK_SuitUnlockHelper.ApplySuitTypeXpAndLevelUps(ESuitType.ST_Juggernaut, given, Profile, transcript, out summary);
        SuitTypeSavedData suit;
        HACK_SuitUnlockHelper.GetSuitTypeSavedDataForSignedInPlayer(ESuitType.ST_Juggernaut, Profile, out suit);
        Assert.Equal(new[] { endLevel, endXp }, new[] { suit.LastSuitLevelUnlocked, suit.SuitTypeExpGainedCurrentLevel });
        Assert.Equal(leveledUp, summary.SuitTypeLeveledUp);
        // The transcript holds exactly one record, and it carries the same summary object that was
        // returned.
        Assert.Same(summary, transcript.Single().SuitXpRewardSummary);
    }

    /// <summary>
    /// With the default suit, node 2's reboot costs 70. A level-1 Juggernaut raises the cost to 91.
    /// </summary>
    [Theory]
    [InlineData(ESuitType.ST_Default, 1, 70)]
    [InlineData(ESuitType.ST_Juggernaut, 1, 91)]
    public void TheRebootCostsTheNodesBaseCostTimesTheSuitsModifier(ESuitType suit, uint level, int cost)
    {
        // Only the non-default case equips the Juggernaut.
        Enter("4-1 4-2 1-1", 0, 2, profile => { if (suit != ESuitType.ST_Default) EquipJuggernaut(profile, level, 0); });
        Assert.Equal(cost, Manager.GetNewLivesPurchaseCost());
    }
}
