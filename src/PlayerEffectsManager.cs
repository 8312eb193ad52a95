using UnityEngine;
using System.Collections.Generic;

#region Player effects manager

/*
* Responsiblity for knowing what player effects are in effect right now
*	• Player suit hat effects (static)
*	• Program hat effects (static)
*	• Other player effects which may activate in-level (dynamic)
*/
public class PlayerEffectsManager : CoreMonoBehaviour
{
	// equipped program
	protected InventorySavedDataBase EquippedProgramInv;
	protected UnifiedInventoryConfigDataContainer EquippedProgramInvConfig;
	/// <summary>
	/// Invariant: when this is true, EquippedProgramInv and EquippedProgramInvConfig are both
	/// non-null. Only LoadProgramFromProgramSuitAttachment sets it, and only UnloadEquippedProgram
	/// clears it. Accessors such as GetProgramCooldownTime rely on this instead of null-checking
	/// the config.
	/// </summary>
	protected bool EquippedProgramSetup;
	
	// player suit
	protected PlayerSuitTypeSetupInfo PlayerSuitConfig = new PlayerSuitTypeSetupInfo();
	
	// program cooldown trackers
	protected float EquippedProgramNextAvailableTime = -1.0f;
	/// <summary>
	/// Both cooldown times start at -1. Time.time is never negative, so a freshly loaded program
	/// counts as off cooldown and its progress as complete.
	/// </summary>
	protected float EquippedProgramLastUsedTime = -1.0f;
	
	// current status effects on the player
	protected List<StatusEffectRuntimeContainer> StatusEffects = new List<StatusEffectRuntimeContainer>();
	
	// game manager standard support
	protected GameManagerStandard MyGameManagerStandard;
	
	// player suit modifier container
	public class DefaultSuitEffectModifiers
	{
		public float		ComboBreakTimeIntervalModifier = 1.0f;		// modifies combo break interval when less than 1, ex 1.25x -vs- no suit 2x becomes 2 / 1.25 = 1.6x
		public float		DestructionProgramDoubleTriggerPct;			// add in some percent chance to an extra destruction treatment from destruction program
		public int			DestructionProgramPatternModifier;			// modifies the pattern code using the effect to some new pattern
		public float		MultipleBlockPlayerDropChancePct;			// chance to drop an extra player in the single and double column blocks
		public float		RebootCostModifier = 1.0f;					// modifies reboot cost when less than 1, ex 1.25x -vs- no suit 2x becomes 2 / 1.25 = 1.6x
		public float		StatusEffectResistChancePct;				// chance to resist a block status effect
		public float		EndOfGameGeneralMoneyModifier = 1.0f;		// modifies money acquired when less than 1, ex 1.25x -vs- no suit 2x becomes 2 / 1.25 = 1.6x
		public float		EndOfGameGeneralExperienceModifier = 1.0f;	// modifies experience acquired when less than 1, ex 1.25x -vs- no suit 2x becomes 2 / 1.25 = 1.6x
		public float		NotAllLivesRemainingMoneyModifier = 1.0f;	// modifies money acquired for not using all player lives when less than 1, ex 1.25x -vs- no suit 2x becomes 2 / 1.25 = 1.6x
		public float		NotAllLivesRemainingExperienceModifier = 1.0f; // modifies experience acquired for not using all player lives when less than 1, ex 1.25x -vs- no suit 2x becomes 2 / 1.25 = 1.6x
		public float		AllLivesRemainingMoneyModifier = 1.0f;		// modifies money acquired for using all lives when greater than 1, ex 1.25x -vs- no suit 2x becomes 2 * 1.25 = 2.5x
		public float		AllLivesRemainingExperienceModifier = 1.0f;	// modifies experience acquired for using all lives when greater than 1, ex 1.25x -vs- no suit 2x becomes 2 * 1.25 = 2.5x
		public float		TimeWithNoLifeLossForLifeRegen = -1.0f;		// seconds before life regen happens, negative value indicates feature disabled, ex 200secs -vs- no suit 0 = disabled
	}
	/// <summary>
	/// This is replaced with a new instance on every suit load. A reference kept from before a
	/// reload no longer reflects the current suit.
	/// </summary>
	public DefaultSuitEffectModifiers SuitModifiers = new DefaultSuitEffectModifiers();
	
	// player life regen support
	private bool IsPlayerLifeRegenTrackingForTimePassedWithoutLifeLoss = false;
	/// <summary>
	/// This is only meaningful while tracking is on. It is reset to 0 whenever tracking stops.
	/// </summary>
	private float LifeRegen_TimeWhenPlayerCanRegenLife = 0.0f;
		

