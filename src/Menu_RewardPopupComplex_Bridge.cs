using UnityEngine;

//forwards the button clicks of the view of the reward popup to its menu
public class Menu_RewardPopupComplex_Bridge : MonoBehaviour
{
    public Menu_RewardPopupComplex MenuLogic;

    public void ClickedPostToFacebook()
    {
        MenuLogic.ClickedPostToFacebook();
    }

    public void ClickedPostToTwitter()
    {
        MenuLogic.ClickedPostToTwitter();
    }

    public void ClickNextPanel()
    {
        MenuLogic.ClickNextPanel();
    }

    public void ClickPrevPanel()
    {
        MenuLogic.ClickPrevPanel();
    }

    public void CloseMenu()
    {
        MenuLogic.CloseMenu();
    }
}
