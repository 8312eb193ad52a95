/*
 * Each test drives the player through PlayerRun from the app start or a story scene, then checks
 * the printed log lines, the scene names printed by "scene", and the profile JSON saved in the
 * prefs file. Two runs on the same PlayerRun share one prefs file, so a profile saved by the first
 * run is what the second run loads.
 */
using System.IO;
using Xunit;

// Jobs 1-3: the app start, the profile in PlayerPrefs, the story scenes.
public class StartTests
{
    [Fact]
    public void FirstRunShowsTheIntroStoryThenTheMapAndSavesTheProfileInTheBackground()
    {
        using (PlayerRun run = new PlayerRun())
        {
            // "scene" prints the current scene before and after the continue click, and the two
            // frames give the map time to load, so both the intro story and the map show up in the
            // output.
            string output = run.Run(GamePlayer.AppIntroScene, "scene\nclick StoryDisplay/ContinueButton\nframes 2\nscene\nquit");
            Assert.Contains("HACK_LoadSlot1() new ProfileData created Slot1Profile", output);
            Assert.Contains("Loading stan story intro", output);
            Assert.Contains("scene NGUI_StanStoryIntro", output);
            Assert.Contains("scene MainframeSelectionScene", output);
            // The profile is stored as a JSON string inside the prefs JSON, so its quotes appear
            // escaped in the file.
            Assert.Contains("\\\"sgic\\\":true", File.ReadAllText(run.PrefsPath));
        }
    }

    [Fact]
    public void SecondRunLoadsTheSavedProfileAndGoesToTheMap()
    {
        using (PlayerRun run = new PlayerRun())
        {
            run.Run(GamePlayer.AppIntroScene, "click StoryDisplay/ContinueButton\nframes 2\nquit");
            // This second run reads the prefs file that the first run saved.
            string output = run.Run(GamePlayer.AppIntroScene, "frames 2\nscene");
            Assert.Contains("HACK_LoadSlot1() ProfileData loaded Slot1Profile", output);
            Assert.Contains("Loading to mainframe", output);
            Assert.Contains("scene MainframeSelectionScene", output);
        }
    }

    [Fact]
    public void AProfileWithStoriesAndTutorialsDisabledShowsNoIntroStoryAndNoTutorial()
    {
        using (PlayerRun run = new PlayerRun())
        {
            // The profile is written by hand with both progression flags set true, so neither the
            // story nor the tutorial should show.
            File.WriteAllText(run.PrefsPath, "{\"adsfjha,sdf&E\": \"{\\\"PlayerName\\\":\\\"Slot1Profile\\\",\\\"TutorialProgression\\\":{\\\"tdis\\\":true},\\\"StoryDisplayProgression\\\":{\\\"sdis\\\":true}}\"}");
            string output = run.Run(GamePlayer.AppIntroScene, "frames 2\nscene");
            Assert.Contains("scene MainframeSelectionScene", output);
            Assert.False(HACK_ProfileManagerSingleton.Instance.ShouldShowTutorial(ETutorialId.Tutorial3));
        }
    }

    [Fact]
    public void AProfileThatIsNotJsonRunsTheFailurePath()
    {
        using (PlayerRun run = new PlayerRun())
        {
            // The outer prefs JSON is valid but the profile string inside it is not, and the run
            // still falls back to the intro story, as on a first start.
            File.WriteAllText(run.PrefsPath, "{\"adsfjha,sdf&E\": \"{not json\"}");
            string output = run.Run(GamePlayer.AppIntroScene, "scene");
            Assert.Contains("Profile parsed:False", output);
            Assert.Contains("Failed to load slot 1 profile that should have existed", output);
            Assert.Contains("scene NGUI_StanStoryIntro", output);
        }
    }

    [Theory]
    [InlineData("NGUI_StanStoryM1PreBoss", "AccessNodeLevel", "sm1pre")]
    [InlineData("NGUI_StanStoryM2PostBoss", "MainframeSelectionScene", "sm2post")]
    public void ContinueOnAStoryMarksItViewedAndLoadsTheNextScene(string story, string next, string savedKey)
    {
        using (PlayerRun run = new PlayerRun())
        {
            string output = run.Run(story, "click StoryDisplay/ContinueButton\nframes 2\nscene\nquit");
            Assert.Contains("scene " + next, output);
            // Each story's continue click saves its own viewed key as true in the profile.
            Assert.Contains("\\\"" + savedKey + "\\\":true", File.ReadAllText(run.PrefsPath));
        }
    }
}
