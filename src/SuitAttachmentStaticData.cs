/*
 * Defines a read-only record for one suit attachment, holding its numeric ID, inventory ID, slot
 * and display name. Alongside it is a lazily created shared table of the five known attachments:
 * two head, two shoulder and one chest. The table is filled once and then answers lookups by
 * numeric ID or by inventory ID; PlayerSuitTypeSetupInfo uses the inventory-ID lookup to find the
 * slot an item belongs in. Each lookup returns the first matching entry, reports success with a
 * bool, and leaves the out value null on a miss.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//////////////////////////////////////////////////////////////////////////
// SuitAttachmentStaticData

public class SuitAttachmentStaticData
{
    // Values in blueprints are derived from PC-Script - TotalInventoryConfigData
    //      though the concept of suit attachments, itemIDs, slots, etc. don't
    //      ultimately exist in that class, and not all items in that class
    //      are suit attachments. These are just derived from values that 
    //      did already exist in data tables
    public readonly int SuitAttachmentID;
    /// <summary>
    /// These readonly fields are set only in the constructor, so an entry cannot change after it is
    /// added to the table.
    /// </summary>
    public readonly EInventoryID UnifiedInvID;
    public readonly EAttachmentSlotType AttachmentSlot;
    public readonly string AttachmentName;

    /// <summary>
    /// Stores the four values as given; it does not check that the slot agrees with the inventory
    /// ID.
    /// </summary>
    public SuitAttachmentStaticData
    (
        int itemID,
        EInventoryID unifiedID,
        EAttachmentSlotType slot,
        string itemName
    )
    {
        SuitAttachmentID = itemID;
        UnifiedInvID = unifiedID;
        AttachmentSlot = slot;
        AttachmentName = itemName;
    }
}


//////////////////////////////////////////////////////////////////////////
// SuitAttachmentStaticDataTable

public class SuitAttachmentStaticDataTable
{
    /// <summary>
    /// Set once InitTable has added all entries, so later calls add nothing.
    /// </summary>
    protected bool TableInitialized = false;
    protected List< SuitAttachmentStaticData >  SuitAttachmentDataTable = new List<SuitAttachmentStaticData>();
    
    //////////////////////////////////////////////////////////////////////////
    // Singleton supportz

    private SuitAttachmentStaticDataTable()
    {
        InitTable();
    }

    private static SuitAttachmentStaticDataTable _StaticInstance = null;
    public static SuitAttachmentStaticDataTable Data
    {
        get
        {
            if ( _StaticInstance == null )
            {
                _StaticInstance = new SuitAttachmentStaticDataTable();
                // The constructor already ran InitTable, so this call sees the flag and returns
                // without duplicating entries.
                _StaticInstance.InitTable();
            }

            return _StaticInstance;
        }
    }

    //////////////////////////////////////////////////////////////////////////
    // Table initialization as enum

    protected void InitTable()
    {
        if ( !TableInitialized )
        {
            // Entries are added in this order, which is the order Find searches when two entries
            // share an ID.
            SuitAttachmentStaticData attachHead1 = new SuitAttachmentStaticData( SuitAttachmentConsts.Head_DetectionSlowdownID, EInventoryID.Attachment_Head_DetectionSlowdown, EAttachmentSlotType.Head, "Detection Slowdown" );
            SuitAttachmentDataTable.Add( attachHead1 );

            SuitAttachmentStaticData attachHead2 = new SuitAttachmentStaticData( SuitAttachmentConsts.Head_ComboMultiplierID, EInventoryID.Attachment_Head_ComboMultiplier, EAttachmentSlotType.Head, "Combo Multiplier" );
            SuitAttachmentDataTable.Add( attachHead2 );

            SuitAttachmentStaticData attachShoulder1 = new SuitAttachmentStaticData( SuitAttachmentConsts.Shoulder_AlertJammerID, EInventoryID.Attachment_Shoulder_AlertJammer, EAttachmentSlotType.Shoulder, "Alert Jammer" );
            SuitAttachmentDataTable.Add( attachShoulder1 );

            SuitAttachmentStaticData attachShoulder2 = new SuitAttachmentStaticData ( SuitAttachmentConsts.Shoulder_TimeDisruptorID, EInventoryID.Attachment_Shoulder_TimeDisruptor, EAttachmentSlotType.Shoulder, "Time Disruptor" );
            SuitAttachmentDataTable.Add( attachShoulder2 );

            SuitAttachmentStaticData attachChest1 = new SuitAttachmentStaticData( SuitAttachmentConsts.Chest_CoreInfiltratorID, EInventoryID.Attachment_Chest_CoreInfiltrator, EAttachmentSlotType.Chest, "Core Infiltrator" );
            SuitAttachmentDataTable.Add( attachChest1 );

            TableInitialized = true;
        }
    }

    //////////////////////////////////////////////////////////////////////////
    // SuitAttachmentStaticData queries

    public bool IsValidStaticData( SuitAttachmentStaticData data )
    {
        bool retVal = false;

        // Uses List.Contains, so an entry obtained from this table is reported valid.
        retVal = SuitAttachmentDataTable.Contains( data );

        return retVal;
    }

    public bool GetStaticDataForAttachment( int attachItemID, out SuitAttachmentStaticData data )
    {
        bool retVal = false;

        // A miss leaves data null and returns false.
        data = SuitAttachmentDataTable.Find( delegate( SuitAttachmentStaticData attach ){ return ( attach.SuitAttachmentID == attachItemID ); } );
        retVal = ( ( data != null ) ? true : false );

        return retVal;
    }

    public bool GetStaticDataForAttachment( EInventoryID attachItemID, out SuitAttachmentStaticData data )
    {
        bool retVal = false;

        // The same lookup keyed on inventory ID; TryAttachInventoryToSuit uses this one to pick a
        // slot.
        data = SuitAttachmentDataTable.Find( delegate( SuitAttachmentStaticData attach ){ return ( attach.UnifiedInvID == attachItemID ); } );
        retVal = ( ( data != null ) ? true : false );

        return retVal;
    }

}
