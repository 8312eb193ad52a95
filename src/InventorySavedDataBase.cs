/*
 * Keeps the saved state of one inventory item: its ID as a plain int for JSON, a charge count and
 * an unlocked flag, each written under the short key set by JsonName. All the charge methods share
 * one rule: a change is applied only when the new count stays at or above zero. Otherwise the
 * count is left as it was and false is returned.
 */
using UnityEngine;
using JsonFx.Json;
public class InventorySavedDataBase
{
    public InventorySavedDataBase()
    {
    }

    public InventorySavedDataBase(EInventoryID invID, int charges, bool unlocked)
    {
        InventoryId = invID;
        Charges = charges;
        Unlocked = unlocked;
    }

    [JsonIgnore]
    public EInventoryID InventoryId
    {
        // The enum itself is not serialized. Reads convert SerializedInvID through
        // InventoryConverter, and writes store the enum's int value.
        get { return InventoryConverter.ConvertIntToInventoryId(SerializedInvID); }
        set { SerializedInvID = (int)value; }
    }

    public virtual EInventoryUnlockResult UnlockInventory()
    {
        // Returns NewInventoryUnlocked only on the call that flips the flag; every later call
        // reports InventoryAlreadyUnlocked.
        if (Unlocked == false)
        {
            Unlocked = true;
            return EInventoryUnlockResult.NewInventoryUnlocked;
        }
        return EInventoryUnlockResult.InventoryAlreadyUnlocked;
    }

    public virtual bool TryAddCharge(int numToAdd)
    {
        bool success = false;

        int newCharges = Charges + numToAdd;
        // For example, Charges 2 with numToAdd -3 gives -1, so nothing changes and false is
        // returned.
        if (newCharges >= 0)
        {
            Charges = newCharges;
            success = true;
        }
        return success;
    }

    public virtual bool TryModifyChargesCount(int numToAdd, out int numApplied)
    {
        bool success = false;
        // numApplied stays 0 when the change is rejected.
        numApplied = 0;

        int newCharges = Charges + numToAdd;
        if (newCharges >= 0)
        {
            Charges = newCharges;
            numApplied = numToAdd; //the original numToAdd is already negative when it needs to be
            success = true;
        }
        return success;
    }


    public virtual bool TryConsumeCharge()
    {
        bool success = TryConsumeCharges(1);
        return success;
    }

    public virtual bool TryConsumeCharges(int numToConsume)
    {
        bool success = false;
        // A negative numToConsume raises the count instead. Consuming 3 from 2 is rejected.
        int newCharges = Charges - numToConsume;
        if (newCharges >= 0)
        {
            Charges = newCharges;
            success = true;
        }
        return success;
    }

    [JsonName("invId")]
    public int SerializedInvID;
    [JsonName("cnt")]
    public int Charges;

    [JsonName("ul")]
    public bool Unlocked;
}
