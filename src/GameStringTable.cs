using System.Collections.Generic;
using UnityEngine;

//the asset holding the game's strings by key (see Hack_StringTable)
public class GameStringTable : ScriptableObject
{
    public Dictionary<string, string> Strings = new Dictionary<string, string>();
}
