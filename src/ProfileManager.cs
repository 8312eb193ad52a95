/*
 * Keeps at most one signed-in player profile in memory and stores it in PlayerPrefs as a string
 * under a per-slot key. Signing in through SignIntoProfile, HACK_LoadDevProfile or HACK_LoadSlot1
 * sets ProfileData and ProfileLoadedSlot together, and signing out clears both. Most getters and
 * setters first check IsProfileLoaded and otherwise return a fallback such as 0, false, null or
 * ST_Default. Game results, purchases, inventory, tutorial and story flags are written into
 * ProfileData. A few paths write the slot at once through SaveSignedInProfile, while the rest stay
 * in memory until a later save such as the one on application pause.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// Its state is ProfileData plus ProfileLoadedSlot, and every read or write of profile data below
/// goes through that pair.
/// </summary>
public class ProfileManager : CoreMonoBehaviour
{
    /// <summary>
    /// Hidden from the inspector. In this class only SaveLastEquippedSuit changes it, by
    /// incrementing it, so it acts as a change counter rather than a true/false flag.
    /// </summary>
    [HideInInspector]
    public int ProfileDataIsDirty; //used to cause us to save the profile data. Don't set directly

	//Encrypted properly or not that is the question- I don't think I care at the moment.
    static private readonly string ProfileSlotDevTestKey = "devprofileplayerkey";
    /// <summary>
    /// These four strings are the PlayerPrefs keys that profile strings are stored under, picked by
    /// GetSaveKeyForPlayerProfileSlot. Changing one leaves earlier saves under the old key, where
    /// HasProfileDataInSlot will no longer find them.
    /// </summary>
    static private readonly string ProfileSlot1Key = "adsfjha,sdf&E"; //random letters I just banged out on keyboard and skipped some
    static private readonly string ProfileSlot2Key = "$#2ddf+Nv64))&"; //random letters I just banged out similar to previous one skipped caps letters since unity has a bug with them
    static private readonly string ProfileSlot3Key = "LLDvn^%@_P*Bf"; //random letters I just banged out similar to previous two
    /// <summary>
    /// Null while no profile is signed in. It is only assigned together with ProfileLoadedSlot, so
    /// code that checked IsProfileLoaded can read it.
    /// </summary>
    private ProfileSaveData ProfileData; //the loaded profile data
    /// <summary>
    /// IsProfileLoaded compares this against None, so this field alone decides whether a profile
    /// counts as signed in.
    /// </summary>
    private EPlayerProfileSlot ProfileLoadedSlot; //none if we have no profile loaded	
    //monobehaviour events
    void OnApplicationPause(bool paused) {
        //Let's the profile auto-save whenever it gets minimized in case it didn't somehow change its state
        //don't save in editor, will always save on exit in editor and don't want to spam
        if (!Application.isEditor)
        {
            if (paused && IsProfileLoaded())
            {
                // flushOutputNow is true so PlayerPrefs.Save writes the data out at once; a paused
                // app may be closed without a clean exit.
                bool success = SaveSignedInProfile(true, false);
                if (success)
                {
                    Debug.Log("Saved profile");
                }
                else
                {
                    Debug.LogWarning("Error saving profile, profile data not saved!");
                }
            }
		}
    }
	//Internal
	public bool IsProfileLoaded()
	{
		// Does not look at ProfileData; a None slot means no profile, whatever ProfileData holds.
		return (!ProfileLoadedSlot.Equals(EPlayerProfileSlot.None));
	}
    public EPlayerProfileSlot GetProfileLoadedSlot() { return ProfileLoadedSlot; }
    /////////////////////////////////////////////////////////////////////    
    //get and set stuff based on profile loaded	
    public string GetPlayerName()
    {
        return "Temp";
    }
    public void SetLastMainframeMenuFocusedID(int newID)
    {
        if (IsProfileLoaded())
        {
            // Written only into memory; it persists with the next SaveSignedInProfile call.
            ProfileData.LastMainframeMenuMainframeID = newID;
        }
    }
    public int GetLastMainframeMenuFocusedID()
    {
        // Menus get 0 when no profile is loaded.
        int returnVal = 0;
        if (IsProfileLoaded())
        {
            returnVal = ProfileData.LastMainframeMenuMainframeID;
        }
        return returnVal;
    }
    public int GetMoney()
    {
        if (IsProfileLoaded())
        {
            return ProfileData.PlayerInventory.CurrentGameMoney;
        }
        return 0;
    }
    //use this for debug give money i guess where you don't care about the money check, not up to caller says result
    public bool DebugGiveMoney(int moneyToGive)
    {
        // A public way into the protected GiveMoney, which returns false when no profile is
        // loaded. The money is not saved here.
        bool moneyGaveSuccess = GiveMoney(moneyToGive);
        return moneyGaveSuccess;
    }
    protected bool GiveMoney(int moneyToGive)
    {
        bool success = false;
        if (IsProfileLoaded())
        {
            // The inventory decides whether the amount is accepted. The change stays in memory
            // until a later save.
            success = ProfileData.PlayerInventory.GiveMoney(moneyToGive);
        }
        return success;
    }
    //returns true if you had enough money
    public bool DeductMoney(int amountToDeduct)
    {
        bool success = false;
        if (IsProfileLoaded())
        {
            // False both when no profile is loaded and when the inventory refuses the deduction.
            success = ProfileData.PlayerInventory.DeductMoney(amountToDeduct);
        }
        return success;
    }
    public bool IsRewardPathUnlocked(int rewardPathID)
    {
        bool isUnlocked = false;
        if (IsProfileLoaded())
        {
            // IDs that fail RewardPaths.IsValidRewardPathID log an error and count as locked.
            // Valid IDs are unlocked only if they are in RewardPathsUnlocked.
            if (RewardPaths.IsValidRewardPathID(rewardPathID))
            {
                if (ProfileData.RewardPathsUnlocked.Contains(rewardPathID))
                {
                    isUnlocked = true;
                }
            }
            else
            {
                Debug.LogError("Implement support for reward path validation");
            }
        }
        return isUnlocked;
    }
    public bool HACK_PurchaseMoneyPaidUnlockForNode(NodeDataContainer node)
    {
        bool success = false;
        if (IsProfileLoaded())
        {

        }
        return success;
    }
    //use this when hacking in unlocking crap
    public bool HACK_PurchaseRewardPathUnlock(int rewardPathID)
    {
        // Prices by ID: 1 costs 200, 2 and 3 cost 300, 4 and 5 cost 1500. For example, with 250
        // money, path 1 passes the check, DeductMoney(200) leaves 50, the path unlocks and the
        // profile is flushed. Path 2 with the same 250 fails its 300 check.
        bool success = false;
        if (IsProfileLoaded())
        {
            if (!IsRewardPathUnlocked(rewardPathID))
            {
                // The ID and money test share one condition. A matching ID with too little money
                // falls through the later branches, whose ID tests fail, and ends at the log at
                // the bottom.
                if (rewardPathID == 1 && GetMoney() >= 200)
                {
                    bool deductSuccess = DeductMoney(200);
                    Debug.Log("deductsuccess " + deductSuccess);
                    if (deductSuccess)
                    {
                        // UnlockRewardPath saves and flushes the profile, which also persists the
                        // deduction made just before.
                        UnlockRewardPath(rewardPathID);
                        success = true;
                    }
                }
                else if (rewardPathID == 2 && GetMoney() >= 300)
                {
                    bool deductSuccess = DeductMoney(300);
                    Debug.Log("deductsuccess " + deductSuccess);
                    if (deductSuccess)
                    {
                        UnlockRewardPath(rewardPathID);
                        success = true;
                    }
                }
                else if (rewardPathID == 3 && GetMoney() >= 300)
                {
                    bool deductSuccess = DeductMoney(300);
                    Debug.Log("deductsuccess " + deductSuccess);
                    if (deductSuccess)
                    {
                        UnlockRewardPath(rewardPathID);
                        success = true;
                    }
                }
                else if (rewardPathID == 4 && GetMoney() >= 1500)
                {
                    bool deductSuccess = DeductMoney(1500);
                    Debug.Log("deductsuccess " + deductSuccess);
                    if (deductSuccess)
                    {
                        UnlockRewardPath(rewardPathID);
                        success = true;
                    }
                }
                else if (rewardPathID == 5 && GetMoney() >= 1500)
                {
                    bool deductSuccess = DeductMoney(1500);
                    Debug.Log("deductsuccess " + deductSuccess);
                    if (deductSuccess)
                    {
                        UnlockRewardPath(rewardPathID);
                        success = true;
                    }
                }
                else
                {
                    // Reached both for too little money and for any ID other than 1 to 5. In that
                    // case no money is taken.
                    Debug.Log("Tried to purchase reward path:" + rewardPathID + " unlock without enough money:" + GetMoney());
                }
            }
            else
            {
                // An already unlocked path returns false without touching money.
                Debug.LogWarning("Tried to purchase reward path unlock for reward path already purchased " + rewardPathID);
            }
        }
        return success;
    }
    /// <summary>
    /// Adds the ID at most once. A repeat logs a warning but still returns true, and the flushed
    /// save happens only when the list actually changed.
    /// </summary>
    private bool UnlockRewardPath(int rewardPathID)
    {
        bool success = false;
        if (IsProfileLoaded())
        {
            if (RewardPaths.IsValidRewardPathID(rewardPathID))
            {
                if (!ProfileData.RewardPathsUnlocked.Contains(rewardPathID))
                {
                    ProfileData.RewardPathsUnlocked.Add(rewardPathID);
                    SaveSignedInProfile(true);
                }
                else
                {
                    Debug.LogWarning("Unlocked reward path which was already unlocked " + rewardPathID);
                }
                success = true;
            }
            else
            {
                Debug.LogError("Implement support for reward path validation");
            }
        }
        return success;
    }
    //Save load profiles stuff
    protected static bool GetSaveKeyForPlayerProfileSlot(EPlayerProfileSlot slotType, out string saveKey)
    {
        // None and any other slot not listed fall to the default branch: the key is null and the
        // result false.
        bool success = true;
        switch (slotType)
        {
            case EPlayerProfileSlot.SlotDevTest:
                saveKey = ProfileSlotDevTestKey;
                break;
            case EPlayerProfileSlot.Slot1:
                saveKey = ProfileSlot1Key;
                break;
            case EPlayerProfileSlot.Slot2:
                saveKey = ProfileSlot2Key;
                break;
            case EPlayerProfileSlot.Slot3:
                saveKey = ProfileSlot3Key;
                break;
            default:
                Debug.LogError("Tried to GetSaveKeyForPlayerProfileSlot() non-existant key for slot " + slotType);
                saveKey = null;
                success = false;
                break;
        }
        //incredibly important that it not be encrypted or any save editor becomes functionally useless		
        return success;
    }
    public static bool HasProfileDataInSlot(EPlayerProfileSlot checkslot)
    {
        bool expectedToExistOutcome = true;
        string playerPrefKey;
        if (GetSaveKeyForPlayerProfileSlot(checkslot, out playerPrefKey))
        {
            // Comparing with true reduces this to PlayerPrefs.HasKey. A key holding an empty
            // string still counts as present, although LoadProfileDataFromSlot later rejects it.
            return (PlayerPrefs.HasKey(playerPrefKey) == expectedToExistOutcome);
        }
        // Slots with no key, such as None, return false without querying PlayerPrefs.
        return false;
    }

    //this is a general utility method, to load profile data into a profile data object from the standard data save location for the profile slot
    public static bool LoadProfileDataFromSlot(EPlayerProfileSlot slot, out ProfileSaveData loadedProfile)
    {
        // Static and free of manager state: it only reads the slot. loadedProfile stays null on
        // each of the three logged failures.
        bool success = false;
        loadedProfile = null;

        string playerPrefKey;
        if (GetSaveKeyForPlayerProfileSlot(slot, out playerPrefKey))
        {
            //not encrypted
            string saveStr = PlayerPrefs.GetString(playerPrefKey, null);
            // A missing key gives the null default, and an empty stored string is treated the same
            // way.
            if (!String.IsNullOrEmpty(saveStr))
            {
                ProfileSaveData newParsedSaveData = null;
                if (ProfileSaveData.TryLoadProfileSaveDataFromString(saveStr, out newParsedSaveData))
                {
                    loadedProfile = newParsedSaveData;
                    success = true;
                }
                else
                {
                    // Only a parse failure is reported to analytics; a missing slot or a missing
                    // key is only logged.
                    ManagerAnalyticsSystem.GetManager().LogEvent(EAnalyticEvent.ProfileFailedLoad);
                    Debug.LogError("failure loading profile data from string");
                }
            }
            else
            {
                Debug.LogError("No profile data exists in slot " + slot);
            }
        }
        else
        {
            Debug.LogError("Save profile data not supported for slot " + slot);
        }
        return success;
    }
    //stuff for signing into profiles and saving/setting them up
    public bool SaveSignedInProfile(bool flushOutputNow, bool printSaveString = true)
    {
        // Serializes the whole ProfileData and overwrites the slot's string. PlayerPrefs.SetString
        // alone keeps the value in memory, so with flushOutputNow false it reaches storage only at
        // a later PlayerPrefs.Save or when Unity writes prefs on quit.
        bool success = false;
        if (IsProfileLoaded())
        {
            string playerPrefKey;
            // The return value is not read here. The loaded slot is never None at this point
            // because IsProfileLoaded passed.
            GetSaveKeyForPlayerProfileSlot(ProfileLoadedSlot, out playerPrefKey);

            string saveString;
            if (ProfileSaveData.TrySaveProfileDataToString(ProfileData, out saveString))
            {
                //raw string, do not care, we have other obstacles deterring save editing, Windows makes it too damn easy to place a file and get past confirm
                PlayerPrefs.SetString(playerPrefKey, saveString);

				if (flushOutputNow)
                {
                    PlayerPrefs.Save();
                }
                if (printSaveString)
                {
                    // printSaveString defaults to true, so callers that pass only flushOutputNow
                    // log the full save string.
                    Debug.Log("Saved dev string " + saveString);
                }
                success = true;
            }
            else
            {
                Debug.LogError("Failed to save the profile data to string form");
            }
        }
        else
        {
            Debug.LogWarning("Couldn't save signed in profile because not signed into a profile");
        }
        return success;
    }
    private bool IsValidProfileSlot(EPlayerProfileSlot slot)
    {
        return (!slot.Equals(EPlayerProfileSlot.None));
    }
    private bool SignIntoProfile(EPlayerProfileSlot slot)
    {
        bool success = false;
        // Refuses while any profile is loaded, so callers must sign out first. The outgoing
        // profile is not saved here.
        if (!IsProfileLoaded())
        {
            if (IsValidProfileSlot(slot))
            {
                ProfileSaveData newSignInProfile = null;
                // ProfileData and ProfileLoadedSlot change only when loading succeeds. A failed
                // load leaves the manager signed out.
                if (LoadProfileDataFromSlot(slot, out newSignInProfile))
                {
                    //we don't save the outgoing profile here, that is up to the exit to title which should be done in most cases, otherwise
                    //some code could simply iterate across all possible load profile slots and blam blam blam stuff away.
                    ProfileData = newSignInProfile;
                    ProfileLoadedSlot = slot;
                    success = true;
                }
            }
            else
            {
                Debug.LogError("Can't load a profile, invalid profile slot:" + slot);
            }
        }
        else
        {
            Debug.LogError("Can't load a profile while one is already active");
        }
        return success;
    }
    private bool SignOutProfile(bool saveBeforeSignout)
    {
        bool success = false;
        if (IsProfileLoaded())
        {
            // The save must run before the fields are cleared, because SaveSignedInProfile refuses
            // to write once no slot is loaded.
            if (saveBeforeSignout)
            {
                SaveSignedInProfile(true);
            }

            ProfileData = null;
            ProfileLoadedSlot = EPlayerProfileSlot.None;
            success = true;
        }
        // False only when nothing was signed in.
        return success;
    }
    //actual interface to signing into profile
    public void HACK_LoadDevProfile()
    {
        if (!IsProfileLoaded())
        {
            // Without stored data, a fresh profile is created below rather than failing.
            if (HasProfileDataInSlot(EPlayerProfileSlot.SlotDevTest))
            {
                if (SignIntoProfile(EPlayerProfileSlot.SlotDevTest))
                {
                    Debug.Log("HACK_LoadDevProfile() ProfileData loaded " + ProfileData.PlayerName);
                }
                else
                {
                    Debug.LogError("Failed to load dev profile that should have existed");
                }
            }
            else
            {
                // This new profile exists only in memory, and HasProfileDataInSlot stays false for
                // the slot until something calls SaveSignedInProfile.
                ProfileData = ProfileSaveData.CreateNewProfileSaveData();
                ProfileData.PlayerName = "DevProfile";
                ProfileLoadedSlot = EPlayerProfileSlot.SlotDevTest;
                Debug.Log("HACK_LoadDevProfile() new ProfileData created " + ProfileData.PlayerName);
            }
        }
        else
        {
            Debug.Log("HACK_LoadDevProfile() ProfileData already loaded for " + ProfileData.PlayerName);
        }
    }
    public void HACK_LoadSlot1()
    {
        // Same flow as HACK_LoadDevProfile, but for Slot1, with a fresh profile named Slot1Profile
        // when the slot is empty.
        if (!IsProfileLoaded())
        {
            EPlayerProfileSlot slot1= EPlayerProfileSlot.Slot1;
            if (HasProfileDataInSlot(slot1))
            {
                if (SignIntoProfile(slot1))
                {
                    Debug.Log("HACK_LoadSlot1() ProfileData loaded " + ProfileData.PlayerName);
                }
                else
                {
                    Debug.LogError("Failed to load slot 1 profile that should have existed");
                }
            }
            else
            {
                ProfileData = ProfileSaveData.CreateNewProfileSaveData();
                ProfileData.PlayerName = "Slot1Profile";
                ProfileLoadedSlot = slot1;
                Debug.Log("HACK_LoadSlot1() new ProfileData created " + ProfileData.PlayerName);
            }
        }
        else
        {
            Debug.Log("HACK_LoadSlot1() ProfileData already loaded for " + ProfileData.PlayerName);
        }
    }
    public bool HACK_SignIntoProfile(EPlayerProfileSlot slot)
    {
        return false;
    }	
    public bool HACK_SignOutOfProfile()
    {
        // Signs out without saving, so any changes made since the last save are dropped.
        return SignOutProfile(false);
    }
    public void HACK_ResetSignedInProfile()
    {
        if (IsProfileLoaded())
        {
            // Replaces every part of the profile with factory defaults except the name. The
            // flushed save then overwrites the slot's stored string.
            ProfileSaveData newFreshProfile = ProfileSaveData.CreateNewProfileSaveData();
            newFreshProfile.PlayerName = ProfileData.PlayerName; //keeps same name as before, might be cleared in future
			ProfileData = newFreshProfile;
            SaveSignedInProfile(true);
        }
    }
    //Save data tracking stats passes
    public bool HasCompletedMainframeNode(int mainframeID, int nodeID)
    {
        // True only when a profile is loaded, the mainframe/node pair is valid, a progression
        // entry exists and its primary objective is complete. A node with no entry yet counts as
        // not completed.
        bool hasCompletedItEnough = false;
        if (IsProfileLoaded())
        {
            if (MainframesStaticDataTable.Data.IsValidMainframeNodeCombination(mainframeID, nodeID))
            {
                var progressData = ProfileData.MainframeCampaign1.GetProgressionData(mainframeID, nodeID);
                if (progressData != null)
                {
                    if (progressData.PrimaryObjectiveComplete)
                    {
                        hasCompletedItEnough = true;
                    }
                }
            }
        }
        return hasCompletedItEnough;
    }
    public bool HasCompletedMainframeNodeSecondaryObjective(int mainframeID, int nodeID)
    {
        bool hasCompletedItEnough = false;
        if (IsProfileLoaded())
        {
            if (MainframesStaticDataTable.Data.IsValidMainframeNodeCombination(mainframeID, nodeID))
            {
                var progressData = ProfileData.MainframeCampaign1.GetProgressionData(mainframeID, nodeID);
                if (progressData != null)
                {
					// Like HasCompletedMainframeNode, but reads the secondary flag; it does not
					// require the primary objective.
					hasCompletedItEnough = progressData.SecondaryObjectiveComplete;
                }
            }
        }
        return hasCompletedItEnough;
    }
    public int GetNumCompletedSecondaryObjectives()
    {
        int numSecondaryObjectivesCompleted = 0;
        if (IsProfileLoaded())
        {
            // Counts over every stored node entry in MainframeCampaign1. For example, three
            // entries with secondary flags true, false, true give 2.
            for (int i = 0; i < ProfileData.MainframeCampaign1.NodeProgression.Count; i++)
            {
                var progressionData = ProfileData.MainframeCampaign1.NodeProgression[i];
                if (progressionData.SecondaryObjectiveComplete)
                {
                    numSecondaryObjectivesCompleted++;
                }
            }
        }
        return numSecondaryObjectivesCompleted;
    }
    //method name says hack but may be nice way to handle something.  Not obviously infiltrator bad though
    public void DEBUG_HACK_SetNodeToCompleted(int mainframeID, int nodeID)
    {
        if (IsProfileLoaded())
        {
            // Uses ST_Default as the suit and false for the secondary objective. The pair is not
            // validated here beyond SetNodeCompletionForPlayer's mainframeID check, and nothing is
            // saved.
            SetNodeCompletionForPlayer(mainframeID, nodeID, ESuitType.ST_Default, ENodeCompletion.Completed, false);
        }
    }
    //method name says hack but may be nice way to handle something
    public void DEBUG_HACK_SetNodeToNotCompleted(int mainframeID, int nodeID)
    {
        if (IsProfileLoaded())
        {
            if (MainframesStaticDataTable.Data.IsValidMainframeNodeCombination(mainframeID, nodeID))
            {
                // Uses GetProgressionData, not the create variant, so a node without an entry is
                // left as it is rather than being given one.
                var progressData = ProfileData.MainframeCampaign1.GetProgressionData(mainframeID, nodeID);
                if (progressData != null)
                {
                    progressData.PrimaryObjectiveComplete = false;
                    progressData.SecondaryObjectiveComplete = false;
                }
            }
        }
    }
    //method name says hack but may be nice way to handle something
    public void DEBUG_HACK_SetNodeSecondObjToNotCompleted(int mainframeID, int nodeID)
    {
        if (IsProfileLoaded())
        {
            if (MainframesStaticDataTable.Data.IsValidMainframeNodeCombination(mainframeID, nodeID))
            {
                var progressData = ProfileData.MainframeCampaign1.GetProgressionData(mainframeID, nodeID);
                if (progressData != null)
                {
                    // Clears only the secondary flag; the primary completion stays.
                    progressData.SecondaryObjectiveComplete = false;
                }
            }
        }
    }
    public bool RecordMainframeNodeCompletion(int mainframeID, int nodeID, int earnedScore, int earnedMoney, int earnedXP, ESuitType suitUsed, bool nodeCompleted, bool nodeSecondaryCompleted)
    {
        bool saveSuccess = false;
        if (IsProfileLoaded())
        {
            if (MainframesStaticDataTable.Data.IsValidMainframeNodeCombination(mainframeID, nodeID))
            {
                // Order is money first, then completion, then an unflushed save. The return is
                // true once the pair validates, whatever GiveMoney and SaveSignedInProfile return.
                GiveMoney(earnedMoney);

                //set completion for player if no other trumping event happened later.  For the sake of tracking
                SetNodeCompletionForPlayer(mainframeID, nodeID, suitUsed, nodeCompleted ? ENodeCompletion.Completed : ENodeCompletion.Uncompleted, nodeSecondaryCompleted);

                //Save the profile for the player out of paranoia
                SaveSignedInProfile(false);
                saveSuccess = true;
            }
            else
            {
                Debug.LogWarning("invalid mainframe/node ID specified " + mainframeID + " " + nodeID);
            }
        }
        else
        {
            Debug.LogWarning("Tried to save results to non-logged in profile");
        }
        return saveSuccess;
    }

    public bool RecordMainframeNodeCompletionPassTwo(GameManagerStandard.StatsPassRelatedStuffChanged statPassInfo)
    {
        bool saveSuccess = false;
        if (IsProfileLoaded())
        {
            // Zero or negative stat-pass money skips GiveMoney, so it can never deduct money.
            if (statPassInfo.MoneyEarnedFromStatsPass > 0)
            {
                GiveMoney(statPassInfo.MoneyEarnedFromStatsPass);
            }
            //Save the profile for the player out of paranoia
            SaveSignedInProfile(false);
            // True whenever a profile is loaded, regardless of the save's result.
            saveSuccess = true;
        }
        return saveSuccess;
    }

    protected void SetNodeCompletionForPlayer(int mainframeID, int nodeID, ESuitType suitUsed, ENodeCompletion newcompletion, bool secondarycompletion)
    {
        // No IsProfileLoaded check of its own, so callers must make sure a profile is loaded. Only
        // mainframeID is checked, and nodeID is passed on as is.
        if (mainframeID > 0)
        {
            // Unlike GetProgressionData, this creates the entry when none exists, so the first
            // completion of a node adds it to NodeProgression.
            MainframeNodeProgressionSaveData progressData = ProfileData.MainframeCampaign1.GetOrCreateProgressionData(mainframeID, nodeID);
            progressData.SaveCompletionInfoForNode(suitUsed, newcompletion, secondarycompletion);
        }
        else
        {
            Debug.LogError("node completion called for invalid mainframeid:" + mainframeID);
        }
    }
    public bool GetMainframeNodeProgressionSaveDataShallowCopy(out List<MainframeNodeProgressionSaveData> datacopy)
    {
        bool success = false;
        // The list is created before the check, so callers always get a non-null list, which is
        // empty when the result is false.
        datacopy = new List<MainframeNodeProgressionSaveData>();
        if (IsProfileLoaded())
        {
            foreach (var progressionData in ProfileData.MainframeCampaign1.NodeProgression)
            {
                // The returned list is a new list, so adding or removing items never changes the
                // profile's NodeProgression list.
                var copiedOne = progressionData.ShallowCopy();
                datacopy.Add(copiedOne);
            }
            success = true;
        }
        return success;
    }

	//Player Inventory Stuff
	public EInventoryUnlockResult UnlockInventoryItem(EInventoryID unifiedID)
	{
        EInventoryUnlockResult invResult = EInventoryUnlockResult.Failure;
        if (IsProfileLoaded())
		{
            // The inventory decides the result and returns Failure when no profile is loaded. The
            // unlock is not saved here.
            invResult = ProfileData.PlayerInventory.UnlockInventoryItem(unifiedID);
		}
        return invResult;
	}
    //item may or may not actually get charges based on outcome
    public bool GetInventoryUnlockAndCharges(EInventoryID invID, out bool unlocked, out int chargeCount)
    {
        bool success = false;
        unlocked = false;
        chargeCount = 0;
        if (IsProfileLoaded())
        {
            // INVALID returns false silently; any other unknown ID logs a warning. On failure the
            // out values stay false and 0.
            if (invID != EInventoryID.INVALID)
            {
                InventorySavedDataBase savedOne = null;
                if (ProfileData.PlayerInventory.GetInventorySavedDataForID(invID, out savedOne))
                {
                    unlocked = savedOne.Unlocked;
                    chargeCount = savedOne.Charges;
                    success = true;
                }
                else
                {
                    Debug.LogWarning("Unrecognized inventory ID:" + invID);
                }
            }
        }
        return success;
    }
	public bool ModifyInventoryItemChargeCount(EInventoryID uInvID, int changeAmt, out int numApplied)
	{
		bool success = false;
		numApplied = 0;
		if (IsProfileLoaded())
		{
			// numApplied stays 0 without a profile. Otherwise the inventory reports how much of
			// changeAmt it actually applied.
			success = ProfileData.PlayerInventory.ModifyInventoryItemChargeCount(uInvID, changeAmt, out numApplied);
		}
		return success;
	}
    //if you just have one thing not an entire set written in string form get me the data
    public bool GetInventoryItemSavedData(EInventoryID uInvID, out InventorySavedDataBase invData)
    {
        bool success = false;
        invData = null;
        if (IsProfileLoaded())
        {
            // Hands out the stored object itself, so a caller's changes go straight into the
            // profile, as Debug_TryUnlockAndAddChargesForInventory relies on.
            success = ProfileData.PlayerInventory.GetInventorySavedDataForID(uInvID, out invData);
        }
        return success;
    }
	public bool IsSuitTypeUnlocked(ESuitType suitType)
    {	
        bool unlocked = false;
		SuitTypeSavedData stsd;
        // The && short-circuits, so suit data is only looked up with a profile loaded. A suit
        // counts as unlocked once its LastSuitLevelUnlocked is above
        // SuitContants.SuitLevelInvalid.
        if (IsProfileLoaded() && ProfileData.PlayerInventory.GetSuitDataForSuitType(suitType, out stsd))
        {
            unlocked = stsd.LastSuitLevelUnlocked > SuitContants.SuitLevelInvalid;
        }	
        return unlocked;
    }
    public bool SaveSuitConfigToProfile(PlayerSuitTypeSetupInfo suitSetup)
    {
        bool success = false;
        if (IsProfileLoaded())
        {
            Debug.LogWarning("Implement suit config saving");
        }
        return success;
    }
    public bool SaveCurrentSuitSelected(PlayerSuitTypeSetupInfo suitSetup)
    {
        bool success = false;
        if (IsProfileLoaded())
        {
            Debug.LogWarning("Implement saving of which suit you last wore");
        }
        return success;
    }
	public ESuitType GetLastEquippedSuit()
	{
		// ST_Default is returned when no profile is loaded.
		ESuitType lastEquippedSuit = ESuitType.ST_Default;
		if (IsProfileLoaded())
		{
			lastEquippedSuit = ProfileData.PlayerInventory.LastEquippedSuitType;
		}
		return lastEquippedSuit;
	}
	public bool SaveLastEquippedSuit(ESuitType lastEquippedSuitType)
	{
		bool success = false;
		if (IsProfileLoaded())
		{
			ProfileData.PlayerInventory.LastEquippedSuitType = lastEquippedSuitType;
            // Bumps the counter instead of saving, so the choice persists only with a later save.
            ProfileDataIsDirty++;
            success = true;
		}
		return success;
	}
	//can't return null so bools for success fail ya, you're having dinner with your family alone, ouch. Alone and with no family
	public bool GetPlayerInventoryDataForSignedInPlayer(out PlayerInventorySavedData pisd)
	{
		bool success = false;
		pisd = null;
		if (IsProfileLoaded())
		{
			pisd = ProfileData.PlayerInventory;
			// Returns the live inventory object, not a copy. Success also requires that the
			// profile actually has an inventory.
			success = pisd != null ? true : false;
		}
		return success;
	}
    //tutorial stuff
    public TutorialProgressionSaveData GetTutorialData()
    {
        if(IsProfileLoaded())
        {
            // Null without a profile, so callers must check before use.
            return ProfileData.TutorialProgression;
        }
        return null;
    }
    public PlayerOptionsSaveData GetPlayerOptions()
    {
        if (IsProfileLoaded())
        {
            return ProfileData.PlayerOptions;
        }
        return null;
    }
    public bool TutorialsDisabled()
    {
        if (IsProfileLoaded())
        {
            // False without a profile, which agrees with ShouldShowTutorial treating tutorials as
            // on.
            return ProfileData.TutorialProgression.TutorialsDisabled;
        }
        return false;
    }
    public void SetTutorialViewed(ETutorialId tut)
    {
        if (IsProfileLoaded())
        {
            ProfileData.TutorialProgression.SetTutorialAsViewed(tut);
        }
    }
    public bool ShouldShowTutorial(ETutorialId tut)
    {
        // With no profile the answer is true. With a profile, it is false when tutorials are
        // disabled, and otherwise true until the tutorial is complete.
        if (IsProfileLoaded())
        {
            if (!ProfileData.TutorialProgression.TutorialsDisabled)
            {
                bool tutAlreadyDone = ProfileData.TutorialProgression.IsTutorialComplete(tut);
                return !tutAlreadyDone;
            }
            return false;
        }
        return true;
    }
     public void SetStoryDisplayViewed(EStoryDisplayId storyId)
    {
        if (IsProfileLoaded())
        {
            // StoryDisplaySaveData ignores None with a warning, and unrecognized IDs only log.
            ProfileData.StoryDisplayProgression.SetStoryAsDisplayed(storyId);
        }
    }
    public bool ShouldShowStoryDisplay(EStoryDisplayId storyId)
     {
        // Same rules as ShouldShowTutorial. StoryAlreadyDisplayed reports None as already shown
        // and unknown IDs as not shown, so with a profile None is never shown while an unknown ID
        // is.
        if (IsProfileLoaded())
        {
            if (!ProfileData.StoryDisplayProgression.StoriesDisabled)
            {
                bool displayedAlready = ProfileData.StoryDisplayProgression.StoryAlreadyDisplayed(storyId);
                return !displayedAlready;
            }
            return false;
        }
        return true;
    }

    //Facebook interactivity stufff etc
    public bool HasLikedFbSyratorCompanyPage()
    {
        bool hasLiked = false;
        if (IsProfileLoaded())
        {
            // False when no profile is loaded.
            hasLiked = ProfileData.MiscStuff.FbLikedCompanyPage;
        }
        return hasLiked;
    }
    public bool TryRewardLikingFbSyratorCompanyPage()
    {
        bool rewarded = false;
        if (IsProfileLoaded())
        {
            // One-time reward: the flag is set before paying, so a second call returns false and
            // gives nothing. The current release code is recorded, 750 money is given, and nothing
            // is saved here.
            if (!ProfileData.MiscStuff.FbLikedCompanyPage)
            {
                ProfileData.MiscStuff.FbLikedCompanyPage = true;
                ProfileData.MiscStuff.FbLikedCompanyPageAppVer = AppVersioning.CurrentVersionReleaseCode;
                GiveMoney(750);
                rewarded = true;
            }
        }
        return rewarded;
    }
    
	//To highlight in store, we created an item for you
	public void AddItemToHighlightInStore(EInventoryID invID)
	{
		if (IsProfileLoaded() && invID != EInventoryID.INVALID)
		{
            // The list stores ints, hence the cast. The Contains check keeps each ID in it at most
            // once when added through here.
            int intInvID = (int)invID;
			if (!ProfileData.PlayerInventory.InvItemsToHighlightInStore.Contains(intInvID))
			{
				ProfileData.PlayerInventory.InvItemsToHighlightInStore.Add(intInvID);
			}
		}
	}
    public bool IsItemHighlightedInStore(EInventoryID invID)
    {
		bool isHighlighted = false;
        if (IsProfileLoaded() && invID != EInventoryID.INVALID)
        {
            int intInvID = (int)invID;
            // INVALID and the no-profile case both report not highlighted.
            if (ProfileData.PlayerInventory.InvItemsToHighlightInStore.Contains(intInvID))
            {
                isHighlighted = true;
            }
        }
		return isHighlighted;
    }
	public void RemoveItemHighlightInStore(EInventoryID invID)
	{
		//scoped delegate to kill it
		if (IsProfileLoaded() && invID != EInventoryID.INVALID)
		{
			int invIntID = (int)invID;
			// RemoveAll drops every matching entry, so any duplicates added elsewhere are cleared
			// too.
			ProfileData.PlayerInventory.InvItemsToHighlightInStore.RemoveAll(delegate(int temp) { return temp == (invIntID); });
		}
	}
	//if this is greater than 0, alert the menu so it can be turned on when the person accesses main menu/store
	public int GetItemsToHighlightInStoreCount()
	{
		int numHighlights = 0;
		if (IsProfileLoaded())
		{
			// Zero when no profile is loaded.
			numHighlights = ProfileData.PlayerInventory.InvItemsToHighlightInStore.Count;
		}
		return numHighlights;
	}
	
    //HACK to set all up for a test quickly(?probably not quickly?)
    public void Debug_TryUnlockAndAddChargesForInventory(EInventoryID invID, int chargesToGive, bool onlyGiveIfZero)
    {
        // Each numbered warning names the check that stopped it: 1 no profile, 2 no config, 3
        // negative charges, 4 no saved data, 5 already at the cap, 6 charges present while
        // onlyGiveIfZero is set.
        if (IsProfileLoaded())
        {
            UnifiedInventoryConfigDataContainer uInvCfg;
            if (HACK_UnifiedInventoryConfigData.PrefabInstance.GetInventoryConfigData(invID, out uInvCfg))
            {
                //unlock and give its respective stuff		
                //stuff comes from profile now		
                if (chargesToGive >= 0)
                {
                    InventorySavedDataBase invData;					
					if(GetInventoryItemSavedData(invID, out invData))
					{
						// Set before the charge checks, so the item ends up unlocked even when no
						// charges are added.
						invData.Unlocked = true;
						// A MaxPlayerCanOwn of 0 or less means no cap. Otherwise charges are added
						// only while below it: with a cap of 3, holding 2 passes and holding 3
						// logs warning 5.
						if(uInvCfg.MaxPlayerCanOwn <= 0 || invData.Charges < uInvCfg.MaxPlayerCanOwn)
						{
							// && binds tighter than ||, so this reads as (onlyGiveIfZero and no
							// charges) or not onlyGiveIfZero. With onlyGiveIfZero false, charges
							// are always given.
							if(onlyGiveIfZero && invData.Charges == 0 || !onlyGiveIfZero)
							{
								Debug.Log("Giving charges for" + invID);
								// Goes through TryAddCharge on the stored object; nothing here
								// saves the profile.
								invData.TryAddCharge(chargesToGive);
							}
							else
							{
								Debug.LogWarning("6");
							}
						}
						else
						{
							Debug.LogWarning("5 charges:" +invData.Charges + " max:" + uInvCfg.MaxPlayerCanOwn);
						}
					}
					else
					{
						Debug.LogWarning("4");
					}
                }
                else
                {
                    Debug.LogWarning("3");
                }
            }
            else
            {
                Debug.LogWarning("2");
            }
        }
        else
        {
            Debug.LogWarning("1");
        }
	}					

	

	
}
