using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 4-8 and 10: the mainframe map, on profiles made by the game's own save code; the progression rules.
public class MapTests : IDisposable
{
    private const string View = "UI Root/MainframeNavigator(Clone)/";
    private const string Nav = "click " + View;
    private readonly PlayerRun Run = new PlayerRun();

    public void Dispose()
    {
        Run.Dispose();
    }

    // Signs into slot 1 with the nodes ("mainframe-node ...", the tutorial mainframe is 4) completed and the Bytes given.
    private static ProfileManager Profile(string completed, int money)
    {
        ProfileManager profile = HACK_ProfileManagerSingleton.Instance;
        profile.HACK_LoadSlot1();
        profile.DebugGiveMoney(money);
        foreach (string node in completed.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            profile.DEBUG_HACK_SetNodeToCompleted(int.Parse(node.Split('-')[0]), int.Parse(node.Split('-')[1]));
        }
        return profile;
    }

    // The map opened on such a profile, saved first, focused on the mainframe given, after its first frame.
    private string Map(string completed, int money, int mainframe, string script, Action<ProfileManager> more = null)
    {
        Scenes.Setups["PreparedProfile"] = () =>
        {
            ProfileManager profile = Profile(completed, money);
            profile.SetLastMainframeMenuFocusedID(mainframe);
            if (more != null)
            {
                more(profile);
            }
            profile.SaveSignedInProfile(true);
            Application.LoadLevel("MainframeSelectionScene");
        };
        return Run.Run("PreparedProfile", "frames 1\n" + script);
    }

    private static bool Active(string path)
    {
        GameObject go = Host.FindByPath(path);
        return go != null && go.activeInHierarchy;
    }

    private static string Text(string label)
    {
        return Host.FindByPath(View + label).GetComponent<UILabel>().text;
    }

    [Fact]
    public void MapTutorialsShowOnceAtTheirMomentsAreSavedAsViewedAndTheHelpMenuReopensThem()
    {
        Map("", 0, 0, "click UI Root/TutorialSet3(Clone)/CloseButton\nseconds 1.1\nquit");
        Assert.Contains("\\\"tvwd\\\":[\\\"Tutorial3\\\"]", File.ReadAllText(Run.PrefsPath));
        Map("1-1", 0, 1, "", profile => Attempt(1, 1, true));
        Assert.False(Active("UI Root/TutorialSet3(Clone)"));
        Assert.True(Active("UI Root/TutorialSet6(Clone)"));
        Run.Then(Nav + "HelpButton\nclick UI Root/HelpNavigator(Clone)/Tutorial3");
        Assert.True(Active("UI Root/TutorialSet3(Clone)"));
    }

    // What a game leaves for the map: the node attempted and whether it was beaten.
    private static void Attempt(int mainframe, int node, bool beaten)
    {
        MainframeNodeAttemptInfo.SetupForNodeAttempt(mainframe, node, null, 1, null);
        MainframeNodeAttemptInfo.ReportNodeAttemptResults(true, beaten, 0, 0, 0, null);
    }

    [Fact]
    public void LikingTheFacebookPageGives750BytesOnceAndHandsItsAddressToTheBrowser()
    {
        string output = Map("", 100, 0, Nav + "LikeFacebookButton\nclick UI Root/ThreeButtonPopup(Clone)/ButtonLeft\nquit");
        Assert.Contains("Application.OpenURL: http://m.facebook.com/SyratorGames", output);
        Assert.Contains("\\\"lmkat\\\":850", File.ReadAllText(Run.PrefsPath));
        Assert.Contains("click: no active object", Map("", 0, 0, Nav + "LikeFacebookButton"));
        Assert.Equal("850", Text("MoneyDisplay"));
    }

    [Fact]
    public void TheNavigatorOpensTheOptionsMenu()
    {
        Map("", 0, 0, Nav + "SettingsButton\nclick UI Root/PlayerOptionsAndSettings(Clone)/MusicToggle");
        Assert.False(Game_SettingsBase.MusicEnabled());
    }

    [Fact]
    public void TheReviewIsAskedForOnTheMapOnceThreeNodesWereBeaten()
    {
        Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(0, 4)
            .Select(i => Map("", 0, 0, "", profile => Attempt(4, 1, true)).Contains("ReviewRequest prompt")));
    }

    // The progression table on a profile with the nodes completed and the reward path bought.
    private MainframePlayerProgressionTable Progression(string completed, int rewardPath)
    {
        Run.Run("NoScene", "");
        ProfileManager profile = Profile(completed, 1500);
        Assert.True(rewardPath == 0 || profile.HACK_PurchaseRewardPathUnlock(rewardPath));
        MainframePlayerProgressionTable table = HACK_MainframePlayerProgressionTable.GetInstance();
        table.DeterminePlayerProgressionFromProfile(profile, true);
        return table;
    }

    [Theory]
    [InlineData("", 0, 4, 1, true)]
    [InlineData("", 0, 4, 2, false)]
    [InlineData("4-2", 0, 1, 1, true)]
    [InlineData("1-5", 0, 1, 6, false)]
    [InlineData("1-5", 1, 1, 6, true)]
    [InlineData("1-5", 0, 1, 7, true)]
    [InlineData("1-7", 0, 2, 1, true)]
    [InlineData("2-7", 3, 2, 8, true)]
    [InlineData("2-8", 0, 2, 9, false)]
    [InlineData("2-9", 0, 3, 1, true)]
    [InlineData("3-8", 5, 3, 9, true)]
    public void ANodeIsUnlockedByTheCompletionsAndTheRewardPathItsRulesName(string completed, int rewardPath, int mainframe, int node, bool unlocked)
    {
        MainframeNodePlayerStatus status;
        Assert.True(Progression(completed, rewardPath).GetMainframeNodePlayerStatusAsIntID(mainframe, node, out status));
        Assert.Equal(unlocked ? ENodeAvailability.Unlocked : ENodeAvailability.Locked, status.PlayerAvailability);
    }

    [Theory]
    [InlineData("", "Tutorial1 Node1")]
    [InlineData("4-1 4-2", "Mainframe1 Node1")]
    [InlineData("4-1 4-2 1-1 1-2 1-3 1-4 1-5", "Mainframe1 Node7")]
    [InlineData("4-1 4-2 1-1 1-2 1-3 1-4 1-5 1-7", "Mainframe2 Node1")]
    public void TheSuggestedNodeIsTheFirstUnlockedUncompletedNodeThatIsNoRewardNode(string completed, string suggested)
    {
        MainframeNodePlayerStatus next = Progression(completed, 0).GetNextNodePlayerShouldAttempt();
        Assert.Equal(suggested, next.MainframeID + " " + next.NodeID);
    }
}
