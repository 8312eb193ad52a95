/*
 * Runs the player settings menu. ShowMenu instantiates or reactivates the menu, points the bridge
 * back here and resolves the toggles and the control-type popup by key. It then loads current
 * values from Game_SettingsBase into them and moves the panel hierarchy to the front, using a
 * depth captured before anything was built. The public setters are the handlers the bridge
 * forwards widget changes to. Each writes one setting through Game_SettingsBase, and some also
 * notify the music manager or send a notification. While the initial values load, the bridge's
 * ForwardToggleChanges flag is off.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// The menu for the player options and settings panel.
/// </summary>
[AddComponentMenu("Shatter Crash/GUI Menu Scripts/Player Options And Settings")]
public class Menu_PlayerOptionsAndSettings : CoreMonoBehaviour
{

    #region Members

    /// <summary>
    /// If this is null, CreateMenu looks up the prefab through MenuPrefabRefHolder using
    /// EMenuType.PlayerOptionsAndSettings.
    /// </summary>
    public GameObject Menu_Prefab;
    public GameObject Menu_Root;
    /// <summary>
    /// Reassigned from Menu_Root's UIPanel on every LinkToMenuElements call.
    /// </summary>
    public UIPanel MyPanel;

    // Toggle Buttons.
    public UIToggle Toggle_MusicEnabled;
    /// <summary>
    /// Like the other widget fields, these are fetched by key only while null.
    /// </summary>
    public UIToggle Toggle_SfxEnabled;
    public UIToggle Toggle_InvertMovement;
    public UIToggle Toggle_ContextHudFingersEnabled;

    // Popup List Items
    public UIPopupList PopupList_ControlType;

    /// <summary>
    /// Kept so SetInitialStateButtonToggleStates can switch ForwardToggleChanges off and back on.
    /// </summary>
    private Menu_PlayerOptionsAndSettings_Bridge MenuBridge;
    /// <summary>
    /// These two strings are both the popup's item labels and the values SetMovementControlType
    /// matches exactly, so they must stay in step with each other.
    /// </summary>
    public const string TouchSwipe = "Touch Swipe";
    public const string VirtualControls = "Virtual Controls"; 
    #endregion

    #region Unity Calls

    protected override void Start()
    {
        base.Start();
    }
    #endregion

    #region Bridge work

    private void LinkToBridge()
    {
        GameObjRefHolder menuObjRefHolder = Menu_Root.GetComponent<GameObjRefHolder>();
        Menu_PlayerOptionsAndSettings_Bridge bridge = menuObjRefHolder.GetComponentFromRefGameObject<Menu_PlayerOptionsAndSettings_Bridge>("bridge.to.menu");
        MenuBridge = bridge;
        MenuBridge.MenuLogic = this;
    }

    #endregion

    #region Create the menu stuff

    /// <summary>
    /// If no prefab is set, it asks the scene's MenuPrefabRefHolder for one and logs an error if
    /// none is found. It then instantiates the prefab under the first UIRoot, but only when
    /// Menu_Root is still null.
    /// </summary>
    protected void CreateMenu()
    {
        // Build the menu!
        if (Menu_Root == null)
        {
            if (Menu_Prefab == null)
            {
                MenuPrefabRefHolder menuPrefabs = Object.FindObjectOfType<MenuPrefabRefHolder>();
                GameObject tempMenuPrefab = null;
                if (menuPrefabs.GetMenuPrefabForMenu(EMenuType.PlayerOptionsAndSettings, out tempMenuPrefab, true))
                {
                    Menu_Prefab = tempMenuPrefab;
                }
                else
                {
                    Debug.LogError("Failed to find menu prefab for menu type:" + EMenuType.PlayerOptionsAndSettings);
                }
            }

            if (Menu_Prefab != null)
            {
                UIRoot uiRoot = NGUIHelpers.GetFirstUIRoot();
                Menu_Root = NGUITools.AddChild(uiRoot.gameObject, Menu_Prefab);
            }
            else
            {
                // Can't proceed at all, we don't have a static prefab attached
            }
        }


    }


    // Called after CreateMenu, and MenuRoot needs to be setup for use
    protected void LinkToMenuElements()
    {
        // There is no run-once guard here, so this repeats on every ShowMenu. Only MyPanel is
        // always reassigned; the rest are fetched only while null.
        GameObjRefHolder menuObjRefHolder = Menu_Root.GetComponent<GameObjRefHolder>();

        MyPanel = Menu_Root.GetComponent<UIPanel>();

        // Toggle Buttons.
        if (Toggle_MusicEnabled == null)
        {
            Toggle_MusicEnabled = menuObjRefHolder.GetComponentFromRefGameObject<UIToggle>("toggle.music.enabled");
        }

        if (Toggle_SfxEnabled == null)
        {
            Toggle_SfxEnabled = menuObjRefHolder.GetComponentFromRefGameObject<UIToggle>("toggle.sfx.enabled");
        }

        if (Toggle_InvertMovement == null)
        {
            Toggle_InvertMovement = menuObjRefHolder.GetComponentFromRefGameObject<UIToggle>("toggle.invert.movement");
        }

        if(Toggle_ContextHudFingersEnabled == null)
        {
            Toggle_ContextHudFingersEnabled = menuObjRefHolder.GetComponentFromRefGameObject<UIToggle>("toggle.context.hud.icons.enabled");
        }

        if (PopupList_ControlType == null)
        {
            PopupList_ControlType = menuObjRefHolder.GetComponentFromRefGameObject<UIPopupList>("popup.list.movement.control.type");
        }

         
    }

    #endregion

    #region Menu Interface Methods

    public GameObject GetMenuRoot()
    {
        return Menu_Root;
    }

    #endregion

    #region Local Toggle Button Methods

    /// <summary>
    /// Saves the new inversion flag, then broadcasts it as a notification with this menu as sender
    /// so listeners can apply it.
    /// </summary>
    public void ToggleInvertMovementChanged(bool value)
    {
        bool newInversion = value;

        Game_SettingsBase.SetTouchSwipeInvertEnabled(newInversion);

        NotificationToggleTouchSwipeMovementInvert newNotification = new NotificationToggleTouchSwipeMovementInvert(newInversion);
        Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_ToggleTouchSwipeMovementInvert, this, newNotification);
    }

    /// <summary>
    /// Saves the flag and then tells MusicManager to turn music on or off to match.
    /// </summary>
    public void SetMusicEnabled (bool newEnabled)
    {
        Game_SettingsBase.SetMusicEnabled(newEnabled);
        if (newEnabled)
        {
            MusicManager.MusicTurnedOn();
        }
        else
        {
            MusicManager.MusicTurnedOff();
        }
    }

    public void SetSfxEnabled (bool newEnabled)
    {
        Game_SettingsBase.SetSFXEnabled(newEnabled);
    }

    public void SetContextHudIconsEnabled(bool newEnabled)
    {
        Game_SettingsBase.SetContextSensitiveHudFingerIconsEnabled(newEnabled);
    }

    /// <summary>
    /// Matches the selected label exactly against the two constants. Any other text logs an error
    /// and leaves the stored control type unchanged.
    /// </summary>
    public void SetMovementControlType(string movementControlType, UIPopupList changedList)
    {
        if (movementControlType == TouchSwipe)
        { 
            Debug.Log("movementType:" + movementControlType);
            Game_SettingsBase.SetMovementControlType(Game_SettingsBase.eMovementControlType.MOVEMENT_CONTROL_TYPE_SWIPE);
        }
        else if(movementControlType == VirtualControls)
        { 
            Debug.Log("movementType:" + movementControlType);
            Game_SettingsBase.SetMovementControlType(Game_SettingsBase.eMovementControlType.MOVEMENT_CONTROL_TYPE_VIRTUAL_CONTROLS);
        }
        else
        { 
            Debug.LogError("Failed to identify movementType:(" + movementControlType + ")"); 
        }

    }
    #endregion

    #region Internals

    #region Setup Initial S  These are used to update the UI for outside editing.

    /// <summary>
    /// Pushes the saved settings into the widgets while forwarding is off. The popup items are
    /// cleared and re-added each time, so reopening does not duplicate them. An unrecognized stored
    /// control type is reset to swipe and saved.
    /// </summary>
    private void SetInitialStateButtonToggleStates()
    {
        // Making sure we don't accidentally forward certain changes to the settings.
        MenuBridge.ForwardToggleChanges = false;

        bool musicEnabled = Game_SettingsBase.MusicEnabled();
        Toggle_MusicEnabled.value    = musicEnabled;

        bool sfxEnabled = Game_SettingsBase.SFXEnabled();
        Toggle_SfxEnabled.value      = sfxEnabled;

        bool invertYAxis = Game_SettingsBase.TouchSwipeInvertEnabled();
        Toggle_InvertMovement.value  = invertYAxis;

        bool hudFingerIsSmartEnabed = Game_SettingsBase.ContextSensitiveHudFingerIconsEnabled();
        Toggle_ContextHudFingersEnabled.value = hudFingerIsSmartEnabed;
        PopupList_ControlType.items.Clear();
        PopupList_ControlType.items.Add(TouchSwipe);
        PopupList_ControlType.items.Add(VirtualControls);

        Game_SettingsBase.eMovementControlType controlType = Game_SettingsBase.MovementControlTypeSelected();
        if (controlType == Game_SettingsBase.eMovementControlType.MOVEMENT_CONTROL_TYPE_SWIPE)
        {
            PopupList_ControlType.value = TouchSwipe;
        }
        else if (controlType == Game_SettingsBase.eMovementControlType.MOVEMENT_CONTROL_TYPE_VIRTUAL_CONTROLS)
        {
            PopupList_ControlType.value = VirtualControls;
        }
        else
        {
            Debug.LogWarning("Unrecognized control type:" + controlType + " defaulting to swipe");
            Game_SettingsBase.SetMovementControlType(Game_SettingsBase.eMovementControlType.MOVEMENT_CONTROL_TYPE_SWIPE);
            PopupList_ControlType.value = TouchSwipe;
        }

        // Forwarding resumes only after every widget holds its loaded value.
        MenuBridge.ForwardToggleChanges = true;
    }

    #endregion 

    #endregion

    #region Exteranl Calls

    /// <summary>
    /// The depth is read before creation because building the menu can consume panel depths. An
    /// existing root is reactivated rather than rebuilt. The bridge and widgets must be linked
    /// before the values load, and the panels are moved to the front last.
    /// </summary>
    public void ShowMenu()
    {
        // Unused depth needs to be pre-calced prior to generation, we need to do nasty
        // hierarchy movement at the end for this. 
        int menuDepth = UIPanel.nextUnusedDepth;

        if (Menu_Root == null)
        {
            CreateMenu();
        }
        else
        {
            NGUITools.SetActive(Menu_Root, true);
        }

        LinkToBridge();
        LinkToMenuElements();

        // DO AFTER.
        SetInitialStateButtonToggleStates();

        // If GenerateStuffProperly - done after bridge and menu elements
        NGUIHelpers.MovePanelHierarchyToFront(Menu_Root, menuDepth);
    }

    /// <summary>
    /// Only deactivates Menu_Root. The instance is kept and reused by the next ShowMenu.
    /// </summary>
    public void HideMenu()
    {
        NGUITools.SetActive(Menu_Root, false);
    }

    #endregion

}
