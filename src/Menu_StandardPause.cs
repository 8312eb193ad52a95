/*
 * Shows, hides and drives the in-game pause menu. Awake subscribes one callback to three
 * notification categories, and OnDestroy removes the same three. Only the paused category acts: it
 * calls ShowMenu with the sending game manager or, if the sender isn't one, the first
 * GameManagerStandard found in the scene. ShowMenu instantiates the menu prefab under the first UI
 * root on first use, reactivates it, hands itself to the prefab's bridge, raises it to the front
 * and caches the manager. CloseMenu and the restart and leave-early confirmations then act through
 * that cached manager, so they rely on ShowMenu having run first.
 */
using UnityEngine;

[AddComponentMenu("Shatter Crash/GUI Menu Scripts/Standard Pause")]
public class Menu_StandardPause : CoreMonoBehaviour
{
    /// <summary>
    /// Prefab to instantiate for the menu. When left empty, CreateMenu fills it from the scene's
    /// MenuPrefabRefHolder and keeps it for later calls.
    /// </summary>
    public GameObject Menu_Prefab;
    /// <summary>
    /// Spawned menu instance. It stays null until CreateMenu succeeds, and ShowMenu uses it to
    /// decide whether to create the menu.
    /// </summary>
    public GameObject Menu_Root;

    /// <summary>
    /// Set by ShowMenu. CloseMenu and both confirmation handlers call into it, so they need a prior
    /// ShowMenu.
    /// </summary>
    protected GameManagerStandard MyGameManager;

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();

