using System;
using UnityEngine;

//a game string given by its table ID or by a custom string (a key of the string table, or else the text itself)
[Serializable]
public class GameStringTableComboID
{
    public EGameStringTableID StringTableID;
    public string CustomString;

    public GameStringTableComboID() { }

    public GameStringTableComboID(EGameStringTableID id)
    {
        StringTableID = id;
    }

    public GameStringTableComboID(string s)
    {
        CustomString = s;
    }

    public string ResolveToString()
    {
        if (string.IsNullOrEmpty(CustomString))
            return Hack_StringTable.GetGameString(StringTableID);
        return Hack_StringTable.GetGameString(CustomString);
    }
}
