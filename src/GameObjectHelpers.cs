using UnityEngine;

public static class GameObjectHelpers
{
    //depth first search of the hierarchy under root (inactive objects too) for the first object with the name
    public static GameObject FindChildGameObject(GameObject root, string name)
    {
        foreach (Transform child in root.transform)
        {
            GameObject found = child.name == name ? child.gameObject : FindChildGameObject(child.gameObject, name);
            if (found != null)
                return found;
        }
        return null;
    }

    public static T FindChildGameObjectComponent<T>(GameObject root, string name) where T : Component
    {
        GameObject found = FindChildGameObject(root, name);
        return found != null ? found.GetComponent<T>() : null;
    }

    public static T FindOrCreateComponentOnGameObject<T>(GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
            comp = go.AddComponent<T>();
        return comp;
    }

    //the component on the object itself or on the nearest parent that has one
    public static T FindParentGameObjectComponent<T>(GameObject go) where T : Component
    {
        return go.GetComponentInParent<T>();
    }

    public static void SetLayerRecursively(this GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform)
            SetLayerRecursively(child.gameObject, layer);
    }
}
