/*
 * Runs the in-game HUD: it builds an NGUI menu from a prefab, polls the game manager and drop
 * timer each frame to refresh the score, timer, lives, program and progress widgets, and spawns
 * short-lived animated labels for points, combos, added time and info messages. Start has to run
 * in order: the menu is instantiated, this HUD is handed to the bridge, every widget is fetched by
 * string key from the menu's GameObjRefHolder, and then the board controller and game manager are
 * taken from this GameObject. Cached "Old" values mean a label is only rewritten when its value
 * changes. Notifications are registered in Awake and removed in OnDestroy. They all go through one
 * callback that dispatches by category and feeds a throttled message queue, which Update drains.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Needs BoardControllerPrototype and GameManagerStandard on the same GameObject. The public widget
/// fields are overwritten at Start from the instantiated menu, so any values set in the inspector
/// are replaced.
/// </summary>
public class Game_HUD_Standard : CoreMonoBehaviour
{
	#region Public UI References

	// UI prefab
	public GameObject Menu_Prefab 							= null;
	/// <summary>
	/// Replaced by the instance created in CreateMenu when Menu_Prefab is set. LinkToBridge and
	/// LinkToMenuElements both read the GameObjRefHolder from it.
	/// </summary>
	public GameObject Menu_Root								= null;
	/// <summary>
	/// This field and every widget field below it up to the combo and context icons are reassigned
	/// from string keys in LinkToMenuElements.
	/// </summary>
	public GameObject ScreenControlsParentGo				= null;
	/// <summary>
	/// Shown only while player one has a program equipped; UpdateHUDValues toggles it every frame.
	/// </summary>
	public GameObject ActiveInventory1ParentGo				= null; 
	public UIButton Btn_Pause								= null;
	public UILabel Label_DropTimer							= null;
	public UILabel Label_ScoreCounter						= null;
	public UISprite Sprite_LifeLost1						= null;
	public UISprite Sprite_LifeLost2						= null;
	public UISprite Sprite_LifeLost3						= null;
	public UISprite Sprite_LifeRemaining1					= null;
	public UISprite Sprite_LifeRemaining2					= null;
	public UISprite Sprite_LifeRemaining3					= null;
	/// <summary>
	/// Shows the equipped program's icon. Its fill amount is 1 when the program is ready and the
	/// cooldown progress while it recharges.
	/// </summary>
	public UIFilledTexture Img_ActiveProgramIcon			= null;
	public UILabel Label_ProgramCharges						= null;
	/// <summary>
	/// Never shown itself. It is cloned for each floating points or added-time label, and the
	/// clones sit at its local transform under its parent.
	/// </summary>
	public UILabel Label_PointValueTemplate					= null;
	/// <summary>
	/// Active only when the level's win condition is the exposed-core percentage type.
	/// </summary>
	public GameObject CoreExposedProgressParentGo			= null;
	/// <summary>
	/// Its value is eased toward the target fraction in UpdateHUDValues at a fixed rate, never set
	/// in one step.
	/// </summary>
	public UIProgressBar Progress_CoreExposed				= null;

	public UILabel Label_ComboStatic						= null;
	/// <summary>
	/// Cloned on combo completion to show "+points". The clone is reparented under the flying
	/// counter clone.
	/// </summary>
	public UILabel Label_Dyn_ComboScoreTemplate				= null;
	/// <summary>
	/// Live "x N" counter during a combo. On completion it is cloned for the fly-out and the
	/// original is hidden.
	/// </summary>
	public UILabel Label_Dyn_ComboCounter					= null;
	/// <summary>
	/// Cloned for the flair text chosen by combo size. The template itself is deactivated after the
	/// first use.
	/// </summary>
	public UILabel Label_Dyn_ComboFlairTextTemplate 		= null;
	/// <summary>
	/// World position that the cloned combo counter tweens to.
	/// </summary>
	public GameObject LabelComboCounter_FlyOutDestination	= null;

	/// <summary>
	/// Cloned once for each info message drained from MessageQueue.
	/// </summary>
	public UILabel Label_InfoMessageTemplate				= null;
	public GameObject Positioner_InfoMessageStart			= null;
	/// <summary>
	/// Info message clones tween from the template's position to this object's position.
	/// </summary>
	public GameObject Positioner_InfoMessageEnd				= null;

	/// <summary>
	/// Grab and drop hints are gated by a settings flag. The four direction arrows are shown only
	/// while a shape is held.
	/// </summary>
	public UITexture Image_CanDropShape						= null;
	public UITexture Image_CanGrabShape						= null;
	public UITexture Image_CanMoveShapeUp					= null;
	public UITexture Image_CanMoveShapeDown					= null;
	public UITexture Image_CanMoveShapeLeft					= null;
	public UITexture Image_CanMoveShapeRight				= null;
	#endregion

	/// <summary>
	/// Taken with GetComponent in Start; UpdateContextSensitiveIcons skips its work when this is
	/// null.
	/// </summary>
	protected BoardControllerPrototype 	MyController       		= null;
	protected GameManagerStandard 		MyGameManager			= null;
	/// <summary>
	/// Obtained through the game manager, not from this GameObject.
	/// </summary>
	protected DropTimeManager			MyShapeDropTimer		= null;
	
	protected PlaceholderPauseMenu PauseMenu		= null;
	protected PlaceholderHUD MyPlaceholderHUD		= null;
	
	/// <summary>
	/// A starting value of -1 never equals a real score, timer or life count, so the first
	/// UpdateHUDValues call always writes those widgets.
	/// </summary>
	protected int OldScoreCounter					= -1;
	protected float OldDropTime						= -1;
	protected int OldLifeCounter					= -1;
	/// <summary>
	/// Starts at 0 to match the "0" written to the charges label in LinkToMenuElements. A program
	/// with 0 charges therefore needs no rewrite.
	/// </summary>
	private int OldProgramChargesCount				= 0;
	/// <summary>
	/// Gives a bar speed of 1/3 per second, so going from empty to full takes 3 seconds.
	/// </summary>
	private float TimeToFillCoreExposedProgressBarInSeconds = 3f;
	
	protected Color TimeAdditionColor				= Color.yellow;
	/// <summary>
	/// When true, added-time labels also show in brackets the part of the request that the timer
	/// cap cut off.
	/// </summary>
	protected bool ShowTimerAddedTimeNotAdded		= false;

	#region Info Message Vars
	/// <summary>
	/// Serves as both the position tween length and the clone lifetime. The alpha fade starts at
	/// 75% of it (1.875s) and lasts the remaining 25% (0.625s).
	/// </summary>
	protected float InfoMessageDuration				= 2.5f;
	
	/// <summary>
	/// Holds messages that arrive while another was shown less than InfoMsgEmitInterval ago, or
	/// while earlier messages are still waiting.
	/// </summary>
	public Queue<InfoMsgHolder> MessageQueue		= new Queue<InfoMsgHolder>();
	/// <summary>
	/// A starting value of -1 lets the first message show at once.
	/// </summary>
	private float NextInfoMsgEmitTime				= -1;
	/// <summary>
	/// Minimum gap between two info messages appearing, so a burst of messages is spaced out to one
	/// every half second or more.
	/// </summary>
	private float InfoMsgEmitInterval				= 0.5f;
	#endregion

	#region Combo Vars
	/// <summary>
	/// Punch-scale amount for the flying combo counter clone, run for
	/// ComboCompletePunchLabelDuration after ComboCompletePunchLabelDelay.
	/// </summary>
	protected Vector3 ComboCompletePunchLabelMag		= new Vector3(1.4f, 1.4f, 1.4f); 
	protected float ComboCompletePunchLabelDuration		= 2.0f;
	protected float ComboCompletePunchLabelDelay		= 0.5f;

	/// <summary>
	/// Fade used for the combo score and flair clones: a 0.25s fade to alpha 0 that starts after
	/// 0.75s.
	/// </summary>
	protected float ComboCompleteFadeoutDuration		= 0.25f; 
	protected float ComboCompleteFadeoutDelay			= 0.75f;
	
	/// <summary>
	/// All combo clones are destroyed this many seconds after creation, which is well after their
	/// tweens end.
	/// </summary>
	protected float ComboCompleteDestroyDelay			= 5.0f;
	
	/// <summary>
	/// String-table entries for the flair text. NotifyComboComplete picks one by the number of
	/// directly broken shapes, with boundaries at 5, 10, 15, 20 and 25.
	/// </summary>
	protected GameStringTableComboID ComboShape5To9		= new GameStringTableComboID("Combo.5-9");
	protected GameStringTableComboID ComboShape10To14	= new GameStringTableComboID("Combo.10-14");
	protected GameStringTableComboID ComboShape15To19	= new GameStringTableComboID("Combo.15-19");
	protected GameStringTableComboID ComboShape20To24	= new GameStringTableComboID("Combo.20-24");
	protected GameStringTableComboID ComboShapeOver25	= new GameStringTableComboID("Combo.25+");
	#endregion

	#region Positions/Scales/Rotations/Color
	// positions
	protected Vector3 labelStartScale					= new Vector3 (2.5f, 2.5f, 1.0f);
	/// <summary>
	/// Target scale for the shrink tween on points labels. It runs from labelStartScale (2.5) down
	/// to 0.25 over labelScaleDur.
	/// </summary>
	protected Vector3 labelScaleMag						= new Vector3 (0.25f, 0.25f, 1.0f);
	protected float labelScaleDur						= 1.25f;
	/// <summary>
	/// Has no initializer, so it is 0 and the scale tween starts the moment a points label spawns.
	/// </summary>
	protected float labelScaleDelay;
	protected Color labelStartColor						= Color.green;
	
	// could be tweened/randomised
	protected float labelduration                  		= 0.75f;
	protected float labelDelay							= 0.5f;
	#endregion

	
	// Use this for initialization
	protected override void Awake () 
	{
		// Registration happens here, before Start has linked widgets. Handlers that touch widgets
		// depend on Start having run before their events fire.
		base.Awake();
		RegisterForNotificationEvents();
	}
	
	// Use this for initialization
	protected override void Start () 
	{
		base.Start();

		// create the menu
		CreateMenu(); 
		LinkToBridge();
		
		// Setup the scoreboard
		LinkToMenuElements();

		// Must run before SetupPlaceholderPauseMenu, which hands MyPlaceholderHUD to the pause
		// menu.
		SetupPlaceholderHUD();
		SetupPlaceholderPauseMenu();
		
		
		MyController = GetComponent<BoardControllerPrototype>();
		if(MyController == null) 
		{
			Debug.LogError("Unable to link to BoardControllerPrototype");
		}

		MyGameManager = GetComponent<GameManagerStandard>();
		if(MyGameManager == null) 
		{
			Debug.LogError("Unable to link to GameManagerStandard");
		}
		// Dereferences MyGameManager without a null check. A missing GameManagerStandard throws
		// here after the error above has been logged.
		MyShapeDropTimer = MyGameManager.HACK_GetShapeDropTimer();
		if(MyShapeDropTimer == null) 
		{
			Debug.LogError ("Unable to link to DropTimeManager");
		}

		// Fills every widget once before the first Update, using the -1 sentinels.
		UpdateHUDValues();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Runs each frame: screen control visibility follows the touch-swipe setting, then widgets
		// are refreshed, then at most one queued info message is emitted.
		ChangeButtonVisibilityForTouchInputEnabledState(Game_SettingsBase.IsControlTypeTouchSwipeEnabled());
		UpdateHUDValues();
		PumpInfoMessageQueue();
	}
	
	void OnDestroy() 
	{
		// Mirrors the registration in Awake so the shared notification manager no longer calls
		// into a destroyed HUD.
		UnRegisterForNotificationEvents();
	}


	public void HideHUD()
	{
		Menu_Root.SetActive(false);
	}

	/// <summary>
	/// Currently hides the whole root, the same as HideHUD.
	/// </summary>
	public void HideHUDExceptPause()
	{
		Menu_Root.SetActive(false);
	}

	public void ActivateGameHud()
	{
		Menu_Root.SetActive(true);
	}

	
#region Update elements on the game HUD
	/// <summary>
	/// Polls state each frame and touches widgets only when a watched value or an active state
	/// changes. The progress bar is the exception: it moves a little every frame until it reaches
	/// its target.
	/// </summary>
	private void UpdateHUDValues()
	{
		// Update the score
		int newscore = MyGameManager.GetPlayerScore();
		if(newscore != OldScoreCounter)
		{
			Label_ScoreCounter.text = newscore.ToString();
			OldScoreCounter = newscore;
		}

		// Runs every frame regardless of change, since the hints depend on the cursor and grab
		// state.
		UpdateContextSensitiveIcons();

		// Drop timer
		if(MyShapeDropTimer.IsTimerEnabledForLevel())
		{
			if(Label_DropTimer.gameObject.activeSelf == false)
			{
				NGUITools.SetActiveSelf(Label_DropTimer.gameObject, true);
			}
			
			float newDropTime = MyShapeDropTimer.GetCurrentShapeDropTime();
			float roundedTime = -1.0f;
			// At 10 seconds or more the time is shown as whole seconds, so 12.7 shows "12". Below
			// 10 it is truncated to one decimal, so 7.38 becomes 7.3 and shows "7.3". Both cases
			// truncate rather than round.
			if(newDropTime >= 10.0f)	// Assumes max drop timer is less than 100 - change this if it changes
			{
				roundedTime = (int)newDropTime;
			}
			else
			{
				float truncateTimer = (float)(Math.Truncate(newDropTime * 10.0) / 10.0);
				roundedTime = truncateTimer;
			}
			
			// Comparing the truncated value means the label and colour are only rewritten when the
			// displayed digits change, not on every frame.
			if(roundedTime != OldDropTime)
			{
				Color theColor;
				// The colour uses the untruncated time: 5 or less is red, up to 10 is yellow, and
				// above that is white. For example, 10.0 shows "10" in yellow.
				if(newDropTime <= 5.0f)
				{
					theColor = Color.red;
				}
				else if(newDropTime <= 10.0f)
				{
					theColor = Color.yellow;
				}
				else
				{
					theColor = Color.white;
				}
				if(Label_DropTimer.color != theColor)
				{
					Label_DropTimer.color = theColor;
				}
				
				if(newDropTime >= 10.0f)
				{
					Label_DropTimer.text = ((int)roundedTime).ToString();
				}
				else
				{
					Label_DropTimer.text = roundedTime.ToString("0.0");
				}
				OldDropTime = roundedTime;
			}
		}
		else if(Label_DropTimer.gameObject.activeSelf == true)
		{
			NGUITools.SetActive(Label_DropTimer.gameObject, false);
		}

		// Lives
		int newlifecount = 			MyGameManager.GetPlayerLivesRemaining();
		
		// The first call always enters here because OldLifeCounter is -1. lifeWasLost is set only
		// when the count drops, so gaining a life refreshes the icons without a particle.
		if(newlifecount != OldLifeCounter)
		{
			bool lifeWasLost = false;
			if(newlifecount < OldLifeCounter)
			{
				lifeWasLost = true;
			}
			OldLifeCounter = newlifecount;
			
			// The icon layout has exactly three slots. A different maximum only logs a warning
			// inside UpdateLivesIcons.
			int maxlifecount = MyGameManager.GetPlayerLivesRemainingMax();
			UpdateLivesIcons(newlifecount, maxlifecount, lifeWasLost);
		}

		// Program
		if(MyGameManager.GetPlayer1Effects().HasEquippedProgram())
		{
			if(ActiveInventory1ParentGo.activeSelf == false)
			{
				NGUITools.SetActive(ActiveInventory1ParentGo, true);
			}

			int programCharges;
			MyGameManager.GetPlayer1Effects().GetEquippedProgramChargeCount(out programCharges);
			// Runs every frame while a program is equipped. The cooldown block further down may
			// replace this icon and fill within the same frame.
			SetAvailableProgramIcon();
			if(programCharges != OldProgramChargesCount)
			{
                Label_ProgramCharges.text = programCharges.ToString();
                OldProgramChargesCount = programCharges;
            }
		}
		else if(ActiveInventory1ParentGo.activeSelf == true)
		{
			NGUITools.SetActive(ActiveInventory1ParentGo, false);
		}

		// Game progress bar
		if(MyGameManager != null && MyGameManager.GetWinConditionFromNode() is GameWinConditionExposedCore_NonContinuous_PercentageAmount)
		{
			if(CoreExposedProgressParentGo.activeSelf == false)
			{
				NGUITools.SetActive(CoreExposedProgressParentGo, true);
			}
			
			// Guards the division below. With zero slots the bar is left where it is.
			if(MyGameManager.NumSlotsOnPlaneXY > 0)
			{
				float boardPctToExpose = (MyGameManager.GetWinConditionFromNode() as GameWinConditionExposedCore_NonContinuous_PercentageAmount).BoardToExposePct;
				// The fraction of XY slots whose vertical stack is clear. For example, 30 of 100
				// gives 0.3.
				float boardPctFilled = (float)MyGameManager.NumClearVerticalStacksPlaneXY / (float)MyGameManager.NumSlotsOnPlaneXY;

				boardPctToExpose = Mathf.Clamp01(boardPctToExpose);
				boardPctFilled = Mathf.Clamp01(boardPctFilled);
				
				float barToFill = 0;
				// The bar shows progress toward the goal, not board coverage. With a goal of 0.5
				// and 0.3 cleared, the bar target is 0.6. A goal of 0 leaves the target at 0.
				if(boardPctToExpose > 0)
				{
					barToFill = boardPctFilled/boardPctToExpose;
				}
				
				barToFill = Mathf.Clamp01(barToFill);

				// Handle the progress bar increasing normally
				float currentUIValue = Progress_CoreExposed.value;
				if(barToFill != currentUIValue)
				{
					// Moves at a fixed rate in either direction. At 60 fps the step is about
					// 0.0056. Min and Max stop the step at the target so the bar never overshoots
					// and oscillates.
					float changePerSecond = 1 / TimeToFillCoreExposedProgressBarInSeconds;
					if(barToFill < currentUIValue)
					{
						changePerSecond = -changePerSecond;
					}
					
					float newUIValue = Progress_CoreExposed.value + (changePerSecond * Time.deltaTime);
					if(barToFill >= currentUIValue)  // increasing
					{
						newUIValue = Mathf.Min(newUIValue, barToFill);
					}
					else
					{
						newUIValue = Mathf.Max(newUIValue, barToFill);
					}
					
					Progress_CoreExposed.value = newUIValue;
				}
			}
		}
		else if(CoreExposedProgressParentGo.activeSelf == true)
		{
			NGUITools.SetActive(CoreExposedProgressParentGo, false);
		}

		// Program icon cooldown
		if(MyGameManager.GetPlayer1Effects().HasEquippedProgram())
		{
			if(MyGameManager.GetPlayer1Effects().ProgramCooldownOver() == false)
			{
				SetProgramIconCooldown();
			}
			else
			{
				SetAvailableProgramIcon();
			}
		}
	}
	
	
	
	
	/// <summary>
	/// Slot i shows its "remaining" sprite when i is at most the life count, and its "lost" sprite
	/// otherwise. Counts outside 0 to 3 leave the sprites unchanged.
	/// </summary>
	private void UpdateLivesIcons(int newlifecount, int maxlifecount, bool lifeWasLost)
	{
		if(maxlifecount != 3)
		{
			Debug.LogWarning("Unexpected maxlifecount " + maxlifecount + ", EZ GUI hud expected 3");
		}
		Vector3 worldPos = Vector3.zero;
		
		// Toggle visibility of live remaining and lost images
		if(newlifecount == 0)
		{
			NGUITools.SetActive(Sprite_LifeLost1.gameObject, true);
			NGUITools.SetActive(Sprite_LifeRemaining1.gameObject, false);
			NGUITools.SetActive(Sprite_LifeLost2.gameObject, true);
			NGUITools.SetActive(Sprite_LifeRemaining2.gameObject, false);
			NGUITools.SetActive(Sprite_LifeLost3.gameObject, true);
			NGUITools.SetActive(Sprite_LifeRemaining3.gameObject, false);
			
			// The particle goes on the slot that just flipped to lost: slot 1 at a count of 0,
			// slot 2 at 1, and slot 3 at 2.
			if(lifeWasLost)
			{
				worldPos	=  Sprite_LifeLost1.transform.position;
			}
			
		}
		else if(newlifecount == 1)
		{
			NGUITools.SetActive(Sprite_LifeLost1.gameObject, false);
			NGUITools.SetActive(Sprite_LifeRemaining1.gameObject, true);
			NGUITools.SetActive(Sprite_LifeLost2.gameObject, true);
			NGUITools.SetActive(Sprite_LifeRemaining2.gameObject, false);
			NGUITools.SetActive(Sprite_LifeLost3.gameObject, true);
			NGUITools.SetActive(Sprite_LifeRemaining3.gameObject, false);
			
			if(lifeWasLost)
			{
				worldPos = Sprite_LifeLost2.transform.position;
			}
		}
		else if(newlifecount == 2)
		{
			NGUITools.SetActive(Sprite_LifeLost1.gameObject, false);
			NGUITools.SetActive(Sprite_LifeRemaining1.gameObject, true);
			NGUITools.SetActive(Sprite_LifeLost2.gameObject, false);
			NGUITools.SetActive(Sprite_LifeRemaining2.gameObject, true);
			NGUITools.SetActive(Sprite_LifeLost3.gameObject, true);
			NGUITools.SetActive(Sprite_LifeRemaining3.gameObject, false);
			
			if(lifeWasLost)
			{
				worldPos = Sprite_LifeLost3.transform.position;
			}
		}
		else if(newlifecount == 3)
		{
			NGUITools.SetActive(Sprite_LifeLost1.gameObject, false);
			NGUITools.SetActive(Sprite_LifeRemaining1.gameObject, true);
			NGUITools.SetActive(Sprite_LifeLost2.gameObject, false);
			NGUITools.SetActive(Sprite_LifeRemaining2.gameObject, true);
			NGUITools.SetActive(Sprite_LifeLost3.gameObject, false);
			NGUITools.SetActive(Sprite_LifeRemaining3.gameObject, true);	
		}
		
		
		// If no branch above set a position, the particle spawns at the world origin.
		if(lifeWasLost == true)
		{
			SpawnLiveLostParticle(worldPos);
		}

	}
	
	
	/// <summary>
	/// Spawns a GUI particle at the given world position, shifted one unit toward negative z. It
	/// does nothing when the factory returns no prefab, and each spawned particle is destroyed
	/// after 2 seconds.
	/// </summary>
	private void SpawnLiveLostParticle(Vector3 lifeChangePosition)
	{
		GameObject liveLostParticlePrefab = HACK_ShapeParticleFactory.Instance.GetLifeLostGUIParticlePrefab();
		Vector3 translatedPos = lifeChangePosition;
		translatedPos.z--;
		
		if(liveLostParticlePrefab != null)
		{
			GameObject spawnedParticleGO = GameObject.Instantiate(liveLostParticlePrefab, translatedPos, Quaternion.identity) as GameObject;
			GameObject.Destroy(spawnedParticleGO, 2.0f);
		}
		
	}
	
	
	
	
	/// <summary>
	/// Asks the controller three questions each frame and maps the answers to hint icons. The grab
	/// hint shows only when a grab is possible and nothing is already held. The direction arrows
	/// show only while a shape is held.
	/// </summary>
	private void UpdateContextSensitiveIcons()
	{
		if(MyController != null)
		{
			bool isHoldingGrabbedShape 			= MyController.IsHoldingGrabbedShape();
			bool canGrabShapeAtCursorPosition 	= MyController.CanGrabShapeAtCursorPosition();
			bool canDropAndShatterAtStack 		= MyController.HACK_CanDropAndShatterAtCursorPositionWithLayoutType();
			
			if(Game_SettingsBase.ContextSensitiveHudFingerIconsEnabled())
			{
				if(canGrabShapeAtCursorPosition && isHoldingGrabbedShape == false)
				{
					NGUITools.SetActive(Image_CanGrabShape.gameObject, true);
				}
				else
				{
					NGUITools.SetActive(Image_CanGrabShape.gameObject, false);
				}
				
				if(canDropAndShatterAtStack)
				{
					NGUITools.SetActive(Image_CanDropShape.gameObject, true);
				}
				else
				{
					NGUITools.SetActive(Image_CanDropShape.gameObject, false);
				}
			}
			else
			{
				NGUITools.SetActive(Image_CanGrabShape.gameObject, false);
				NGUITools.SetActive(Image_CanDropShape.gameObject, false);
			}
			
			if(isHoldingGrabbedShape)
			{
				bool moveLeft;
				bool moveRight;
				bool moveDown;
				bool moveUp;
				MyController.GetGrabbedShapeMoveDirections(out moveLeft, out moveRight, out moveDown, out moveUp);
				
				SetShapeMoveHelperImageColorAndVisibility(Image_CanMoveShapeLeft, moveLeft);
				SetShapeMoveHelperImageColorAndVisibility(Image_CanMoveShapeRight, moveRight);
				SetShapeMoveHelperImageColorAndVisibility(Image_CanMoveShapeDown, moveDown);
				SetShapeMoveHelperImageColorAndVisibility(Image_CanMoveShapeUp, moveUp);
			}
			else
			{
				NGUITools.SetActive(Image_CanMoveShapeLeft.gameObject, false);
				NGUITools.SetActive(Image_CanMoveShapeRight.gameObject, false);
				NGUITools.SetActive(Image_CanMoveShapeDown.gameObject, false);
				NGUITools.SetActive(Image_CanMoveShapeUp.gameObject, false);
			}
		}
	}

	/// <summary>
	/// Always activates the arrow and colours it: green when that direction is allowed, red when it
	/// is blocked. Blocked directions stay visible rather than being hidden.
	/// </summary>
	private void SetShapeMoveHelperImageColorAndVisibility(UITexture image, bool canMove)
	{
		NGUITools.SetActive(image.gameObject, true);
		Color theColor = Color.green;
		if(canMove == false)
		{
			theColor = Color.red;
		}
		image.color = theColor;
	}
#endregion


	
	
#region Placeholder HUD Timer and Pause Hookups

	/// <summary>
	/// FindOrCreateComponentOnGameObject reuses an existing component or adds one. The null check
	/// means it runs only once per HUD.
	/// </summary>
	private void SetupPlaceholderHUD()
	{
		if(MyPlaceholderHUD == null)
		{
			MyPlaceholderHUD = GameObjectHelpers.FindOrCreateComponentOnGameObject<PlaceholderHUD>(MyGameObject);
		}
	}
	
	private void SetupPlaceholderPauseMenu()
	{
		if(PauseMenu == null)
		{
			PauseMenu = GameObjectHelpers.FindOrCreateComponentOnGameObject<PlaceholderPauseMenu>(MyGameObject);
			// The pause menu is given the placeholder HUD, which is why SetupPlaceholderHUD runs
			// before this method in Start.
			PauseMenu.HACK_SetPlaceholderHUD(MyPlaceholderHUD);
		}
	}
#endregion
	
	
	
#region Info Messages
	
	/// <summary>
	/// A value-type pair of message text and colour, stored in MessageQueue until it can be shown.
	/// </summary>
	public struct InfoMsgHolder
	{
		public string InfoMsg;
		public Color InfoDisplayColor;
		
		public InfoMsgHolder(string msg, Color displayColor)
		{
			InfoMsg = msg;	
			InfoDisplayColor = displayColor;
		}
	}
	
	
	
	/// <summary>
	/// Shows the message at once only when the interval has passed and nothing is waiting,
	/// otherwise queues it, so messages keep their arrival order. For example, two messages in the
	/// same frame at t: the first appears at t and the second at the first Update at or after t +
	/// 0.5.
	/// </summary>
	public void AddNewInfoMessageToQueue(string msg, Color displayColor)
	{
		if(Time.time >= NextInfoMsgEmitTime && MessageQueue.Count == 0)
		{
			CreateNewInfoMessage(msg, displayColor);
			NextInfoMsgEmitTime = Time.time + InfoMsgEmitInterval;
		}
		else
		{
			InfoMsgHolder mHolder = new InfoMsgHolder(msg, displayColor);
			MessageQueue.Enqueue(mHolder);
		}
	}
	
	/// <summary>
	/// Emits at most one queued message per call, and Update calls it once per frame, so a backlog
	/// drains at one message per interval.
	/// </summary>
	protected void PumpInfoMessageQueue()
	{
		if(MessageQueue.Count > 0 && Time.time >= NextInfoMsgEmitTime)
		{
			InfoMsgHolder mHolder = MessageQueue.Dequeue();
			CreateNewInfoMessage(mHolder.InfoMsg, mHolder.InfoDisplayColor);
			NextInfoMsgEmitTime = Time.time + InfoMsgEmitInterval;
		}
	}
	
	/// <summary>
	/// Clones the template under the template's own parent, so it starts where the template sits.
	/// It is tweened to the end positioner while fading to 25% alpha near the end, then destroyed
	/// when InfoMessageDuration ends.
	/// </summary>
	public void CreateNewInfoMessage(string msg, Color displayColor)
	{
		GameObject newInfoMsgGo = AddChildUsingPositionRotationScale(Label_InfoMessageTemplate.transform.parent.gameObject, Label_InfoMessageTemplate.gameObject);
		UILabel newInfoLabel = newInfoMsgGo.GetComponent<UILabel>();

		newInfoLabel.text = msg;
		newInfoLabel.color = displayColor;
		
		NGUITools.SetActive(newInfoMsgGo, true);
		
		Vector3 semiBackUp = Positioner_InfoMessageEnd.transform.position;
		// The world position is converted into the clone's parent space, because TweenPosition
		// drives the local position.
		Vector3 localPos = newInfoMsgGo.transform.parent.InverseTransformPoint(semiBackUp);
		TweenPosition tweenPos = TweenPosition.Begin(newInfoMsgGo, InfoMessageDuration, localPos);
		tweenPos.method = UITweener.Method.EaseInOut;
		// ResetToBeginning then PlayForward restarts the tween from the clone's current spot, even
		// if Begin reused a tweener that came with the cloned template.
		tweenPos.ResetToBeginning();
		tweenPos.PlayForward();
		
		
		float destAlpha = 0.25f;
		TweenAlpha tweenAlpha = TweenAlpha.Begin(newInfoMsgGo, InfoMessageDuration * 0.25f, destAlpha);
		tweenAlpha.delay = InfoMessageDuration * 0.75f;
		tweenAlpha.ResetToBeginning();
		tweenAlpha.PlayForward();
		
		
		GameObject.Destroy(newInfoMsgGo, InfoMessageDuration);
	}
#endregion

#region Combo Stuff
	/// <summary>
	/// Only the trigger that starts a fresh combo (zero direct shapes so far) resets the display.
	/// Later triggers within the same combo leave the counter alone.
	/// </summary>
	protected void NotifyComboStart(NMShatterTriggerEventArgs args)
	{
		if(args.OldDirectShapesBrokenInCombo ==0)
		{
			// Alpha starts at 0 so the static label's own TweenAlpha, when present, fades it in
			// from invisible.
			Label_ComboStatic.color = new Color(1,1,1,0);
			NGUITools.SetActive(Label_ComboStatic.gameObject, true);
			TweenAlpha comboIntro = Label_ComboStatic.GetComponent<TweenAlpha>();
			if(comboIntro != null)
			{
				comboIntro.ResetToBeginning();
				comboIntro.PlayForward();
			}
			Label_Dyn_ComboCounter.text = "x 0";
			Label_Dyn_ComboCounter.gameObject.SetActive(true);
		}
		
	}


	/// <summary>
	/// Freezes the finished combo into clones: the counter flies to its destination with a punch
	/// scale and fade, and a "+points" label rides along with it. The live counter and static label
	/// are then hidden, and a flair line is added for combos of 5 or more direct breaks.
	/// </summary>
	protected void NotifyComboComplete(ScoreEventShatterComboCompleteArgs scoreargs)
	{
		NotificationShatterComboCompleteArgs args = scoreargs.ComboCompleteArgs;

		GameObject comboCountClone = AddChildUsingPositionRotationScale(Label_Dyn_ComboCounter.transform.parent.gameObject, Label_Dyn_ComboCounter.gameObject);
		
		comboCountClone.gameObject.SetActive(true);
		TweenAlpha tweenAlpha = comboCountClone.GetComponent<TweenAlpha>();
		if(tweenAlpha != null)
		{
			// Forces the cloned counter's fade to end at alpha 0, whatever target the template's
			// tween had.
			tweenAlpha.to = 0.00f;
			tweenAlpha.ResetToBeginning();
			tweenAlpha.PlayForward();
		}
		else
		{
			Debug.LogWarning("No TweenAlpha found on Label_ComboStatic");
		}
		Vector3 localPos = comboCountClone.transform.parent.InverseTransformPoint(LabelComboCounter_FlyOutDestination.transform.position);
		TweenPosition tweenPos = TweenPosition.Begin(comboCountClone, 0.5f, localPos);
		tweenPos.method = UITweener.Method.EaseInOut;
		tweenPos.ResetToBeginning();
		tweenPos.PlayForward();
		iTween.PunchScale(comboCountClone,  iTween.Hash("amount", ComboCompletePunchLabelMag, "time", ComboCompletePunchLabelDuration, "delay", ComboCompletePunchLabelDelay)); 
		
		GameObject.Destroy(comboCountClone, ComboCompleteDestroyDelay);


		GameObject comboScoreClone = AddChildUsingPositionRotationScale(Label_Dyn_ComboScoreTemplate.transform.parent.gameObject, Label_Dyn_ComboScoreTemplate.gameObject);
		UILabel cloneLabel = comboScoreClone.GetComponent<UILabel>();

		NGUITools.SetActive(comboScoreClone, true);
		
		// The score clone is reparented under the counter clone, so it follows that clone's
		// fly-out and punch.
		comboScoreClone.transform.parent = comboCountClone.transform;
		cloneLabel.text = "+" + scoreargs.TotalPointValue;
		
		TweenAlpha tweenAlphaCS = TweenAlpha.Begin(comboScoreClone, ComboCompleteFadeoutDuration, 0.0f);
		tweenAlphaCS.delay = ComboCompleteFadeoutDelay;
		tweenAlphaCS.from = cloneLabel.color.a;
		tweenAlphaCS.ResetToBeginning();
		tweenAlphaCS.PlayForward();
		
		GameObject.Destroy(comboScoreClone, ComboCompleteDestroyDelay);
				
		NGUITools.SetActive(Label_Dyn_ComboCounter.gameObject, false);
		NGUITools.SetActive(Label_ComboStatic.gameObject, false);
		
		
		GameStringTableComboID flairMessage = null;
		// Picks the highest bucket reached. For example, 12 direct breaks gives ComboShape10To14,
		// 25 or more gives ComboShapeOver25, and fewer than 5 gives no flair.
		int completeComboPlusDirect = args.DirectShapesBroken;
		if(completeComboPlusDirect >= 25)
		{
			flairMessage = ComboShapeOver25;	
		}
		else if(completeComboPlusDirect >= 20)
		{
			flairMessage = ComboShape20To24;
		}
		else if(completeComboPlusDirect >= 15)
		{
			flairMessage = ComboShape15To19;	
		}
		else if(completeComboPlusDirect >= 10)
		{
			flairMessage = ComboShape10To14;
		}
		else if(completeComboPlusDirect >= 5)
		{
			flairMessage = ComboShape5To9;
		}
		
		if(flairMessage != null)
		{
			GameObject flairTxtClone = AddChildUsingPositionRotationScale(Label_Dyn_ComboFlairTextTemplate.transform.parent.gameObject, Label_Dyn_ComboFlairTextTemplate.gameObject);
			UILabel flairCloneLbl = flairTxtClone.GetComponent<UILabel>();
			flairTxtClone.gameObject.SetActive(true);
			flairCloneLbl.text = flairMessage.ResolveToString();
			
			float flairDestAlpha = 0.00f;
			TweenAlpha tweenAlphaFlair = TweenAlpha.Begin(flairTxtClone, ComboCompleteFadeoutDuration, flairDestAlpha);
			tweenAlphaFlair.from = 1.00f;
			tweenAlphaFlair.delay = ComboCompleteFadeoutDelay;
			tweenAlphaFlair.ResetToBeginning();
			tweenAlphaFlair.PlayForward();
			GameObject.Destroy(flairTxtClone, ComboCompleteDestroyDelay);
			
			// The template is hidden after cloning so only the fading clone shows.
			Label_Dyn_ComboFlairTextTemplate.gameObject.SetActive(false);
		}
	}
	
    protected void NotifyNewComboDirectShapeBroken(NotificationShatterComboDirectShapeBreakArgs args)
    {
		// Keeps the live counter in step with each direct break, for example "x 3" after the
		// third.
		Label_Dyn_ComboCounter.text = "x " + args.DirectShapesBrokenInComboSoFar;        
	}
#endregion

#region Points and timer stuff
	/// <summary>
	/// Ignored when the level has no drop timer. Otherwise it shows "+Xs" in TimeAdditionColor and
	/// flies the label into the drop timer label. For example, a desired 5 with 3.5 actually added
	/// shows "+3.5s (1.5)" when ShowTimerAddedTimeNotAdded is true, and "+3.5s" when it is false.
	/// </summary>
	public void NotifyDropTimerAddedTime(NotificationShapeDropTimerAddedTimeEventArgs args)
	{
		if(MyShapeDropTimer.IsTimerEnabledForLevel())
		{
			float timeDesiredToAddButCapped = args.DesiredExtraTimeToAdd - args.ActualExtraTimeAdded;
			string infoMessage = null;
			if(ShowTimerAddedTimeNotAdded && timeDesiredToAddButCapped > 0.1f)
			{
				infoMessage = string.Format("+{0:0.0}s ({1:0.0})", args.ActualExtraTimeAdded, timeDesiredToAddButCapped);
			}
			else
			{
				infoMessage = string.Format("+{0:0.0}s", args.ActualExtraTimeAdded);
			}
			
			GameObject newLabelGo = AddChildUsingPositionRotationScale(Label_PointValueTemplate.transform.parent.gameObject, Label_PointValueTemplate.gameObject);
			UILabel newLabel = newLabelGo.GetComponent<UILabel>();
			newLabel.color = TimeAdditionColor;
			newLabel.text = infoMessage;
			// Each range has equal bounds, so the label always spawns at viewport point (0.55,
			// 0.85).
			Vector3 tempLocation = new Vector3(UnityEngine.Random.Range(0.55f, 0.55f), UnityEngine.Random.Range(0.85f, 0.85f), 0);
			Vector3 worldPos = NGUIHelpers.GetFirstUICamera().camera.ViewportToWorldPoint(tempLocation);
			// Keeps the template's z so the clone stays on the UI plane after the
			// viewport-to-world conversion.
			worldPos.z = newLabel.transform.position.z;
			NGUITools.SetActive(newLabelGo, true);
			newLabel.transform.position = worldPos;

			StartCoroutine(DoDropTimerTimeAddedLabelTweens(newLabel, labelDelay, labelduration));
			
			// With the defaults the clone lives max(0.75 + 0.5, 1) = 1.25 seconds, which is when
			// its delayed tweens finish.
			GameObject.Destroy(newLabelGo, Mathf.Max(labelduration + labelDelay, 1f));
		}
	}
	
	/// <summary>
	/// Waits out the delay, then starts both tweens together toward the drop timer label, fading to
	/// alpha 0 over the same duration.
	/// </summary>
	private IEnumerator DoDropTimerTimeAddedLabelTweens(UILabel label, float delayBeforeTween, float tweenDurations)
	{
		if(delayBeforeTween > 0)
		{
			yield return new WaitForSeconds(delayBeforeTween);
		}

		Vector3 localPosToMoveTo = label.transform.parent.InverseTransformPoint(Label_DropTimer.transform.position);
		TweenPosition.Begin(label.gameObject,tweenDurations, localPosToMoveTo);
		
		TweenAlpha.Begin(label.gameObject, tweenDurations, 0.0f);
	}
	
	/// <summary>
	/// Shows a points value at a random viewport spot (x 0.25 to 0.75, y 0.35 to 0.75). It starts
	/// at 2.5 scale, shrinks right away over 1.25s, and after 0.5s flies to the score counter while
	/// fading over 0.75s. It is destroyed at 1.25s.
	/// </summary>
	public void NotifyPointCollection(int newvalue)
	{
		if(Label_PointValueTemplate != null)
		{
			// Create new label that can be destroyed when fadeout completes
			GameObject newLabelGo = AddChildUsingPositionRotationScale(Label_PointValueTemplate.transform.parent.gameObject, Label_PointValueTemplate.gameObject);
			UILabel newLabel = newLabelGo.GetComponent<UILabel>();
			newLabelGo.transform.localScale = labelStartScale;
			newLabelGo.SetActive(true);
			newLabel.color = labelStartColor;
			newLabel.text = newvalue.ToString();
			Vector3 tempLocation = new Vector3(UnityEngine.Random.Range(0.25f, 0.75f), UnityEngine.Random.Range(0.35f, 0.75f), 0);
			Vector3 worldPos = NGUIHelpers.GetFirstUICamera().cachedCamera.ViewportToWorldPoint(tempLocation);
			worldPos.z = newLabel.transform.position.z;
			newLabel.transform.position = worldPos;
			
			StartCoroutine(DoPointsCollectedLabelPositionAndAlphaTweens(newLabel, labelDelay, labelduration));
			StartCoroutine(DoPointsCollectedLabelScaleTweens(newLabel, labelScaleDelay, labelScaleDur));
			
			GameObject.Destroy(newLabelGo, Mathf.Max(labelduration + labelDelay, 1f));
		}
	}
	
	
	
	// Tween Position and Alpha - fade to black also begins
	private IEnumerator DoPointsCollectedLabelPositionAndAlphaTweens(UILabel label, float delayBeforeTween, float tweenDurations)
	{
		if(delayBeforeTween > 0)
		{
			yield return new WaitForSeconds(delayBeforeTween);
		}

		// The target is the score counter's world position, converted into the label's parent
		// space for TweenPosition.
		Vector3 localPosToMoveTo = label.transform.parent.InverseTransformPoint(Label_ScoreCounter.transform.position);
		TweenPosition.Begin(label.cachedGameObject, tweenDurations, localPosToMoveTo);
		
		// The fade length comes from the labelduration field, not from the tweenDurations
		// parameter.
		TweenAlpha.Begin(label.cachedGameObject, labelduration, 0.0f);	
	}
	
	// Tween Label scale script.
	private IEnumerator DoPointsCollectedLabelScaleTweens(UILabel label, float delayBeforeTween, float tweenDurations)
	{
		if(delayBeforeTween > 0)
		{
			yield return new WaitForSeconds(delayBeforeTween);
		}
		TweenScale.Begin(label.cachedGameObject, tweenDurations, labelScaleMag);	
	}
#endregion
	
	
	
	
	/// <summary>
	/// Nguis helper method for adding (cloning) components etc. Basically parent is added, dictates the frame of reference (addes any scale position or rotation from the parent). This object is then instatiated with the local transform of the toCopy argument applied to it.
	/// </summary>
	/// <param name='parent'>
	/// The parent object of this instance
	/// </param>
	/// <param name='toCopy'>
	/// The object to copy - to be instantiated with local transform
	/// </param>
	private GameObject AddChildUsingPositionRotationScale(GameObject parent, GameObject toCopy)
	{
		GameObject newGameObject = null;
		
		if(toCopy != null)
		{
            newGameObject = NGUITools.AddChild(parent, toCopy);
            newGameObject.transform.localPosition = toCopy.transform.localPosition;
            newGameObject.transform.localRotation = toCopy.transform.localRotation;
            newGameObject.transform.localScale = toCopy.transform.localScale;

		}
		
		return newGameObject;
	}

	
	protected void CreateMenu()
	{
		// Without a prefab, Menu_Root keeps its inspector value and must already point to a menu
		// holding a GameObjRefHolder.
		if(Menu_Prefab != null)
		{
			UIRoot root = NGUIHelpers.GetFirstUIRoot();
			Menu_Root = NGUITools.AddChild(root.gameObject, Menu_Prefab); 
		}
	}
	
	
	/// <summary>
	/// Link the the NGUI buttons
	/// </summary>
	private void LinkToBridge()
	{
		// menu controller bridge
		GameObjRefHolder gameObjrefHolder  = Menu_Root.GetComponent<GameObjRefHolder>();
		
		// Gives the menu-side bridge component a reference to this HUD.
		Menu_Test_HUD_Bridge md = gameObjrefHolder.GetComponentFromRefGameObject<Menu_Test_HUD_Bridge>("bridge.to.menu");
		md.MenuLogic = this; 		
	}
	
	
	
	/// <summary>
	/// Setup references in ngui dialog to send to this class
	/// </summary>
	protected void LinkToMenuElements()
	{
		// Links to the scoreboard
		GameObjRefHolder gameObjrefHolder = Menu_Root.GetComponent<GameObjRefHolder>();
		
		// SetActive getters
		ScreenControlsParentGo				= gameObjrefHolder.GetReferenceFromStringKey("game.object.screen.controls.parent");
		ActiveInventory1ParentGo			= gameObjrefHolder.GetReferenceFromStringKey("game.object.active.inventory.1");
		CoreExposedProgressParentGo			= gameObjrefHolder.GetReferenceFromStringKey("game.object.core.exposed.parent");
		
		// HUD objects
		Btn_Pause               			= gameObjrefHolder.GetComponentFromRefGameObject<UIButton>("btn.pause");
		Label_DropTimer						= gameObjrefHolder.GetComponentFromRefGameObject<UILabel>("label.drop.timer");
		Label_ScoreCounter 					= gameObjrefHolder.GetComponentFromRefGameObject<UILabel>("label.score.counter");
		Sprite_LifeLost1					= gameObjrefHolder.GetComponentFromRefGameObject<UISprite>("img.life.lost.1");
		Sprite_LifeLost2					= gameObjrefHolder.GetComponentFromRefGameObject<UISprite>("img.life.lost.2");
		Sprite_LifeLost3					= gameObjrefHolder.GetComponentFromRefGameObject<UISprite>("img.life.lost.3");
		Sprite_LifeRemaining1				= gameObjrefHolder.GetComponentFromRefGameObject<UISprite>("img.life.remaining.1");
		Sprite_LifeRemaining2				= gameObjrefHolder.GetComponentFromRefGameObject<UISprite>("img.life.remaining.2");
		Sprite_LifeRemaining3				= gameObjrefHolder.GetComponentFromRefGameObject<UISprite>("img.life.remaining.3");

		Img_ActiveProgramIcon				= gameObjrefHolder.GetComponentFromRefGameObject<UIFilledTexture>("img.icon.active.program.1");
		Label_ProgramCharges				= gameObjrefHolder.GetComponentFromRefGameObject<UILabel>("label.program.charges.count");
		// Writes the starting charge count so the label matches OldProgramChargesCount before the
		// first comparison.
		Label_ProgramCharges.text 			= OldProgramChargesCount.ToString();

		Label_PointValueTemplate			= gameObjrefHolder.GetComponentFromRefGameObject<UILabel>("label.point.value.template");
		
		Progress_CoreExposed				= gameObjrefHolder.GetComponentFromRefGameObject<UIProgressBar>("progress.bar.core.exposed");
		
		Label_ComboStatic 					= gameObjrefHolder.GetComponentFromRefGameObject<UILabel>("label.combo.static");
		Label_Dyn_ComboScoreTemplate 		= gameObjrefHolder.GetComponentFromRefGameObject<UILabel>("label.dyn.combo.score.template");
		Label_Dyn_ComboCounter 				= gameObjrefHolder.GetComponentFromRefGameObject<UILabel>("label.dyn.combo.counter");
		Label_Dyn_ComboFlairTextTemplate 	= gameObjrefHolder.GetComponentFromRefGameObject<UILabel>("label.dyn.combo.flair.text.template");
		
		LabelComboCounter_FlyOutDestination	= gameObjrefHolder.GetReferenceFromStringKey("game.object.combo.count.flyout.destination");
		
		Image_CanDropShape					= gameObjrefHolder.GetComponentFromRefGameObject<UITexture>("img.can.drop.shape");
		Image_CanGrabShape					= gameObjrefHolder.GetComponentFromRefGameObject<UITexture>("img.can.grab.shape");
		Image_CanMoveShapeUp				= gameObjrefHolder.GetComponentFromRefGameObject<UITexture>("img.move.shape.up");
		Image_CanMoveShapeDown				= gameObjrefHolder.GetComponentFromRefGameObject<UITexture>("img.move.shape.down");
		Image_CanMoveShapeLeft				= gameObjrefHolder.GetComponentFromRefGameObject<UITexture>("img.move.shape.left");
		Image_CanMoveShapeRight				= gameObjrefHolder.GetComponentFromRefGameObject<UITexture>("img.move.shape.right");
		
		Label_InfoMessageTemplate			= gameObjrefHolder.GetComponentFromRefGameObject<UILabel>("label.info.message.template");

		Positioner_InfoMessageStart			= gameObjrefHolder.GetReferenceFromStringKey("game.object.info.message.start");
		Positioner_InfoMessageEnd			= gameObjrefHolder.GetReferenceFromStringKey("game.object.info.message.end");
	}
	
    
    
    /// <summary>
    /// Shows the equipped program's unlocked icon at full fill. With no program equipped it changes
    /// nothing.
    /// </summary>
    private void SetAvailableProgramIcon()
	{
        PlayerEffectsManager pem = MyGameManager.GetPlayer1Effects();
        if (pem.HasEquippedProgram())
        {
            UnifiedInventoryConfigDataContainer invConfigContainer = MyGameManager.GetPlayer1Effects().GetEquippedProgramInvConfig();
            Texture2D texture = invConfigContainer.InvUnlockedIcon as Texture2D;
			Img_ActiveProgramIcon.mainTexture = texture;
            Img_ActiveProgramIcon.IsFilled = true;
            Img_ActiveProgramIcon.fillAmount = 1;
        }
	}

    
    /// <summary>
    /// Chooses the icon in this order: cooldown icon, then locked icon, then unlocked icon, taking
    /// the first one that casts to Texture2D. The fill is set to how far the cooldown has
    /// progressed.
    /// </summary>
    private void SetProgramIconCooldown()
	{
		float amountThroughCooldownPeriod;
		MyGameManager.GetPlayer1Effects().GetProgramCooldownProgress(out amountThroughCooldownPeriod);

		UnifiedInventoryConfigDataContainer invConfigContainer = MyGameManager.GetPlayer1Effects().GetEquippedProgramInvConfig();

        Texture2D texture = invConfigContainer.InvCooldownIcon as Texture2D;
        if (texture == null)
        {
            texture = invConfigContainer.InvLockedIcon as Texture2D;
        }
        if (texture == null)
        {
            texture = invConfigContainer.InvUnlockedIcon as Texture2D;
        }
        Img_ActiveProgramIcon.mainTexture = texture;
        Img_ActiveProgramIcon.fillAmount = amountThroughCooldownPeriod;
	}


// ********************************** Player Controls / GUI Helpers ***********************	

	public void ButtonClick_MoveUp()
	{
		// Each move button sends a one-step BoardPosition offset: +y for up, -y for down, -x for
		// left and +x for right.
		MyController.Input_HandleCursorMoveInput(new BoardPosition(0,1,0));
	}
	
	public void ButtonClick_MoveDown()
	{
		MyController.Input_HandleCursorMoveInput(new BoardPosition(0,-1,0));
	}
	
	public void ButtonClick_MoveLeft()
	{
		MyController.Input_HandleCursorMoveInput(new BoardPosition(-1,0,0));
	}
	
	public void ButtonClick_MoveRight()
	{
		MyController.Input_HandleCursorMoveInput(new BoardPosition(1,0,0));
	}
	
	public void ButtonClick_DropShape()
	{
		MyController.Input_DropActiveLayoutShapeAtBoardCursor();
	}
	
	public void ButtonPress_StartShapeGrab()
	{
		MyController.Input_StartShapeGrab();
	}
	
	public void ButtonRelease_EndShapeGrab()
	{
		MyController.Input_EndShapeGrab();
	}
	
	public void ButtonClick_Pause()
	{
		MyGameManager.RequestPauseGame("Pause_Menu_Open");
	}
    
    public void ButtonClick_UseActiveInventory1()
    {
        // On a successful trigger the cooldown icon is shown at once, instead of waiting for the
        // next UpdateHUDValues.
        bool success = MyController.Input_TriggerActiveProgramSlot1();
        if (success == true)
        {
            SetProgramIconCooldown();
        }
    }
	
	private void ChangeButtonVisibilityForTouchInputEnabledState(bool touchInputEnabled)
	{
		// On-screen buttons are hidden when touch swipe control is enabled and shown when it is
		// not. SetActive runs only when the state actually changes.
		bool newVisState = (!touchInputEnabled);
		if(ScreenControlsParentGo.activeSelf != newVisState)
		{
			ScreenControlsParentGo.SetActive(newVisState);
		}
	}
	
	
	
#region NOtification stuff
	/// <summary>
	/// Sixteen categories all route to MyNotificationCallback. UnRegisterForNotificationEvents must
	/// list the same categories to detach fully.
	/// </summary>
	private void RegisterForNotificationEvents()
	{
		Engine_NotificationManager.SharedInstance.AddListener(ScoreEvents.ScoreEvent_PlayerMoveBreak, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(ScoreEvents.ScoreEvent_ShatterComboComplete, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(ScoreEvents.ScoreEvent_HACK_ElectricBurst, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_EndGameWithWin, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ShapeDropTimerAddedTime, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ShapeBreakComboDirect, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_PlayerShapeDropComboTrigger, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ProgramActivated, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_SuitEffect_ShapeDoubleDrop, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_SuitEffect_StatusEffectResist, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_PlayerRegeneratedLifeFromSuitEffect, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_SuitAttachment_DropTimerPaused, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_EnteredAlertLevelYellow, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_EnteredAlertLevelRed, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_StatusEffectStarted, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_StatusEffectEnded, MyNotificationCallback);
	}
	
	private void UnRegisterForNotificationEvents()
	{
		Engine_NotificationManager.SharedInstance.RemoveListener(ScoreEvents.ScoreEvent_PlayerMoveBreak, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(ScoreEvents.ScoreEvent_ShatterComboComplete, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(ScoreEvents.ScoreEvent_HACK_ElectricBurst, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_EndGameWithWin, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ShapeDropTimerAddedTime, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ShapeBreakComboDirect, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_PlayerShapeDropComboTrigger, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ProgramActivated, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_SuitEffect_ShapeDoubleDrop, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_SuitEffect_StatusEffectResist, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_PlayerRegeneratedLifeFromSuitEffect, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_SuitAttachment_DropTimerPaused, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_EnteredAlertLevelYellow, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_EnteredAlertLevelRed, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_StatusEffectStarted, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_StatusEffectEnded, MyNotificationCallback);
	}
	/// <summary>
	/// Dispatches by comparing category strings and casts e to the argument type tied to each
	/// category. A category that matches none of the branches only logs a warning.
	/// </summary>
	protected void MyNotificationCallback(string category, Component sender, NMEventArgs e)
	{
		if(category == ScoreEvents.ScoreEvent_PlayerMoveBreak)
		{
			ScoreEventPlayerMoveBreakPoints args = (ScoreEventPlayerMoveBreakPoints)e;
			NotifyPointCollection(args.PointValue);
		}
		else if(category == ScoreEvents.ScoreEvent_ShatterComboComplete)
		{
			ScoreEventShatterComboCompleteArgs args = (ScoreEventShatterComboCompleteArgs)e;
			NotifyComboComplete(args);
			
			// A combo crit adds an info message on top of the normal combo display.
			if(args.ComboCrit)
			{
				string infoString = new GameStringTableComboID("Att.Combo.Mult.Effect").ResolveToString();
				AddNewInfoMessageToQueue(infoString, Color.green);
			}
		}
		else if(category == ScoreEvents.ScoreEvent_HACK_ElectricBurst)
		{
			ScoreEventElectricBurstPoints args = (ScoreEventElectricBurstPoints)e;
			NotifyPointCollection(args.PointValue);
		}
		else if(category == GeneralEvents.Notification_EndGameWithWin)
		{
			// The HUD is hidden 1.5 seconds after a win, not immediately.
			StartCoroutine(QueueEndGameWinHudHide());
		}
		else if(category == GeneralEvents.Notification_ShapeDropTimerAddedTime)
		{
			NotificationShapeDropTimerAddedTimeEventArgs args = (NotificationShapeDropTimerAddedTimeEventArgs)e;
			NotifyDropTimerAddedTime(args);
		}
		else if(category == GeneralEvents.Notification_ShapeBreakComboDirect)
		{
			NotificationShatterComboDirectShapeBreakArgs args = (NotificationShatterComboDirectShapeBreakArgs)e;
			NotifyNewComboDirectShapeBroken(args);
		}
		else if(category == GeneralEvents.Notification_PlayerShapeDropComboTrigger)
		{
			NMShatterTriggerEventArgs args = (NMShatterTriggerEventArgs)e;
			NotifyComboStart(args);
		}
		else if(category == GeneralEvents.Notification_ProgramActivated)
		{
			NotificationProgramActivatedArgs args = (NotificationProgramActivatedArgs)e;

			//Juggernaut
			if(args.JuggernautSuitEffectDoubleProgramFire)
			{
				// gamestringtable
				string message = new GameStringTableComboID("Jugg.Double.Prog.Fire").ResolveToString();
				AddNewInfoMessageToQueue(message, Color.green);
			}
		}
		else if(category == GeneralEvents.Notification_SuitEffect_ShapeDoubleDrop)
		{
			// gamestringtable
			string message = new GameStringTableComboID("Jugg.Double.Drop").ResolveToString();
			AddNewInfoMessageToQueue(message, Color.green);
		}
		else if(category == GeneralEvents.Notification_SuitEffect_StatusEffectResist)
		{
			// gamestringtable
			string message = new GameStringTableComboID("Guard.Stat.Cancel").ResolveToString();
			AddNewInfoMessageToQueue(message, Color.green);
		}
		else if(category == GeneralEvents.Notification_PlayerRegeneratedLifeFromSuitEffect)
		{
			string message = new GameStringTableComboID("Guard.Life.Regen").ResolveToString();
			AddNewInfoMessageToQueue(message, Color.green);
		}
		else if(category == GeneralEvents.Notification_SuitAttachment_DropTimerPaused)
		{
			NotificationSuitAttachmentDropTimerPausedArgs args = (NotificationSuitAttachmentDropTimerPausedArgs)e;
			// The pause length is prefixed to the resolved text, for example 4 gives "4s "
			// followed by the string-table text.
			string fullText = args.TimeDropTimerWillBePaused + "s " + new GameStringTableComboID("Att.Time.Dis.Effect").ResolveToString();
			AddNewInfoMessageToQueue(fullText, Color.green);
		}
		else if(category == GeneralEvents.Notification_EnteredAlertLevelYellow)
		{
			AddNewInfoMessageToQueue("YELLOW ALERT!", Color.yellow );
		}
		else if(category == GeneralEvents.Notification_EnteredAlertLevelRed)
		{
			AddNewInfoMessageToQueue("RED ALERT!", Color.red );
		}
		else if(category == GeneralEvents.Notification_StatusEffectStarted)
		{
			NotificationStatusEffectStartedArgs args = (NotificationStatusEffectStartedArgs)e;
			HandleInfoMessageForStatusEffectStarted(args);
		}
		else if(category == GeneralEvents.Notification_StatusEffectEnded)
		{
			NotificationStatusEffectEndedArgs args = (NotificationStatusEffectEndedArgs)e;
			HandleInfoMessageForStatusEffectEnded(args);
		}
		else
		{
			Debug.LogWarning("Unhandled Notification for category (" + category + ")");
		}
	}
	
	/// <summary>
	/// Only three status effect types produce messages, each in yellow or red to match the alert
	/// level. Other types and other alert levels show nothing.
	/// </summary>
	private void HandleInfoMessageForStatusEffectStarted(NotificationStatusEffectStartedArgs args)
	{
		if(args.StatusEffect.StatusEffectType == EStatusEffectType.DropQueueLocked)
		{
			if(args.AlertLevel == EAlertLevel.Yellow)
			{
				string infoMessage = new GameStringTableComboID("Stat.Eff.Que.Lock.Yellow").ResolveToString();
				AddNewInfoMessageToQueue(infoMessage, Color.yellow );
			}
			else if(args.AlertLevel == EAlertLevel.Red)
			{
				string infoMessage = new GameStringTableComboID("Stat.Eff.Que.Lock.Red").ResolveToString();
				AddNewInfoMessageToQueue(infoMessage, Color.red );
			}
		}
		else if(args.StatusEffect.StatusEffectType == EStatusEffectType.DropTimerMaxReduced)
		{
			if(args.AlertLevel == EAlertLevel.Yellow)
			{
				string infoMessage = new GameStringTableComboID("Stat.Eff.Timer.Yellow").ResolveToString();
				AddNewInfoMessageToQueue(infoMessage, Color.yellow );
			}
			else if(args.AlertLevel == EAlertLevel.Red)
			{
				string infoMessage = new GameStringTableComboID("Stat.Eff.Timer.Red").ResolveToString();
				AddNewInfoMessageToQueue(infoMessage, Color.red );
			}
		}
		else if(args.StatusEffect.StatusEffectType == EStatusEffectType.ShapesAddedToBoard)
		{
			if(args.AlertLevel == EAlertLevel.Yellow)
			{
				string infoMessage = new GameStringTableComboID("Stat.Eff.Block.Drop.Yellow").ResolveToString();
				AddNewInfoMessageToQueue(infoMessage, Color.yellow );
			}
			else if(args.AlertLevel == EAlertLevel.Red)
			{
				string infoMessage = new GameStringTableComboID("Stat.Eff.Block.Drop.Red").ResolveToString();
				AddNewInfoMessageToQueue(infoMessage, Color.red );
			}
		}
	}
	
	private void HandleInfoMessageForStatusEffectEnded(NotificationStatusEffectEndedArgs args)
	{
		// Not implemented
	}
	
	/// <summary>
	/// Waits 1.5 seconds, then hides the whole HUD root.
	/// </summary>
	private IEnumerator QueueEndGameWinHudHide()
	{
		yield return new WaitForSeconds(1.5f);
		HideHUD();
	}
#endregion
}
