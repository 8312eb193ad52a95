/*
 * Drives the inventory-and-suits menu. It spawns the menu prefab under the first NGUI root, or
 * reactivates an existing instance, and binds its widgets by string keys. It lets the player
 * switch suits, equip and remove attachments, and open info popups. ShowMenu is the entry point
 * and must run before most handlers, because they dereference SuitObject and the widget fields it
 * sets up. Every state change funnels into UpdateAllSuitDynamicElementsForMenu, which redraws
 * labels, bars, clear buttons and list items from SuitObject and the player profile. CloseMenu
 * hides and destroys the instance and clears the cached references, while Update keeps the money
 * label current every frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Keeps the menu logic apart from the spawned widget tree. Menu_Root is the live instance, and the
/// widget fields below are lookups into it. Those fields are only valid while that instance exists,
/// which is why CleanMenuLinks nulls them when the menu is destroyed.
/// </summary>
public class Menu_InventoryAndSuits : CoreMonoBehaviour
{

    #region properties

    //prefab of the menu that gets spawned
    public GameObject Menu_Prefab;

    //instance of a menu root, holds refs for things held on from within this logic
    public GameObject Menu_Root;

    //top level elements on the main suit inventory page
    [NonSerialized]
    public UILabel Label_Dyn_BasicSuitName;
    /// <summary>
    /// Widget fields are filled by LinkToMenuElements rather than the inspector, and NonSerialized
    /// keeps Unity from persisting stale values into them.
    /// </summary>
    [NonSerialized]
    public UILabel Label_Dyn_JuggernautSuitName;
    [NonSerialized]
    public UILabel Label_Dyn_GuardianSuitName;
    [NonSerialized]
    public UIButton Btn_Clear_SuitAttachSlotHead;
    [NonSerialized]
    public UIButton Btn_Clear_SuitAttachSlotShoulder;
    [NonSerialized]
    public UIButton Btn_Clear_SuitAttachSlotChest;
    [NonSerialized]
    public UIButton Btn_Clear_SuitAttachSlotProgram;

    /// <summary>
    /// Shown only while a valid program attachment is equipped. Its text and colour come from that
    /// program's charge count.
    /// </summary>
    [NonSerialized]
    public UILabel Label_Dyn_ProgramChargesCount;

    [NonSerialized]
    public UILabel Label_MoneyDisplayAmount;

    [NonSerialized]
    public UIProgressBar ProgressBar_Juggernaut;
    [NonSerialized]
    public UIProgressBar ProgressBar_Guardian;

    /// <summary>
    /// Chooses how UpdateProgressBarForSuit draws a suit's bar once the player has reached its top
    /// level. Both callers here pass ShowAsEmpty.
    /// </summary>
    public enum ESuitTypeMaxLevelExpBarBehaviour
    {
        HideExpBar = 0,
        ShowAsFull,
        ShowAsEmpty
    }

    public enum ESuitTypeProgBarXpCaptionBehaviour
    {
        NoneOrHideCaption = 0,
        ShowAsAbsoluteValues,
        ShowAsPercentage
    }

    //track the state of the menu after passing a suit object
    public PlayerSuitTypeSetupInfo SuitObject;
    /// <summary>
    /// Set true by ShowMenu together with SuitObject, and reset to false by CleanMenuLinks when the
    /// menu is torn down.
    /// </summary>
    public bool SuitObjectSet = false;

    //player profile used to show stats and display unlockable options and their levels
    // pass into ShowMenu to set this
    protected ProfileManager PlayerProfile;

    //track whether we've populated the buy list and setup the menu (need data to populate so can't do at menu spawn)
    protected bool InitializedAttachInventory = false;

    protected bool DisableBrutalAllListItemRepopulation = false;
    #endregion



    #region scroll elements
    //main scroll used to display and act on items
    [NonSerialized]
    public UIGrid AllItemsScrollGrid;
    #endregion



    #region private attributes

    /// <summary>
    /// Mirrors the list-item controls spawned into AllItemsScrollGrid. Each entry gets
    /// CleanUpInventoryAttachmentListItem called before the list is cleared, both when repopulating
    /// and when closing.
    /// </summary>
    private List<Control_InventoryAttach_ListItem> ItemsInList = new List<Control_InventoryAttach_ListItem>();

    /// <summary>
    /// When true, CloseMenu destroys the instance and ShowMenu must spawn a new one. When false,
    /// the hidden instance would be reactivated instead.
    /// </summary>
    private bool DestroyOldMenuOnClose = true;

    /// <summary>
    /// Holds the last money value written to the label. The -1 start value and the reset in
    /// CleanMenuLinks make the first Update after a (re)open write the label, unless the money
    /// itself reads -1.
    /// </summary>
    private int CachedMoney = -1;

    #endregion

    #region lifecycle

	// Update is called once per frame
	void Update ()
    {
        // Polls the money every frame, even while the menu is closed. The label is only rewritten
        // when the amount changes and a label is bound, so with the menu closed (label null)
        // nothing is written.
        int newMoney = GetThePlayerProfile().GetMoney();
        if(newMoney != CachedMoney && Label_MoneyDisplayAmount != null)
        {
            Label_MoneyDisplayAmount.text = newMoney.ToString();
            CachedMoney = newMoney;
        }
	}

    /// <summary>
    /// Gives the menu instance's bridge component a back-reference to this logic so the widgets'
    /// events can reach it. It runs on every ShowMenu because a freshly spawned instance carries a
    /// new bridge.
    /// </summary>
    private void LinkToBridge()
    {
        GameObjRefHolder MenuGameObjRefs = Menu_Root.GetComponent<GameObjRefHolder>();
        Menu_InventoryAndSuits_Bridge Bridge = MenuGameObjRefs.GetComponentFromRefGameObject<Menu_InventoryAndSuits_Bridge>("bridge.to.menu");

        Bridge.MenuLogic = this;
    }

    /// <summary>
    /// Falls back to the singleton profile when none was passed to ShowMenu, or after
    /// CleanMenuLinks has cleared it. Update and the popups therefore still have a profile to read
    /// from.
    /// </summary>
    public ProfileManager GetThePlayerProfile()
    {
        if (PlayerProfile == null)
        {
            return HACK_ProfileManagerSingleton.Instance;
        }
        else
        {
            return PlayerProfile;
        }
    }

    #endregion


    #region menu handling
    

    //pass in suit object to have this menu configured properly
    //may destroys old menu instance depending on params set
    public void ShowMenu(PlayerSuitTypeSetupInfo suitConfig, ProfileManager playerProfile)
    {
        // Read before the menu is created or reactivated, so the chosen depth reflects the panels
        // that existed before this menu's own panels. MovePanelHierarchyToFront then uses it to
        // bring the menu above them.
        int NewPanelDepth = UIPanel.nextUnusedDepth;

        //spawn a menu if necessary
        if (Menu_Root == null)
        {
            CreateMenu();
        }
        else
        {
            NGUITools.SetActive(Menu_Root, true);
        }

        // Order matters here. The bridge and widget fields must be bound before
        // SetupMenuForProfile, and SuitObject must be assigned before it, because every refresh
        // step dereferences them.
        LinkToBridge();
        LinkToMenuElements();
        NGUIHelpers.MovePanelHierarchyToFront(Menu_Root, NewPanelDepth);

        // A null profile keeps whatever profile was stored before, and if none was stored
        // GetThePlayerProfile falls back to the singleton.
        if(playerProfile != null && PlayerProfile != playerProfile)
        {
            PlayerProfile = playerProfile;
        }

        SuitObject = suitConfig;
        SuitObjectSet = true;
        SetupMenuForProfile();

        ManagerAnalyticsSystem.GetManager().LogEvent(EAnalyticEvent.ShowInventoryMenu);
    }

    /// <summary>
    /// Rebuilds the attachment list first so that the refresh pass right after it can set the
    /// visual state of the new list items.
    /// </summary>
    private void SetupMenuForProfile()
    {
        PopulateAllListItemsAttachInventory();

        UpdateAllSuitDynamicElementsForMenu();
    }

    /// <summary>
    /// The single refresh path used after any change to the suit or its attachments. Each step
    /// reads SuitObject and the profile afresh, so calling it more than once is harmless.
    /// </summary>
    public void UpdateAllSuitDynamicElementsForMenu()
    {
        UpdateMenuSpritesForSuitSelection();
        UpdateSuitDisplayElements();
        UpdateAllItemScrollListItemStates();
        UpdateAttachmentSlotClearButtonVisiblity();
        UpdateAttachmentDisplayElements();

    }

    private void UpdateAttachmentDisplayElements()
    {

        // With a program equipped, the label reads for example "3 Charges" in yellow. At 0 charges
        // or fewer it turns red, for example "0 Charges". With no valid program the label is
        // hidden.
        if(SuitObject.HasValidProgramAttachment() == true)
        {

            if (Label_Dyn_ProgramChargesCount != null)
            {
                NGUITools.SetActive(Label_Dyn_ProgramChargesCount.gameObject, true);

                int ChargeCount = SuitObject.GetEquippedProgramAttachmentChargeCount();
                if (ChargeCount > 0)
                {
                    Label_Dyn_ProgramChargesCount.color = Color.yellow;
                }
                else
                {
                    Label_Dyn_ProgramChargesCount.color = Color.red;
                }

                Label_Dyn_ProgramChargesCount.text = string.Format("{0} Charges", ChargeCount);
            }
        }
        else
        {
            if(Label_Dyn_ProgramChargesCount != null)
            {
                NGUITools.SetActive(Label_Dyn_ProgramChargesCount.gameObject, false);
            }
        }
    }


    /// <summary>
    /// On success, saves the new suit as last equipped, logs a per-suit analytics event and reports
    /// the achievement. On failure, it can open that suit's info popup so the player sees its
    /// locked or detailed status. The callers here ignore the return value and refresh the menu
    /// either way.
    /// </summary>
    private bool ChangeSuitAndSaveLastEquippedIfSuccessful(ESuitType newSuitType, bool showSuitInfoIfSuitNotChanged)
    {
        bool SuitChangedSuccess = SuitObject.ChangeSuitToType(newSuitType, GetThePlayerProfile());

        if (SuitChangedSuccess == true)
        {
            GetThePlayerProfile().SaveLastEquippedSuit(newSuitType);

            // Suit types other than the three listed are still saved and reported to the
            // achievement helper; they just log no analytics event.
            switch (newSuitType)
            {
                case ESuitType.ST_Default:
                    ManagerAnalyticsSystem.GetManager().LogEvent(EAnalyticEvent.InventoryMenuSuitEquippedBasic);
                    break;
                case ESuitType.ST_Juggernaut:
                    ManagerAnalyticsSystem.GetManager().LogEvent(EAnalyticEvent.InventoryMenuSuitEquippedJugg);
                    break;
                case ESuitType.ST_Guardian:
                    ManagerAnalyticsSystem.GetManager().LogEvent(EAnalyticEvent.InventoryMenuSuitEquippedGuard);
                    break;
                default:
                    break;
            }
			
			AchievementHelper.EquippedPowerSuit(newSuitType);
        }
        else
        {
            if (showSuitInfoIfSuitNotChanged)
            {
                if (newSuitType == ESuitType.ST_Juggernaut)
                {
                    ShowJuggernautSuitInfo();
                }
                else if (newSuitType == ESuitType.ST_Guardian)
                {
                    ShowGuardianSuitInfo();
                }
                else if (newSuitType == ESuitType.ST_Default)
                {
                    ShowDefaultSuitInfo();
                }
            }
        }

        return SuitChangedSuccess;
    }

    /// <summary>
    /// Each clear button is shown only while its slot holds a valid attachment, so the player can
    /// never clear an empty slot from the menu.
    /// </summary>
    private void UpdateAttachmentSlotClearButtonVisiblity()
    {
        bool ShowOnTrue = true;

        bool HeadAttachVisibility = false;
        HeadAttachVisibility = (SuitObject.HasValidHeadAttachment() == ShowOnTrue);
        NGUITools.SetActive(Btn_Clear_SuitAttachSlotHead.gameObject, HeadAttachVisibility);

        bool ShoulderAttachVisibility = false;
        ShoulderAttachVisibility = (SuitObject.HasValidShoulderAttachment() == ShowOnTrue);
        NGUITools.SetActive(Btn_Clear_SuitAttachSlotShoulder.gameObject, ShoulderAttachVisibility);

        bool ChestAttachVisibility = false;
        ChestAttachVisibility = (SuitObject.HasValidChestAttachment() == ShowOnTrue);
        NGUITools.SetActive(Btn_Clear_SuitAttachSlotChest.gameObject, ChestAttachVisibility);

        bool ProgramAttachVisibility = false;
        ProgramAttachVisibility = (SuitObject.HasValidProgramAttachment() == ShowOnTrue);
        NGUITools.SetActive(Btn_Clear_SuitAttachSlotProgram.gameObject, ProgramAttachVisibility);
    }

    //suit type lets us know which suit we're manipulating, prog bar is used to show progr bar, player profile for getting current suit info
    //suitMaxLevelBehaviour lets us affect the suit progress bar behavior when the player is at the max level of the suit type
    private void UpdateProgressBarForSuit(ESuitType suitType,
                                          UIProgressBar progBar,
                                          ProfileManager playerProfile,
                                          ESuitTypeMaxLevelExpBarBehaviour suitMaxLevelBehaviour)
                                          
    {
        // The summary supplies the lock state, whether a higher level exists, and the experience
        // figures used for the bar ratio below.
        NextSuitLevelPlayerSummary Summary;
        HACK_SuitUnlockHelper.GetNextSuitLevelPlayerInfo(suitType, playerProfile, out Summary);

        if (Summary.SuitTypeLockedToPlayer == false)
        {
            if (Summary.HigherLevelExists == true)
            {

                // The bar shows the fraction of experience earned toward the next level. For
                // example, 150 of 600 gives 0.25. Clamp01 keeps a surplus, such as 700 of 600,
                // from pushing the bar past full.
                float PlayerCurrentExpPercentage = ((float)Summary.PlayerCurrentLevelSuitTypeExp / (float)Summary.TotalSuitTypeExpToNextLevel);
                PlayerCurrentExpPercentage = Mathf.Clamp01(PlayerCurrentExpPercentage);

                NGUITools.SetActive(progBar.gameObject, true);
                progBar.value = PlayerCurrentExpPercentage;

            }
            else
            {
                // This branch is reached only at the top level of an unlocked suit. Locked suits
                // always hide the bar, whatever behaviour is passed.
                switch (suitMaxLevelBehaviour)
                {
                    case ESuitTypeMaxLevelExpBarBehaviour.HideExpBar:
                        NGUITools.SetActive(progBar.gameObject, false);
                        break;
                    case ESuitTypeMaxLevelExpBarBehaviour.ShowAsEmpty:
                        NGUITools.SetActive(progBar.gameObject, true);
                        progBar.value = 0.0f;
                        break;
                    case ESuitTypeMaxLevelExpBarBehaviour.ShowAsFull:
                        NGUITools.SetActive(progBar.gameObject, true);
                        progBar.value = 1.0f;
                        break;
                    default:
                        SyratorDebug.CustomDebugLogError("Unknown value:" + suitMaxLevelBehaviour.ToString());
                        break;
                }


            }
        }
        else
        {
            NGUITools.SetActive(progBar.gameObject, false);
        }
    }

    private void UpdateSuitDisplayElements()
    {
        // The basic suit's label never shows a level; only the two unlockable suits get the level
        // suffix below.
        Label_Dyn_BasicSuitName.text = new GameStringTableComboID(EGameStringTableID.SuitNameDefaultShort).ResolveToString();

        //the juggernaut caption shows her name and the level the player is at for her suit category
        if (GetThePlayerProfile().IsSuitTypeUnlocked(ESuitType.ST_Juggernaut))
        {
            // For an unlocked suit the label spans two lines, for example the short name, then
            // "Lv.3". A locked suit shows just the short name.
            uint JugLevel = HACK_SuitUnlockHelper.GetSuitTypeCurrentLevelForPlayer(ESuitType.ST_Juggernaut, GetThePlayerProfile());
            string JuggernautName = new GameStringTableComboID(EGameStringTableID.SuitNameJuggernautShort).ResolveToString() + System.Environment.NewLine + "Lv." + JugLevel;
            Label_Dyn_JuggernautSuitName.text = JuggernautName;
        }
        else
        {
            string JuggernautName = new GameStringTableComboID(EGameStringTableID.SuitNameJuggernautShort).ResolveToString();
            Label_Dyn_JuggernautSuitName.text = JuggernautName;
        }

        //setup juggernaut progress bar info, a maxed out level shows as an empty bar
        UpdateProgressBarForSuit(ESuitType.ST_Juggernaut, ProgressBar_Juggernaut, GetThePlayerProfile(), ESuitTypeMaxLevelExpBarBehaviour.ShowAsEmpty);


        //lets update the guardian caption now, this shows the player the level the guardian is currently at
        if (GetThePlayerProfile().IsSuitTypeUnlocked(ESuitType.ST_Guardian))
        {
            uint GuardLevel = HACK_SuitUnlockHelper.GetSuitTypeCurrentLevelForPlayer(ESuitType.ST_Guardian, GetThePlayerProfile());
            string GuardianName = new GameStringTableComboID(EGameStringTableID.SuitNameGuardianShort).ResolveToString() + System.Environment.NewLine + "Lv." + GuardLevel;
            Label_Dyn_GuardianSuitName.text = GuardianName;
        }
        else
        {
            string GuardianName = new GameStringTableComboID(EGameStringTableID.SuitNameGuardianShort).ResolveToString();
            Label_Dyn_GuardianSuitName.text = GuardianName;
        }

        //setup guardian progress bar info, a maxed out level shows as an empty bar
        UpdateProgressBarForSuit(ESuitType.ST_Guardian, ProgressBar_Guardian, GetThePlayerProfile(), ESuitTypeMaxLevelExpBarBehaviour.ShowAsEmpty);
    }

    private void UpdateMenuSpritesForSuitSelection()
    {
        // Passing true includes inactive children, so sprites in currently hidden parts of the
        // menu are also brought up to date and look right when shown.
        Control_SuitSelectionSprite[] SpritesToUpdate = Menu_Root.GetComponentsInChildren<Control_SuitSelectionSprite>(true);

        foreach(Control_SuitSelectionSprite SpriteToUpd in SpritesToUpdate)
        {
            SpriteToUpd.NotifyEquippedSuitChanged(SuitObject, GetThePlayerProfile());
        }

        Control_SuitAttachmentLoadoutSprite[] AttachSpritesToUpdate = Menu_Root.GetComponentsInChildren<Control_SuitAttachmentLoadoutSprite>(true);

        foreach (Control_SuitAttachmentLoadoutSprite AttachSpriteToUpd in AttachSpritesToUpdate)
        {
            AttachSpriteToUpd.NotifySuitSetupChange(SuitObject);
        }
    }

    //remove the selected attachment from the shoulder slot and update the menu accordingly
    public void RemoveSuitShoulderAttachment()
    {
        // The remove handlers each clear one slot and then run the full refresh, so the clear
        // buttons, slot sprites and charge label all reflect the now-empty slot.
        SuitObject.RemoveAttachmentFromSlot(EAttachmentSlotType.Shoulder);
        UpdateAllSuitDynamicElementsForMenu();
    }

    //remove the selected attachment from the head slot and update the menu accordingly
    public void RemoveSuitHeadAttachment()
    {
        SuitObject.RemoveAttachmentFromSlot(EAttachmentSlotType.Head);
        UpdateAllSuitDynamicElementsForMenu();
    }

    //remove the selected attachment from the chest slot and update the menu accordingly
    public void RemoveSuitChestAttachment()
    {
        SuitObject.RemoveAttachmentFromSlot(EAttachmentSlotType.Chest);
        UpdateAllSuitDynamicElementsForMenu();
    }

    //remove the selected attachment from the program slot and update the menu accordingly
    public void RemoveSuitProgramAttachment()
    {
        SuitObject.RemoveAttachmentFromSlot(EAttachmentSlotType.Program);
        UpdateAllSuitDynamicElementsForMenu();
    }


    //call to notify the menu that the given suit slot was pressed (ex the head attachment)
    //shows the attachment's description if the slot holds one, otherwise explains why the slot is empty or unavailable
    public void SuitAttachmentSlotTouched(EAttachmentSlotType slotType)
    {
        // Three outcomes follow. A filled, supported slot shows its item's description. An empty,
        // supported slot shows an empty-slot popup, with a program-specific text for the Program
        // slot. An unsupported slot explains why it is unavailable.
        Debug.Log("SuitAttachmentSlotTouched:" + slotType);

        if (SuitObject.SuitSupportsAttachmentSlot(slotType))
        {
            if (SuitObject.SuitHasAttachmentInAttachmentSlot(slotType))
            {
                UnifiedInventoryConfigDataContainer AttachRef;
                // The out value is only requested after SuitHasAttachmentInAttachmentSlot
                // confirmed the slot is filled. If it were still null,
                // ShowUnifiedInventoryItemDescription would show no popup.
                SuitObject.GetAttachmentInSlotUnifiedInvData(slotType, out AttachRef);
                
                ShowUnifiedInventoryItemDescription(AttachRef, true);
            }
            //if the slot type is the program holder, present a custom 'you need program' message
            else if (slotType == EAttachmentSlotType.Program)
            {
                HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsOK(
                              null,
                              new GameStringTableComboID("Empty.Attach.Slot.Popup.Title").ResolveToString(),
                              new GameStringTableComboID("Empty.Attach.Slot.Program").ResolveToString(),
                              null, //button caption
                              true, //show close
                              true);  //pause
            }
            else
            {
                //show the player a message saying they don't have this attachment slot
                GameStringTableComboID Popup_Title = new GameStringTableComboID("Empty.Attach.Slot.Popup.Title");
                GameStringTableComboID Popup_Description = new GameStringTableComboID("Empty.Attach.Slot.Generic");
                
                HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsOK(
                              null,
                              Popup_Title.ResolveToString(),
                              Popup_Description.ResolveToString(),
                              null, //button caption
                              true, //show close
                              true);  //pause
            }
        }
        else
        {
            ShowSuitAttachmentSlotNotAvailable(slotType, SuitObject);
        }
    }

    /// <summary>
    /// Uses the suit object passed in, not the field of the same name. On the default suit one
    /// shared message covers every slot. Other suits get a per-slot text.
    /// </summary>
    private void ShowSuitAttachmentSlotNotAvailable(EAttachmentSlotType slotType, PlayerSuitTypeSetupInfo SuitObject)
    {
        GameStringTableComboID Popup_Description = null;

        if (SuitObject.EquippedSuit == ESuitType.ST_Default)
        {
            Popup_Description = new GameStringTableComboID("Default.Suit.Attach.NoSlot");
        }
        else
        {
            switch (slotType)
            {
                case EAttachmentSlotType.Head:
                    Popup_Description = new GameStringTableComboID("Locked.Attach.Slot.Head");
                    break;
                case EAttachmentSlotType.Shoulder:
                    Popup_Description = new GameStringTableComboID("Locked.Attach.Slot.Shoulder");
                    break;
                case EAttachmentSlotType.Chest:
                    Popup_Description = new GameStringTableComboID("Locked.Attach.Slot.Chest");
                    break;
                default:
                    // Program and any other slot fall through here, and the string key is built
                    // from the enum name, so Program gives Locked.Attach.Slot.Program. Renaming an
                    // enum value changes the key looked up.
                    Popup_Description = new GameStringTableComboID("Locked.Attach.Slot." + slotType.ToString());
                    break;
            }
        }


        GameStringTableComboID Popup_Title = new GameStringTableComboID("Locked.Attach.Slot.Popup.Title");

        HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsOK(
                      null,
                      Popup_Title.ResolveToString(),
                      Popup_Description.ResolveToString(),
                      null, //button caption
                      true, //show close
                      true);  //pause
    }

    #endregion


    #region local helpers

    /// <summary>
    /// Nulls every cached widget reference. LinkToMenuElements only fills fields that are null, so
    /// clearing them makes the next ShowMenu bind to the new instance and not the one being
    /// destroyed. It also drops the profile and suit and resets the money cache so Update rewrites
    /// the label.
    /// </summary>
    protected void CleanMenuLinks()
    {
        Menu_Root = null;

        Label_Dyn_BasicSuitName = null;
        Label_Dyn_JuggernautSuitName = null;
        Label_Dyn_GuardianSuitName = null;

        Label_Dyn_ProgramChargesCount = null;

        Label_MoneyDisplayAmount = null;

        Btn_Clear_SuitAttachSlotHead = null;
        Btn_Clear_SuitAttachSlotShoulder = null;
        Btn_Clear_SuitAttachSlotChest = null;
        Btn_Clear_SuitAttachSlotProgram = null;

        ProgressBar_Juggernaut = null;
        ProgressBar_Guardian = null;

        AllItemsScrollGrid = null;

        // List items are cleaned up before the list is cleared, matching the teardown done when
        // the list is repopulated.
        foreach (Control_InventoryAttach_ListItem ListItem in ItemsInList)
        {
            if (ListItem != null)
            {
                ListItem.CleanUpInventoryAttachmentListItem();
            }
        }
        ItemsInList.Clear();

        PlayerProfile = null;

        SuitObject = null;
        SuitObjectSet = false;

        CachedMoney = -1;
    }

    /// <summary>
    /// The attach result is only logged. The menu is refreshed whether or not the item was
    /// accepted, so the displayed loadout always matches SuitObject.
    /// </summary>
    public void ButtonPressHandler_EquipInventoryAttachment(Control_InventoryAttach_ListItem requestor)
    {
        if (requestor != null && requestor.UnifiedItemData != null)
        {
            bool IsValidAttachment = false;
            IsValidAttachment = SuitObject.TryAttachInventoryToSuit(requestor.UnifiedItemData);

            Debug.Log("Attached new inventory:" + IsValidAttachment);
            UpdateAllSuitDynamicElementsForMenu();
        }
    }

    public void ButtonPressHandler_ShowInventoryInfo(Control_InventoryAttach_ListItem requestor)
    {
        if (requestor != null && requestor.UnifiedItemData != null)
        {
            ShowUnifiedInventoryItemDescription(requestor.UnifiedItemData, true);
        }
    }

    /// <summary>
    /// A null item shows nothing. The flag picks between the unlocked and locked description, and
    /// the callers in this class always pass true.
    /// </summary>
    protected void ShowUnifiedInventoryItemDescription(UnifiedInventoryConfigDataContainer invData, bool showUnlockedDesc)
    {
        if (invData != null)
        {
            string Title = invData.InvName.ResolveToString();

            string Desc = null;
            if (showUnlockedDesc)
            {
                Desc = invData.InvUnlockedItemDescription.ResolveToString();
            }
            else
            {
                Desc = invData.InvLockedItemDescription.ResolveToString();
            }

            HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsOK(
                    null,
                    Title,
                    Desc,
                    null, //button caption
                    true, //show close
                    true);  //pause
        }
    }
    #endregion


    #region handlers

    //handler for when the 'select default suit' button is pressed
    public void TrySelectDefaultSuit()
    {
        ChangeSuitAndSaveLastEquippedIfSuccessful(ESuitType.ST_Default, true);

        UpdateAllSuitDynamicElementsForMenu();
    }

    //handler for when the 'select juggernaut' button is pressed
    public void TrySelectJuggernautSuit()
    {
        ChangeSuitAndSaveLastEquippedIfSuccessful(ESuitType.ST_Juggernaut, true);

        UpdateAllSuitDynamicElementsForMenu();
    }

    //handler for when the 'select guardian' button is pressed
    public void TrySelectGuardianSuit()
    {
        ChangeSuitAndSaveLastEquippedIfSuccessful(ESuitType.ST_Guardian, true);

        UpdateAllSuitDynamicElementsForMenu();
    }

    //show the info popup for the default suit
    public void ShowDefaultSuitInfo()
    {
        ESuitType TypeForSummary = ESuitType.ST_Default;

        string Title = new GameStringTableComboID(EGameStringTableID.SuitNameDefault).ResolveToString();
        string UnlockedStatus = SuitInvHelpers.GetSuitDetailedInfoOrLockedStringForSuitType(TypeForSummary, GetThePlayerProfile());

        HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsOK(
                  null,
                  Title,
                  UnlockedStatus,
                  null, //button caption
                  true, //show close
                  true);  //pause
    }

    //show the info popup for the juggernaut suit
    public void ShowJuggernautSuitInfo()
    {
        ESuitType TypeForSummary = ESuitType.ST_Juggernaut;

        string Title = new GameStringTableComboID(EGameStringTableID.SuitNameJuggernaut).ResolveToString();
        string UnlockedStatus = SuitInvHelpers.GetSuitDetailedInfoOrLockedStringForSuitType(TypeForSummary, GetThePlayerProfile());

        HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsOK(
                  null,
                  Title,
                  UnlockedStatus,
                  null, //button caption
                  true, //show close
                  true);  //pause
    }

    //show the info popup for the guardian suit
    public void ShowGuardianSuitInfo()
    {
        ESuitType TypeForSummary = ESuitType.ST_Guardian;

        string Title = new GameStringTableComboID(EGameStringTableID.SuitNameGuardian).ResolveToString();
        string UnlockedStatus = SuitInvHelpers.GetSuitDetailedInfoOrLockedStringForSuitType(TypeForSummary, GetThePlayerProfile());

        HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsOK(
                  null,
                  Title,
                  UnlockedStatus,
                  null, //button caption
                  true, //show close
                  true);  //pause
    }

    //handler for when the 'open store' button is pressed
    public void OpenStoreMenu()
    {
        // The store can only be opened from the scene with this exact name. Elsewhere the press is
        // logged as a warning and ignored.
        if(Application.loadedLevelName == "MainframeSelectionScene")
        {
            // The coroutine is started by its method name as a string, so renaming
            // OpenStoreMenuInMainframeSceneAfterOneFrame without updating this string would stop
            // the store from opening.
            StartCoroutine("OpenStoreMenuInMainframeSceneAfterOneFrame");
        }
        else
        {
            Debug.LogWarning("Doesn't support opening the store menu from the inventory page in non MainframeSelectionScene scenes");
        }
    }

    IEnumerator OpenStoreMenuInMainframeSceneAfterOneFrame()
    {
        // Waits one frame before closing this menu and asking the mainframe controller to open the
        // store.
        yield return null;

        //close the current menu and open the store for the player
        CloseMenu();

        //HACK, find the mainframe menu controller to open the store for us
        MainframeMenuController menucontroller = GameObject.FindObjectOfType<MainframeMenuController>();

        menucontroller.OpenStore();
    }

    

    #endregion


    #region menu setup and runtime refreshing

    
    /// <summary>
    /// Rebuilds the scrolling list from scratch. The old controls are cleaned up and the grid's
    /// children destroyed before new ones are spawned from the prefab found under the given key. If
    /// the signed-in player's inventory data can't be read, the list stays empty, yet the menu is
    /// still marked as initialized.
    /// </summary>
    protected void PopulateAllListItemsAttachInventory()
    {
        GameObjRefHolder MenuGameObjRefs = Menu_Root.GetComponent<GameObjRefHolder>();
        GameObject PrefabToUse = null;
        MenuGameObjRefs.GetReferenceFromStringKey("prefab.inventory.attach.scroll.container", ref PrefabToUse);


        foreach (Control_InventoryAttach_ListItem ExistingListItem in ItemsInList)
        {
            if (ExistingListItem != null)
            {
                ExistingListItem.CleanUpInventoryAttachmentListItem();
            }
        }


        ItemsInList.Clear();

        //kill all existing jobs, lets us dynamically update this list
        NGUIHelpers.DestroyAllChildren(AllItemsScrollGrid.gameObject, true);


        PlayerInventorySavedData PlayerData;
        if (GetThePlayerProfile().GetPlayerInventoryDataForSignedInPlayer(out PlayerData))
        {
            // The first pass adds only unlocked programs. Items with no saved data are skipped as
            // well.
            foreach (UnifiedInventoryConfigDataContainer AttachProg in HACK_UnifiedInventoryConfigData.PrefabInstance.InventoryConfigData)
            {
                if (AttachProg == null || AttachProg.InvID == EInventoryID.INVALID)
                {
                    continue;
                }


                if (AttachProg.IsProgram() == false)
                {
                    continue;
                }

                InventorySavedDataBase OutInvDataItemResult;
                if (PlayerData.GetInventorySavedDataForID(AttachProg.InvID, out OutInvDataItemResult))
                {
                    if (OutInvDataItemResult.Unlocked == false)
                    {
                        continue;
                    }

                    //spawn a control for the unlocked program
                    CreateListItemForAttachmentInventory(AttachProg, PrefabToUse, false);
                }
            }


            //next crawl the setup and create for everything that is an attach piece, that way programs are always on top
            foreach (UnifiedInventoryConfigDataContainer AttachPiece in HACK_UnifiedInventoryConfigData.PrefabInstance.InventoryConfigData)
            {
                if (AttachPiece == null || AttachPiece.InvID == EInventoryID.INVALID)
                {
                    continue;
                }


                if (AttachPiece.IsProgram() == true)
                {
                    continue;
                }

                InventorySavedDataBase OutInvDataItemResult;
                if (PlayerData.GetInventorySavedDataForID(AttachPiece.InvID, out OutInvDataItemResult))
                {
                    if(OutInvDataItemResult.Unlocked == false)
                    {
                        continue;
                    }

                    // The second pass adds non-program pieces, and these also need at least one
                    // charge. An unlocked piece at 0 charges is left out of the list.
                    if (OutInvDataItemResult.Charges <= 0)
                    {
                        continue;
                    }

                    //spawn a control for the unlocked attach piece that still has charges
                    CreateListItemForAttachmentInventory(AttachPiece, PrefabToUse, false);
                }
            }

            // Repositioned once after both passes, since each item is added with callReposition
            // false to avoid re-laying out the grid per item.
            AllItemsScrollGrid.Reposition();
        }

        InitializedAttachInventory = true;
    }

    /// <summary>
    /// Each new control is given this menu and its config, and it is tracked in ItemsInList so
    /// refresh and teardown can reach it. Invalid or null configs spawn nothing and only log a
    /// warning.
    /// </summary>
    private void CreateListItemForAttachmentInventory(UnifiedInventoryConfigDataContainer invConfig, GameObject listPrefabToUse, bool callReposition)
    {
        if (invConfig != null && invConfig.InvID != EInventoryID.INVALID)
        {
            GameObject NewBuyItem = NGUITools.AddChild(AllItemsScrollGrid.gameObject, listPrefabToUse);
            Control_InventoryAttach_ListItem BuyItem = NewBuyItem.GetComponent<Control_InventoryAttach_ListItem>();

            BuyItem.SetupNewInventoryAttachmentListItem(this, invConfig);

            ItemsInList.Add(BuyItem);

            if (callReposition)
            {
                AllItemsScrollGrid.Reposition();
            }
        }
        else
        {
            Debug.LogWarning("Tried to add store item to attachment category that's null or invalid inv ID");
        }
    }

    /// <summary>
    /// Pushes the current saved state of each listed item into its control. Items with no saved
    /// data keep their previous look. The grid is repositioned even when the player's data can't be
    /// read.
    /// </summary>
    private void UpdateAllItemScrollListItemStates()
    {
        PlayerInventorySavedData PlayerData;

        if (GetThePlayerProfile().GetPlayerInventoryDataForSignedInPlayer(out PlayerData))
        {
            foreach (Control_InventoryAttach_ListItem i in ItemsInList)
            {
                InventorySavedDataBase OutInvDataItemResult;
                if (PlayerData.GetInventorySavedDataForID(i.UnifiedItemData.InvID, out OutInvDataItemResult))
                {
                    i.SetVisualStateInventoryAttachItem(i.UnifiedItemData, OutInvDataItemResult, GetThePlayerProfile());
                }
            }
        }


        AllItemsScrollGrid.Reposition();
    }


    /// <summary>
    /// Does nothing if an instance already exists. If no prefab is assigned, it looks one up by
    /// menu type. If that lookup fails, Menu_Root stays null.
    /// </summary>
    protected void CreateMenu()
    {
        if (Menu_Root == null)
        {
            //the prefab wasn't set, lets try and find one from the ref store
            if (Menu_Prefab == null)
            {
                MenuPrefabRefHolder aref = FindObjectOfType<MenuPrefabRefHolder>();
                GameObject OutMenuItem = null;
                if (aref.GetMenuPrefabForMenu(EMenuType.InventoryAndSuits, out OutMenuItem, true))
                {
                    Menu_Prefab = OutMenuItem;
                }
                else
                {
                    Debug.LogError("Failed to find menu prefab for menu type:" + EMenuType.InventoryAndSuits);
                }

            }


            //now instantiate it under the ui root
            if (Menu_Prefab != null)
            {
                UIRoot Root = NGUIHelpers.GetFirstUIRoot();
                // The instance is parented under the first UI root found, so it lives in that
                // root's hierarchy rather than under this component.
                Menu_Root = NGUITools.AddChild(Root.gameObject, Menu_Prefab);
            }
        }
    }

    /// <summary>
    /// Each widget is fetched by a string key from the instance's reference holder. The keys must
    /// match those set on the prefab, and fields that already hold a value are left untouched.
    /// </summary>
    protected void LinkToMenuElements()
    {
        GameObjRefHolder MenuGameObjRefs = Menu_Root.GetComponent<GameObjRefHolder>();

        if(Label_Dyn_BasicSuitName == null)
        {
            Label_Dyn_BasicSuitName = MenuGameObjRefs.GetComponentFromRefGameObject<UILabel>("label.dyn.suit.basic");
        }

        if (Label_Dyn_JuggernautSuitName == null)
        {
            Label_Dyn_JuggernautSuitName = MenuGameObjRefs.GetComponentFromRefGameObject<UILabel>("label.dyn.suit.juggernaut");
        }

        if (Label_Dyn_GuardianSuitName == null)
        {
             Label_Dyn_GuardianSuitName = MenuGameObjRefs.GetComponentFromRefGameObject<UILabel>("label.dyn.suit.guardian");
        }

        if (Label_MoneyDisplayAmount == null)
        {
            Label_MoneyDisplayAmount = MenuGameObjRefs.GetComponentFromRefGameObject<UILabel>("label.money.display.amount");
        }

        if (Btn_Clear_SuitAttachSlotHead == null)
        {
            Btn_Clear_SuitAttachSlotHead = MenuGameObjRefs.GetComponentFromRefGameObject<UIButton>("btn.clear.suit.attach.slot.head");
        }

        if (Btn_Clear_SuitAttachSlotShoulder == null)
        {
            Btn_Clear_SuitAttachSlotShoulder = MenuGameObjRefs.GetComponentFromRefGameObject<UIButton>("btn.clear.suit.attach.slot.shoulder");
        }

        if (Btn_Clear_SuitAttachSlotChest == null)
        {
            Btn_Clear_SuitAttachSlotChest = MenuGameObjRefs.GetComponentFromRefGameObject<UIButton>("btn.clear.suit.attach.slot.chest");
        }

        if (Btn_Clear_SuitAttachSlotProgram == null)
        {
            Btn_Clear_SuitAttachSlotProgram = MenuGameObjRefs.GetComponentFromRefGameObject<UIButton>("btn.clear.suit.attach.slot.program");
        }



        if (AllItemsScrollGrid == null)
        {
            AllItemsScrollGrid = MenuGameObjRefs.GetComponentFromRefGameObject<UIGrid>("grid.inventory.attach.scroll");
        }
        


        if (ProgressBar_Juggernaut == null)
        {
            ProgressBar_Juggernaut = MenuGameObjRefs.GetComponentFromRefGameObject<UIProgressBar>("progress.bar.juggernaut");
        }

        if (ProgressBar_Guardian == null)
        {
            ProgressBar_Guardian = MenuGameObjRefs.GetComponentFromRefGameObject<UIProgressBar>("progress.bar.guardian");
        }

        if(Label_Dyn_ProgramChargesCount == null)
        {
            Label_Dyn_ProgramChargesCount = MenuGameObjRefs.GetComponentFromRefGameObject<UILabel>("label.dyn.program.slot.charges.count");
        }
    }

    #endregion


    #region API

    /// <summary>
    /// Returns the live instance. After CloseMenu with destruction enabled this is null.
    /// </summary>
    public GameObject GetMenuRoot()
    {
        return Menu_Root;
    }

    //call this function to close the menu (if ShowMenu caused anything to be spawned, it'll be destroyed here)
    public void CloseMenu()
    {
        // The instance is hidden immediately and destroyed 0.25 seconds later. CleanMenuLinks runs
        // at once, so this logic stops touching the instance before it is gone.
        NGUITools.SetActive(Menu_Root, false);

        if(DestroyOldMenuOnClose == true)
        {
            Destroy(Menu_Root, 0.25f);

            CleanMenuLinks();
        }
    }
    #endregion
}
