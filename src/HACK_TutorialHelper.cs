using UnityEngine;

public class HACK_TutorialHelper
{
    /// <summary>
    /// Creates a new tutorial menu game object and opens it
    /// </summary>
    public static Menu_TutorialGeneric OpenTutorialMenu(EMenuType menu, Menu_TutorialGeneric.MenuClosedDelegate closedCallback)
    {
        GameObject go = new GameObject("_TutorialMenu_" + menu.ToString(), typeof(Menu_TutorialGeneric));
        Menu_TutorialGeneric menuComp = go.GetComponent<Menu_TutorialGeneric>();
        // Both flags are true, so closing destroys the spawned menu and this helper object.
        menuComp.CreateAndOpenMenuOfMenuType(menu,true,true,closedCallback);
        return menuComp;
    }
}
