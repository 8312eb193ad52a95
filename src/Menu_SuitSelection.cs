/*
 * Sits between a placeholder suit-selection renderer and a PlayerSuitTypeSetupInfo being edited.
 * Showing the menu lazily creates the renderer, passes this component to it through
 * SetSelectionCallbacker, enables it and stores the suit configuration. Getters expose static suit
 * data, slot support, attachment names and program charges, and the ButtonClicked methods forward
 * edits to SuitObject. Several members dereference SuitObject without a null check, so
 * ShowSuitSelectionMenu with a non-null configuration must come first. The last handler runs demo
 * actions against the profile singleton and the suit unlock helper.
 */
using UnityEngine;
using System.Collections.Generic;

public class Menu_SuitSelection : CoreMonoBehaviour {

    /// <summary>
    /// Created on first use by GetOrCreateMenu when it is not assigned; hiding only disables it and
    /// never destroys it.
    /// </summary>
    public PlaceholderSuitMenuRender placeholderGUI;
    private bool ShowingMenu;

    /// <summary>
    /// Null until ShowSuitSelectionMenu sets it. Getters with a null check then fall back to
    /// defaults, zero or false, while HasProgramAttachmentEquipped, GetProgramAttachmentName and
    /// ButtonClicked dereference it directly.
    /// </summary>
    public PlayerSuitTypeSetupInfo SuitObject;
    public bool SuitObjectSet;


	public Menu_SuitSelection(){}

    /// <summary>
    /// The renderer lives on its own new GameObject, separate from this one, and is built with the
    /// component attached so GetComponent finds it immediately.
    /// </summary>
    protected PlaceholderSuitMenuRender GetOrCreateMenu()
    {
        if (placeholderGUI == null)
        {
            GameObject go = new GameObject("zPlaceholderSuitMenuRenderGO", typeof(PlaceholderSuitMenuRender));            
            placeholderGUI = go.GetComponent<PlaceholderSuitMenuRender>();
        }
        return placeholderGUI;
    }

    public void ShowSuitSelectionMenu(PlayerSuitTypeSetupInfo suitConfig)
    {
        // The renderer is given this component and enabled on every show. The passed configuration
        // replaces any earlier one, and a null configuration leaves the null-checked getters on
        // their defaults.
        GetOrCreateMenu().SetSelectionCallbacker(this);
        GetOrCreateMenu().enabled = true;
        ShowingMenu = true;
        SuitObject = suitConfig;
        SuitObjectSet = true;

    }

    public void HideSuitSelectionMenu()
    {

        // Only disables the renderer and clears the flag; SuitObject stays assigned.
        GetOrCreateMenu().enabled = false;
        ShowingMenu = false;

    }

    public bool IsShowingMenu()
    {
        return ShowingMenu;
    }

    /// <summary>
    /// Falls back to the table's default suit data when no configuration is set, so the slot query
    /// below always has static data to read.
    /// </summary>
    public SuitStaticData GetStaticDataForCurrentSelectedSuit()
    {
        
        SuitStaticData staticData = null;
        if (SuitObject != null)
        {
            staticData = SuitObject.GetEquippedSuitStaticData();
        }
        else
        {
            staticData = SuitStaticDataTable.Data.GetDefaultSuitStaticData();
        }

        return staticData;
    }

    /// <summary>
    /// No null check: this needs a non-null SuitObject from ShowSuitSelectionMenu.
    /// </summary>
    public bool HasProgramAttachmentEquipped()
    {
        return SuitObject.HasValidProgramAttachment();
    }

    public string GetProgramAttachmentName()
    {
        if (SuitObject.HasValidProgramAttachment())
        {
            return SuitObject.ProgramAttachment.GetInvData().InvName.ResolveToString();
        }
        return "No Program";
    }
    /// <summary>
    /// Returns 0 when no suit configuration is set.
    /// </summary>
    public int GetCurrentProgramChargeCount()
    {
        int count = 0;
        if (SuitObject != null)
        {
            count = SuitObject.GetEquippedProgramAttachmentChargeCount();
        }
        return count;
    }    
    /// <summary>
    /// Slot support comes from the suit's static data, not from what is equipped. Any slot other
    /// than Head, Shoulder or Chest, such as Program, logs a warning and reports false.
    /// </summary>
    public bool CurrentSelectedSuitHasAttachmentSlot(EAttachmentSlotType slot)
    {
        bool supportsSlot = false;
        SuitStaticData suitData = GetStaticDataForCurrentSelectedSuit();
        switch (slot)
        {
            case EAttachmentSlotType.Head:
                supportsSlot = suitData.HasHeadAttachmentSlot;
                break;
            case EAttachmentSlotType.Shoulder:
                supportsSlot = suitData.HasShoulderAttachmentSlot;
                break;
            case EAttachmentSlotType.Chest:
                supportsSlot = suitData.HasChestAttachmentSlot;
                break;
            default:
                Debug.LogWarning("Checked for suit attachment slot with unsupported slot type " + slot);
                supportsSlot = false;
                break;
        }
        return supportsSlot;
    }

    public bool HasAttachmentInSlot(EAttachmentSlotType slot)
    {
        bool suitHasAttachmentInThisSlot = false;
        if (SuitObject != null)
        {
            suitHasAttachmentInThisSlot = SuitObject.SuitHasAttachmentInAttachmentSlot(slot);
        }
        return suitHasAttachmentInThisSlot;
    }

