/*
 * Runs the end-of-game sequence and a debug pause panel. Win and zero-lives notifications,
 * subscribed in Awake and removed in OnDestroy, start a coroutine. That coroutine waits, plays the
 * reward presentation on a win, runs any tutorial step from the game manager, then finds and shows
 * either the win summary or the failure menu. The component disables itself in Start;
 * ShowPauseMenu turns it back on and raises DisplayPauseMenu, and ClosePauseMenu unpauses the game
 * and reverses both. DrawNastyPauseMenu draws the debug toggles and, while the touch tweaker is
 * open, hands input to a separate window.
 */
using UnityEngine;
using System.Collections;

public class PlaceholderPauseMenu : CoreMonoBehaviour
{
    /// <summary>
    /// Optional background for the panel box, applied only if it is a Texture2D.
    /// </summary>
    public Texture BGTex;
    private GameManagerStandard MyGameManager;
    private bool DisplayPauseMenu;
    private PlaceholderHUD MyPlaceholderHUD;
    /// <summary>
    /// Can be left unset. The win path then searches the scene for a RewardPresentationManager and
    /// keeps what it finds.
    /// </summary>
    public RewardPresentationManager RewardDisplayer;
    /// <summary>
    /// Seconds waited on a win before the reward presentation starts. It adds to the timeDelay wait
    /// that follows.
    /// </summary>
    protected float GameOverWinPauseBeforeRewardDisplay = 2.5f;

    public GUIStyle PauseMenuBoxStyle;
    /// <summary>
    /// Set once PauseMenuBoxStyle has been rebuilt from the skin, so the style is replaced only on
    /// the first draw.
    /// </summary>
    private bool boxstyleinit;

    private bool ShowTouchVariableTweakerWindow;
    /// <summary>
    /// Fixed ID passed to both GUI.Window and GUI.FocusWindow; the two calls must use the same
    /// value.
    /// </summary>
    private int GUI_ID_TouchVariableTweakerWindow = 1;
    /// <summary>
    /// Starts zero-sized. A height of 0 tells DrawNastyPauseMenu to compute it on first draw.
    /// </summary>
    private Rect tweakerRect = new Rect();
    private BoardControllerPrototype ControllerForInputTweaker;

    protected override void Awake()
    {
        base.Awake();

        RegisterForNotificationEvents();
    }

    protected override void Start()
    {
        base.Start();
        MyGameManager = GetComponent<GameManagerStandard>();

        if (MyGameManager == null)
        {
            Debug.LogWarning("Unable to link to GameManagerStandard");
        }

        // Stays off until ShowPauseMenu is called.
        enabled = false;
    }

    private void OnDestroy()
    {
        UnRegisterForNotificationEvents();
    }

