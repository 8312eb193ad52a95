using UnityEngine;

//forwards the button clicks of the view of the pause menu to its menu
public class Menu_StandardPause_Bridge : MonoBehaviour
{
    public Menu_StandardPause MenuLogic;

    public void CloseMenu()
    {
        MenuLogic.CloseMenu();
    }

    public void OpenSettingsMenu()
    {
        MenuLogic.OpenSettingsMenu();
    }

    public void RestartNode()
    {
        MenuLogic.RestartNode(true);
    }

    public void ReturnToMainframeEarly()
    {
        MenuLogic.ReturnToMainframeEarly(true);
    }
}