    /// <summary>
    /// Works like a TryGet: with no configuration, invData is null and the result is false;
    /// otherwise both come from SuitObject.
    /// </summary>
    public bool GetAttachmentInSlotUnifiedInvData(EAttachmentSlotType slot, out UnifiedInventoryConfigDataContainer invData)
    {
        bool retrievedSlotInvData = false;
        invData = null;
        if (SuitObject != null)
        {
           retrievedSlotInvData = SuitObject.GetAttachmentInSlotUnifiedInvData(slot, out invData);
        }
        return retrievedSlotInvData;
    }

    /// <summary>
    /// Returns the resolved display name, or the literal Empty when the slot lookup fails.
    /// </summary>
    public string GetAttachmentNameInSlot(EAttachmentSlotType slot)
    {
        UnifiedInventoryConfigDataContainer invData;
        if (GetAttachmentInSlotUnifiedInvData(slot, out invData))
        {
            return invData.InvName.ResolveToString();
        }
        return "Empty";
    }

    public void ButtonClickedProgramSelection(EInventoryID programID)
    {
        
        // Program selection goes through the generic attachment path with the Program slot.
        ButtonClickedSelectAttachment(EAttachmentSlotType.Program, programID);

    }

    public void ButtonClickedRemoveProgramSelection()
    {
        ButtonClickedRemoveAttachmentFromSlot(EAttachmentSlotType.Program);        
    }

    public void ButtonClickedAddChargeToSelectedProgram()
    {
        // Expects a MainframeMenuController on this same GameObject, because GetComponent searches
        // only here.
        GetComponent<MainframeMenuController>().AddChargeToSelectedProgram();
    }


    public void ButtonClickedSelectAttachment(EAttachmentSlotType slot, EInventoryID attachUnifiedID)
    {
        // Silently does nothing when no suit configuration is set.
        if (SuitObject != null)
            SuitObject.CheckAvailabilityAndLoadAttachmentInSlotByInventoryID(slot, attachUnifiedID, true);
    }


    public void ButtonClickedRemoveAttachmentFromSlot(EAttachmentSlotType slot)
    {
        if (SuitObject != null)
            SuitObject.RemoveAttachmentFromSlot(slot);
    }
    //demo menu stuff below

    public void ButtonClicked(ESuitType suitType, int actionID)
    {
        // Logs the table's highest level and the player's unlocked level for the suit. actionID
        // then picks a demo action: 0 equips the suit if the profile can use it, 1 unlocks it, 2
        // grants the next level through a debug helper, and 3 hides the menu. Any other value only
        // logs.
        Debug.Log("Highest static data level for:" + suitType.ToString() + " " + SuitStaticDataTable.Data.GetHighestLevelForSuitType(suitType) + " unlocked level " + HACK_SuitUnlockHelper.GetSuitTypeCurrentLevelForPlayer(suitType, HACK_ProfileManagerSingleton.Instance));
        if (actionID == 0)
        {
            if (HACK_SuitUnlockHelper.IsSuitTypeAvailableForUse(suitType, HACK_ProfileManagerSingleton.Instance))
            {
                Debug.Log("can use suit selected:" + suitType.ToString());
                bool successChange = SuitObject.ChangeSuitToType(suitType, HACK_ProfileManagerSingleton.Instance);//takes into account higher levels

                // The suit is saved to the profile only when the change succeeded.
                if (successChange)
                    HACK_ProfileManagerSingleton.Instance.SaveLastEquippedSuit(suitType);
            }
            else
            {
                Debug.Log("cannot use suit selected:" + suitType.ToString());
            }
        }
        else if (actionID == 1)
        {
            ESuitUnlockResult unlockResult = HACK_SuitUnlockHelper.UnlockSuitTypeForPlayerUse(suitType, HACK_ProfileManagerSingleton.Instance);
            Debug.Log("unlockResult "+ unlockResult);
        }
        else if (actionID == 2)
        {


            NextSuitLevelPlayerSummary levelSummary;
            bool gotNextSuitInfo = HACK_SuitUnlockHelper.GetNextSuitLevelPlayerInfo(suitType,HACK_ProfileManagerSingleton.Instance,out levelSummary);
            Debug.Log("next suit success:" + gotNextSuitInfo + " locked:" + levelSummary.SuitTypeLockedToPlayer + " can lvl:" + levelSummary.HigherLevelExists + " next level available:" + levelSummary.NextHigherLevelSuitLevel);
            List<RewardAndUnlockTranscript> givenRewardsThisInstance = new List<RewardAndUnlockTranscript>();
            uint returnLevelAchieved = 0;            
            ESuitLevelIncreaseResult levelIncreaseResult = HACK_SuitUnlockHelper.DEBUG_GivePlayerNextHigherSuitTypeLevel(suitType, HACK_ProfileManagerSingleton.Instance, out returnLevelAchieved,true, givenRewardsThisInstance);
            // Runs after the debug grant has changed the profile, so SuitObject is refreshed from
            // the profile's new level.
            SuitObject.UpdateSuitLevelForSuitType(HACK_ProfileManagerSingleton.Instance);
            Debug.Log("suit level increase result:" + levelIncreaseResult + " newlevel " + returnLevelAchieved);
        }
        else if (actionID == 3)
        {
            HideSuitSelectionMenu();
        }
    }

}
