using System;
using UnityEngine;

public static class Game_SettingsBase
{
    public enum eMovementControlType { MOVEMENT_CONTROL_TYPE_SWIPE, MOVEMENT_CONTROL_TYPE_VIRTUAL_CONTROLS }
    public static bool ContextSensitiveHudFingerIconsEnabled() { throw new NotImplementedException(); }
    public static void SetContextSensitiveHudFingerIconsEnabled(bool b) { throw new NotImplementedException(); }
    public static bool IsControlTypeTouchSwipeEnabled() { throw new NotImplementedException(); }
    public static eMovementControlType MovementControlTypeSelected() { throw new NotImplementedException(); }
    public static void SetMovementControlType(eMovementControlType t) { throw new NotImplementedException(); }
    public static bool MusicEnabled() { throw new NotImplementedException(); }
    public static void SetMusicEnabled(bool b) { throw new NotImplementedException(); }
    public static bool SFXEnabled() { throw new NotImplementedException(); }
    public static void SetSFXEnabled(bool b) { throw new NotImplementedException(); }
    public static bool TouchSwipeInvertEnabled() { throw new NotImplementedException(); }
    public static void SetTouchSwipeInvertEnabled(bool b) { throw new NotImplementedException(); }
}