	#region Startup and init
	// required for proper runtime/editor simulation
	public void RegisterGameManagerStandard(GameManagerStandard gameManagerStandard)
	{
		MyGameManagerStandard = gameManagerStandard;
		if (MyGameManagerStandard == null)
		{
			// The null is still stored. StartResetStopPlayerLifeRegen and TickTimer dereference
			// MyGameManagerStandard, so registration must happen before a suit with life regen
			// loses a life or ticks.
			Debug.LogError("Failed to register MyGameManagerStandard with player effects for input " + gameManagerStandard);
		}
	}
		
	
	// initializes the player effects manager given suit config
	public void SetupPlayerEffectsWithSetupInfo(MainframeNodeAttemptInfo.MainframeNodeAttemptSetupInfo setupInfo)
	{
		if (setupInfo != null)
		{
			// setup suit
			LoadSuitConfig(setupInfo.PlayerSuit);
			
			// load program attachment as expected
			SuitAttachment_Program progAttachment = setupInfo.PlayerSuit.GetAttachmentInSlot(EAttachmentSlotType.Program) as SuitAttachment_Program;
			LoadProgramFromProgramSuitAttachment(progAttachment);
		}
		else
		{
			Debug.Log("-------- No setup info given, using default suit");
			LoadSuitConfig(null);
		}
	}
	
	
	// returns true if everything loaded, false if program needs to be unloaded
	protected bool LoadProgramFromProgramSuitAttachment(SuitAttachment_Program progAttachment)
	{
		bool result = false;
		
		if (progAttachment != null && progAttachment.IsValidAttachment())
		{
			InventorySavedDataBase invdata;
			if (HACK_ProfileManagerSingleton.Instance.GetInventoryItemSavedData(progAttachment.SA_UnifiedInvID, out invdata))
			{			
				UnifiedInventoryConfigDataContainer invConfig = progAttachment.GetInvData();
				// Both the saved data (charges) and the config (cooldown) are needed. If either is
				// missing, nothing is assigned.
				if (invdata != null && invConfig != null)
				{
					EquippedProgramInv = invdata;
					EquippedProgramInvConfig = invConfig;
					EquippedProgramSetup = true;
					result = true;
				}
				else
				{
					Debug.LogWarning("Failed to load program for:" + (progAttachment.SA_UnifiedInvID));
				}
			}
			else
			{
				Debug.LogWarning("Failed to get inventory saved data for program:" + (progAttachment.SA_UnifiedInvID));
			}
		}
		
		// Any failure clears the program, including a null or invalid attachment. A program from
		// an earlier setup therefore never survives a load that did not succeed.
		if (result == false)
		{
			UnloadEquippedProgram();
		}
	
		return result;
	}
	#endregion
	
	
	#region Program accessors
	public UnifiedInventoryConfigDataContainer GetEquippedProgramInvConfig()
	{
		if (HasEquippedProgram())
		{
			// The config is returned only while the program flag is set, so a stale reference
			// cannot leak out after an unload.
			return EquippedProgramInvConfig;
		}
		return null;
	}
	
	
	protected void UnloadEquippedProgram()
	{
		EquippedProgramInv = null;
		EquippedProgramInvConfig = null;
		EquippedProgramSetup = false;
	}
	#endregion

	#region	Equipped program accessors
	// public accessors to program held by player
	// ex program cooldown
	// ex how to transform the description
	// ex program charges held by the player
	// ex program acquired from shadow suit...
	public bool HasEquippedProgram()
	{
		return EquippedProgramSetup;
	}
	
	
	// tests whether a cooldown timer is running or not
	public bool ProgramCooldownOver()
	{
		if (HasEquippedProgram())
		{
			// The debug setting skips the cooldown only when a program is equipped. With no
			// program, this still returns false.
			if (EquippedProgramNextAvailableTime <= Time.time || DebugSettings.NoPlayerAbilityCooldowns)
			{
				return true;
			}
		}
		
		return false;
	}
	
	
	// returns the cooldown time of the program	
	public bool GetProgramCooldownTime(out float cooldowntime)
	{
		if (HasEquippedProgram())
		{
			cooldowntime = EquippedProgramInvConfig.ProgramCooldownTime;
			return true;
		}
		
		cooldowntime = 0.0f;
		return false;
	}
	
	
	// returns the percent complete as [0, 1]
	public bool GetProgramCooldownProgress(out float pctcomplete)
	{
		if (HasEquippedProgram() && ProgramCooldownOver() == false)
		{
			float totalcooldown = EquippedProgramInvConfig.ProgramCooldownTime;
			// A cooldown of zero or less would divide by zero. That case, no program, and a
			// finished cooldown all report 1.0 with false.
			if (totalcooldown > 0.0f)
			{
				// Progress is measured from the last use, not from the next available time. For
				// example, a 10 s cooldown used at 100 and checked at 104 gives 0.4. The clamp
				// keeps a late frame from reporting more than 1.
				float tsincelastuse = Time.time - EquippedProgramLastUsedTime;
				pctcomplete = Mathf.Clamp01(tsincelastuse / totalcooldown);
				return true;
			}
		}
		
		pctcomplete = 1.0f;
		return false;
	}


