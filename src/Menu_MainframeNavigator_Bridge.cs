/*
 * Each of the ten public methods calls the same-named method of MenuLogic with no arguments and
 * adds nothing of its own, so MenuLogic has to be set before any button of the view is clicked.
 */
using UnityEngine;

//forwards the button clicks of the view of the mainframe map to its menu
public class Menu_MainframeNavigator_Bridge : MonoBehaviour
{
    public Menu_MainframeNavigator MenuLogic;

    /// <summary>
    /// Previous and next only ask MenuLogic to move, and no bound on the mainframe index is applied
    /// here.
    /// </summary>
    public void GotoPreviousMainframe()
    {
        MenuLogic.GotoPreviousMainframe();
    }

    public void GotoNextMainframe()
    {
        MenuLogic.GotoNextMainframe();
    }

    public void EnterNode()
    {
        MenuLogic.EnterNode();
    }

    public void LikeSyratorGameFacebookPage()
    {
        MenuLogic.LikeSyratorGameFacebookPage();
    }

    public void SendTestFlightFeedback()
    {
        MenuLogic.SendTestFlightFeedback();
    }

    public void OpenStore()
    {
        MenuLogic.OpenStore();
    }

    public void OpenInventory()
    {
        MenuLogic.OpenInventory();
    }

    public void OpenSettings()
    {
        MenuLogic.OpenSettings();
    }

    public void OpenHelp()
    {
        MenuLogic.OpenHelp();
    }

    public void OpenCreditsMenu()
    {
        MenuLogic.OpenCreditsMenu();
    }
}
