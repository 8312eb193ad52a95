using UnityEngine;

//the game's strings, from the GameStringTable asset: table IDs by their names, custom strings as keys
public static class Hack_StringTable
{
    private static GameStringTable Table;

    public static string GetGameString(EGameStringTableID id)
    {
        return GetGameString(id.ToString());
    }

    //a key that is not in the table is the text itself
    public static string GetGameString(string key)
    {
        if (Table == null)
            Table = Resources.Load("GameStringTable") as GameStringTable;
        string text;
        return Table.Strings.TryGetValue(key, out text) ? text : key;
    }
}
