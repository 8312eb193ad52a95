using System;
using UnityEngine;

//////////////////////////////////////////////////////////////////////////
// SuitAttachment

[Serializable]
public class SuitAttachment
{
    // [Set by inherited classes]
    public EInventoryID             SA_UnifiedInvID             = EInventoryID.INVALID;
    /// <summary>
    /// Base instances are never valid, because only subclass constructors set ProperInit. A valid
    /// attachment also needs a real ID and a slot other than None.
    /// </summary>
    public EAttachmentSlotType      AttachmentSlot              = EAttachmentSlotType.None;

    // [cached lookup for inventory details]
    protected UnifiedInventoryConfigDataContainer   CachedInvData = null;
    public bool                     IsCachedInvDataLoaded       = false;
    protected bool                  ProperInit                  = false; // were sub classes created correctly
 
    public virtual bool IsValidAttachment()
    {
        if ( SA_UnifiedInvID == EInventoryID.INVALID || AttachmentSlot == EAttachmentSlotType.None || !ProperInit ) 
        {
            return false;
        }

        return true;
    }

    // [We can separate out any "attachable" inventory items and only load and parse suit attachments.
    //  We'll figure it out and likely make a new class for store sales and suit fitting requirements]
    public virtual bool LoadCachedInvData()
    {
        IsCachedInvDataLoaded = HACK_UnifiedInventoryConfigData.PrefabInstance.GetInventoryConfigData( SA_UnifiedInvID, out CachedInvData );
        return IsCachedInvDataLoaded;
    }

    public UnifiedInventoryConfigDataContainer GetInvData()
    {
        // If loading failed, each call retries the lookup, and the result may still be null.
        if ( !IsCachedInvDataLoaded ) { LoadCachedInvData(); }

        return CachedInvData;
    }
}
