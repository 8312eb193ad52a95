/*
 * Defines the concrete suit attachment classes. Five fixed classes each set their own inventory ID
 * and slot, and a program class takes its inventory ID from the caller and always uses the Program
 * slot. Every constructor follows the same order: set the ID and slot, load the cached inventory
 * data by that ID, then set ProperInit. IsValidAttachment requires ProperInit along with a real ID
 * and slot. A failed inventory load is not fatal, because IsCachedInvDataLoaded stays false and
 * GetInvData retries when asked.
 */
using UnityEngine;

/// //////////////////////////////////////////////////////////////////////////
// SuitAttachment_DetectionSlowdown

public class SuitAttachment_DetectionSlowdown : SuitAttachment
{
    
    //////////////////////////////////////////////////////////////////////////
    // SuitAttachment Implementation

    public SuitAttachment_DetectionSlowdown()
    {
        // The ID has to be set before LoadCachedInvData, which looks the data up by
        // SA_UnifiedInvID.
        SA_UnifiedInvID = EInventoryID.Attachment_Head_DetectionSlowdown;
        AttachmentSlot = EAttachmentSlotType.Head;

        LoadCachedInvData(); // not retval checked here
        // ProperInit is set even if the load failed, so the attachment still passes
        // IsValidAttachment.
        ProperInit = true;
    }
}


/// //////////////////////////////////////////////////////////////////////////
// SuitAttachment_ComboMultiplier

public class SuitAttachment_ComboMultiplier : SuitAttachment
{
    //////////////////////////////////////////////////////////////////////////
    // SuitAttachment Implementation

    public SuitAttachment_ComboMultiplier()
    {
        SA_UnifiedInvID = EInventoryID.Attachment_Head_ComboMultiplier;
        AttachmentSlot = EAttachmentSlotType.Head;

        LoadCachedInvData(); // not retval checked here
        ProperInit = true;
    }
}


/// //////////////////////////////////////////////////////////////////////////
// SuitAttachment_AlertJammer

public class SuitAttachment_AlertJammer : SuitAttachment
{
    //////////////////////////////////////////////////////////////////////////
    // SuitAttachment Implementation

    public SuitAttachment_AlertJammer()
    {
        SA_UnifiedInvID = EInventoryID.Attachment_Shoulder_AlertJammer;
        AttachmentSlot = EAttachmentSlotType.Shoulder;

        LoadCachedInvData(); // not retval checked here
        ProperInit = true;
    }
}


/// //////////////////////////////////////////////////////////////////////////
// SuitAttachment_TimeDisruptor

public class SuitAttachment_TimeDisruptor : SuitAttachment
{
    //////////////////////////////////////////////////////////////////////////
    // SuitAttachment Implementation

    public SuitAttachment_TimeDisruptor()
    {
        SA_UnifiedInvID = EInventoryID.Attachment_Shoulder_TimeDisruptor;
        AttachmentSlot = EAttachmentSlotType.Shoulder;

        LoadCachedInvData(); // not retval checked here
        ProperInit = true;
    }
}


/// //////////////////////////////////////////////////////////////////////////
// SuitAttachment_CoreInfiltrator

public class SuitAttachment_CoreInfiltrator : SuitAttachment
{
    //////////////////////////////////////////////////////////////////////////
    // SuitAttachment Implementation

    public SuitAttachment_CoreInfiltrator()
    {
        SA_UnifiedInvID = EInventoryID.Attachment_Chest_CoreInfiltrator;
        AttachmentSlot = EAttachmentSlotType.Chest;

        LoadCachedInvData(); // not retval checked here
        ProperInit = true;
    }
}

/// //////////////////////////////////////////////////////////////////////////
// SuitAttachment_Program

public class SuitAttachment_Program : SuitAttachment
{
    //////////////////////////////////////////////////////////////////////////
    // SuitAttachment Implementation

    public SuitAttachment_Program( EInventoryID programInv )
    {
        // Any ID is accepted here; the factory passes only the five program IDs.
        SA_UnifiedInvID = programInv;
        AttachmentSlot = EAttachmentSlotType.Program;

        LoadCachedInvData();
        ProperInit = true;
    }
}