	// begins the cooldown timer for the player's equipped program	
	public void SetNextProgramAvailableTime()
	{
		if (HasEquippedProgram())
		{
			// reset last use time
			EquippedProgramLastUsedTime = Time.time;
			
			// reset next available
			EquippedProgramNextAvailableTime = Time.time + EquippedProgramInvConfig.ProgramCooldownTime;
		}
	}
	
	
	// tests whether there are charges of charge-able program
	public bool EquippedProgramHasCharges()
	{
		bool result = false;
		
		int charges = 0;
		if (GetEquippedProgramChargeCount(out charges))
		{
			result = (charges > 0);
		}
		
		return result;
	}
	
	
	// returns the number of charges a program has
	public bool GetEquippedProgramChargeCount(out int chargecnt)
	{
		bool result = false;
		chargecnt = 0;
		
		if (EquippedProgramSetup && EquippedProgramInv != null)
		{		
			chargecnt = EquippedProgramInv.Charges;
			// This returns true whenever a program is loaded, even with zero charges. Use
			// EquippedProgramHasCharges to test for charges left.
			result = true;
		}
		
		return result;
	}
		
	
	// tries to consume a charge on the program, should only be called on programs which have charges
	public bool TryConsumeEquippedProgramCharge()
	{
		// With no program set up this returns true, treating it as an unlimited-charge program.
		// Callers cannot tell success apart from having nothing to consume.
		bool result = true;
		
		// by default if there are no charges, it is considered an unlimited charge program
		if (EquippedProgramSetup && EquippedProgramInv != null)
		{
			result = EquippedProgramInv.TryConsumeCharge();
		}
		
		return result;
	}
	
	
	// returns current player program
	public SuitAttachment_Program GetEquippedSuitProgramAttachment()
	{
		// The program must be loaded and the suit config must also carry a valid program
		// attachment. The attachment is read from PlayerSuitConfig, so the suit must be loaded
		// before this is useful.
		if (HasEquippedProgram() && PlayerSuitConfig.HasValidProgramAttachment())
		{
			return PlayerSuitConfig.ProgramAttachment as SuitAttachment_Program;
		}
		return null;
	}

	
	#endregion
	
	
	#region Status effect accessors, types include anything which applies to state i.e. ice block slows player, frozen player...
	// status effects
	// effects are time based...
		
	// status effect definition accessors
	// only one status effect of each type can be applid at once
	public bool AddOrRefreshStatusEffect(StatusEffectDefinitionBase statusEffectDef, float durationOverride)
	{
		bool result = false;
		// Only one effect per type is kept. durationOverride applies only when a new effect is
		// created. A refresh keeps the existing effect's level and ignores the override.
		if (HasStatusEffect(statusEffectDef.StatusEffectType) == false)
		{
			StatusEffectRuntimeContainer newStatus = new StatusEffectRuntimeContainer(statusEffectDef, true, durationOverride);
			StatusEffects.Add(newStatus);
			
			// status effect notification
			Engine_NotificationManager.SharedInstance.SendNotification( StatusEffectEvents.StatusEffectEvent_Added, null, new StatusEffectEventAddedArgs(newStatus.StatusEffectType, newStatus.Level, newStatus.TimeDuration));
			result = true;
		}
		// already has a status effect of this type
		else
		{
			Debug.LogError("Replacing a higher level status effect not yet supported");
			
			// for now refilling time only
			StatusEffectRuntimeContainer effect;
			// This lookup always succeeds here, because HasStatusEffect just returned true for the
			// same type.
			GetStatusEffect(statusEffectDef.StatusEffectType, out effect );
			effect.RefreshTimeDuration();
			
			// status effect notification
			Engine_NotificationManager.SharedInstance.SendNotification( StatusEffectEvents.StatusEffectEvent_Refreshed, null, new StatusEffectEventRefreshedArgs(effect.StatusEffectType, effect.Level, effect.TimeDuration));
			result = true;
		}
		
		return result;
	}
	
	
	public bool HasStatusEffect(EStatusEffectType statusEffectType)
	{
		StatusEffectRuntimeContainer trash = null;
		bool result = GetStatusEffect(statusEffectType, out trash);
		return result;
	}
	
	
	public bool HasActiveStatusEffect(EStatusEffectType statusEffectType)
	{
		bool result = false;
		
		StatusEffectRuntimeContainer statusEffect = null;
		if (GetStatusEffect(statusEffectType, out statusEffect))
		{
			result = statusEffect.Active;
		}
		else
		{
			result = false;
		}
		
		return result;
	}
	
	
	/// <summary>
	/// Find returns the first match, or null when there is none. With one effect per type kept by
	/// AddOrRefreshStatusEffect, the first match is the only one.
	/// </summary>
	public bool GetStatusEffect(EStatusEffectType statusEffectType, out StatusEffectRuntimeContainer effectData)
	{
		// find the status effect by type
		effectData = StatusEffects.Find(delegate(StatusEffectRuntimeContainer statusEffect)
		{ 
			return statusEffect.StatusEffectType == statusEffectType; 
		});
		
		return (effectData != null);
	}

	
	public bool RemoveStatusEffect(EStatusEffectType statusEffectType)
	{
		bool result = false;
		
		StatusEffectRuntimeContainer data = null;
		if (GetStatusEffect(statusEffectType, out data))
		{
			// The effect is removed before the notification is sent, so listeners see a list that
			// no longer contains it. The event still reports the removed effect's type and level.
			StatusEffects.Remove(data);
			
			// status effect notification
			Engine_NotificationManager.SharedInstance.SendNotification(StatusEffectEvents.StatusEffectEvent_Removed, null, new StatusEffectEventRemovedArgs(data.StatusEffectType, data.Level));
			result = true;
		}
		
		return result;
	}
	
	
	public void RemoveAllStatusEffects()
	{
		Debug.LogError("RemoveAllStatusEffects not implemented");
	}
	#endregion
	
