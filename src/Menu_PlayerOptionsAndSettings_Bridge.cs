/*
 * Each handler reads the new value from UIToggle.current or UIPopupList.current, the control whose
 * change event is running, and passes it on only while ForwardToggleChanges is true. HideMenu
 * forwards regardless of that flag.
 */
using UnityEngine;

//forwards the toggle and list changes of the options view to its menu, unless the menu is setting them up itself
public class Menu_PlayerOptionsAndSettings_Bridge : MonoBehaviour
{
    public Menu_PlayerOptionsAndSettings MenuLogic;
    /// <summary>
    /// This defaults to false, and changes are dropped until it is set true.
    /// </summary>
    public bool ForwardToggleChanges;

    public void MusicEnabledChanged()
    {
        if (ForwardToggleChanges)
            MenuLogic.SetMusicEnabled(UIToggle.current.value);
    }

    public void SfxEnabledChanged()
    {
        if (ForwardToggleChanges)
            MenuLogic.SetSfxEnabled(UIToggle.current.value);
    }

    public void InvertMovementChanged()
    {
        if (ForwardToggleChanges)
            MenuLogic.ToggleInvertMovementChanged(UIToggle.current.value);
    }

    public void ContextHudIconsEnabledChanged()
    {
        if (ForwardToggleChanges)
            MenuLogic.SetContextHudIconsEnabled(UIToggle.current.value);
    }

    /// <summary>
    /// The popup list itself is passed along with its selected value string.
    /// </summary>
    public void MovementControlTypeChanged()
    {
        if (ForwardToggleChanges)
            MenuLogic.SetMovementControlType(UIPopupList.current.value, UIPopupList.current);
    }

    public void HideMenu()
    {
        MenuLogic.HideMenu();
    }
}
