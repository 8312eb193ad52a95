using UnityEngine;

//forwards the button clicks of the view of the three-button popup to its menu
public class Menu_ThreeButtonPopup_Bridge : MonoBehaviour
{
    public Menu_ThreeButtonPopup MenuLogic;

    public void OnClick_ButtonLeft()
    {
        MenuLogic.OnClick_ButtonLeft();
    }

    public void OnClick_ButtonCenter()
    {
        MenuLogic.OnClick_ButtonCenter();
    }

    public void OnClick_ButtonRight()
    {
        MenuLogic.OnClick_ButtonRight();
    }
}
