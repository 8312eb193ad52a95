using System;
using UnityEngine;

//a game string given either by its table ID or, with the ID Reserved_CustomID, by a string key
[Serializable]
public class GameStringTableComboID
{
    public EGameStringTableID StringID = EGameStringTableID.INVALID;
    public string CustomStringKey = string.Empty;

    public GameStringTableComboID() { }

    public GameStringTableComboID(EGameStringTableID id)
    {
        StringID = id;
    }

    public GameStringTableComboID(string s)
    {
        StringID = EGameStringTableID.Reserved_CustomID;
        CustomStringKey = s;
    }

    public string ResolveToString()
    {
        if (StringID == EGameStringTableID.Reserved_CustomID)
            return Hack_StringTable.GetGameString(CustomStringKey);
        return Hack_StringTable.GetGameString(StringID);
    }
}
