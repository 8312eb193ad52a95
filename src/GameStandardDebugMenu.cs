/*
 * In-game IMGUI debug menu: a fixed button toggles a scrollable panel of switches for shared
 * DebugSettings flags and for game manager timers, restart and exit. Start finds the game manager
 * and placeholder HUD by type, then disables the component because DebugMenuInitiallyActive is
 * false. OnGUI therefore stays off until something enables it, such as ToggleDebugMenu(true),
 * which does so only in the editor. Opening the panel pushes this component onto
 * Engine_MenuController's stack, and closing it pops the panel only if it is still the current
 * menu. A separate touch input tweaker window blocks the panel while it is open.
 */
using UnityEngine;

public class GameStandardDebugMenu : CoreMonoBehaviour, IMenuInterface
{
	public GUIStyle vertScrollThumb;
	public GUIStyle vertScrollBack;
	public GUIStyle PauseMenuBoxStyle;
	
	/// <summary>
	/// Styles and the display area are built lazily in the first OnGUI, where GUI.skin and other
	/// GUI calls are valid.
	/// </summary>
	private bool StylesInit = false;
	private Vector2 ScrollPos = new Vector2(0f, 0f);
	private Rect DisplayArea;
	private bool DisplayAreaInit;
	public Texture BGTex;
	
	private GameManagerStandard MyGameManager = null;
	private PlaceholderHUD MyPlaceholderHUD = null;
	
	/// <summary>
	/// IsDrawingDebugMenu controls the panel; DebugMenuInitiallyActive controls whether the
	/// component, and with it the toggle button, runs at all.
	/// </summary>
	private bool IsDrawingDebugMenu = false;
	private bool DebugMenuInitiallyActive = false;
	
	private bool ShowTouchVariableTweakerWindow = false;
	
	protected override void Start()
	{
		base.Start();
		
		MyGameManager = FindObjectOfType(typeof(GameManagerStandard)) as GameManagerStandard;
		if(MyGameManager == null)
		{
			Debug.LogWarning("Unable to link to GameManagerStandard");
		}
		
		MyPlaceholderHUD = FindObjectOfType(typeof(PlaceholderHUD)) as PlaceholderHUD;
		if(MyPlaceholderHUD == null)
		{
			Debug.LogWarning("Unable to link to PlaceholderHUD for debug menu");
		}
		
		// Disables the component, so OnGUI stops being called until it is enabled again.
		enabled = DebugMenuInitiallyActive;
	}
	
	private void OnGUI()
	{
		// Computed once from screen percentages, so later screen size changes are not picked up.
		if(DisplayAreaInit == false)
		{
			DisplayArea = UIHelpers.RectByScreenPct(.25f, .1f, .5f, .8f);
			DisplayAreaInit = true;
		}
		
		if(StylesInit == false)
		{
			// These unconditionally replace whatever styles were assigned to the public fields in
			// the inspector.
			vertScrollThumb = GUI.skin.verticalScrollbarThumb;
			vertScrollBack = GUI.skin.verticalScrollbar;
			
			PauseMenuBoxStyle = new GUIStyle(GUI.skin.GetStyle("box"));
			// BGTex replaces the box background only when it is actually a Texture2D.
			if(BGTex as Texture2D != null)
			{
				PauseMenuBoxStyle.normal.background = BGTex as Texture2D;
			}
			
			StylesInit = true;
		}
		
		// The panel is drawn before the toggle button, which stays on screen whether or not the
		// panel is open.
		if(IsDrawingDebugMenu)
		{
			DrawDebugMenu();
		}
		
		string btnText = null;
		if(IsDrawingDebugMenu)
		{
			btnText = "Hide Debug Menu";
		}
		else
		{
			btnText = "Show Debug Menu";
		}
		
		if(GUI.Button(UIHelpers.RectByScreenPct(.05f, .45f, .2f, .1f), btnText))
		{
			ToggleIsDrawingDebugMenu();
		}
	}
	
	/// <summary>
	/// On close, the menu is popped only when this object is the top menu, so a menu opened on top
	/// of it is left in place.
	/// </summary>
	private void ToggleIsDrawingDebugMenu()
	{
		IsDrawingDebugMenu = !IsDrawingDebugMenu;
		
		if(IsDrawingDebugMenu)
		{
			Engine_MenuController.OpenMenu(MyGameObject, this, true, false);
		}
		else
		{
			if(Engine_MenuController.IsCurrentMenu(MyGameObject))
			{
				Engine_MenuController.CloseCurrentMenu(true);
			}
		}
	}
	
