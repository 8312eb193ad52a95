/*
 * Opens a tutorial menu from a prefab looked up by menu type. It parents the prefab under the
 * first NGUI root, links the prefab's bridge back to this component, and raises its panels above
 * the existing ones. Closing goes through NotifyMenuClosed, which raises OnMenuClosed and then,
 * according to flags stored at open time, destroys the menu hierarchy and this helper's
 * GameObject. Update repeats the bring-to-front once, on the first frame the menu exists.
 */
using UnityEngine;

public class Menu_TutorialGeneric : CoreMonoBehaviour
{
    public GameObject Menu_Root;
    public EMenuType ComponentMenuType;

    protected bool FirstTick;
    protected bool VerifyIsTopMenuOnFirstTick = true;

    protected bool DestroyOldMenuOnClose;
    protected bool DestroyThisCompOnClose;

    public delegate void MenuClosedDelegate(EMenuType menuType, Menu_TutorialGeneric menuComponent);
    public MenuClosedDelegate OnMenuClosed;

    /// <summary>
    /// The depth is read before AddChild so the new panels are placed above what existed before. If
    /// no prefab is found and no earlier root exists, the method returns before storing the flags
    /// or subscribing the callback.
    /// </summary>
    public void CreateAndOpenMenuOfMenuType(EMenuType menuType, bool destroyMenuOnClose, bool destroyHelperComponent, MenuClosedDelegate closedCallback)
    {
        MenuPrefabRefHolder menuPrefabsrefHolder = FindObjectOfType(typeof(MenuPrefabRefHolder)) as MenuPrefabRefHolder;
        GameObject menuPrefab = null;
        menuPrefabsrefHolder.GetMenuPrefabForMenu(menuType, out menuPrefab, true);
        int nextDepth = UIPanel.nextUnusedDepth;
        if (menuPrefab != null)
        {
            UIRoot gameObjectUIRoot = NGUIHelpers.GetFirstUIRoot();
            Menu_Root = NGUITools.AddChild(gameObjectUIRoot.gameObject, menuPrefab);
        }
        if (Menu_Root == null)
        {
            return;
        }
        LinkToBridge();
        LinkToMenuElements();
        NGUIHelpers.MovePanelHierarchyToFront(Menu_Root, nextDepth);
        ComponentMenuType = menuType;
        DestroyOldMenuOnClose = destroyMenuOnClose;
        DestroyThisCompOnClose = destroyHelperComponent;
        // Adds to any earlier subscribers rather than replacing them.
        OnMenuClosed += closedCallback;

        NGUITools.SetActive(Menu_Root,true);
    }

    private void LinkToBridge()
    {
        
        GameObjRefHolder refHolder = Menu_Root.GetComponent<GameObjRefHolder>();
        Menu_TutorialGeneric_Bridge menuBridge = refHolder.GetComponentFromRefGameObject<Menu_TutorialGeneric_Bridge>("bridge.to.menu");
        menuBridge.MenuLogic = this;
    }

    protected void LinkToMenuElements()
    {
    }

    public void NotifyMenuClosed()
    {
        InternalMenuClosed();
    }

    protected void InternalMenuClosed()
    {
        if (OnMenuClosed != null)
            OnMenuClosed(ComponentMenuType,this);
        if (DestroyOldMenuOnClose)
        {            
            // Destroyed after a one-second delay, but the reference is cleared at once so
            // GetMenuRoot and Update stop using it.
            GameObject.Destroy(Menu_Root, 1);
            Menu_Root = null;
        }
        if (DestroyThisCompOnClose)
        {
            GameObject.Destroy(MyGameObject);
        }
    }

    /// <summary>
    /// Returns the parent game object that is the root of the menu. This is the object that can be deleted to close the menu
    /// </summary>
    /// <returns></returns>
    public GameObject GetMenuRoot()
    {
        return Menu_Root;
    }
    
    // Update is called once per frame
    void Update()
    {
        //temporary hack related to ui animation, ngui animation bug.
        if (VerifyIsTopMenuOnFirstTick && !FirstTick && Menu_Root != null)
        {
            // The Menu_Root check keeps this deferred re-front from running when opening failed.
            FirstTick = true;
            NGUIHelpers.MovePanelHierarchyToFront(Menu_Root, UIPanel.nextUnusedDepth);
        }
    }
}
