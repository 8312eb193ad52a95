using UnityEngine;

//the game's strings, from the GameStringTable asset: table IDs by their names, custom strings as keys
public static class Hack_StringTable
{
    private static GameStringTable Table;

    public static string GetGameString(EGameStringTableID id)
    {
        // Enum IDs are looked up by member name, so renaming a member changes its key.
        return GetGameString(id.ToString());
    }

    //a key that is not in the table is the text itself
    public static string GetGameString(string key)
    {
        // The table is loaded on first use and kept.
        if (Table == null)
            Table = Resources.Load("GameStringTable") as GameStringTable;
        GameStringTable.GameStringEntry entry = Table.Strings.Find(e => e.Key == key);
        return entry != null ? entry.Text : key;
    }
}
