/*
 * An audio clip with a float volume, serializable so Unity can store it inside components.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioClipProperties
{
    public AudioClip SoundClip;
    public float Volume;
}
