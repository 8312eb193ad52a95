/// <summary>
/// Classifies inventory IDs as programs, suit attachments or suits by checking each against a fixed
/// list of enum members. Any ID outside a list, INVALID included, gives false, and no ID appears in
/// more than one list, so at most one of the three checks is true for a given ID.
/// </summary>
public static class InventoryHelper
{
    #region ITEM_TYPE_IDENTIFICATION
    public static bool IsProgram(EInventoryID InvID)
    {
        bool bool_CheckResult = false;
        switch (InvID)
        {
            case EInventoryID.Program_ElectricSpark:
            case EInventoryID.Program_ElectricBurst:
            case EInventoryID.Program_PulseSpark:
            case EInventoryID.Program_ElectricStorm:
            case EInventoryID.Program_PulseBurst:
                bool_CheckResult = true;
                break;
            default:
                bool_CheckResult = false;
                break;
        }

        return bool_CheckResult;
    }

    /// <summary>
    /// The five listed attachments span head, shoulder and chest slots and make up the whole set.
    /// </summary>
    public static bool IsSuitAttachment(EInventoryID InvID)
    {
        bool bool_CheckResult = false;
        switch (InvID)
        {
            case EInventoryID.Attachment_Head_DetectionSlowdown:
            case EInventoryID.Attachment_Head_ComboMultiplier:
            case EInventoryID.Attachment_Shoulder_AlertJammer:
            case EInventoryID.Attachment_Shoulder_TimeDisruptor:
            case EInventoryID.Attachment_Chest_CoreInfiltrator:
                bool_CheckResult = true;
                break;
            default:
                bool_CheckResult = false;
                break;
        }

        return bool_CheckResult;
    }

    public static bool IsSuit(EInventoryID invID)
    {
        bool bool_CheckResult = false;
        switch (invID)
        {
            case EInventoryID.Suit_Default:
            case EInventoryID.Suit_Juggernaut:
            case EInventoryID.Suit_Guardian:
                bool_CheckResult = true;
                break;
            default:
                bool_CheckResult = false;
                break;
        }

        return bool_CheckResult;
    }


    #endregion
}
