/*
 * Holds the player's option toggles and movement control type, defaulting a fresh profile to sound
 * and music on, swipe inversion and finger icons on, and swipe movement; both hooks only log.
 */
using UnityEngine;
using JsonFx.Json;

public class PlayerOptionsSaveData
{
	public bool Option_SoundEffectsEnabled = true;
	public bool Option_MusicEnabled = true;
    public bool Option_IsTouchSwipeMovementInvertEnabled = true;
    public bool Option_ContextSensitiveHudFingerIconsEnabled = true;
    public Game_SettingsBase.eMovementControlType Option_MovementControlType = Game_SettingsBase.eMovementControlType.MOVEMENT_CONTROL_TYPE_SWIPE;


	public void PostFactoryCreation(ProfileSaveData owningPSD)
	{
		Debug.Log("PlayerOptionsSaveData.PostFactoryCreation called on Player Options");
	}
	public void PostLoadComplete(ProfileSaveData owningPSD)
	{
		Debug.Log("PlayerOptionsSaveData.PostLoadComplete called on Player Options");

	}
}
