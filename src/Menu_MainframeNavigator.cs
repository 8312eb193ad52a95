/*
 * Drives the mainframe selection menu. ShowMenu builds the menu from a prefab if needed, points
 * the bridge back at this object and resolves widgets by string key. It then resets the node
 * selection and stores the MainframeMenuController that every later call relies on. After that,
 * SetCurrentMainframe, SetCurrentNode and ClearCurrentNode push state into the widgets, and button
 * events either forward to the controller or open other menus found in the scene. Update polls the
 * controller each frame for the suit name and money, and a pulsing prompt label stays visible
 * whenever no node is selected.
 */
using UnityEngine;

public class Menu_MainframeNavigator : CoreMonoBehaviour 
{
    #region Members

    /// <summary>
    /// Prefab that CreateMenu instantiates when Menu_Root is unset. There is no lookup fallback
    /// here, so if it is null no menu gets built.
    /// </summary>
    public GameObject Menu_Prefab;
    /// <summary>
    /// Menu instance. If it is assigned in the inspector, CreateMenu skips instantiation. Both
    /// LinkToBridge and LinkToMenuElements read its GameObjRefHolder.
    /// </summary>
    public GameObject Menu_Root;

    // Hierarchy Element Links 
    public UILabel Label_CurrentMF;
    /// <summary>
    /// LinkToMenuElements always overwrites these labels, including the money, suit and prompt
    /// labels below, whatever the inspector set.
    /// </summary>
    public UILabel Label_CurrentNode;

    /// <summary>
    /// Unlike the labels, these buttons are only looked up when they are null, so inspector
    /// assignments take precedence.
    /// </summary>
    public UIButton Btn_PrevMainframe;
    public UIButton Btn_NextMainframe;
    public UIButton Btn_EnterNode;

    public UIButton Btn_DropDown_Like_NE_CompanyPage;

    // CURRENCY
    public UILabel Label_MoneyDisplayAmount;

    // Label that shows what suit the player has currently equipped.
    public UILabel Label_EquippedSuitName;

    public UILabel Label_PulsingSelectFirstNode;

    /// <summary>
    /// Once true, LinkToMenuElements returns at once, so the key lookups run at most once per
    /// instance. Setting it in the inspector skips them entirely.
    /// </summary>
    public bool LinkedToElements;

    /// <summary>
    /// Set in ShowMenu. Until then, Update and the navigation events do nothing.
    /// </summary>
    private MainframeMenuController MenuController;
    private Menu_Panel_SecondaryObjInfo SecondaryObjInfo;

    /// <summary>
    /// Last node passed to SetCurrentNode; ClearCurrentNode resets it to null. ShowMenu reads it
    /// right after ClearCurrentNode, so the prompt is always restarted there.
    /// </summary>
    private MainframeMenuSingleNode SelectedNode;

    #endregion

    #region Cached per Frame Stuff
    
    /// <summary>
    /// Starts at -1 so the first Update with a controller writes the money label, unless the
    /// profile reports exactly -1.
    /// </summary>
    private int CachedMoney = -1;

    #endregion

    #region Unity Calls

    /// <summary>
    /// Polls the controller each frame and writes a label only when its value differs. For example,
    /// money 250 against a cache of -1 writes "250" and caches 250; later frames at 250 skip the
    /// write.
    /// </summary>
    private void Update()
    {
        if(MenuController != null)
        {
            if (MenuController.GetEquippedSuitString() != Label_EquippedSuitName.text)
            {
                Label_EquippedSuitName.text = MenuController.GetEquippedSuitString();
            }

            int tempCurrency = MenuController.GetPlayerProfile().GetMoney();
            if (tempCurrency != CachedMoney)
            {
                Label_MoneyDisplayAmount.text = tempCurrency.ToString();
                CachedMoney = tempCurrency;
            }
        }
    }

    #endregion

    #region Local One-Time menu creation code stuff

