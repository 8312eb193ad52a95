using UnityEngine;

//forwards the button clicks of the view of a tutorial to its menu
public class Menu_TutorialGeneric_Bridge : MonoBehaviour
{
    public Menu_TutorialGeneric MenuLogic;

    public void NotifyMenuClosed()
    {
        MenuLogic.NotifyMenuClosed();
    }
}
