using System;
using UnityEngine;

public static class MusicManager
{
    public static void MusicTurnedOn() { throw new NotImplementedException(); }
    public static void MusicTurnedOff() { throw new NotImplementedException(); }
}
