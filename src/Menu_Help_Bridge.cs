/*
 * The tutorial buttons do not go through MenuLogic but call the static
 * OpenTutorialMenusFromHelpMenu directly, with one method per tutorial numbered 1 to 12. They
 * therefore work even when MenuLogic is unset, and only NotifyMenuClosed touches the Menu_Help
 * instance.
 */
using UnityEngine;

//forwards the button clicks of the help view: each tutorial button opens its tutorial, close closes the help
public class Menu_Help_Bridge : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before the close button is used, since NotifyMenuClosed dereferences it.
    /// </summary>
    public Menu_Help MenuLogic;

    public void NotifyMenuClosed()
    {
        MenuLogic.NotifyMenuClosed();
    }

    /// <summary>
    /// No tutorial number is passed, so each tutorial needs its own parameterless method here
    /// matching its static counterpart.
    /// </summary>
    public void MenuCallOpenTutorial1()
    {
        OpenTutorialMenusFromHelpMenu.MenuCallOpenTutorial1();
    }

    public void MenuCallOpenTutorial2()
    {
        OpenTutorialMenusFromHelpMenu.MenuCallOpenTutorial2();
    }

    public void MenuCallOpenTutorial3()
    {
        OpenTutorialMenusFromHelpMenu.MenuCallOpenTutorial3();
    }

    public void MenuCallOpenTutorial4()
    {
        OpenTutorialMenusFromHelpMenu.MenuCallOpenTutorial4();
    }

    public void MenuCallOpenTutorial5()
    {
        OpenTutorialMenusFromHelpMenu.MenuCallOpenTutorial5();
    }

    public void MenuCallOpenTutorial6()
    {
        OpenTutorialMenusFromHelpMenu.MenuCallOpenTutorial6();
    }

    public void MenuCallOpenTutorial7()
    {
        OpenTutorialMenusFromHelpMenu.MenuCallOpenTutorial7();
    }

    public void MenuCallOpenTutorial8()
    {
        OpenTutorialMenusFromHelpMenu.MenuCallOpenTutorial8();
    }

    public void MenuCallOpenTutorial9()
    {
        OpenTutorialMenusFromHelpMenu.MenuCallOpenTutorial9();
    }

    public void MenuCallOpenTutorial10()
    {
        OpenTutorialMenusFromHelpMenu.MenuCallOpenTutorial10();
    }

    public void MenuCallOpenTutorial11()
    {
        OpenTutorialMenusFromHelpMenu.MenuCallOpenTutorial11();
    }

    public void MenuCallOpenTutorial12()
    {
        OpenTutorialMenusFromHelpMenu.MenuCallOpenTutorial12();
    }
}
