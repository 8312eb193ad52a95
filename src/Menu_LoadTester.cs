/*
 * Debug IMGUI panel that lists every menu type as a button, opens the chosen type through the
 * tutorial helper and can force-close the menu it opened.
 */
using UnityEngine;

public class Menu_LoadTester : CoreMonoBehaviour
{
 
     Vector2 ScrollPos;
     EMenuType SelectedMenuType;
    Menu_TutorialGeneric CurrentOpenMenu = null;
    EMenuType CurrentOpenMenuType = EMenuType.MenuInvalid;
   void OnGUI()
   {
       ScrollPos = GUILayout.BeginScrollView(ScrollPos);

       GUILayout.Label("Active Menu:");
       if (CurrentOpenMenu != null)
       {
           GUILayout.Label(CurrentOpenMenuType.ToString());
           // Greys out the type and create buttons while a menu is open; the setting is restored
           // below so the kill button stays usable.
           GUI.enabled = false;
       }
       else
           GUILayout.Label("None");

       foreach( EMenuType enumType in System.Enum.GetValues( typeof( EMenuType ) ))
       {
           if (GUILayout.Button(enumType.ToString()))
           {
               SelectedMenuType = enumType;
           }
       }

       GUILayout.Label("Selected Menu Type:" + SelectedMenuType.ToString());

       if (GUILayout.Button("create menu"))
       {
           ShowTutorialMenu(SelectedMenuType);
       }

       GUI.enabled = true;

       
       if (CurrentOpenMenu != null)
       {
           if (GUILayout.Button("Force Kill Open Menu"))
           {
               // The menu is taken off the controller's stack before its objects are destroyed, so
               // no stack entry points at a destroyed root.
               Engine_MenuController.CloseMenuEvenIfNotCurrent(CurrentOpenMenu.Menu_Root);
               if (CurrentOpenMenu != null && CurrentOpenMenu.Menu_Root != null)
               {
                   Destroy(CurrentOpenMenu.Menu_Root);
               }
               if (CurrentOpenMenu != null)
                   Destroy(CurrentOpenMenu);
               CurrentOpenMenu = null;
           }
       }
       
       GUILayout.EndScrollView();

   }

   bool ShowTutorialMenu(EMenuType tutorial)
   {
       Menu_TutorialGeneric menuComponent = HACK_TutorialHelper.OpenTutorialMenu(tutorial, MenuClosedCallback);
       // The open menu is recorded only if both the component and its root exist; otherwise the
       // previous state stays as it was.
       if (menuComponent != null && menuComponent.Menu_Root != null)
       {
           CurrentOpenMenu = menuComponent;
           CurrentOpenMenuType = tutorial;
           return true;
       }
       return false;
   }
   protected void MenuClosedCallback( EMenuType menuType, Menu_TutorialGeneric menuComponent)
   {
       // Clearing the reference when the menu closes on its own turns the type and create buttons
       // back on.
       CurrentOpenMenu = null;
   }
}
