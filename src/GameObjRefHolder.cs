using UnityEngine;

//the menus' way into their views: the named GameObjects of RefList looked up by string key
public class GameObjRefHolder : GameObjectRefHolder
{
    public T GetComponentFromRefGameObject<T>(string key) where T : Component
    {
        GameObject refGO = GetGameObjectByRefName(key);
        return refGO != null ? refGO.GetComponent<T>() : null;
    }

    public GameObject GetReferenceFromStringKey(string key)
    {
        return GetGameObjectByRefName(key);
    }

    public bool GetReferenceFromStringKey(string key, ref GameObject go)
    {
        return GetReferenceFromStringKey(key, ref go, false);
    }

    //leaves go as it was when there is no entry for the key
    public bool GetReferenceFromStringKey(string key, ref GameObject go, bool warnIfMissing)
    {
        GameObjectNamedContainer foundContainer = RefList.Find(container => { return container.RefName == key; });
        if (foundContainer != null)
            go = foundContainer.TheGO;
        else if (warnIfMissing)
            Debug.LogWarning("Unable to find a container for refName:" + key);
        return foundContainer != null;
    }
}
