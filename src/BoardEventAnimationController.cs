/*
 * Listens for four notifications from Awake until OnDestroy and maps each one to a clip field. It
 * plays that clip by name on the linked Animation, and nothing plays until SetAnimComponent has
 * supplied one.
 */
using UnityEngine;

/// <summary>
/// Plays the animations of a model in the board scene (the boss, Stan) for the board events: a shatter combo, a drop
/// without one, the game won or lost. The factory that spawns the model links its Animation here.
/// </summary>
public class BoardEventAnimationController : CoreMonoBehaviour
{
	public AnimationClip ShatterComboClip;
	public AnimationClip NoComboClip;
	public AnimationClip GameWonClip;
	public AnimationClip GameLostClip;

	/// <summary>
	/// This is null until SetAnimComponent runs, and events that arrive before then are dropped.
	/// </summary>
	protected Animation LinkedAnimation;

	protected override void Awake()
	{
		base.Awake();
		// Registering in Awake and removing the same callback in OnDestroy keeps the shared
		// notification manager from calling into a destroyed object.
		RegisterForNotificationEvents();
	}

	private void OnDestroy()
	{
		UnRegisterForNotificationEvents();
	}

	public void SetAnimComponent(Animation a)
	{
		LinkedAnimation = a;
	}

	private void PlayEventClip(AnimationClip clip)
	{
		// An unset clip field or a missing Animation skips the event without notice. Play looks
		// the clip up by name among the Animation's own clips.
		if (LinkedAnimation != null && clip != null)
		{
			LinkedAnimation.Play(clip.name);
		}
	}

	private void RegisterForNotificationEvents()
	{
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_PlayerShapeDropComboTrigger, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_PlayerShapeDropNoCombo, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_EndGameWithWin, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_PlayerLifeCountZero, MyNotificationCallback);
	}

	private void UnRegisterForNotificationEvents()
	{
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_PlayerShapeDropComboTrigger, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_PlayerShapeDropNoCombo, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_EndGameWithWin, MyNotificationCallback);
		Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_PlayerLifeCountZero, MyNotificationCallback);
	}

	/// <summary>
	/// Categories are compared as strings, and a life count of zero counts as a loss. Any other
	/// category that reaches here only logs a warning.
	/// </summary>
	protected void MyNotificationCallback(string category, Component sender, NMEventArgs e)
	{
		if (category == GeneralEvents.Notification_PlayerShapeDropComboTrigger)
		{
			PlayEventClip(ShatterComboClip);
		}
		else if (category == GeneralEvents.Notification_PlayerShapeDropNoCombo)
		{
			PlayEventClip(NoComboClip);
		}
		else if (category == GeneralEvents.Notification_EndGameWithWin)
		{
			PlayEventClip(GameWonClip);
		}
		else if (category == GeneralEvents.Notification_PlayerLifeCountZero)
		{
			PlayEventClip(GameLostClip);
		}
		else
		{
			Debug.LogWarning("Unhandled Notification for category (" + category + ")");
		}
	}
}