	#region Advancing time/ticking/updating...
	// checks whether the player has gone long enough without losing a life to regenerate one
	public void TickTimer(float dt)
	{
		// The dt argument is ignored. Because of the && short-circuit, MyGameManagerStandard is
		// only touched while tracking is on, and tracking can only be switched on through
		// StartResetStopPlayerLifeRegen.
		if (IsPlayerLifeRegenTrackingForTimePassedWithoutLifeLoss 
			&& MyGameManagerStandard.PlayerInControllerTime >= LifeRegen_TimeWhenPlayerCanRegenLife )
		{
			// actual magnitude determined by game manager
			MyGameManagerStandard.RequestAddLifeFromSuitRegen();
			Engine_NotificationManager.SharedInstance.SendNotification( GeneralEvents.Notification_PlayerRegeneratedLifeFromSuitEffect, this, null );
			Debug.Log("Player regnerated life");
			
			// need to stop this thing and restart timers again
			StartResetStopPlayerLifeRegen();
		}
	}
	#endregion




	#region Suit accessors
	// fill this player effect manager against suit config/level
	public void LoadSuitConfig(PlayerSuitTypeSetupInfo playerSuitConfig)
	{
		// fixup null suit
		if (playerSuitConfig == null)
		{
			// A null config becomes a default-constructed one. PlayerSuitConfig is therefore never
			// null, and the attachment accessors below read it without checks.
			playerSuitConfig = new PlayerSuitTypeSetupInfo();
		}
		
		SetupSuitModifiersForPlayerSuitConfig(playerSuitConfig);
	}
	
	
	public PlayerSuitTypeSetupInfo GetPlayerSuitConfig()
	{
		return PlayerSuitConfig;
	}
	
	
	// this is where we setup modifier numbers for playing suit/programs
	// this is also where we put hat modifiers which tilt effects from normal
	private void SetupSuitModifiersForPlayerSuitConfig(PlayerSuitTypeSetupInfo suitconfig)
	{
		// save raw suit setup config
		PlayerSuitConfig = suitconfig;

		// setup suit modifiers from default suit
		SuitModifiers = new DefaultSuitEffectModifiers();
		// SuitModifiers has just been replaced with a fresh default instance, so each suit level
		// sets only the fields it changes. Any field a case leaves out keeps its default: 1.0 for
		// multipliers, 0 for chances and pattern, and -1 for regen. Suit types without a case,
		// such as ST_Default, get defaults only, and nothing from the previous suit carries over.
		switch (suitconfig.EquippedSuit)
		{
			case (ESuitType.ST_Default):
			{
				// do nothing quick path return...
				break;
			}
			
			
		    case ( ESuitType.ST_Juggernaut ):
			{
				SetupSuitModifiersForJuggernautLevel( suitconfig.EquippedSuitLevel );
				break;
			}
	   		
	
		    case ( ESuitType.ST_Guardian ):
			{
				SetupSuitModifiersForGuardianLevel( suitconfig.EquippedSuitLevel );
				break;
			}
	
		}
		
		Debug.Log("Setup suit for suit type:" + suitconfig.EquippedSuit + " level:" + suitconfig.EquippedSuitLevel);
	}
	
	
	// setups up the player effect modifers for juggernaut suit levels 1-10
	private void SetupSuitModifiersForJuggernautLevel(uint juggernautLevel)
	{
		// Levels outside 1 to 10, including 0, log an error and leave every modifier at its
		// default.
		switch ( juggernautLevel )
		{
            case 1:
                SuitModifiers.ComboBreakTimeIntervalModifier = 1.1f;
                SuitModifiers.DestructionProgramDoubleTriggerPct = 0.05f;
                SuitModifiers.RebootCostModifier = 1.3f;
                SuitModifiers.NotAllLivesRemainingExperienceModifier = 0.7f;
                SuitModifiers.NotAllLivesRemainingMoneyModifier = 0.7f;
			break;
			
            case 2:
                SuitModifiers.ComboBreakTimeIntervalModifier = 1.15f;
                SuitModifiers.DestructionProgramDoubleTriggerPct = 0.07f;
                SuitModifiers.RebootCostModifier = 1.3f;
                SuitModifiers.NotAllLivesRemainingExperienceModifier = 0.7f;
                SuitModifiers.NotAllLivesRemainingMoneyModifier = 0.7f;
			break;
			
            case 3:
                SuitModifiers.ComboBreakTimeIntervalModifier = 1.2f;
                SuitModifiers.DestructionProgramDoubleTriggerPct = 0.09f;
                SuitModifiers.RebootCostModifier = 1.25f;
                SuitModifiers.NotAllLivesRemainingExperienceModifier = 0.75f;
                SuitModifiers.NotAllLivesRemainingMoneyModifier = 0.75f;
			break;
			
            case 4:
                SuitModifiers.ComboBreakTimeIntervalModifier = 1.25f;
                SuitModifiers.DestructionProgramDoubleTriggerPct = 0.11f;
                SuitModifiers.DestructionProgramPatternModifier = 1; // new pattern 1
                SuitModifiers.RebootCostModifier = 1.25f;
                SuitModifiers.NotAllLivesRemainingExperienceModifier = 0.75f;
                SuitModifiers.NotAllLivesRemainingMoneyModifier = 0.75f;
			break;


            case 5:
                SuitModifiers.ComboBreakTimeIntervalModifier = 1.3f;
                SuitModifiers.DestructionProgramDoubleTriggerPct = 0.13f;
                SuitModifiers.DestructionProgramPatternModifier = 1; // new pattern 1
                SuitModifiers.RebootCostModifier = 1.2f;
                SuitModifiers.NotAllLivesRemainingExperienceModifier = 0.8f;
                SuitModifiers.NotAllLivesRemainingMoneyModifier = 0.8f;
			break;
	

            case 6:
                SuitModifiers.ComboBreakTimeIntervalModifier = 1.35f;
                SuitModifiers.DestructionProgramDoubleTriggerPct = 0.15f;
                SuitModifiers.DestructionProgramPatternModifier = 1; // new pattern 1
                SuitModifiers.RebootCostModifier = 1.2f;
                SuitModifiers.NotAllLivesRemainingExperienceModifier = 0.8f;
                SuitModifiers.NotAllLivesRemainingMoneyModifier = 0.8f;
			break;
			
			
            case 7:
                SuitModifiers.ComboBreakTimeIntervalModifier = 1.4f;
                SuitModifiers.DestructionProgramDoubleTriggerPct = 0.17f;
                SuitModifiers.DestructionProgramPatternModifier = 1; // new pattern 1
                SuitModifiers.MultipleBlockPlayerDropChancePct = 0.05f;	// 105 regular drop rate...
                SuitModifiers.RebootCostModifier = 1.15f;
                SuitModifiers.NotAllLivesRemainingExperienceModifier = 0.85f;
                SuitModifiers.NotAllLivesRemainingMoneyModifier = 0.85f;
			break;

            
            case 8:
                SuitModifiers.ComboBreakTimeIntervalModifier = 1.45f;
                SuitModifiers.DestructionProgramDoubleTriggerPct = 0.19f;
                SuitModifiers.DestructionProgramPatternModifier = 2; // upgraded pattern 2
                SuitModifiers.MultipleBlockPlayerDropChancePct = 0.1f;	// 110 regular drop rate...
                SuitModifiers.RebootCostModifier = 1.15f;
                SuitModifiers.NotAllLivesRemainingExperienceModifier = 0.85f;
                SuitModifiers.NotAllLivesRemainingMoneyModifier = 0.85f;
			break;

            
            case 9:
                SuitModifiers.ComboBreakTimeIntervalModifier = 1.5f;
                SuitModifiers.DestructionProgramDoubleTriggerPct = 0.21f;
                SuitModifiers.DestructionProgramPatternModifier = 2; // upgraded pattern 2
                SuitModifiers.MultipleBlockPlayerDropChancePct = 0.15f;	// 115 regular drop rate...
                SuitModifiers.RebootCostModifier = 1.1f;
                SuitModifiers.NotAllLivesRemainingExperienceModifier = 0.9f;
                SuitModifiers.NotAllLivesRemainingMoneyModifier = 0.9f;
			break;

            
            case 10:
                SuitModifiers.ComboBreakTimeIntervalModifier = 1.55f;
                SuitModifiers.DestructionProgramDoubleTriggerPct = 0.23f;
                SuitModifiers.DestructionProgramPatternModifier = 2; // upgraded pattern 2
                SuitModifiers.MultipleBlockPlayerDropChancePct = 0.2f;	// 120 regular drop rate...
                SuitModifiers.RebootCostModifier = 1.1f;
                SuitModifiers.NotAllLivesRemainingExperienceModifier = 0.9f;
                SuitModifiers.NotAllLivesRemainingMoneyModifier = 0.9f;
			break;
			
			
			default:
				Debug.LogError("tried to load invalid Juggernaut suit level:" + juggernautLevel);
			break;
		}
	}
	
	
	// setups up the player effect modifers for guardian suit levels 1-10
	private void SetupSuitModifiersForGuardianLevel(uint guardianLevel)
	{
		switch ( guardianLevel )
		{
            case 1:
                SuitModifiers.AllLivesRemainingExperienceModifier = 1.05f;
                SuitModifiers.AllLivesRemainingMoneyModifier = 1.05f;
                SuitModifiers.RebootCostModifier = 0.95f;
                SuitModifiers.EndOfGameGeneralExperienceModifier = 0.9f;
                SuitModifiers.EndOfGameGeneralMoneyModifier = 0.9f;
			break;
			
            case 2:
                SuitModifiers.AllLivesRemainingExperienceModifier = 1.06f;
                SuitModifiers.AllLivesRemainingMoneyModifier = 1.07f;
                SuitModifiers.RebootCostModifier = 0.94f;
                SuitModifiers.EndOfGameGeneralExperienceModifier = 0.9f;
                SuitModifiers.EndOfGameGeneralMoneyModifier = 0.9f;
			break;
			
            case 3:
                SuitModifiers.AllLivesRemainingExperienceModifier = 1.07f;
                SuitModifiers.AllLivesRemainingMoneyModifier = 1.07f;
                SuitModifiers.RebootCostModifier = 0.93f;
                SuitModifiers.EndOfGameGeneralExperienceModifier = 0.91f;
                SuitModifiers.EndOfGameGeneralMoneyModifier = 0.91f;
			break;

            
            case 4:
                SuitModifiers.AllLivesRemainingExperienceModifier = 1.08f;
                SuitModifiers.AllLivesRemainingMoneyModifier = 1.08f;
                SuitModifiers.RebootCostModifier = 0.92f;
                SuitModifiers.StatusEffectResistChancePct = 0.05f;
                SuitModifiers.EndOfGameGeneralExperienceModifier = 0.91f;
                SuitModifiers.EndOfGameGeneralMoneyModifier = 0.91f;
			break;

            
            case 5:
                SuitModifiers.AllLivesRemainingExperienceModifier = 1.09f;
                SuitModifiers.AllLivesRemainingMoneyModifier = 1.09f;
                SuitModifiers.RebootCostModifier = 0.91f;
                SuitModifiers.StatusEffectResistChancePct = 0.06f;
                SuitModifiers.EndOfGameGeneralExperienceModifier = 0.92f;
                SuitModifiers.EndOfGameGeneralMoneyModifier = 0.92f;
			break;
			
			
            case 6:
                SuitModifiers.AllLivesRemainingExperienceModifier = 1.10f;
                SuitModifiers.AllLivesRemainingMoneyModifier = 1.10f;
                SuitModifiers.RebootCostModifier = 0.90f;
                SuitModifiers.StatusEffectResistChancePct = 0.07f;
                SuitModifiers.EndOfGameGeneralExperienceModifier = 0.92f;
                SuitModifiers.EndOfGameGeneralMoneyModifier = 0.92f;
			break;
	

            case 7:
                SuitModifiers.AllLivesRemainingExperienceModifier = 1.11f;
                SuitModifiers.AllLivesRemainingMoneyModifier = 1.11f;
                SuitModifiers.RebootCostModifier = 0.89f;
                SuitModifiers.StatusEffectResistChancePct = 0.08f;
                // Regen first appears at level 7. Levels 1 to 6 keep the default of -1, so
                // Suit_CanRegenLife is false for them.
                SuitModifiers.TimeWithNoLifeLossForLifeRegen = 90.0f; // Regen 1 life/90s
        		SuitModifiers.EndOfGameGeneralExperienceModifier = 0.93f;
                SuitModifiers.EndOfGameGeneralMoneyModifier = 0.93f;
			break;
	
	
            case 8:
                SuitModifiers.AllLivesRemainingExperienceModifier = 1.11f;
                SuitModifiers.AllLivesRemainingMoneyModifier = 1.11f;
                SuitModifiers.RebootCostModifier = 0.89f;
                SuitModifiers.StatusEffectResistChancePct = 0.10f;
                SuitModifiers.TimeWithNoLifeLossForLifeRegen = 80.0f; // Regen 1 life/80s
        		SuitModifiers.EndOfGameGeneralExperienceModifier = 0.93f;
                SuitModifiers.EndOfGameGeneralMoneyModifier = 0.93f;
			break;

	
            case 9:
                SuitModifiers.AllLivesRemainingExperienceModifier = 1.12f;
                SuitModifiers.AllLivesRemainingMoneyModifier = 1.12f;
                SuitModifiers.RebootCostModifier = 0.88f;
                SuitModifiers.StatusEffectResistChancePct = 0.12f;
                SuitModifiers.TimeWithNoLifeLossForLifeRegen = 70.0f; // Regen 1 life/70s
        		SuitModifiers.EndOfGameGeneralExperienceModifier = 0.94f;
                SuitModifiers.EndOfGameGeneralMoneyModifier = 0.94f;
			break;
			

            case 10:
                SuitModifiers.AllLivesRemainingExperienceModifier = 1.13f;
                SuitModifiers.AllLivesRemainingMoneyModifier = 1.13f;
                SuitModifiers.RebootCostModifier = 0.87f;
                SuitModifiers.StatusEffectResistChancePct = 0.14f;
                SuitModifiers.TimeWithNoLifeLossForLifeRegen = 60.0f; // Regen 1 life/60s
        		SuitModifiers.EndOfGameGeneralExperienceModifier = 0.94f;
                SuitModifiers.EndOfGameGeneralMoneyModifier = 0.94f;
			break;
			
			
			default:
				Debug.LogError("tried to load invalid Guardian suit level:" + guardianLevel);
			break;
		}
	}
	#endregion
	
	
	#region Suit accessors, getter functions which return a value to which our shop modifiers apply
	/// <summary>
	/// These getters are virtual so that a subclass can layer further modifiers on top of the suit
	/// values. Code reading SuitModifiers directly bypasses any such override.
	/// </summary>
	public virtual float Suit_ComboBreakTimeIntervalModifier()
	{
		return SuitModifiers.ComboBreakTimeIntervalModifier;
	}
	
	
	public virtual float Suit_DestructionProgramDoubleTriggerPct()
	{
		return SuitModifiers.DestructionProgramDoubleTriggerPct;
	}
	
	
	public virtual bool Suit_RollForDestructionProgramDoubleTriggerEffect()
	{
		bool result = false;
		
		// only allow a roll if the modifier is greater than zero...
		if (Suit_DestructionProgramDoubleTriggerPct() > 0.0f)
		{
			// e.g. if script says trigger only below 0.1 chance and roll below 
			// then proc
			if (Random.value <= Suit_DestructionProgramDoubleTriggerPct())
			{
				result = true;
			}
		}
		
		return result;
	}
	
	
	// pattern id for destruction program to use
	// ( 0: normal), (1: cross), (2: walk tight rope)
	public virtual int Suit_DestructionProgramPatternModifier()
	{
		// 0 is the default for every suit without a pattern change. Juggernaut sets 1 from level 4
		// and 2 from level 8.
		return SuitModifiers.DestructionProgramPatternModifier;
	}


