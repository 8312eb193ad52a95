using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EventDefs = GeneralEvents;

/// <summary>
/// Global game manager, this object will be responsible for holding and managing the game state
/// </summary>
public class GameManagerStandard : GameManagerBase
{

	// PRIVATE/PROTECTED

	/// <summary>
	/// Number of LIVE(s) in current PLAY mode
	/// </summary>
	protected int PlayerLivesRemainingMax = 3;
	
	protected       int PlayerLivesRemaining; // Reset in Awake();

	protected PlayerGameStandardResults PlayerResults = new PlayerGameStandardResults();
	
	// dynamic?
	protected DropTimeManager   ShapeDropTimer ;

	protected DropQueueVisualManager ShapeDropQueueVisualManager;

	protected HolyDestroyer     ShapeBreakManager ;
	
	protected GameBoard		ActiveBoard;
	protected BoardControllerBase BoardController;
	protected ShatterManager ActiveBoardShatterManager;

	// protocol, don't have to impliment this class, but good idea to in future
	protected GameAlertManager  LevelAlertManager ;

	public    TutorialDisplayHelper   TutorialHelper ;

	/// <summary>
	/// High-level game stats (RAM-based) for game state display (pause scene)
	/// </summary>
	protected GameStandardStats	StandardStats;

	/// <summary>
	/// Game node info the game was started in (if it was!), can be null in editor
	/// </summary>
	protected MainframeNodeAttemptInfo	NodeAttemptInfo;
	protected bool						HACK_HasPreviouslyCompletedNode;
	/// <summary>
	/// Game node info for the overall display info for menu selection
	/// </summary>
	protected MainframeNodeStaticData	NodeStaticData;
	/// <summary>
	/// Data container combination of configurable node config data (game settings) and the recognized static data
	/// </summary>
	protected NodeDataContainer			NodeConfigData;
	/// <summary>
	/// Win condition from node would be setup at Awake() BEFORE InitializeWinConditionWithBoardParams() is called later
	/// </summary>
	protected GameWinConditionBase		WinConditionFromNode;
	protected EWinConditionSetup		WinConditionFromNodeSetup;
	/// <summary>
	/// Gameplay settings for the game the player is in (either a node or the hacked 'debug' gameplay style)
	/// </summary>
	protected GameSettingsStandard		GameSettingsFromNode;
	
	// Game stats
	public float	GameTime;// Count up time that we are in the game ||| Stopwatch
	public float	PlayerInControllerTime; // Similar to above, but is also halted during a couple other disabled input states
	
	/// <summary>
	/// The result of the game state (far from initialized value of None, going up in strength 100....)
	/// </summary>
	protected EGameResult	GameResult;
	
	/// <summary>
	/// Container and persistent history of win/loss stats (used for game state display AND awards at the end of a match)
	/// </summary>
	public StatsAndCountersContainer	GameStatContainer = new StatsAndCountersContainer();

	/// <summary>
	/// active BOSS in game if present
	/// </summary>
	public BossFactory BossLoader;

	/// <summary>
	/// Suit visual models
	/// </summary>
	public StanSuitFactory StanSuitLoader;

	/// <summary>
	/// Suit visual model attachments
	/// </summary>
	public SuitVisualAttachmentFactory StanSuitAttachmentLoader;

	/// <summary>
	/// Game state info for external and internal sub-states
	/// </summary>
	protected EGameState	GameState = EGameState.SceneInit;
	
	// Safety catch for starting controls too early
	private bool	SentGameWinMessage;	

	// Set by a halt of the game in progress, so that only its pop resumes the game
	private bool	GameHaltPushed;
	
	/// <summary>
	/// TEMP HACK FIX 2/16 - By the time we get the event that a win event has occured, the shape stuff*
	///  has already been cleared from the board (so we can't do the shape fly out and get the displayed'
	///  shape id) so we'll send it through on the start of the event...
	/// </summary>
	private BoardPosition HACK_ContinuousAreaBoardCenterPosWinArea;

	private List<RewardAndUnlockTranscript>  HACK_RewardTranscriptForWinReporting;
	
	// TEMP DEBUG WIN GAME SETTINGS
	public	int		INSPECTOR_XFixedContToWin	= -1;
	public	int		INSPECTOR_YFixedContToWin	= -1;
	public	float	INSPECTOR_PctExposeCoreToWin = -1F;


	private bool GameResultsSaved;
	

	/// <summary>
	/// TEMP TUTORIAL HACK
	/// </summary>
	private StatusEffectDefinitionBase_PeriodicActive HACK_CurrentStatusEffectForAlertLevel ;



	// print info counter only
	private float NextCheckTime = -1F;
	/// <summary>
	/// Minimum seconds of Time.time between win condition polls. NextCheckTime starts at -1, so the
	/// first poll happens on the first frame that reaches CheckWinConditionsMet.
	/// </summary>
	private float CheckTimeWait = .5F ;
	
	// for game board info
	public int NumSlotsOnPlaneXY;
	public int NumClearVerticalStacksPlaneXY;

	private Dictionary<EShapeLayoutType, int> ShapeLayoutCountsOnBoard = new Dictionary<EShapeLayoutType,int>();

	private EShapeLayoutType FirstShapeLayoutInDropQueue;
	private EShapeLayoutType SecondShapeLayoutInDropQueue;
	private EShapeLayoutType ThirdShapeLayoutInDropQueue;
	
	/// <summary>
	/// TEMP - flag that gets set whenever a status effect that locks the drop Q has started
	/// </summary>
	protected bool DropQueueBlockLock;
	
	
	/// <summary>
	/// TEMP - Rock steady timer pause
	/// </summary>
	private bool	DropTimerPausedFromAttachmentProc;
	
	/// <summary>
	/// Measured on the PlayerInControllerTime clock, not GameTime, so halts and the ending states
	/// don't use up the freeze. Holds -1 while no freeze is running.
	/// </summary>
	private float	DropTimerPausedFromAttachmentProcPlayerEndTime = -1F;
	
	
	
	// PUBLIC

	/// <summary>
	/// From the StandardGame whenever the Application Pauses (cell phone, or we lose window focus)
	/// </summary>
	/// <param name='reason'>
	/// Reason for the halt.
	/// </param>
	public void PushGameHaltStateChange(string reason)
	{
		// Only a game in progress can be halted. The flag marks this halt so
		// PopGameHaltStateChange resumes only what it halted, and not the PreGameSetup used before
		// play starts.
		if (GameState == EGameState.GameInProgress) {
			GameState = EGameState.PreGameSetup;			
			GameHaltPushed = true;
		}
	}

	/// <summary>
	/// Resumes only a halt made by PushGameHaltStateChange; with no halt pushed this does nothing.
	/// </summary>
	public void PopGameHaltStateChange()
	{
		// Popping from Pause is ok, but not from out scene load
		if (GameState == EGameState.PreGameSetup && GameHaltPushed) {
			GameState = EGameState.GameInProgress;				
			GameHaltPushed = false;
		}
	}

	/// <summary>
	/// Getter for the node attempt info used for both paths of this game mode (tutorial and actual node),
	/// can be NULL (editor only usually)
	/// </summary>
	/// <returns>
	/// The node attempt info.
	/// </returns>
	public MainframeNodeAttemptInfo	GetNodeAttemptInfo()
	{
		return NodeAttemptInfo;
	}

	protected override void Awake()
	{
		// Attempt to setup the node-specific aspects of the game based on any node info from mainframe selection scene
		NodeAttemptInfo = MainframeNodeAttemptInfo.Instance;
		// Node data stays null when the attempt wasn't set up, as with a board played directly in
		// the editor. Everything below must cope with null NodeConfigData and NodeStaticData.
		if (NodeAttemptInfo.IsInitializedForAttempt()) {
			NodeStaticData = NodeAttemptInfo.NodeStaticData;
			NodeConfigData = NodeAttemptInfo.NodeConfigData;
		}

		// Game settings and the win condition are built before base.Awake and before the drop
		// timer below, which reads GameSettingsFromNode.
		SetupGameSettingsFromNode();
		
		SetupWinConditionFromNodeConfigData();

		if (NodeDataContainerExtension.IsValid(NodeConfigData) && HACK_ProfileManagerSingleton.Instance != null)
		{
			HACK_HasPreviouslyCompletedNode = HACK_ProfileManagerSingleton.Instance.HasCompletedMainframeNode(NodeConfigData.MainframeAsIntID, NodeConfigData.NodeAsIntID);
		}
		else if (!Application.isEditor)
		{
			Debug.LogError("We have a node Config Data which isn't valid!");
		}
		else
		{
			Debug.Log("------- Appear to be playing an override board level in the editor");
		}

		
		PlayerResults = new PlayerGameStandardResults();

		// MUST BE called before any other (at least windcondition tracker) gets woken up
		// That's where we might reset EVERYTHING
		base.Awake();

		// A fresh component starts with 0 lives, so this fills it to the maximum. A nonzero value
		// set before Awake is kept.
		if( PlayerLivesRemaining == 0 )
		{
			PlayerLivesRemaining = PlayerLivesRemainingMax ;
		}
		
		if(LevelAlertManager == null)
		{
			// The alert manager gets the possibly null NodeStaticData and disables itself in that
			// case.
			LevelAlertManager = GameObjectHelpers.FindOrCreateComponentOnGameObject<GameAlertManager>(MyGameObject);
			LevelAlertManager.AssignSettingsFromNodeStaticData(this, NodeStaticData);
		}

		if (ShapeDropQueueVisualManager == null)
		{
			ShapeDropQueueVisualManager = GameObjectHelpers.FindOrCreateComponentOnGameObject<DropQueueVisualManager>(MyGameObject);
		}

		if( ShapeBreakManager == null )
		{
			ShapeBreakManager = GameObjectHelpers.FindOrCreateComponentOnGameObject<HolyDestroyer>(MyGameObject);
		}

		if (Player1Effects == null)
		{
			// Player effects must exist before the suit setup, the boss loader and the shatter
			// manager below, which all read them.
			Player1Effects = GameObjectHelpers.FindOrCreateComponentOnGameObject<PlayerEffectsManager>(MyGameObject);
			Player1Effects.RegisterGameManagerStandard(this);
		}

		MainframeNodeAttemptInfo.MainframeNodeAttemptSetupInfo tempSetupInfo = null;
		// tempSetupInfo stays null when no setup info exists. The suit block below then falls back
		// to the default suit at level 1.
		if (NodeAttemptInfo.GetSetupInfo(out tempSetupInfo))
		{
			Player1Effects.SetupPlayerEffectsWithSetupInfo(tempSetupInfo);
		}
		else
		{
			Player1Effects.SetupPlayerEffectsWithSetupInfo(null);
		}

		// SUIT START
		// setup and load the player's current suit
		ESuitType currentSuit = ESuitType.ST_Default;
		uint suitLevel = 1;
		if (tempSetupInfo != null && tempSetupInfo.PlayerSuit != null)
		{
			currentSuit = tempSetupInfo.PlayerSuit.EquippedSuit;
			suitLevel = tempSetupInfo.PlayerSuit.EquippedSuitLevel;
		}
		if (StanSuitLoader != null)
		{
			GameObject spawnedStanLocal = StanSuitLoader.LoadStanForSuitAndLevel(currentSuit, suitLevel);

			GameObject headAttachment;
			GameObject shoulderAttachment;
			GameObject chestAttachment;
			// StanSuitAttachmentLoader must be assigned whenever StanSuitLoader is, since it is
			// used here unchecked.
			StanSuitAttachmentLoader.SetupAndCreateSuitAttachmentsForConfig(Player1Effects.GetPlayerSuitConfig(),
			                                                                Player1Effects,
			                                                                spawnedStanLocal,
			                                                                out headAttachment, out shoulderAttachment, out chestAttachment);
		}
		// SUIT END

		// have to setup after player effects & after smartyparts gamemanager has been assigned
		BossLoader.LoadBossForMainframeNodeConfigData(NodeConfigData);

		// setup drop timer with settings flags
		// dunno, we may start this well before any player input, might use a personal ig cloud animation to start player at some later time
		if (ShapeDropTimer == null)
		{
			ShapeDropTimer = GameObjectHelpers.FindOrCreateComponentOnGameObject<DropTimeManager>(MyGameObject);
			Debug.Log("ShapeDropTimer:" + ShapeDropTimer);
			Debug.Log(" use timer:" + GameSettingsFromNode.UseShapeDropTimer);

			ShapeDropTimer.InitializeTimeWithStaticDataSettings(GameSettingsFromNode.UseShapeDropTimer, 
			                                                    GameSettingsFromNode.ShapeDropTimerOverrideDefaultBaseTime, 
			                                                    GameSettingsFromNode.ShapeDropTimerAdditionPerShapeShattered);
		}

		// setup shatter mgr
		if (ActiveBoardShatterManager == null)
		{
			ActiveBoardShatterManager = GameObjectHelpers.FindOrCreateComponentOnGameObject<ShatterManager>(MyGameObject);
			// The suit modifier is applied once at creation, so a later change in this scene
			// doesn't reach the shatter manager.
			ActiveBoardShatterManager.SetDelayBetweenShapeDestructionGlobalModifier(Player1Effects.Suit_ComboBreakTimeIntervalModifier());
		}

		// Listeners are removed in OnDestroy. Both lists must stay in step, or the notification
		// manager keeps a callback to a destroyed object.
		RegisterForNotificationEvents();
		
		// Time.timeScale is global and PauseGame sets it to 0, so a scene loaded from a paused
		// state would otherwise start frozen.
		Time.timeScale = 1F ;
		GameTime = 0F ;
		PlayerInControllerTime = 0;

		GetInfoFromMenu();

		// A new stats object is created on every Awake; no existing one is reused.
		GameObject standardStatsObject = new GameObject("_StandardStats", new System.Type[]{ typeof(GameStandardStats) });
		StandardStats = standardStatsObject.GetComponent<GameStandardStats>();

		LogGameStartInfo();
		LogSuitTypeForGameStart();
	}

