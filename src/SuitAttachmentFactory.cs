/*
 * Maps inventory IDs to suit attachment objects and to the minimum number of charges needed before
 * an item can be fitted. Each of the five suit attachments gets its own class. The five programs
 * share SuitAttachment_Program, built with the ID passed in. Any other ID gets null from the
 * creator and -1 from the charge lookup, each with a warning, and PlayerSuitTypeSetupInfo checks
 * the charge minimum before asking for an object.
 */
using UnityEngine;

/// //////////////////////////////////////////////////////////////////////////
// SuitAttachmentFactory

public class SuitAttachmentFactory 
{
    /// <summary>
    /// Returns a new object on every call, so each fitting gets its own instance and its own load
    /// of cached inventory data.
    /// </summary>
    public static SuitAttachment CreateAttachmentFromID( EInventoryID attachmentID )
    {
        SuitAttachment retVal = null;

        switch ( attachmentID )    
        {
            case EInventoryID.Attachment_Head_DetectionSlowdown:
                {
                    retVal = new SuitAttachment_DetectionSlowdown();
                }
                break;

            case EInventoryID.Attachment_Head_ComboMultiplier:
                {
                    retVal = new SuitAttachment_ComboMultiplier();
                }
                break;

            case EInventoryID.Attachment_Shoulder_AlertJammer:
                {
                    retVal = new SuitAttachment_AlertJammer();
                }
                break;

            case EInventoryID.Attachment_Shoulder_TimeDisruptor:
                {
                    retVal = new SuitAttachment_TimeDisruptor();                    
                }
                break;

            case EInventoryID.Attachment_Chest_CoreInfiltrator:
                {
                    retVal = new SuitAttachment_CoreInfiltrator();
                }
                break;


            // All program IDs fall through to one case; the ID is stored on the object, so one
            // class covers all five.
            case EInventoryID.Program_ElectricSpark:
            case EInventoryID.Program_ElectricBurst:
            case EInventoryID.Program_PulseSpark:
            case EInventoryID.Program_ElectricStorm:
            case EInventoryID.Program_PulseBurst:
                {
                    retVal = new SuitAttachment_Program( attachmentID ); // all programs valid suit attachments in P1
                }
                break;

            // Unknown IDs, EInventoryID.INVALID included, return null, and the fitting path treats
            // that as a failed attachment.
            default:
                {
                    Debug.LogWarning( "Tried to create attachment with unknown attachment id " + attachmentID );
                    retVal = null;
                }
                break;

        }

        return retVal;
    }

    /// <summary>
    /// Suit attachments need at least 1 charge and programs need 0. An unlisted ID gets -1, which
    /// CheckAvailability reads as never attachable.
    /// </summary>
    public static int Temp_MinChargesNeededToAttachToSuit ( EInventoryID attachmentID )
    {
        int minChargesNeeded = 0;
        switch( attachmentID )
        {
            case EInventoryID.Attachment_Head_DetectionSlowdown:
            case EInventoryID.Attachment_Head_ComboMultiplier:
            case EInventoryID.Attachment_Shoulder_AlertJammer:
            case EInventoryID.Attachment_Shoulder_TimeDisruptor:
            case EInventoryID.Attachment_Chest_CoreInfiltrator:
            {
                minChargesNeeded = 1;
            }
            break;

            case EInventoryID.Program_ElectricSpark:
            case EInventoryID.Program_ElectricBurst:
            case EInventoryID.Program_PulseSpark:
            case EInventoryID.Program_ElectricStorm:
            case EInventoryID.Program_PulseBurst:
            {
                minChargesNeeded = 0; // workaround since we get x charges by purchasing the item and there are no "sugar level" attachments
            }
            break;

            default:
            {
                Debug.LogWarning( "with unknown attachment id " + attachmentID );
                minChargesNeeded = -1; // means the item can't be attached
            }
            break;
        }
        
        return minChargesNeeded;
}
}
