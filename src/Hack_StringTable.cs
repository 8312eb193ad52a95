using UnityEngine;

//the game's strings, from the GameStringTable asset: table IDs by their names, custom keys as they are
public static class Hack_StringTable
{
    private static GameStringTable Table;

    public static string GetGameString(EGameStringTableID id)
    {
        return GetGameString(id.ToString());
    }

    public static string GetGameString(string key)
    {
        if (Table == null)
            Table = Resources.Load("GameStringTable") as GameStringTable;
        string text;
        if (Table.Strings.TryGetValue(key, out text))
            return text;
        Debug.LogWarning("Hack_StringTable - no game string for key:" + key);
        return key;
    }
}
