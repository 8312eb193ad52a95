/*
 * Holds the player's equipped suit type, its level, the static data cached for that type and
 * level, and the attachment in each of four slots: head, shoulder, chest and program. Equipping
 * runs through ChangeSuitToType or SetupSuitFromStaticData, which clear every slot and refill it
 * from the suit's saved record in the profile. A single fitting runs through
 * TryAttachInventoryToSuit and CheckAvailabilityAndLoadAttachmentInSlotByInventoryID into
 * PutAttachmentInSlot, which checks unlock state, charges and slot support, and can write the new
 * layout back. Slot-support queries read EquippedSuitStaticData, so that cache must stay in step
 * with EquippedSuit and EquippedSuitLevel, and query helpers hand out only attachments that pass
 * IsValidAttachment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//////////////////////////////////////////////////////////////////////////
// PlayerSuitTypeSetupInfo

[Serializable]
public class PlayerSuitTypeSetupInfo
{
    /// <summary>
    /// Starts as the default suit at level 1. Every method here that changes type or level also
    /// replaces EquippedSuitStaticData in the same step, so the cached data matches them.
    /// </summary>
    public ESuitType    EquippedSuit         = ESuitType.ST_Default;
    public uint         EquippedSuitLevel    = 1;

    // [HACK RIGHT NOW JUST SO I CAN SEE THIS VALUE AS A DROP DOWN IN THE INSPECTOR]
    public int          hack_SuitLevelInspector              = 1;

    // cache important static data locally for the equipped suit
    private SuitStaticData      EquippedSuitStaticData          = null;

    // primary gear config
    public SuitAttachment       HeadAttachment                  = null;
    /// <summary>
    /// Each slot is null when empty. Readers go through the HasValid checks, so an attachment that
    /// fails IsValidAttachment counts as empty too.
    /// </summary>
    public SuitAttachment       ShoulderAttachment              = null;
    public SuitAttachment       ChestAttachment                 = null;
    public SuitAttachment       ProgramAttachment               = null;

    /// <summary>
    /// Construction loads the default suit's static data from SuitStaticDataTable, so slot-support
    /// checks have data to read before any suit is equipped.
    /// </summary>
    public PlayerSuitTypeSetupInfo()
    {
        ConstructorOnly_LoadAsDefaultSuit();
    }

    /// <summary>
    /// Builds a new string map for analytics: an optional SuitType, then SuitLevel, then one entry
    /// per slot holding the attachment's inventory ID name or None. For example, a level 1 suit
    /// with only a head attachment gives SuitLevel=1, HeadSlot set to the head item's ID name, and
    /// ShoulderSlot, ChestSlot and ProgramSlot all None.
    /// </summary>
    public Dictionary<string, string> GetSuitInfoParamsForAnalytics( bool includeSuitType = false )
    {
        Dictionary<string, string> dictVal = new Dictionary<string, string>();

        if ( includeSuitType )
        {
            dictVal.Add( "SuitType", EquippedSuit.ToString() );
        }

        dictVal.Add( "SuitLevel", EquippedSuitLevel.ToString() );

        // An attachment that is present but fails IsValidAttachment is reported as None, the same
        // as an empty slot.
        string headAttachString = ( HasValidHeadAttachment() ) ? HeadAttachment.SA_UnifiedInvID.ToString() : "None";
        dictVal.Add( "HeadSlot", headAttachString );

        string shoulderAttachString = ( HasValidShoulderAttachment() ) ? ShoulderAttachment.SA_UnifiedInvID.ToString() : "None";
        dictVal.Add( "ShoulderSlot", shoulderAttachString );

        string chestAttachString = ( HasValidChestAttachment() ) ? ChestAttachment.SA_UnifiedInvID.ToString() : "None";
        dictVal.Add( "ChestSlot", chestAttachString );

        string programAttachString = ( HasValidProgramAttachment() ) ? ProgramAttachment.SA_UnifiedInvID.ToString() : "None";
        dictVal.Add( "ProgramSlot", programAttachString );

        return dictVal;
    }

    //////////////////////////////////////////////////////////////////////////
    // Constructor helpers

    protected void ConstructorOnly_LoadAsDefaultSuit()
    {
        // Resets type, level and the inspector mirror to the defaults before fetching the matching
        // static data; the slots keep the null values from their field initializers.
        EquippedSuit                = ESuitType.ST_Default;
        EquippedSuitLevel           = 1;
        hack_SuitLevelInspector     = 1;

        EquippedSuitStaticData      = SuitStaticDataTable.Data.GetDefaultSuitStaticData();
    }


    //////////////////////////////////////////////////////////////////////////
    // Suit editing and current player system support

    public bool SetupSuitFromStaticData( SuitStaticData suitSD, ProfileManager playerProfile )
    {
        // Applies a suit's static data: it copies type and level, clears all four slots, then
        // reloads the slots from the profile's saved record for the new suit type. A null suitSD
        // returns false and changes nothing. Otherwise the result is true even if no attachment
        // could be reloaded.
        bool retVal = false;

        if ( suitSD != null )
        {
            // Basic physical properties         
            EquippedSuitStaticData      = suitSD;
            // EquippedSuit must be set before LoadSuitAttachmentConfigFromProfile runs, because
            // the saved record is looked up by this type.
            EquippedSuit                = suitSD.SuitType;
            EquippedSuitLevel           = suitSD.SuitLevel;
            hack_SuitLevelInspector     = (int)suitSD.SuitLevel;

            // Clearing first means a slot the saved record can't refill ends up empty instead of
            // keeping an attachment from the previous suit.
            HeadAttachment      = null;
            ShoulderAttachment  = null;
            ChestAttachment     = null;
            ProgramAttachment   = null;

            LoadSuitAttachmentConfigFromProfile();

            // only setup the attachments from profile when changing suit types
            retVal = true;
        }

        return retVal;
    }

    //////////////////////////////////////////////////////////////////////////
    // Fitting Support

    // write live attachment configuration to profile
    public void SaveSuitAttachmentConfigToProfile()
    {
        // Writes each slot's inventory ID into the saved record for the equipped suit type, using
        // EInventoryID.INVALID for an empty or invalid slot. If no record is found for the
        // signed-in player, nothing is written. This method does not save the profile itself;
        // PutAttachmentInSlot follows it with SaveSignedInProfile.
        ProfileManager playerProfile = HACK_ProfileManagerSingleton.Instance;

        SuitTypeSavedData suitSaveData;
        if ( HACK_SuitUnlockHelper.GetSuitTypeSavedDataForSignedInPlayer( EquippedSuit, playerProfile, out suitSaveData ) )
        {
            if ( HasValidHeadAttachment() )
            {
                suitSaveData.AttachmentHeadID = HeadAttachment.SA_UnifiedInvID;
            }
            else
            {
                suitSaveData.AttachmentHeadID = EInventoryID.INVALID;
            }

            if ( HasValidShoulderAttachment() )
            {
                suitSaveData.AttachmentShoulderID = ShoulderAttachment.SA_UnifiedInvID;
            }
            else
            {
                suitSaveData.AttachmentShoulderID = EInventoryID.INVALID;
            }

            if ( HasValidChestAttachment() )
            {
                suitSaveData.AttachmentChestID = ChestAttachment.SA_UnifiedInvID;
            }
            else
            {
                suitSaveData.AttachmentChestID = EInventoryID.INVALID;
            }

            if ( HasValidProgramAttachment() )
            {
                suitSaveData.AttachmentProgramID = ProgramAttachment.SA_UnifiedInvID;
            }
            else
            {
                suitSaveData.AttachmentProgramID = EInventoryID.INVALID;
            }

        }
    }

    protected void LoadSuitAttachmentConfigFromProfile()
    {
        // Copies the four saved IDs, clears the slots, then re-attaches each item through the same
        // availability checks as a fresh fitting. It passes false so that loading does not write
        // back to the profile or start a save for each slot. A saved item that is no longer
        // unlocked, or lacks the minimum charges, leaves its slot empty. If no saved record is
        // found, the slots are left as they were.
        ProfileManager playerProfile = HACK_ProfileManagerSingleton.Instance;
        SuitTypeSavedData suitSaveData;
        if ( HACK_SuitUnlockHelper.GetSuitTypeSavedDataForSignedInPlayer( EquippedSuit, playerProfile, out suitSaveData ) )
        {
            // Get it over with in a copy locally ... don't expect to hit a savegame file every time we check this value
            EInventoryID savedPlayerHeadAttachment = suitSaveData.AttachmentHeadID;
            EInventoryID savedPlayerShoulderAttachment = suitSaveData.AttachmentShoulderID;
            EInventoryID savedPlayerChestAttachment = suitSaveData.AttachmentChestID;
            EInventoryID savedPlayerProgramAttachment = suitSaveData.AttachmentProgramID;

            HeadAttachment = null;
            ShoulderAttachment = null;
            ChestAttachment = null;
            ProgramAttachment = null;

            CheckAvailabilityAndLoadAttachmentInSlotByInventoryID( EAttachmentSlotType.Head, savedPlayerHeadAttachment, false );
            CheckAvailabilityAndLoadAttachmentInSlotByInventoryID( EAttachmentSlotType.Shoulder, savedPlayerShoulderAttachment, false );
            CheckAvailabilityAndLoadAttachmentInSlotByInventoryID( EAttachmentSlotType.Chest, savedPlayerChestAttachment, false );
            CheckAvailabilityAndLoadAttachmentInSlotByInventoryID( EAttachmentSlotType.Program, savedPlayerProgramAttachment, false );
        }

    }

    /// <summary>
    /// An item is available when the profile reports it unlocked and its charge count reaches the
    /// minimum from SuitAttachmentFactory.Temp_MinChargesNeededToAttachToSuit. For example, a head
    /// attachment needs 1, so 0 charges fails, while a program needs 0, so any unlocked program
    /// passes. An ID the factory does not list yields -1 and is always rejected.
    /// </summary>
    public bool CheckAvailability ( EInventoryID invID )
    {
        // NOTE: if we're coming in here because this was requested by loading the inventory and the item was equipped that means it had at least the min charges needed, but it may have been used up while the game was running.

        bool retVal = false;

        bool isUnlocked;
        int charges;
        HACK_ProfileManagerSingleton.Instance.GetInventoryUnlockAndCharges( invID, out isUnlocked, out charges );
        if ( isUnlocked )
        {
            int minChargesNeeded = SuitAttachmentFactory.Temp_MinChargesNeededToAttachToSuit( invID );
            if ( minChargesNeeded >= 0 && charges >= minChargesNeeded )
            {
                retVal = true;
            }
        }

        return retVal;
    }

    /// <summary>
    /// Picks the slot from the kind of item. Programs go to the Program slot and suit attachments
    /// use the slot listed in SuitAttachmentStaticDataTable; anything else leaves None and returns
    /// false. A successful fitting is saved to the profile.
    /// </summary>
    public bool TryAttachInventoryToSuit( UnifiedInventoryConfigDataContainer invToAttach )
    {
        // A null container is rejected before any slot lookup.
        if ( invToAttach == null ) { return false; }

        // Determine the slot for something trying to attach
        EAttachmentSlotType attachmentSlot = EAttachmentSlotType.None;
        if ( invToAttach.IsProgram() )
        {
            attachmentSlot = EAttachmentSlotType.Program;
        }
        else
        {
            SuitAttachmentStaticData attachData;
            // An item flagged as a suit attachment but missing from the static table also leaves
            // the slot at None.
            if ( invToAttach.IsSuitAttachment() && SuitAttachmentStaticDataTable.Data.GetStaticDataForAttachment( invToAttach.InvID, out attachData ) )
            {
                attachmentSlot = attachData.AttachmentSlot;
            }
        }


        bool retVal = false;

        // Try to do the attachment
        if ( attachmentSlot != EAttachmentSlotType.None )
        {
            retVal = CheckAvailabilityAndLoadAttachmentInSlotByInventoryID( attachmentSlot, invToAttach.InvID, true );
        }

        return retVal;
    }

    /// <summary>
    /// Checks unlock state and charges, builds a new attachment object for the ID through the
    /// factory, and places it. It returns false if the item is unavailable, the factory has no
    /// class for the ID, or the placement is refused. The last argument passes through to
    /// PutAttachmentInSlot and decides whether the change is saved.
    /// </summary>
    public bool CheckAvailabilityAndLoadAttachmentInSlotByInventoryID( EAttachmentSlotType slot, EInventoryID invID, bool saveChangeToProfileIfAttached )
    {
        bool retVal = false;

        if ( CheckAvailability ( invID ) )
        {
            SuitAttachment attachment = SuitAttachmentFactory.CreateAttachmentFromID( invID );
            if ( attachment != null )
            {
                retVal = PutAttachmentInSlot( slot, attachment, saveChangeToProfileIfAttached );
            }
        }

        return retVal;
    }


    /// <summary>
    /// Places the attachment only when it is valid, its own slot equals slotToFill, and the
    /// equipped suit's static data has that slot; each refusal logs a warning and returns false. On
    /// success the previous attachment in the slot is replaced and the achievement helper is told.
    /// When asked, the new layout is then written to the suit's saved record and the profile is
    /// saved.
    /// </summary>
    protected bool PutAttachmentInSlot( EAttachmentSlotType slotToFill, SuitAttachment attachment, bool saveChangeToProfileIfAttached )
    {
        bool retVal = false;
        
        if ( attachment != null && attachment.IsValidAttachment() )
        {
            EAttachmentSlotType attachmentSlot = attachment.AttachmentSlot;
            // The requested slot must match the attachment's own slot, so a caller passing the
            // wrong slot cannot put a head item into the chest slot.
            if ( attachmentSlot == slotToFill )
            {
                // Slot support comes from EquippedSuitStaticData, so a suit level whose data lacks
                // a chest slot refuses chest items here.
                if ( SuitSupportsAttachmentSlot( slotToFill ) )
                {
                    switch ( attachmentSlot )
                    {
                        case EAttachmentSlotType.Head:
                        {
                            HeadAttachment = attachment;
                            retVal = true;
                        }
                        break;
    
                        case EAttachmentSlotType.Shoulder:
                        {
                            ShoulderAttachment = attachment;
                            retVal = true;
                        }
                        break;
    
                        case EAttachmentSlotType.Chest:
                        {
                            ChestAttachment = attachment;
                            retVal = true;
                        }
                        break;
    
                        case EAttachmentSlotType.Program:
                        {
                            ProgramAttachment = attachment;
                            retVal = true;
                        }
                        break;
    
                        default:
                        {
                            Debug.LogWarning( "Tried Put Attachment In Slot for suit attachment:"+ attachment.SA_UnifiedInvID + " with unsupported slot type " + attachmentSlot );
                            retVal = false;
                        }
                        break;
                    }
                    
                    // The achievement notice is sent only after a slot was actually filled. That
                    // includes profile loading, where nothing is saved.
                    if ( retVal == true )
                    {
                        // We can pass invID for SA_UnifiedInvID because this is created from a factory that handles ID verification
                        AchievementHelper.EquippedNewAttachmentToPowerSuit( EquippedSuit, attachmentSlot, attachment );
                    }
                }
                else
                {
                    Debug.LogWarning ( "Suit config:" + EquippedSuit + ":" + EquippedSuitLevel + " doens't have attachment slot:" + attachmentSlot );
                }
            }
            else
            {
                Debug.LogWarning( "Trying fill slot:" + slotToFill + " with invalid attachment for slot:" + attachment.GetInvData().InvName.ResolveToString() + " slot:" + attachment.AttachmentSlot );
            }
        }
        else
        {
            Debug.LogWarning ( "no attachment specified or default object attachment" );
        }

        // Only a filled slot with the flag set triggers the write-back. Profile loading passes
        // false, so rebuilding slots from the saved record doesn't rewrite that record or start a
        // save for each slot.
        if ( retVal && saveChangeToProfileIfAttached )
        {
            SaveSuitAttachmentConfigToProfile(); // put New attachment config back into profile because a slot was changed.            
            HACK_ProfileManagerSingleton.Instance.SaveSignedInProfile( true, true ); // save the player config async because they had an attachment -- this would not be valid if we're bulk loading attachments from a savefile, which is why it's optional via param
        }


        return retVal;
    }

    // Remove an attachment that is in a suit if there is one.
    public void RemoveAttachmentFromSlot( EAttachmentSlotType slot )
    {
        // Clears the matching slot, then writes the layout to the suit's saved record. The write
        // happens even for an unsupported slot value, where nothing was cleared. Unlike
        // PutAttachmentInSlot, this method does not call SaveSignedInProfile.
        switch ( slot )
        {
            case EAttachmentSlotType.Head:
            {
                HeadAttachment = null;
            }
            break;

            case EAttachmentSlotType.Shoulder:
            {
                ShoulderAttachment = null;
            }
            break;

            case EAttachmentSlotType.Chest:
            {
                ChestAttachment = null;
            }
            break;

            case EAttachmentSlotType.Program:
            {
                ProgramAttachment = null;
            }
            break;

            default:
            {
                Debug.LogWarning( "Tried RemoveAttachmentFromSlot with unsupported slot type " + slot );
            }
            break;
        }

        SaveSuitAttachmentConfigToProfile();
    }

    /// <summary>
    /// Each HasValid check treats a null slot and an attachment that fails IsValidAttachment the
    /// same way, as empty.
    /// </summary>
    public bool HasValidHeadAttachment()
    {
        if ( HeadAttachment != null && HeadAttachment.IsValidAttachment() )
        {
            return true;
        }

        return false;
    }

    public bool HasValidShoulderAttachment()
    {
        if ( ShoulderAttachment != null && ShoulderAttachment.IsValidAttachment() )
        {
            return true;
        }

        return false;
    }

    public bool HasValidChestAttachment()
    {
        if ( ChestAttachment != null && ChestAttachment.IsValidAttachment() )
        {
            return true;
        }

        return false;
    }


    public bool HasValidProgramAttachment()
    {
        if ( ProgramAttachment != null && ProgramAttachment.IsValidAttachment() )
        {
            return true;
        }

        return false;
    }

    // returns -1 if program supports invalid program, 0 if valid program id, but program has no charges
    public int GetEquippedProgramAttachmentChargeCount()
    {
        // Stays -1 when no valid program is fitted or the profile reports it locked. Otherwise it
        // is the profile's charge count, which can be 0 once the charges are spent.
        int chargeCount = -1;

        if ( HasValidProgramAttachment() )
        {
            bool isUnlocked;
            int charges;

            HACK_ProfileManagerSingleton.Instance.GetInventoryUnlockAndCharges( ProgramAttachment.SA_UnifiedInvID, out isUnlocked, out charges );
            if ( isUnlocked )
            {
                chargeCount = charges;
            }
        }

        return chargeCount;
    }

    //////////////////////////////////////////////////////////////////////////
    // Suit attachment query helpers

    public SuitStaticData GetEquippedSuitStaticData()
    {
        // Returns the cached reference set by the constructor or by the last successful suit or
        // level change.
        return EquippedSuitStaticData;
    }

    /// <summary>
    /// Reads the slot flags from the cached static data for the equipped suit type and level. Any
    /// slot value other than the four known ones logs a warning and counts as unsupported.
    /// </summary>
    public bool SuitSupportsAttachmentSlot( EAttachmentSlotType slot )
    {
        bool retVal = false;
        switch ( slot )
        {
            case EAttachmentSlotType.Head:
            {
                retVal = EquippedSuitStaticData.HasHeadAttachmentSlot;
            }
            break;

            case EAttachmentSlotType.Shoulder:
            {
                retVal = EquippedSuitStaticData.HasShoulderAttachmentSlot;
            }
            break;

            case EAttachmentSlotType.Chest:
            {
                retVal = EquippedSuitStaticData.HasChestAttachmentSlot;
            }
            break;

            case EAttachmentSlotType.Program:
            {
                retVal = EquippedSuitStaticData.HasProgramAttachmentSlot;
            }
            break;

            default:
            {
                Debug.LogWarning( "Checked for suit attachment slot with unsupported slot type " + slot );
                retVal = false;
            }
            break;
        }

        return retVal;
    }

    /// <summary>
    /// True only when the suit has the slot and the slot holds a valid attachment. An attachment
    /// left in a slot the suit doesn't support reads as absent.
    /// </summary>
    public bool SuitHasAttachmentInAttachmentSlot( EAttachmentSlotType slot )
    {
        bool retVal = false;

        if ( SuitSupportsAttachmentSlot( slot ) )
        {
            switch ( slot )
            {
                case EAttachmentSlotType.Head:      { retVal = HasValidHeadAttachment();        }   break;
                case EAttachmentSlotType.Shoulder:  { retVal = HasValidShoulderAttachment();    }   break;
                case EAttachmentSlotType.Chest:     { retVal = HasValidChestAttachment();       }   break;
                case EAttachmentSlotType.Program:   { retVal = HasValidProgramAttachment();     }   break;

                default:
                {
                    Debug.LogWarning ( "Checked for suit attachment slot with unsupported slot type " + slot );
                    retVal = false;
                }
                break;
            }
        }

        return retVal;
    }

    // null is a valid return if there is no attachment.
    public SuitAttachment GetAttachmentInSlot( EAttachmentSlotType slot )
    {
        // Returns null for an unsupported slot, an empty slot, or an attachment that fails
        // IsValidAttachment, so callers only need a null check.
        SuitAttachment retVal = null;

        if ( SuitSupportsAttachmentSlot( slot ) )
        {
            switch ( slot )
            {
                case EAttachmentSlotType.Head:      { retVal = HeadAttachment;     }   break;
                case EAttachmentSlotType.Shoulder:  { retVal = ShoulderAttachment; }   break;
                case EAttachmentSlotType.Chest:     { retVal = ChestAttachment;    }   break;
                case EAttachmentSlotType.Program:   { retVal = ProgramAttachment;  }   break;

                default:
                {
                    Debug.LogWarning ( "Checked for suit attachment slot with unsupported slot type " + slot );
                    retVal = null;
                }
                break;
            }

            if ( retVal == null || !retVal.IsValidAttachment() )
            {
                retVal = null;
            }
        }

        return retVal;            
    }

    // This one is preferred over the one above so that we could actually just hand out the one that was loaded from cache that the attachment generally already has.
    // Could also do a big lookup, but we don't handle all items yet, so just pass prefab data for now
    public bool GetAttachmentInSlotUnifiedInvData( EAttachmentSlotType slot, out UnifiedInventoryConfigDataContainer attachInvData )
    {
        // Prefers the inventory data the attachment already cached when it was built. If that load
        // failed, it asks the inventory config prefab again using the attachment's ID. The out
        // value is null whenever the slot yields no valid attachment.
        bool retVal = false;
        
        SuitAttachment attach = GetAttachmentInSlot( slot );
        if ( attach != null && attach.IsValidAttachment() )
        {
            if ( attach.IsCachedInvDataLoaded )
            {
                attachInvData = attach.GetInvData(); // no need to reload the ID from resources for every inventory lookup
                retVal = attach.IsCachedInvDataLoaded;
            }
            else
            {
                // unlikely but load a uncached suit attachment w/ whatever config we have
                retVal = HACK_UnifiedInventoryConfigData.PrefabInstance.GetInventoryConfigData( attach.SA_UnifiedInvID, out attachInvData );
            }
        }
        else
        {
            retVal = false;
            attachInvData = null;
        }

        return retVal;
    }

    //////////////////////////////////////////////////////////////////////////
    // SuitAttachment System Support

    public bool IsValidateSuitConfigForPlayer( ProfileManager playerProfile )
    {
        bool retVal = true;

        Debug.LogWarning( "TODO - implement check for valid suit configuration" );

        return retVal;
    }

    public bool UpdateSuitLevelForSuitType( ProfileManager playerProfile )
    {
        // Brings the equipped level in line with the level the profile records for this suit type.
        // Returns true only when the level differed and static data exists for the new level; then
        // the level, the inspector mirror and the cached static data change together. The slots
        // are left as they are.
        uint playerSuitLevel = HACK_SuitUnlockHelper.GetSuitTypeCurrentLevelForPlayer( EquippedSuit, playerProfile );
        
        if ( playerSuitLevel != EquippedSuitLevel )
        {
            // cache sure StaticData Is updated
            SuitStaticData suitStaticData;
            // If the table has no entry for the new level, nothing changes and the method returns
            // false, so the old level and its data stay paired.
            if ( SuitStaticDataTable.Data.GetStaticDataForSuitTypeAndLevel( EquippedSuit, playerSuitLevel, out suitStaticData ) )
            {
                EquippedSuitLevel       = playerSuitLevel;
                hack_SuitLevelInspector = (int)EquippedSuitLevel;
                EquippedSuitStaticData  = suitStaticData;
                return true;
            }
        }

        return false;
    }


    public bool ChangeSuitToType( ESuitType newSuitType, ProfileManager playerProfile )
    {
        // Switches suit type only when the unlock helper reports it usable. The level comes from
        // the player's progress for that type, and the matching static data goes to
        // SetupSuitFromStaticData, which reloads that suit's saved attachments. Each failure logs
        // a warning and leaves the current suit untouched.
        bool retVal = false;
        if ( HACK_SuitUnlockHelper.IsSuitTypeAvailableForUse( newSuitType, playerProfile ) ) // Bug 5100 - removing level progression for players of 1.3
        {
            uint suitLevel = HACK_SuitUnlockHelper.GetSuitTypeCurrentLevelForPlayer( newSuitType, playerProfile );
            SuitStaticData suitStaticData;

            if ( SuitStaticDataTable.Data.GetStaticDataForSuitTypeAndLevel( newSuitType, suitLevel, out suitStaticData ) )
            {
                retVal = SetupSuitFromStaticData( suitStaticData, playerProfile );
            }
            else
            {
                Debug.LogWarning( "Unable to find Suit Static Data for suitType:" + newSuitType + " level:" + suitLevel + " unable to change suit types" );
            }
        }
        else
        {
            Debug.LogWarning( "Player tried to use locked suittype:" + newSuitType.ToString() );
        }

        return retVal;
    }

    // Theoretically there should only be one level per device right now. maybe none.
    // It might be overkill, but this way we don't have to wait for messed up 
    //      save games on every single call and can know that their suit should be valid.
    public bool FittingHelper_CanUseAttachmentForSuit ( EInventoryID attachmentID, ProfileManager playerProfile )
    {
        // Requires a non-null profile reporting the item unlocked with at least one charge. It
        // then compares the equipped suit level with a fixed level per attachment: 2 for the two
        // head items, 4 for the two shoulder items, 7 for the chest item. For example,
        // ComboMultiplier on a level 3 suit passes, while TimeDisruptor on the same suit fails.
        // IDs not listed log a warning and keep SuitContants.SuitLevelInvalid as the required
        // level.
        bool retVal = false;

        bool isUnlocked;
        int charges;

        if ( playerProfile != null && playerProfile.GetInventoryUnlockAndCharges( attachmentID, out isUnlocked, out charges ) && isUnlocked && charges > 0 )
        {
            // must only have one of these two now -- ensured in store
            uint fittingNeededSuiteLevel = SuitContants.SuitLevelInvalid;
            if ( attachmentID == EInventoryID.Attachment_Head_ComboMultiplier || attachmentID == EInventoryID.Attachment_Head_DetectionSlowdown )
            {
                fittingNeededSuiteLevel = 2;
            }
            else if ( attachmentID == EInventoryID.Attachment_Shoulder_AlertJammer || attachmentID == EInventoryID.Attachment_Shoulder_TimeDisruptor )
            {
                fittingNeededSuiteLevel = 4;
            }
            else if ( attachmentID == EInventoryID.Attachment_Chest_CoreInfiltrator )
            {
                fittingNeededSuiteLevel = 7;
            }
            else
            {
                Debug.LogWarning( "Unrecognized attachmentID:" + attachmentID );
            }

            if ( EquippedSuitLevel >= fittingNeededSuiteLevel )
            {
                retVal = true;
            }
        }

        return retVal;
    }
}
