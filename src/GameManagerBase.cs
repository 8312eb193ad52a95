/*
 * Base for game managers. It tracks a single paused flag, applies pause and unpause through
 * Time.timeScale and a notification, and gives subclasses default movement, drop and board hooks.
 */
using UnityEngine;

public abstract class GameManagerBase : CoreMonoBehaviour
{
	protected PlayerEffectsManager Player1Effects;
	protected bool bGamePaused = false;

	public bool IsGamePaused()
	{
		return bGamePaused;
	}

	/// <summary>
	/// Returns the flag after the attempt, so an override that declines to pause reports false.
	/// </summary>
	public virtual bool RequestPauseGame(string pauseReasonID)
	{
		PauseGame(pauseReasonID);
		return bGamePaused;
	}

	public void PauseGame(string pauseReasonID)
	{
		if(!IsGamePaused())
		{
			bGamePaused = true;
			Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_GamePaused, this, null);
			// A zero time scale halts scaled time until UnpauseGame sets it back to 1.
			Time.timeScale = 0;
		}
	}

	public void UnpauseGame(string pauseReasonID)
	{
		if(IsGamePaused())
		{
			bGamePaused = false;
			Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_GameUnpaused, this, null);
			Time.timeScale = 1;
		}
	}

	public virtual bool PlayerCanMove()
	{
		return true;
	}

	public virtual bool PlayerCanDropShape()
	{
		return true;
	}

	public virtual void PlayerAddedShapeToBoard(int numAdded)
	{
		//nothing
	}


}//cls