	/// <summary>
	/// Enabling is limited to the editor, while disabling works anywhere. This changes the
	/// component's enabled state, not IsDrawingDebugMenu.
	/// </summary>
	public void ToggleDebugMenu(bool show)
	{
		if(show)
		{
			if(Application.isEditor)
			{
				enabled = true;
			}
		}
		else
		{
			enabled = false;
		}
	}
	
#region IMenuResponder
	/// <summary>
	/// The menu controller callbacks are empty; open and closed state lives in IsDrawingDebugMenu.
	/// </summary>
	public void MenuOpened() {}
	public void NewMenuOpenedLostFocus(IMenuInterface newMenuResponder, bool TurnOffCurrentMenu){}
	public void MenuClosed() {}
	public void PreviousMenuClosedGainedFocus(bool ActivateNewCurrentMenu) {}
	public virtual Component GetMenuInterfaceImplementer()		{ return this; }
	/// <summary>
	/// Every swap request is refused with a log line.
	/// </summary>
	public virtual bool CanSwapMenuStackPositionsWithMenu(IMenuInterface swapPartner)
	{
		Debug.Log(name + " " + GetType() + " Doesn't support menu stack position swapping");
		return false;
	}
	
	public virtual void MenuStackPositionSwapped(int oldStackPosition, int newStackPosition, IMenuInterface swapPartner, 
											 																bool isNewCurrentMenu)
	{
		Debug.Log(name + " " + GetType() + " Doesn't support menu stack position swapping");
	}
#endregion


