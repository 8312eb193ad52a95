/*
 * Each method passes its click on unchanged to the Game_HUD_Standard in MenuLogic, so MenuLogic
 * must be assigned before any button is used.
 */
using UnityEngine;

//forwards the button clicks of the view of the game HUD to its menu
public class Menu_Test_HUD_Bridge : MonoBehaviour
{
    public Game_HUD_Standard MenuLogic;

    public void ButtonClick_MoveUp()
    {
        MenuLogic.ButtonClick_MoveUp();
    }

    public void ButtonClick_MoveDown()
    {
        MenuLogic.ButtonClick_MoveDown();
    }

    public void ButtonClick_MoveLeft()
    {
        MenuLogic.ButtonClick_MoveLeft();
    }

    public void ButtonClick_MoveRight()
    {
        MenuLogic.ButtonClick_MoveRight();
    }

    public void ButtonClick_DropShape()
    {
        MenuLogic.ButtonClick_DropShape();
    }

    /// <summary>
    /// Grabbing is a pair of calls: the view calls this on press and ButtonRelease_EndShapeGrab on
    /// release.
    /// </summary>
    public void ButtonPress_StartShapeGrab()
    {
        MenuLogic.ButtonPress_StartShapeGrab();
    }

    public void ButtonRelease_EndShapeGrab()
    {
        MenuLogic.ButtonRelease_EndShapeGrab();
    }

    public void ButtonClick_Pause()
    {
        MenuLogic.ButtonClick_Pause();
    }

    public void ButtonClick_UseActiveInventory1()
    {
        MenuLogic.ButtonClick_UseActiveInventory1();
    }
}
