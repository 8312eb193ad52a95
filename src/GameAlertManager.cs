/*
 * Runs a timed escalation from Normal to Yellow to Red alert and drives at most one periodic
 * status effect per level. GameManagerStandard supplies the settings through
 * AssignSettingsFromNodeStaticData, which must run before TickTimer because TickTimer reads
 * AlertSettings. Each tick counts down to the next level. On a switch, the old level's effect is
 * removed and the first entry of the new level's list is installed. That effect then alternates
 * between waiting and active phases, and each phase change is reported back to the game manager.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the escalation timings and the per-level effect lists that GameAlertManager reads.
/// </summary>
[System.Serializable]
public class AlertManagerSettings
{
	public bool UseAlertManager;

	public List<StatusEffectDefinitionBase> YellowAlertStatusEffects;
	public List<StatusEffectDefinitionBase> RedAlertStatusEffects;

	/// <summary>
	/// Seconds of ticking spent in Normal before Yellow starts.
	/// </summary>
	public float YellowAlertTriggerTime = 180;
	/// <summary>
	/// Seconds spent in Yellow before Red, measured from the Yellow switch and not from game start.
	/// </summary>
	public float RedAlertTriggerTime = 180;

	/// <summary>
	/// Builds settings with UseAlertManager false, so GameAlertManager.TickTimer returns at once
	/// and no level or effect ever changes; the lists stay null.
	/// </summary>
	public AlertManagerSettings(bool usemanager)
	{
		UseAlertManager = false;
	}

	public AlertManagerSettings(float yellowAlertTimeAfterGameStart, float redAlertTimeAfterYellowAlert, List<StatusEffectDefinitionBase> yellowAlertStatusEffects, List<StatusEffectDefinitionBase> redAlertStatusEffects)
	{
		YellowAlertTriggerTime = yellowAlertTimeAfterGameStart;
		RedAlertTriggerTime = redAlertTimeAfterYellowAlert;
		YellowAlertStatusEffects =  yellowAlertStatusEffects;
		RedAlertStatusEffects = redAlertStatusEffects;
		UseAlertManager = true;
	}
	/// <summary>
	/// Wraps each single effect in its own list and leaves a list empty when its effect is null.
	/// Times of zero or less only produce a warning: the settings are still built, and the first
	/// TickTimer call in that level switches at once because the countdown is already at or below
	/// zero.
	/// </summary>
	public static AlertManagerSettings AlertSettingsFactory(float yellowAlertTimeAfterGameStart, float redAlertTimeAfterYellowAlert, StatusEffectDefinitionBase_PeriodicActive yellowAlertStatusEffect, StatusEffectDefinitionBase_PeriodicActive redAlertStatusEffect)
	{
		List<StatusEffectDefinitionBase> yAlertList = new List<StatusEffectDefinitionBase>();
		List<StatusEffectDefinitionBase> rAlertList = new List<StatusEffectDefinitionBase>();
		if (yellowAlertStatusEffect != null)
		{
			yAlertList.Add(yellowAlertStatusEffect);
		}
		if (redAlertStatusEffect != null)
		{
			rAlertList.Add(redAlertStatusEffect);
		}
		if (yellowAlertTimeAfterGameStart <= 0) { Debug.LogWarning("yellowAlertTimeAfterGameStart is <= 0 (" + yellowAlertTimeAfterGameStart + ") this value must be greater than 0, starting in yellow alert not supported"); }
		if (redAlertTimeAfterYellowAlert <= 0) { Debug.LogWarning("redAlertTimeAfterYellowAlert is <= 0 (" + redAlertTimeAfterYellowAlert + ") this value must be greater than 0, starting in red alert not supported"); }
		return new AlertManagerSettings(yellowAlertTimeAfterGameStart,redAlertTimeAfterYellowAlert,yAlertList,rAlertList);
	}
}

public class AlertChangeCondition_GameTimeElapsed
{
	public float TimeElapsedUntilConditionMet;
	public EAlertChangeType AlertChangeType;

	public AlertChangeCondition_GameTimeElapsed(float timeFromPlayStart, EAlertChangeType changeType)
	{
		TimeElapsedUntilConditionMet = timeFromPlayStart;
		AlertChangeType = changeType;
	}
}

public class GameAlertManager : CoreMonoBehaviour
{
	/// <summary>
	/// Set by a cast in AssignSettingsFromNodeStaticData and stays null if the manager passed in is
	/// not a GameManagerStandard.
	/// </summary>
	protected GameManagerStandard GameManager;

	//information on how to cycle alert levels
	protected AlertManagerSettings AlertSettings;

	protected float CurrentAlertTime;
	protected EAlertLevel CurrentAlertLevel;

	//current status effect information
	private StatusEffectDefinitionBase YellowAlertStatusEffectDef;
	private StatusEffectDefinitionBase RedAlertStatusEffectDef;
	protected StatusEffectDefinitionBase CurrentAlertStatusEffectDef;
	/// <summary>
	/// Only periodic-active effects are tracked here; the CSE_ fields below hold its phase state
	/// and are cleared by ResetPeriodicCSE.
	/// </summary>
	private StatusEffectDefinitionBase_PeriodicActive CSE_Periodic_Def;
	private float CSE_LifeTime;
	private float CSE_TimeToNextActive;
	private bool CSE_IsActive;
	private float CSE_ActiveTime;
	private float CSE_ActiveDuration;

	//Next switch value
	protected float TimeToNextAlertLevelChange = -1;

	public GameAlertManager()//constructor
	{
	}

	/// <summary>
	/// With node alert settings, the manager starts in Normal with the Yellow countdown loaded.
	/// With no node data or no alert settings, it gets disabled settings, so every later tick
	/// returns early.
	/// </summary>
	public void AssignSettingsFromNodeStaticData(GameManagerBase gameManager, MainframeNodeStaticData nodeStaticData)
	{
		GameManager = gameManager as GameManagerStandard;
		if(nodeStaticData != null && nodeStaticData.AlertSettings != null)
		{
			AlertSettings = nodeStaticData.AlertSettings;
			InitAsNormalAlert();
		}
		else
		{
			AlertSettings = new AlertManagerSettings(false);
		}
	}


	public void TickTimer(float dt)
	{
		// Disabled settings stop everything here, including CurrentAlertTime and the periodic
		// effect cycle.
		if (!AlertSettings.UseAlertManager) { return; }

		CurrentAlertTime += dt;

		if (CurrentAlertLevel == EAlertLevel.Normal)
		{
			// Any overshoot below zero is dropped because the switch reloads the countdown in
			// full: with Yellow at 180 s, a tick that lands at -0.02 still gives Red 180 s later.
			TimeToNextAlertLevelChange -= dt;
			if (TimeToNextAlertLevelChange <= 0)
			{
				SwitchToYellowAlert();
			}
		}
		else if(CurrentAlertLevel == EAlertLevel.Yellow)
		{
			TimeToNextAlertLevelChange -= dt;
			if (TimeToNextAlertLevelChange <= 0)
			{
				SwitchToRedAlert();
			}
		}
		else if(CurrentAlertLevel == EAlertLevel.Red)
		{
			//Stay red forever for now
		}

		// Runs after any switch in the same tick, so a newly installed effect already has this
		// tick's dt taken off its start delay.
		TickCurrentPeriodicStatusEffect(dt);
	}

	public bool CurrentPeriodSEActive()
	{
		// True only during the active phase of the periodic effect; GameManagerStandard checks it
		// before applying the drop-timer modifier.
		return CSE_IsActive;
	}

	//PROTECTED HELPER FUNCTIONS
	//
	//START/STOP STATUS EFFECT HELPER FUNCTIONS
	private void RemoveCurrentStatusEffectForAlertLevel()
	{
		if(CurrentAlertStatusEffectDef != null)
		{
			Debug.Log("stopped status effect:" + CurrentAlertStatusEffectDef.StatusEffectType + " level:" + CurrentAlertStatusEffectDef.Level);
			//fire off end status effect event (unless status effects end event is overrideable)
			ResetPeriodicCSE();
			// Passes CSE_Periodic_Def, which is null when the level's effect was not
			// periodic-active.
			GameManager.Notify_RemoveStatusEffect(CSE_Periodic_Def);
			CSE_Periodic_Def = null; //don't forget to null our pointer
			CurrentAlertStatusEffectDef = null;
		}
	}
	private void TickCurrentPeriodicStatusEffect(float dt)
	{
		// Example: with TimeToApplyAfterAlertChange 5, ActiveDuration 10, a suit multiplier of 1.5
		// and a cooldown of 20, the effect waits 5 s, is active for 15 s, waits 20 s, is active
		// for 15 s, and so on until the level changes.
		if(CSE_Periodic_Def != null)
		{
			CSE_LifeTime += dt;
			if(CSE_IsActive)
			{
				CSE_ActiveTime += dt;
				if(CSE_ActiveTime >= CSE_ActiveDuration)
				{
					CSE_IsActive = false;
					CSE_TimeToNextActive = CSE_Periodic_Def.CooldownBetweenApplications;
					Debug.Log("Inactive status effect:" + CSE_Periodic_Def.StatusEffectType + " level:" + CSE_Periodic_Def.Level + " effect life time:" + CSE_LifeTime);
					GameManager.Notify_StatusEffectDisabled(CSE_Periodic_Def, CurrentAlertLevel);
				}
			}
			else
			{
				CSE_TimeToNextActive -= dt;
				if(CSE_TimeToNextActive <= 0)
				{
					CSE_IsActive = true;
					CSE_ActiveTime = 0f;
					// The duration is fixed at activation, so a later change to the suit
					// multiplier affects only the next active phase.
					CSE_ActiveDuration  = CSE_Periodic_Def.ActiveDuration * GameManager.GetPlayer1Effects().SuitAttachment_GetStatusEffectActiveDurationModifierPct();
					Debug.Log("Active status effect:" + CSE_Periodic_Def.StatusEffectType + " level:" + CSE_Periodic_Def.Level  + " Active duration:" + CSE_ActiveDuration + " effect life time:" + CSE_LifeTime);
					GameManager.Notify_StatusEffectStarted(CSE_Periodic_Def, CSE_ActiveDuration, CurrentAlertLevel);
				}
			}
		}
	}

	private void AddNewStatusEffectForAlertLevel(StatusEffectDefinitionBase newStatusEffectDef, EAlertLevel currentAlertLevel)
	{
		// This only warns; the new periodic definition replaces the tracked one without any
		// removal notice.
		if(CSE_Periodic_Def != null){ Debug.LogWarning("starting new effect when one is already active"); } 
		// Other definition types are kept as CurrentAlertStatusEffectDef by the caller but are
		// never ticked or announced; a null definition also fails this test.
		if( newStatusEffectDef is StatusEffectDefinitionBase_PeriodicActive )
		{
			CSE_Periodic_Def = newStatusEffectDef as StatusEffectDefinitionBase_PeriodicActive;
			CSE_LifeTime = 0;
			// The effect begins in the waiting phase. CSE_IsActive is not set here and relies on
			// the reset in RemoveCurrentStatusEffectForAlertLevel or on the field defaults.
			CSE_TimeToNextActive = CSE_Periodic_Def.TimeToApplyAfterAlertChange;

			GameManager.Notify_NewStatusEffectForAlertLevel(CSE_Periodic_Def);
			Debug.Log("started new status effect:" + CSE_Periodic_Def.StatusEffectType  + " level:" + CSE_Periodic_Def.Level);
		}
	}

	private void ResetPeriodicCSE()
	{
		CSE_LifeTime = 0;
		CSE_TimeToNextActive = 0;
		CSE_IsActive = false;
		CSE_ActiveTime = 0;
		CSE_ActiveDuration = 0;
	}
	//
	//END STATUS EFFECT HELPER FUNCTIONS


	protected void InitAsNormalAlert()
	{
		CurrentAlertLevel = EAlertLevel.Normal;
		TimeToNextAlertLevelChange = AlertSettings.YellowAlertTriggerTime;
		Debug.Log("TimeToNextAlertLevelChange:" + TimeToNextAlertLevelChange);
	}


	protected void SwitchToYellowAlert()
	{
		//Remove current status effect
		RemoveCurrentStatusEffectForAlertLevel();
		//Switch to next level
		CurrentAlertLevel = EAlertLevel.Yellow;
		// The Red countdown starts fresh at this switch; in Red, TickTimer no longer reads it.
		TimeToNextAlertLevelChange = AlertSettings.RedAlertTriggerTime;
		//fire off alert change event
		Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_EnteredAlertLevelYellow, null, null);
		//Retrieve new status effect (there will only ever be 1 status effect for a specific alert level for now)
		if(AlertSettings.YellowAlertStatusEffects != null && AlertSettings.YellowAlertStatusEffects.Count > 0)
		{
			// Only the first entry is used. A null entry, a null list or an empty list all leave
			// this level with no effect.
			YellowAlertStatusEffectDef = AlertSettings.YellowAlertStatusEffects[0];
			if(YellowAlertStatusEffectDef == null) { Debug.LogWarning("yellow alert Status effect doesn't exist every though there was a slot for it"); }
		}
		else
		{
			YellowAlertStatusEffectDef = null;
		}
		//set current status effect and add it 
		CurrentAlertStatusEffectDef = YellowAlertStatusEffectDef;
		AddNewStatusEffectForAlertLevel(CurrentAlertStatusEffectDef, CurrentAlertLevel);

		Debug.Log("Switched to yellow alert");
	}

	protected void SwitchToRedAlert()
	{
		//Remove current status effect
		RemoveCurrentStatusEffectForAlertLevel();
		//Switch to next level
		CurrentAlertLevel = EAlertLevel.Red;
		//fire off alert change event
		Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_EnteredAlertLevelRed, null, null);

		//Retrieve new status effect (there will only ever be 1 status effect for a specific alert level for now)
		if(AlertSettings.RedAlertStatusEffects != null && AlertSettings.RedAlertStatusEffects.Count > 0)
		{
			// Same rule as Yellow: only the first entry is used.
			RedAlertStatusEffectDef = AlertSettings.RedAlertStatusEffects[0];
			if(RedAlertStatusEffectDef == null) { Debug.LogWarning("red alert Status effect doesn't exist every though there was a slot for it"); }
		}
		else
		{
			RedAlertStatusEffectDef = null;
		}
		//set current status effect and add it 
		CurrentAlertStatusEffectDef = RedAlertStatusEffectDef;
		AddNewStatusEffectForAlertLevel(CurrentAlertStatusEffectDef, CurrentAlertLevel);

		Debug.Log("switched to red alert");
	}

}
