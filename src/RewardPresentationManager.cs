using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RewardPresentationManager : CoreMonoBehaviour 
{

	//the new menu complex which displays a list of rewards
	public Menu_RewardPopupComplex RewardInfoMenuComplex;



	/// <summary>
	/// A negative value means unset. Awake replaces any negative value with a default, but zero is
	/// kept.
	/// </summary>
	public float DelayBeforeFirstRewardDisplay = -1f;
	public float TimeToShowSingleRewardPanel = -1f;
	public float DelayBetweenRewardPanelDisplays = -1f;



	// Use this for initialization
	protected override void Awake () 
	{
		base.Awake ();

		//20140706 placeholders
		if( DelayBeforeFirstRewardDisplay < 0f )
		{
			// Defaults when nothing is set in the inspector: 0.75 s before the first panel, 3.5 s
			// per panel and 0.75 s between panels.
			DelayBeforeFirstRewardDisplay = .75f;
		}


		//20140706 arbitrary value (gets overriden generally)
		if( TimeToShowSingleRewardPanel < 0f )
		{
			TimeToShowSingleRewardPanel = 3.5f;
		}

		if( DelayBetweenRewardPanelDisplays < 0f )
		{
			DelayBetweenRewardPanelDisplays = .75f;
		}
	}

	//the complex object runs the show off the rewardtranscript delegate
	public IEnumerator StartRewardPresentationForStuff( List<RewardAndUnlockTranscript> rewardTranscript )
	{
		// A null or empty transcript logs a count of 0 and ends without showing anything.
		Debug.Log ("Starting reward presentation for item count:"+( rewardTranscript != null ? rewardTranscript.Count : 0 ) );
		if( rewardTranscript != null && rewardTranscript.Count > 0 )
		{
			// Yielding the nested coroutine makes callers wait until the whole presentation has
			// finished.
			yield return StartCoroutine( DoRewardPresentation( rewardTranscript ) );
		}
	}



	//no longer called via playmaker. it just uses the complex menu object
	protected IEnumerator DoRewardPresentation( List<RewardAndUnlockTranscript> rewardTranscript )
	{
		bool showMenu = false;

		// One showable entry is enough to open the menu. The menu still receives the full list,
		// including entries this filter rejects.
		for( int i = 0; i < rewardTranscript.Count; ++i )
		{
			if( ShowEntryForTranscript( rewardTranscript[i] ) )
			{
				showMenu = true;
				break;
			}
		}

		if( showMenu )
		{
			// A zero delay skips the wait entirely instead of yielding a zero-second wait.
			if( DelayBeforeFirstRewardDisplay > 0f )
			{
				yield return new WaitForSeconds( DelayBeforeFirstRewardDisplay );
			}

			RewardInfoMenuComplex.ShowMenu( this, rewardTranscript );
			// Checks once per frame, so this coroutine lasts exactly as long as the menu stays
			// open.
			while( RewardInfoMenuComplex.IsShowingMenu() )
			{
				yield return null;
			}
		}
	}

	public bool ShowEntryForTranscriptType( ERewardUnlockTranscriptType transcriptType )
	{
		//dont show econ reward messages
		if ( transcriptType == ERewardUnlockTranscriptType.RewardedMoney )
		{
			return false;
		}

		return true;

	}

	public bool ShowEntryForTranscript( RewardAndUnlockTranscript transcript )
	{//can return false if it's not supported, or is clean, etc
		bool show = false;
		// Money is never shown. An XP record is shown only on a level-up, and it must carry a
		// summary.
		if( ShowEntryForTranscriptType ( transcript.RecordType ) )
		{
			// only want to show an xp result if it's a level up
			if ( transcript.RecordType == ERewardUnlockTranscriptType.SuitTypeXpApplication 
			    && !transcript.SuitXpRewardSummary.SuitTypeLeveledUp )
			{//they didnt level up, lets not show this
				show = false;
			}
			else
			{
				show = true;
			}

		}
		return show;
	}


	public string GetStringForEvent( RewardAndUnlockTranscript tranny )
	{
		if( tranny.RecordType == ERewardUnlockTranscriptType.UnlockedSuitType )
		{//suit unlocks are always about the suit
			// Suit types other than Juggernaut and Guardian fall through to the debug dump at the
			// end.
			if( tranny.SuitType == ESuitType.ST_Juggernaut )
			{
				return Hack_StringTable.GetGameString ( EGameStringTableID.JuggernautSuitUnlockMsg );
			}
			else if( tranny.SuitType == ESuitType.ST_Guardian )
			{
				return Hack_StringTable.GetGameString ( EGameStringTableID.GuardianSuitUnlockMsg );
			}
		}
		else
		{
			if( tranny.RecordType == ERewardUnlockTranscriptType.UnlockedProgram 
			    || tranny.RecordType == ERewardUnlockTranscriptType.UnlockedSuitAttachment )
			{//this is the 'random unfulfilled fill in in the game'

				string inventoryKeyForUnlockedMessage;
				if( HACK_UnifiedInventoryConfigData.PrefabInstance.GetInventoryInvUnlockedMsg( tranny.UnifiedInventoryItemID, out inventoryKeyForUnlockedMessage ) )
				{
					return inventoryKeyForUnlockedMessage;

				}
				else
				{
					return string.Format ( "ADD INVENTORY DATA FOR {0} - New Program available!", tranny.UnifiedInventoryItemID );
				}
				
			}
			else if( tranny.RecordType == ERewardUnlockTranscriptType.RewardedProgram )
			{//this is the 'random unfulfilled fill in you get bunches of something at a time'

				if( tranny.SpecialGameStringToUse != null  )
				{
					return tranny.SpecialGameStringToUse.ResolveToString();
				}
				else
				{
					SingleUseProgramStaticData progData;
					if( SingleUseProgramStaticDataTable.Data.GetStaticDataForProgram( tranny.UnifiedInventoryItemID, out progData ) )
					{
						// Counts of 1, 0 or below take the singular wording.
						if( tranny.ProgramCount > 1 )
						{//plural
							return string.Format( "PLACEHOLDER - Awarded {0} {1} Programs!", tranny.ProgramCount, progData.ProgName );
						}
						else
						{//singular

							return string.Format( "PLACEHOLDER - Awarded {0} {1} Program!", tranny.ProgramCount, progData.ProgName );
						}
					}
					else
					{
						Debug.LogError( "Failed to find single use program with ID:"+tranny.UnifiedInventoryItemID );
						return string.Format( "PLACEHOLDER - Awarded Program!" );
					}
				}
				
			}
			else if( tranny.RecordType == ERewardUnlockTranscriptType.SecondaryObjCompleted )
			{
				//the idea is that an unlocked node secondary object is attached to the unlocked node node . . . 
				return ( new GameStringTableComboID( "2nd.Obj.Comp" ) ).ResolveToString();
			}
			else if( tranny.RecordType == ERewardUnlockTranscriptType.SecondaryObjCompletedCountMilestone )
			{
				//handles it specially if we have a custom string already 
				if( tranny.SpecialGameStringToUse != null )
				{
					return tranny.SpecialGameStringToUse.ResolveToString();
				}
				return "Don't have a proper string for completing "+tranny.SecondaryObjCompleteCount+" Secondary Objectives";
			}
			else if( tranny.RecordType == ERewardUnlockTranscriptType.SuitTypeXpApplication )
			{//how much exp did this suit get?
				return ( new GameStringTableComboID( "Suit.Lvl.Up" ) ).ResolveToString();
			}
			else if( tranny.RecordType == ERewardUnlockTranscriptType.MainframeBossDefeated )
			{
				string bossDefeatedMessage = string.Format( "MAINFRAME {0} Boss Defeated!", tranny.MainframeID );
				return bossDefeatedMessage;
			}

		}

		// Any type without a message above, including money, returns the debug field dump.
		return tranny.PrintVarInfo();
	}

}
