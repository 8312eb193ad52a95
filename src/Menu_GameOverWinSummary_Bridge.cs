using UnityEngine;

//forwards the button clicks of the view of the win summary menu to its menu
public class Menu_GameOverWinSummary_Bridge : MonoBehaviour
{
    public Menu_GameOverWinSummary MenuLogic;

    public void ClickedInventory()
    {
        MenuLogic.ClickedInventory();
    }

    public void ClickedPostToFacebook()
    {
        MenuLogic.ClickedPostToFacebook();
    }

    public void ClickedPostToTwitter()
    {
        MenuLogic.ClickedPostToTwitter();
    }

    public void ClickedContinue()
    {
        MenuLogic.ClickedContinue();
    }
}
