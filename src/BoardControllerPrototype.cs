/*
 * Runs a layered 3D shape board in Unity: on Start it loads a saved board (from the campaign node
 * info or the inspector override) or builds a random one, sets gravity along +Z with X and Y
 * wrapping, and puts the camera and board cursor at a random XY slot. Each Update reads keyboard
 * and touch input and turns swipes into filtered camera velocity, which moves the cursor slot by
 * slot and drags any grabbed shape along. It also pulls the camera in as the shape drop timer runs
 * down and redraws the placement preview under the cursor. Drops, programs, grabs and cursor moves
 * go through the public Input_ methods, which first check the game manager's pause and permission
 * state. BoardCursorPosition, CameraBoardPosUnclamped, GrabbedShape and ActivePreviewLayoutType
 * are the shared state that the input, preview and drop paths all read and write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Trinkets;


public class BoardControllerPrototype : BoardControllerBase
{
	/// <summary>
	/// Used only when no saved board loads; in that case Start replaces any value of 0 or less with
	/// 8.
	/// </summary>
	public int BoardSizeX;
	public int BoardSizeY;
	public int BoardSizeZ;


	/// <summary>
	/// Starts at -1 so the first free cursor move passes the cooldown test (LastCursorMoveTime +
	/// 0.1 &lt;= game time) at once; it only limits moves made without a grabbed shape.
	/// </summary>
	private float LastCursorMoveTime = -1f;
	private float CursorMoveCooldownTime = 0.1f;

	/// <summary>
	/// Tween length ShapeFlyoutForWin passes to MoveCameraByBoardPositionOffset when it moves the
	/// camera before the flyout.
	/// </summary>
	public float CameraEndGameTweenTime = 0.75f;

	/// <summary>
	/// Camera encroachment moves this object's Z linearly from CameraWorldStart.z (-5) to
	/// CameraWorldEnd.z (-3) while the drop timer falls from CameraEncroachStartTime (10) to
	/// CameraEncroachEndTime (2).
	/// </summary>
	private Vector3 CameraWorldStart = new Vector3(0, 0, -5);
	private Vector3 CameraWorldEnd = new Vector3(0, 0, -3);
	private float CameraEncroachStartTime = 10f;
	private float CameraEncroachEndTime = 2f;
	/// <summary>
	/// Length of the smoothed Z jump used when the drop timer jumps back up by more than 2.5
	/// seconds.
	/// </summary>
	private float CameraJumpTweenTime = 0.5f;

	/// <summary>
	/// Drop timer value seen on the previous call of UpdateCameraEncroachment. It starts above
	/// CameraEncroachStartTime, so the first frame counts as coming from outside the encroach
	/// window and causes no jump.
	/// </summary>
	private float CameraEncroachLastCheckTime = 11f;
	/// <summary>
	/// State of a running Z jump: its start time, start and end positions, and whether it is still
	/// active.
	/// </summary>
	private float bigjumpstarttime=-1f;
	private Vector3 bigjumpstartpos;
	private Vector3 bigjumpendpos;
	private bool bigjumpactive;
	/// <summary>
	/// While set, the continual draw-in is paused. A cancel time above 0 lets it resume once the
	/// drop timer falls to that value, and -1 leaves it paused until a running jump finishes.
	/// </summary>
	private bool NoContinualDrawIn;
	private float NoContinualDrawInCancelTime;

	/// <summary>
	/// World-space camera velocity from the last touch frame. Touch moves, finger release and the
	/// inertia decay all read it and overwrite it.
	/// </summary>
	public Vector3 LastFrameWorldMoveVelocity;
	/// <summary>
	/// Set on a flick release; while it is set and no finger is down, the stored velocity keeps
	/// moving the camera and decays toward zero.
	/// </summary>
	public bool InterpMoveVelocityToEnd;
	protected float InterpMoveVelocityCurrentTime;

	/// <summary>
	/// Inertia length in seconds; once InterpMoveVelocityCurrentTime reaches it, the inertia stops
	/// and the velocity is zeroed. The tweaker window limits it to 0.05–2.
	/// </summary>
	protected float InterpMoveVelocityDuration = 0.5f;

	/// <summary>
	/// Finger speed in pixels per second is inverse-lerped within ScreenTouchSpeedRange, and the
	/// result lerps WorldSpeedRange to give the camera speed. Awake fills any bound left at 0:
	/// world max 10.5, screen min 2.5, screen max 450.
	/// </summary>
	public MinMaxRange WorldSpeedRange = new MinMaxRange ();
	public MinMaxRange ScreenTouchSpeedRange = new MinMaxRange ();

	//TOUCH INPUT 
	//used for tapping
	private TouchInputTracker TouchInputter;
	/// <summary>
	/// Finger IDs taken from TouchInputTracker; -1 means no finger holds that role. The primary
	/// finger moves the camera and taps, and the secondary finger holds a shape grab.
	/// </summary>
	private int PrimaryTouchFingerID = -1;
	private int SecondaryTouchFingerID = -1;

	/// <summary>
	/// Counts quick taps by the primary finger. The stopwatch measures the time from one tap's
	/// release to the next touch, and both timeouts are 0.3 seconds: one for that gap, one for how
	/// long a tap may be held.
	/// </summary>
	private int PrimaryTouchFingerTapCount = 0;
	private Stopwatch PrimaryTouchFingerLastTapTimer = new Stopwatch ();
	private float TapFingerOffTimeout = 0.3f;
	private float TapFingerDownTimeout = 0.3f;

	//Touch Input Tweaker
	private Vector2 TouchInputScrollPos = Vector2.zero;
	/// <summary>
	/// Per-frame pixel threshold passed to the four- and eight-direction helpers; it has no
	/// initializer and is set only by the tweaker slider (0–50).
	/// </summary>
	protected float MinFingerMoveThreshold;

	/// <summary>
	/// While the camera is coasting, it may move into another board slot only if the velocity
	/// magnitude is at least this value; slower coasting stops at the slot edge.
	/// </summary>
	private float MinVelocityForSlotBoundaryTransitionDuringDeceleration = 4f;
	/// <summary>
	/// False picks the four-direction helper, which snaps a swipe to one axis; true picks the
	/// eight-direction helper.
	/// </summary>
	protected bool Use8AxisTouchInput = false;

	//used for full screen interp movement input
	private bool IncludeFingerReleaseVelocity = true;
	private bool EnableTouchMoveLowPassFiltering = true;
	/// <summary>
	/// Last factor computed by NewLowPassFilter; nothing else reads it.
	/// </summary>
	private float lowPassFilterFactor;

	/// <summary>
	/// NewLowPassFilter blends by InertiaLerpInterval / kernel width. With the fixed 1/60 interval,
	/// 0.045 gives about 0.370 per call while a finger moves, and 0.15 gives about 0.111 per call
	/// while coasting, so coasting changes more slowly.
	/// </summary>
	protected float MovingLowPassKernelWidthInSeconds = 0.045f;
	protected float DecelerationLowPassKernelWidthInSeconds = 0.15f;
	private float InertiaLerpInterval = 1.0f / 60;

	/// <summary>
	/// False mirrors the swipe direction before it becomes camera velocity; the touch swipe invert
	/// setting and its notification keep it in step.
	/// </summary>
	protected bool MoveShapeInDirectionOfSwipe = true;
	/// <summary>
	/// Pixel distance within which a touch still counts as a tap. Update copies it into
	/// TouchInputTracker.TrackedTapDragThreshold when the tracker is created, and the tweaker
	/// window copies it again on change.
	/// </summary>
	protected float TouchInputDeadZone = 10f;

	/// <summary>
	/// Minimum pixel travel on either axis, measured from where the touch began, for a release to
	/// start inertia.
	/// </summary>
	protected float MinFlickDist = 10f;

	/////////////////////////////
	public BoardPosition CameraBoardPosUnclamped = new BoardPosition (0, 0, 0);
	/// <summary>
	/// Slot the player acts on. Drops, grabs, programs and the preview all read it, and it changes
	/// only through the shift and set helpers, which pass it through board.CreateSafeBoardPosition.
	/// </summary>
	public BoardPosition BoardCursorPosition = new BoardPosition ();

	/// <summary>
	/// When assigned, Start loads this board and skips the campaign lookup.
	/// </summary>
	public BoardSavedData BoardToLoadOverride;



	//********
	//SHAPE SPAWNING
	//
	public GameObject ShapeSpawner;
	private ShatterManager MyShatterManager;
	private EShapeLayoutType ActivePreviewLayoutType;

	public GameShapeProxy SelectedShapeProxy;
	public int ShapeDropAttemptID;
	/// <summary>
	/// Shape that follows cursor moves. It is cleared when a drop starts, when the grab ends, and
	/// in Update once the shape is no longer on the board.
	/// </summary>
	private GameShape GrabbedShape = null;

	//********
	//Camera Crash
	private EZAnimation CurrentCameraShake;
	/// <summary>
	/// Defaults for the parameterless StartCameraShake: rotation magnitude, oscillation and
	/// duration.
	/// </summary>
	protected Vector3 CameraCrashMag = new Vector3 (0, 0, 8);
	protected Vector3 CameraCrashOscill = new Vector3 (0, 0, 2);
	protected float CameraCrashDuration = 0.6f;

	//--------
	//Board Stuff
	//
	public GameBoard board;
	//---------


	//*********
	//Pulling Point to Camera
	public float PullToCamera = 0f;
	/// <summary>
	/// Last value written to the _PullToCamera shader global, so the global is set only when
	/// PullToCamera changes.
	/// </summary>
	protected float OldPullToCamera;

	public BoardLayoutManager MyLayoutManager = null;

	//--------
	//State machine??
	protected GameManagerStandard MyGameManagerStandard;

	//********
	//Shape Drop Tween Stuff
	protected Vector3 launchoffset = new Vector3 (0, -4, 3);
	/// <summary>
	/// Player drops fly from the viewer position plus launchoffset to the target slot over
	/// DropShapeInterpTime seconds.
	/// </summary>
	protected float DropShapeInterpTime = 0.25f;
	/// <summary>
	/// Bounds for random drop offsets. Random.Range with ints excludes its max, so each axis gets
	/// 1–6 slots, then a random sign.
	/// </summary>
	protected int MinDropX = 1;
	protected int MaxDropX = 7;
	protected int MinDropY = 1;
	protected int MaxDropY = 7;
	protected float newblocktime = 0.25f;

	//*********
	//Board Preview

	public bool bUseNonUniformPreviewLayout = true;
	/// <summary>
	/// Reused by every UpdatePreviewLayout call: a slot list cleared after each call, and a preview
	/// shape replaced only when the layout type changes.
	/// </summary>
	private List<BoardSlot> OMG_HACK_UpdatePreviewLayout_PreviewSlots = new List<BoardSlot> ();
	private GameShape OMG_HACK_UpdatePreviewLayout_PreviewLayoutShape = null;

	/// <summary>
	/// Pool of block objects for the non-uniform preview. It grows to the largest slot count seen,
	/// and unused entries are deactivated rather than destroyed.
	/// </summary>
	private List<GameObject> NonUniformShapePlacementPreviewVisualizer = new List<GameObject> ();

	private GameShape CurrentPreviewShape = null;

	private GameShapeProxyBase CurrentPreviewShapeProxy = null;

	/// <summary>
	/// Passed to the uniform preview proxy as HideProxy(!visible); the win notification and the win
	/// flyout clear it.
	/// </summary>
	protected bool ShapePreviewProxyVisible = true;
	public Vector3 INSPECTOR_BOARD_POS = Vector3.zero;

	/// <summary>
	/// Preview tint, checked in this order: slot on a reserved layer, drop would shatter, shape
	/// grabbed, otherwise safe.
	/// </summary>
	public Color PreviewShape_SafeSlotColor = Color.red;
	public Color PreviewShape_UnavailableSlotColor = Color.red;
	public Color PreviewShape_ShatterSlotColor = Color.green;
	public Color PreviewShape_GrabbingShapeColor = Color.red;

	/// <summary>
	/// Anchor the last size pulse was started for, so a pulse starts only when a shatter-capable
	/// anchor changes.
	/// </summary>
	protected BoardPosition CurrentPreviewAnchorPos;
	private EZAnimation PreviewShapeSizePulse;
	/// <summary>
	/// Pulse scale before the height multiplier from StartPreviewShapeSizePulse; the Z component is
	/// 0, so depth never pulses.
	/// </summary>
	protected Vector3 PreviewShapeSizeMag = new Vector3 (0.25f, 0.25f, 0f);
	protected float PreviewShapeSizeDur = -0.5f; //now linear over delay interval
	protected float PreviewShapeSizeStartDelay = 0.25f; //now linear over delay interval



	#region UNITY METHODS ################

	/// <summary>
	/// Sets shader globals, fills speed range defaults and links to sibling components before
	/// base.Awake and Start. It expects a GameManagerStandard on the same GameObject, since the
	/// result of GetComponent is used without a null check.
	/// </summary>
	protected override void Awake ()
	{
		Shader.SetGlobalFloat ("_SphereCurveFactor", 0.13333333f);
		// Forced because PullToCamera and OldPullToCamera are both 0 at this point, and the change
		// test would skip the first write.
		UpdatePullToCameraForShaders (true);

		base.Awake ();

		// A bound of 0 is treated as unset in the inspector and replaced by a default;
		// WorldSpeedRange.Min is left as it is.
		if (WorldSpeedRange.Max == 0) {
			WorldSpeedRange.Max = 10.5f;
		}
		if (ScreenTouchSpeedRange.Min == 0) {
			ScreenTouchSpeedRange.Min = 2.5f;
		}
		if (ScreenTouchSpeedRange.Max == 0) {
			ScreenTouchSpeedRange.Max = 450f;
		}

		//////////
		if (MyGameManagerStandard == null) {
			MyGameManagerStandard = GetComponent<GameManagerStandard>();
			MyGameManagerStandard.RegisterBoardController(this);
		}

		if (MyLayoutManager == null) {
			// Reuses a BoardLayoutManager on this GameObject or adds one, so later layout calls
			// never see null.
			MyLayoutManager = GameObjectHelpers.FindOrCreateComponentOnGameObject<BoardLayoutManager> (this.MyGameObject);
		}

		RegisterForNotificationEvents ();
	}

	/// <summary>
	/// Picks a board source, builds or loads the board, applies gravity and wrapping, notifies
	/// listeners, then places the camera and cursor, first at the center and then at a random XY.
	/// </summary>
	protected override void Start () // Use this for initialization
	{
		base.Start ();

		if (MyShatterManager == null) {
			MyShatterManager = GetComponent<ShatterManager>();
		}

		BoardSavedData newBoard = null;
		// The override wins. Otherwise the board comes from the campaign node info, and a failed
		// lookup only logs an error, so newBoard stays null and the random fallback below runs.
		if (BoardToLoadOverride == null) {
			int mainframeInvIndex;
			int resourceIndex;
			int nodeIndex;
			MainframeNodeAttemptInfo.MainframeNodeAttemptSetupInfo missionInfo;
			bool foundSetupInfo = MainframeNodeAttemptInfo.GetMainfameNodePlayerInfo(out mainframeInvIndex, out nodeIndex, out resourceIndex, out missionInfo);
			if (foundSetupInfo) {
				newBoard = MainframeNodeAttemptInfo.Instance.GameBoardForNode;
				if (newBoard != null) {
					UnityEngine.Debug.Log("Using game progression board loading for board" + newBoard.name);
				}
				else {
					UnityEngine.Debug.LogError("Failed to find a saved game board for mainframe:" + mainframeInvIndex + " node:" + nodeIndex);
				}
			}
			else {
				UnityEngine.Debug.LogError("Started scene without campaign mainframe/node and no override board to load");
			}
		}
		else if (BoardToLoadOverride != null) {
			newBoard = BoardToLoadOverride;
			UnityEngine.Debug.LogWarning("Using overide board loading for board " + newBoard.name);
		}

		bool loadedBoard = false;
		if ( newBoard != null) {
			loadedBoard = LoadGameBoardFromDataStorageAndSetupProxies(newBoard);
		}
		// Fallback when nothing loaded: a new board with sizes defaulted to 8, filled by
		// TestPopulateRandomBoard.
		if (!loadedBoard) {
			BoardSizeX = BoardSizeX > 0 ? BoardSizeX : 8;
			BoardSizeY = BoardSizeY > 0 ? BoardSizeY : 8;
			BoardSizeZ = BoardSizeZ > 0 ? BoardSizeZ : 8;
			board = new GameBoard ();
			board.InitializeGameBoard (BoardSizeX, BoardSizeY, BoardSizeZ);
			TestPopulateRandomBoard ();
		}
		// Applied after either path, so loaded boards also get +Z gravity and X/Y wrap.
		board.SetupGravity (new BoardPosition (0, 0, 1), true);
		board.WrapXAxis = true;
		board.WrapYAxis = true;
		//set initial cursor position to somewhere in center of board

		Engine_NotificationManager.SharedInstance.SendNotification (GeneralEvents.Notification_BoardCreated, null, new EventArgsBoardCreated(board));
		BoardViewer.NotifyBoardCreated (board);

		// Center slot on layer 0; an 8-by-8 board gives (4, 4, 0). The cursor and camera move only
		// if the viewer accepts the position.
		BoardPosition startPos = new BoardPosition (board.BoardXSize / 2, board.BoardYSize / 2, 0);
		if (BoardViewer.SetCameraPositionForBoardPosition (startPos, true)) {
			CameraBoardPosUnclamped = startPos;
			BoardCursorPosition = startPos;
			UpdatePreviewLayout ();
		} else {
			UnityEngine.Debug.LogError ("Problem setting initial camera position to " + startPos);
		}

		MyLayoutManager.NotifyBoardCreated (board, CameraBoardPosUnclamped);

		// jumpdanger is set true just above, so this block runs on every Start.
		bool jumpdanger = true;
		if (jumpdanger) {
			int newx;
			// Wrapping was enabled above, so both axes pick 0 to size-1; for example 0–7 on an
			// 8-wide board.
			if (board.WrapXAxis) {
				newx = UnityEngine.Random.Range (0, board.BoardXSize);
			} else {
				newx = board.BoardXSize / 2;
			}

			int newy;
			if (board.WrapYAxis) {
				newy = UnityEngine.Random.Range (0, board.BoardYSize);
			} else {
				newy = board.BoardYSize / 2;
			}

			BoardPosition newpos = new BoardPosition (newx, newy, 0);
			if (BoardViewer.SetCameraPositionForBoardPosition(newpos, true)) {
				CameraBoardPosUnclamped = newpos;
				BoardCursorPosition = newpos;
				UpdatePreviewLayout ();
				UnityEngine.Debug.Log ("Jumping to random position " + newpos);
			}
			// Called even when the viewer rejected the position, so the layout manager always gets
			// the random slot.
			MyLayoutManager.DoStuffForCameraMoveBigRandomOffsetXY (newpos);
		}

		// Collects garbage once, after board loading and proxy creation.
		GC.Collect ();

		SetupTouchInputDeadZoneForDevice();
		SetMoveShapeInDirectionOfSwipeForInitialState ();
	}

	/// <summary>
	/// Fills layers 2 and up with random horizontal column, square and Z shapes, using single
	/// blocks as filler, and leaves layers 0 and 1 empty. On 8 layers that means Z 2–7. It then
	/// starts the fly-in for the new shapes.
	/// </summary>
	private void TestPopulateRandomBoard ()
	{
		RandomBoardBuilderParams builderParams = new RandomBoardBuilderParams ();
		builderParams.IncludeSingleBlocksAsFiller = true;
		builderParams.MaxAllowedComboSize = 50;
		builderParams.LayersZToPopulate = new List<bool> ();
		for (int layeriter = 0; layeriter < board.BoardZSize; layeriter++) {
			if (layeriter == 0 || layeriter == 1) {
				builderParams.LayersZToPopulate.Add (false);
			} else {
				builderParams.LayersZToPopulate.Add (true);
			}
		}
		builderParams.RemoveExistingShapesOnLayersToPopulate = true;
		builderParams.ShapeLayoutTypesToUse = new List<EShapeLayoutType> ();
		builderParams.ShapeLayoutTypesToUse.Add (EShapeLayoutType.ShapeHorizontalColumn);
		builderParams.ShapeLayoutTypesToUse.Add (EShapeLayoutType.ShapeSquare);
		builderParams.ShapeLayoutTypesToUse.Add (EShapeLayoutType.ShapeZ);
		RandomBoardBuilder builder = new RandomBoardBuilder (builderParams, board);
		builder.StartBuilding ();
		CreateRenderProxyAndSetupFlyIn ();
	}

	private void OnDestroy ()
	{
		UnRegisterForNotificationEvents ();
	}

	/// <summary>
	/// Opens the field of view to 179 degrees, then hands it to CameraFlyin to close.
	/// </summary>
	private void BeginCameraFlying ()
	{
		Camera.main.fieldOfView = 179f;
		StartCoroutine (CameraFlyin ());
	}

	/// <summary>
	/// Waits one second, then eases the main camera's field of view from its current value to 60
	/// over one second with InterpHelpers.Smerp. The last line sets exactly 60, since the loop can
	/// end a frame before alpha reaches 1.
	/// </summary>
	private IEnumerator CameraFlyin ()
	{
		yield return new WaitForSeconds (1f);
		float IntroFlyinStartFOV = Camera.main.fieldOfView;
		float IntroFlyinEndFOV = 60f;
		float IntroFlyinTime = 1f;
		float IntroFlyinStartTime = Time.time;
		float IntroFlyinEndTime = IntroFlyinStartTime + IntroFlyinTime;
		while (IntroFlyinEndTime >= Time.time) {
			float deltatime = Time.time - IntroFlyinStartTime;
			float alpha = Mathf.Clamp01 (deltatime / IntroFlyinTime);
			float newfov = InterpHelpers.Smerp (IntroFlyinStartFOV, IntroFlyinEndFOV, alpha);
			Camera.main.fieldOfView = newfov;
			yield return null;
		}
		Camera.main.fieldOfView = IntroFlyinEndFOV;
	}

	private void RegisterForNotificationEvents ()
	{
		Engine_NotificationManager.SharedInstance.AddListener (GeneralEvents.Notification_ToggleTouchSwipeMovementInvert, new Engine_NotificationManager.NotificationCallback (MyNotificationCallback));
		Engine_NotificationManager.SharedInstance.AddListener (GeneralEvents.Notification_PreEndGameWithWin, new Engine_NotificationManager.NotificationCallback (MyNotificationCallback));
	}

	/// <summary>
	/// Passes new delegate instances, which still match the added ones, because C# delegate
	/// equality compares the target and the method.
	/// </summary>
	private void UnRegisterForNotificationEvents ()
	{
		Engine_NotificationManager.SharedInstance.RemoveListener (GeneralEvents.Notification_ToggleTouchSwipeMovementInvert, new Engine_NotificationManager.NotificationCallback (MyNotificationCallback));
		Engine_NotificationManager.SharedInstance.RemoveListener (GeneralEvents.Notification_PreEndGameWithWin, new Engine_NotificationManager.NotificationCallback (MyNotificationCallback));
	}

	/// <summary>
	/// Handles the two registered categories. The toggle casts e to
	/// NotificationToggleTouchSwipeMovementInvert without a type check, and the pre-win event hides
	/// the uniform preview proxy.
	/// </summary>
	protected void MyNotificationCallback (string category, Component sender, NMEventArgs e)
	{
		if (category == GeneralEvents.Notification_ToggleTouchSwipeMovementInvert) {
			NotificationToggleTouchSwipeMovementInvert toggleArgs = (NotificationToggleTouchSwipeMovementInvert)e;
			SetMoveShapeInDirectionOfSwipeForInvertEnabled (toggleArgs.NewTouchSwipeMovementInvertEnabled);
		} else if (category == GeneralEvents.Notification_PreEndGameWithWin) {
			SetShapePreviewProxyVisible (false);
		} else {
			UnityEngine.Debug.LogWarning ("Unhandled Notification for category (" + category + ")");
		}
	}

	#endregion //UNITY METHODS

	#region Input Methods


	/// <summary>
	/// Fires the equipped program at the cursor if one is equipped and its cooldown is over, and
	/// consumes a charge unless DebugSettings.NoProgramChargeConsumption is set. A suit roll can
	/// add a second burst 6 slots along +X. On success it sets the next available time, spawns a
	/// particle for 2 seconds, and reports the combined summary by notification and to the game
	/// manager.
	/// </summary>
	private bool ActivateEquippedProgram1()
	{
		bool programFiredSuccess = false;
		PlayerEffectsManager playereffects = MyGameManagerStandard.GetPlayer1Effects ();
		if (playereffects.HasEquippedProgram () && playereffects.ProgramCooldownOver ()) {
			bool programChargeConsumedSuccess = false;
			if (DebugSettings.NoProgramChargeConsumption) {
				programChargeConsumedSuccess = true;
			}
			else {
				programChargeConsumedSuccess = playereffects.TryConsumeEquippedProgramCharge ();
			}
			if (programChargeConsumedSuccess) {
				SuitAttachment_Program equippedprog = playereffects.GetEquippedSuitProgramAttachment ();

				ProgramDestroyPatterns programDestroyPattern = ProgramDestroyPatterns.DestroyPatternFactory (equippedprog, playereffects.Suit_DestructionProgramPatternModifier());

				bool secondtriggertriggered = false;
				BlowUpShapesSummary summary;

				// TriggerFuryForProgramAttachment returns true once called, so after a charge is
				// consumed the success branch below runs.
				programFiredSuccess = TriggerFuryForProgramAttachment(BoardCursorPosition, playereffects, equippedprog, programDestroyPattern, out summary);

				if (playereffects.Suit_RollForDestructionProgramDoubleTriggerEffect ()) {
					BoardPosition secondShockwaveOffset = new BoardPosition (6, 0, 0);
					BoardPosition secondShockwaveCenter = BoardCursorPosition + secondShockwaveOffset;
					BlowUpShapesSummary triggerSummaryDouble;
					TriggerFuryForProgramAttachment(secondShockwaveCenter, playereffects, equippedprog, programDestroyPattern, out triggerSummaryDouble);
					// The operator + below adds counts and scores field by field; bursts of 3
					// shapes/120 points and 2 shapes/80 points give 5 and 200.
					summary += triggerSummaryDouble;
					secondtriggertriggered = true;
				}

				if (programFiredSuccess) {
					playereffects.SetNextProgramAvailableTime ();
					GameObject progParticle = HACK_ShapeParticleFactory.Instance.GetProgramParticlePrefab (equippedprog.SA_UnifiedInvID);
					if (progParticle != null) {
						GameObject programParticle = GameObject.Instantiate (progParticle, this.MyTransform.position, Quaternion.identity) as GameObject;
						GameObject.Destroy (programParticle, 2f); //tmp timeout
					}
				
					NotificationProgramActivatedArgs programActivatedArgs = new NotificationProgramActivatedArgs (equippedprog.SA_UnifiedInvID, secondtriggertriggered, summary);
					Engine_NotificationManager.SharedInstance.SendNotification (GeneralEvents.Notification_ProgramActivated, null, programActivatedArgs);
					MyGameManagerStandard.UsedProgram (equippedprog.SA_UnifiedInvID, summary, secondtriggertriggered);
				}
			}
		}
	
		return programFiredSuccess;
	}

	/// <summary>
	/// Collects every shape in each column of a (2·halfWidth+1) by (2·halfHeight+1) block centered
	/// on BoardCursorPosition at Z 0; halfWidth 1 and halfHeight 1 visit 9 columns. The board call
	/// appends into detectedShapes.
	/// </summary>
	private void GetAllShapesForPositionAndArea(BoardPosition centerPos, int halfWidth, int halfHeight, List<GameShape> detectedShapes)
	{
		BoardPosition minIterStart = new BoardPosition (BoardCursorPosition.X - halfWidth, BoardCursorPosition.Y - halfHeight, 0);
		BoardPosition maxIterEnd = new BoardPosition (BoardCursorPosition.X + halfWidth, BoardCursorPosition.Y + halfHeight, 0);
		BoardPosition xyiterpos = new BoardPosition();
		for (int iterY = minIterStart.Y; iterY <= maxIterEnd.Y; iterY++) {
			for (int iterX = minIterStart.X; iterX <= maxIterEnd.X; iterX++) {
				xyiterpos.X = iterX;
				xyiterpos.Y = iterY;
				xyiterpos.Z = 0;

				board.GetAllShapesForXY(xyiterpos, detectedShapes, true);
			}
		}
	}

	/// <summary>
	/// Targets the top shape at each pattern offset from centerPos. When the pattern's
	/// DestructionDepth is 2, it adds the shapes touching each target along +Z. The list is then
	/// burst with a limit of 0, which BlowUpShapesByElectricBurst treats as no limit.
	/// </summary>
	private bool TriggerFuryForProgramAttachment(BoardPosition centerPos, PlayerEffectsManager p1Effects, SuitAttachment_Program prog, ProgramDestroyPatterns destroyPattern, out BlowUpShapesSummary summary)
	{

		List<GameShape> allShapes = new List<GameShape> ();
		List<GameShape> allShapesCompleteTarget = new List<GameShape> ();

		GetTopShapesForDestroyPattern (centerPos, destroyPattern, allShapes);

		foreach (GameShape tophitshape in allShapes) {
			// Skips a top shape already in the list, since a depth-2 search can add a shape before
			// it is reached as a top hit.
			if (!allShapesCompleteTarget.Contains (tophitshape)) {
				allShapesCompleteTarget.Add (tophitshape);
			}
			if (destroyPattern.DestructionDepth == 2) {
				tophitshape.GetTouchingShapesInDirection (new BoardPosition (0, 0, 1), allShapesCompleteTarget);
			}
		}

		int maxTopLevelShapesCanDestroy = 0;
		BlowUpShapesByElectricBurst (allShapesCompleteTarget, maxTopLevelShapesCanDestroy, out summary);

		return true;
	}

	/// <summary>
	/// Adds the first shape in the column at centerPos plus each pattern offset, skipping empty
	/// columns and duplicates. A null pattern adds nothing.
	/// </summary>
	private void GetTopShapesForDestroyPattern(BoardPosition centerPos, ProgramDestroyPatterns destroyPattern, List<GameShape> detectedShapes)
	{
		if (destroyPattern != null) {
			for (int locationshapeiter = 0; locationshapeiter < destroyPattern.ProgramEffectOffset.Count; locationshapeiter++) {
				BoardPositionContainer currentoffset = destroyPattern.ProgramEffectOffset[locationshapeiter];
				BoardPosition currpositer = centerPos + currentoffset.ToBoardPosition();
				GameShape shapetoshock = board.GetFirstShapeForXY(currpositer);
				if (shapetoshock != null && !detectedShapes.Contains(shapetoshock)) {
					detectedShapes.Add(shapetoshock);
				}
			}
		}
	}
	/// <summary>
	/// Same walk over the block as GetAllShapesForPositionAndArea, also centered on
	/// BoardCursorPosition, but it keeps only the first shape of each column and drops duplicates.
	/// </summary>
	private void GetTopShapesForPositionAndArea(BoardPosition centerPos, int halfWidth, int halfHeight, List<GameShape> detectedShapes)
	{
		BoardPosition minIterStart = new BoardPosition (BoardCursorPosition.X - halfWidth, BoardCursorPosition.Y - halfHeight, 0);
		BoardPosition maxIterEnd = new BoardPosition (BoardCursorPosition.X + halfWidth, BoardCursorPosition.Y + halfHeight, 0);
		BoardPosition xyiterpos = new BoardPosition();
		for (int iterY = minIterStart.Y; iterY <= maxIterEnd.Y; iterY++) {
			for (int iterX = minIterStart.X; iterX <= maxIterEnd.X; iterX++) {
				xyiterpos.X = iterX;
				xyiterpos.Y = iterY;
				xyiterpos.Z = 0;
				GameShape foundshape = board.GetFirstShapeForXY(xyiterpos);
				if (foundshape != null && !detectedShapes.Contains(foundshape)) {
					detectedShapes.Add(foundshape);
				}
			}
		}
	}

	/// <summary>
	/// Marks each live shape in ResultShapes for destroy, highlights it and sums its base points.
	/// It then sends the score and occlusion notifications and queues a 0.5 s group break. An empty
	/// list returns a zero summary with no notifications.
	/// </summary>
	private void BlowUpShapesByElectricBurst(List<GameShape> ResultShapes, int maxTopLevelShapesToDestroy, out BlowUpShapesSummary summary)
	{
		int scoretotal = 0;
		summary = new BlowUpShapesSummary ();
		if (ResultShapes.Count > 0) {
			List<GameShape> shapesblownup = new List<GameShape> ();
			int destroyedshapecounter = 0;
			bool maxshapedestroycountexists = maxTopLevelShapesToDestroy > 0;
			UnityEngine.Debug.Log("Attempting to kill " + ResultShapes.Count + " shapes");
			// Walks backward so RemoveAt on null or already-pending shapes does not skip entries;
			// those shapes are removed from the caller's list as well.
			for (int shapeiter = ResultShapes.Count-1; shapeiter >= 0; shapeiter--) {
				// A limit above 0 stops the loop after that many shapes; 0 or less means no limit.
				if (maxshapedestroycountexists && destroyedshapecounter >= maxTopLevelShapesToDestroy) {
					break;
				}
				GameShape currshape = ResultShapes[shapeiter];
				if (currshape != null && !currshape.IsPendingDestroy()) {
					scoretotal += currshape.GetBasePointValue();
					currshape.TEMP_MarkForDestroy();
					currshape.GetRenderProxy().HighlightForCombo();
					destroyedshapecounter++;
					shapesblownup.Add(currshape);
				}
				else {
					ResultShapes.RemoveAt(shapeiter);
				}
			}
			ScoreEventElectricBurstPoints burstPoints = new ScoreEventElectricBurstPoints(scoretotal);
			Engine_NotificationManager.SharedInstance.SendNotification(ScoreEvents.ScoreEvent_HACK_ElectricBurst, null, burstPoints);
			Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_RequestShapeOcclusionRecalcFast, null, null);

			MyGameManagerStandard.GetShapeBreakManager().QueueGroupShapeBreak(shapesblownup, 0.5f, GeneralEvents.Notification_ShapeBreakCompleteElectricSpark);

			summary.ShapesDestroyed = destroyedshapecounter;
			summary.ShapeDestroyScore = scoretotal;
		}
	}
	#endregion // Input Methods


	#region Private helpers

	//TEMP ON OFF for debug
	private bool[] TEMP_BoardLayerToggleTracker = null;
	/// <summary>
	/// Immediate-mode GUI, so it is only valid during OnGUI. It draws one toggle per Z layer, all
	/// on at first, and when a toggle changes it shows or hides the renderer of every shape
	/// anchored on that layer. Each toggle is offset 0.05 from the previous one.
	/// </summary>
	private void BoardLayerToggleControl()
	{
		if (board != null) {
			if (TEMP_BoardLayerToggleTracker == null) {
				TEMP_BoardLayerToggleTracker = new bool[board.BoardZSize];
				for (int toggleiter = 0; toggleiter < TEMP_BoardLayerToggleTracker.Length; toggleiter++) {
					TEMP_BoardLayerToggleTracker[toggleiter] = true;
				}
			}
			float togglewidth = 0.05f;
			float toggleheight = 0.05f;
			float firstx = 0.3f;
			float firsty = 0.75f;

			for (int toggleiter = 0; toggleiter < board.BoardZSize; toggleiter++) {
				bool startval = TEMP_BoardLayerToggleTracker[toggleiter];
				TEMP_BoardLayerToggleTracker[toggleiter] = GUI.Toggle(UIHelpers.RectByScreenPct(firsty, firstx, togglewidth, toggleheight), TEMP_BoardLayerToggleTracker[toggleiter], toggleiter.ToString());
				if (startval != TEMP_BoardLayerToggleTracker[toggleiter]) {
					bool newvalue = TEMP_BoardLayerToggleTracker[toggleiter];
					int shapes = board.GetShapesOnBoardCount();
					for (int shapeiter = 0;  shapeiter < shapes; shapeiter++) {
						GameShape foundshape = board.ShapeList[shapeiter];
						if (foundshape.GetAnchorBoardPosition().Z == toggleiter) {
							foundshape.GetRenderProxy().renderer.enabled = newvalue;
						}
					}
				}
				firstx += toggleheight;
			}
		}
	}

	/// <summary>
	/// Builds an empty board of the given size. It returns false without change if a board already
	/// exists, and otherwise returns InitializeGameBoard's result.
	/// </summary>
	public bool CreateGameBoard(int Width, int Height, int Depth)
	{
		bool CreateSuccess = false;
		if (board != null) {
			UnityEngine.Debug.LogWarning ("CreateGameBoard called with board already created");
			return false; //contextually invalid request
		}
		board = new GameBoard();
		CreateSuccess = board.InitializeGameBoard(Width, Height, Depth);
		return CreateSuccess;
	}
	
	/// <summary>
	/// Loads bsd only if no initialized board exists, so a second load is refused with a warning.
	/// On success, loaded shapes get render proxies and the staggered fly-in.
	/// </summary>
	public bool LoadGameBoardFromDataStorageAndSetupProxies(BoardSavedData bsd)
	{
		bool loaded = false;

		if (!GameBoardHelpers.IsBoardCreatedAndInitialized(board)) {
			GameBoard newboard = null;
			if (BoardLoader.LoadGameBoardFromDataStorage(bsd, out newboard, true)) {
				board = newboard;
				//shapes will automatically be registered upon load
				CreateRenderProxyAndSetupFlyIn();
				loaded = true;
			}
		} else {
			UnityEngine.Debug.LogWarning("board already initialized, currently not allowing another board to be loaded");
		}
		return loaded;
	}


	#endregion //Private helpers

	#region BOARD CHANGES ########################


	/// <summary>
	/// Gives each shape without a proxy one that starts 15 units toward -Z and drops in after a
	/// delay. The delay is 1 s, plus (layers−1−Z)·timeperlayer, plus random jitter below one layer
	/// step. With 8 layers timeperlayer is 4/7 ≈ 0.571, so Z 7 starts after about 1 s and Z 0 after
	/// about 5 s.
	/// </summary>
	private void CreateRenderProxyAndSetupFlyIn()
	{
		int boardlayers = board.BoardZSize;
		float timeBeforeShapesBeginToMove = 1f;
		float timeAllShapesHaveToMove = 4f;
		float timeShapeDropAnimTime = 0.7f;

		float timeperlayer = timeAllShapesHaveToMove / (boardlayers - 1);

		foreach(GameShape shape in board.ShapeList) {
		
			if (!shape.HasRenderProxy()) {
				Vector3 startPos = HACK_BoardLayoutManager.GetLayoutManager().GetWorldCenterPositionForBoardPositionWithWeird(shape.GetAnchorBoardPosition());
				startPos.z -= 15f;
				float layerPauseDelay = ((boardlayers - 1) - shape.GetAnchorBoardPosition().Z) * timeperlayer;
				float totalDelay = timeBeforeShapesBeginToMove + layerPauseDelay + UnityEngine.Random.Range(0f, timeperlayer);
				SetupProxyForInitialShapeDropInterp(shape, startPos, totalDelay, timeShapeDropAnimTime);
			}
		}
	}

	/// <summary>
	/// Moves the cursor and tweens the camera by moveOffset, waits moveTime, then tells the layout
	/// manager where the camera ended up. Callers can yield on it to wait for the move.
	/// </summary>
	public IEnumerator MoveCameraByBoardPositionOffset(BoardPosition moveOffset, float moveTime)
	{
		ShiftBoardCursorPositionByOffsetXY(moveOffset);
		ShiftCameraPosByOffsetXY(moveOffset, moveTime);
		yield return new WaitForSeconds(moveTime);
		MyLayoutManager.NotifyCameraMovedToFixupLocation(BoardCursorPosition, BoardViewer.MyTransformProp.position);
	}

	/// <summary>
	/// Hides the preview, optionally moves the camera by the shortest wrapped path to
	/// cameraMovePosOnBoard, then sends each shape proxy 25 units toward -Z after a delay that
	/// grows with its layer. With 8 layers timeperlayer is 2/7 ≈ 0.286, so Z 1 leaves at 0.1 s and
	/// Z 7 at about 1.81 s, plus jitter when randLayerPeeling is set.
	/// </summary>
	public IEnumerator ShapeFlyoutForWin(bool randLayerPeeling, BoardPosition cameraMovePosOnBoard, bool moveCameraBeforeShapeFlyout)
	{
		SetShapePreviewProxyVisible(false);

		if (moveCameraBeforeShapeFlyout) {
			BoardPosition offsetXY = GameBoardHelpers.DetermineShortestDistanceToBoardPositionXY(BoardCursorPosition, cameraMovePosOnBoard, board);
			offsetXY.Z = 0;
			UnityEngine.Debug.Log("offsetXY:" + offsetXY);
			yield return StartCoroutine(MoveCameraByBoardPositionOffset(offsetXY, CameraEndGameTweenTime));
		}


		HACK_BoardLayoutManager.GetLayoutManager().DoStuffForCameraMoveBigRandomOffsetXY(BoardCursorPosition);
		// Waits one frame after the layout manager update before reading world positions for the
		// flyout.
		yield return null;
		int boardlayers = board.BoardZSize;
		float timeBeforeShapesBeginToMove = 0.1f;
		float timeAllShapesHaveToMove = 2f;
		float timeShapeDropAnimTime = 0.7f;

		float timeperlayer = timeAllShapesHaveToMove / (boardlayers - 1);

		foreach(GameShape shape in board.ShapeList) {
		
			if (shape.HasRenderProxy()) {
				Vector3 endPos = HACK_BoardLayoutManager.GetLayoutManager().GetWorldCenterPositionForBoardPositionWithWeird(shape.GetAnchorBoardPosition());
				endPos.z -= 25f;
				float layerPauseDelay = ((shape.GetAnchorBoardPosition().Z - 1) * timeperlayer);
				float totalDelay = timeBeforeShapesBeginToMove + layerPauseDelay;
				if (randLayerPeeling) {
					totalDelay += UnityEngine.Random.Range(0f, timeperlayer);
				}
				SetupProxyForWinRemoval(shape, endPos, totalDelay, timeShapeDropAnimTime);
			}
		}
		yield return null;
		// Asks for a slow occlusion recalc one frame after all flyouts are set up.
		Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_RequestShapeOcclusionRecalcSlow, null, null);
	}

	#endregion //BOARD CHANGES

	#region Visuals, Camera, Particles, Shaders

	/// <summary>
	/// Writes _PullToCamera only on change or when forced, and records the value written.
	/// </summary>
	private void UpdatePullToCameraForShaders(bool forceupdate)
	{
		if (OldPullToCamera != PullToCamera || forceupdate) {
			Shader.SetGlobalFloat("_PullToCamera", PullToCamera);
			OldPullToCamera = PullToCamera;
		}
	}

	/// <summary>
	/// Moves this object's Z with the drop timer, as long as the level's timer is enabled and its
	/// value is not negative. Inside the 10 s → 2 s window the Z follows lerp(-5, -3, (10 − t) /
	/// 8), so t = 6 gives -4. When the timer rises from one call to the next, the change is either
	/// a smoothed jump (rise above 2.5 s) or a pause until the timer falls back to its old value
	/// (smaller rise).
	/// </summary>
	private void UpdateCameraEncroachment()
	{
		DropTimeManager dropTimer = MyGameManagerStandard.HACK_GetShapeDropTimer ();
		if (!dropTimer.IsTimerEnabledForLevel()) {
			return;
		}
		float currDropTime = dropTimer.GetCurrentShapeDropTime ();
		if (currDropTime < 0) {
			return;
		}


		// Resumes draw-in once the timer has fallen back to the value recorded when the pause
		// started; a cancel time of -1 never resumes here.
		if (NoContinualDrawIn) {
			if (NoContinualDrawInCancelTime > 0) {
				if (NoContinualDrawInCancelTime >= currDropTime) {
					NoContinualDrawIn = false;
				}
			}
		}
		// Advances a running jump with InterpHelpers.Smerp over CameraJumpTweenTime; finishing it
		// also ends the pause the jump set.
		if (bigjumpactive) {
			float gametime = Time.time;
			float targetduration = gametime - bigjumpstarttime;
			float alpha = targetduration / CameraJumpTweenTime;
			alpha = Mathf.Clamp01 (alpha);
			if (alpha >= 1) {
				bigjumpactive = false;
				NoContinualDrawIn = false;
			}
			float currz = InterpHelpers.Smerp (bigjumpstartpos.z, bigjumpendpos.z, alpha);
			Vector3 currworldpos = MyTransform.position;
			currworldpos.z = currz;
			MyTransform.position = currworldpos;
		}
		if (currDropTime < CameraEncroachStartTime) {
			// The timer is still falling, so draw-in follows it. Mathf.Lerp clamps its alpha, so
			// below 2 s the Z stays at -3.
			if (currDropTime < CameraEncroachLastCheckTime) {
				//encroach
				if (!NoContinualDrawIn) {
					float interval = (CameraEncroachStartTime - CameraEncroachEndTime);
					float currinterval = interval - (currDropTime - CameraEncroachEndTime);
					float newz = Mathf.Lerp (CameraWorldStart.z, CameraWorldEnd.z, (currinterval / interval));
					Vector3 worldpos = MyTransform.position;
					worldpos.z = newz;
					MyTransform.position = worldpos;
				}
			} else {
				// The timer rose inside the window. A rise above 2.5 s jumps to the Z for t −
				// CameraJumpTweenTime, the timer value half a second later. For example a reset to
				// t = 9 targets alpha (8 − 6.5) / 8 = 0.1875, giving Z ≈ -4.63.
				float checkadjusttime = (currDropTime - CameraEncroachLastCheckTime);
				if (checkadjusttime > 2.5f) {
					bigjumpstartpos = MyTransform.position;
					float interval = (CameraEncroachStartTime - CameraEncroachEndTime);
					float currinterval = interval - (currDropTime - CameraJumpTweenTime - CameraEncroachEndTime);
					float newz = Mathf.Lerp (CameraWorldStart.z, CameraWorldEnd.z, (currinterval / interval));
					bigjumpendpos = new Vector3 (0, 0, newz);
					bigjumpactive = true;
					bigjumpstarttime = Time.time;
					NoContinualDrawIn = true;
					NoContinualDrawInCancelTime = -1f;
				} else {
					NoContinualDrawIn = true;
					// Equals the previous timer value, so draw-in waits until the timer falls back
					// there.
					NoContinualDrawInCancelTime = currDropTime - checkadjusttime;
				}
			}
		} else {
			// The timer rose out of the window from inside it. A rise above 2.5 s jumps back to
			// CameraWorldStart; a smaller rise pauses as above.
			if (CameraEncroachLastCheckTime < CameraEncroachStartTime) {
				float checkadjusttime = (currDropTime - CameraEncroachLastCheckTime);
				if (checkadjusttime > 2.5f) {
					bigjumpstartpos = MyTransform.position;
					bigjumpendpos = CameraWorldStart;
					bigjumpactive = true;
					bigjumpstarttime = Time.time;
					NoContinualDrawIn = true;
					NoContinualDrawInCancelTime = -1f;
				} else {
					NoContinualDrawIn = true;
					NoContinualDrawInCancelTime = currDropTime - checkadjusttime;
				}
			}
		}
		CameraEncroachLastCheckTime = currDropTime;
	}
	#endregion //Visuals, Camera, Particles, Shaders

	#region Unity CALLS ################	

	/// <summary>
	/// Per-frame order: drop a grab whose shape left the board, update encroachment and the shader
	/// pull, read keyboard and touch input, then rebuild the preview so it shows this frame's
	/// moves.
	/// </summary>
	private void Update ()
	{
		if (GrabbedShape != null && GrabbedShape.IsOnGameBoard() == false) {
			EndShapeGrab();
		}
		UpdateCameraEncroachment( );
		UpdatePullToCameraForShaders (false);

		CheckMouseInput ();
		CheckKeyboardInput ();

		if (Game_SettingsBase.IsControlTypeTouchSwipeEnabled()) {
			// The touch tracker is created only once touch swipe control is enabled, and gets the
			// current dead zone when it is created.
			if (TouchInputter == null) {
				TouchInputter = GameObjectHelpers.FindOrCreateComponentOnGameObject<TouchInputTracker>(MyGameObject);
				TouchInputter.TrackedTapDragThreshold = TouchInputDeadZone;
			}
			TouchInputter.UpdateTouchDataForFrame();
			CheckTouchInput(Time.deltaTime);
		}



		UpdatePreviewLayout ();
	}

	/// <summary>
	/// Handles the two tracked fingers. The secondary finger's touch starts a grab and its release
	/// ends it. The primary finger's moves drive the camera, its releases add flick inertia and
	/// count taps, and every second quick tap drops a shape. A non-positive dt or a paused game
	/// clears the tap count and both finger IDs and returns.
	/// </summary>
	private void CheckTouchInput(float dt)
	{
		if (dt <= 0f) {
			PrimaryTouchFingerTapCount = 0;
			PrimaryTouchFingerLastTapTimer.Stop();
			PrimaryTouchFingerID = -1;
			SecondaryTouchFingerID = -1;
			return;
		}
		else if (MyGameManagerStandard.IsGamePaused()) {
			PrimaryTouchFingerTapCount = 0;
			PrimaryTouchFingerLastTapTimer.Stop();
			PrimaryTouchFingerID = -1;
			SecondaryTouchFingerID = -1;
			return;
		}

		// Gives free roles to active touches: the first one that is not the secondary finger
		// becomes primary, and the next different one becomes secondary. Further touches are
		// ignored.
		for (int touchiter =0; touchiter < TouchInputter.TouchData.Length; touchiter++){
			MyTouchInfo currentTouch = TouchInputter.TouchData[touchiter];
			if (currentTouch.IsActive) {
				if (PrimaryTouchFingerID < 0 && currentTouch.ID != SecondaryTouchFingerID) {
					PrimaryTouchFingerID = currentTouch.ID;
				}
				else if (SecondaryTouchFingerID < 0 && currentTouch.ID != PrimaryTouchFingerID) {
					SecondaryTouchFingerID = currentTouch.ID;
				} else {
					continue;
				}
			} else {
				continue;
			}
		}

		// Coasting runs only when Unity reports no touches. Each frame blends the velocity toward
		// zero by about 0.111 (fixed 1/60 interval, not dt). Starting at 10, after 0.5 s at 60 fps
		// it is near 0.29, and then it is forced to zero.
		if (UnityEngine.Input.touchCount == 0 && InterpMoveVelocityToEnd) {
			InterpMoveVelocityCurrentTime += dt;
			float newlerpalpha = InterpMoveVelocityCurrentTime / InterpMoveVelocityDuration;
			if (newlerpalpha >= 1f) {
				newlerpalpha = 1f;
				InterpMoveVelocityToEnd = false;
			}
			Vector3 filteredmove = NewLowPassFilter (LastFrameWorldMoveVelocity, Vector3.zero, InertiaLerpInterval, DecelerationLowPassKernelWidthInSeconds);
			LastFrameWorldMoveVelocity = filteredmove;
			if (filteredmove != Vector3.zero) {
				Vector3 newCamPos = BoardViewer.MyTransformProp.position + filteredmove * (dt);
				Input_HandleCursorMoveByCameraWorldMoveInput(newCamPos, filteredmove, true);
			}

			if (!InterpMoveVelocityToEnd) {
				LastFrameWorldMoveVelocity = Vector3.zero;
			}
		}

			// A secondary touch that began this frame starts a grab. Once that finger is no longer
			// active, the grab ends and the role is freed.
			if (SecondaryTouchFingerID != -1) {
				MyTouchInfo secondFingerTouch;
				if (TouchInputter.GetTouchDataForFingerID(SecondaryTouchFingerID, out secondFingerTouch)) {
					if (secondFingerTouch.IsActive && secondFingerTouch.CurrentFrameTouch.phase == TouchPhase.Began) {
						if (DebugSettings.LogTouchInputInfo) {
							UnityEngine.Debug.Log("SECONDARY FINGER - Start ShapeGrab");
						}
						Input_StartShapeGrab ();
					} else if (!secondFingerTouch.IsActive) {
						if (DebugSettings.LogTouchInputInfo) {
							UnityEngine.Debug.Log("SECONDARY FINGER - End ShapeGrab");
						}
						Input_EndShapeGrab ();
						SecondaryTouchFingerID = -1;
					}
				}
				else {
					UnityEngine.Debug.LogError("Failure when trying to get touch data for Secondary Finger:" + SecondaryTouchFingerID);
				}
			}
			if (PrimaryTouchFingerID != -1) {
				MyTouchInfo primaryFingerTouch;
				if (TouchInputter.GetTouchDataForFingerID(PrimaryTouchFingerID, out primaryFingerTouch)) {
					// A new primary touch stops coasting and clears the velocity. If the previous
					// tap's release timer was running and at most 0.3 s has passed, it extends the
					// tap count; otherwise counting restarts at 1.
					if (primaryFingerTouch.CurrentFrameTouch.phase == TouchPhase.Began) {
						float timebetweentaps = -1f;
						if (PrimaryTouchFingerLastTapTimer.IsRunning) {
							PrimaryTouchFingerLastTapTimer.Stop();
							timebetweentaps = (float)PrimaryTouchFingerLastTapTimer.Elapsed.TotalSeconds;
						}
						LastFrameWorldMoveVelocity = Vector3.zero;
						if (PrimaryTouchFingerTapCount > 0 && timebetweentaps >= 0f && timebetweentaps <= TapFingerOffTimeout) {
							PrimaryTouchFingerTapCount++;
						} else {
							PrimaryTouchFingerTapCount = 1;
						}
						if (DebugSettings.LogTouchInputInfo) {
							UnityEngine.Debug.Log("touchy.CurrentFrameTouch.tapCount:" + primaryFingerTouch.CurrentFrameTouch.tapCount + " custom tap count:" + PrimaryTouchFingerTapCount);
						}
						InterpMoveVelocityToEnd = false;
					} else if (primaryFingerTouch.CurrentFrameTouch.phase == TouchPhase.Ended || primaryFingerTouch.CurrentFrameTouch.phase == TouchPhase.Canceled) {
						if (DebugSettings.LogTouchInputInfo) {
							UnityEngine.Debug.Log("PRIMARY FINGER - final frame dist " + (primaryFingerTouch.CurrentFrameTouch.position - primaryFingerTouch.LastFrameTouch.position));
						}

						// A release that moved past the tap zone blends the final frame's motion
						// into the stored velocity, which coasting then carries.
						if (IncludeFingerReleaseVelocity && !primaryFingerTouch.IsTap) {
							Vector3 screenMoveDir;
							float screenSpeed;
							float cameraXYSpeed;
							GetScreenMoveDir (primaryFingerTouch, dt, out screenMoveDir, out screenSpeed, out cameraXYSpeed);
							if (!MoveShapeInDirectionOfSwipe) {
								screenMoveDir = -screenMoveDir;
							}
							Vector3 worldMoveDir = screenMoveDir * (cameraXYSpeed);
							worldMoveDir.z = 0;
							if (EnableTouchMoveLowPassFiltering) {
								worldMoveDir = NewLowPassFilter (LastFrameWorldMoveVelocity, worldMoveDir, InertiaLerpInterval, MovingLowPassKernelWidthInSeconds);
							}
							LastFrameWorldMoveVelocity = worldMoveDir;
						}

						Vector2 screenPixelDist = (primaryFingerTouch.CurrentFrameTouch.position - primaryFingerTouch.InitialTouch.position);
						float timeelapsed = primaryFingerTouch.GetTouchTimeElapsedSeconds();


						if (DebugSettings.LogTouchInputInfo) {
							UnityEngine.Debug.Log("PRIMARY FINGER - fingerDownTime:" + timeelapsed + " screen Dist:" + screenPixelDist.magnitude + " velocity:" + (screenPixelDist.magnitude / timeelapsed));
						}
						//min threshold
						if (!primaryFingerTouch.IsTap) {
							// Starts coasting when the whole touch, start to release, moved at
							// least MinFlickDist pixels on either axis, and only if
							// DebugSettings.TouchInputInterpEnabled is set.
							if (Mathf.Abs(screenPixelDist.x) >= MinFlickDist || Mathf.Abs(screenPixelDist.y) >= MinFlickDist) {
								if (DebugSettings.TouchInputInterpEnabled) {
									InterpMoveVelocityToEnd = true;
									InterpMoveVelocityCurrentTime = 0f;
								}
							}
						}
						// A short tap (inside the dead zone, held at most 0.3 s) restarts the gap
						// timer; any other release resets the tap count and the timer.
						if (primaryFingerTouch.IsTapWithCustomThreshold(TouchInputDeadZone) && timeelapsed <= TapFingerDownTimeout) {
							PrimaryTouchFingerLastTapTimer.Reset();
							PrimaryTouchFingerLastTapTimer.Start();
						}
						else {
							PrimaryTouchFingerTapCount = 0;
							PrimaryTouchFingerLastTapTimer.Reset();
						}
						// Tap counts 2, 4, 6 each drop a shape, so a third quick tap begins a new
						// pair instead of dropping again.
						if (PrimaryTouchFingerTapCount >= 2 && ((PrimaryTouchFingerTapCount % 2) == 0)) {
							Input_DropActiveLayoutShapeAtBoardCursor();
						}

						// Frees the primary role, so the next active touch can take it.
						PrimaryTouchFingerID = -1;
					} else if (primaryFingerTouch.CurrentFrameTouch.phase == TouchPhase.Moved) {
						// Each frame of a drag past the tap zone gives a direction and a speed.
						// They become a filtered world velocity, and dt of that velocity becomes
						// the next camera position; a zero result clears the stored velocity.
						if (!primaryFingerTouch.IsTap) {
							Vector3 screenMoveDir;
							float screenSpeed;
							float cameraXYSpeed;
							GetScreenMoveDir (primaryFingerTouch, dt, out screenMoveDir, out screenSpeed, out cameraXYSpeed);
							if (!MoveShapeInDirectionOfSwipe) {
								screenMoveDir = -screenMoveDir;
							}
							Vector3 worldMoveDir = screenMoveDir * (cameraXYSpeed);
							worldMoveDir.z = 0;
							if (EnableTouchMoveLowPassFiltering) {
								worldMoveDir = NewLowPassFilter (LastFrameWorldMoveVelocity, worldMoveDir, InertiaLerpInterval, MovingLowPassKernelWidthInSeconds);
							}
							LastFrameWorldMoveVelocity = worldMoveDir;

							if (worldMoveDir != Vector3.zero) {
								Vector3 newCamPos = BoardViewer.MyTransformProp.position + worldMoveDir * (dt);
								LastFrameWorldMoveVelocity = worldMoveDir;
								Input_HandleCursorMoveByCameraWorldMoveInput (newCamPos, worldMoveDir, false);
							}
							else {
								LastFrameWorldMoveVelocity = Vector3.zero;
							}
						}
					} else {
						LastFrameWorldMoveVelocity = Vector3.zero;
					}
				}
				else {
					UnityEngine.Debug.LogError("Failure when trying to get touch data for Primary Finger:" + PrimaryTouchFingerID);
				}
			}
	}

	private void SetMoveShapeInDirectionOfSwipeForInitialState()
	{
		bool swipedirinvert = Game_SettingsBase.TouchSwipeInvertEnabled ();
		SetMoveShapeInDirectionOfSwipeForInvertEnabled (swipedirinvert);
	}

	/// <summary>
	/// Enabled invert means the swipe direction is mirrored.
	/// </summary>
	private void SetMoveShapeInDirectionOfSwipeForInvertEnabled(bool invertenabled)
	{
		if (invertenabled) {
			MoveShapeInDirectionOfSwipe = false;
		} else {
			MoveShapeInDirectionOfSwipe = true;
		}
	}

	/// <summary>
	/// First-order RC low pass with alpha = dt / (dt + RC), where dt = 1/frequency and RC =
	/// 1/cutoffFrequency. At 60 Hz with a 5 Hz cutoff, alpha ≈ 0.0167 / 0.2167 ≈ 0.077 of the new
	/// value.
	/// </summary>
	public static Vector3 LowPassFilterAdaptive(Vector3 lastAcc, Vector3 currentAcc, float frequency, float cutoffFrequency, bool adaptive)
	{
		float dt = 1.0f / frequency;
		float RC = 1.0f / cutoffFrequency;
		float filterConstant = dt / (dt + RC);
		float alpha = filterConstant;
		currentAcc = currentAcc * alpha + lastAcc * (1.0f - alpha);
		return currentAcc;
	}

	/// <summary>
	/// Blends by initialLerpInterval / kernelWidthInSeconds. Vector3.Lerp clamps that factor to
	/// [0,1], so a kernel no wider than the interval returns curr unchanged.
	/// </summary>
	public Vector3 NewLowPassFilter(Vector3 last, Vector3 curr, float initialLerpInterval, float kernelWidthInSeconds)
	{
		//filter = (lerpinterval / kernel) / fps
		//a + (b-a) * filter
		lowPassFilterFactor = initialLerpInterval / kernelWidthInSeconds;
		return Vector3.Lerp (last, curr, lowPassFilterFactor);
	}
	#endregion // Unity CALLS


		#region Board Layout, Preview




	/// <summary>
	/// Pixel travel since the last frame, divided by dt, gives screen speed. Moving 5 pixels in
	/// 1/60 s gives 300 px/s, which is then mapped through the two speed ranges to a camera speed.
	/// </summary>
	private float GetCameraXYSpeedForScreenInput(MyTouchInfo touchy, float dt)
	{
		Vector2 screenPixelDist = (touchy.CurrentFrameTouch.position - touchy.LastFrameTouch.position);
		float screenMoveSpeed = screenPixelDist.magnitude / dt;
		float screenLerpAlpha = ScreenTouchSpeedRange.GetInverseLerpForValue (screenMoveSpeed);
		float cameraSpeed = WorldSpeedRange.GetLerpForAlpha (screenLerpAlpha);
		return cameraSpeed;
	}

	/// <summary>
	/// Gives a snapped swipe direction plus screen and camera speeds. In four-axis mode only the
	/// pixel delta along the chosen axis counts: a (12, 5) move snapped to X uses 12 px, or 720
	/// px/s at 1/60 s. Eight-axis mode uses the full 13 px, or 780 px/s.
	/// </summary>
	private void GetScreenMoveDir(MyTouchInfo touchy, float dt, out Vector3 screenMoveDir, out float screenSpeed, out float cameraXYSpeed)
	{
		Vector2 screenPixelDist = (touchy.CurrentFrameTouch.position - touchy.LastFrameTouch.position);
		Vector3 touchDir;
		float screenMoveSpeed, cameraSpeed;
		
		if (Use8AxisTouchInput) {
			touchDir = TouchInputHelpers.GetEightDirectionXYForTouchAndLastPosition(touchy.CurrentFrameTouch, touchy.LastFrameTouch.position, MinFingerMoveThreshold);
			Vector3 squarePixelDist = new Vector3(screenPixelDist.x, screenPixelDist.y);
			screenMoveSpeed = squarePixelDist.magnitude / dt;
			float screenLerpAlpha = ScreenTouchSpeedRange.GetInverseLerpForValue (screenMoveSpeed);
			cameraSpeed = WorldSpeedRange.GetLerpForAlpha (screenLerpAlpha);
		}
		else {
			touchDir = TouchInputHelpers.GetFourDirectionXYForTouchAndLastPosition(touchy.CurrentFrameTouch, touchy.LastFrameTouch.position, MinFingerMoveThreshold);
			Vector3 dirSpeed = Vector3.zero;
			if (touchDir.x != 0) {
				dirSpeed = new Vector3(screenPixelDist.x, 0);
			}
			else {
				dirSpeed = new Vector3(0, screenPixelDist.y);
			}
			screenMoveSpeed = dirSpeed.magnitude / dt;
			float screenLerpAlpha = ScreenTouchSpeedRange.GetInverseLerpForValue (screenMoveSpeed);
			cameraSpeed = WorldSpeedRange.GetLerpForAlpha (screenLerpAlpha);
		}
		screenMoveDir = touchDir;
		screenSpeed = screenMoveSpeed;
		cameraXYSpeed = cameraSpeed;
	}

	private void SetupTouchInputDeadZoneForDevice() {
	}


	/// <summary>
	/// The caller has already placed the camera's world transform, so only the board-space target
	/// and the layout manager are updated, without a tween.
	/// </summary>
	private void ShiftCameraPosByOffsetXYNoTween(BoardPosition offset)
	{
		BoardPosition newCameraClampedPos = CameraBoardPosUnclamped + offset;
			CameraBoardPosUnclamped = newCameraClampedPos;
			MyLayoutManager.NotifyCameraMovedToFixupLocation(newCameraClampedPos, BoardViewer.MyTransformProp.position);
	}
		
	
	/// <summary>
	/// Immediate-mode GUI for tuning touch feel inside viewRect, so it is only valid during OnGUI.
	/// Sliders write straight into the fields Update reads, and the dead zone is pushed into the
	/// tracker only when it changes.
	/// </summary>
	public void TouchInputVariableTweakerWindow(Rect viewRect)
	{
		float currPos = 0.1f;
		float increments = 0.045f;
		GUILayout.BeginArea(UIHelpers.RectByRectPct(0.1f, 0.1f, 0.8f, 0.8f, viewRect));
		TouchInputScrollPos = GUILayout.BeginScrollView(TouchInputScrollPos);
		

		GUILayout.Label("Move Threshold Per Frame:" + MinFingerMoveThreshold);
		currPos += increments;
		MinFingerMoveThreshold = GUILayout.HorizontalSlider(MinFingerMoveThreshold, 0f, 50f);
		currPos += increments;
		GUILayout.Label("Touch Input Dead Zone (Pixels):" + TouchInputDeadZone);
		currPos += increments;
		float newdeadzone = GUILayout.HorizontalSlider(TouchInputDeadZone, 0f, 100f);
		currPos += increments;
		if (newdeadzone != TouchInputDeadZone) {
			TouchInputDeadZone = newdeadzone;
			if (TouchInputter != null) {
				TouchInputter.TrackedTapDragThreshold = TouchInputDeadZone;
			}
		}

		GUILayout.Label("Min Distance To Be Flick:" + MinFlickDist);
		currPos += increments;
		MinFlickDist = GUILayout.HorizontalSlider(MinFlickDist, 0f, 150f);
		currPos += increments;
		GUILayout.Label("Min World Speed Value: " + WorldSpeedRange.Min);
		currPos += increments;
		WorldSpeedRange.Min = GUILayout.HorizontalSlider(WorldSpeedRange.Min, 0f, 50f);
		currPos += increments;
		GUILayout.Label("Max World Speed Value:" + WorldSpeedRange.Max);
		currPos += increments;
		WorldSpeedRange.Max = GUILayout.HorizontalSlider(WorldSpeedRange.Max, 0f, 50f);
		currPos += increments;
		GUILayout.Label("Screen Speed Min Value:" + ScreenTouchSpeedRange.Min);
		currPos += increments;
		ScreenTouchSpeedRange.Min = GUILayout.HorizontalSlider(ScreenTouchSpeedRange.Min, 0f, 750f);
		currPos += increments;
		GUILayout.Label("Screen Speed Max Value:" + ScreenTouchSpeedRange.Max);
		currPos += increments;
		ScreenTouchSpeedRange.Max = GUILayout.HorizontalSlider(ScreenTouchSpeedRange.Max, 0f, 750f);
		currPos += increments;


		GUILayout.Label("");

		GUILayout.Label("Moving Low Pass Kernel Width (higher = longer interp):" + MovingLowPassKernelWidthInSeconds);
		MovingLowPassKernelWidthInSeconds = GUILayout.HorizontalSlider(MovingLowPassKernelWidthInSeconds, 0f, 0.5f);

		// Shows the per-call blend factor that NewLowPassFilter will use for this kernel width.
		GUILayout.Label("lowPassFilterFactor: " + InertiaLerpInterval / MovingLowPassKernelWidthInSeconds);

		GUILayout.Label("");

		GUILayout.Label("Deceleration Low Pass Kernel Width (higher = longer interp):" + DecelerationLowPassKernelWidthInSeconds);
		DecelerationLowPassKernelWidthInSeconds = GUILayout.HorizontalSlider(DecelerationLowPassKernelWidthInSeconds, 0f, 0.5f);
		GUILayout.Label("lowPassFilterFactor: " + InertiaLerpInterval / DecelerationLowPassKernelWidthInSeconds);
		GUILayout.Label("");
		GUILayout.Label("Deceleration Time Limit:" + InterpMoveVelocityDuration);
		InterpMoveVelocityDuration = GUILayout.HorizontalSlider(InterpMoveVelocityDuration, 0.05f, 2f);
		GUILayout.Label("");

		GUILayout.Label("Min Speed To Cross Slot Boundary During Deceleration:" + MinVelocityForSlotBoundaryTransitionDuringDeceleration);
		MinVelocityForSlotBoundaryTransitionDuringDeceleration = GUILayout.HorizontalSlider(MinVelocityForSlotBoundaryTransitionDuringDeceleration, 0f, 50f);

		GUILayout.Label("");



		string isEightSwapLabel;
		if (!Use8AxisTouchInput) {
			isEightSwapLabel = "Use 8 Axis Input";
		} else {
			isEightSwapLabel = "Use 4 Axis Input";
		}
		if (GUILayout.Button (isEightSwapLabel)) {
			Use8AxisTouchInput = !Use8AxisTouchInput;
		}
		currPos += increments;
		string isMoveDirectionSwapLabel;
		if (!MoveShapeInDirectionOfSwipe) {
			isMoveDirectionSwapLabel = "Move Shape In Swipe Direction";
		} else {
			isMoveDirectionSwapLabel = "Move Sphere In Swipe Direction";
		}
		if (GUILayout.Button (isMoveDirectionSwapLabel)) {
			MoveShapeInDirectionOfSwipe = !MoveShapeInDirectionOfSwipe;
		}
		currPos += increments;

		string isTouchInputInterpEnabledLabel;
		if (DebugSettings.TouchInputInterpEnabled) {
			isTouchInputInterpEnabledLabel = "Disable Sliding Interp";
		} else {
			isTouchInputInterpEnabledLabel = "Enable Sliding Interp";
		}
		if (GUILayout.Button (isTouchInputInterpEnabledLabel)) {
			DebugSettings.TouchInputInterpEnabled = !DebugSettings.TouchInputInterpEnabled;
		}
		string isLowPassInputFilteringEnabledLabel;
		if (EnableTouchMoveLowPassFiltering) {
			isLowPassInputFilteringEnabledLabel = "Disable Touch Move Low Pass Input Filtering";
		}
		else {
			isLowPassInputFilteringEnabledLabel = "Enable Touch Move Low Pass Input Filtering";
		}
		if (GUILayout.Button (isLowPassInputFilteringEnabledLabel)) {
			EnableTouchMoveLowPassFiltering = !EnableTouchMoveLowPassFiltering;
		}
		string isFingerReleaseVelocityStayActive;
		if (IncludeFingerReleaseVelocity) {
			isFingerReleaseVelocityStayActive = "Don't Use Finger Release Velocity";
		} else {
			isFingerReleaseVelocityStayActive = "Use Finger Release Velocity";
		}
		if (GUILayout.Button (isFingerReleaseVelocityStayActive)) {
			IncludeFingerReleaseVelocity = !IncludeFingerReleaseVelocity;
		}
		
		GUILayout.EndScrollView();
		GUILayout.EndArea();
	}

	/// <summary>
	/// Hands camera following of a shape proxy to the board viewer.
	/// </summary>
	private void UpdateCameraPositionForShape(GameShapeProxy following)
	{
		BoardViewer.UpdateCameraPositionForShape (following);
	}

	#endregion //Board Layout, Preview
	
	#region Board Access
	private void CheckMouseInput()
	{
	}

	/// <summary>
	/// Returns the first shape anchored in the column at this XY with the given layout, or null
	/// when the layout is None or no board exists.
	/// </summary>
	private GameShape GetShapeToGrab(BoardPosition boardPosForXY, EShapeLayoutType shapeLayoutType)
	{
		GameShape grabShape = null;
		if (shapeLayoutType != EShapeLayoutType.None && board != null) {	
			grabShape = board.GetFirstShapeForXYAnchorAndLayout (boardPosForXY, shapeLayoutType);
		}
		return grabShape;
	}

	/// <summary>
	/// True only when that shape has the requested layout, allows player grabbing, and is anchored
	/// exactly at this XY.
	/// </summary>
	private bool CanGrabShapeAtBoardPosition(BoardPosition boardPosForXY, EShapeLayoutType shapeLayoutType)
	{
		bool canGrab = false;
		GameShape grabShape = GetShapeToGrab(boardPosForXY, shapeLayoutType);
		if (grabShape != null) {
			BoardPosition shapePositionBase = grabShape.GetAnchorBoardPosition ();
			if (grabShape.GetShapeLayoutType () == shapeLayoutType && grabShape.CanMoveByPlayerGrab () && BoardPosition.EqualsXY (shapePositionBase, boardPosForXY)) {
				canGrab = true;
			} 
		}
		return canGrab;
	}

	public bool CanGrabShapeAtCursorPosition()
	{
		return CanGrabShapeAtBoardPosition (BoardCursorPosition, ActivePreviewLayoutType);
	}

	public bool IsHoldingGrabbedShape()
	{
		return (GrabbedShape != null);
	}
	/// <summary>
	/// Asks the board which of the four XY directions the grabbed shape could move; with nothing
	/// grabbed or no board, all four are false and it returns false.
	/// </summary>
	public bool GetGrabbedShapeMoveDirections(out bool xDown, out bool xUp, out bool yDown, out bool yUp)
	{
		bool gotmovedirs = false;
		xDown = xUp = yDown = yUp = false;
		if (GrabbedShape != null && board != null) {
			gotmovedirs = board.CanMoveShapeOnBoardWithPlayerGrabByOffsetFourWayCheck(GrabbedShape, out xDown, out xUp, out yDown, out yUp);
		}
		return gotmovedirs;
	}
	/// <summary>
	/// Grabs the shape under the cursor if it matches the preview layout, allows grabbing, and has
	/// its anchor on the cursor's XY. Keeps any existing grab, and logs the reason when a found
	/// shape fails the checks.
	/// </summary>
	private void StartShapeGrab()
	{
		if (GrabbedShape != null) {
			return;
		}
		GameShape shapeToGrab = GetShapeToGrab (BoardCursorPosition, ActivePreviewLayoutType);
		if (shapeToGrab != null) {
			BoardPosition shapePositionBase = shapeToGrab.GetAnchorBoardPosition ();
			if (shapeToGrab.ShapeLayoutType == ActivePreviewLayoutType && shapeToGrab.CanMoveByPlayerGrab () && BoardPosition.EqualsXY (shapePositionBase, BoardCursorPosition)) {
				GrabbedShape = shapeToGrab;
				SelectedShapeProxy = GrabbedShape.GetRenderProxy () as GameShapeProxy;
			} 
			else {
				UnityEngine.Debug.Log ("failed grab Shape " + shapeToGrab.ShapeLayoutType + " Can grab " + shapeToGrab.CanMoveByPlayerGrab () + " Pos " + shapeToGrab.GetAnchorBoardPosition () + " Cursor " + BoardCursorPosition);
			}
		}
	}

	private void EndShapeGrab()
	{
		GrabbedShape = null;
		SelectedShapeProxy = null;
	}
	              
	/// <summary>
	/// Keyboard shortcuts: M win flyout without a camera move, H field-of-view fly-in, B program,
	/// held LeftShift grab, G garbage collection, O shatter from the grabbed shape, P drop storm
	/// effect, Z drop. Arrow keys give at most one slot move per frame, in the order Up, Down,
	/// Left, Right.
	/// </summary>
	private void CheckKeyboardInput()
	{
		if (Input.GetKeyDown (KeyCode.M)) {
			StartCoroutine(ShapeFlyoutForWin(true, new BoardPosition(0, 0, 0), false));
		}

		if (Input.GetKeyDown(KeyCode.H)) {
			BeginCameraFlying();
		}

		if (Input.GetKeyDown (KeyCode.B)) {
			Input_TriggerActiveProgramSlot1();
		}

		if (UnityEngine.Input.GetKeyDown(KeyCode.LeftShift)) {
				Input_StartShapeGrab();
		} 
		else if (UnityEngine.Input.GetKeyUp (KeyCode.LeftShift)) {
			Input_EndShapeGrab();
		}
		if (UnityEngine.Input.GetKeyDown(KeyCode.G)) {
			System.GC.Collect();
		}
		if (UnityEngine.Input.GetKeyDown(KeyCode.O)) {
			if (GrabbedShape != null) {
				MyShatterManager.StartShatterComboFromShape(GrabbedShape);
			}
		}
		if (UnityEngine.Input.GetKeyDown(KeyCode.P)) {
			MyGameManagerStandard.StartShapeDropStormStatusEffect(new StatusEffect_ShapeDropStorm_Level1());
		}
		if (Input.GetKeyDown(KeyCode.Z)) {
			Input_DropActiveLayoutShapeAtBoardCursor();
		}

		bool moved = true;
		BoardPosition newoffset = new BoardPosition();
		if (Input.GetKeyDown (KeyCode.UpArrow)) {
			newoffset = new BoardPosition(0, 1, 0);
		} else if (Input.GetKeyDown (KeyCode.DownArrow)) {
			newoffset = new BoardPosition(0, -1, 0);
		} else if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			newoffset = new BoardPosition(-1, 0, 0);
		} else if (Input.GetKeyDown (KeyCode.RightArrow)) {
			newoffset = new BoardPosition(1, 0, 0);
		} else {
			moved = false;
		}
		if (moved) {
			Input_HandleCursorMoveInput(newoffset);
		}
	}

	/// <summary>
	/// Converts the proposed camera world position to a board slot and the cursor offset to it.
	/// With a grabbed shape, the camera enters a new slot only if the shape moves there, so a
	/// blocked move holds both at the edge. Without a grab, crossing a slot edge while coasting
	/// needs a velocity of at least MinVelocityForSlotBoundaryTransitionDuringDeceleration: at 3
	/// against 4 the whole frame's move is dropped.
	/// </summary>
	private void HandleCursorMoveByCameraWorldMoveInput2(Vector3 newCameraPos, Vector3 frameMoveVelocity, bool deceleration)
	{
		BoardPosition newCursorLocation;
		if (MyLayoutManager.GetBoardPositionForWorldPositionXYWithWeird (newCameraPos, out newCursorLocation)) {
			BoardPosition offset = new BoardPosition(newCursorLocation.X - BoardCursorPosition.X, newCursorLocation.Y - BoardCursorPosition.Y, 0);
			if (GrabbedShape != null) {
				if (offset.IsZero()) {
					BoardViewer.MyTransformProp.position = newCameraPos;
				} else {
					bool movedsuccess = board.MoveShapeOnBoardWithPlayerGrabByOffset(GrabbedShape, offset, true);
					if (movedsuccess) {
						BoardViewer.MyTransformProp.position = newCameraPos;
						ShiftBoardCursorPositionByOffsetXY(offset);
						ShiftCameraPosByOffsetXYNoTween(offset);
						Engine_NotificationManager.SharedInstance.SendNotification (GeneralEvents.Notification_ShapeGrabMoveSuccess, null, null);
						Engine_NotificationManager.SharedInstance.SendNotification (GeneralEvents.Notification_RequestShapeOcclusionRecalcFast, null, null);
					} else {
						Engine_NotificationManager.SharedInstance.SendNotification (GeneralEvents.Notification_ShapeGrabMoveBlocked, null, null);
                    }
				}
			} else {
				bool moveIsOkay = false;
				if (offset.IsZero()) {
					moveIsOkay = true;
				} 
				else if (!deceleration) {
					moveIsOkay = true;
				} else if (frameMoveVelocity.magnitude >= MinVelocityForSlotBoundaryTransitionDuringDeceleration) {
					moveIsOkay = true;
				} else {
					moveIsOkay = false;
				}
				if (moveIsOkay) {
					BoardViewer.MyTransformProp.position = newCameraPos;
					ShiftBoardCursorPositionByOffsetXY(offset);
					ShiftCameraPosByOffsetXYNoTween(offset);
				}
			}
		}
	}

	/// <summary>
	/// Same mapping as the version above without the coasting speed test: with no grab held, any
	/// mapped position is applied.
	/// </summary>
	private void HandleCursorMoveByCameraWorldMoveInput(Vector3 newCameraPos)
	{
		if (GrabbedShape != null) {
			BoardPosition newCursorLocation;
			if (MyLayoutManager.GetBoardPositionForWorldPositionXYWithWeird (newCameraPos, out newCursorLocation)) {
				BoardPosition offset = new BoardPosition(newCursorLocation.X - BoardCursorPosition.X, newCursorLocation.Y - BoardCursorPosition.Y, 0);
				if (offset.IsZero()) {
					BoardViewer.MyTransformProp.position = newCameraPos;
				} else {
					bool movedsuccess = board.MoveShapeOnBoardWithPlayerGrabByOffset(GrabbedShape, offset, true);
					if (movedsuccess) {
						BoardViewer.MyTransformProp.position = newCameraPos;
						ShiftBoardCursorPositionByOffsetXY(offset);
						ShiftCameraPosByOffsetXYNoTween(offset);
						Engine_NotificationManager.SharedInstance.SendNotification (GeneralEvents.Notification_ShapeGrabMoveSuccess, null, null);
						Engine_NotificationManager.SharedInstance.SendNotification (GeneralEvents.Notification_RequestShapeOcclusionRecalcFast, null, null);
					} else {
						Engine_NotificationManager.SharedInstance.SendNotification (GeneralEvents.Notification_ShapeGrabMoveBlocked, null, null);
                    }
				}
			}
		} else {
			BoardPosition newCursorLocation;
			if (MyLayoutManager.GetBoardPositionForWorldPositionXYWithWeird (newCameraPos, out newCursorLocation)) {
				BoardViewer.MyTransformProp.position = newCameraPos;
				BoardPosition offset = new BoardPosition(newCursorLocation.X - BoardCursorPosition.X, newCursorLocation.Y - BoardCursorPosition.Y, 0);
				ShiftBoardCursorPositionByOffsetXY(offset);
				ShiftCameraPosByOffsetXYNoTween(offset);
			}
		}
	}

	/// <summary>
	/// Slot-step move. With a grab, it moves the shape first and moves the cursor and camera only
	/// if that worked, without the cooldown. Without a grab, moves are limited to one per
	/// CursorMoveCooldownTime of game time.
	/// </summary>
	private void HandleCursorMoveInput(BoardPosition moveOffset)
	{
		if (GrabbedShape != null) {
			bool movedsuccess = board.MoveShapeOnBoardWithPlayerGrabByOffset(GrabbedShape, moveOffset, true);
			if (movedsuccess) {
				ShiftBoardCursorPositionByOffsetXY(moveOffset);
				ShiftCameraPosByOffsetXY(moveOffset);
				LastCursorMoveTime = MyGameManagerStandard.GetGameTime();
				Engine_NotificationManager.SharedInstance.SendNotification (GeneralEvents.Notification_ShapeGrabMoveSuccess, null, null);
				Engine_NotificationManager.SharedInstance.SendNotification (GeneralEvents.Notification_RequestShapeOcclusionRecalcFast, null, null);
			} else {
				Engine_NotificationManager.SharedInstance.SendNotification (GeneralEvents.Notification_ShapeGrabMoveBlocked, null, null);
			}
		} else {
			if (LastCursorMoveTime + CursorMoveCooldownTime <= MyGameManagerStandard.GetGameTime()) {
				ShiftBoardCursorPositionByOffsetXY(moveOffset);
				ShiftCameraPosByOffsetXY(moveOffset);
				LastCursorMoveTime = MyGameManagerStandard.GetGameTime();
				Engine_NotificationManager.SharedInstance.SendNotification (GeneralEvents.Notification_CursorMoved, null, null);
			}
		}
	}
	
	/// <summary>
	/// Keeps the cursor's Z, lets board.CreateSafeBoardPosition adjust the new XY, and refreshes
	/// the preview for the new slot.
	/// </summary>
	private void ShiftBoardCursorPositionByOffsetXY(BoardPosition offsetXY)
	{
		BoardPosition newPosition = new BoardPosition(BoardCursorPosition.X + offsetXY.X,  BoardCursorPosition.Y + offsetXY.Y, BoardCursorPosition.Z);
		board.CreateSafeBoardPosition(ref newPosition);
			BoardCursorPosition = newPosition;
			
			UpdatePreviewLayout();
	}
	
	private void SetBoardCursorPosition(BoardPosition newPos) 
	{
		board.CreateSafeBoardPosition(ref newPos);
			BoardCursorPosition = newPos;
			UpdatePreviewLayout();
	}


	/// <summary>
	/// Tweens the camera toward the board target. The target and the layout manager change only if
	/// the viewer accepts the tween; the overload below also passes a tween time.
	/// </summary>
	private void ShiftCameraPosByOffsetXY(BoardPosition offset)
	{
		BoardPosition newCameraClampedPos = CameraBoardPosUnclamped + offset;
		if (BoardViewer.TweenCameraPositionToBoardPosition (newCameraClampedPos, true)) {
			CameraBoardPosUnclamped = newCameraClampedPos;
			MyLayoutManager.NotifyCameraMovedToFixupLocation(newCameraClampedPos, BoardViewer.MyTransformProp.position);
		}
	}

	private void ShiftCameraPosByOffsetXY(BoardPosition offset, float interpTime)
	{
		BoardPosition newCameraClampedPos = CameraBoardPosUnclamped + offset;
		if (BoardViewer.TweenCameraPositionToBoardPosition (newCameraClampedPos, true, interpTime)) {
			CameraBoardPosUnclamped = newCameraClampedPos;
			MyLayoutManager.NotifyCameraMovedToFixupLocation(newCameraClampedPos, BoardViewer.MyTransformProp.position);
		}
	}

	/// <summary>
	/// Changing the layout rebuilds the preview at once instead of waiting for the next Update.
	/// </summary>
	public void SetActiveLayout(EShapeLayoutType newlayout)
	{
		ActivePreviewLayoutType = newlayout;
		UpdatePreviewLayout ();
	}

	/// <summary>
	/// Runs after a successful player drop. The preview is rebuilt first because the new shape
	/// filled slots. A shatter combo then starts from the new shape, and its result goes to the
	/// game manager and chooses the good or bad particle.
	/// </summary>
	private void PlayerShapeDroppedResolutionSequence(GameShape newshape)
	{
		UpdatePreviewLayout ();
		bool didShatterCombo = MyShatterManager.StartShatterComboFromShape (newshape);
		MyGameManagerStandard.PlayerShapeDropWasGood (didShatterCombo);
		if (!didShatterCombo) {
			TriggerBadShapeDropParticle();
		}
		else {
			TriggerGoodShapeDropParticle();
		}

		Engine_NotificationManager.SharedInstance.SendNotification (GeneralEvents.Notification_RequestShapeOcclusionRecalcSlow, null, null);
	}

	/// <summary>
	/// Spawns the particle 5 units along +Z from the viewer and parents it to the viewer so it
	/// follows camera moves; it is destroyed after 2 seconds. The good-drop version below works the
	/// same way.
	/// </summary>
	private void TriggerBadShapeDropParticle() {
		GameObject particlePrefab = HACK_ShapeParticleFactory.Instance.GetBadShapeDropParticlePrefab();
		Vector3 particleSpawn = BoardViewer.MyTransformProp.position;
		particleSpawn.z += 5;
		if (particlePrefab != null) {
			GameObject newParticle = GameObject.Instantiate(particlePrefab, particleSpawn, particlePrefab.transform.rotation) as GameObject;
			newParticle.transform.parent = this.BoardViewer.transform;
			GameObject.Destroy(newParticle, 2f);
		}
	}
	
	private void TriggerGoodShapeDropParticle() {
		GameObject particlePrefab = HACK_ShapeParticleFactory.Instance.GetGoodShapeDropParticlePrefab();
		Vector3 particleSpawn = BoardViewer.MyTransformProp.position;
		particleSpawn.z += 5;
		if (particlePrefab != null) {
			GameObject newParticle = GameObject.Instantiate(particlePrefab, particleSpawn, particlePrefab.transform.rotation) as GameObject;
			newParticle.transform.parent = this.BoardViewer.transform;
			GameObject.Destroy(newParticle, 2f);
		}
	}
	
	/// <summary>
	/// Shake strength grows as lives run low. Two or more lives: magnitude 7 for 0.5 s. One life:
	/// 10 for 0.8 s. Zero or fewer: 35 for 2 s.
	/// </summary>
	public void TriggerLifeLossCameraShake(int newLifeCount)
	{
		Vector3 shakemag;
		Vector3 shakefreq;
		float shakedur;
		if (newLifeCount >= 2) {
			shakemag = new Vector3(0, 0, 7);
			shakefreq = new Vector3(0, 0, 1.5f);
			shakedur = 0.5f;
		}
		else if (newLifeCount == 1) {
			shakemag = new Vector3(0, 0, 10);
			shakefreq = new Vector3(0, 0, 2.5f);
			shakedur = 0.8f;
		}
		else {
			shakemag = new Vector3(0, 0, 35);
			shakefreq = new Vector3(0, 0, 2.5f);
			shakedur = 2f;
		}
		StartCameraShake(shakemag, shakefreq, shakedur, 0);
	}
	/// <summary>
	/// Ends any running shake first, so only one drives the viewer; OnCameraShakeEnded clears the
	/// reference when a shake finishes on its own.
	/// </summary>
	private void StartCameraShake(Vector3 crashMag, Vector3 crashOscill, float crashDur, float delay)
	{
		if (CurrentCameraShake != null) {
			CurrentCameraShake.End();
			CurrentCameraShake = null;
		}
		CurrentCameraShake = CrashRotation.Do(BoardViewer.gameObject, crashMag, crashOscill, crashDur, delay, OnCameraShakeStarted, OnCameraShakeEnded);
	}
	private void StartCameraShake()
	{
		if (CurrentCameraShake != null) {
			CurrentCameraShake.End();
			CurrentCameraShake = null;
		}
		CurrentCameraShake = CrashRotation.Do(BoardViewer.gameObject, CameraCrashMag, CameraCrashOscill, CameraCrashDuration, 0, OnCameraShakeStarted, OnCameraShakeEnded);
	}
	
	private void OnCameraShakeStarted(EZAnimation anim)
	{
	}
	
	private void OnCameraShakeEnded(EZAnimation anim)
	{
		CurrentCameraShake = null;
	}

	/// <summary>
	/// Drops a new shape of the preview layout at the lowest placement the board finds under the
	/// cursor, ending any grab first. ShapeDropAttemptID increases on every attempt, including
	/// failed ones. A suit roll may add a second shape, and the game manager gets the count of
	/// shapes added. Success advances the drop queue; failure sends the unavailable notification.
	/// </summary>
	private void DropActiveLayoutShapeAtBoardCursor()
	{
		if (ActivePreviewLayoutType != EShapeLayoutType.None) {
			if (GrabbedShape != null) {
				EndShapeGrab ();
			}
			ShapeDropAttemptID++;
			GameShape newshape = ShapeFactory.CreateShape (ActivePreviewLayoutType, EShapeClassType.Normal);
			BoardPosition droppos = new BoardPosition ();
			bool dropSucceeded = false;
			if (board.DetermineNewShapePositionForPreviewShape (newshape, BoardCursorPosition, ref droppos, false)) {
				int shapesAddedCount = 0;
				bool added = AddShapeAtPlaceByPlayerDrop (newshape, droppos);
				if (added) {
					shapesAddedCount++;
					float multiDropChance = MyGameManagerStandard.GetPlayer1Effects ().Suit_MultipleBlockPlayerDropChancePct ();
					if (MyGameManagerStandard.GetPlayer1Effects ().Suit_CanDoMultipleBlockPlayerDrop () && UnityEngine.Random.value <= multiDropChance) {
						GameShape extrashape = ShapeFactory.CreateShape (ActivePreviewLayoutType, EShapeClassType.Normal);
						// The extra shape is placed by a new search from the same XY at Z 0, run
						// after the first shape is already on the board.
						BoardPosition extraCursorPos = new BoardPosition (BoardCursorPosition.X, BoardCursorPosition.Y, 0);
						BoardPosition extradroppos = new BoardPosition ();
						if (board.DetermineNewShapePositionForPreviewShape (extrashape, extraCursorPos, ref extradroppos, false)) {
							bool extraAdded = AddShapeAtPlaceByPlayerDrop (extrashape, extradroppos);
							if (extraAdded) {
								shapesAddedCount++;
								NotificationSuitEffectShapeDoubleDropArgs doubleDropArgs = new NotificationSuitEffectShapeDoubleDropArgs (extrashape);
								Engine_NotificationManager.SharedInstance.SendNotification (GeneralEvents.Notification_SuitEffect_ShapeDoubleDrop, null, doubleDropArgs);
							}
						}
					}
					MyGameManagerStandard.PlayerAddedShapeToBoard (shapesAddedCount);
					dropSucceeded = true;
					// Only the first shape runs the resolution sequence (shatter check, particles,
					// occlusion).
					PlayerShapeDroppedResolutionSequence (newshape);
				} else {
					dropSucceeded = false;
				}
			} else {
				dropSucceeded = false;
			}
			if (dropSucceeded) {
				MyGameManagerStandard.UpdateShapeDropQueue ();
			} else {
				Engine_NotificationManager.SharedInstance.SendNotification (GeneralEvents.Notification_PlayerShapeDropUnavailable, null, null);
			}
		}
	}

	/// <summary>
	/// Rebuilds the preview for the cursor slot using the cached layout shape. With a layout of
	/// None nothing is redrawn, so earlier preview objects keep their last state.
	/// </summary>
	private void UpdatePreviewLayout()
	{
		if (ActivePreviewLayoutType != EShapeLayoutType.None) {
			BoardPosition CurrentAnchor = BoardCursorPosition;
			GameShape previewLayoutShape = null;
			if (OMG_HACK_UpdatePreviewLayout_PreviewLayoutShape != null && OMG_HACK_UpdatePreviewLayout_PreviewLayoutShape.GetShapeLayoutType() == ActivePreviewLayoutType) {
				previewLayoutShape = OMG_HACK_UpdatePreviewLayout_PreviewLayoutShape;
			}
			else {
				previewLayoutShape = ShapeFactory.CreateShape(ActivePreviewLayoutType, EShapeClassType.Normal);
				OMG_HACK_UpdatePreviewLayout_PreviewLayoutShape = previewLayoutShape;
			}
			List<BoardSlot> previewSlots = OMG_HACK_UpdatePreviewLayout_PreviewSlots;
			BoardPosition uniformAnchor = new BoardPosition();
			if (bUseNonUniformPreviewLayout) {
				board.GetLowestNonUniformEmptyBoardSlotsForLayout(CurrentAnchor, previewLayoutShape, ref previewSlots);
			}
			else {
				// A failed uniform search clears the slots, so the preview shows no blocks.
				bool uniformPreviewSlotsFound = board.GetLowestUniformEmptyBoardSlotsForLayout(CurrentAnchor, previewLayoutShape, ref uniformAnchor, previewSlots);
				if (uniformPreviewSlotsFound == false) {
					previewSlots.Clear();
				}
			}
			bool canShatter = MyShatterManager.CanShatterComboFromCursorPositionWithLayoutType(BoardCursorPosition, ActivePreviewLayoutType, board);
			if (bUseNonUniformPreviewLayout) {
				NonUniformPreviewLayoutSetup(previewSlots, canShatter);
			}
			else {
				UniformPreviewLayoutSetup(uniformAnchor, previewSlots, canShatter);
			}
		}
		// The shared slot list is left empty for the next call.
		OMG_HACK_UpdatePreviewLayout_PreviewSlots.Clear ();
	}

	/// <summary>
	/// True when dropping the active layout at the cursor would start a shatter combo; false when
	/// no layout is active.
	/// </summary>
	public bool HACK_CanDropAndShatterAtCursorPositionWithLayoutType()
	{
		bool canShatter = false;
		if (ActivePreviewLayoutType != EShapeLayoutType.None) {
			canShatter = MyShatterManager.CanShatterComboFromCursorPositionWithLayoutType(BoardCursorPosition, ActivePreviewLayoutType, board);
		}
		return canShatter;
	}

	/// <summary>
	/// Places one pooled block on each preview slot and tints it in the shared color order. The
	/// pool grows to match the slot count, and blocks past the count are deactivated.
	/// </summary>
	private void NonUniformPreviewLayoutSetup(List<BoardSlot> previewSlots, bool canShatter)
	{
		if (NonUniformShapePlacementPreviewVisualizer.Count < previewSlots.Count) {
			while (NonUniformShapePlacementPreviewVisualizer.Count < previewSlots.Count) {
				GameObject newshapevisualizer = ShapeFactory.CreatePreviewShapeAssemblyBlock();
				NonUniformShapePlacementPreviewVisualizer.Add(newshapevisualizer );
			}
		}

		for (int previewslotiter = 0; previewslotiter < previewSlots.Count; previewslotiter++) {
			BoardSlot currslot = previewSlots[previewslotiter];
			GameObject currvisualizer = NonUniformShapePlacementPreviewVisualizer[previewslotiter];
			Vector3 newpos = MyLayoutManager.GetWorldCenterPositionForBoardPositionWithWeird(currslot.BoardPos);
			currvisualizer.SetActive(true);
			currvisualizer.transform.position = newpos;
			currvisualizer.transform.rotation = Quaternion.identity;
			bool selfUnavailableZ = false;
			if (board.IsReservedLayerZ(currslot.BoardPos.Z)) {
				selfUnavailableZ = true;
			}
			if (selfUnavailableZ) {
				currvisualizer.renderer.material.color = PreviewShape_UnavailableSlotColor;
			}
			else if (canShatter) {
				currvisualizer.renderer.material.color = PreviewShape_ShatterSlotColor;
			} else if (GrabbedShape != null) {
				currvisualizer.renderer.material.color = PreviewShape_GrabbingShapeColor;
			} else {
				currvisualizer.renderer.material.color = PreviewShape_SafeSlotColor;
			}
		}
		if (NonUniformShapePlacementPreviewVisualizer.Count > previewSlots.Count) {
			for (int hideiter = previewSlots.Count; hideiter < NonUniformShapePlacementPreviewVisualizer.Count; hideiter++) {
				NonUniformShapePlacementPreviewVisualizer[hideiter].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Only stores the flag; the uniform preview applies it on its next rebuild.
	/// </summary>
	public void SetShapePreviewProxyVisible(bool visible)
	{

		ShapePreviewProxyVisible = visible;
	}

	/// <summary>
	/// Keeps one preview proxy for the active layout, recreating it when the layout changes, and
	/// moves it to the uniform anchor. A size pulse starts only when a shatter-capable anchor
	/// differs from the one last recorded. Anchors seen while no shatter is possible are recorded
	/// too, so a slot that becomes shatter-capable without the cursor moving does not pulse.
	/// </summary>
	private void UniformPreviewLayoutSetup(BoardPosition newUniformAnchor, List<BoardSlot> previewSlots, bool canShatter)
	{
		//check if we need a new preview shape
		if (CurrentPreviewShape == null || CurrentPreviewShape.ShapeLayoutType != ActivePreviewLayoutType) {
			if (CurrentPreviewShape != null) {
				if (CurrentPreviewShape.GetRenderProxy() != null) {
					CurrentPreviewShape.NotifyRemovedFromBoard();
					CurrentPreviewShapeProxy = null;

				}
			}
			CurrentPreviewShape = ShapeFactory.CreateShape(ActivePreviewLayoutType, EShapeClassType.Normal);
			HACK_SetupPreviewProxyForShape(CurrentPreviewShape);
		}
		CurrentPreviewShapeProxy = CurrentPreviewShape.GetRenderProxy();
		CurrentPreviewShapeProxy.HideProxy(!ShapePreviewProxyVisible);

		bool selfUnavailableZ = false;
		if (board.IsReservedLayerZ(newUniformAnchor.Z)) {
			selfUnavailableZ = true;
		}
		CurrentPreviewShapeProxy.ShapeMovedToNewAnchorPosition(newUniformAnchor);

		if (!canShatter) {
			CurrentPreviewAnchorPos = newUniformAnchor; //do not trigger preview pulses for non available slots
			StopPreviewShapeSizePulse();
		}
		if (selfUnavailableZ) {
			CurrentPreviewShapeProxy.renderer.material.color = PreviewShape_UnavailableSlotColor;
		}
		else if (canShatter) {
			CurrentPreviewShapeProxy.renderer.material.color = PreviewShape_ShatterSlotColor;
			if (CurrentPreviewAnchorPos != newUniformAnchor) {
				CurrentPreviewAnchorPos = newUniformAnchor;
				StartPreviewShapeSizePulse(newUniformAnchor);
			}
		} else if (GrabbedShape != null) {
			CurrentPreviewShapeProxy.renderer.material.color = PreviewShape_GrabbingShapeColor;
		} else {
			CurrentPreviewShapeProxy.renderer.material.color = PreviewShape_SafeSlotColor;
		} 
	}

	/// <summary>
	/// Scales the pulse with anchor depth: Z 7 and up ×2.25, Z 5–6 ×1.75, Z 3–4 ×1.25, otherwise
	/// ×1. At Z 5 the magnitude is (0.4375, 0.4375, 0). Any running pulse is ended first.
	/// </summary>
	private void StartPreviewShapeSizePulse(BoardPosition newUniformAnchor)
	{
		StopPreviewShapeSizePulse ();
		float heightmodifier = 1f;
		if (newUniformAnchor.Z >= 7) {
			heightmodifier = 2.25f;
		}
		else if (newUniformAnchor.Z >= 5) {
			heightmodifier = 1.75f;
		}
		else if (newUniformAnchor.Z >= 3) {
			heightmodifier = 1.25f;
		}
		Vector3 heightadjustedmag = PreviewShapeSizeMag * heightmodifier;
		PreviewShapeSizePulse = PunchScale.Do(CurrentPreviewShapeProxy.gameObject, heightadjustedmag, PreviewShapeSizeDur, PreviewShapeSizeStartDelay, OnPreviewShapePulseStarted, OnPreviewShapePulseEnded);
	}

	private void StopPreviewShapeSizePulse()
	{
		if (PreviewShapeSizePulse != null) {
			PreviewShapeSizePulse.End();
			PreviewShapeSizePulse = null;
		}
	}

	private void OnPreviewShapePulseStarted(EZAnimation anim)
	{
	}

	private void OnPreviewShapePulseEnded(EZAnimation anim)
	{
		PreviewShapeSizePulse = null;
	}
	#endregion //Board Access

	/// <summary>
	/// Adds the shape to the board and, only on success, gives it a proxy that flies in from in
	/// front of the viewer.
	/// </summary>
	protected bool AddShapeAtPlaceByPlayerDrop(GameShape newShape, BoardPosition newPos)
	{
		bool addSuccessful = false;
		if(board.AddShapeToBoard(newShape, newPos)) {
			SetupProxyForPlayerShapeDropInterp(newShape);
			addSuccessful = true;
		}
		return addSuccessful;
	}

	/// <summary>
	/// Gives a shape with no proxy a preview proxy for its layout and class, and places it at the
	/// world center of the shape's anchor slot.
	/// </summary>
	private void HACK_SetupPreviewProxyForShape(GameShape shape)
	{
		if (shape != null && shape.GetRenderProxy() == null) {
			GameShapeProxyBase proxy = ShapeProxyFactory.CreatePreviewProxyForShape (shape.GetShapeLayoutType (), shape.GetShapeClassType ());
			shape.LinkupRenderProxy (proxy);
			Vector3 worldPos = MyLayoutManager.GetWorldCenterPositionForBoardPositionWithWeird(shape.GetAnchorBoardPosition());
			proxy.transform.position = worldPos;
		}
	}
	private void SetupProxyForShape(GameShape shape)
	{
		if (shape != null && shape.GetRenderProxy() == null) {
			GameShapeProxyBase proxy = ShapeProxyFactory.CreateProxyForShape(shape, EShapeProxyType.Normal);
			shape.LinkupRenderProxy (proxy);
			proxy.ShapeMovedToNewAnchorPosition (shape.GetAnchorBoardPosition ());
		}
	}

	/// <summary>
	/// Gives a shape with no proxy one that flies from the viewer position plus launchoffset (0,
	/// -4, 3) to its slot center over DropShapeInterpTime.
	/// </summary>
	private void SetupProxyForPlayerShapeDropInterp(GameShape shape)
	{
		if (shape != null && shape.GetRenderProxy() == null) {
			GameShapeProxyBase proxy = ShapeProxyFactory.CreateProxyForShape(shape, EShapeProxyType.Normal);
			shape.LinkupRenderProxy (proxy);
			Vector3 shapeStartWorldPos = BoardViewer.MyTransformProp.position + launchoffset;
			Vector3 shapeEndWorldPos = MyLayoutManager.GetWorldCenterPositionForBoardPositionWithWeird(shape.GetAnchorBoardPosition());
			proxy.SetupInterpForShapeDrop(shapeStartWorldPos, shapeEndWorldPos, DropShapeInterpTime);
		}
	}

	/// <summary>
	/// Asks the game manager for a layout and drops it 1–6 slots from the cursor on each axis, with
	/// random signs, at the lowest uniform empty spot, skipping reserved layers. The proxy starts
	/// 0.75 world units per slot from the viewer and 1 unit along +Z: offsets (3, -5) start it at
	/// viewer + (2.25, -3.75, 1).
	/// </summary>
	public bool AddRandomShapeToBoardNearCamera()
	{
		bool addSuccessful = false;
		
		Dictionary<EShapeLayoutType, int> shapedist = new Dictionary<EShapeLayoutType, int> ();
		EShapeLayoutType layoutToAdd;
		bool shapesPicked = MyGameManagerStandard.RequestNewShapeLayoutToAddToActiveBoard(out layoutToAdd, shapedist);
		if (shapesPicked) {

			int offsetx = UnityEngine.Random.Range(MinDropX, MaxDropX);
			int offsety = UnityEngine.Random.Range(MinDropY, MaxDropY);
			if (UnityEngine.Random.value >= 0.5f) {
				offsetx = -offsetx;
			}
			if (UnityEngine.Random.value >= 0.5f) {
				offsety = -offsety;
			}


			GameShape newshape = ShapeFactory.CreateShape(layoutToAdd, EShapeClassType.Normal);
			List<BoardSlot> previewSlots = new List<BoardSlot>();
			BoardPosition bottomCenter = new BoardPosition();
			BoardPosition positiontodrop = BoardCursorPosition + new BoardPosition(offsetx, offsety, 0);
			if (board.GetLowestUniformEmptyBoardSlotsForLayout(positiontodrop, newshape, ref bottomCenter, previewSlots)) {
				if (!board.IsReservedLayerZ(bottomCenter.Z)) {
					Vector3 tween = BoardViewer.MyTransformProp.position;
					tween.x += offsetx * 0.75f;
					tween.y += offsety * 0.75f;
					tween.z += 1f;
					addSuccessful = AddShapeAtPlaceWithDropInterp(newshape, bottomCenter, tween, newblocktime);
				}
			}

		}

		return addSuccessful;
	}
	/// <summary>
	/// Adds the shape and animates it from shapeStartWorldPos only if the board accepted it.
	/// </summary>
	protected bool AddShapeAtPlaceWithDropInterp(GameShape newShape, BoardPosition newPos, Vector3 shapeStartWorldPos, float dropInterpTime)
	{
		bool addSuccessful = false;
		if(board.AddShapeToBoard(newShape, newPos)) {
			SetupProxyForShapeDropInterp(newShape, shapeStartWorldPos, dropInterpTime);
			addSuccessful = true;
		}
		return addSuccessful;
	}
	private void SetupProxyForShapeDropInterp(GameShape shape, Vector3 shapeStartWorldPos, float dropInterpTime)
	{
		if (shape != null && shape.GetRenderProxy() == null) {
			GameShapeProxyBase proxy = ShapeProxyFactory.CreateProxyForShape(shape, EShapeProxyType.Normal);
			shape.LinkupRenderProxy (proxy);
			Vector3 shapeEndWorldPos = MyLayoutManager.GetWorldCenterPositionForBoardPositionWithWeird(shape.GetAnchorBoardPosition());
			proxy.SetupInterpForShapeDrop(shapeStartWorldPos, shapeEndWorldPos, dropInterpTime);
		}
	}

	/// <summary>
	/// Proxy for the initial fly-in: hidden for hidePause seconds, then moved from the start
	/// position to the slot center.
	/// </summary>
	private void SetupProxyForInitialShapeDropInterp(GameShape shape, Vector3 shapeStartWorldPos, float hidePause, float dropInterpTime)
	{
		if (shape != null && shape.GetRenderProxy() == null) {
			GameShapeProxyBase proxy = ShapeProxyFactory.CreateProxyForShape(shape, EShapeProxyType.Normal);
			shape.LinkupRenderProxy (proxy);
			Vector3 shapeEndWorldPos = MyLayoutManager.GetWorldCenterPositionForBoardPositionWithWeird(shape.GetAnchorBoardPosition());
			proxy.SetupInterpForShapeWithHidePause(shapeStartWorldPos, shapeEndWorldPos, hidePause, true, dropInterpTime);
		}
	}

	/// <summary>
	/// Unhides an existing proxy and sends it from its slot center to shapeEndWorldPos after delay
	/// seconds.
	/// </summary>
	private void SetupProxyForWinRemoval(GameShape shape, Vector3 shapeEndWorldPos, float delay, float interpTime)
	{
		if (shape != null && shape.HasRenderProxy()) {
			GameShapeProxyBase proxy = shape.GetRenderProxy ();
			Vector3 shapeStartWorldPos = MyLayoutManager.GetWorldCenterPositionForBoardPositionWithWeird(shape.GetAnchorBoardPosition());
			proxy.HideProxy(false);
			proxy.SetupInterpForShapeWithHidePause(shapeStartWorldPos, shapeEndWorldPos, delay, false, interpTime);
		}
	}

	#region Input Entry Points

	/// <summary>
	/// Input entry points check the pause state and the game manager's permission for the action
	/// before doing the work.
	/// </summary>
	public void Input_HandleCursorMoveByCameraWorldMoveInput(Vector3 newCameraPos, Vector3 frameMoveVelocity, bool deceleration)
	{
		if (!MyGameManagerStandard.IsGamePaused () && MyGameManagerStandard.PlayerCanMove ()) {
			HandleCursorMoveByCameraWorldMoveInput2 (newCameraPos, frameMoveVelocity, deceleration);
		}
	}

	public void Input_HandleCursorMoveInput(BoardPosition moveOffset)
	{
		if (!MyGameManagerStandard.IsGamePaused () && MyGameManagerStandard.PlayerCanMove ()) {
			HandleCursorMoveInput (moveOffset);
		}
	}

	public void Input_DropActiveLayoutShapeAtBoardCursor()
	{
		if (!MyGameManagerStandard.IsGamePaused () && MyGameManagerStandard.PlayerCanDropShape ()) {
			DropActiveLayoutShapeAtBoardCursor ();
		}
	}

	public void Input_StartShapeGrab()
	{
		if (!MyGameManagerStandard.IsGamePaused ()) {
			StartShapeGrab ();
		}
	}

	/// <summary>
	/// No pause check here, so a grab can be released while paused.
	/// </summary>
	public void Input_EndShapeGrab()
	{
		EndShapeGrab ();
	}

	public bool Input_TriggerActiveProgramSlot1()
	{
		bool programFired = false;
		if (!MyGameManagerStandard.IsGamePaused () && MyGameManagerStandard.PlayerCanUsePrograms ()) {
			programFired = ActivateEquippedProgram1 ();
		}
		return programFired;
	}

	#endregion //Input Entry Points

	/// <summary>
	/// Shape count and score from one or more bursts; + adds the two fields separately.
	/// </summary>
	public struct BlowUpShapesSummary
	{
		public int ShapesDestroyed;
		public int ShapeDestroyScore;

		public BlowUpShapesSummary(int shapesDestroyed, int shapeDestroyScore)
		{
			ShapesDestroyed = shapesDestroyed;
			ShapeDestroyScore = shapeDestroyScore;
		}

		public static BlowUpShapesSummary operator +(BlowUpShapesSummary buss1, BlowUpShapesSummary buss2)
		{
			return new BlowUpShapesSummary (buss1.ShapesDestroyed + buss2.ShapesDestroyed, buss1.ShapeDestroyScore + buss2.ShapeDestroyScore);
		}
	}


}
