/*
 * Maps each menu type to a prefab, either linked directly or loaded by Resources path, and can log
 * errors about failed lookups.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuPrefabRefHolder : CoreMonoBehaviour
{

    [System.Serializable]
    public class MenuPrefabRefContainer
    {
        public GameObject MenuPrefab; //can link it up in the editor
        public EMenuType MenuIdentifier = EMenuType.MenuInvalid;
        public string MenuPrefabString = string.Empty; //or try loading via resources load
    }
    public List<MenuPrefabRefContainer> MenuPrefabHolderList = new List<MenuPrefabRefContainer>();

    public bool GetMenuPrefabForMenu(EMenuType menuType, out GameObject menuPrefab, bool checkResultAndLogErrors)
    {
        bool foundEntry = false;
        menuPrefab = null;
        bool wasOnlyStringLoad = false;
        // The loop does not stop at the first match, so a later matching entry overrides an
        // earlier one. Within one entry the linked prefab is preferred over the string. An entry
        // with neither set is skipped and does not count as found.
        foreach( MenuPrefabRefContainer curContainer in MenuPrefabHolderList)
        {
            if (curContainer != null && curContainer.MenuIdentifier == menuType)
            {
                if (curContainer.MenuPrefab != null)
                {
                    menuPrefab = curContainer.MenuPrefab;
                    foundEntry = true;
                }
                else if (!string.IsNullOrEmpty(curContainer.MenuPrefabString))
                {
                    wasOnlyStringLoad = true;
                    // The string is a path under a Resources folder; the as-cast gives null if
                    // nothing loads or the asset is not a GameObject.
                    menuPrefab = Resources.Load(curContainer.MenuPrefabString) as GameObject;
                    foundEntry = true;
                }
            }
        }
        if (checkResultAndLogErrors)
        {
            if (menuType == EMenuType.MenuInvalid)
            {
                Debug.LogError("GetMenuPrefabForMenu - Ran query against menu type invalid");
            }
            if (!foundEntry)
            {
                Debug.LogError("GetMenuPrefabForMenu - Unable to find menu prefab for menu type:" + menuType);
            }
            // This can only happen after a failed string load, so that case also triggers the next
            // message.
            if (foundEntry && menuPrefab == null)
            {
                Debug.LogError("GetMenuPrefabForMenu - Found entry for menu type:" + menuType + " but no menu prefab was specified for the entry");
            }
            if (wasOnlyStringLoad && menuPrefab == null)
            {
                Debug.LogError("GetMenuPrefabForMenu - Failed to load menu prefab string for menutype:" + menuType );
            }
        }
        // True means a usable entry was found, not that the prefab is non-null, so callers still
        // need to check menuPrefab.
        return foundEntry;
    }

}