	// looking for '0.5' for half chance for player drop...
	public virtual float Suit_MultipleBlockPlayerDropChancePct()
	{
		return SuitModifiers.MultipleBlockPlayerDropChancePct;
	}
	
	
	// convenience function
	public virtual bool Suit_CanDoMultipleBlockPlayerDrop()
	{
		// The check is strictly greater than zero, so a chance of exactly 0 disables the extra
		// drop.
		return ( SuitModifiers.MultipleBlockPlayerDropChancePct > 0.0f ) ? true : false;
	}
	

	public virtual float Suit_RebootCostModifier()
	{
		return SuitModifiers.RebootCostModifier;
	}

	
	// end of game effects - non-perfect game experience/monies acquired
	public virtual float Suit_EndOfGameGeneralMoneyModifier()
	{
		return SuitModifiers.EndOfGameGeneralMoneyModifier;
	}
	
	
	public virtual float Suit_EndOfGameGeneralExperienceModifier()
	{
		return SuitModifiers.EndOfGameGeneralExperienceModifier;
	}
	

	// end of game effects - not using all lives experience/monies acquired gained for a level
	public virtual float Suit_NotAllLivesRemainingMoneyModifier()
	{
		return SuitModifiers.NotAllLivesRemainingMoneyModifier;
	}