    private void RegisterForNotificationEvents()
    {
        Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_EndGameWithWin, MyNotificationCallback);
        Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_PlayerLifeCountZero, MyNotificationCallback);
    }

    private void UnRegisterForNotificationEvents()
    {
        Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_EndGameWithWin, MyNotificationCallback);
        Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_PlayerLifeCountZero, MyNotificationCallback);
    }

    protected void MyNotificationCallback(string category, Component sender, NMEventArgs e)
    {
        if (category == GeneralEvents.Notification_EndGameWithWin)
        {

            // Throws if this category arrives with a different args type. The win args carry the
            // RewardTranscript used by both the reward display and the win summary.
            NotificationEndGameWithWinArgs winningArgs = (NotificationEndGameWithWinArgs)e;

            // Both outcomes pass a 1-second final delay. With defaults, a win shows its menu after
            // 2.5 s, plus the reward presentation, plus 1 s, plus any tutorial step.
            StartCoroutine(ShowGameOverMenuDelayed(1.0f, true, winningArgs));
        }
        else if (category == GeneralEvents.Notification_PlayerLifeCountZero)
        {
            StartCoroutine(ShowGameOverMenuDelayed(1.0f, false, null));
        }
        else
        {
            Debug.LogWarning("Unhandled Notification for category (" + category + ")");
        }
    }

    /// <summary>
    /// This shows the main menu a delay - meant so the "Game Over" can be visible for a moment before 
    /// it pops up
    /// </summary>
    /// <param name="timeDelay"></param>
    /// <returns></returns>
    private IEnumerator ShowGameOverMenuDelayed(float timeDelay, bool won, NotificationEndGameWithWinArgs args)
    {
        if (won == true)
        {
            yield return new WaitForSeconds(GameOverWinPauseBeforeRewardDisplay);
            
            if ( RewardDisplayer == null )
            {
                RewardDisplayer = FindObjectOfType(typeof(RewardPresentationManager)) as RewardPresentationManager;
            }

            if ( RewardDisplayer != null )
            {
                if ( args != null )
                {
                    Debug.Log("reward displayer found, starting display");
                    // Yielding on the nested coroutine holds this sequence until the reward
                    // presentation finishes.
                    yield return StartCoroutine(RewardDisplayer.StartRewardPresentationForStuff(args.RewardTranscript));
                    Debug.Log("Reward display complete");
                }
                else 
                {
                    Debug.Log("No Game win args, will not display reward transcript info");
                }
            }
            else 
            {
                Debug.LogError("unable to find a RewardPresentationManager");
            }
        }
        // Applies to wins and losses alike. A loss reaches this point at once and waits only this
        // delay.
        yield return new WaitForSeconds(timeDelay);

        if (MyGameManager.TutorialHelper != null)
        {
            ProfileManager playerProfile = HACK_ProfileManagerSingleton.Instance;
            // Awaited like the reward display, so the end menu stays hidden until the tutorial
            // step ends.
            yield return StartCoroutine(MyGameManager.TutorialHelper.ShowTutorialBeforeCompletion(won, playerProfile, args));
        }

        // Only the flag is cleared here. Unlike ClosePauseMenu, it leaves enabled and the game's
        // pause state as they are.
        if (DisplayPauseMenu)
        {
            DisplayPauseMenu = false;
        }

        if (won == false)
        {
            // The end menus are located by type in the scene at this moment rather than held as
            // fields.
            Menu_GameOverFailure failure = FindObjectOfType(typeof(Menu_GameOverFailure)) as Menu_GameOverFailure;
            failure.ShowMenu(MyGameManager);
        }
        else
        {
            Menu_GameOverWinSummary winning = FindObjectOfType(typeof(Menu_GameOverWinSummary)) as Menu_GameOverWinSummary;
            winning.ShowMenu(MyGameManager, args.RewardTranscript);
        }
    }

    /// <summary>
    /// Sets the HUD that the debug info button toggles.
    /// </summary>
    public void HACK_SetPlaceholderHUD(PlaceholderHUD newhud)
    {
        MyPlaceholderHUD = newhud;
    }

    public void ShowPauseMenu()
    {
        // Only shows the menu and makes no pause call itself, while ClosePauseMenu does call
        // UnpauseGame.
        enabled = true;
        DisplayPauseMenu = true;
    }

    private void ClosePauseMenu()
    {
        // The flag makes repeated calls do nothing. Only the first call unpauses with the
        // "Pause_Menu_Open" tag and disables the component.
        if (DisplayPauseMenu)
        {
            MyGameManager.UnpauseGame("Pause_Menu_Open");
            enabled = false;
            DisplayPauseMenu = false;
        }
    }

    private void DrawNastyPauseMenu()
    {
        // A default Rect has height 0, so this runs on the first draw only. After that the window
        // keeps its first size.
        if(tweakerRect.height == 0)
        {
            tweakerRect = UIHelpers.RectByScreenPct(0.25f, 0.1f, 0.5f, 0.8f);
        }

        if (!boxstyleinit)
        {
            // GUI.skin is only usable during GUI calls, so the copy of the skin's "box" style is
            // made here on the first draw rather than in Awake.
            PauseMenuBoxStyle = new GUIStyle(GUI.skin.GetStyle("box"));
            boxstyleinit = true;
            if (BGTex as Texture2D != null)
            {
                PauseMenuBoxStyle.normal.background = BGTex as Texture2D;
            }
        }
        GUI.Box(UIHelpers.RectByScreenPct(0.2f, 0.05f, 0.6f, 0.9f), "Pause Menu", PauseMenuBoxStyle);

        float xleft = 0.35f;
        float ytop = 0.1f;
        float width = 0.3f;
        float yheight = 0.075f;

        if (ShowTouchVariableTweakerWindow)
        {
            // The window is drawn before the buttons and given focus so it stays in front of the
            // panel while open.
            GUI.Window(GUI_ID_TouchVariableTweakerWindow, tweakerRect, HACK_DrawTouchInputTweakerWindow, "Touch Input Tweaker", PauseMenuBoxStyle);
            GUI.FocusWindow(GUI_ID_TouchVariableTweakerWindow);
        }

        //view pause menu stuff (touch tweaker)
        if(ShowTouchVariableTweakerWindow)
        {
            // With the tweaker open, this greys out and blocks every panel button below until
            // GUI.enabled is reset at the end.
            GUI.enabled = false;
        }

        //display
        if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), "Resume"))
        {
            ClosePauseMenu();
        }
        ytop += yheight;

        string toggleshapetimerpausebutton;
        // Each toggle label names the action a click would take, so it reads the opposite of the
        // current state. Example: while the drop timer runs, the button offers to turn it off.
        if (MyGameManager.HACK_GetShapeDropTimer().GetDebugTimerPaused() == false)
        {
            toggleshapetimerpausebutton = "Debug: Set Drop Timer Off";
        }
        else
        {
            toggleshapetimerpausebutton = "Debug: Set Drop Timer On";
        }
        if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), toggleshapetimerpausebutton))
        {
            MyGameManager.HACK_GetShapeDropTimer().DEBUG_ToggleDebugIsTimerPaused();
        }
        ytop += yheight;

        //toggle life loss
        string toggleLifeLoss;
        if (DebugSettings.NoLifeLoss)
        {
            toggleLifeLoss = "Debug: Turn Life Loss On";
        }
        else
        {
            toggleLifeLoss = "Debug: Turn Life Loss Off";
        }
        if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), toggleLifeLoss))
        {
            // Life loss is flipped through the game manager, while the cooldown and touch-input
            // flags below are flipped directly on DebugSettings.
            MyGameManager.HACK_ToggleNoLifeLoss();
        }
        ytop += yheight;

        if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), "Debug: Restart Drop Timer"))
        {
            MyGameManager.HACK_RestartShapeDropTimer();
        }
        ytop += yheight;

        //toggle ability cooldowns
        string toggleAbilityCooldowns;
        if (DebugSettings.NoPlayerAbilityCooldowns)
        {
            toggleAbilityCooldowns = "Debug: Turn Ability Cooldowns On";
        }
        else
        {
            toggleAbilityCooldowns = "Debug: Turn Ability Cooldowns Off";
        }
        if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), toggleAbilityCooldowns))
        {
            DebugSettings.NoPlayerAbilityCooldowns = !DebugSettings.NoPlayerAbilityCooldowns;
        }
        ytop += yheight;

        //toggle touch input
        string toggleTouchInputString;
        if (DebugSettings.TouchInputEnabled == false)
        {
            toggleTouchInputString = "Debug: Turn Touch Input On";
        }
        else
        {
            toggleTouchInputString = "Debug: Turn Touch Input Off";
        }
        if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), toggleTouchInputString))
        {
            DebugSettings.TouchInputEnabled = !DebugSettings.TouchInputEnabled;
        }
        ytop += yheight;

        //edit touch input values
        string touchInputVariableWindowOpenString;
        touchInputVariableWindowOpenString = "Open Touch Variable Tweaker";
        if(GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), touchInputVariableWindowOpenString))
        {
            //open window
            ShowTouchVariableTweakerWindow = true;
        }
        ytop += yheight;

        //cycle shader LOD level
        string currentShaderLOD = string.Empty;
    
        // The shader is looked up by name on every draw and its maximumLOD is shown as the label.
        // The button sits at x 0.05 on the same row as the next button, because ytop is not
        // advanced after it.
        Shader MainShader = Shader.Find("SYRATOR/SexyTimeSurface Illum Specular");
        currentShaderLOD = "LOD: " + MainShader.maximumLOD;
    
        bool clicked = GUI.Button(UIHelpers.RectByScreenPct(xleft - width, ytop, width, yheight), currentShaderLOD);
        
        if (clicked)
        {
            // Click cycle: -1 becomes 400, 400 becomes 350, and 350 or any other value goes back
            // to -1.
            if (MainShader.maximumLOD == -1)
            {
                MainShader.maximumLOD = 400;
            }
            else if (MainShader.maximumLOD == 400)
            {
                MainShader.maximumLOD = 350;
            }
            else
            {
                MainShader.maximumLOD = -1;
            }
        }
    
        if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), "Debug: Open End game menu"))
        {
            Debug.LogWarning("Debug: Open End game menu - Doesn't work because game is paused");
            // Starts the win sequence with null args and a 2-second final delay.
            StartCoroutine(ShowGameOverMenuDelayed(2.0f, true, null));
        }
        ytop += yheight;

        string debugInfoString = string.Empty;
        if (MyPlaceholderHUD != null)
        {

            // Toggling the HUD's enabled flag is what makes PlaceholderHUD draw. If
            // HACK_SetPlaceholderHUD was never called, the button only reads "No PlaceholderHUD
            // found" and does nothing.
            if (!MyPlaceholderHUD.enabled)
            {
                debugInfoString = "Debug: Turn Debug Info On";
            }
            else
            {
                debugInfoString = "Debug: Turn Debug Info Off";
            }
        }
        else
        {
            debugInfoString = "No PlaceholderHUD found";
        }
        if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), debugInfoString))
        {
            if (MyPlaceholderHUD != null)
            {
                MyPlaceholderHUD.enabled = !MyPlaceholderHUD.enabled;
            }
        }
        ytop += yheight;

        if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), "Restart Level"))
        {
            MyGameManager.RestartCurrentAttempt();
        }
        ytop += yheight;

        if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), "Main Menu"))
        {
            // LeavingLevelEarly runs before the mainframe selection scene load begins.
            MyGameManager.LeavingLevelEarly();
            MyGameManager.BeginLoadMainframeSelectionScene(true);
        }
        ytop += yheight;

        // Searched for on every draw. When absent, the button below is greyed out and says so.
        ShapeProxyOcclusionCulling cullingObject = FindObjectOfType(typeof(ShapeProxyOcclusionCulling)) as ShapeProxyOcclusionCulling;
        string showCullingString;

        if (cullingObject != null)
        {
            if (DebugSettings.ShapeCullingEnabled)
            {
                showCullingString = "turn shape culling off";
            }
            else
            {
                showCullingString = "turn shape culling on";
            }
        }
        else
        {
            showCullingString = "no culling object found";
            GUI.enabled = false;
        }

        if (GUI.Button(UIHelpers.RectByScreenPct(xleft, ytop, width, yheight), showCullingString))
        {
            DebugSettings.ShapeCullingEnabled = !DebugSettings.ShapeCullingEnabled;
        }
        // Restores GUI.enabled so neither the tweaker gate nor the missing-culling gate carries
        // into later GUI code.
        GUI.enabled = true;

        GUI.enabled = true;
    }

    private void HACK_DrawTouchInputTweakerWindow(int id)
    {
        // Fetched once and cached. Later draws skip GetComponent unless it came back null.
        if (ControllerForInputTweaker == null)
        {
            //for now, always just grab the first component with script
            //this is meant to stop the building UI from continually fetching this component every time
            ControllerForInputTweaker = GetComponent<BoardControllerPrototype>();
        }

        if (ControllerForInputTweaker != null)
        {
            // The controller draws its own touch settings inside the given rect.
            ControllerForInputTweaker.TouchInputVariableTweakerWindow(tweakerRect);
        }

        // Close is placed by fractions of tweakerRect: 20% in, 90% down, 60% wide and 10% tall.
        if (GUI.Button(UIHelpers.RectByRectPct(0.2f, 0.9f, 0.6f, 0.1f, tweakerRect), "Close"))
        {
            ShowTouchVariableTweakerWindow = false;
        }
    }
}