	/// <summary>
	/// Sets up the <c>GameSettingsFromNode</c> member from data in the <c>NodeConfigData</c> member
	/// </summary>
	private void SetupGameSettingsFromNode()
	{
		// Invalid node data is expected in the editor. Both paths end with a non-null
		// GameSettingsFromNode, which later code reads unchecked.
		if (NodeDataContainerExtension.IsValid(NodeConfigData))
		{
			// ok, we can't assume anything, we could have not authored gamesettings for a node
			if (NodeConfigData.GameSettings != null)
			{
				GameSettingsFromNode = NodeConfigData.GameSettings;
			}
			else
			{
				Debug.LogWarning("Node Config Data doesn't have valid game settings!");
				GameSettingsFromNode = new GameSettingsStandard(); // setup standard game settings, lol
			}
		}
		else
		{
			// assume the 'default' gameplay
			GameSettingsFromNode = new GameSettingsStandard();
		}
	}
	
	/// <summary>
	/// Sets up the <c>WinConditionFromNode</c> member from data in the <c>NodeConfigData</c> member, and setting the <c>WinConditionFromNodeSetup</c>
	/// </summary>
	private void SetupWinConditionFromNodeConfigData()
	{
		if (NodeDataContainerExtension.IsValid(NodeConfigData) && NodeConfigData.GameSettings != null)
		{
			if (NodeConfigData.GameSettings.HackWinConditionType == EGameWinConditionHack.ExposedCore_NonContinuous_PercentageAmount)
			{
                float pctExposed = NodeConfigData.GameSettings.HackExposedCoreToWinPct;
				// The valid range is above 0 up to 1. Anything else, including exactly 0, falls
				// back to 0.15.
				if (pctExposed <= 0F || pctExposed > 1F)
				{
					Debug.LogWarning("game win expose pct is beyond expected bounds, clamping to 0.15F!");
					pctExposed = 0.15F;
				}

				WinConditionFromNode = new GameWinConditionExposedCore_NonContinuous_PercentageAmount(pctExposed);
				WinConditionFromNodeSetup = EWinConditionSetup.SetupFromNodeStaticData;				
			}
			else
			{
				Debug.LogWarning("Win condition from node config data isn't expected value:" + NodeConfigData.GameSettings.HackWinConditionType);
           	}
		}

		// Fallback to arbitrary default
		if (WinConditionFromNodeSetup == EWinConditionSetup.NotSetup)
		{
			// Relies on WinConditionFromNodeSetup still being NotSetup when the node path above
			// didn't succeed. The default needs 15 percent of the core exposed.
			WinConditionFromNode = new GameWinConditionExposedCore_NonContinuous_PercentageAmount(.15F);
			WinConditionFromNodeSetup = EWinConditionSetup.SetupToDefaultNoNodeStaticData;	
		}
	}

	protected override void Start()
	{
		base.Start();

		// Invoked by name, so renaming HACK_RestartShapeDropTimer breaks this without a compile
		// error. Invoke uses scaled time, so a timeScale of 0 delays it.
		Invoke("HACK_RestartShapeDropTimer", 0.01F);
	}

	/// <summary>
	/// Called when [application pause].
	/// </summary>
	/// <param name='paused'>
	/// Paused.
	/// </param>
	private void OnApplicationPause(bool paused)
	{
		// Only pauses; resuming is left to an explicit UnpauseGame. The editor is skipped so
		// losing focus there doesn't pause play.
		if (paused && !Application.isEditor )
		{
			// Testing Android crashes/false positives
			if (ShouldPauseGameForAppPause())
			{
				PauseGame("Application_Pause");				
			}
		}
	}

	/// <summary>
	/// Gets whether or not the game should pause on application pause.
	/// </summary>
	/// <returns>
	/// <c>true</c> if should pause game for app pause; otherwise, <c>false</c>.
	/// </returns>
	public bool ShouldPauseGameForAppPause()
	{
		// if game is over, WHO CARES????
		if (GameState == EGameState.GameEnding || GameState == EGameState.GameEnded )
			return false;

		return true;
	}

	private void Update()
	{
		// Scene init call to wait to start game to make sure we have a game board created, etc
		// The boardController will do the heavy lifting and call the next step
		// to start the countdown so everyone else knows we are playing
		if (GameState == EGameState.SceneInit)
		{
			// Leaving SceneInit at once makes sure the countdown coroutine is started only once.
			GameState = EGameState.PreGameSetup;
			float aPauseDelayTimeToPlayStart = 5F ;
			StartCoroutine(BeginGameInProgress(aPauseDelayTimeToPlayStart));
		}

		// Time.deltaTime is scaled, so every timer below stands still while the game is paused.
		float deltaTime = Time.deltaTime;
		
		// Manage basic game time regardless of game state from SceneInit --> end
		TickGameTimer(deltaTime);

		if (GameState == EGameState.GameInProgress)
		{
			// Player-controlled-action is a subset of gameState
			PlayerInControllerTime += deltaTime;

			// Compared against the player-control clock, so the freeze only expires during active
			// play.
			if (DropTimerPausedFromAttachmentProc && DropTimerPausedFromAttachmentProcPlayerEndTime <= PlayerInControllerTime)
			{
				ShapeDropTimer.StartShapeDropTimer();
				Debug.Log("Ending drop timer pause at player time:" + PlayerInControllerTime);
				DropTimerPausedFromAttachmentProc = false;
				DropTimerPausedFromAttachmentProcPlayerEndTime = -1F;
			}
		}

		// Tween of the board to new positions
		ShapeDropQueueVisualManager.TickTweens(deltaTime);

		// Drop Timer isn't dependent on player controlled time
		if (ShapeDropTimerCanTickForGameState())
		{
			ShapeDropTimer.TickTimer(deltaTime);
		}

		// Ok, do we need to tick these things on ALERT level remains constant between States  ???
		// Ok, do we need to tick these things on ALERT level remains constant between States  ???
		// Ok, do we need to tick these things on ALERT level remains constant between States  ???
		if (AlertManagerTimerCanTickForGameState())
		{
			// Alert levels only advance in GameInProgress, so the start delay and tutorial halts
			// don't count toward Yellow or Red.
			LevelAlertManager.TickTimer(deltaTime);
		}


		// ??? Player Effect time actually consumed by the LevelAlertManager
		if (Player1EffectsTimeCanTickForGameState())
		{
			Player1Effects.TickTimer(deltaTime);
		}
		
		
		
		// win condition check
		BoardPosition winSpaceCenterPos = new BoardPosition();
		// Returns false between polls, so detection can lag by up to CheckTimeWait seconds.
		bool winConditionMet = CheckWinConditionsMet(deltaTime, ref winSpaceCenterPos);
		
		// The GameResult None gate makes detection fire once, and a loss already recorded blocks a
		// later win.
		if (GameResult == EGameResult.None && winConditionMet)
		{
			GameState = EGameState.GameEnding;
			GameResult = EGameResult.WinConditionDetected;
			HACK_ContinuousAreaBoardCenterPosWinArea = winSpaceCenterPos;
			Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_GameWinConditionDetected, this, null);

			bool atLeastSingleCombo = ActiveBoardShatterManager.IsShatterComboActive();
			Debug.Log("Combo active at win detection:" + atLeastSingleCombo);
		}
		
