using System;
using UnityEngine;

[Serializable]
public class GameStringTableComboID
{
    public EGameStringTableID StringTableID;
    public string CustomString;

    public GameStringTableComboID() { }
    public GameStringTableComboID(EGameStringTableID id) { }
    public GameStringTableComboID(string s) { }
    public string ResolveToString() { throw new NotImplementedException(); }
}
