using UnityEngine;

//the music is what the loaded scene plays on looping audio sources; the options menu turns it on and off
public static class MusicManager
{
    public static void MusicTurnedOn()
    {
        SetMusicMuted(false);
    }

    public static void MusicTurnedOff()
    {
        SetMusicMuted(true);
    }

    private static void SetMusicMuted(bool muted)
    {
        Debug.Log("MusicManager - music muted:" + muted);
        foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
        {
            if (source.loop)
                source.mute = muted;
        }
    }
}
