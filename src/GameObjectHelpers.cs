using System;
using UnityEngine;

public static class GameObjectHelpers
{
    public static GameObject FindChildGameObject(GameObject root, string name) { throw new NotImplementedException(); }
    public static T FindChildGameObjectComponent<T>(GameObject root, string name) where T : Component { throw new NotImplementedException(); }
    public static T FindOrCreateComponentOnGameObject<T>(GameObject go) where T : Component { throw new NotImplementedException(); }
    public static T FindParentGameObjectComponent<T>(GameObject go) where T : Component { throw new NotImplementedException(); }
    public static void SetLayerRecursively(this GameObject go, int layer) { throw new NotImplementedException(); }
}
