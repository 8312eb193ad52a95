/*
 * Runs the mainframe map menu: picking a level node, panning the camera, moving between mainframes
 * and launching a node into play. Awake loads the profile, restores the suit from the last node
 * attempt or the last equipped suit, and builds the progression table. Start then caches and
 * initializes the mainframe groups in the scene, focuses the camera, shows the menu and marks the
 * recommended next node. Each frame, Update polls keys, mouse and touch; a tap or click raycasts
 * for a node, and a drag pans the camera sideways within the current mainframe's bounds. Launching
 * a node sets BoardLoadingBegun, which freezes selection and mainframe moves, then tweens the
 * camera into the node while OnGUI fades to black, and finally loads either a story scene or the
 * access node scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainframeMenuController : CoreMonoBehaviour
{
    public MainframeMenuSingleNode SuggestedNodeToTryNext = null;
    /// <summary>
    /// Set by CalloutRecommendedNodeForPlayer to the visible object of the node the progression
    /// table recommends. It is null when there is no recommendation or when no visible object was
    /// found for it.
    /// </summary>
    public GameObject SuggestedNodeToTryNextGO = null;
    /// <summary>
    /// Changed only through SetSelectedNode and ClearSelectedNode, and both ignore calls once board
    /// loading has begun. LaunchSelectedNode and the reward purchase act on this node.
    /// </summary>
    public MainframeMenuSingleNode SelectedNode = null;
    /// <summary>
    /// Falls back to this object's own camera in Awake. Mainframe transitions and drags move this
    /// transform and keep its z; only the node launch tween changes z.
    /// </summary>
    public Camera MyCamera = null;
    /// <summary>
    /// Found by a scene search in Awake. Start calls into it without checking for null.
    /// </summary>
    protected Menu_MainframeNavigator MainframeMenu = null;
    protected ProfileManager PlayerProfile = null;
    /// <summary>
    /// Rebuilt from the profile in Awake and again in RefreshPlayerProgressionTableAndProxies. It
    /// answers the next-node, node-status and node-completed queries made below.
    /// </summary>
    protected MainframePlayerProgressionTable PlayerProgressionTable = null;
    /// <summary>
    /// Filled once in Start. Every lookup by mainframe ID below is a linear scan of this array.
    /// </summary>
    protected MainframeNodesMenuGroup[] MainframesInScene = null;
    /// <summary>
    /// Set to null for the whole of a mainframe transition. While it is null, dragging,
    /// next/previous moves and new transitions do nothing.
    /// </summary>
    protected MainframeNodesMenuGroup CurrentMainframeNodesData = null;
    public TutorialDisplayHelper TutorialHelper = null;
    public MainframeSoundManager MySoundManager = null;

    /// <summary>
    /// Created lazily on this GameObject by the first CheckTouchInput call.
    /// </summary>
    private TouchInputTracker TouchInputter = null;
    public PlayerSuitTypeSetupInfo CurrentPlayerSuitConfig = null;

    private MainframeDebugMenu MainframeDebugGUI = null;

    public GameObject CalloutPrefab = null;
    /// <summary>
    /// At most one instance exists, made from CalloutPrefab. It is retargeted on each
    /// recommendation and destroyed when there is nothing to point at.
    /// </summary>
    protected NextNodeCallout TheNextNodeCallout = null;

    /// <summary>
    /// Screen position of the pointer on the previous drag frame. Each frame's pan is measured from
    /// it and it is then overwritten.
    /// </summary>
    private Vector3 LastDragPosition;
    /// <summary>
    /// True from StartCameraWorldMovement until EndCameraWorldMovement. Mouse and touch share this
    /// flag.
    /// </summary>
    private bool CameraMoveAround = false;
    /// <summary>
    /// A value of -1 means no finger fills the slot. The secondary slot only exists so that a
    /// second finger cannot become primary while the first is held.
    /// </summary>
    private int TouchPrimaryFingerID = -1;
    private int TouchSecondaryFingerID = -1;
    /// <summary>
    /// Handed once to the touch tracker as its TrackedTapDragThreshold when the tracker is created.
    /// </summary>
    private float TouchInputDeadZone = 10.0f;
    /// <summary>
    /// Divisor from screen movement to world movement. A 120 unit horizontal drag moves the camera
    /// 120 / 60 = 2 world units.
    /// </summary>
    public float movesensitivity = 60.0f;

    /// <summary>
    /// Gates only the touch Began and Moved handling. Mouse input and touch release are not
    /// affected.
    /// </summary>
    public bool BlockTouchInput = false;
    /// <summary>
    /// True while TransitionToNewMainframe runs. CanAttemptSelectedNode refuses to launch while it
    /// is set.
    /// </summary>
    private bool MainframeTransitionActive = false;

    /// <summary>
    /// Calls the profile's Debug_ and HACK_ methods to grant the listed inventory items with the
    /// given charge counts, unlock two suit types, turn tutorials off, mark the listed (mainframe,
    /// node) integer pairs completed and buy reward paths 1 to 4. A null profile makes it do
    /// nothing.
    /// </summary>
    public static void UnlockAllStuff(ProfileManager profile)
    {
        if (profile != null)
        {
            profile.Debug_TryUnlockAndAddChargesForInventory(EInventoryID.Attachment_Head_DetectionSlowdown, 1, true);
            profile.Debug_TryUnlockAndAddChargesForInventory(EInventoryID.Attachment_Head_ComboMultiplier, 1, true);
            profile.Debug_TryUnlockAndAddChargesForInventory(EInventoryID.Attachment_Shoulder_AlertJammer, 1, true);
            profile.Debug_TryUnlockAndAddChargesForInventory(EInventoryID.Attachment_Shoulder_TimeDisruptor, 1, true);
            profile.Debug_TryUnlockAndAddChargesForInventory(EInventoryID.Attachment_Chest_CoreInfiltrator, 1, true);
            profile.Debug_TryUnlockAndAddChargesForInventory(EInventoryID.Program_ElectricSpark, 13, true);
            profile.Debug_TryUnlockAndAddChargesForInventory(EInventoryID.Program_ElectricBurst, 16, true);
            profile.Debug_TryUnlockAndAddChargesForInventory(EInventoryID.Program_PulseSpark, 21, true);
            profile.Debug_TryUnlockAndAddChargesForInventory(EInventoryID.Program_ElectricStorm, 19, true);
            profile.Debug_TryUnlockAndAddChargesForInventory(EInventoryID.Program_PulseBurst, 14, true);
            HACK_SuitUnlockHelper.UnlockSuitTypeForPlayerUse(ESuitType.ST_Juggernaut, profile);
            HACK_SuitUnlockHelper.UnlockSuitTypeForPlayerUse(ESuitType.ST_Guardian, profile);
            // Money is granted only when the balance is exactly zero, so calling this again does
            // not keep adding to it.
            if (profile.GetMoney() == 0)
            {
                profile.DebugGiveMoney(10378);
            }
            profile.GetTutorialData().TutorialsDisabled = true;
            profile.DEBUG_HACK_SetNodeToCompleted(4, 1);
            profile.DEBUG_HACK_SetNodeToCompleted(4, 2);
            profile.DEBUG_HACK_SetNodeToCompleted(1, 1);
            profile.DEBUG_HACK_SetNodeToCompleted(1, 2);
            profile.DEBUG_HACK_SetNodeToCompleted(1, 3);
            profile.DEBUG_HACK_SetNodeToCompleted(1, 4);
            profile.DEBUG_HACK_SetNodeToCompleted(1, 5);
            profile.DEBUG_HACK_SetNodeToCompleted(1, 6);
            profile.DEBUG_HACK_SetNodeToCompleted(1, 7);
            profile.DEBUG_HACK_SetNodeToCompleted(2, 1);
            profile.DEBUG_HACK_SetNodeToCompleted(2, 2);
            profile.DEBUG_HACK_SetNodeToCompleted(2, 3);
            profile.DEBUG_HACK_SetNodeToCompleted(2, 4);
            profile.DEBUG_HACK_SetNodeToCompleted(2, 5);
            profile.DEBUG_HACK_SetNodeToCompleted(2, 6);
            profile.DEBUG_HACK_SetNodeToCompleted(2, 7);
            profile.DEBUG_HACK_SetNodeToCompleted(2, 8);
            profile.DEBUG_HACK_SetNodeToCompleted(2, 9);
            profile.DEBUG_HACK_SetNodeToCompleted(3, 1);
            profile.DEBUG_HACK_SetNodeToCompleted(3, 2);
            profile.DEBUG_HACK_SetNodeToCompleted(3, 3);
            profile.DEBUG_HACK_SetNodeToCompleted(3, 4);
            profile.HACK_PurchaseRewardPathUnlock(1);
            profile.HACK_PurchaseRewardPathUnlock(2);
            profile.HACK_PurchaseRewardPathUnlock(3);
            profile.HACK_PurchaseRewardPathUnlock(4);
        }
    }


    /// unity overrides
    protected override void Awake()
    {
        // The profile is fetched and slot 1 loaded before base.Awake runs, and the load time is
        // logged in seconds.
        PlayerProfile = HACK_ProfileManagerSingleton.Instance;

        System.Diagnostics.Stopwatch profileLoadTimer = new System.Diagnostics.Stopwatch();
        profileLoadTimer.Start();
        PlayerProfile.HACK_LoadSlot1();


        profileLoadTimer.Stop();
        Debug.Log("Profile Loading Took (s):" + profileLoadTimer.Elapsed.TotalSeconds);

        // do base after tryng to laod
        base.Awake();

        // Falls back to the Camera component on this GameObject through the legacy camera
        // property.
        if (MyCamera == null)
        {
            MyCamera = camera;
        }

        // Only logs an error here. The code below and in Start still uses MyCamera without a
        // check.
        if (MyCamera == null)
        {
            Debug.LogError("Unable to link to a camera");
        }

        if (MySoundManager == null)
        {
            Debug.LogWarning("MainframeMenuController.MySoundManager isn't set");
        }

        // make sure time is nice and fast
        Time.timeScale = 1.0f;

        int mainframeID, nodeID, playerID;
        MainframeNodeAttemptInfo.MainframeNodeAttemptResultInfo prevNodeAttemptResults = null;
        // If a previous node attempt left result info, a beaten node is reported to ReviewRequest
        // as a significant event. Either way the outcome is only logged.
        if (MainframeNodeAttemptInfo.GetMainframeNodeAttemptResults(out mainframeID, out nodeID, out playerID, out prevNodeAttemptResults))
        {
            if (prevNodeAttemptResults.NodeBeaten)
            {
                ReviewRequest.UserDidSignificantEvent(true);
            }
            Debug.Log("$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$ - mainframeID " + mainframeID + " nodeID " + nodeID +
                " playerID " + playerID + " beaten:" + prevNodeAttemptResults.NodeBeaten + " completed:" + prevNodeAttemptResults.PlayedToCompletion);
        }
        else
        {
            Debug.Log("------------------------------- Didn't find mainframe node result info");
        }

        // Default suit config, replaced by one of the two branches below.
        CurrentPlayerSuitConfig = new PlayerSuitTypeSetupInfo();

        int mainframeIDI, nodeIDI, playerIDI;
        MainframeNodeAttemptInfo.MainframeNodeAttemptSetupInfo loadedNodeAttemptInfo = null;
        // Coming back from a node attempt, the suit sent into that attempt is reused and its level
        // refreshed from the profile, because the attempt may have changed the level. Otherwise
        // the last equipped suit is tried, and the default suit's static data is used if
        // ChangeSuitToType fails.
        if (MainframeNodeAttemptInfo.GetMainfameNodePlayerInfo(out mainframeIDI, out nodeIDI, out playerIDI, out loadedNodeAttemptInfo))
        {
            CurrentPlayerSuitConfig = loadedNodeAttemptInfo.PlayerSuit;
            CurrentPlayerSuitConfig.UpdateSuitLevelForSuitType(PlayerProfile);
        }
        else
        {

            ESuitType lastSuitUsed = PlayerProfile.GetLastEquippedSuit();
            bool loadedPlayerSuit = CurrentPlayerSuitConfig.ChangeSuitToType(lastSuitUsed, PlayerProfile);
            Debug.Log("ChangeSuitToType " + lastSuitUsed.ToString() + " " + loadedPlayerSuit);
            if (!loadedPlayerSuit)
            {
                CurrentPlayerSuitConfig.SetupSuitFromStaticData(SuitStaticDataTable.Data.GetDefaultSuitStaticData(), PlayerProfile);
            }
        }

        // Only fetched from HACK_MainframePlayerProgressionTable when nothing has already set it.
        if (PlayerProgressionTable == null)
        {
            PlayerProgressionTable = HACK_MainframePlayerProgressionTable.GetInstance();
        }

        PlayerProgressionTable.DeterminePlayerProgressionFromProfile(PlayerProfile, true);

        MainframeMenu = FindObjectOfType(typeof(Menu_MainframeNavigator)) as Menu_MainframeNavigator;
        // Creates the debug menu object on the first call only.
        SetupMainframeDebugGUI(true);

        SyratorFacebookManager.GetManager();
        SyratorTwitterManager.GetManager();
    }

    protected override void Start()
    {
        // The order matters. The groups must be cached before they are initialized, the camera
        // focus sets CurrentMainframeNodesData before the menu receives it, and the callout needs
        // the cached groups to find the recommended node.
        base.Start();
        CacheMainframesInScene();
        InitializeMainframesInScene();
        SetupNodeLinkageDisplay(false);
        FocusCameraAndSetCurrentOnInitialMainframe();
        MainframeMenu.ShowMenu(this);
        MainframeMenu.SetCurrentMainframe(CurrentMainframeNodesData);
        CalloutRecommendedNodeForPlayer();

        // now finally, if we just beat a node, toggle the status on that right now in the UI
        int mainframeIDI, nodeIDI, playerIDI;
        MainframeNodeAttemptInfo.MainframeNodeAttemptResultInfo loadedNodeAttemptResultInfo = null;
        // Reads the last attempt's results again so the tutorial helper can decide which tutorial
        // to show for the focused mainframe.
        MainframeNodeAttemptInfo.GetMainframeNodeAttemptResults(out mainframeIDI, out nodeIDI, out playerIDI, out loadedNodeAttemptResultInfo);
        TutorialHelper.ShowTutorialMenuOnMainframeOpen(mainframeIDI, nodeIDI, loadedNodeAttemptResultInfo, CurrentMainframeNodesData, PlayerProfile);

        ReviewRequest.RetestIfWeShouldShowReview(true);
    }

    /// <summary>
    /// Unity calls this with paused set to false when the application resumes, so the review check
    /// is repeated on every return to the app.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (!paused)
        {
            ReviewRequest.RetestIfWeShouldShowReview(true);
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.V))
        {
            // find the next node that the player should try
            PlayerProgressionTable.GetNextNodePlayerShouldAttempt();
        }

        // The B key repeats the recommended-node callout, for example after progress has changed.
        if (Input.GetKeyDown(KeyCode.B))
        {
            CalloutRecommendedNodeForPlayer();
        }

        // On these two platforms Unity can also report touches as mouse events, so skipping the
        // mouse path keeps one touch from being handled twice. Touch is polled on every platform.
        if (Application.platform != RuntimePlatform.IPhonePlayer
            && Application.platform != RuntimePlatform.Android)
        {
            CheckMouseInput();
        }

        CheckTouchInput();
    }

    public ProfileManager GetPlayerProfile()
    {
        return PlayerProfile;
    }


    /// special interface
    private void SetupMainframeDebugGUI(bool initiallyHidden)
    {
        // The object is created only once. The debug menu gets a back reference to this controller
        // and starts collapsed.
        if (MainframeDebugGUI == null)
        {
            GameObject GO = new GameObject("_MainframeDebugGUIGO", typeof(MainframeDebugMenu));
            MainframeDebugGUI = GO.GetComponent<MainframeDebugMenu>();
            MainframeDebugGUI.MyMainframeController = this;
            MainframeDebugGUI.ExpandedDebugMenu = false;
        }
    }

    private void CacheMainframesInScene()
    {
        MainframesInScene = FindObjectsOfType(typeof(MainframeNodesMenuGroup)) as MainframeNodesMenuGroup[];
        // An empty scene is only logged. GetInitialMainframeToFocus later relies on at least one
        // group existing.
        if (MainframesInScene.Length == 0)
        {
            Debug.LogError("No mainframe data objects found");
        }
    }

    private void InitializeMainframesInScene()
    {
        foreach(MainframeNodesMenuGroup MF in MainframesInScene)
        {
            // Each group is initialized before the linkage display and the camera focus read it in
            // Start.
            MF.Initialize();
        }
    }

    private void SetupNodeLinkageDisplay(bool forceRefresh)
    {
        // Draws the links between nodes according to completion in the progression table.
        // forceRefresh is true after proxies have been refreshed, so the links are rebuilt.
        NodeLinkageDisplay linkageDisplay = FindObjectOfType(typeof(NodeLinkageDisplay)) as NodeLinkageDisplay;
        linkageDisplay.DoLineLinkagesForCompletion(PlayerProgressionTable, forceRefresh);
    }

    /// <summary>
    /// Returns the first cached group whose MainframeGroupAsIntID matches, or null when none
    /// matches.
    /// </summary>
    private MainframeNodesMenuGroup GetMainframeFromCache(int mainframeID)
    {
        for (int i = 0; i < MainframesInScene.Length; i++)
        {
            if (MainframesInScene[i].MainframeGroupAsIntID == mainframeID)
            {
                return MainframesInScene[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Chooses in this order: the last mainframe saved in the profile if it exists in the scene,
    /// then the Tutorial1 group, then the group with the lowest integer ID. Without a profile it
    /// returns MF1_ID unchecked. Example: saved ID 7 is not in the scene, there is no Tutorial1,
    /// and the groups have IDs 3 and 5, so the loop returns 3.
    /// </summary>
    private int GetInitialMainframeToFocus()
    {
        int initialID = MFConsts.MF1_ID;
        
        if (PlayerProfile != null)
        {
            // first get the last one the player focused
            int lastFocusedMenu = PlayerProfile.GetLastMainframeMenuFocusedID();
            if (GetMainframeFromCache(lastFocusedMenu) != null)
            {
                initialID = lastFocusedMenu;
            }
            else
            {

                // or just show the first one
                MainframeNodesMenuGroup tutorialAskMainframe = null;
                foreach (MainframeNodesMenuGroup currentMF in MainframesInScene)
                {
                    if (currentMF.MainframeID == EMainframeID.Tutorial1)
                    {
                        tutorialAskMainframe = currentMF;
                        break;
                    }
                }
                if (tutorialAskMainframe != null)
                {
                    initialID =  tutorialAskMainframe.MainframeGroupAsIntID;
                }
                else
                {
                    // just return the lowest ID we find
                    MainframeNodesMenuGroup lowestIDMainframe = null;
                    foreach (MainframeNodesMenuGroup currentMF in MainframesInScene)
                    {
                        // A strict greater-than keeps the first group found when two groups share
                        // the lowest ID.
                        if (lowestIDMainframe == null || lowestIDMainframe.MainframeGroupAsIntID > currentMF.MainframeGroupAsIntID)
                        {
                            lowestIDMainframe = currentMF;
                        }
                    }
                    initialID = lowestIDMainframe.MainframeGroupAsIntID;
                }
            }
        }

        return initialID;
    }

    /// <summary>
    /// Snaps the camera without a tween. Only x and y move to the group's CameraBoundsCenter, so
    /// the camera keeps its depth.
    /// </summary>
    private void FocusCameraAndSetCurrentOnInitialMainframe()
    {
        int initialFocusedMainframeID = GetInitialMainframeToFocus();

        MainframeNodesMenuGroup initialMainframe = GetMainframeFromCache(initialFocusedMainframeID);

        if (initialMainframe != null)
        {
            CurrentMainframeNodesData = initialMainframe;
            MyCamera.transform.position = new Vector3(initialMainframe.CameraBoundsCenter.x,
                initialMainframe.CameraBoundsCenter.y, MyCamera.transform.position.z);
        }
        else
        {
            Debug.LogError("Failed to find a mainframe to focus and set current");
        }
    }

    /// <summary>
    /// Rejects null and the current group. The transition starts only while a current group exists,
    /// and the current group is null during a running transition, so a second request made
    /// mid-transition is ignored.
    /// </summary>
    private void StartTransitionToMainframe(MainframeNodesMenuGroup newMainframe)
    {
        if (newMainframe == null)
        {
            Debug.LogError("newMainframe is null");
            return;
        }
        if (newMainframe == CurrentMainframeNodesData)
        {
            Debug.LogWarning("tried to transition to current mainframe");
            return;
        }

        if (CurrentMainframeNodesData != null)
        {
            // The end position keeps the camera's present z, so only the panning axes tween.
            Vector3 targetCamEndPos = new Vector3(newMainframe.CameraBoundsCenter.x, newMainframe.CameraBoundsCenter.y, MyCamera.transform.position.z);
            // The current group, the menu's mainframe and the node selection are all cleared
            // before the tween, so input during the move cannot act on the old mainframe.
            CurrentMainframeNodesData = null;
            MainframeMenu.SetCurrentMainframe(null);
            ClearSelectedNode();
            MainframeMenu.ClearCurrentNode();
            MainframeTransitionActive = true;
            StartCoroutine(TransitionToNewMainframe(newMainframe, MyCamera.transform.position, targetCamEndPos));
        }
    }

    /// <summary>
    /// Yields before moving, so the first frame stays put. Alpha is elapsed time / 0.5, clamped to
    /// 0..1 and eased by Smerp; after 0.2 s alpha is 0.4. The loop runs until elapsed passes 0.5 s,
    /// then snaps to the end, restores the current group, clears the transition flag, informs the
    /// menu and saves the focused ID in the profile.
    /// </summary>
    IEnumerator TransitionToNewMainframe(MainframeNodesMenuGroup newMainframe, Vector3 cameraStartPosition, Vector3 cameraEndPosition)
    {
        float transitionStartTime = Time.time;
        float transitionTotalTime = 0.5f;
        float trannyTime = 0.0f;

        Transform MyCameraTranny = MyCamera.transform;
        while (trannyTime <= transitionTotalTime)
        {
            // do most of this before we wait
            yield return null;

            trannyTime = Time.time - transitionStartTime;
            float trannyAlpha = trannyTime / transitionTotalTime;
            trannyAlpha = Mathf.Clamp01(trannyAlpha);

            // tween the position and rotation of the camera
            Vector3 newCamerPos = InterpHelpers.Smerp(cameraStartPosition, cameraEndPosition, trannyAlpha);
            MyCameraTranny.position = newCamerPos;
        }
        MyCameraTranny.position = cameraEndPosition;

        // update current mainframe now that transition is complete
        CurrentMainframeNodesData = newMainframe;
        MainframeTransitionActive = false;
        MainframeMenu.SetCurrentMainframe(CurrentMainframeNodesData);
        // save the current mainframe ID
        if (PlayerProfile != null)
        {
            PlayerProfile.SetLastMainframeMenuFocusedID(newMainframe.MainframeGroupAsIntID);
        }
    }

    /// <summary>
    /// Asks the progression table for the next node to attempt and finds its visible object in the
    /// first cached group with the same MainframeID. The callout is created lazily and pointed at
    /// that object. With no recommendation, or no visible object for it, the suggestion is cleared
    /// and any callout is destroyed.
    /// </summary>
    private void CalloutRecommendedNodeForPlayer()
    {
        MainframeNodePlayerStatus nextNodeUp = PlayerProgressionTable.GetNextNodePlayerShouldAttempt();
        if (nextNodeUp != null)
        {
            // find this node in one of the cached mainframes
            GameObject suggestedProxy = null;
            foreach (MainframeNodesMenuGroup currentMF in MainframesInScene)
            {
                if (currentMF.MainframeID == nextNodeUp.MainframeID)
                {
                    suggestedProxy = currentMF.GetVisibleForNodeID(nextNodeUp.NodeID);
                    break;
                }
            }
            if (suggestedProxy != null)
            {
                SuggestedNodeToTryNextGO = suggestedProxy;
                // The callout is built only if none exists yet. A prefab without NextNodeCallout
                // on its root is destroyed and leaves the field null, so creation is tried again
                // on the next call.
                if (TheNextNodeCallout == null && CalloutPrefab != null)
                {
                    GameObject GO = Instantiate(CalloutPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    GO.SetActive(true);
                    // setup the components
                    TheNextNodeCallout = GO.GetComponent<NextNodeCallout>();
                    if (TheNextNodeCallout == null)
                    {
                        Debug.LogWarning("CalloutPrefab:" + CalloutPrefab.name + " doesn't have a NextNodeCallout attached to the parent");
                        // blow the GO away
                        Destroy(GO);
                    }
                }
                if (TheNextNodeCallout != null)
                {
                    TheNextNodeCallout.SetNextNodeTarget(SuggestedNodeToTryNextGO);
                }
            }
            else
            {
                Debug.LogError("no visible node found for mainframe/node m:" + nextNodeUp.MainframeID + " n:" + nextNodeUp.NodeID);
                SuggestedNodeToTryNextGO = null;
                if (TheNextNodeCallout != null)
                {
                    Destroy(TheNextNodeCallout.gameObject);
                    TheNextNodeCallout = null;
                }
            }
        }
        else
        {
            SuggestedNodeToTryNextGO = null;
            if (TheNextNodeCallout != null)
            {
                Destroy(TheNextNodeCallout.gameObject);
                TheNextNodeCallout = null;
            }
        }
    }

    /// <summary>
    /// Returns the new camera position, not a delta. The extent is halved as a full size and made
    /// positive, and only x and y are limited to center ± half-extent. Example: center x 10, extent
    /// x 8, camera x 13 and delta x 2 give offset 5, which is above 4, so x becomes 14.
    /// </summary>
    private Vector3 ClampNewCameraPositionByMainframeBounds(Vector3 currentCamPos, Vector3 camDelta, Vector3 mainframeCenterPos, Vector3 mainframeBoundsExtent)
    {
        Vector3 newCamPos = currentCamPos + camDelta;
        Vector3 cameraboundsExtent = mainframeBoundsExtent * 0.5f;
        cameraboundsExtent.x = Mathf.Abs(cameraboundsExtent.x);
        cameraboundsExtent.y = Mathf.Abs(cameraboundsExtent.y);
        cameraboundsExtent.z = Mathf.Abs(cameraboundsExtent.z);
        Vector3 camposOffsetFromBoundsCenter = newCamPos - mainframeCenterPos;
        if (Mathf.Abs(camposOffsetFromBoundsCenter.x) > cameraboundsExtent.x)
        {
            if (camposOffsetFromBoundsCenter.x < 0)
            {
                camposOffsetFromBoundsCenter.x = -cameraboundsExtent.x;
            }
            else
            {
                camposOffsetFromBoundsCenter.x = cameraboundsExtent.x;
            }
        }
        if (Mathf.Abs(camposOffsetFromBoundsCenter.y) > cameraboundsExtent.y)
        {
            if (camposOffsetFromBoundsCenter.y < 0)
            {
                camposOffsetFromBoundsCenter.y = -cameraboundsExtent.y;
            }
            else
            {
                camposOffsetFromBoundsCenter.y = cameraboundsExtent.y;
            }
        }
        Vector3 clampedDelta = camposOffsetFromBoundsCenter + mainframeCenterPos;
        
        return clampedDelta;
    }

    /// <summary>
    /// A right-button drag starts only when the pointer is not over an NGUI widget, and a release
    /// anywhere ends it. A left click outside the UI raycasts for a node to select.
    /// </summary>
    private void CheckMouseInput()
    {
        if (Input.GetMouseButtonDown(1))// the inputManager starts carousel movement
        {
            if (UICamera.hoveredObject == null)
            {
                StartCameraWorldMovement(Input.mousePosition);
            }
        }
        else if (Input.GetMouseButtonUp(1))// ...and ends it
        {
            EndCameraWorldMovement();
        }

        // keep moving the carousel as long as we're holding down the button
        if (CameraMoveAround && CurrentMainframeNodesData != null)
        {
            Vector3 mouseScreenPos = Input.mousePosition;
            Vector3 mouseMovedDelta = mouseScreenPos - LastDragPosition;
            Vector3 camDeltaFromInput = mouseMovedDelta / movesensitivity;
            // Only the horizontal component is kept, and the camera moves the same way as the
            // pointer, clamped to the current group's bounds.
            camDeltaFromInput.y = 0;
            camDeltaFromInput.z = 0;
            Vector3 currentCamPos = MyCamera.transform.position;
            Vector3 targetCamPos = ClampNewCameraPositionByMainframeBounds(currentCamPos, camDeltaFromInput,
                CurrentMainframeNodesData.CameraBoundsCenter, CurrentMainframeNodesData.CameraBoundsExtent);
            MyCamera.transform.position = targetCamPos;
            LastDragPosition = mouseScreenPos;
        }

        // also allow touches to hit the part of the world outside the UI
        if (Input.GetMouseButtonDown(0) && UICamera.hoveredObject == null) 
        {
            TraceAtScreenPoint(MyCamera, Input.mousePosition);
        }
    }

    private void StartCameraWorldMovement(Vector3 screenStartPosition)
    {
        LastDragPosition = screenStartPosition;
        CameraMoveAround = true;
    }

    private void EndCameraWorldMovement()
    {
        CameraMoveAround = false;
    }

    // check for and react to touch input
    private void CheckTouchInput()
    {
        // setup and update touch inputter
        if (TouchInputter == null)
        {
            // The threshold is set only when the tracker is created. A later change to
            // TouchInputDeadZone has no effect on it.
            TouchInputter = GameObjectHelpers.FindOrCreateComponentOnGameObject<TouchInputTracker>(MyGameObject);
            TouchInputter.TrackedTapDragThreshold = TouchInputDeadZone;
        }
        // Refreshes this frame's touch data before any of it is read below.
        TouchInputter.UpdateTouchDataForFrame();

        // we could also be in a state where we just lifted our last finger for the frame, so
        // make sure to check for MouseUp even if no fingers are in place
        {
            // make sure our finger tracking is still valid
            for (int i = 0; i < TouchInputter.TouchData.Length; i++)
            {
                MyTouchInfo loopFinger = TouchInputter.TouchData[i];
                if (loopFinger.IsActive)
                {
                    // is one of our fingers currently untracked?
                    if (TouchPrimaryFingerID < 0 && loopFinger.ID != TouchSecondaryFingerID)
                    {
                        TouchPrimaryFingerID = loopFinger.ID;
                    }
                    else if (TouchSecondaryFingerID < 0 && loopFinger.ID != TouchPrimaryFingerID)
                    {
                        TouchSecondaryFingerID = loopFinger.ID;
                    }
                }
            }

            MyTouchInfo primaryTouch;
            // If the tracker has no data for the primary finger this frame, the slot keeps its ID
            // and nothing happens.
            if (TouchPrimaryFingerID != -1 && TouchInputter.GetTouchDataForFingerID(TouchPrimaryFingerID, out primaryTouch))
            {
                if (primaryTouch.CurrentFrameTouch.phase == TouchPhase.Began)
                {
                    if (!BlockTouchInput)
                    {
                        bool allowFingerInput = false;
                        if (UICamera.hoveredObject != null)
                        {
                            // don't track if hitting the game UI
                            allowFingerInput = false;
                        }
                        else
                        {
                            allowFingerInput = true;
                        }


                        if (allowFingerInput)
                        {
                            // Selection uses the position where the touch began, not its current
                            // position.
                            TraceAtScreenPoint(MyCamera, primaryTouch.InitialTouch.position);
                        }
                    }
                }
                else if (primaryTouch.CurrentFrameTouch.phase == TouchPhase.Moved)
                {
                    if (!BlockTouchInput)
                    {
                        if (CurrentMainframeNodesData != null)
                        {
                            // Panning starts only once the tracker stops reporting the touch as a
                            // tap, so small movement during a tap does not move the camera.
                            // Starting at the current position makes the first pan delta zero.
                            if (!primaryTouch.IsTap && !CameraMoveAround)
                            {
                                StartCameraWorldMovement(primaryTouch.CurrentFrameTouch.position);
                            }
                            if (CameraMoveAround)
                            {
                                // Same horizontal-only, clamped pan as the mouse path, using the
                                // same sensitivity divisor.
                                Vector3 mouseScreenPos = (Vector3)primaryTouch.CurrentFrameTouch.position;
                                Vector3 mouseMovedDelta = mouseScreenPos - LastDragPosition;
                                Vector3 camDeltaFromInput = mouseMovedDelta / movesensitivity;
                                camDeltaFromInput.y = 0;
                                camDeltaFromInput.z = 0;
                                Vector3 currentCamPos = MyCamera.transform.position;
                                Vector3 targetCamPos = ClampNewCameraPositionByMainframeBounds(currentCamPos, camDeltaFromInput,
                                   CurrentMainframeNodesData.CameraBoundsCenter, CurrentMainframeNodesData.CameraBoundsExtent);
                                MyCamera.transform.position = targetCamPos;
                                LastDragPosition = mouseScreenPos;
                            }
                        }
                    }
                }
                else if (primaryTouch.CurrentFrameTouch.phase == TouchPhase.Ended || primaryTouch.CurrentFrameTouch.phase == TouchPhase.Canceled)
                {
                    // Runs even when BlockTouchInput is set, so a drag cannot be left stuck on and
                    // the slot is always freed.
                    EndCameraWorldMovement();
                    TouchPrimaryFingerID = -1;
                }
            }

            MyTouchInfo secondaryTouch;
            // The secondary slot is freed only when the tracker still has data for that finger and
            // marks it inactive.
            if (TouchSecondaryFingerID != -1 && TouchInputter.GetTouchDataForFingerID(TouchSecondaryFingerID, out secondaryTouch) && !secondaryTouch.IsActive)
            {
                TouchSecondaryFingerID = -1;
            }
        }
    }

    /// <summary>
    /// On a hit, the node is selected and pushed to the menu flagged as triggered by player input.
    /// </summary>
    private void TraceAtScreenPoint(Camera checkCam, Vector3 screenPos)
    {
        MainframeMenuSingleNode outNode;
        if (TraceInputNodeAtScreenPoint(checkCam, screenPos, out outNode))
        {
            SetSelectedNode(outNode);
            UpdateMainframeMenuCurrentNode(outNode, true);
        }
    }

    /// <summary>
    /// Looks up the player's status for the node in the progression table and hands the node and
    /// its status to the menu together.
    /// </summary>
    private void UpdateMainframeMenuCurrentNode(MainframeMenuSingleNode node, bool playerInputTriggeredUpdate)
    {
        MainframeNodePlayerStatus nodePlayerStatus;
        PlayerProgressionTable.GetMainframeNodePlayerStatus(node.MainframeID, node.NodeID, out nodePlayerStatus);
        MainframeMenu.SetCurrentNode(node, nodePlayerStatus, playerInputTriggeredUpdate);
    }
    
    /// <summary>
    /// Casts up to 500 units and takes only the first collider hit. A non-node collider in front of
    /// a node therefore blocks the selection, and the method returns false.
    /// </summary>
    private bool TraceInputNodeAtScreenPoint(Camera checkCam, Vector3 screenPos, out MainframeMenuSingleNode node)
    {
        bool didHit = false;
        node = null;
        if (checkCam != null)
        {
            Ray rayOriginAtCamera = checkCam.ScreenPointToRay(screenPos);
            RaycastHit hitResults;
            if (Physics.Raycast(rayOriginAtCamera, out hitResults, 500.0f))
            {
                node = hitResults.collider.GetComponent<MainframeMenuSingleNode>();
                if (node != null)
                {
                    didHit = true;
                }
            }
        }
        return didHit;
    }

    /// <summary>
    /// Does nothing once board loading has begun. Otherwise the previous node is unselected first,
    /// even when it is the same node, before this one is selected and the select sound played.
    /// </summary>
    public void SetSelectedNode(MainframeMenuSingleNode node)
    {
        if (!BoardLoadingBegun)
        {
            ClearSelectedNode();
            SelectedNode = node;
            node.SelectThisNode();
            if (MySoundManager != null)
            {
                MySoundManager.SelectedNode();
            }
        }
    }

    /// <summary>
    /// Returns true only when the node's static data has a reward-path condition whose path the
    /// player has not unlocked, and then the cost is also output. nodeCompleteConditionsMet is true
    /// only when a reward condition exists and every NodeCompleted condition is met. With no static
    /// data or no reward condition, both outputs stay false and 0.
    /// </summary>
    public bool NodeRequiresRewardPathUnlock(MainframeMenuSingleNode node, out int rewardpathcost, out bool nodeCompleteConditionsMet)
    {
        bool nodeRequiresRewardUnlock = false;

        int mainframeSnAsInt = node.MainframeSnAsIntID;
        int nodeSnAsInt = node.NodeSnAsIntID;
        rewardpathcost = 0;
        nodeCompleteConditionsMet = false;

        MainframeNodeStaticData nodeStaticInfo;
        if (MainframesStaticDataTable.Data.GetMainframeNodeStaticData(mainframeSnAsInt, nodeSnAsInt, out nodeStaticInfo))
        {
            if (nodeStaticInfo.HasRewardPathUnlockCondition())
            {
                UnlockCondition_RewardPathUnlocked nodeRewardCond = nodeStaticInfo.GetFirstRewardPathUnlockCondition();
                if (!PlayerProfile.IsRewardPathUnlocked(nodeRewardCond.RewardPathID))
                {
                    nodeRequiresRewardUnlock = true;
                    rewardpathcost = RewardPaths.GetRewardPathCost(nodeRewardCond.RewardPathID);
                }

                // Starts true and is set false by the first required node the player has not
                // completed, which also ends the loop.
                nodeCompleteConditionsMet = true;
                // also look for any node complete conditions, so we can party when they're met but we haven't purchased
                foreach (UnlockCondition checkRequiredNodeStatus in nodeStaticInfo.UnlockConditions)
                {
                    if (checkRequiredNodeStatus is UnlockCondition_NodeCompleted)
                    {
                        UnlockCondition_NodeCompleted nodeNodeCheck = checkRequiredNodeStatus as UnlockCondition_NodeCompleted;
                        bool completed = PlayerProgressionTable.DidPlayerCompletedMainframeNode(nodeNodeCheck.MainframeForNodeID, nodeNodeCheck.NodeThatMustBeCompletedID);
                        if (!completed)
                        {
                            nodeCompleteConditionsMet = false;
                            break;
                        }
                    }
                }
            }
        }

        return nodeRequiresRewardUnlock;
    }

    /// <summary>
    /// Unlike NodeRequiresRewardPathUnlock, this reports the reward path whether or not it is
    /// unlocked. A node without a reward condition returns false with outputs -1, 0 and false.
    /// </summary>
    public bool GetRewardInfoIfRewardNode(int mainframeID, int nodeID, out int rewardPathID, out int rewardPathCost, out bool rewardPathUnlockedByPlayer)
    {
        bool isRewardNode = false;
        rewardPathID = -1;
        rewardPathCost = 0;
        rewardPathUnlockedByPlayer = false;

        MainframeNodeStaticData nodeStaticInfo;
        if (MainframesStaticDataTable.Data.GetMainframeNodeStaticData(mainframeID, nodeID, out nodeStaticInfo))
        {
            if (nodeStaticInfo.HasRewardPathUnlockCondition())
            {
                UnlockCondition_RewardPathUnlocked nodeRewardCond = nodeStaticInfo.GetFirstRewardPathUnlockCondition();
                rewardPathID = nodeRewardCond.RewardPathID;
                rewardPathCost = RewardPaths.GetRewardPathCost(rewardPathID);
                rewardPathUnlockedByPlayer = PlayerProfile.IsRewardPathUnlocked(nodeRewardCond.RewardPathID);
                isRewardNode = true;
            }
        }

        return isRewardNode;
    }

    /// <summary>
    /// Ignored while a board is loading, so the selected node stays fixed through the launch.
    /// </summary>
    public void ClearSelectedNode()
    {
        if (!BoardLoadingBegun && SelectedNode != null)
        {
            SelectedNode.UnSelectThisNode();
            SelectedNode = null;
        }
    }

    /// <summary>
    /// Resets the profile, then rebuilds progression and proxies. The suit config becomes a fresh
    /// default rather than being read from the reset profile.
    /// </summary>
    public void RequestResetPlayerProfile()
    {
        PlayerProfile.HACK_ResetSignedInProfile();
        RefreshPlayerProgressionTableAndProxies(true);
        CurrentPlayerSuitConfig = new PlayerSuitTypeSetupInfo();
    }

    /// <summary>
    /// Node proxies and link lines are refreshed only when asked. The selected node's menu info is
    /// always refreshed, flagged as not triggered by player input.
    /// </summary>
    public void RefreshPlayerProgressionTableAndProxies(bool refreshNodeProxies)
    {
        PlayerProgressionTable.DeterminePlayerProgressionFromProfile(PlayerProfile, true);
        if (refreshNodeProxies)
        {
            foreach (MainframeNodesMenuGroup currentMF in MainframesInScene)
            {
                if (currentMF != null)
                {
                    currentMF.HACK_RefreshVisibleProxiesState();
                }
            }
            // since we updated the view states, refresh our links
            SetupNodeLinkageDisplay(true);
        }

        if (SelectedNode != null)
        {
            UpdateMainframeMenuCurrentNode(SelectedNode, false);
        }
    }

    /// <summary>
    /// While loading, draws blackTexture over the whole screen with every color channel set to
    /// OverlayOpacity: 0 is invisible and 1 is fully opaque. The previous GUI color is then
    /// restored for other OnGUI code.
    /// </summary>
    protected void OnGUI()
    {
        if (BoardLoadingBegun)
        {
            Color prevColor = GUI.color;
            GUI.color = new Color(OverlayOpacity, OverlayOpacity, OverlayOpacity, OverlayOpacity);
            GUI.DrawTexture(UIHelpers.RectByScreenPct(0.0f, 0.0f, 1.0f, 1.0f), blackTexture);
            GUI.color = prevColor;
        }
    }

    public Menu_PlayerOptionsAndSettings OpenSettings()
    {
        // The options menu must already exist in the scene; it is not created here.
        Menu_PlayerOptionsAndSettings optionsMenu = FindObjectOfType(typeof(Menu_PlayerOptionsAndSettings)) as Menu_PlayerOptionsAndSettings;
        optionsMenu.ShowMenu();
        return optionsMenu;
    }

    public Menu_SuitSelection OpenDebugInventoryMenu()
    {
        // The suit selection menu is added to this GameObject if missing, then shown with the
        // current suit config.
        Menu_SuitSelection theSuitMenu = GameObjectHelpers.FindOrCreateComponentOnGameObject<Menu_SuitSelection>(MyGameObject);
        theSuitMenu.ShowSuitSelectionMenu(CurrentPlayerSuitConfig);

        return theSuitMenu;
    }

    public Menu_InventoryAndSuits OpenInventoryMenu()
    {
        // The inventory menu is added to this GameObject if missing, then given the live suit
        // config and profile.
        Menu_InventoryAndSuits inventMenu = GameObjectHelpers.FindOrCreateComponentOnGameObject<Menu_InventoryAndSuits>(MyGameObject);
        inventMenu.ShowMenu(CurrentPlayerSuitConfig, PlayerProfile);

        return inventMenu;
    }

    public Menu_StoreFront OpenStore()
    {
        // Returns null when the scene has no store menu, and the caller must handle that.
        Menu_StoreFront storeMenu = FindObjectOfType(typeof(Menu_StoreFront)) as Menu_StoreFront;
        if (storeMenu != null)
        {
            storeMenu.ShowMenu();
        }

        return storeMenu;
    }

    /// <summary>
    /// Returns false during a transition, because the current group is null then.
    /// </summary>
    public bool IsFirstMainframe()
    {
        if (CurrentMainframeNodesData != null && CurrentMainframeNodesData.MainframeID == EMainframeID.Tutorial1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Treats only MF3_ID as last, which matches the end of the MoveToNextMainframe order.
    /// </summary>
    public bool IsLastMainframe()
    {
        if (CurrentMainframeNodesData != null && CurrentMainframeNodesData.MainframeGroupAsIntID == MFConsts.MF3_ID)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Previous order is MF3 to MF2 to MF1 to Tutorial1. The return value says that a neighbour
    /// exists in this order, not that a transition began: a neighbour missing from the scene or a
    /// running transition still returns true.
    /// </summary>
    public bool MoveToPrevMainframe()
    {
        bool MovedToMainframe = true;

        // find the previous mainframe and bail if not there
        if (CurrentMainframeNodesData != null && BoardLoadingBegun == false)
        {
            int currentMF = CurrentMainframeNodesData.MainframeGroupAsIntID;
            switch(currentMF)
            {
                case MFConsts.MF1_ID:
                    StartTransitionToMainframe(GetMainframeFromCache(MFConsts.MFTutorial1_ID));
                    break;
                case MFConsts.MF2_ID:
                    StartTransitionToMainframe(GetMainframeFromCache(MFConsts.MF1_ID));
                    break;
                case MFConsts.MF3_ID:
                    StartTransitionToMainframe(GetMainframeFromCache(MFConsts.MF2_ID));
                    break;
                case MFConsts.MFTutorial1_ID:
                    MovedToMainframe = false;
                    break;
                default:
                    MovedToMainframe = false;
                    Debug.LogWarning("unrecognized MF ID for previous transition:" + currentMF);
                    break;
            }
        }
        else
        {
            MovedToMainframe = false;
        }

        return MovedToMainframe;
    }

    /// <summary>
    /// Next order is Tutorial1 to MF1 to MF2 to MF3. False at MF3, for an unknown ID, during a
    /// transition, or once loading has begun.
    /// </summary>
    public bool MoveToNextMainframe()
    {
        bool MovedToMainframe = true;

        // find the next mainframe and bail if not there
        if (CurrentMainframeNodesData != null && BoardLoadingBegun == false)
        {
            int currentMF = CurrentMainframeNodesData.MainframeGroupAsIntID;
            switch(currentMF)
            {
                case MFConsts.MF1_ID:
                    StartTransitionToMainframe(GetMainframeFromCache(MFConsts.MF2_ID));
                    break;
                case MFConsts.MF2_ID:
                    StartTransitionToMainframe(GetMainframeFromCache(MFConsts.MF3_ID));
                    break;
                case MFConsts.MF3_ID:
                    MovedToMainframe = false;
                    break;
                case MFConsts.MFTutorial1_ID:
                    StartTransitionToMainframe(GetMainframeFromCache(MFConsts.MF1_ID));
                    break;
                default:
                    MovedToMainframe = false;
                    Debug.LogWarning("unrecognized MF ID for previous transition:" + currentMF);
                    break;
            }
        }
        else
        {
            MovedToMainframe = false;
        }

        return MovedToMainframe;
    }

    public bool CanAttemptSelectedNode()
    {
        // The conditions are checked left to right, so the transition flag stops the check before
        // CurrentMainframeNodesData, which is null during a transition, is used.
        if (SelectedNode == null || BoardLoadingBegun || MainframeTransitionActive ||
            !CurrentMainframeNodesData.PlayerCanAttemptNode(SelectedNode.MainframeSnAsIntID, SelectedNode.NodeSnAsIntID))
        {
            return false;
        }
        return true;
    }

    public bool LaunchSelectedNode()
    {
        if (!CanAttemptSelectedNode())
        {
            return false;
        }
        // Launching needs an attemptable selected node. BeginNewBoardLoading may still fail and
        // only log an error, yet this method already returns true.
        BeginNewBoardLoading(SelectedNode);
        return true;
    }

    public void PurchaseRewardPathUnlockForSelectedNode()
    {
        int rewardPathID;
        int rewardPathCost;
        bool rewardPathUnlockedByPlayer;
        // A purchase happens only for a selected reward node whose path is still locked. The cost
        // is not checked here; after the profile records the unlock, progression and proxies are
        // rebuilt.
        if (SelectedNode != null && GetRewardInfoIfRewardNode(SelectedNode.MainframeSnAsIntID, SelectedNode.NodeSnAsIntID,
            out rewardPathID, out rewardPathCost, out rewardPathUnlockedByPlayer))
        {
            if (!rewardPathUnlockedByPlayer)
            {
                PlayerProfile.HACK_PurchaseRewardPathUnlock(rewardPathID);
                RefreshPlayerProgressionTableAndProxies(true);
            }
        }
    }

    /// <summary>
    /// Starts from the suit's short name. Juggernaut and Guardian get their level appended, so
    /// level 2 gives the name followed by " (Lv.2)"; any other suit type is just its name.
    /// </summary>
    public string GetEquippedSuitString()
    {
        string suitStr = SuitStaticData.GetSuitShortNameForType(CurrentPlayerSuitConfig.EquippedSuit);
        switch(CurrentPlayerSuitConfig.EquippedSuit)
        {
            case ESuitType.ST_Default:
            {
                
            }
            break;
            case ESuitType.ST_Juggernaut:
            case ESuitType.ST_Guardian:
            {
                suitStr += " (Lv." + CurrentPlayerSuitConfig.EquippedSuitLevel + ")";
            }
            break;
        }

        return suitStr;
    }

    /// <summary>
    /// Adds one charge to the inventory item of the attachment in the Program slot. Returns false
    /// when no program is equipped or the profile refuses the change.
    /// </summary>
    public bool AddChargeToSelectedProgram()
    {
        bool didAddCharge = false;
        SuitAttachment programSlotSuitAttachment = CurrentPlayerSuitConfig.GetAttachmentInSlot(EAttachmentSlotType.Program);
        if (programSlotSuitAttachment != null)
        {
            int totalInPlayerInventory = 0;
            didAddCharge = PlayerProfile.ModifyInventoryItemChargeCount(programSlotSuitAttachment.SA_UnifiedInvID, 1, out totalInPlayerInventory);
        }
        return didAddCharge;
    }

    /// <summary>
    /// Uses the board holder from BoardRefHolderPrefab, or else one found in the scene, to find the
    /// board for the node. It refreshes the suit level, then stores the node IDs, board and suit
    /// through SetupForNodeAttempt. Only a successful setup starts the camera tween; every failure
    /// is logged and leaves the menu usable.
    /// </summary>
    private void BeginNewBoardLoading(MainframeMenuSingleNode nodeToLoadFrom)
    {
        if (nodeToLoadFrom != null)
        {
            // look for a board to load
            bool canLaunchToBoard = false;
            GameBoardReferenceHolder boardHolder = BoardRefHolderPrefab;
            if (boardHolder == null)
            {
                boardHolder = FindObjectOfType(typeof(GameBoardReferenceHolder)) as GameBoardReferenceHolder;
            }

            if (boardHolder != null)
            {
                // look this board up in the refs array, so we can send a game mode generic resource path
                BoardSavedData SDBoardToLoad = null;
                if (boardHolder.GetBoardToLoadForMainframeAndNodeResource(nodeToLoadFrom.MainframeSnAsIntID, nodeToLoadFrom.NodeSnAsIntID,
                    out SDBoardToLoad))
                {
                    // before loading - make sure our loadout is valid and the settings for the level are going to be setup correctly
                    CurrentPlayerSuitConfig.IsValidateSuitConfigForPlayer(PlayerProfile);

                    Debug.Log("Found board to load " + SDBoardToLoad.name);

                    // Looks up the suit's static data for its current level, and falls back to the
                    // default suit's data with an error when no entry matches.
                    uint currentSuitLevel = HACK_SuitUnlockHelper.GetSuitTypeCurrentLevelForPlayer(CurrentPlayerSuitConfig.EquippedSuit, PlayerProfile);
                    SuitStaticData suitStats;
                    if (SuitStaticDataTable.Data.GetStaticDataForSuitTypeAndLevel(CurrentPlayerSuitConfig.EquippedSuit, currentSuitLevel, out suitStats))
                    {
                    }
                    else
                    {
                        Debug.LogError("Failed to find suit that matches type:" + CurrentPlayerSuitConfig.EquippedSuit + " level:" + currentSuitLevel + " defaulting to default suit");
                        suitStats = SuitStaticDataTable.Data.GetDefaultSuitStaticData();
                    }

                    // update the suit info with its current leve for the player
                    CurrentPlayerSuitConfig.UpdateSuitLevelForSuitType(PlayerProfile);
                    PlayerSuitTypeSetupInfo suitToSend = CurrentPlayerSuitConfig;
                    canLaunchToBoard = MainframeNodeAttemptInfo.SetupForNodeAttempt(nodeToLoadFrom.MainframeSnAsIntID, nodeToLoadFrom.NodeSnAsIntID, SDBoardToLoad, 1, suitToSend);
                }
                else
                {
                    Debug.LogError("failed to get board for mainframe:" + nodeToLoadFrom.MainframeID + " node:" + nodeToLoadFrom.NodeID);
                }
            }
            else
            {
                Debug.LogError("Failed to filed game board ref holder");
            }


            // BoardLoadingBegun is not cleared anywhere in this class. It freezes selection,
            // mainframe moves and further launches until the scene load at the end of the tween.
            if (canLaunchToBoard)
            {
                // block menu input
                BoardLoadingBegun = true;
                // play tween to the new location
                StartCameraTweenToNode(nodeToLoadFrom);
            }
            else
            {
                Debug.LogError("Failed to load level because invalid board ID found for node " + nodeToLoadFrom.name);
            }
        }
    }

    /// <summary>
    /// Transform of the node being launched into, set when the launch tween starts.
    /// </summary>
    private Transform CameraTweenTargetTransform = null;
    public Texture blackTexture = null;
    private bool BoardLoadingBegun = false;
    public GameBoardReferenceHolder BoardRefHolderPrefab = null;
    protected float CameraTweenTime = 0.5f;
    /// <summary>
    /// Driven from 0 to 1 by the launch tween and read by OnGUI for the fade.
    /// </summary>
    private float OverlayOpacity = 0.0f;
    /// <summary>
    /// The end point is the node's full position, z included, so the camera flies into the node
    /// instead of only panning like a mainframe transition.
    /// </summary>
    private void StartCameraTweenToNode(MainframeMenuSingleNode nodeToLoadFrom)
    {
        CameraTweenTargetTransform = nodeToLoadFrom.transform;
        Vector3 camTweenStartPos = MyCamera.transform.position;
        Vector3 camTweenEndPos = CameraTweenTargetTransform.position;
        OverlayOpacity = 0.0f;

        StartCoroutine(NodeLaunchCameraTweenProcessor(camTweenStartPos, camTweenEndPos, CameraTweenTime));
    }

    /// <summary>
    /// Moves before yielding, so the first frame already shows alpha 0. The overlay opacity follows
    /// the same alpha: after 0.25 s of a 0.5 s tween it is 0.5. The coroutine then holds full black
    /// for 0.25 s before loading the next scene.
    /// </summary>
    IEnumerator NodeLaunchCameraTweenProcessor(Vector3 cameraStartPosition, Vector3 cameraEndPosition, float transitionTotalTime)
    {
        float transitionStartTime = Time.time;
        float deltatime = 0.0f;

        Transform MyCameraTranny = MyCamera.transform;
        while (deltatime <= transitionTotalTime)
        {
            deltatime = Time.time - transitionStartTime;
            float alpha = deltatime / transitionTotalTime;
            alpha = Mathf.Clamp01(alpha);
            OverlayOpacity = alpha;

            // tween the position and rotation of the camera
            Vector3 newpos = InterpHelpers.Smerp(cameraStartPosition, cameraEndPosition, alpha);
            MyCameraTranny.position = newpos;
            yield return null;
        }
        OverlayOpacity = 1.0f;
        MyCameraTranny.position = cameraEndPosition;

        yield return new WaitForSeconds(0.25f);

        CompleteCameraTweenToNode(cameraStartPosition, cameraEndPosition);
    }

    private void CompleteCameraTweenToNode(Vector3 cameraStartPosition, Vector3 cameraEndPosition)
    {
        LoadIntoAccessNodeWithStoryCheck();
    }

    /// <summary>
    /// Reads the node IDs back from MainframeNodeAttemptInfo and looks up the node's edit data. A
    /// pre-start story that can be shown loads one of three story scenes, and return stops the
    /// fallback load that follows. Any failed lookup or unrecognized story only warns and loads
    /// AccessNodeLevel.
    /// </summary>
    private void LoadIntoAccessNodeWithStoryCheck()
    {
        int mainframeid;
        int nodeid;
        if (MainframeNodeAttemptInfo.GetMainframeNodeIds(out mainframeid, out nodeid))
        {
            NodeDataContainer nodeData;
            if (HACK_MainframeNodeEditableData.PrefabInstance.GetNodeEditDataForMainframeNodeAsIntID(mainframeid, nodeid, out nodeData))
            {
                if (nodeData.HasPreStartStory && StoryDisplayHelper.CanShowStoryDisplay(nodeData.PreStartStory, PlayerProfile))
                {
                    if (nodeData.PreStartStory == EStoryDisplayId.M1PreBoss)
                    {
                        Application.LoadLevel("NGUI_StanStoryM1PreBoss");
                        return;
                    }
                    if (nodeData.PreStartStory == EStoryDisplayId.M2PreBoss)
                    {
                        Application.LoadLevel("NGUI_StanStoryM2PreBoss");
                        return;
                    }
                    if (nodeData.PreStartStory == EStoryDisplayId.M3PreBoss)
                    {
                        Application.LoadLevel("NGUI_StanStoryM3PreBoss");
                        return;
                    }

                    Debug.LogWarning("Unrecognized PreStartStory:" + nodeData.PreStartStory + " for launching from mainframe menu, launching directly to access node");
                }
            }
            else
            {
                Debug.LogWarning("Failed node edit data lookup for m:" + mainframeid + " n:" + nodeid);
            }
        }
        else
        {
            Debug.LogWarning("Failed mainframe attempt info lookup, can't get mainframe/node id's");
        }
        // couldn't find anything special, just load into the access node
        Application.LoadLevel("AccessNodeLevel");
    }
}
