/*
 * Turns game notifications into sound effects. Awake picks the AudioSource and subscribes one
 * shared callback to a fixed set of event categories, and OnDestroy removes the same
 * subscriptions. Each incoming category is compared against a chain of event names and mapped to
 * one inspector-assigned AudioClipProperties field. Program activation is the exception: its clip
 * is looked up by inventory ID in a list. All playback goes through PlaySoundInfo, which skips
 * missing clips and respects the global SFX setting.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs an inventory ID with the sound played when that program is activated. It is serializable
/// so the list can be edited in the inspector.
/// </summary>
[System.Serializable]
public class InventoryTiedAudioClipProperties
{
    public EInventoryID InventoryID;
    public AudioClipProperties SoundInfo = new AudioClipProperties();
}

public class GameOnSoundManager : CoreMonoBehaviour
{
    /// <summary>
    /// Source that plays every clip in this class. When left unassigned, Awake falls back to the
    /// audio component on the same object.
    /// </summary>
    public AudioSource MyAudio;
	
	public AudioClipProperties SoundInfo_DropTimerDangerous = new AudioClipProperties ();
	
	public AudioClipProperties SoundInfo_DropTimerCritical = new AudioClipProperties ();
	
	public AudioClipProperties SoundInfo_DropTimerExpired= new AudioClipProperties ();
	
	public AudioClipProperties SoundInfo_PlayerShapeDropUnavailable = new AudioClipProperties ();
	
	public AudioClipProperties SoundInfo_PlayerShapeDropNoCombo = new AudioClipProperties ();
	
	public AudioClipProperties SoundInfo_PlayerShapeDropCombo = new AudioClipProperties ();
	
	public AudioClipProperties SoundInfo_ShapeBreakComboDirect = new AudioClipProperties ();
	
	public AudioClipProperties SoundInfo_ShapeBreakPlayerGrabMoveEncroach = new AudioClipProperties ();

	public AudioClipProperties SoundInfo_CursorMoved = new AudioClipProperties ();
	
	public AudioClipProperties SoundInfo_PlayerGrabMoveShape = new AudioClipProperties ();


    public AudioClipProperties SoundInfo_PlayerGrabMoveShapeBlocked = new AudioClipProperties();

    public AudioClipProperties SoundInfo_ElectricSparkUse = new AudioClipProperties();

    public AudioClipProperties SoundInfo_ElectricSparkShapeBreakComplete = new AudioClipProperties();

    /// <summary>
    /// Searched by PlayerSoundForProgramActivation. If two entries share an InventoryID, only the
    /// first in list order is ever played.
    /// </summary>
    public List<InventoryTiedAudioClipProperties> SoundInfos_ProgramUse = new List<InventoryTiedAudioClipProperties>();

    protected override void Awake ()
	{
		base.Awake ();
        if (MyAudio == null)
        {
            MyAudio = audio;
        }

        // Subscription happens in Awake, so notifications sent before this object awakes are not
        // heard.
        RegisterForNotificationEvents();
	}
	
	void OnDestroy()
	{
		// Must mirror RegisterForNotificationEvents category for category, so the shared
		// notification manager keeps no callback to a destroyed object.
		UnRegisterForNotificationEvents();
	}
	
	/// <summary>
	/// Plays the clip as a one-shot at its configured volume, so overlapping calls layer instead of
	/// cutting each other off. Nothing plays if the properties, the source or the clip is null, or
	/// if SFX are disabled in settings. It is virtual so subclasses can change playback.
	/// </summary>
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

	/// <summary>
	/// Adding a sound event takes three edits: a listener here, the matching removal below, and a
	/// branch in MyNotificationCallback. Without the branch, the category only logs a warning.
	/// </summary>
	void RegisterForNotificationEvents()
	{
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ShapeDropTimerDangerous, MyNotificationCallback );
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ShapeDropTimerCritical, MyNotificationCallback );
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ShapeDropTimerExpired, MyNotificationCallback );
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_PlayerShapeDropUnavailable, MyNotificationCallback );
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_PlayerShapeDropNoCombo, MyNotificationCallback );
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_PlayerShapeDropComboTrigger, MyNotificationCallback );
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ShapeBreakComboDirect, MyNotificationCallback );

        // This category comes from ScoreEvents rather than GeneralEvents but is routed to the same
        // callback.
        Engine_NotificationManager.SharedInstance.AddListener(ScoreEvents.ScoreEvent_PlayerMoveBreak, MyNotificationCallback );
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_CursorMoved, MyNotificationCallback );
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ShapeGrabMoveSuccess, MyNotificationCallback );

        Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ShapeGrabMoveBlocked, MyNotificationCallback);


        Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ShapeBreakCompleteElectricSpark, MyNotificationCallback);
		
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_ProgramActivated, MyNotificationCallback );
	}
	
	void UnRegisterForNotificationEvents()
	{
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ShapeDropTimerDangerous, MyNotificationCallback );
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ShapeDropTimerCritical, MyNotificationCallback );
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ShapeDropTimerExpired, MyNotificationCallback );
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_PlayerShapeDropUnavailable, MyNotificationCallback );
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_PlayerShapeDropNoCombo, MyNotificationCallback );
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_PlayerShapeDropComboTrigger, MyNotificationCallback );
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ShapeBreakComboDirect, MyNotificationCallback );
		
		Engine_NotificationManager.SharedInstance.RemoveListener(ScoreEvents.ScoreEvent_PlayerMoveBreak, MyNotificationCallback );
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_CursorMoved, MyNotificationCallback );
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ShapeGrabMoveSuccess, MyNotificationCallback );
        Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ShapeGrabMoveBlocked, MyNotificationCallback);

        Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ShapeBreakCompleteElectricSpark, MyNotificationCallback);
		
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_ProgramActivated, MyNotificationCallback );
	}

	/// <summary>
	/// Single handler for every registered category. It compares the category string against each
	/// event name in turn and plays the first match. The sender is ignored, and e is read only for
	/// program activation.
	/// </summary>
	protected void MyNotificationCallback( string category, Component sender, NMEventArgs e )
	{
		if       ( category == GeneralEvents.Notification_ShapeDropTimerDangerous )
		{
			PlaySoundInfo( SoundInfo_DropTimerDangerous, MyAudio );
		}
		else if ( category == GeneralEvents.Notification_ShapeDropTimerCritical )
		{
			PlaySoundInfo( SoundInfo_DropTimerCritical, MyAudio );
		}
		else if ( category == GeneralEvents.Notification_ShapeDropTimerExpired )
		{
			PlaySoundInfo( SoundInfo_DropTimerExpired, MyAudio );
		}
		else if ( category == GeneralEvents.Notification_PlayerShapeDropUnavailable )
		{
			PlaySoundInfo( SoundInfo_PlayerShapeDropUnavailable, MyAudio );
		}
		else if ( category == GeneralEvents.Notification_PlayerShapeDropNoCombo )
		{
			PlaySoundInfo( SoundInfo_PlayerShapeDropNoCombo, MyAudio );
		}
		else if ( category == GeneralEvents.Notification_PlayerShapeDropComboTrigger )
		{
			PlaySoundInfo( SoundInfo_PlayerShapeDropCombo, MyAudio );
		}
		else if ( category == GeneralEvents.Notification_ShapeBreakComboDirect )
		{
			PlaySoundInfo( SoundInfo_ShapeBreakComboDirect, MyAudio );
		}
		else if ( category == ScoreEvents.ScoreEvent_PlayerMoveBreak )
		{
			// A player move break is voiced with the grab-move encroach sound.
			PlaySoundInfo( SoundInfo_ShapeBreakPlayerGrabMoveEncroach, MyAudio );
		}
		else if ( category == GeneralEvents.Notification_CursorMoved )
		{
			PlaySoundInfo( SoundInfo_CursorMoved, MyAudio );
		}
		else if ( category == GeneralEvents.Notification_ShapeGrabMoveSuccess )
		{
			PlaySoundInfo( SoundInfo_PlayerGrabMoveShape, MyAudio );
		}
        else if (category == GeneralEvents.Notification_ShapeGrabMoveBlocked)
        {
            PlaySoundInfo(SoundInfo_PlayerGrabMoveShapeBlocked, MyAudio);
        }
        else if (category == GeneralEvents.Notification_ShapeBreakCompleteElectricSpark)
        {
            PlaySoundInfo(SoundInfo_ElectricSparkShapeBreakComplete, MyAudio);
        }
		else if ( category == GeneralEvents.Notification_ProgramActivated )
		{
			PlayerSoundForProgramActivation( e );
		}
		else
		{
			// Reached when a registered category has no branch above.
			Debug.LogWarning("Unhandled Notification for category ("+category+")");
		}	
	}
	
	/// <summary>
	/// Plays the sound tied to the activated program. The args must be
	/// NotificationProgramActivatedArgs; otherwise the as-cast yields null and nothing plays.
	/// Example: if ProgID matches the second list entry, Find returns that entry and its SoundInfo
	/// is played. With no matching entry, nothing plays and nothing is logged.
	/// </summary>
	private void PlayerSoundForProgramActivation( NMEventArgs e )
	{
		NotificationProgramActivatedArgs ProgArgs = e as NotificationProgramActivatedArgs;
		
		if( ProgArgs != null )
		{
            InventoryTiedAudioClipProperties ItemProps = SoundInfos_ProgramUse.Find(info => info.InventoryID == ProgArgs.ProgID);
            if (ItemProps != null)
            {
                PlaySoundInfo(ItemProps.SoundInfo, MyAudio);
            }
		}
	}
}
