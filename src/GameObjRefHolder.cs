using System;
using UnityEngine;

public class GameObjRefHolder : GameObjectRefHolder
{
    public T GetComponentFromRefGameObject<T>(string key) where T : Component { throw new NotImplementedException(); }
    public GameObject GetReferenceFromStringKey(string key) { throw new NotImplementedException(); }
    public bool GetReferenceFromStringKey(string key, ref GameObject go) { throw new NotImplementedException(); }
    public bool GetReferenceFromStringKey(string key, ref GameObject go, bool a2) { throw new NotImplementedException(); }
}
