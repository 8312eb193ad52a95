using UnityEngine;

//forwards the button clicks of the view of the game over failure menu to its menu
public class Menu_GameOverFailure_Bridge : MonoBehaviour
{
    public Menu_GameOverFailure MenuLogic;

    public void ClickedRestartLevel()
    {
        MenuLogic.ClickedRestartLevel();
    }

    public void ClickedPurchaseNewLives()
    {
        MenuLogic.ClickedPurchaseNewLives();
    }

    public void ClickedReturnToMainframe()
    {
        MenuLogic.ClickedReturnToMainframe();
    }
}
