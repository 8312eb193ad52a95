/*
 * Opens each menu in a scene built by MenuScene and drives it through PlayerRun clicks, then
 * checks the recorded button, the objects left in the scene, the settings and the profile.
 * MenuScene registers a setup that builds the UI root, a looping music source and an opener whose
 * first-frame callback signs into slot 1 and opens the menu. Because of that, every script waits a
 * frame before its clicks. The string-table test uses no run.
 */
using System;
using UnityEngine;
using Xunit;

// The menus: three-button popups, the options menu, the help menu and the tutorials, through clicks on their views.
public class MenuTests : IDisposable
{
    /// <summary>
    /// One run per test, disposed by xUnit after it.
    /// </summary>
    private readonly PlayerRun Run = new PlayerRun();

    public void Dispose()
    {
        Run.Dispose();
    }

    // A scene with the NGUI root and looping music that, after its first frame, signs into profile slot 1 and opens a
    // menu, as a click on the map or in a game would.
    private static string MenuScene(string name, Action open)
    {
        // The setup is stored under the given name and replaced if the name is reused. Returning
        // the name lets the call be passed straight to Run.Run.
        Scenes.Setups[name] = () =>
        {
            Scenes.MenuRoot();
            // The options test reads this source's mute flag to see the music toggle act.
            Scenes.Root("Music").AddComponent<AudioSource>().loop = true;
            // Opening on the first frame puts the menu on a root that already exists, under a
            // signed-in profile.
            Scenes.Root("Opener").AddComponent<SceneEndStandIn>().OnFirstFrame = () =>
            {
                HACK_ProfileManagerSingleton.Instance.HACK_LoadSlot1();
                open();
            };
        };
        return name;
    }

    [Theory]
    [InlineData(false, "ButtonLeft", "YES", EPredefinedButtonType.Btn_Yes)]
    [InlineData(false, "ButtonRight", "NO", EPredefinedButtonType.Btn_No)]
    [InlineData(true, "ButtonCenter", "OK", EPredefinedButtonType.Btn_Ok)]
    public void PopupButtonRunsItsDelegateAndCloses(bool ok, string button, string caption, EPredefinedButtonType expected)
    {
        EPredefinedButtonType clicked = EPredefinedButtonType.Undefined;
        // The delegate stores the type of whichever button was clicked; Undefined stays if none
        // runs.
        Menu_ThreeButtonPopup.ButtonClickDelegate record = (menu, result, type) => clicked = type.PredefinedButtonType;
        string output = Run.Run(MenuScene("PopupScene", () =>
        {
            // The OK popup uses the center button; the Yes/No popup uses left (YES) and right
            // (NO).
            if (ok)
                HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsOK(null, "Title", "Body", record, true, true);
            else
                HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsYesNo(null, "Title", "Body", record, true);
        }), "frames 1\nlabels\nclick UI Root/ThreeButtonPopup(Clone)/" + button + "\nlabels");
        Assert.Contains("ThreeButtonPopup(Clone)/ScrollText/Body: Body", output);
        Assert.Contains(button + "/Label: " + caption, output);
        Assert.Equal(expected, clicked);
        // The popup is gone from the scene once its button runs.
        Assert.Null(Host.FindByPath("UI Root/ThreeButtonPopup(Clone)"));
    }

    [Fact]
    public void OptionsChangeTheSettingsWhichPersistInTheProfile()
    {
        string view = "click UI Root/PlayerOptionsAndSettings(Clone)/";
        string scene = MenuScene("OptionsScene", () => new GameObject("Options").AddComponent<Menu_PlayerOptionsAndSettings>().ShowMenu());
        // Each of the four toggles is clicked once, turning it off. The control list is opened and
        // Virtual Controls picked.
        Run.Run(scene, "frames 1\n" + view + "MusicToggle\n" + view + "SfxToggle\n" + view + "InvertMovementToggle\n" + view + "HudFingerIconsToggle\n"
            + view + "ControlTypeList\n" + view + "ControlTypeList/Drop-down List/Virtual Controls\n");
        // The music toggle mutes the scene's music source straight away, before the menu closes.
        Assert.True(Host.FindByPath("Music").GetComponent<AudioSource>().mute);
        // Closing then quitting ends the run, so the next Run.Run starts a new scene on the stored
        // settings.
        Run.Then(view + "CloseButton\nquit");

        // Two frames: one for the opener to show the menu, one for it to show the stored values.
        Run.Run(scene, "frames 2");
        // All five read false: the four toggled settings and touch-swipe control, replaced by
        // Virtual Controls.
        Assert.False(Game_SettingsBase.MusicEnabled() || Game_SettingsBase.SFXEnabled() || Game_SettingsBase.TouchSwipeInvertEnabled()
            || Game_SettingsBase.ContextSensitiveHudFingerIconsEnabled() || Game_SettingsBase.IsControlTypeTouchSwipeEnabled());
        Assert.False(Host.FindByPath("UI Root/PlayerOptionsAndSettings(Clone)/MusicToggle").GetComponent<UIToggle>().value);
        Assert.Equal("Virtual Controls", Host.FindByPath("UI Root/PlayerOptionsAndSettings(Clone)/ControlTypeList").GetComponent<UIPopupList>().value);
    }

    [Fact]
    public void HelpOpensATutorialInFrontThatClosesWithoutBeingMarkedViewed()
    {
        Run.Run(MenuScene("HelpScene", () => new GameObject("Help").AddComponent<Menu_Help>().ShowMenu()),
            "frames 1\nclick UI Root/HelpNavigator(Clone)/Tutorial12");
        UIPanel tutorial = Host.FindByPath("UI Root/TutorialSet12(Clone)").GetComponent<UIPanel>();
        // The tutorial's panel depth must be above the help panel's so it shows in front.
        Assert.True(tutorial.depth > Host.FindByPath("UI Root/HelpNavigator(Clone)").GetComponent<UIPanel>().depth);
        // The 1.1 s wait lets the tutorial finish closing before the help menu's own close is
        // clicked.
        Run.Then("click UI Root/TutorialSet12(Clone)/CloseButton\nseconds 1.1\nclick UI Root/HelpNavigator(Clone)/CloseButton\nframes 5");
        Assert.Null(Host.FindByPath("UI Root/TutorialSet12(Clone)"));
        Assert.Null(Host.FindByPath("UI Root/HelpNavigator(Clone)"));
        // Tutorial12 still counts as unviewed after being shown from help.
        Assert.True(HACK_ProfileManagerSingleton.Instance.ShouldShowTutorial(ETutorialId.Tutorial12));
    }

    [Fact]
    public void StringTableResolvesEveryTableIDAndCustomKeys()
    {
        // Every table ID must resolve to text other than its own enum name.
        foreach (EGameStringTableID id in Enum.GetValues(typeof(EGameStringTableID)))
            Assert.NotEqual(id.ToString(), new GameStringTableComboID(id).ResolveToString());
        Assert.Equal("Mainframe 2", Hack_StringTable.GetGameString(EGameStringTableID.Mainframe2Name));
        // A combo ID can also be built from a string key rather than a table ID.
        Assert.Equal("Incredible combo!", new GameStringTableComboID("Combo.25+").ResolveToString());
    }
}
