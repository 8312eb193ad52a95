using UnityEngine;
using System.Collections.Generic;

//unlocks suits, attachments and programs for the player, and judges the secondary objectives
//every unlock that is new to the player gets a record in the reward transcript
public static class UnlockManager
{
	//the secondary objective of a node opens once the node is completed; it is beaten by winning the node again without losing a life
	public static bool EvaluateUnlockedSecondaryObjective( int mainframeID, int nodeID, GameManagerStandard.GameInfoForSecondaryCheck gameInfo,
	                                                        ProfileManager playerProfile, List<RewardAndUnlockTranscript> rewardTranscript )
	{
		NodeDataContainer nodeData;
		if( !HACK_MainframeNodeEditableData.PrefabInstance.GetNodeEditDataForMainframeNodeAsIntID( mainframeID, nodeID, out nodeData ) ||
		    !nodeData.HasSecondaryObjective || playerProfile.HasCompletedMainframeNodeSecondaryObjective( mainframeID, nodeID ) )
		{
			return false;
		}

		bool beatSecondaryObjective = gameInfo.GameStats != null && gameInfo.GameStats.STAT_TotalLivesLost == 0;
		if( beatSecondaryObjective )
		{
			rewardTranscript.Add( RewardAndUnlockTranscript.MainframeNodeSecondaryObjectiveCompleted( mainframeID, nodeID,
			                                                                                           nodeData.CompletionMoneyRewardFirstTime ) );
		}
		Debug.Log( "Secondary objective for mainframe " + mainframeID + " node " + nodeID + " beaten:" + beatSecondaryObjective );
		return beatSecondaryObjective;
	}

	//the money of the secondary objectives completed this game goes to the stats pass
	public static void FigureOutSecondaryObjectiveUnlocksReward( ref GameManagerStandard.StatsPassRelatedStuffChanged statsPassChanges,
	                                                             ProfileManager playerProfile, List<RewardAndUnlockTranscript> rewardTranscript )
	{
		foreach( RewardAndUnlockTranscript record in RewardAndUnlockTranscript.GetPointerListOfRecordsOfType( ERewardUnlockTranscriptType.SecondaryObjCompleted, rewardTranscript ) )
		{
			statsPassChanges.MoneyEarnedFromStatsPass += record.MoneyReward;
		}
		Debug.Log( "Secondary objectives completed:" + playerProfile.GetNumCompletedSecondaryObjectives() + " money from stats pass:" + statsPassChanges.MoneyEarnedFromStatsPass );
	}

	//an unlocked attachment can be bought in the store, where it is highlighted
	public static void UnlockAttachmentInventoryItem( EInventoryID attachmentID, ProfileManager playerProfile, List<RewardAndUnlockTranscript> rewardTranscript )
	{
		SuitAttachmentStaticData attachStaticInfo;
		if( SuitAttachmentStaticDataTable.Data.GetStaticDataForAttachment( attachmentID, out attachStaticInfo ) )
		{
			if( UnlockInventoryItemForStore( attachmentID, playerProfile ) )
			{
				rewardTranscript.Add( RewardAndUnlockTranscript.UnlockedSuitAttachmentTranscript( attachStaticInfo ) );
			}
		}
		else
		{
			Debug.LogWarning( "Tried to unlock non-attachment inventory with id:" + attachmentID.ToString() );
		}
	}

	//an unlocked program comes with one charge of it
	public static void UnlockProgramInventoryItemWithTranscriptRecord( EInventoryID programID, ProfileManager playerProfile, List<RewardAndUnlockTranscript> rewardTranscript )
	{
		SingleUseProgramStaticData progStaticInfo;
		if( SingleUseProgramStaticDataTable.Data.GetStaticDataForProgram( programID, out progStaticInfo ) )
		{
			if( UnlockInventoryItemForStore( programID, playerProfile ) )
			{
				int numInInventoryAfterGiving;
				playerProfile.ModifyInventoryItemChargeCount( programID, 1, out numInInventoryAfterGiving );
				rewardTranscript.Add( RewardAndUnlockTranscript.UnlockedProgramTranscript( progStaticInfo ) );
			}
		}
		else
		{
			Debug.LogWarning( "Tried to unlock non-program inventory with id:" + programID.ToString() );
		}
	}

	public static void UnlockGuardianSuitForPlayer( ProfileManager playerProfile, List<RewardAndUnlockTranscript> rewardTranscript )
	{
		UnlockSuitTypeForPlayer( ESuitType.ST_Guardian, playerProfile, rewardTranscript );
	}

	public static void UnlockJuggernautSuitForPlayer( ProfileManager playerProfile, List<RewardAndUnlockTranscript> rewardTranscript )
	{
		UnlockSuitTypeForPlayer( ESuitType.ST_Juggernaut, playerProfile, rewardTranscript );
	}

	private static void UnlockSuitTypeForPlayer( ESuitType suitType, ProfileManager playerProfile, List<RewardAndUnlockTranscript> rewardTranscript )
	{
		if( HACK_SuitUnlockHelper.UnlockSuitTypeForPlayerUse( suitType, playerProfile ) == ESuitUnlockResult.NewSuitUnlocked )
		{
			rewardTranscript.Add( RewardAndUnlockTranscript.SuitTypeUnlockedTranscript( suitType ) );
		}
	}

	//true if the item was locked before
	private static bool UnlockInventoryItemForStore( EInventoryID invID, ProfileManager playerProfile )
	{
		bool newUnlock = playerProfile.UnlockInventoryItem( invID ) == EInventoryUnlockResult.NewInventoryUnlocked;
		if( newUnlock )
		{
			playerProfile.AddItemToHighlightInStore( invID );
		}
		Debug.Log( "Unlock of inventory " + invID + " new:" + newUnlock );
		return newUnlock;
	}
}
