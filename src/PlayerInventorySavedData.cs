/*
 * Stores a player's inventory: current and lifetime money, a list of suit records, and one
 * InventorySavedDataBase field per supported inventory ID, each saved under its own short JSON
 * key. GetInventorySavedDataForID maps an ID to its field, and the unlock and charge-change
 * methods go through that lookup before calling the record's own methods. PostFactoryCreation and
 * PostLoadComplete both make sure the default suit exists and is unlocked, so a fresh profile and
 * a loaded one end in the same state. A suit counts as locked while its LastSuitLevelUnlocked is
 * 0.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;

public class PlayerInventorySavedData
{
    public PlayerInventorySavedData()
    {
    }
    //internal method creates and adds the default AND completely unlocked regular suit
    //we don't want it to ever be taking up any inventory space in a player's suit locker
    //this also prevents us from ever selling it
    void SetupAndValidateDefaultSuit()
    {
        
        CreateAndUnlockSuitType(ESuitType.ST_Default);
    }

    [JsonIgnore]
    public ESuitType LastEquippedSuitType
    {
        // Reads convert the stored int through SuitTypeConverter; writes store the enum's int
        // value.
        get { return SuitTypeConverter.ConvertIntToSuitType(SerializedLastEquippedSuitType); }
        set { SerializedLastEquippedSuitType = (int)value; }
    }

    public void PostFactoryCreation(ProfileSaveData owningPSD)
    {
        // Neither hook uses owningPSD.
        SetupAndValidateDefaultSuit();
    }
    public void PostLoadComplete(ProfileSaveData owningPSD)
    {
        // Running the same step after loading adds the default suit to saves that lack it, and
        // unlocks it if it was stored as locked.
        SetupAndValidateDefaultSuit();
    }

    public bool GetSuitDataForSuitType(ESuitType suitType, out SuitTypeSavedData suitData)
    {
        // List.Find returns the first suit with a matching type, or null when none matches. Only
        // the first of any duplicate entries is ever seen.
        suitData = Suits.Find
        (
            delegate(SuitTypeSavedData suit)
            {
                return suit.SuitType == suitType;
            }
        );

        return suitData != null;
    }

    public SuitTypeSavedData CreateAndUnlockSuitType(ESuitType suitType)
    {
        SuitTypeSavedData suitTypeData;
        // There are three cases. With no record, a new one is added at level 1. A record at level
        // 0 is raised to 1. A record already above 0 is returned unchanged. Repeated calls
        // therefore never add duplicates or lower a level.
        if (GetSuitDataForSuitType(suitType, out suitTypeData) == false)
        {
            //add a new suit type
            suitTypeData = new SuitTypeSavedData();
            suitTypeData.SuitType = suitType;
            suitTypeData.LastSuitLevelUnlocked = 1;
            Suits.Add(suitTypeData);
        }
        else if (suitTypeData.LastSuitLevelUnlocked == 0)
        {
            //this suitType is locked
            //so we'll unlock it 
            suitTypeData.LastSuitLevelUnlocked = 1;
        }

        return suitTypeData;
    }

    public bool HasAnySuitOfMinLevel(uint minLevel)
    {
        // True when any suit has reached minLevel. For example, suits at levels 0 and 2 give true
        // for minLevel 2 and false for 3. A minLevel of 0 also matches a locked suit.
        SuitTypeSavedData firstAboveMinLevelSuit =
            Suits.Find
            (
            delegate(SuitTypeSavedData data)
            {
                return data.LastSuitLevelUnlocked >= minLevel;
            }
            );

        return firstAboveMinLevelSuit != null;
    }

    public bool GiveMoney(int moneyToGive)
    {
        bool success = false;
        // Negative amounts are rejected, so this method can never lower the balance. An accepted
        // amount raises both the current balance and the lifetime total.
        if (moneyToGive >= 0)
        {
            CurrentGameMoney += moneyToGive;
            TotalGameMoneyEarned += moneyToGive;
            success = true;
        }
        return success;
    }

    public bool DeductMoney(int amountToDeduct)
    {
        bool success = false;
        // Rejects negative amounts and any amount above the balance. With 50 held, deducting 60
        // fails and leaves 50, while deducting 50 succeeds and leaves 0. The lifetime total is not
        // reduced.
        if (amountToDeduct >= 0)
        {
            if (amountToDeduct <= CurrentGameMoney)
            {
                CurrentGameMoney -= amountToDeduct;
                success = true;
            }
        }
        return success;
    }

  

    public EInventoryUnlockResult UnlockInventoryItem(EInventoryID unlockInvID)
    {
        // Stays Failure when the ID has no record; otherwise the record reports whether it was
        // newly unlocked.
        EInventoryUnlockResult result = EInventoryUnlockResult.Failure;
        InventorySavedDataBase invDat;
        if (GetInventorySavedDataForID(unlockInvID, out invDat))
        {
            result = invDat.UnlockInventory();
        }
        return result;
    }

    public bool ModifyInventoryItemChargeCount(EInventoryID invID, int numToAdd, out int numApplied)
    {
        bool success = false;
        // numApplied is 0 unless the record accepts the change, in which case it equals numToAdd.
        numApplied = 0;

        InventorySavedDataBase invDat;
        if (GetInventorySavedDataForID(invID, out invDat))
        {
            success = invDat.TryModifyChargesCount(numToAdd, out numApplied);
        }
        return success;
    }

    public bool GetInventorySavedDataForID(EInventoryID theID, out InventorySavedDataBase invItem)
    {
        bool success = true;
        // Each supported ID maps to exactly one field, and the five program IDs map to the
        // SUP_Destruction fields in order.
        switch (theID)
        {
            case EInventoryID.Attachment_Head_DetectionSlowdown:
                invItem = this.SA_Head_DetectionSlowdown;
                break;
            case EInventoryID.Attachment_Head_ComboMultiplier:
                invItem = this.SA_Head_ComboMultiplier;
                break;
            case EInventoryID.Attachment_Shoulder_AlertJammer:
                invItem = this.SA_Shoulder_AlertJammer;
                break;
            case EInventoryID.Attachment_Shoulder_TimeDisruptor:
                invItem = this.SA_Shoulder_TimeDisruptor;
                break;
            case EInventoryID.Attachment_Chest_CoreInfiltrator:
                invItem = this.SA_Chest_CoreInfiltrator;
                break;
            case EInventoryID.Program_ElectricSpark:
                invItem = this.SUP_Destruction1;
                break;
            case EInventoryID.Program_ElectricBurst:
                invItem = this.SUP_Destruction2;
                break;
            case EInventoryID.Program_PulseSpark:
                invItem = this.SUP_Destruction3;
                break;
            case EInventoryID.Program_ElectricStorm:
                invItem = this.SUP_Destruction4;
                break;
            case EInventoryID.Program_PulseBurst:
                invItem = this.SUP_Destruction5;
                break;
            // An unknown ID gives false with a null record and a logged warning, so callers must
            // check the result before using invItem.
            default:
                invItem = null;
                success = false;
                Debug.LogWarning("Failure trying to find inventory info for inventory ID:" + theID);
                break;
        }
        return success;
    }

    /// <summary>
    /// Starts empty; the default suit is added by the post-creation and post-load hooks.
    /// </summary>
    public List<SuitTypeSavedData> Suits = new List<SuitTypeSavedData>();

    [JsonName("lmkat")]
    public int CurrentGameMoney = 0;
    [JsonName("lm3kat2")]
    public int TotalGameMoneyEarned = 0;

    /// <summary>
    /// Every record starts locked with 0 charges and already holds its ID; loaded data may replace
    /// these values.
    /// </summary>
    [JsonName("sup1")]
    public InventorySavedDataBase SUP_Destruction1 = new InventorySavedDataBase(EInventoryID.Program_ElectricSpark, 0, false);
    [JsonName("sup2")]
    public InventorySavedDataBase SUP_Destruction2 = new InventorySavedDataBase(EInventoryID.Program_ElectricBurst, 0, false);
    [JsonName("sup3")]
    public InventorySavedDataBase SUP_Destruction3 = new InventorySavedDataBase(EInventoryID.Program_PulseSpark, 0, false);
    [JsonName("sup4")]
    public InventorySavedDataBase SUP_Destruction4 = new InventorySavedDataBase(EInventoryID.Program_ElectricStorm, 0, false);
    [JsonName("sup5")]
    public InventorySavedDataBase SUP_Destruction5 = new InventorySavedDataBase(EInventoryID.Program_PulseBurst, 0, false);

    [JsonName("slest")]
    public int SerializedLastEquippedSuitType = 0;

    [JsonName("SAH1")]
    public InventorySavedDataBase SA_Head_DetectionSlowdown = new InventorySavedDataBase(EInventoryID.Attachment_Head_DetectionSlowdown, 0, false);
    [JsonName("SAH2")]
    public InventorySavedDataBase SA_Head_ComboMultiplier = new InventorySavedDataBase(EInventoryID.Attachment_Head_ComboMultiplier, 0, false);

    [JsonName("SAS1")]
    public InventorySavedDataBase SA_Shoulder_AlertJammer = new InventorySavedDataBase(EInventoryID.Attachment_Shoulder_AlertJammer, 0, false);
    [JsonName("SAS2")]
    public InventorySavedDataBase SA_Shoulder_TimeDisruptor = new InventorySavedDataBase(EInventoryID.Attachment_Shoulder_TimeDisruptor, 0, false);

    [JsonName("SAC1")]
    public InventorySavedDataBase SA_Chest_CoreInfiltrator = new InventorySavedDataBase(EInventoryID.Attachment_Chest_CoreInfiltrator, 0, false);

    [JsonName("iithis")]
    public List<int> InvItemsToHighlightInStore = new List<int>();
}
