/*
 * Every method except the four slot-touched ones passes straight through to the same-named method
 * of MenuLogic. Those four all call SuitAttachmentSlotTouched, each supplying its own
 * EAttachmentSlotType, which lets the view bind a parameterless handler to each slot.
 */
using UnityEngine;

//forwards the button clicks of the view of the inventory and suits menu to its menu
public class Menu_InventoryAndSuits_Bridge : MonoBehaviour
{
    /// <summary>
    /// Every handler dereferences this, so it must be set before any button is used.
    /// </summary>
    public Menu_InventoryAndSuits MenuLogic;

    public void CloseMenu()
    {
        MenuLogic.CloseMenu();
    }

    public void OpenStoreMenu()
    {
        MenuLogic.OpenStoreMenu();
    }

    public void TrySelectDefaultSuit()
    {
        MenuLogic.TrySelectDefaultSuit();
    }

    public void TrySelectJuggernautSuit()
    {
        MenuLogic.TrySelectJuggernautSuit();
    }

    public void TrySelectGuardianSuit()
    {
        MenuLogic.TrySelectGuardianSuit();
    }

    public void ShowDefaultSuitInfo()
    {
        MenuLogic.ShowDefaultSuitInfo();
    }

    public void ShowJuggernautSuitInfo()
    {
        MenuLogic.ShowJuggernautSuitInfo();
    }

    public void ShowGuardianSuitInfo()
    {
        MenuLogic.ShowGuardianSuitInfo();
    }

    /// <summary>
    /// Removal has a separate named method per attachment slot, while touches share one method
    /// keyed by slot type.
    /// </summary>
    public void RemoveSuitHeadAttachment()
    {
        MenuLogic.RemoveSuitHeadAttachment();
    }

    public void RemoveSuitShoulderAttachment()
    {
        MenuLogic.RemoveSuitShoulderAttachment();
    }

    public void RemoveSuitChestAttachment()
    {
        MenuLogic.RemoveSuitChestAttachment();
    }

    public void RemoveSuitProgramAttachment()
    {
        MenuLogic.RemoveSuitProgramAttachment();
    }

    /// <summary>
    /// Head, shoulder, chest and program each map to the enum value of the same name, and that
    /// mapping has to stay matched to the slot the button sits on.
    /// </summary>
    public void HeadSlotTouched()
    {
        MenuLogic.SuitAttachmentSlotTouched(EAttachmentSlotType.Head);
    }

    public void ShoulderSlotTouched()
    {
        MenuLogic.SuitAttachmentSlotTouched(EAttachmentSlotType.Shoulder);
    }

    public void ChestSlotTouched()
    {
        MenuLogic.SuitAttachmentSlotTouched(EAttachmentSlotType.Chest);
    }

    public void ProgramSlotTouched()
    {
        MenuLogic.SuitAttachmentSlotTouched(EAttachmentSlotType.Program);
    }
}
