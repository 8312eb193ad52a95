/*
 * Keeps a stack of open menus as static calls backed by one component that is created on first
 * use, with the last list entry as the top menu. OpenMenu pushes a menu, moves it in front of the
 * current one along z and tells the old and new responders. CloseCurrentMenu pops the top and
 * gives focus to the menu beneath it. CloseMenuEvenIfNotCurrent removes a menu from any depth, and
 * the swap method trades two entries and their depths. CurrentMenu and CurrentMenuResponder cache
 * the top and are updated along with the list, while queries search the list from the top down.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Pairs a menu's root GameObject with the responder that gets its stack notifications; lookups
/// match entries by these references.
/// </summary>
[Serializable]
public class MenuStackInfoHolder
{
    public MenuStackInfoHolder (GameObject newMenuGO, IMenuInterface newMenuResponder)
    {
        MenuGO = newMenuGO;
        MenuResponder = newMenuResponder;
    }
    public GameObject MenuGO;
    public IMenuInterface MenuResponder;
};

public class Engine_MenuController : CoreMonoBehaviour
{
    //keep track of the menu's on the stack
    public List<MenuStackInfoHolder> MenuStackInfo = new List<MenuStackInfoHolder>();
    /// <summary>
    /// CurrentMenu and CurrentMenuResponder cache the top entry; OpenMenu, CloseCurrentMenu and
    /// swaps set them, while removing a menu below the top leaves them alone.
    /// </summary>
    public GameObject CurrentMenu;
    public IMenuInterface CurrentMenuResponder;

    //SINGLETON stuff
    static private Engine_MenuController InternalInstance;
    /// <summary>
    /// Name given to the GameObject that the Controller property creates on demand.
    /// </summary>
    static private string SingletonGameObjectName = "_MenuController";

    static private Engine_MenuController Controller
    {
        get
        {
            // Every static method goes through this property, so the first call to any of them
            // builds the hidden GameObject and its controller if none exists.
            if (InternalInstance == null)
            {
                GameObject gameObj = new GameObject( SingletonGameObjectName, typeof( Engine_MenuController ) );
                InternalInstance = gameObj.GetComponent<Engine_MenuController>( );
            }
            return InternalInstance;
        }
    }
    void OnDestroy( )
    {
        // Clearing the static lets the next access build a fresh controller, whose stack list
        // starts empty.
        InternalInstance = null;
    }
    //end singleton

    static public void OpenMenu(GameObject NewMenuGO, IMenuInterface NewMenuResponder, bool TurnOffCurrentMenu, bool OpenAbovePreviousMenus = true)
    {
        // If either argument is null the whole call does nothing: no push, no move and no
        // notifications.
        if (NewMenuGO != null && NewMenuResponder != null)
        {
            // The entry is pushed before any callback runs, so during those callbacks
            // IsCurrentMenu and GetCurrentMenu already report the new menu as the top.
            Controller.MenuStackInfo.Add(new MenuStackInfoHolder(NewMenuGO, NewMenuResponder));
            if (Controller.CurrentMenuResponder != null)
            {
                // The old top responder learns which menu took focus and whether it should turn
                // itself off.
                Controller.CurrentMenuResponder.NewMenuOpenedLostFocus(NewMenuResponder, TurnOffCurrentMenu);
            }
            if (OpenAbovePreviousMenus)
            {
                Vector3 LastMenuPosition = Vector3.zero;
                if (Controller.CurrentMenu != null)
                {
                    LastMenuPosition = Controller.CurrentMenu.transform.position;
                }
                Vector3 NewMenuPosition = NewMenuGO.transform.position;
                // Each new menu sits 5 units further toward negative z than the current one. For
                // example, a current menu at z=-5 puts the new one at z=-10, and with no current
                // menu it goes to z=-5. The x and y values are left unchanged.
                NewMenuPosition.z = LastMenuPosition.z - 5f;
                NewMenuGO.transform.position = NewMenuPosition;
            }
            // The new responder is told last, after the old one has lost focus and after the move.
            NewMenuResponder.MenuOpened();
            
            Controller.CurrentMenu = NewMenuGO;
            Controller.CurrentMenuResponder = NewMenuResponder;
        }
    }

    //a method that can find the first menu of a certain type
    static public T GetFirstResponderOfType<T>() where T : Component
    {
        T returnResult = null;
        int numStackItems = Controller.MenuStackInfo.Count;
        // The walk runs from the top down, so the most recently opened match wins; the result is
        // null if nothing matches.
        for (int i = numStackItems - 1; i >= 0 ; --i)
        {
            MenuStackInfoHolder curResponder = Controller.MenuStackInfo[i];
            if (curResponder.MenuResponder.GetMenuInterfaceImplementer() is T)
            {
                returnResult = curResponder.MenuResponder.GetMenuInterfaceImplementer() as T;
                break;
            }
        }
        return returnResult;
    }
    static public int GetMenuStackPositionFromResponder(IMenuInterface responder)
    {
        // A result of -1 means the responder is not on the stack; if it appears twice, the topmost
        // index is returned.
        int index = -1;
        int numStackItems = Controller.MenuStackInfo.Count;
        for (int i = numStackItems - 1; i >= 0; --i)
        {
            MenuStackInfoHolder curResponder = Controller.MenuStackInfo[i];
            if (curResponder.MenuResponder == responder)
            {
                index = i;
                break;
            }
        }
        return index;
    }
    static public bool SwapMenuStackPositionsForMenuResponders (IMenuInterface first, IMenuInterface second)
    {
        bool success = false;
        // Both responders must be distinct and non-null and must both be on the stack. Each failed
        // check logs a warning and returns false without touching the stack.
        if (first != null && second != null && first != second)
        {
            if (IsOnMenuStack(first) && IsOnMenuStack(second))
            {
                //check to see that both will accept
                if (first.CanSwapMenuStackPositionsWithMenu(second) && second.CanSwapMenuStackPositionsWithMenu(first))
                {
                    Debug.Log("Swapping is approved by both menus");
                    // Both checks above have passed, so neither index can be -1 here.
                    int firstIndex = GetMenuStackPositionFromResponder(first);
                    int secondIndex = GetMenuStackPositionFromResponder(second);
                    MenuStackInfoHolder firstStackHolder = Controller.MenuStackInfo[firstIndex];
                    MenuStackInfoHolder secondStackHolder = Controller.MenuStackInfo[secondIndex];
                    //cache the positions for the menu
                    Vector3 firstPreviousPosition = firstStackHolder.MenuGO.transform.position;
                    // Both positions are captured before anything moves, so each menu can take the
                    // other's original depth.
                    Vector3 secondPreviousPosition = secondStackHolder.MenuGO.transform.position;

                    //do the swap
                    Controller.MenuStackInfo[firstIndex] = secondStackHolder;
                    Controller.MenuStackInfo[secondIndex] = firstStackHolder;

                    //update the z position of the menu's
                    Vector3 updatedPosition = firstPreviousPosition;
                    // Only z is exchanged. For example, with first at index 1 and z=-10, and
                    // second at index 3 and z=-20, first ends up at index 3 with z=-20 and second
                    // at index 1 with z=-10. Each keeps its own x and y.
                    updatedPosition.z = secondPreviousPosition.z;
                    firstStackHolder.MenuGO.transform.position = updatedPosition;
                    updatedPosition = secondPreviousPosition;
                    updatedPosition.z = firstPreviousPosition.z;
                    secondStackHolder.MenuGO.transform.position = updatedPosition;

                    // If one of the pair was the cached top, the top slot now holds the other
                    // menu, so the cache is switched to it.
                    if (Controller.CurrentMenuResponder == first)
                    {
                        Controller.CurrentMenuResponder = second;
                        Controller.CurrentMenu = secondStackHolder.MenuGO;
                    }
                    else if (Controller.CurrentMenuResponder == second)
                    {
                        Controller.CurrentMenuResponder = first;
                        Controller.CurrentMenu = firstStackHolder.MenuGO;
                    }
                    // These callbacks run after the list and the positions have changed, so
                    // IsCurrentMenu gives each menu's new top status. Each menu also gets its old
                    // index, its new index and its partner.
                    firstStackHolder.MenuResponder.MenuStackPositionSwapped(firstIndex, secondIndex, second, IsCurrentMenu(firstStackHolder.MenuGO));
                    secondStackHolder.MenuResponder.MenuStackPositionSwapped(secondIndex, firstIndex, first, IsCurrentMenu(secondStackHolder.MenuGO));

                    success = true;
                }
                else
                {
                    Debug.LogWarning("Swapping denied by one of the menus!");
                }
            }
            else
            {
                // These values are recomputed only for the warning text.
                bool firstOnStack = IsOnMenuStack(first);
                bool secondOnStack = IsOnMenuStack(second);
                Debug.LogWarning("Menu Swap Failed because first:" + firstOnStack + " or second:" + secondOnStack + " isn't on the stack");
            }
        }
        else
        {
            Debug.LogWarning("menu swap failed because first:(" + first + ") second:(" + second + ") are null or the same object");
        }
        return success;
    }

    static public bool IsOnMenuStack(IMenuInterface menuResponder)
    {
        bool returnValue = false;
        for (int i = Controller.MenuStackInfo.Count - 1; i >= 0 ; --i )
        {
            MenuStackInfoHolder curResponder = Controller.MenuStackInfo[i];
            if (curResponder.MenuResponder == menuResponder)
            {
                returnValue = true;
                break;
            }
        }
        return returnValue;
    }

    static public bool IsOnMenuStack(GameObject MenuGO)
    {
        bool returnValue = false;
        for(int i = Controller.MenuStackInfo.Count - 1; i >= 0; i--)
        {
            MenuStackInfoHolder curStack = Controller.MenuStackInfo[i];
            if (curStack.MenuGO == MenuGO)
            {
                returnValue = true;
                break;
            }
        }
        return returnValue;
    }

    /// <summary>
    /// Compares against the last list entry rather than the CurrentMenu field, and gives false for
    /// an empty stack.
    /// </summary>
    static public bool IsCurrentMenu(GameObject MenuGO)
    {
        int stackTop = Controller.MenuStackInfo.Count;
        if (stackTop > 0 && Controller.MenuStackInfo[stackTop - 1].MenuGO == MenuGO)
            return true;
        return false;
    }

    static public GameObject GetCurrentMenu()
    {
        int stackTop = Controller.MenuStackInfo.Count;
        if (stackTop > 0)
            return Controller.MenuStackInfo[stackTop - 1].MenuGO;
        return null;
    }

    /// <summary>
    /// Returns the cached field, not a value read from the list.
    /// </summary>
    static public IMenuInterface HACK_GetCurrentMenuResponder()
    {
        return Controller.CurrentMenuResponder;
    }

    /// <summary>
    /// A menu that is not on the stack is ignored.
    /// </summary>
    static public void CloseMenuEvenIfNotCurrent(GameObject menuGO)
    {
        if (Engine_MenuController.IsOnMenuStack(menuGO))
        {
            Controller.CloseMenuInternal(menuGO);
        }
    }

    static public GameObject CloseCurrentMenu(bool ActivateNewCurrentMenu)
    {
        GameObject returnGO = null;
        IMenuInterface responder = null;
        int stackTop = Controller.MenuStackInfo.Count;
        if (stackTop > 0)
        {
            // The top entry is removed before MenuClosed runs, so the closing menu is already off
            // the stack during its callback. The callback goes to the cached responder field.
            Controller.MenuStackInfo.RemoveAt(stackTop - 1);
            Controller.CurrentMenuResponder.MenuClosed(); //notify the menu that it's being closed
            stackTop = Controller.MenuStackInfo.Count;
            if (stackTop > 0)
            {
                MenuStackInfoHolder info = Controller.MenuStackInfo[stackTop-1];
                returnGO = info.MenuGO;
                responder = info.MenuResponder;
                // The new top is told whether it should reactivate itself.
                responder.PreviousMenuClosedGainedFocus(ActivateNewCurrentMenu);
            }
            else
            {
                returnGO = null;
                responder = null;
            }
        }
        // On an empty stack, or after the last menu closes, both cached fields become null and
        // null is returned.
        Controller.CurrentMenu = returnGO;
        Controller.CurrentMenuResponder = responder;
        return returnGO;
    }
    protected int GetIndexForMenu(GameObject menuGO)
    {
        // Same top-down search as the public lookups, run on this instance; returns -1 if the menu
        // is absent.
        int searchResult = -1;
        for( int i = MenuStackInfo.Count - 1; i >= 0; --i)
        {
            MenuStackInfoHolder curStack = MenuStackInfo[i];
            if (curStack.MenuGO == menuGO)
            {
                searchResult = i;
                break;
            }
        }
        return searchResult;
    }
    protected bool IsCurrentMenuInternal(GameObject MenuGO)
    {
        int stackTop = MenuStackInfo.Count;
        if (stackTop > 0 && MenuStackInfo[stackTop - 1].MenuGO == MenuGO)
            return true;
        return false;
    }

    protected bool CloseMenuInternal(GameObject menuGO)
    {
        bool returnValue = false;
        int index = GetIndexForMenu(menuGO);
        if ( index >= 0)
        {
            // When the menu is the top one, it is closed through CloseCurrentMenu(true) so the
            // menu beneath regains focus and is activated.
            if (IsCurrentMenuInternal(menuGO))
            {
                CloseCurrentMenu(true);
                
            }
            else
            {
                // The entry is taken before RemoveAt so its responder can still be told it closed;
                // menus above it and the cached top fields are not changed.
                MenuStackInfoHolder removeMenuHolder = MenuStackInfo[index];
                MenuStackInfo.RemoveAt(index);
                removeMenuHolder.MenuResponder.MenuClosed();
            }
            returnValue = true;
        }
        return returnValue;
    }
}
