using UnityEngine;

//forwards the button clicks of the view of the store to its menu
public class Menu_StoreFront_Bridge : MonoBehaviour
{
    public Menu_StoreFront MenuLogic;

    public void CloseMenu()
    {
        MenuLogic.CloseMenu();
    }

    public void CenterOnFirstProgram()
    {
        MenuLogic.CenterOnFirstProgram();
    }

    public void CenterOnFirstAttachment()
    {
        MenuLogic.CenterOnFirstAttachment();
    }

    public void OpenInventoryMenu()
    {
        MenuLogic.OpenInventoryMenu();
    }

    public void BuySelectedItemInAllList()
    {
        MenuLogic.BuySelectedItemInAllList();
    }
}
