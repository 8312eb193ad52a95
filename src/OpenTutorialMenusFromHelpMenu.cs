/*
 * Static entry points, one for each tutorial set from 1 to 12. Each takes no arguments, so the set
 * is fixed by which method is called, and each passes its set to one shared helper.
 */
using UnityEngine;

public class OpenTutorialMenusFromHelpMenu
{
    static public void MenuCallOpenTutorial1()
    {
        ShowTutorialMenuInMainframe(EMenuType.TutorialSet1);
    }
    static public void MenuCallOpenTutorial2()
    {
        ShowTutorialMenuInMainframe(EMenuType.TutorialSet2);
    }
    static public void MenuCallOpenTutorial3()
    {
        ShowTutorialMenuInMainframe(EMenuType.TutorialSet3);
    }
    static public void MenuCallOpenTutorial4()
    {
        ShowTutorialMenuInMainframe(EMenuType.TutorialSet4);
    }
    static public void MenuCallOpenTutorial5()
    {
        ShowTutorialMenuInMainframe(EMenuType.TutorialSet5);
    }
    static public void MenuCallOpenTutorial6()
    {
        ShowTutorialMenuInMainframe(EMenuType.TutorialSet6);
    }
    static public void MenuCallOpenTutorial7()
    {
        ShowTutorialMenuInMainframe(EMenuType.TutorialSet7);
    }
    static public void MenuCallOpenTutorial8()
    {
        ShowTutorialMenuInMainframe(EMenuType.TutorialSet8);
    }
    static public void MenuCallOpenTutorial9()
    {
        ShowTutorialMenuInMainframe(EMenuType.TutorialSet9);
    }
    static public void MenuCallOpenTutorial10()
    {
        ShowTutorialMenuInMainframe(EMenuType.TutorialSet10);
    }
    static public void MenuCallOpenTutorial11()
    {
        ShowTutorialMenuInMainframe(EMenuType.TutorialSet11);
    }
    static public void MenuCallOpenTutorial12()
    {
        ShowTutorialMenuInMainframe(EMenuType.TutorialSet12);
    }


    static private void ShowTutorialMenuInMainframe(EMenuType tutorial)
    {
        // A null callback means nothing is notified when the tutorial closes, and the helper's
        // result is discarded.
        HACK_TutorialHelper.OpenTutorialMenu(tutorial, null);
    }
}
