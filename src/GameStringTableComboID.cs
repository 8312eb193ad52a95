using System;
using UnityEngine;

public class GameStringTableComboID
{
    public GameStringTableComboID() { }
    public GameStringTableComboID(EGameStringTableID id) { }
    public GameStringTableComboID(string s) { }
    public string ResolveToString() { throw new NotImplementedException(); }
}
