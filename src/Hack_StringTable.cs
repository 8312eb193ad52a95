using System;
using UnityEngine;

public static class Hack_StringTable
{
    public static string GetGameString(EGameStringTableID id) { throw new NotImplementedException(); }
}