	public virtual float Suit_NotAllLivesRemainingExperienceModifier()
	{
		return SuitModifiers.NotAllLivesRemainingExperienceModifier;
	}

	
	// end of game effects - using all lives experience/monies acquired gained for a level
	public virtual float Suit_AllLivesRemainingMoneyModifier()
	{
		return SuitModifiers.AllLivesRemainingMoneyModifier;
	}
	

	public virtual float Suit_AllLivesRemainingExperienceModifier()
	{
		return SuitModifiers.AllLivesRemainingExperienceModifier;
	}
	
	
	// this is flat chance to resist a status effect such as ice
	public virtual float Suit_StatusEffectResistChancePct()
	{
		return SuitModifiers.StatusEffectResistChancePct;
	}


	public virtual float Suit_TimeNoLifeLossForLifeRegen()
	{
		return SuitModifiers.TimeWithNoLifeLossForLifeRegen;
	}
	
	
	// convenience function
	public virtual bool Suit_CanRegenLife()
	{
		// Both 0 and the default -1 mean disabled; only a strictly positive interval enables
		// regen.
		return ( SuitModifiers.TimeWithNoLifeLossForLifeRegen > 0 ) ? true : false;
	}
	
	

	// called when the player loses a life
	public void PlayerLostLife()
	{
		// reset/stop player life regain if needed...if able...
		StartResetStopPlayerLifeRegen();
	}

	
	private void StartResetStopPlayerLifeRegen()
	{
		if (Suit_CanRegenLife() && Suit_TimeNoLifeLossForLifeRegen() > 0.0f)
		{
			// Regen is scheduled only while lives are below the maximum. At full lives the
			// tracking is switched off, so TickTimer never grants a life that would go past the
			// cap.
			if ( MyGameManagerStandard.GetPlayerLivesRemaining() < MyGameManagerStandard.GetPlayerLivesRemainingMax() )
			{
				IsPlayerLifeRegenTrackingForTimePassedWithoutLifeLoss = true;
				// The deadline uses PlayerInControllerTime, not Time.time, so regen only counts
				// time on that clock. For example, Guardian level 10 with 60 s: a life lost at 130
				// schedules regen at 190, and a second loss at 170 pushes it to 230.
				LifeRegen_TimeWhenPlayerCanRegenLife = MyGameManagerStandard.PlayerInControllerTime + Suit_TimeNoLifeLossForLifeRegen();
				Debug.Log("Life regen scheduled for:" + LifeRegen_TimeWhenPlayerCanRegenLife );
			}
			else
			{
				IsPlayerLifeRegenTrackingForTimePassedWithoutLifeLoss = false;
				LifeRegen_TimeWhenPlayerCanRegenLife = 0.0f;
			}
		}
		else
		{
			IsPlayerLifeRegenTrackingForTimePassedWithoutLifeLoss = false;
			LifeRegen_TimeWhenPlayerCanRegenLife = 0.0f;
		}
	}
	#endregion