		// SentGameWinMessage keeps the end sequence from being started again on later frames.
		if (GameResult == EGameResult.WinConditionDetected && !SentGameWinMessage)
		{
			SentGameWinMessage = true;
			StartCoroutine(StartEndGameWinSequence());
		}
	}
	
	/// <summary>
	/// Starts the end game win sequence.
	/// </summary>
	/// <returns>
	/// The end game win sequence.
	/// </returns>
	private IEnumerator StartEndGameWinSequence()
	{
		// The pre-end notice goes out before waiting for combos, so listeners learn of the win
		// while combos still score.
		Engine_NotificationManager.SharedInstance.SendNotification(EventDefs.Notification_PreEndGameWithWin, this, null);
		
		// ...wait for any combos to process even though we know we have met the win condition
		while (ActiveBoardShatterManager.IsShatterComboActive())
		{
			yield return new WaitForSeconds(0.1F);
		}
		
		// populate node attempt info
		PopulateAttemptInfoResultsForGameState(true);
		
		// The call above gives the rewards and fills HACK_RewardTranscriptForWinReporting. These
		// args must be built after it, or they carry a null transcript.
		NotificationEndGameWithWinArgs args = new NotificationEndGameWithWinArgs(HACK_RewardTranscriptForWinReporting);
		Engine_NotificationManager.SharedInstance.SendNotification(EventDefs.Notification_EndGameWithWin, this, args);
		
		// do special win shape flyout animation for visual reward
		bool randShapes = UnityEngine.Random.value >= .5F;
		StartCoroutine((BoardController as BoardControllerPrototype).ShapeFlyoutForWin(randShapes, HACK_ContinuousAreaBoardCenterPosWinArea, true));
		
		// GameEnded is set right after the flyout is started, not after it finishes.
		GameState = EGameState.GameEnded;
		
		// Game End info for Analytics
		LogGameEndWinInfo(HACK_RewardTranscriptForWinReporting);
	}


	/// <summary>
	/// Pairs with RegisterForNotificationEvents in Awake.
	/// </summary>
	private void OnDestroy()
	{
		 UnRegisterForNotificationEvents();
	}


	private void LogGameStartInfo()
	{
		Dictionary<string, string> tempTable = new Dictionary<string, string>();
		
		if (NodeDataContainerExtension.IsValid(NodeConfigData))
		{
			tempTable.Add("Node", NodeConfigData.MainframeAsIntID + "-" + NodeConfigData.NodeAsIntID);
		}
		
		ManagerAnalyticsSystem.GetManager().LogEventWithParams(EAnalyticEvent.GameStandardStart, tempTable);
	}

	/// <summary>
	/// Logs Suit type for game start event
	/// </summary>
	private void LogSuitTypeForGameStart()
	{
		if (Player1Effects != null && Player1Effects.GetPlayerSuitConfig() != null)
		{
			Dictionary<string, string> dict = Player1Effects.GetPlayerSuitConfig().GetSuitInfoParamsForAnalytics(false);
			switch (Player1Effects.GetPlayerSuitConfig().EquippedSuit)
			{
				case ESuitType.ST_Default:
					ManagerAnalyticsSystem.GetManager().LogEventWithParams(EAnalyticEvent.StartGameSuitBasic, dict);
					break;
				case ESuitType.ST_Juggernaut:
					ManagerAnalyticsSystem.GetManager().LogEventWithParams(EAnalyticEvent.StartGameSuitJugg, dict);
					break;
				case ESuitType.ST_Guardian:
					ManagerAnalyticsSystem.GetManager().LogEventWithParams(EAnalyticEvent.StartGameSuitGuard, dict);
					break;
			}
		}
	}

	private void LogGameEndWinInfo(List<RewardAndUnlockTranscript> rewardTranscript)
	{
		Dictionary<string, string> tempTable = new Dictionary<string, string>();
		tempTable.Add("Time", PlayerInControllerTime.ToString());
		tempTable.Add("Score", GetPlayerScore().ToString());
		
		// The transcript is only set on a rewarded win, so on other paths the reward fields are
		// left out of the event.
		if (HACK_RewardTranscriptForWinReporting != null)
		{
			List<RewardAndUnlockTranscript> expAppList = RewardAndUnlockTranscript.GetPointerListOfRecordsOfType(ERewardUnlockTranscriptType.SuitTypeXpApplication, rewardTranscript);
			List<RewardAndUnlockTranscript> moneyAwardList = RewardAndUnlockTranscript.GetPointerListOfRecordsOfType(ERewardUnlockTranscriptType.RewardedMoney, rewardTranscript);
		
			int xpEarned = expAppList[0].SuitXpRewardSummary.TotalXpToApply;
			int xpApplied = expAppList[0].SuitXpRewardSummary.TotalXpAppliedToSuit;	
			int moneyEarned = moneyAwardList[0].MoneyReward;
		
			tempTable.Add("XpEarned", xpEarned.ToString());
			tempTable.Add("XpAppliedToSuit", xpApplied.ToString());
			tempTable.Add("MoneyEarned", moneyEarned.ToString());
		}
		
		ManagerAnalyticsSystem.GetManager().LogEventWithParams(EAnalyticEvent.GameStandardEnd, tempTable);
	}
	
	/// <summary>
	/// Alert, drop timer and player effects share this gate. SceneInit, PreGameSetup (including
	/// halts) and both ending states stop all three.
	/// </summary>
	public bool	AlertManagerTimerCanTickForGameState()
	{
		// Unless we are in pause state AND NOT scene init, it's fine
		return (GameState == EGameState.GameInProgress);
	}
	
	public bool	ShapeDropTimerCanTickForGameState()
	{
		return (GameState == EGameState.GameInProgress);
	}
	
	public bool Player1EffectsTimeCanTickForGameState()
	{
		return (GameState == EGameState.GameInProgress);
	}
	
	/// <summary>
	/// Begins the game in progress.
	/// </summary>
	/// <returns>
	/// The game in progress.
	/// </returns>
	/// <param name='pausedelay'>
	/// The starting game logic delay time
	/// </param>
	private IEnumerator BeginGameInProgress(float pausedelay)
	{
		// BoardController may not be a prototype controller. The HUD changes are then skipped, but
		// the delay still runs.
		BoardControllerPrototype bcp = BoardController as BoardControllerPrototype;
		if (bcp != null ) {
			bcp.SetShapePreviewProxyVisible(false);
			BroadcastMessage("HideHUDExceptPause");
		}
		
		// Scaled time, so a pause during the countdown stretches it.
		yield return new WaitForSeconds(pausedelay);

		if (bcp != null ) {
			bcp.SetShapePreviewProxyVisible(true);
			BroadcastMessage("ActivateGameHud");
		}

		// Real play starts here. PlayerInControllerTime and the drop timer only advance from this
		// point.
		GameState = EGameState.GameInProgress;

		if (TutorialHelper != null)
		{
			string tutorialName;
			bool openedTutorialMenu = TutorialHelper.ShowInitialTutorialAndStoryForNode(this, HACK_ProfileManagerSingleton.Instance, out tutorialName);
			if (openedTutorialMenu)
			{
				// An opened tutorial drops the game back to PreGameSetup until
				// PopGameHaltStateChange.
				PushGameHaltStateChange(tutorialName);
			}
		}
	}
	
	public GameWinConditionBase GetWinConditionFromNode()
	{
		GameWinConditionBase realWin = null;
		// Returns null until a win condition has been set up, so callers must check.
		if (WinConditionFromNodeSetup != EWinConditionSetup.NotSetup)
		{
			realWin = WinConditionFromNode;
		}
		return realWin;
	}
	
	private bool CheckWinConditionsMet(float dt, ref BoardPosition hack_WinAreaCenterPos )
	{
		bool winConditionMet = false;
		
		if (WinConditionFromNode != null && WinConditionFromNode.IsInitialized())
		{
			// Time.time is scaled, so polls stop while paused.
			if (NextCheckTime <= Time.time)
			{
				NextCheckTime = Time.time + CheckTimeWait ;
				
				// Poll count the max slots so far
				CheckForCoreExposed();
				
				// @@ For now bleh!!!!!!!!! only poll every n seconds!!!! FORGET FORGET
				winConditionMet = WinTracker.CheckForWinConditionReached( ActiveBoard, this, WinConditionFromNode, ref hack_WinAreaCenterPos);
			}
		}
		else
		{
			Debug.LogWarning("No win condition from node");
		}
			
		return winConditionMet;
	}
	
	// Override 3
	public override bool PlayerCanMove()
	{
		return (GameState == EGameState.GameInProgress);
	}
	
	// Override 4
	public override bool PlayerCanDropShape()
	{
		return (GameState == EGameState.GameInProgress);
	}
	
	public virtual bool PlayerCanUsePrograms()
	{
		return (GameState == EGameState.GameInProgress);
	}
	
	private int CalculatePointsForShatterSequence(int shapesDirectTotalPoints, int shapesDirectBrokenCount, int shapesProximityTotalPoints, int shapeProximityBrokenCount, float shapeScoreMultiplierFactor,
	                                              out bool didScoreCrit)
	{
		// Direct points are weighted by broken count minus 1.5. With 3 broken shapes worth 100 in
		// total the factor is 1.5, giving 150; with 1 broken shape the factor is -0.5.
		float valueForShapeIncrement = (shapesDirectBrokenCount - 1.5F);
		
		// check for combo crit chance
		bool comboCrit;
		float comboCritMultipler = Player1Effects.SuitAttachment_RollForComboCriticalFinalScoreMultiplier(out comboCrit);
		didScoreCrit = comboCrit;
		
		float directShapeTotalScore = shapesDirectTotalPoints * valueForShapeIncrement;
		float preCritScore = directShapeTotalScore + shapesProximityTotalPoints;
		
		// Example: 150 direct plus 40 proximity is 190. Times 2 from shapes and 1.5 from a crit
		// gives 570.
		float baseCritScore = (preCritScore * shapeScoreMultiplierFactor) * comboCritMultipler ;
		// The cast truncates toward zero, so 570.9 becomes 570 and -0.5 becomes 0.
		int scoreToReturn = (int) baseCritScore;
		if (comboCrit)
		{
			Debug.Log("Combo Crit proc for multiplier:" + comboCritMultipler + " final:" + scoreToReturn);
		}

		return scoreToReturn;
	}


	/// <summary>
	/// Gives relevant rewards to profile manager based on successful node completion.
	/// </summary>
	/// <param name='attemptInfo'>
	/// Attempt info.
	/// </param>
	/// <param name='playerProfile'>
	/// Player profile.
	/// </param>
	/// <param name='beatNode'>
	/// If set to <c>true</c> beat node.
	/// </param>
	public void GiveRewardsForNodeCompletion(MainframeNodeAttemptInfo attemptInfo, ProfileManager playerProfile, bool beatNode, int score, int totalMoney, int totalExp, float playerControlTime,
	                                         int playerRemainingLives, StatsAndCountersContainer stats, PlayerSuitTypeSetupInfo suitConfig)
	{
		// Neither early return changes the profile or sets HACK_RewardTranscriptForWinReporting.
		if (playerProfile == null || !playerProfile.IsProfileLoaded())
		{
			Debug.LogError("invalid playerprofile sent to reward manager, can't assign rewards for node completion");
			return;
		}
		if (attemptInfo == null || !attemptInfo.IsInitializedForAttempt())
		{
			Debug.Log("invalid attemptinfo sent to reward manager, can't save results to profile");
			return;
		}

		int mainframeID = attemptInfo.MainframeID;
		int nodeID = attemptInfo.NodeID;
		
		if (beatNode)
		{
			List<RewardAndUnlockTranscript> transcriptForResultsDisplay = new List<RewardAndUnlockTranscript>();

			PreScoringPassesValues preScoreValues = new PreScoringPassesValues();
			// The balance is read before any reward pass adds money, so the final money transcript
			// can show the change since game start.
			preScoreValues.PreScoringPlayerMoney = playerProfile.GetMoney();

			GamePassRelatedStuffChanged gamePassChanges = new GamePassRelatedStuffChanged();
			// Secondary objectives are only checked on repeat completions of the node.
			if (HACK_HasPreviouslyCompletedNode)
			{
				GameInfoForSecondaryCheck gameInfoForSecondaryCheck = new GameInfoForSecondaryCheck(suitConfig.EquippedSuit, score, totalMoney, playerRemainingLives, playerControlTime, stats);
				gamePassChanges.BeatLockedSecondaryObjective = UnlockManager.EvaluateUnlockedSecondaryObjective(mainframeID, nodeID, gameInfoForSecondaryCheck, playerProfile, transcriptForResultsDisplay );
			}			
			gamePassChanges.MoneyEarnedFromGamePlay = totalMoney ;
			
			// any post boss beat node stuff for profile/reward icon update
			if (NodeDataContainerExtension.IsValid(NodeConfigData) &&
			    NodeConfigData.NodeType == EMainframeNodeType.Boss)
			{
				AchievementHelper.DefeatedBoss(mainframeID);
				
				RewardAndUnlockTranscript bossBeatenTranscript = RewardAndUnlockTranscript.MainframeBossDefeated(mainframeID, nodeID);
				transcriptForResultsDisplay.Add(bossBeatenTranscript);
			}

			// apply player suit XP as earned
			SuitTypeXpAllocationSummary xpAllocationSummary;
			// XP goes on before the suit level is refreshed, so GiveRewardsForSuitLevel sees any
			// level-up from this game.
			HACK_SuitUnlockHelper.ApplySuitTypeXpAndLevelUps(suitConfig.EquippedSuit, totalExp, playerProfile, transcriptForResultsDisplay, out xpAllocationSummary);
			suitConfig.UpdateSuitLevelForSuitType(playerProfile);
			// give out any level reward that occurred
			RewardManager.GiveRewardsForSuitLevel(suitConfig.EquippedSuit, suitConfig.EquippedSuitLevel, playerProfile, transcriptForResultsDisplay);

			// now give out any direct level reward first pass
			RewardManager.GiveRewardsForNodeCompletion(mainframeID, nodeID, attemptInfo, playerProfile, transcriptForResultsDisplay);
			
			for (int i = 0; i < transcriptForResultsDisplay.Count; i++)
			{
				Debug.Log(string.Format("    {0} -> ({1})", i, transcriptForResultsDisplay[i].PrintVarInfo()));
			}

			// Add profile node attempt data
			// It has to come AFTER the unlock first pass because part of the unlock manager first pass is to check for node unlocks, which would not longer have been true in the 2nd pass
			bool recordSuccess = playerProfile.RecordMainframeNodeCompletion(mainframeID, nodeID, score, totalMoney, totalExp, suitConfig.EquippedSuit, beatNode, gamePassChanges.BeatLockedSecondaryObjective);
			Debug.Log("save to profile success:" + recordSuccess);

			StatsPassRelatedStuffChanged statsPassChanges = new StatsPassRelatedStuffChanged();
			if (gamePassChanges.BeatLockedSecondaryObjective)
			{
				UnlockManager.FigureOutSecondaryObjectiveUnlocksReward(ref statsPassChanges, playerProfile, transcriptForResultsDisplay);
			}
			
			bool recordSuccess2 = playerProfile.RecordMainframeNodeCompletionPassTwo(statsPassChanges);
			Debug.Log("save to profile success 2:" + recordSuccess2);
			
			// Now update totals based on stat secondary reward unlock pass
			int totalMoneyForTotalAward = gamePassChanges.MoneyEarnedFromGamePlay + statsPassChanges.MoneyEarnedFromStatsPass;
			
			// The total is gameplay money plus stats-pass money. The transcript is kept for the
			// win report only on this path.
			RewardAndUnlockTranscript moneySinceLastGameStart = RewardAndUnlockTranscript.RewardedMoney( totalMoneyForTotalAward, preScoreValues.PreScoringPlayerMoney);
			transcriptForResultsDisplay.Add(moneySinceLastGameStart);
			HACK_RewardTranscriptForWinReporting = transcriptForResultsDisplay;
		}
		else
		{
			Debug.Log("Node attempt info not saved to profile because node wasn't beaten");
			// failure here just means that the user lost the node and wasn't complete, that's ok, we still want to save the info for display and such
		}
	}
	
	/// <summary>
	/// Returns 0 without valid node data.
	/// </summary>
	public int GetNodeCompletionMoneyRewardBase(bool previouslyCompletedNode)
	{
		int baseRewardMoney = 0;
		if (NodeDataContainerExtension.IsValid(NodeConfigData))
		{
			if (previouslyCompletedNode)
			{
				baseRewardMoney = NodeConfigData.CompletionMoneyRewardRecurring;
			}
			else
			{
				baseRewardMoney = NodeConfigData.CompletionMoneyRewardFirstTime;
			}
		}
		return baseRewardMoney;
	}
	
	public int GetNodeCompletionExperienceRewardBase(bool previouslyCompletedNode)
	{
		int baseRewardEXP = 0;
		if (NodeDataContainerExtension.IsValid(NodeConfigData))
		{
			if (previouslyCompletedNode)
			{
				baseRewardEXP = NodeConfigData.CompletionXpRewardRecurring;
			}
			else
			{
				baseRewardEXP = NodeConfigData.CompletionXpRewardFirstTime;
			}
		}
		return baseRewardEXP;	
	}

	/// <summary>
	/// Returns false with a cap of 0 when there is no valid node data; callers then apply no cap.
	/// </summary>
	public bool GetNodeMaxTotalMoneyCap(out int maxTotalMoney)
	{
		bool hasvalidMax = false;
		maxTotalMoney = 0;
		if (NodeDataContainerExtension.IsValid(NodeConfigData))
		{
			maxTotalMoney = NodeConfigData.TotalMoneyRewardMax;
			hasvalidMax = true;
		}
		
		return hasvalidMax;
	}

	public bool GetNodeMaxTotalExperienceCap(out int maxTotalXP)
	{
		bool hasvalidMax = false;
		maxTotalXP = 0;
		if (NodeDataContainerExtension.IsValid(NodeConfigData))
		{
			maxTotalXP = NodeConfigData.TotalXpRewardMax;
			hasvalidMax = true;
		}
		
		return hasvalidMax;
		
	}


	/// <summary>
	/// User-Requested only - restart the attempt from player-controlled gameplay state
	/// </summary>
	public void RestartCurrentAttempt()
	{
		MainframeNodeAttemptInfo.ResetNodeAttemptResults();

		ManagerAnalyticsSystem.GetManager().LogEvent(EAnalyticEvent.RestartingNodeAttempt);
		
		// Reloads the current scene. Awake then resets lives, game time and timeScale.
		Application.LoadLevel(Application.loadedLevelName);		
	}

	/// <summary>
	/// Players leaving the node early
	/// </summary>
	public void LeavingLevelEarly()
	{
		ManagerAnalyticsSystem.GetManager().LogEvent(EAnalyticEvent.LeavingNodeAttemptEarly);
		// playedToEnd false means no rewards are given, even if a win was detected.
		PopulateAttemptInfoResultsForGameState(false);
	}
	
	/// <summary>
	/// Processes the results to the profile information. Game completed node attempt record, saves unlocks, rewards won in the game
	/// </summary>
	/// <param name='playedToEnd'>
	/// If the game was played to its end
	/// </param>
	private void PopulateAttemptInfoResultsForGameState(bool playedToEnd)
	{
		// Only a rewarded win sets GameResultsSaved. After a loss or an early exit this can run
		// again, and SaveResultInfoToInstance is called again.
		if (!GameResultsSaved)
		{
			int score = GetPlayerScore();
			MoneySummary moneySummary;
			// Money and XP are computed on every path, so the attempt info holds them even when
			// nothing is awarded.
			GetMoneyForNodeCompletion(out moneySummary, HACK_HasPreviouslyCompletedNode);
			Debug.Log("totalMoney:" + moneySummary.NetTotal + " base node money:" + moneySummary.NetBaseNodeMoney + " combo money:" + moneySummary.NetComboBonusMoney);
			
			ExperienceSummary expSummary;
			GetExperienceForNodeCompletion(out expSummary, HACK_HasPreviouslyCompletedNode);
			Debug.Log("New totalExp:" + expSummary.NetTotal + " base node xp:" + expSummary.NetBaseNodeExp + " combo xp:" + expSummary.NetComboBonusExp);
			
			bool wonGame = (GameResult == EGameResult.WinConditionDetected);
			
			// Rewards need both a finished game and a detected win. A loss at zero lives reaches
			// here with playedToEnd true but wonGame false.
			if (playedToEnd && wonGame) {
				GiveRewardsForNodeCompletion(NodeAttemptInfo, HACK_ProfileManagerSingleton.Instance, wonGame, score, moneySummary.NetTotal, expSummary.NetTotal,
				                             PlayerInControllerTime, GetPlayerLivesRemaining(), GameStatContainer, Player1Effects.GetPlayerSuitConfig());
				GameResultsSaved = true;
			}
			else
			{
				Debug.Log("Left game early, not saving results to profile");
			}
			
			// HACK_RewardTranscriptForWinReporting is null here unless rewards were given in this
			// call or an earlier one.
			NodeAttemptInfo.SaveResultInfoToInstance(playedToEnd, wonGame, score, moneySummary.NetTotal, expSummary.NetTotal, HACK_RewardTranscriptForWinReporting);
		}
		else
		{
			Debug.LogWarning("PopulateAttemptInfoResultsForGameState called after game profile save done");
		}
		
	}
		
    /// <summary>
    /// Gets the initial info from menu.
    /// </summary>
    private void GetInfoFromMenu()
    {
		int mainframeID;
        int nodeID;
        int playID;
		MainframeNodeAttemptInfo.MainframeNodeAttemptSetupInfo setupInfo;

		if (MainframeNodeAttemptInfo.GetMainfameNodePlayerInfo(out mainframeID, out nodeID, out playID, out setupInfo))
		{
			Debug.Log ("$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$ - mainframeID " + mainframeID + " nodeID " + nodeID + " playerID " + playID);
		}
		else
		{
			Debug.Log("------------------------------- Didn't find mainframe node attempt info");
		}
	}
	
	public int GetPlayerLivesRemaining()
	{
		return PlayerLivesRemaining;
	}
	
	public int GetPlayerLivesRemainingMax()
	{
		return PlayerLivesRemainingMax;
	}
	
	public int GetPlayerScore()
	{
		return PlayerResults.PlayerTotalScore;
	}

	public int GetPlayerEarnedMoneyFromCombos()
	{
		return PlayerResults.PlayerEarnedMoneyFromCombos;
	}
	
	public int GetPlayerEarnedExperienceFromCombos()
	{
		return PlayerResults.PlayerEarnedExperienceFromCombos;
	}
	
	public NodeDataContainer GetNodeConfigData()
	{
		return NodeConfigData;
	}
	
	public PlayerEffectsManager GetPlayer1Effects()
	{
		return Player1Effects;
	}
	
	public float GetDropTimerStatusEffectsFixedModifier()
	{
		float dropTimerModifier = 0F;
		// Only applies while the periodic effect is in its active phase, not during its start
		// delay or cooldown.
		if (LevelAlertManager.CurrentPeriodSEActive())
		{
			StatusEffect_DropTimerFixedModifierBase driverSE = HACK_CurrentStatusEffectForAlertLevel as StatusEffect_DropTimerFixedModifierBase;
			if (driverSE != null)
			{
				dropTimerModifier = driverSE.GetTimerFixedModifier();
				// The result is always 0 or less. A configured 2 becomes -2, and a negative value
				// passes unchanged.
				if (dropTimerModifier > 0F)
				{
					dropTimerModifier = -dropTimerModifier;
				}
			}
			
		}
		return dropTimerModifier;
	}
	
	/// <summary>
	/// Notify when a new active status effect has occured in the alert manager
	/// </summary>
	public void Notify_StatusEffectStarted(StatusEffectDefinitionBase_PeriodicActive activeEffect, float statusActiveDurationWithMods, EAlertLevel alertLevel )
	{
		// first check for suit effect
		float suitEffectResistPct = Player1Effects.Suit_StatusEffectResistChancePct();
		// Random.value lies in [0, 1], so a resist chance of 0.25 resists about a quarter of
		// activations. A resisted activation skips the timer recalculation, the drop queue lock,
		// the drop storm and the started event.
		if (suitEffectResistPct > 0F && UnityEngine.Random.value <= suitEffectResistPct)
		{
			NotificationSuitEffectStatusEffectResistArgs suitResistArgs = new NotificationSuitEffectStatusEffectResistArgs(activeEffect, alertLevel);
			Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_SuitEffect_StatusEffectResist, this, suitResistArgs );
		}
		else
		{
			// going to leave as is, with 'old' drop timer as time will already be elapsing due to pause with bubble effects
			if (ShapeDropTimer != null) {
				ShapeDropTimer.RequestRecalculatePlayerMaxShapeDropTime(true);
			}
			// ??? do we even need this notification 
			
			if (activeEffect is StatusEffect_DropQueueLockedBase)
			{
				DropQueueBlockLock = true;
			}
			else if (activeEffect is StatusEffect_ShapeDropStormBase)
			{
				// ok, for shape drop storm, we don't use the timer and slowly run down box, we use a light and 
				StartShapeDropStormStatusEffect(activeEffect as StatusEffect_ShapeDropStormBase);
			}
			
			
			NotificationStatusEffectStartedArgs args = new NotificationStatusEffectStartedArgs(activeEffect, alertLevel);
			Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_StatusEffectStarted, this, args );
		}
	}
	
	/// <summary>
	/// Notifies when a disabled status effect occurs
	/// </summary>
	public void Notify_StatusEffectDisabled(StatusEffectDefinitionBase_PeriodicActive inactiveEffect, EAlertLevel alertLevel)
	{
		// ok, going to leave as is, with 'old' drop timer as time will already be elapsing due to pause with bubble effects
		if (ShapeDropTimer != null) {
			// This also runs after a resisted activation, since the alert manager doesn't know
			// about the resist. Each branch here must be harmless for an effect that never
			// started.
			ShapeDropTimer.RequestRecalculatePlayerMaxShapeDropTime(true);
		}
		// ??? do we even need this notification 
		if (inactiveEffect is StatusEffect_DropQueueLockedBase)
		{
			DropQueueBlockLock = false;
		}
		else if ( inactiveEffect is StatusEffect_ShapeDropStormBase )
		{
			StopShapeDropStormStatusEffect();
		}
		
		NotificationStatusEffectEndedArgs args = new NotificationStatusEffectEndedArgs(inactiveEffect, alertLevel);
		Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_StatusEffectEnded, this, args );
	}

	public void Notify_NewStatusEffectForAlertLevel(StatusEffectDefinitionBase_PeriodicActive newSE )
	{
		// Kept only for GetDropTimerStatusEffectsFixedModifier; the alert manager owns the timing.
		HACK_CurrentStatusEffectForAlertLevel = newSE ;
	}
	
	public void Notify_RemoveStatusEffect(StatusEffectDefinitionBase_PeriodicActive removeSE )
	{
		// The drop queue lock is released here too, so leaving an alert level while the effect is
		// active still unblocks the queue.
		HACK_CurrentStatusEffectForAlertLevel = null;
		DropQueueBlockLock = false;
	}
	
	/// <summary>
	/// Coroutine argument for ShapeDropStorm.
	/// </summary>
	public struct DropStormInfo
	{
		public int DropCount;
		public float TimeBetweenDrops;
		
		public DropStormInfo(int dropCount, float timebtwdrops)
		{
			DropCount = dropCount;
			TimeBetweenDrops = timebtwdrops;
		}
	}
	
	public void StartShapeDropStormStatusEffect(StatusEffect_ShapeDropStormBase effect)
	{
		// Uses the definition's ActiveDuration, not the suit-modified duration given to
		// Notify_StatusEffectStarted. A negative duration counts as 0 and ends in the "all at
		// once" warning.
		float maxDropTime = effect.ActiveDuration >= 0F ? effect.ActiveDuration : 0F ;
		int howManyShapesToDrop = effect.GetNumberShapesToDrop() > 0 ? effect.GetNumberShapesToDrop() : 0 ;
		
		if (howManyShapesToDrop <= 0)
		{
			Debug.LogWarning("drop storm effect triggered with 0 shapes to drop specified");
		}
		else if (maxDropTime > 0F)
		{
			if ( howManyShapesToDrop > 0 )
			{
				// Drops are spread over the duration: 10 s and 5 shapes give one drop every 2 s.
				float timeBetweenDrops = (maxDropTime  / howManyShapesToDrop);
				Debug.Log("executing shape drops every:" + timeBetweenDrops);
				// Started by name so StopShapeDropStormStatusEffect can stop it with the same
				// string. Both strings must match the method name.
				StartCoroutine("ShapeDropStorm", new DropStormInfo(howManyShapesToDrop, timeBetweenDrops ));
			}			
		}
		else
		{
			Debug.LogWarning("Dropping all shapes at once is not supported");
		}
	}
	
	protected void StopShapeDropStormStatusEffect()
	{
		StopCoroutine("ShapeDropStorm");
	}
	
	private IEnumerator ShapeDropStorm(DropStormInfo dropInfo)
	{
		int dropCounter = 0 ;
		float timeToNextDrop = 0F;
		
		// Only successful drops count, so a board that keeps rejecting shapes keeps the coroutine
		// running until the effect stops or the game ends.
		while (dropCounter < dropInfo.DropCount)
		{
			// The countdown and drops pause outside GameInProgress, including halts.
			if (GameState == EGameState.GameInProgress)
			{
				if (timeToNextDrop <= 0F)
				{
					// Allows up to 11 tries per drop: the first attempt plus 10 retries.
					int attemptcounter = 1;
					bool addhappened = ((BoardControllerPrototype) BoardController).AddRandomShapeToBoardNearCamera();
					while (!addhappened && attemptcounter <= 10)
					{
						// give 10 tries to get a shape with no gaps on board
						attemptcounter++;
						addhappened = ((BoardControllerPrototype) BoardController).AddRandomShapeToBoardNearCamera();
					}
					
					if (addhappened)
					{
						dropCounter++;
					}
					
					// The wait restarts even after a failed drop, and the countdown begins on the
					// next frame. Spacing is therefore TimeBetweenDrops plus about one frame.
					timeToNextDrop = dropInfo.TimeBetweenDrops;
				}
				else
				{
					timeToNextDrop -= Time.deltaTime;
				}
			}
			else if (GameState == EGameState.GameEnding || GameState == EGameState.GameEnded )
			{
				// Ends the storm when the game ends, even with drops left.
				break;
			}
			
			yield return null;
		}

	}
	
	public struct ExperienceSummary
	{
		public int NetBaseNodeExp;
		public int NetComboBonusExp;
		public int NetTotal;
		
		public ExperienceSummary(int netBase, int netCombo, int netTotal)
		{
			NetBaseNodeExp = netBase;
			NetComboBonusExp = netCombo;
			NetTotal = netTotal;
		}
	}
	
	public struct MoneySummary
	{
		public int NetBaseNodeMoney;
		public int NetComboBonusMoney;
		public int NetTotal;
		
		public MoneySummary(int netBase, int netCombo, int netTotal)
		{
			NetBaseNodeMoney = netBase;
			NetComboBonusMoney = netCombo;
			NetTotal = netTotal;
		}
	}

	/// <summary>
	/// Gets the experience for node completion based on node static data and the <paramref name="previouslyCompletedNode"/> flag
	/// </summary>
	public void GetExperienceForNodeCompletion(out ExperienceSummary summaryExp, bool previouslyCompletedNode )
	{
		int playerBaseNodeCompletionXP = GetNodeCompletionExperienceRewardBase(previouslyCompletedNode);
		int playerComboContributingEXP = GetPlayerEarnedExperienceFromCombos();
		
		// Check suits for potential modifiers
		float suit_specific_expModifierTotal = GetSuitEndOfGameExpModifiersMultiplicative();
		
		// Base and combo XP are scaled and truncated separately. Base 100, combo 50 and modifier
		// 1.2 give 120 and 60, for 180 in total.
		int new_playerBaseNodeCompletionXP = (int) (playerBaseNodeCompletionXP * suit_specific_expModifierTotal);
		int new_playerComboContributingEXP = (int) (playerComboContributingEXP * suit_specific_expModifierTotal);
		int newTotalXPNet = (new_playerBaseNodeCompletionXP + new_playerComboContributingEXP);
		
		int gameCompletionXPMax;
		int new_gameExpMax = 0;
		if (GetNodeMaxTotalExperienceCap(out gameCompletionXPMax))
		{
			// The cap is scaled by the same modifier, and only combo XP is cut. A cap of 120
			// scales to 144, so the 36 over comes off the 60 combo XP, leaving 24 and a total of
			// 144.
			new_gameExpMax = (int) (gameCompletionXPMax * suit_specific_expModifierTotal);
			if (newTotalXPNet > new_gameExpMax)
			{
				// sweet, looks like we have to cut into previous bonus to this many XPs
				int xpOverTotalMax = newTotalXPNet - new_gameExpMax ;
				if (xpOverTotalMax <= new_playerComboContributingEXP)
				{
					new_playerComboContributingEXP -= xpOverTotalMax; // if correct!!!
				}
				else
				{
					Debug.LogWarning("max exp cap will cut into the node completion reward, not supported!");
					new_playerComboContributingEXP = 0; // if wrong
				}
				
				newTotalXPNet = (new_playerBaseNodeCompletionXP + new_playerComboContributingEXP);
			}			
		}

		summaryExp = new ExperienceSummary(new_playerBaseNodeCompletionXP, new_playerComboContributingEXP, newTotalXPNet);
	}
	
	
	/// <summary>
	/// Get money reward for node completion based on static data and the <paramref name="previouslyCompletedNode"/> flag
	/// </summary>
	public void GetMoneyForNodeCompletion(out MoneySummary summaryMoney, bool previouslyCompletedNode)
	{
		int playerBaseNodeCompletionMoney = GetNodeCompletionMoneyRewardBase(previouslyCompletedNode);
		int playerComboContributingMoney = GetPlayerEarnedMoneyFromCombos();

		// Check suits for potential modifiers
		float suit_specific_MoneyModifierTotal = GetSuitEndOfGameMoneyModifiersMultiplicative();
		
		// Same scheme as XP: base 200, combo 90 and modifier 0.5 give 100 and 45.
		int new_playerBaseNodeCompletionMoney = (int) (playerBaseNodeCompletionMoney * suit_specific_MoneyModifierTotal);
		int new_playerComboContributingMoney = (int) (playerComboContributingMoney * suit_specific_MoneyModifierTotal);
		int newTotalMoneyNet = (new_playerBaseNodeCompletionMoney + new_playerComboContributingMoney);
		
		int gameCompletionCashMax;
		int new_gameMoneyMax = 0;
		if (GetNodeMaxTotalMoneyCap(out gameCompletionCashMax))
		{
			// A cap of 120 scales to 60. The 85 over is more than the 45 combo money, so combo
			// money drops to 0 and the total stays at 100, above the cap.
			new_gameMoneyMax = (int) (gameCompletionCashMax * suit_specific_MoneyModifierTotal);
			if (newTotalMoneyNet > new_gameMoneyMax)
			{
				// sweet, looks like we have to cut into previous bonus to this many XPs
				int moneyOverTotalMax = newTotalMoneyNet - new_gameMoneyMax ;
				if (moneyOverTotalMax <= new_playerComboContributingMoney)
				{
					new_playerComboContributingMoney -= moneyOverTotalMax;// if correct!!!
				}
				else
				{
					Debug.LogWarning("max money cap will cut into the node completion reward, not supported!");
					new_playerComboContributingMoney = 0; // if wrong
				}
				
				newTotalMoneyNet = (new_playerBaseNodeCompletionMoney + new_playerComboContributingMoney);
			}			
		}

		summaryMoney = new MoneySummary(new_playerBaseNodeCompletionMoney, new_playerComboContributingMoney, newTotalMoneyNet);
	}

	/// <summary>
	/// Gets the total end-of-game Exp modifier based on player suit and their modifiers.
	/// </summary>
	public float GetSuitEndOfGameExpModifiersMultiplicative()
	{
		float suit_specific_expModifierTotal = Player1Effects.Suit_EndOfGameGeneralExperienceModifier();
		// Full lives means equal to the maximum, so a game that lost a life and regenerated back
		// to full counts as full lives.
		if (GetPlayerLivesRemaining() == GetPlayerLivesRemainingMax())
		{
			// Example: a general 1.1 and a full-lives 1.5 give 1.65.
			suit_specific_expModifierTotal *= Player1Effects.Suit_AllLivesRemainingExperienceModifier();
		}
		else
		{
			suit_specific_expModifierTotal *= Player1Effects.Suit_NotAllLivesRemainingExperienceModifier();
		}
		
		// Negative products are floored to 0, so rewards can shrink to nothing but never go
		// negative.
		if (suit_specific_expModifierTotal < 0F)
		{
			Debug.LogWarning("money modifier is < 0, defaulting to 0");
			suit_specific_expModifierTotal = 0F ;
		}

		return suit_specific_expModifierTotal;
	}

	/// <summary>
	/// Gets the total end-of-game Money modifier based on player suit and their modifiers.
	/// </summary>
	/// <returns>
	/// The suit end of game money modifiers multiplicative.
	/// </returns>
	public float GetSuitEndOfGameMoneyModifiersMultiplicative()
	{
		float suit_specific_MoneyModifierTotal = Player1Effects.Suit_EndOfGameGeneralMoneyModifier();
		if (GetPlayerLivesRemaining() == GetPlayerLivesRemainingMax())
		{
			suit_specific_MoneyModifierTotal *= Player1Effects.Suit_AllLivesRemainingMoneyModifier();
		}
		else
		{
			suit_specific_MoneyModifierTotal *= Player1Effects.Suit_NotAllLivesRemainingMoneyModifier();
		}
		
		if (suit_specific_MoneyModifierTotal < 0F)
		{
			Debug.LogWarning("money modifier is < 0, defaulting to 0");
			suit_specific_MoneyModifierTotal = 0F ;
		}

		return suit_specific_MoneyModifierTotal;
	}

	/// <summary>
	/// The board controller registers itself with the Game Manager
	/// </summary>
	public void RegisterBoardController(BoardControllerBase newController)
	{
		BoardController = newController;
	}

	public void HACK_RestartShapeDropTimer()
	{
		ShapeDropTimer.RestartShapeDropTimer();
	}

	public DropTimeManager HACK_GetShapeDropTimer()
	{
		return ShapeDropTimer;
	}

	public GameAlertManager	GetAlertManager()
	{
		return LevelAlertManager;
	}
	
	public void	HACK_ToggleNoLifeLoss()
	{
		DebugSettings.NoLifeLoss = !DebugSettings.NoLifeLoss ;
	}

	public HolyDestroyer	GetShapeBreakManager()
	{
		return ShapeBreakManager;
	}

	/// <summary>
	/// Also reached through the Notification_BoardCreated listener. The shatter and break managers
	/// must already exist, which Awake ensures before registering.
	/// </summary>
	public virtual void NotifyBoardCreated(GameBoard newBoard)
	{
		// Only expecting this to be called once at the moment due to single board and whatnot
		// @ making an if artificially so this can bloom later without much fuss (unless the board size changes? teleport?)
		if (ActiveBoard != null)
		{
			// Again, not expecting this (yet, design-time)
			Debug.LogError("GameManagerStandard::NotifyBoardCreated called with ActiveBoard already set, can't handle board switching!");
		}
		
		// A second board replaces the first after the error log.
		ActiveBoard = newBoard ;

		ShapeBreakManager.NotifyBoardCreated( ActiveBoard);
		ActiveBoardShatterManager.NotifyBoardCreated( ActiveBoard);

		// The drop queue is filled from the new board's layout counts, so this must follow the
		// board assignment.
		DoInitialHeldShapeSetup();
	}

	private void CheckForCoreExposed()
	{
		if (ActiveBoard != null)
		{
			// The slot count uses the board sizes, while the loop below walks the tracker's own
			// dimensions.
			NumSlotsOnPlaneXY = ActiveBoard.BoardXSize * ActiveBoard.BoardYSize;
			NumClearVerticalStacksPlaneXY = 0;

			byte curStackHeight;
			byte[,] tempStackRef = ActiveBoard.VerticalColumnShapeTracker;
			
			int maxX = tempStackRef.GetLength(0);
			int maxY = tempStackRef.GetLength(1);
			
			for( int x = 0; x < maxX; x++ )
			{
				for( int y = 0; y < maxY; y++ )
				{
					curStackHeight = tempStackRef[x,y] ;
					
					// Count the empty vertical stacks
					if (curStackHeight == 0)
					{
						NumClearVerticalStacksPlaneXY++;
					}
				}
			}
		}
	}

	/// <summary>
	/// Ticks the game timer.
	/// </summary>
	/// <param name='dt'>
	/// Dt.
	/// </param>
	private void	TickGameTimer(float dt)
	{
		GameTime += dt;
	}

	public float	GetGameTime()
	{
		return GameTime;
	}

	// "ShapeAddConveyor"
	public void UpdateShapeDropQueue()
	{
		DoNextHeldShapeUpdate();
	}


	private void DoInitialHeldShapeSetup()
	{
		// Counts are rebuilt from the board each time, because stale entries would skew the
		// weighted pick.
		ShapeLayoutCountsOnBoard.Clear();
		
		int shapesOnBoard = 0;
		if (ActiveBoard.CopyLayoutTypesOnBoardDictionary(ShapeLayoutCountsOnBoard, ref shapesOnBoard))
		{
			FirstShapeLayoutInDropQueue = DoMagicToFigureOutNextLayoutType(ShapeLayoutCountsOnBoard, shapesOnBoard);
			(BoardController as BoardControllerPrototype).SetActiveLayout(FirstShapeLayoutInDropQueue);
			
			// Three independent draws, so the queue can hold the same layout more than once.
			SecondShapeLayoutInDropQueue = DoMagicToFigureOutNextLayoutType(ShapeLayoutCountsOnBoard, shapesOnBoard);
			ThirdShapeLayoutInDropQueue = DoMagicToFigureOutNextLayoutType(ShapeLayoutCountsOnBoard, shapesOnBoard);
			
			float firstSpawnTotalTime = 4f;
			float tweenSingleShapeTime = 1f;
			
			ShapeDropQueueVisualManager.SetupInitialShapesForStart( FirstShapeLayoutInDropQueue, EShapeClassType.Normal,
			                                                 	    SecondShapeLayoutInDropQueue, EShapeClassType.Normal,
			                                                 	    ThirdShapeLayoutInDropQueue, EShapeClassType.Normal,
			                                                 	    firstSpawnTotalTime,
			                                                 	    tweenSingleShapeTime);
		}
		else
		{
			Debug.LogError("All Hell Broke Loose WHEN UPDATING HELD SHAPE");
		}
	}

	private void DoNextHeldShapeUpdate()
	{
		ShapeLayoutCountsOnBoard.Clear();
		
		int shapesOnBoard = 0;
		if (ActiveBoard.CopyLayoutTypesOnBoardDictionary(ShapeLayoutCountsOnBoard, ref shapesOnBoard))
		{
			// While the lock is set, the queue and the active layout stay as they were.
			if (!DropQueueBlockLock)
			{
				// move second to first
				FirstShapeLayoutInDropQueue = SecondShapeLayoutInDropQueue;
				(BoardController as BoardControllerPrototype).SetActiveLayout(FirstShapeLayoutInDropQueue);
				
				// move third to second
				SecondShapeLayoutInDropQueue = ThirdShapeLayoutInDropQueue;
				
				// third needs to be calculated new
				ThirdShapeLayoutInDropQueue = DoMagicToFigureOutNextLayoutType(ShapeLayoutCountsOnBoard, shapesOnBoard);
				
				ShapeDropQueueVisualManager.SetNewFirstSecondThirdShapes(FirstShapeLayoutInDropQueue, EShapeClassType.Normal,
				                                                         SecondShapeLayoutInDropQueue, EShapeClassType.Normal,
				                                                         ThirdShapeLayoutInDropQueue, EShapeClassType.Normal);
			}
		}
		else
		{
			Debug.LogError("All Hell Broke Loose WHEN UPDATING HELD SHAPE");
		}
	}

	/// <summary>
	/// Picks a layout at random, weighted by how many shapes of it are on the board. None and
	/// single blocks are left out.
	/// </summary>
	private EShapeLayoutType DoMagicToFigureOutNextLayoutType(Dictionary<EShapeLayoutType, int> layoutsOnBoard, int totalShapesOnBoard)
	{
		int totalShapesFound = 0;

		foreach( KeyValuePair<EShapeLayoutType,int> currentPair in layoutsOnBoard )
		{
			switch (currentPair.Key)
			{
				case EShapeLayoutType.None:
				case EShapeLayoutType.ShapeSingleBlock:
					break;

				default:
					totalShapesFound += currentPair.Value;
					break;
			}
		}

		// Integer Random.Range excludes the max, so this draws 1 to totalShapesFound. With 2 of
		// one layout and 3 of another, the odds are 2 in 5 and 3 in 5, whatever the dictionary
		// order.
		int randomIntegerToSearchBoardFor = UnityEngine.Random.Range( 1, totalShapesFound + 1 );
		EShapeLayoutType typeToReturn = EShapeLayoutType.None;
		int tempCount = 0;

		foreach (KeyValuePair<EShapeLayoutType, int> currentPair in layoutsOnBoard)
		{
			switch (currentPair.Key)
			{
				case EShapeLayoutType.None:
				case EShapeLayoutType.ShapeSingleBlock:
					break;
				
				default:
					tempCount += currentPair.Value;
					if (tempCount >= randomIntegerToSearchBoardFor)
					{
						typeToReturn = currentPair.Key;
					}
					break;
			}

			if (typeToReturn != EShapeLayoutType.None)
			{
				break;
			}
		}

		// With no countable shapes nothing reaches the roll, so None is returned.
		return typeToReturn;
	}

	public bool RequestNewShapeLayoutToAddToActiveBoard( out EShapeLayoutType newLayout, Dictionary<EShapeLayoutType, int> shapesTracker)
	{
		bool success = false;
		// A replacement dictionary is local only; the caller's reference stays null.
		if (shapesTracker == null)
		{
			shapesTracker = new Dictionary<EShapeLayoutType, int>();
		}

		newLayout = EShapeLayoutType.None;

		shapesTracker.Clear();

		int shapesOnBoard = 0;
		
		if (ActiveBoard.CopyLayoutTypesOnBoardDictionary( shapesTracker, ref shapesOnBoard))
		{
			newLayout = DoMagicToFigureOutNextLayoutType( shapesTracker, shapesOnBoard);

			// None means the board had no countable shapes, and the call reports failure.
			if (newLayout != EShapeLayoutType.None)
			{
				success = true;
			}
		}
		else
		{
			Debug.LogError("All Hell Broke Loose WHEN requesting new shape layout to drop and getting layout types on board");
		}

		return success;
	}

	private void RegisterForNotificationEvents()
	{
		// Every category added here needs a matching branch in MyNotificationCallback and a
		// RemoveListener in UnRegisterForNotificationEvents.
		Engine_NotificationManager.SharedInstance.AddListener(ScoreEvents.ScoreEvent_PlayerMoveBreak, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ShatterComboComplete, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(ScoreEvents.ScoreEvent_HACK_ElectricBurst, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ShapeDropTimerExpired, MyNotificationCallback);
		
		
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_PlayerShapeDropNoCombo, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_PlayerShapeDropComboTrigger, MyNotificationCallback);
		
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_CursorMoved, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ShapeGrabMoveSuccess, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ShapeGrabMoveBlocked, MyNotificationCallback);
		
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_BoardCreated, MyNotificationCallback);
		
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ShapeDropTimerAddedTime, MyNotificationCallback);
	}
	
	private void UnRegisterForNotificationEvents()
	{
		Engine_NotificationManager.SharedInstance.RemoveListener(ScoreEvents.ScoreEvent_PlayerMoveBreak, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ShatterComboComplete, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(ScoreEvents.ScoreEvent_HACK_ElectricBurst, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ShapeDropTimerExpired, MyNotificationCallback);
		
		
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_PlayerShapeDropNoCombo, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_PlayerShapeDropComboTrigger, MyNotificationCallback);
		
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_CursorMoved, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ShapeGrabMoveSuccess, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ShapeGrabMoveBlocked, MyNotificationCallback);
		
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_BoardCreated, MyNotificationCallback);
		
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ShapeDropTimerAddedTime, MyNotificationCallback);
	}
	
	/// <summary>
	/// My notification generic callback for events we are interested in - we cast the category string to typed callbacks
	/// </summary>
	protected void MyNotificationCallback(string category, Component sender, NMEventArgs e)
	{
		// Each cast assumes the sender used that category's args type; a mismatch throws
		// InvalidCastException.
		if ( category == ScoreEvents.ScoreEvent_PlayerMoveBreak )
		{
			ScoreEventPlayerMoveBreakPoints moveArgs = ((ScoreEventPlayerMoveBreakPoints) e);
			
			PlayerResults.PlayerTotalScore += moveArgs.PointValue;
		}
		else if (category == GeneralEvents.Notification_ShatterComboComplete)
		{
			NotificationShatterComboCompleteArgs shatterComboArgs = (NotificationShatterComboCompleteArgs) e ;
			
			HandleShatterComboComplete(shatterComboArgs);
		}
		else if (category == ScoreEvents.ScoreEvent_HACK_ElectricBurst)
		{
			ScoreEventElectricBurstPoints addArgs = (ScoreEventElectricBurstPoints) e;
			PlayerResults.PlayerTotalScore += addArgs.PointValue;
		}
		else if (category == GeneralEvents.Notification_ShapeDropTimerExpired)
		{
			// The life is taken first, so the timer isn't restarted when this expiry cost the last
			// life.
			DeductRemainingLives();
			
			// condition checked in timing sectoin
			TriggerLifeLossEventStuff();
		}
		else if (category == GeneralEvents.Notification_PlayerShapeDropNoCombo)
		{
			// auto-lose on non-match is supported as an optional game setting
			if (GameSettingsFromNode.LoseLifeOnPlayerShapeDropNoCombo)
			{
				DeductRemainingLives();
			}

			// Runs even when no life was taken, so a no-combo drop still restarts the drop timer
			// and shakes the camera.
			TriggerLifeLossEventStuff();
		}
		else if (category == GeneralEvents.Notification_PlayerShapeDropComboTrigger)
		{
			// no-op at the moment
		}
		else if (category == EventDefs.Notification_CursorMoved)
		{
			PlayerCursorMoved();
		}
		else if (category == EventDefs.Notification_ShapeGrabMoveSuccess)
		{
			ShapePlayerGrabMoveSuccess();
		}
		else if (category == EventDefs.Notification_ShapeGrabMoveBlocked)
		{
			ShapePlayerGrabMoveBlocked();
		}
		else if (category == EventDefs.Notification_BoardCreated)
		{
			EventArgsBoardCreated args = (EventArgsBoardCreated) e ;
			NotifyBoardCreated(args.NewBoard);
		}
		else if (category == EventDefs.Notification_ShapeDropTimerAddedTime)
		{
			NotificationShapeDropTimerAddedTimeEventArgs addTimeArgs = (NotificationShapeDropTimerAddedTimeEventArgs) e ;

			UpdateDropTimerAddedTimeStats(addTimeArgs);
		}
		else
		{
			Debug.LogWarning("Unhandled Notification for category (" + category + ")" );
		}
	}
	
	protected void TriggerLifeLossEventStuff()
	{
		// At zero lives the timer stays stopped and the game is left to the loss flow.
		if (PlayerLivesRemaining > 0)
		{
			ShapeDropTimer.RestartShapeDropTimer();
		}
		
		// Add camera shake
		if ((BoardController as BoardControllerPrototype) != null)
		{
			(BoardController as BoardControllerPrototype).TriggerLifeLossCameraShake(GetPlayerLivesRemaining());
		}
	}
	
	/// <summary>
	/// Integer division drops partial increments. With 4 shapes per increment, 10 money each and 9
	/// shapes, that is 2 increments and 20 money. A setting of 0 yields 0.
	/// </summary>
	private int CalculateMoneyForDirectShapesBrokenInCombo(int directShapesBroken)
	{
		int money = 0;
		// divide by zero?
		if (GameSettingsFromNode.ShapesPerMoneyIncrement != 0)
		{
			// find out how many money increments they have earned
			int increments = directShapesBroken / GameSettingsFromNode.ShapesPerMoneyIncrement;
			money = increments * GameSettingsFromNode.MoneyPerIncrement;
		}
		
		return money;
	}
	
	/// <summary>
	/// Same rule as money: partial increments earn nothing, and a setting of 0 yields 0.
	/// </summary>
	private int CalculateExpForDirectShapesBrokenInCombo(int directShapesBroken)
	{
		int exp = 0;
		// divide by zero?
		if (GameSettingsFromNode.ShapesPerExperienceIncrement != 0)
		{
			// find out how many exp increments they have earned
			int increments = directShapesBroken / GameSettingsFromNode.ShapesPerExperienceIncrement;
			exp = increments * GameSettingsFromNode.ExperiencePerIncrement;
		}
		
		return exp;
	}
	
	/// <summary>
	/// When we complete a weapon sequence - calculate the score and other sequence-end bits
	/// </summary>
	/// <param name='args'>
	/// Shatter combo details (direct and proximity shapes broken, their points, break chains and score multiplier)
	/// </param>
	private void HandleShatterComboComplete(NotificationShatterComboCompleteArgs args)
	{
		bool didScoreCrit;
		int ComboTotalScore = CalculatePointsForShatterSequence(args.DirectShapesPointValue, args.DirectShapesBroken,
		                                                        args.ProximityShapesPointValue, args.ProximityShapesBroken, 
		                                                        args.ScoreMultiplierFactorFromShapes, out didScoreCrit);
		SyratorDebug.CustomDebugEditorLog("Total Points:" + ComboTotalScore + " TotalDirectShapesPointValueForCombo:" + args.DirectShapesPointValue + " TotalDirectShapesBrokenInCombo:" + args.DirectShapesBroken + " TotalProximityShapesPointValueForCombo:" + args.ProximityShapesPointValue + " TotalProximityShapesBrokenInCombo:" + args.ProximityShapesBroken + " TotalShatterBreakChainsInCombo " + args.BreakChainsInCombo + " TotalScoreMultiplierFactorFromShapes:" + args.ScoreMultiplierFactorFromShapes);
		// as game settings bring in actual logic, will subtract/add/multiply based on flags in event args parameter
		ScoreEventShatterComboCompleteArgs scoreArgs = new ScoreEventShatterComboCompleteArgs(ComboTotalScore, didScoreCrit, args);
		Engine_NotificationManager.SharedInstance.SendNotification(ScoreEvents.ScoreEvent_ShatterComboComplete, null, scoreArgs );
		
		// prepare to handle end of combo
		// calculate the money/exp for the direct shapes broken in combo benchmark
		int moneyFromDirectShapesBrokeInCombo = CalculateMoneyForDirectShapesBrokenInCombo(args.DirectShapesBroken);
		// These are raw totals; GetMoneyForNodeCompletion applies suit modifiers and the cap at
		// game end.
		PlayerResults.PlayerEarnedMoneyFromCombos += moneyFromDirectShapesBrokeInCombo;
		
		int expFromDirectShapesBrokeInCombo = CalculateExpForDirectShapesBrokenInCombo(args.DirectShapesBroken);
		PlayerResults.PlayerEarnedExperienceFromCombos += expFromDirectShapesBrokeInCombo;
		
		SyratorDebug.CustomDebugEditorLog("Shapes broken:" + args.DirectShapesBroken + " MoneyFromCombo:" + moneyFromDirectShapesBrokeInCombo + " total combo money:" + PlayerResults.PlayerEarnedMoneyFromCombos
		                + " XPFromCombo:" + expFromDirectShapesBrokeInCombo + " total combo XP:" + PlayerResults.PlayerEarnedExperienceFromCombos
		                );
		
		

		
		PlayerResults.PlayerTotalScore += ComboTotalScore;
		
		
		// roll check
		float dropTimerPauseValue;
		// The freeze end is on the player clock. At 30 s a 4 s freeze ends at 34 s; a 5 s proc at
		// 32 s moves it to 37 s, while a shorter one leaves it.
		bool didFreezePt = Player1Effects.SuitAttachment_RollForDropTimerPause(args.DirectShapesBroken, out dropTimerPauseValue);

		if (didFreezePt)
		{
			// TEMP TEST CODE! set up as additive?
			if (DropTimerPausedFromAttachmentProc)
			{
				// already doing this, below
				float newEndVal = dropTimerPauseValue + PlayerInControllerTime;
				
				if (newEndVal > DropTimerPausedFromAttachmentProcPlayerEndTime)
				{
					// only update if greater
					DropTimerPausedFromAttachmentProcPlayerEndTime = newEndVal;
				}
			}
			else
			{
				// setup first time
				DropTimerPausedFromAttachmentProcPlayerEndTime = dropTimerPauseValue + PlayerInControllerTime;
				DropTimerPausedFromAttachmentProc = true;
			}

			// Stopped again on every proc. Update restarts the timer once the end time has passed.
			ShapeDropTimer.StopShapeDropTimer();
			SyratorDebug.CustomDebugEditorLog("Process drop timer pause for:" + dropTimerPauseValue + " resumes at:" + PlayerInControllerTime + " with broken shape count:" + args.DirectShapesBroken);

			
			NotificationSuitAttachmentDropTimerPausedArgs notifyArgs = new NotificationSuitAttachmentDropTimerPausedArgs(dropTimerPauseValue);
			Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_SuitAttachment_DropTimerPaused, this, notifyArgs );
		}

		// update stats with combo info
		StandardStats.UpdateStatsForComboEnd(args, didScoreCrit);
		UpdateStatsForComboEnd(args, didScoreCrit);
	}

	/// <summary>
	/// Updates the stats based on combo end details;
	/// </summary>
	/// <param name='args'>
	/// Shatter break args
	/// </param>
	/// <param name='didScoreCrit'>
	/// If CRIT event was triggered
	/// </param>
	private void UpdateStatsForComboEnd(NotificationShatterComboCompleteArgs args, bool didScoreCrit)
	{
		GameStatContainer.STAT_ComboCounter++;
		GameStatContainer.STAT_ComboBreakChainCounter += args.BreakChainsInCombo;
		
		GameStatContainer.STAT_DirectShapesBrokenInCombo += args.DirectShapesBroken;
		GameStatContainer.STAT_ProximityShapesBrokenInCombo += args.ProximityShapesBroken;
	    
		if (args.DirectShapesBroken > GameStatContainer.STAT_HighestComboDirectShapeCount)
		{
			GameStatContainer.STAT_HighestComboDirectShapeCount = args.DirectShapesBroken;
		}
		
		if (args.ProximityShapesBroken > GameStatContainer.STAT_HighestComboProximityShapeCount)
		{
			GameStatContainer.STAT_HighestComboProximityShapeCount = args.ProximityShapesBroken;
		}
		
		if (args.BreakChainsInCombo > GameStatContainer.STAT_HighestComboBreakChainCount)
		{
			GameStatContainer.STAT_HighestComboBreakChainCount = args.BreakChainsInCombo;
		}
	}

	private void DeductRemainingLives()
	{
		if (!DebugSettings.NoLifeLoss)
		{
			// DebugSettings.NoLifeLoss skips the loss, its stats and the suit notice entirely.
			PlayerLivesRemaining -- ;
			
			GameStatContainer.STAT_TotalLivesLost++;
			StandardStats.IncrementTotalLivesLost();
			
			// An exact match on 0, so the loss flow starts only on the step from 1 to 0.
			if (PlayerLivesRemaining == 0)
			{
				// Let us initiate not just win notification but lose notification
				GameState = EGameState.GameEnding;
				GameResult = EGameResult.LossConditionDetected;
				// Results are stored at once with playedToEnd true. Because wonGame is false, no
				// rewards are given.
				Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_PlayerLifeCountZero, null, null);
				
				// Populate/history node attempt results NOW instead of waiting until player chooses to leave scene
				PopulateAttemptInfoResultsForGameState(true);
			}

			// Notify player suit that they lost a life
			Player1Effects.PlayerLostLife();
		}
	}
	
	public void RequestAddLifeFromSuitRegen()
	{
		AddRemainingLives(1);
	}
	
	/// <summary>
	/// Lives only regenerate between 1 and max-1; at 0 only a purchase restores them. With a max of
	/// 3 and 2 lives, adding 1 or more gives 3.
	/// </summary>
	protected bool AddRemainingLives(int livesToAdd)
	{
		bool success = false;

		// @ So, I guess if we go past here and we have 1 life (remaining), we could set game state to in really late cases, so will have
		// to modify game flow to deal with that
		if ( PlayerLivesRemaining > 0 && PlayerLivesRemaining < PlayerLivesRemainingMax)
		{
			int newValueToAdd = PlayerLivesRemaining + livesToAdd ; // just 1, simple execution only
			PlayerLivesRemaining = Mathf.Min( newValueToAdd, PlayerLivesRemainingMax);
			success = true;
		}
		
		return success;
	}

	/// <summary>
	/// Gets the new lives purchase cost (for coin-based purchase of lives for next play). Includes modifiers applied.
	/// </summary>
	/// <returns>
	/// The new lives purchase cost.
	/// </returns>
	public int GetNewLivesPurchaseCost()
	{
		// The result is truncated: a cost of 100 with a 0.755 modifier gives 75.
		float baseCost = GameSettingsFromNode.RebootCost;
		float costWithSuitMods = baseCost * Player1Effects.Suit_RebootCostModifier();
		bool isFreeReboot = false;
		if (isFreeReboot)
		{
			costWithSuitMods = 0F;
		}
		return (int)costWithSuitMods;
	}
	
	/// <summary>
	/// Pause game check, should we allow player to choose to use coins to gain more lives with current player profile
	/// </summary>
	/// <returns>
	/// The enough money to purchase new lives.
	/// </returns>
	public bool PlayerHasEnoughMoneyToPurchaseNewLives()
	{
		bool hasEnough = false;
		if (HACK_ProfileManagerSingleton.Instance.GetMoney() >= GetNewLivesPurchaseCost())
		{
			hasEnough = true;
		}
		return hasEnough;
	}
	
	/// <summary>
	/// From pause scene, attempt to purchase new "lives" to continue attempting game.
	/// </summary>
	/// <returns>
	/// <c>true</c>, if new lives was purchased, <c>false</c> otherwise.
	/// </returns>
	public bool PurchaseNewLives()
	{
		bool successPurchase = false;
		// Only allowed at zero lives, after the loss flow has started.
		if (PlayerLivesRemaining == 0 )
		{
			int rebootCost = GetNewLivesPurchaseCost(); // static cost per game in settings for now
			bool skuWasPurchased = StoreTransactionHelper.TryPurchaseLifeReboot(rebootCost, HACK_ProfileManagerSingleton.Instance);
			
			if (skuWasPurchased)
			{
				ContinueGameAfterReboot(rebootCost);
				StandardStats.IncrementRebootPurchasedStats(rebootCost);
				
				// Increment purchase results, etc
				GameStatContainer.STAT_RebootsPurchased++;
				GameStatContainer.STAT_MoneySpentOnReboots += rebootCost;
				Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_RebootPurchasedGameContinued, this, null );
				
				ManagerAnalyticsSystem.GetManager().LogEvent(EAnalyticEvent.PlayerPurchasedReboot);
				ManagerOnlineSystem.GetManager().UnlockAchievement(EAchievementDefs.PurchaseNewLives);

				// Keep same board, just add more lives for current point value
				
				successPurchase = true;
			}
		}
		
		return successPurchase;
	}
	
	/// <summary>
	/// Ok, can't do a lot about pause mask, but can reset a lot of board bits to clear the clutter and get moving, maybe with different player score
	/// so the scoreboard on leader boards could see it
	/// </summary>
	public void DEBUG_DoReboot()
	{
		ContinueGameAfterReboot(0);
	}
	
	protected void ContinueGameAfterReboot(int playerRebootCost)
	{
		// Refills lives and reopens play on the same board. GameResult goes back to None so the
		// win check can fire again.
		PlayerLivesRemaining = PlayerLivesRemainingMax;
		HACK_RestartShapeDropTimer();

		// reset drop time, unpause, magic? reset game results
		GameState = EGameState.GameInProgress;
		GameResult = EGameResult.None ;
	}

	/// <summary>
	/// Continues story-mode after game win
	/// </summary>
	/// <returns>
	/// <c>true</c> if requested story mode is available and is attempted to be started, <c>false</c> otherwise.
	/// </returns>
	public bool ContinueStoryModeAfterWin()
	{
		// Falls back to the mainframe selection scene when there is no valid node data, no story
		// to show or an unknown story id.
		if (NodeDataContainerExtension.IsValid(NodeConfigData))
		{
			NodeDataContainer nodeData = NodeConfigData;
			if (nodeData.HasNodeBeatenStory && StoryDisplayHelper.CanShowStoryDisplay(nodeData.NodeBeatenStory, HACK_ProfileManagerSingleton.Instance) )
			{
				if (nodeData.NodeBeatenStory == EStoryDisplayId.M1PostBoss)
				{
					Application.LoadLevel("NGUI_StanStoryM1PostBoss");
					return true;
				}
				else if (nodeData.NodeBeatenStory == EStoryDisplayId.M2PostBoss)
				{
					Application.LoadLevel("NGUI_StanStoryM2PostBoss");
					return true;
				}
				else if (nodeData.NodeBeatenStory == EStoryDisplayId.M3PostBoss)
				{
					Application.LoadLevel("NGUI_StanStoryM3PostBoss");
					return true;
				}
				else
				{
					Debug.LogWarning("Unrecognized NodeBeatenStory:" + nodeData.NodeBeatenStory + " for after node complete, returning to mainframe scene");
				}
			}
		}
		else
		{
			Debug.LogWarning("NodeConfigData is not valid!");
		}
		
		return BeginLoadMainframeSelectionScene(true);
	}
	
	/// <summary>
	/// Begins loading of main mainframe selection scene screen. Just a centralize method.
	/// </summary>
	/// <returns>
	/// If load is correctly initiated, returns <c>true</c> otherwise <c>false</c>
	/// </returns>
	public bool BeginLoadMainframeSelectionScene(bool optionalUseFastLoadScene = true)
	{
		if (optionalUseFastLoadScene)
		{
			Application.LoadLevel("LoadToMainframeSelectionScene");			
		}
		else
		{
			Application.LoadLevel("MainframeSelectionScene");		
		}
		return true;
	}
	
	
	/// <summary>
	/// Method the game manager ties into to gather stats and updates from ongoing gameplay
	/// </summary>
	private void PlayerCursorMoved()
	{
		StandardStats.PlayerCursorMoved();
		GameStatContainer.STAT_CursorMoveCounter++;
	}
	
	/// <summary>
	/// Shape was grab moved successfully by player 
	/// </summary>
	private void ShapePlayerGrabMoveSuccess()
	{
		StandardStats.ShapePlayerGrabMoveSuccess();
		GameStatContainer.STAT_CursorMoveCounter++;
		GameStatContainer.STAT_ShapeMoveCounter++;
	}
	
	/// <summary>
	/// Player grab move attempted but blocked
	/// </summary>
	private void ShapePlayerGrabMoveBlocked()
	{
	}
	
	/// <summary>
	/// Player added <paramref name="numAdded"/> shape(s) to board as a result of a successful drop of a normal (non-afflicted) shape
	/// </summary>
	public override void PlayerAddedShapeToBoard(int numAdded)
	{
		StandardStats.PlayerAddedShapeToBoard(numAdded);
		
		GameStatContainer.STAT_PlayerShapeDropSuccessCounter++;
		GameStatContainer.STAT_PlayerShapesAddedCounter+= numAdded;
	}
	
	/// <summary>
	/// Player successfully dropped shape (all drops are successful at the moment), but didn't get a combo
	/// </summary>
	public void PlayerShapeDropWasGood(bool goodDrop)
	{
		StandardStats.IncrementPlayerShapeDropWasGoodStats(goodDrop);
		
		if (goodDrop)
		{
			GameStatContainer.STAT_PlayerGoodDropCounter++;
		}
		else
		{
			GameStatContainer.STAT_PlayerBadDropCounter++;
		}
	}
	
	/// <summary>
	/// Player used a destructive program (like shape bomb)
	/// </summary>
	public void UsedProgram(EInventoryID programID, BoardControllerPrototype.BlowUpShapesSummary summary, bool juggDoubleFire)
	{
		StandardStats.IncrementProgramStats(programID, summary.ShapesDestroyed, juggDoubleFire);
		GameStatContainer.IncrementProgramStats(programID, summary.ShapesDestroyed, juggDoubleFire);

		Dictionary<string, string> tempTable = new Dictionary<string, string>();
		tempTable.Add("ProgramUsed", programID.ToString());
		
		bool isSuitlessBasic = true;
		if (isSuitlessBasic)
		{
			tempTable.Add("SuitType", Player1Effects.GetPlayerSuitConfig().EquippedSuit.ToString());
		}

		tempTable.Add("ShapesDestroyedCnt", summary.ShapesDestroyed.ToString());
		tempTable.Add("ShapesDestroyedScore", summary.ShapeDestroyScore.ToString());

		if (juggDoubleFire)
		{
			tempTable.Add("JuggernautDoubleFire", "1");
		}
		
		ManagerAnalyticsSystem.GetManager().LogEventWithParams(EAnalyticEvent.UsedDestructionProgram, tempTable); 
	}

	public void UpdateDropTimerAddedTimeStats(NotificationShapeDropTimerAddedTimeEventArgs args)
	{
		StandardStats.IncrementDropTimerTimeAddStats(args.DesiredExtraTimeToAdd, args.ActualExtraTimeAdded, args.RejectedTime);
		GameStatContainer.IncrementDropTimerTimeAddStats(args.DesiredExtraTimeToAdd, args.ActualExtraTimeAdded, args.RejectedTime);
	}
	
	public struct GameInfoForSecondaryCheck
	{
		/// <summary>
		/// Refers to the suit type of the player, to help check for suit-specific related unlocks
		/// </summary>
		public ESuitType	SuitType;
		
		/// <summary>
		/// Score earned for the current game
		/// </summary>
		public int Score;
		
		/// <summary>
		/// Money earned for the game (not factoring in any money already in player profile)
		/// </summary>
		public int Money;
		
		/// <summary>
		/// Life loss count from the current game
		/// </summary>
		public int NumRemainingLives;
		
		/// <summary>
		/// Total amount of time the player was "in control of the game" (not factoring in animations/state changes/win results) to finish attempt
		/// </summary>
		public float PlayerInControlTime;

		/// <summary>
		/// Optional game statistics object from theACTUAL gameplay from which these results were derived (null otherwise)
		/// </summary>
		public StatsAndCountersContainer	GameStats;
		
		public GameInfoForSecondaryCheck(ESuitType suitType, int score, int totalMoney, int remainingLives, float playerTime, StatsAndCountersContainer gamestats)
		{
			SuitType = suitType;
			Score = score ;
			Money = totalMoney ;
			NumRemainingLives = remainingLives;
			PlayerInControlTime = playerTime;
			GameStats = gamestats;
		}
	}
	
	public struct GamePassRelatedStuffChanged
	{
		public bool	BeatLockedSecondaryObjective;
		
		public int MoneyEarnedFromGamePlay;
	}
	
	public struct PreScoringPassesValues
	{
		/// <summary>
		/// The player money balance BEFORE adding any money from current completion, secondary reward, etc
		/// </summary>
		public int PreScoringPlayerMoney;		
	}
	
	public struct StatsPassRelatedStuffChanged
	{
		public int MoneyEarnedFromStatsPass;
	}
}
