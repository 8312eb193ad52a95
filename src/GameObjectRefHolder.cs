/*
 * Looks up scene objects by name from a list filled in the editor; a missing name logs a warning
 * and gives null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameObjectNamedContainer
{
    public GameObject TheGO;
    public string RefName = string.Empty;
}

[AddComponentMenu("Northwind/Helpers/Game Objects Reference List Holder")]
public class GameObjectRefHolder : CoreMonoBehaviour
{
    public List<GameObjectNamedContainer> RefList = new List<GameObjectNamedContainer>();

    public GameObject GetGameObjectByRefName(string refName)
    {
        // Find returns the first entry in list order whose name matches exactly, case included, or
        // null if none matches.
        GameObjectNamedContainer foundContainer = RefList.Find(container => { return container.RefName == refName; });
        if (foundContainer == null)
            Debug.LogWarning("Unable to find a container for refName:" + refName);
        return foundContainer != null ? foundContainer.TheGO : null;
    }
}