	#region	Suit attachment accessors, these are used to get the modifiers from the individual equipped suit attachments on display
	// internal player suit config contains individual attachment effect modifiers
	
	
	// returns a fixed size for a drop timer
	public virtual float SuitAttachment_GetDropTimerFixedModifier()
	{
		float result = 0.0f;
		
		// standard magnet HEAD attachment +2.0s to drop timer time...
		if (PlayerSuitConfig.HasValidHeadAttachment() && PlayerSuitConfig.HeadAttachment is SuitAttachment_DetectionSlowdown)
		{
			Debug.Log("Head attachment for detection slowdown");
			// This is a flat addition of seconds. It does not depend on suit level, and without
			// the attachment it stays at 0.
			result = 2.0f;
		}
		
		return result;
	}
	
	
	// rolls a crit chance modifier
	public virtual float SuitAttachment_RollForComboCriticalFinalScoreMultiplier(out bool critProc)
	{
		float result = 1.0f;
		critProc = false;
		
		if (PlayerSuitConfig.HasValidHeadAttachment() && PlayerSuitConfig.HeadAttachment is SuitAttachment_ComboMultiplier)
		{
			// .10 chance for crit high mutlipler effect
			if (Random.value <= 0.10f)
			{
				result = 1.5f;
				critProc = true;
			}

			Debug.Log("Head attachment for crit chance on scoring, critProc:" + critProc + " modifier:" + result);
		}

		
		return result;
	}


