using System.Collections.Generic;
using UnityEngine;

//the asset holding the game's strings by key (see Hack_StringTable)
public class GameStringTable : ScriptableObject
{
    //one string and its key: the engine saves a list of these with the asset, where it would save no dictionary
    [System.Serializable]
    public class GameStringEntry
    {
        public string Key;
        public string Text;
    }

    /// <summary>
    /// A lookup takes the first entry with a key, so later duplicates are never read.
    /// </summary>
    public List<GameStringEntry> Strings = new List<GameStringEntry>();
}