	private void DrawDebugMenu()
	{
		// While the flag is set, the tweaker window is drawn and focused on every frame; its
		// contents come from HACK_DrawTouchInputTweakerWindow.
		if(ShowTouchVariableTweakerWindow)
		{
			GUI.Window(GUI_ID_TouchVariableTweakerWindow, tweakerRect, HACK_DrawTouchInputTweakerWindow, 
					"Touch Input Tweaker", PauseMenuBoxStyle);
			GUI.FocusWindow(GUI_ID_TouchVariableTweakerWindow);
		}
		
		if(ShowTouchVariableTweakerWindow)
		{
			GUI.enabled = false; //stops us from moving with debug menu and lets us focus on tweaker
		}
		GUILayout.BeginArea(DisplayArea, string.Empty, PauseMenuBoxStyle);
		ScrollPos = GUILayout.BeginScrollView(ScrollPos);
		// Buttons are at least a tenth of the screen height tall, e.g. 108 px on a 1080 px screen.
		GUILayoutOption btnHeight = GUILayout.MinHeight(.1f * Screen.height);
		
		string deRunText;
		// Each toggle label names the action a press would take, so it shows the opposite of the
		// current state.
		if(!MyGameManager.HACK_GetShapeDropTimer().GetDebugTimerPaused())
		{
			deRunText = "Debug: Set Drop Timer Off";
		}
		else
		{
			deRunText = "Debug: Set Drop Timer On";
		}
		if(GUILayout.Button(deRunText, btnHeight))
		{
			MyGameManager.HACK_GetShapeDropTimer().DEBUG_ToggleDebugIsTimerPaused();
		}
		
		string deNoLifeLossText;
		if(DebugSettings.NoLifeLoss)
		{
			deNoLifeLossText = "Debug: Turn Life Loss On";
		}
		else
		{
			deNoLifeLossText = "Debug: Turn Life Loss Off";
		}
		if(GUILayout.Button(deNoLifeLossText, btnHeight))
		{
			MyGameManager.HACK_ToggleNoLifeLoss();
		}
		
		if(GUILayout.Button("Debug: Restart Drop Timer", btnHeight))
		{
			MyGameManager.HACK_RestartShapeDropTimer();
		}
		
		
		string noCooldownText;
		if(DebugSettings.NoPlayerAbilityCooldowns)
		{
			noCooldownText = "Debug: Turn Ability Cooldowns On";
		}
		else
		{
			noCooldownText = "Debug: Turn Ability Cooldowns Off";
		}
		if(GUILayout.Button(noCooldownText, btnHeight))
		{
			DebugSettings.NoPlayerAbilityCooldowns = !DebugSettings.NoPlayerAbilityCooldowns;
		}
		
		
		string noProgramChargeText;
		if(DebugSettings.NoProgramChargeConsumption)
		{
			noProgramChargeText = "Debug:Turn Program Charge Use On";
		}
		else
		{
			noProgramChargeText = "Debug:Turn Program Charge Use Off";
		}
		if(GUILayout.Button(noProgramChargeText, btnHeight))
		{
			DebugSettings.NoProgramChargeConsumption = !DebugSettings.NoProgramChargeConsumption;
		}
		
		string turnTouchInputOffText;
		if(DebugSettings.TouchInputEnabled)
		{
			turnTouchInputOffText = "Debug: Turn Touch Input Off";
		}
		else
		{
			turnTouchInputOffText = "Debug: Turn Touch Input On";
		}
		if(GUILayout.Button(turnTouchInputOffText, btnHeight))
		{
			DebugSettings.TouchInputEnabled = !DebugSettings.TouchInputEnabled;
		}
		
		string openTouchVariableTweakerText = "Open Touch Variable Tweaker";
		if(GUILayout.Button(openTouchVariableTweakerText, btnHeight))
		{
			ShowTouchVariableTweakerWindow = true;
		}
		
		string shaderLODBtnText = null;
		// When the shader is loaded, its LOD cycles from -1 to 400 to 350 and back to -1, and any
		// other value also returns to -1. If the shader is not found, the button is left out.
		Shader targetShader = Shader.Find("SYRATOR/SexyTimeSurface Illum Specular");
		if(targetShader != null)
		{
			shaderLODBtnText = "Shader LOD: " + targetShader.maximumLOD;
			bool wasShaderLODBtnPressed = GUILayout.Button(shaderLODBtnText, btnHeight);
			if(wasShaderLODBtnPressed)
			{
				if(targetShader.maximumLOD == -1)
				{
					targetShader.maximumLOD = 400;
				}
				else if(targetShader.maximumLOD == 400)
				{
					targetShader.maximumLOD = 350;
				}
				else
				{
					targetShader.maximumLOD = -1;
				}
			}
		}
		
		
		string showDebugInfoBtnText = string.Empty;
		// Toggling the HUD's enabled flag shows or hides its debug info; with no HUD the button
		// still draws but does nothing.
		if(MyPlaceholderHUD != null)
		{
			if(MyPlaceholderHUD.enabled)
			{
				showDebugInfoBtnText = "Debug: Turn Debug Info Off";
			}
			else
			{
				showDebugInfoBtnText = "Debug: Turn Debug Info On";
			}
		}
		else
		{
			showDebugInfoBtnText = "No PlaceholderHUD found";
		}
		bool showDebugInfoBtnPressed = GUILayout.Button(showDebugInfoBtnText, btnHeight);
		if(showDebugInfoBtnPressed)
		{
			if(MyPlaceholderHUD != null)
			{
				MyPlaceholderHUD.enabled = !MyPlaceholderHUD.enabled;
			}
		}
		
				
		bool isRestartBtnPressed = GUILayout.Button("Restart Level", btnHeight);
		if(isRestartBtnPressed)
		{
			MyGameManager.RestartCurrentAttempt();
		}
				
		bool isMainMenuBtnPressed = GUILayout.Button("Main Menu", btnHeight);
		if(isMainMenuBtnPressed)
		{
			// LeavingLevelEarly is called before the scene load is requested.
			MyGameManager.LeavingLevelEarly();
			MyGameManager.BeginLoadMainframeSelectionScene(true);
		}
				
		// GUI.enabled is saved and restored because it is forced false when no
		// ShapeProxyOcclusionCulling exists; this greys out only the culling button. The lookup
		// repeats on every GUI pass.
		bool tmpGuiEnabled = GUI.enabled;
		ShapeProxyOcclusionCulling proxyCullingScript = FindObjectOfType(typeof(ShapeProxyOcclusionCulling)) as ShapeProxyOcclusionCulling;
		string btnText;
		if(proxyCullingScript != null)
		{
			if(DebugSettings.ShapeCullingEnabled)
			{
				btnText = "turn shape culling off";
			}
			else
			{
				btnText = "turn shape culling on";
			}
		}
		else
		{
			btnText = "no culling object found";
			GUI.enabled = false;
		}
		
		if(GUILayout.Button(btnText, btnHeight))
		{
			DebugSettings.ShapeCullingEnabled = !DebugSettings.ShapeCullingEnabled;
		}
		GUI.enabled = tmpGuiEnabled;
		
		// Close sits outside the scroll view, so it stays reachable however far the list is
		// scrolled.
		GUILayout.EndScrollView();
		GUILayout.Space(20f);
		
		if(GUILayout.Button("Close", btnHeight))
		{
			ToggleIsDrawingDebugMenu();
		}
		
		GUILayout.EndArea();
	}
	
	
	/// <summary>
	/// A zero height marks tweakerRect as unset; the rect is filled in once and reused by later
	/// GUI.Window calls.
	/// </summary>
	private void HACK_DrawTouchInputTweakerWindow(int id)
	{
		if(tweakerRect.height == 0)
		{
			tweakerRect = UIHelpers.RectByScreenPct(.25f, .1f, .5f, .8f);
		}
		
		// Once found, the controller is cached; the lookup repeats on each call while none is
		// attached to this GameObject.
		if(ControllerForInputTweaker == null)
		{
			ControllerForInputTweaker = GetComponent<BoardControllerPrototype>();
		}
		
		if(ControllerForInputTweaker != null)
		{
			ControllerForInputTweaker.TouchInputVariableTweakerWindow(tweakerRect);
		}
		
		// Clearing the flag stops drawing the window and stops disabling the panel on the next GUI
		// pass.
		if(GUI.Button(UIHelpers.RectByRectPct(.2f, .9f, .6f, .1f, tweakerRect), "Close Tweaker"))
		{
			ShowTouchVariableTweakerWindow = false;
		}
	}
	
	
	#region Touch Input Tweaker
	/// <summary>
	/// Passed to both GUI.Window and GUI.FocusWindow, so focus targets this window; IMGUI window
	/// IDs must not clash with other windows shown at the same time.
	/// </summary>
	private int GUI_ID_TouchVariableTweakerWindow = 1;
	private Rect tweakerRect = new Rect();
	private BoardControllerPrototype ControllerForInputTweaker;
	#endregion
}