	// returns a effect magnitude multipler for status effect active duration (higher value means longer duration...)
	public virtual float SuitAttachment_GetStatusEffectActiveDurationModifierPct()
	{
		float result = 1.0f;
		
		// "alert jammer" is a 30% reduction in effect timer duration for fire/ice/lightning...
		if (PlayerSuitConfig.HasValidShoulderAttachment() && PlayerSuitConfig.ShoulderAttachment is SuitAttachment_AlertJammer)
		{
			Debug.Log("Shoulder attachment for status effect duration reduction");
			// This is a multiplier, not a subtraction. A 10 s duration scaled by 0.7 becomes 7 s.
			// Without the attachment it stays at 1.0 and the duration is unchanged.
			result = 0.7f;
		}
		
		return result;
	}
	
	
	// this is expected to be rolled when direct shape is broken
	// out parameter is a pause time
	public virtual bool SuitAttachment_RollForDropTimerPause(int directShapeBroken, out float pauseTime)
	{
		bool result = false;
		pauseTime = -1.0f;


		
		// for shoulder attachment case...trigger a pause time...
		if (PlayerSuitConfig.HasValidShoulderAttachment() && PlayerSuitConfig.ShoulderAttachment is SuitAttachment_TimeDisruptor)
		{
			// requires more than 10 direct shapes broken
			if (directShapeBroken > 10 && (Random.value <= 0.20f))
			{
				result = true;
				pauseTime = 5.0f;
			}

			Debug.Log("Shoulder attachment for drop timer pause effect, crit:" + result + " pauseTime:" + pauseTime);
		}
		
		return result;
	}
	
	
	// compute a continuous area fixed size change...
	public int SuitAttachment_GetContinuousArea_FixedSize_FixedModifier()
	{
		int result = 0;
		
		// -2 cells for core infiltrator chest attachment...
		if (PlayerSuitConfig.HasValidChestAttachment() && PlayerSuitConfig.ChestAttachment is SuitAttachment_CoreInfiltrator)
		{
			// This is an offset in cells, with 0 as the neutral value when the chest attachment is
			// absent.
			result = -2;
		}
		
		return result; 
	}
	
	
	// compute a non-continuous with to/be multiplier, ex 90%...
	public float SuitAttachment_GetNonContinuous_PercentageAmount_PercentModifier()
	{
		float result = 1.0f;
		
		// -10% power block effect for core infiltrator chest attachment...
		if (PlayerSuitConfig.HasValidChestAttachment() && PlayerSuitConfig.ChestAttachment is SuitAttachment_CoreInfiltrator)
		{
			// This is a multiplier, with 1.0 as the neutral value. 0.90 scales an amount of 20
			// down to 18.
			result = 0.90f;
		}
		
		return result;
	}
	#endregion
}
#endregion