    /// <summary>
    /// Instantiates Menu_Prefab under the first UIRoot only when Menu_Root is still null. With no
    /// prefab, Menu_Root stays null and the later linking steps in ShowMenu have nothing to read.
    /// </summary>
    protected void CreateMenu()
    {
        // Create the Cached Refs for more sane self documenting code. 
        if (Menu_Root == null)
        {
            if(Menu_Prefab != null)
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
        if (LinkedToElements)
        {
            return;
        }

        // Requires Menu_Root to exist, so this must run after CreateMenu.
        GameObjRefHolder menuObjRefHolder = Menu_Root.GetComponent<GameObjRefHolder>();

        Label_CurrentMF = menuObjRefHolder.GetComponentFromRefGameObject<UILabel>("label.current.mainframe");
        Label_CurrentNode = menuObjRefHolder.GetComponentFromRefGameObject<UILabel>("label.current.node");

        SecondaryObjInfo = menuObjRefHolder.GetComponentFromRefGameObject<Menu_Panel_SecondaryObjInfo>("panel.node.2nd.obj.info");

        if(Btn_PrevMainframe == null)
        {
            Btn_PrevMainframe = menuObjRefHolder.GetComponentFromRefGameObject<UIButton>("btn.previous.mainframe");
        }

        if (Btn_NextMainframe == null)
        {
            Btn_NextMainframe = menuObjRefHolder.GetComponentFromRefGameObject<UIButton>("btn.next.mainframe");
        }

        if (Btn_EnterNode == null)
        {
            Btn_EnterNode = menuObjRefHolder.GetComponentFromRefGameObject<UIButton>("btn.enter.node");
        }

        if (Btn_DropDown_Like_NE_CompanyPage == null)
        {
            Btn_DropDown_Like_NE_CompanyPage = menuObjRefHolder.GetComponentFromRefGameObject<UIButton>("btn.dropdown.like.ne.fb.page");
        }

        Label_MoneyDisplayAmount = menuObjRefHolder.GetComponentFromRefGameObject<UILabel>("label.money.display.amount");
        Label_EquippedSuitName   = menuObjRefHolder.GetComponentFromRefGameObject<UILabel>("label.equipped.suit.display.name");

        Label_PulsingSelectFirstNode = menuObjRefHolder.GetComponentFromRefGameObject<UILabel>("label.pulsing.select.first.node");

        LinkedToElements = true;
    }

    #endregion

    #region Basic Interface Methods

    public GameObject GetMenuRoot()
    {
        return Menu_Root;
    }

    #endregion

    #region Public Accessible Events

    /// <summary>
    /// Like the two navigation events below, this is a no-op until ShowMenu has stored a
    /// controller.
    /// </summary>
    public void EnterNode()
    {
        if (MenuController != null)
        {
            MenuController.LaunchSelectedNode();
        }
    }

    public void GotoPreviousMainframe()
    {
        if (MenuController != null)
        {
            MenuController.MoveToPrevMainframe();
        }
    }

    public void GotoNextMainframe()
    {
        if (MenuController != null)
        {
            MenuController.MoveToNextMainframe();
        }
    }

    /// <summary>
    /// Sends a generic "showfeedbackprompt" message through the analytics manager, then records the
    /// click as an analytics event.
    /// </summary>
    public void SendTestFlightFeedback()
    {
        ManagerAnalyticsSystem.GetManager().GenericMessage("showfeedbackprompt");
        ManagerAnalyticsSystem.GetManager().LogEvent(EAnalyticEvent.ClickedSendFeedback);
    }
    #region Company Facebook Page Like

    /// <summary>
    /// Opens a localized yes/no popup whose answer is handled by FbCompanyLikeClickDelegate.
    /// </summary>
    public void LikeSyratorGameFacebookPage()
    {
        string localizedTitle = new GameStringTableComboID("Facebook.Like.SyratorGames.Popup.Title").ResolveToString();
        string localizedBody  = new GameStringTableComboID("Facebook.Like.SyratorGames.Popup.Body").ResolveToString();

        HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsYesNo(null, localizedTitle, localizedBody, FbCompanyLikeClickDelegate, true, true);
    }

    /// <summary>
    /// Only a Yes answer acts. It tries the profile reward, refreshes the drop-down button from the
    /// profile's liked state, logs the analytics event and then opens the page in the browser.
    /// </summary>
    public void FbCompanyLikeClickDelegate(Menu_ThreeButtonPopup menu, EConfirmButtonType result, ThreeButtonType buttonTypeInfo)
    {
        if(buttonTypeInfo.PredefinedButtonType == EPredefinedButtonType.Btn_Yes)
        {
            HACK_ProfileManagerSingleton.Instance.TryRewardLikingFbSyratorCompanyPage();

            UpdateFacebookCompanyLikeButtonVisibility();

            ManagerAnalyticsSystem.GetManager().LogEvent(EAnalyticEvent.FacebookLikedNECompanyPage);

            Application.OpenURL("http://m.facebook.com/SyratorGames");
            Debug.Log("Attempting to open url");
        }
    }

    #endregion

    /// <summary>
    /// Yes buys the reward path unlock for the controller's selected node. Any other answer leaves
    /// the path locked.
    /// </summary>
    private void RewardPathSelectionCallback(Menu_ThreeButtonPopup menu, EConfirmButtonType result, ThreeButtonType buttonTypeInfo)
    {
        if(buttonTypeInfo.PredefinedButtonType == EPredefinedButtonType.Btn_Yes)
        {
            MenuController.PurchaseRewardPathUnlockForSelectedNode();
        }
    }

    /// <summary>
    /// Order matters here. Start runs first if it has not, then the menu is created, the bridge is
    /// linked, the widgets are resolved, and the selection is cleared. Only after that is the
    /// controller stored and the like button refreshed. Calling this again reuses the existing
    /// Menu_Root.
    /// </summary>
    public void ShowMenu(MainframeMenuController mainframecontroller)
    {
        if (!StartExecuted)
        {
            // Hacky to make sure the UIElements are properly found regardless of croutine during scene changes.
            Start();
        }

        if (Menu_Root == null)
        {
            CreateMenu();
        }

        LinkToBridge();
        LinkToMenuElements();
        ClearCurrentNode();

        if(SelectedNode == null)
        {
            StartSimpleSelectGoddamnNode();
        }

        MenuController = mainframecontroller;

        UpdateFacebookCompanyLikeButtonVisibility();
    }

    #endregion

    #region Force Player Input - Tutorial ish stuff

    /// <summary>
    /// Shows the pulsing prompt label; StopSimpleSelectGoddamnNode hides it again.
    /// </summary>
    private void StartSimpleSelectGoddamnNode()
    {
        NGUITools.SetActiveSelf(Label_PulsingSelectFirstNode.gameObject, true);
    }

    private void StopSimpleSelectGoddamnNode()
    {
        NGUITools.SetActiveSelf(Label_PulsingSelectFirstNode.gameObject, false);
    }
    #endregion

    #region Internals C Sharp Stuff - Create and Stuff

    /// <summary>
    /// Shows the like button only while the profile reports the page as not liked. If the button
    /// was never found, this does nothing.
    /// </summary>
    private void UpdateFacebookCompanyLikeButtonVisibility()
    {
        if(Btn_DropDown_Like_NE_CompanyPage != null)
        {
            if(!HACK_ProfileManagerSingleton.Instance.HasLikedFbSyratorCompanyPage())
            {
                NGUITools.SetActiveSelf(Btn_DropDown_Like_NE_CompanyPage.gameObject, true);
            }
            else
            {
                NGUITools.SetActiveSelf(Btn_DropDown_Like_NE_CompanyPage.gameObject, false);
            }
        }
    }

    /// <summary>
    /// Sets the bridge's MenuLogic to this object so events from the prefab's widgets reach this
    /// object. It runs on every ShowMenu.
    /// </summary>
    private void LinkToBridge()
    {
        GameObjRefHolder menuObjRefHolder = Menu_Root.GetComponent<GameObjRefHolder>();
        Menu_MainframeNavigator_Bridge bridge = menuObjRefHolder.GetComponentFromRefGameObject<Menu_MainframeNavigator_Bridge>("bridge.to.menu");
        bridge.MenuLogic = this;
    }

    // Workaround for weirdness with the string display workaround for now. 
    private string HACK_GetDisplayNameForMainframeID(EMainframeID mainframeID)
    {
        // The four known IDs map to string table entries. Any other ID logs a warning and yields
        // "Unknown".
        string displayString = null;

        // Using the constants here that u need not think :D
        switch (mainframeID)
        {
            case EMainframeID.Tutorial1:
                displayString = Hack_StringTable.GetGameString(EGameStringTableID.MainframeTutorialName);
                break;

            case EMainframeID.Mainframe1:
                displayString = Hack_StringTable.GetGameString(EGameStringTableID.Mainframe1Name);
                break;

            case EMainframeID.Mainframe2:
                displayString = Hack_StringTable.GetGameString(EGameStringTableID.Mainframe2Name);
                break;

            case EMainframeID.Mainframe3:
                displayString = Hack_StringTable.GetGameString(EGameStringTableID.Mainframe3Name);
                break;

            default:
                Debug.LogWarning("HACK_GetDisplayNameForMainframeID - unknown mainframe ID:" + mainframeID);
                displayString = "Unknown";
                break;
        }

        return displayString;
    }

    #endregion

    #region More EXTERNAL INTERFACE - Integrating with bridge

    /// <summary>
    /// A non-null group sets the title and re-enables both arrows, then hides Next on the last
    /// mainframe and Prev on the first. Because both arrows are re-enabled first, an arrow hidden
    /// at one end comes back after moving away from it. If there is only one mainframe, it is both
    /// first and last, so both arrows hide. A null group hides the title and both arrows.
    /// </summary>
    public void SetCurrentMainframe(MainframeNodesMenuGroup mainframegroup)
    {
        if (mainframegroup != null)
        {
            string displayString = HACK_GetDisplayNameForMainframeID(mainframegroup.MainframeID);
            if(displayString != null)
            {
                Label_CurrentMF.text = displayString;

                // Show panel elements and map display
                HideElementsForMainframeTransition(false);
            }

            if (MenuController.IsLastMainframe())
            {
                NGUITools.SetActiveSelf(Btn_NextMainframe.gameObject, false);
            }

            if (MenuController.IsFirstMainframe())
            {
                NGUITools.SetActiveSelf(Btn_PrevMainframe.gameObject, false);
            }
        }
        else
        {
            // Hide panel elements and map display
           HideElementsForMainframeTransition(true);
        }
    }

    /// <summary>
    /// Passing true hides the title label and both arrows; passing false shows all three.
    /// </summary>
    protected void HideElementsForMainframeTransition(bool hide)
    {
        bool tempShowFlag = true;

        if (hide)
        {
            tempShowFlag = false;
        }


        NGUITools.SetActiveSelf(Label_CurrentMF.gameObject, tempShowFlag);
        NGUITools.SetActiveSelf(Btn_NextMainframe.gameObject, tempShowFlag);
        NGUITools.SetActiveSelf(Btn_PrevMainframe.gameObject, tempShowFlag);
    }

    /// <summary>
    /// Stores the node and stops the prompt. If edit data exists, it shows the Enter button only
    /// when the controller allows an attempt, and it shows the node name. A reward path popup is
    /// offered only when the player triggered the update and the path is unlockable and safe to
    /// buy. For example, a cost of 50 reads "...unlock the path for 50 Bytes?". When no edit data
    /// is found, the button and label keep their previous state.
    /// </summary>
    public void SetCurrentNode(MainframeMenuSingleNode node, MainframeNodePlayerStatus doNotCacheNodeStatus, bool playerInputTriggeredUpdate)
    {
        EMainframeID mainframeID = node.MainframeID;
        
        ENodeID nodeID = node.NodeID;
        SelectedNode = node;

        // Whenever a SELECTED node is updated, in theory, the player has already seen the non selected
        // animations enough, and thus we can hide the fucker.
        if(SelectedNode != null)
        {
            StopSimpleSelectGoddamnNode();
        }

        NodeDataContainer nodeEditData;
        if (HACK_MainframeNodeEditableData.PrefabInstance.GetNodeEditDataForMainframeNode(mainframeID, nodeID, out nodeEditData))
        {
            if(MenuController.CanAttemptSelectedNode())
            {
                NGUITools.SetActiveSelf(Btn_EnterNode.gameObject, true);
            }
            else
            {
                NGUITools.SetActiveSelf(Btn_EnterNode.gameObject, false);
            }

            Label_CurrentNode.text = nodeEditData.NodeDisplayName;
            NGUITools.SetActiveSelf(Label_CurrentNode.gameObject, true);

            int rewardpathcost;
            bool safeToPurchasePath;
            if(playerInputTriggeredUpdate && MenuController.NodeRequiresRewardPathUnlock(node, out rewardpathcost, out safeToPurchasePath))
            {
                Debug.Log("Reward Node Previous Nodes complete:" + safeToPurchasePath);
                if(safeToPurchasePath)
                {
                    HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsYesNo(null, new GameStringTableComboID("Reward.Path.Locked").ResolveToString(), string.Format("Would you like to unlock the path for {0} Bytes?", rewardpathcost), RewardPathSelectionCallback, true, true);
                }
            }
        }

        if(SecondaryObjInfo != null)
        {
            SecondaryObjInfo.ShowDetailedInfoPanelForNode(node, doNotCacheNodeStatus);
        }
        
    }

    /// <summary>
    /// Drops the selection, hides the Enter button and node label, clears the secondary info panel
    /// and restarts the prompt.
    /// </summary>
    public void ClearCurrentNode()
    {
        SelectedNode = null;

        NGUITools.SetActiveSelf(Btn_EnterNode.gameObject, false);
        NGUITools.SetActiveSelf(Label_CurrentNode.gameObject, false);

        if(SecondaryObjInfo != null)
        {
            SecondaryObjInfo.ClearSelectedNode();
        }

        StartSimpleSelectGoddamnNode();
    }

    #endregion

    #region Open the Store Front

    /// <summary>
    /// Uses the first Menu_StoreFront found in the scene. If there is none, it does nothing.
    /// </summary>
    public void OpenStore()
    {
        // Should never be a case where multiple of these exist,
        // so we should be safe. 
        Menu_StoreFront store = Object.FindObjectOfType<Menu_StoreFront>();
        if(store != null)
        {
            store.ShowMenu();
        }
    }

    #endregion 

    #region Open the Inventory 

    public void OpenInventory()
    {
        MenuController.OpenInventoryMenu();
    }

    #endregion

    #region Open The Options Screen.

    /// <summary>
    /// Shows the first settings menu component found in the scene.
    /// </summary>
    public void OpenSettings()
    {
        Menu_PlayerOptionsAndSettings settingsmenu = Object.FindObjectOfType<Menu_PlayerOptionsAndSettings>();
        settingsmenu.ShowMenu();
    }

    #endregion 

    #region Open the Help Panel.
    
    public void OpenHelp()
    {
        Menu_Help helpMenu = Object.FindObjectOfType<Menu_Help>();
        helpMenu.ShowMenu();
    }

    #endregion

    #region DO IT!!! 

    /// <summary>
    /// Opens an OK-only popup with a literal title, a localized body and no callback.
    /// </summary>
    public void OpenCreditsMenu()
    {
        string sTitle = "Credits";
        string sContent = new GameStringTableComboID("Credits.Popup.Body").ResolveToString();
        HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsOK(null, sTitle, sContent, null, true, true);
    }

    #endregion

}
