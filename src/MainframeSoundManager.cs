/*
 * Plays the selected-node sound through the required AudioSource on this object. Playback is
 * skipped when the properties or clip is missing, or when SFX are disabled.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class MainframeSoundManager : CoreMonoBehaviour {

	public AudioClipProperties SoundInfo_SelectedNode;

	public void SelectedNode()
	{
		PlaySoundInfo (SoundInfo_SelectedNode,audio);
	}

	virtual public void PlaySoundInfo( AudioClipProperties soundinfo, AudioSource comp )
	{
		if( soundinfo != null &&
		   comp != null &&
		   soundinfo.SoundClip != null &&
		   Game_SettingsBase.SFXEnabled() )
		{
			comp.PlayOneShot( soundinfo.SoundClip, soundinfo.Volume );
		}
	}
}
