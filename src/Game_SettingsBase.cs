/*
 * Static accessors, each reading or writing one field of whatever Options() returns. A setter
 * called while no profile options are loaded changes DefaultOptions, and those values stop being
 * read once the profile manager returns options.
 */
using UnityEngine;

//the player's settings: kept in the signed in profile's options (saved with the profile), in defaults until one is loaded
public static class Game_SettingsBase
{
    /// <summary>
    /// These are the two movement schemes, and IsControlTypeTouchSwipeEnabled is true only for the
    /// swipe one.
    /// </summary>
    public enum eMovementControlType { MOVEMENT_CONTROL_TYPE_SWIPE, MOVEMENT_CONTROL_TYPE_VIRTUAL_CONTROLS }

    /// <summary>
    /// One shared instance for the whole run, holding whatever values PlayerOptionsSaveData starts
    /// with.
    /// </summary>
    private static PlayerOptionsSaveData DefaultOptions = new PlayerOptionsSaveData();

    /// <summary>
    /// The profile manager is asked on every call instead of being cached, so a profile that is
    /// loaded or changed later takes effect at once.
    /// </summary>
    private static PlayerOptionsSaveData Options()
    {
        PlayerOptionsSaveData profileOptions = HACK_ProfileManagerSingleton.Instance.GetPlayerOptions();
        return profileOptions != null ? profileOptions : DefaultOptions;
    }

    public static bool ContextSensitiveHudFingerIconsEnabled()
    {
        return Options().Option_ContextSensitiveHudFingerIconsEnabled;
    }

    /// <summary>
    /// Writes into the live options object; nothing in this class saves it.
    /// </summary>
    public static void SetContextSensitiveHudFingerIconsEnabled(bool b)
    {
        Options().Option_ContextSensitiveHudFingerIconsEnabled = b;
    }

    public static bool IsControlTypeTouchSwipeEnabled()
    {
        return MovementControlTypeSelected() == eMovementControlType.MOVEMENT_CONTROL_TYPE_SWIPE;
    }

    public static eMovementControlType MovementControlTypeSelected()
    {
        return Options().Option_MovementControlType;
    }

    public static void SetMovementControlType(eMovementControlType t)
    {
        Options().Option_MovementControlType = t;
    }

    public static bool MusicEnabled()
    {
        return Options().Option_MusicEnabled;
    }

    public static void SetMusicEnabled(bool b)
    {
        Options().Option_MusicEnabled = b;
    }

    public static bool SFXEnabled()
    {
        return Options().Option_SoundEffectsEnabled;
    }

    public static void SetSFXEnabled(bool b)
    {
        Options().Option_SoundEffectsEnabled = b;
    }

    public static bool TouchSwipeInvertEnabled()
    {
        return Options().Option_IsTouchSwipeMovementInvertEnabled;
    }

    public static void SetTouchSwipeInvertEnabled(bool b)
    {
        Options().Option_IsTouchSwipeMovementInvertEnabled = b;
    }
}