        // Subscribing in Awake lets the pause notification open the menu before the menu has been
        // created.
        RegisterForNotificationEvents();
    }

    void OnDestroy()
    {
        // Removes the same three listeners added in Awake, so the notification manager stops
        // calling back into a destroyed component.
        UnRegisterForNotificationEvents();
    }

    // Menu methods
    protected void CreateMenu()
    {
        // Does nothing once an instance exists, so repeated calls never spawn a second menu.
        if (Menu_Root == null)
        {
            // Look for a specified prefab for this instance
            if (Menu_Prefab == null)
            {
                // Look for a prefab ref holder object, otherwise log that no prefab was found
                MenuPrefabRefHolder menuPrefabRef = GameObject.FindObjectOfType<MenuPrefabRefHolder>();
                GameObject foundPrefab = null;
                // The null check on the holder short-circuits, so a missing holder ends on the
                // error-logging path rather than throwing.
                if (menuPrefabRef != null && menuPrefabRef.GetMenuPrefabForMenu(EMenuType.StandardPause, out foundPrefab, true))
                {
                    Menu_Prefab = foundPrefab;
                }
                else
                {
                    Debug.LogError("Failed to find menu prefab for menu type:" + EMenuType.StandardPause);
                }
            }

            // If no prefab was found, Menu_Root stays null, and ShowMenu checks for that before
            // linking.
            if (Menu_Prefab != null)
            {
                // Add menu to main scene hierarchy
                UIRoot uiTran = NGUIHelpers.GetFirstUIRoot();
                // NGUITools.AddChild instantiates the prefab as a child of the first UIRoot,
                // placing the menu under the scene's UI.
                Menu_Root = NGUITools.AddChild(uiTran.gameObject, Menu_Prefab);
            }
        }
    }

    protected void LinkToMenuElements()
    {

    }

    public GameObject GetMenuRoot()
    {
        return Menu_Root;
    }

    void LinkToBridge()
    {
        // Needs a GameObjRefHolder on Menu_Root that maps "bridge.to.menu" to the bridge object.
        // The bridge gets a back reference so its buttons can call this component.
        GameObjRefHolder objRef = Menu_Root.GetComponent<GameObjRefHolder>();

        Menu_StandardPause_Bridge pauseBridge = objRef.GetComponentFromRefGameObject<Menu_StandardPause_Bridge>("bridge.to.menu");
        pauseBridge.MenuLogic = this;
    }

    void RegisterForNotificationEvents()
    {
        Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_EndGameWithWin, MyNotificationCallback);
        Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_PlayerLifeCountZero, MyNotificationCallback);
        Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_GamePaused, MyNotificationCallback);
    }
    void UnRegisterForNotificationEvents()
    {
        Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_EndGameWithWin, MyNotificationCallback);
        Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_PlayerLifeCountZero, MyNotificationCallback);
        Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_GamePaused, MyNotificationCallback);
    }

    /// <summary>
    /// One handler for all three subscribed categories, dispatching on the category string.
    /// </summary>
    protected void MyNotificationCallback(string category, Component sender, NMEventArgs e)
    {
        if (category == GeneralEvents.Notification_EndGameWithWin)
        {
            
        }
        else if (category == GeneralEvents.Notification_PlayerLifeCountZero)
        {
            
        }
        else if (category == GeneralEvents.Notification_GamePaused)
        {
            // Game has been paused, bring up the pause menu
            // Can do this here because the Global Notifier
            // always sends the game manager as the sender
            GameManagerStandard manager = (sender as GameManagerStandard);
            // Falls back to a scene search when the sender isn't a GameManagerStandard, so
            // ShowMenu still receives a manager.
            if (manager == null)
            {
                manager = GameObject.FindObjectOfType<GameManagerStandard>();
            }
            ShowMenu(manager);
        }
        else
        {
            Debug.LogWarning("Unhandled Notification for category (" + category + ")");
        }
    }

    public void ShowMenu(GameManagerStandard manager)
    {
        // The next free panel depth is read before CreateMenu adds any panels, so the menu is
        // moved to front from the depth that was free when it was requested.
        int depth = UIPanel.nextUnusedDepth;
        if (Menu_Root == null)
        {
            CreateMenu();
            NGUITools.SetActive(Menu_Root, true);
        }
        else
        {
            // Menu Exists, but is it enabled?
            NGUITools.SetActive(Menu_Root, true);
        }
        // Creation fails when no prefab is found. Returning here skips linking and leaves
        // MyGameManager unchanged.
        if (Menu_Root == null)
        {
            return;
        }

        // Link to bridge
        LinkToBridge();

        // Link to elements
        LinkToMenuElements();

        // Move to front
        NGUIHelpers.MovePanelHierarchyToFront(Menu_Root, depth);

        // Cache the game manager
        MyGameManager = manager;

        // Extra
        ToggleGameStandardDebugMenu(true);
    }

    /// <summary>
    /// Shows or hides a GameStandardDebugMenu if the scene has one. If none exists, nothing
    /// happens.
    /// </summary>
    void ToggleGameStandardDebugMenu(bool show)
    {
        // Find game standard debug menu
        GameStandardDebugMenu debugMenuRef = GameObject.FindObjectOfType(typeof(GameStandardDebugMenu)) as GameStandardDebugMenu;
        if (debugMenuRef != null)
        {
            debugMenuRef.ToggleDebugMenu(show);
        }
    }

    public void CloseMenu()
    {
        ToggleGameStandardDebugMenu(false);

        NGUITools.SetActive(Menu_Root, false);

        // Passes "Pause_Menu_Open" to UnpauseGame on the manager cached by the last ShowMenu.
        MyGameManager.UnpauseGame("Pause_Menu_Open");
    }

    public void OpenSettingsMenu()
    {
        Menu_PlayerOptionsAndSettings settingsMenu = GameObject.FindObjectOfType(typeof(Menu_PlayerOptionsAndSettings)) as Menu_PlayerOptionsAndSettings;
        if (settingsMenu != null)
        {
            settingsMenu.ShowMenu();
        }
        else
        {
            Debug.LogWarning("no settings menu");
        }
    }

    public void RestartNode(bool showWarning)
    {
        string title = new GameStringTableComboID("Restart.Node.Confirm.Title").ResolveToString();
        string body = new GameStringTableComboID("Restart.Node.Confirm.Body").ResolveToString();
        // Opens a yes/no popup with localized title and body text. The answer arrives later in
        // RestartNode_ConfirmClick.
        HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsYesNo(null, title, body, RestartNode_ConfirmClick, true, true);
        Debug.LogWarning("Need to show warning about lost progress when restarting node");
    }
    void RestartNode_ConfirmClick(Menu_ThreeButtonPopup menu, EConfirmButtonType result, ThreeButtonType buttonTypeInfo)
    {
        // Only the Yes button restarts the attempt. Any other button just dismisses the popup.
        if (buttonTypeInfo.PredefinedButtonType == EPredefinedButtonType.Btn_Yes)
        {
            MyGameManager.RestartCurrentAttempt();
        }
        else
        {

        }
    }

    public void ReturnToMainframeEarly(bool showWarning)
    {
        string title = new GameStringTableComboID("Leave.Node.Early.Confirm.Title").ResolveToString();
        string body = new GameStringTableComboID("Leave.Node.Early.Confirm.Body").ResolveToString();
        HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsYesNo(null, title, body, ReturnToMainFrameEarly_ConfirmClick, true, true);
        Debug.LogWarning("Need to show warning about lost progress when returning to mainframe");
    }
    void ReturnToMainFrameEarly_ConfirmClick(Menu_ThreeButtonPopup menu, EConfirmButtonType result, ThreeButtonType buttonTypeInfo)
    {
        if (buttonTypeInfo.PredefinedButtonType == EPredefinedButtonType.Btn_Yes)
        {
            // The manager is told the level is being left early before the mainframe selection
            // scene load begins.
            MyGameManager.LeavingLevelEarly();
            MyGameManager.BeginLoadMainframeSelectionScene(true);
        }
        else
        {
            
        }
    }
}
