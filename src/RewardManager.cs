/*
 * Grants progression rewards and records each grant in a caller-supplied list of
 * RewardAndUnlockTranscript. GiveRewardsForSuitLevel and GiveRewardsForNodeCompletion act as fixed
 * tables keyed by suit level or by mainframe and node number. They hand the actual unlocks to
 * UnlockManager, passing the same profile and transcript list. Extra program charges go through
 * GiveProgramInventoryForMainframeNodeFirstCompletion, which adds them to the profile inventory
 * and appends a RewardedProgram record only while the profile does not yet show that node as
 * completed.
 */
using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// Has no fields, and all reward logic lives in static methods.
/// </summary>
public class RewardManager
{
	public RewardManager()
	{

	}



	//give premade calculated rewards to the player
	//delegates the work for suits and programs and whatnot
	public static void GiveRewardsForSuitLevel( ESuitType suitType, uint newLevel, ProfileManager playerProfile,
	                                            List<RewardAndUnlockTranscript> rewardTranscript )
	{
		// Only the Juggernaut and Guardian suits have unlocks here; any other suit type does
		// nothing.
		if( suitType == ESuitType.ST_Juggernaut || suitType == ESuitType.ST_Guardian )
		{//check for unocks
			// The tiers are separate >= checks rather than exclusive ranges, so a higher level
			// requests every lower tier again: newLevel 4 makes four unlock calls and newLevel 7
			// makes five.
			if( newLevel >= 2 )
			{
				UnlockManager.UnlockAttachmentInventoryItem( EInventoryID.Attachment_Head_ComboMultiplier, playerProfile,
				                                             rewardTranscript );
				UnlockManager.UnlockAttachmentInventoryItem( EInventoryID.Attachment_Head_DetectionSlowdown, playerProfile,
				                                             rewardTranscript );
			}
			if( newLevel >= 4 )
			{
				UnlockManager.UnlockAttachmentInventoryItem( EInventoryID.Attachment_Shoulder_AlertJammer, playerProfile,
				                                             rewardTranscript );
				UnlockManager.UnlockAttachmentInventoryItem( EInventoryID.Attachment_Shoulder_TimeDisruptor, playerProfile,
				                                             rewardTranscript );
			}
			if( newLevel >= 7 )
			{
				UnlockManager.UnlockAttachmentInventoryItem( EInventoryID.Attachment_Chest_CoreInfiltrator, playerProfile,
				                                             rewardTranscript );
			}

		}
	}

	// apply any unlocks that happen that are just tied up in this particular node
	public static void DoAllUnlocksAndRewardsForNodeCompletion( int mainframeID, int nodeID, MainframeNodeAttemptInfo attemptInfo,
	                                                             ProfileManager playerProfile )
	{

	}

	/// <summary>
	/// Each branch matches one exact mainframe and node pair, and unlisted pairs, or mainframe
	/// values other than 1 to 3, grant nothing. Unlocks go straight to UnlockManager, while extra
	/// program charges use the first-completion helper with a string key named after the pair. For
	/// example, mainframe 2, node 3 uses "2.3.Reward" for three ElectricBurst charges.
	/// </summary>
	public static void GiveRewardsForNodeCompletion( int mainframeID, int nodeID, MainframeNodeAttemptInfo attemptInfo,
	                                                             ProfileManager playerProfile, List<RewardAndUnlockTranscript> rewardTranscript )
	{
		if( mainframeID == 1 )
		{
			if( nodeID == 1 )
			{//explanation and juggernaut unlock
				UnlockManager.UnlockJuggernautSuitForPlayer( playerProfile, rewardTranscript );
			}
			else if( nodeID == 2 )
			{//spark unlock
				UnlockManager.UnlockProgramInventoryItemWithTranscriptRecord( EInventoryID.Program_ElectricSpark, playerProfile,
				                                                                     rewardTranscript );
			}
			else if( nodeID == 5 )
			{//give 1 burst and one pulse
				UnlockManager.UnlockProgramInventoryItemWithTranscriptRecord( EInventoryID.Program_ElectricBurst, playerProfile,
				                                                                     rewardTranscript );
				UnlockManager.UnlockProgramInventoryItemWithTranscriptRecord( EInventoryID.Program_PulseSpark, playerProfile,
				                                                                     rewardTranscript );
			}
			else if( nodeID == 6 )
			{//an additional 2 sparks
				// Two extra sparks, granted only if the profile has not already completed node
				// 1-6.
				GiveProgramInventoryForMainframeNodeFirstCompletion(  mainframeID, nodeID,
				                                                      new GameStringTableComboID( "1.6.Reward" ),
				                                                      EInventoryID.Program_ElectricSpark, 2,
				                                                      playerProfile, rewardTranscript );
			}
			else if( nodeID == 7 )
			{//guardian suit unlock
				UnlockManager.UnlockGuardianSuitForPlayer( playerProfile, rewardTranscript );
			}
		}
		else if( mainframeID == 2 )
		{
			if( nodeID == 1 )
			{//pulseburst and electricstorm
				UnlockManager.UnlockProgramInventoryItemWithTranscriptRecord( EInventoryID.Program_ElectricStorm, playerProfile,
				                                                                     rewardTranscript );
				UnlockManager.UnlockProgramInventoryItemWithTranscriptRecord( EInventoryID.Program_PulseBurst, playerProfile,
				                                                                     rewardTranscript );
			}
			else if( nodeID == 3 )
			{//burst prog 
				GiveProgramInventoryForMainframeNodeFirstCompletion( mainframeID, nodeID,
				                                                      new GameStringTableComboID( "2.3.Reward" ),
				                                                      EInventoryID.Program_ElectricBurst, 3,
				                                                      playerProfile, rewardTranscript );
			}
			else if( nodeID == 8 )
			{
				GiveProgramInventoryForMainframeNodeFirstCompletion( mainframeID, nodeID,
				                                                      new GameStringTableComboID( "2.8.Reward" ),
				                                                      EInventoryID.Program_PulseSpark, 3,
				                                                      playerProfile, rewardTranscript );
			}
		}
		else if( mainframeID == 3 )
		{
			if( nodeID == 4 )
			{//storm prog
				GiveProgramInventoryForMainframeNodeFirstCompletion( mainframeID, nodeID,
				                                                      new GameStringTableComboID( "3.4.Reward" ),
				                                                      EInventoryID.Program_ElectricStorm, 3,
				                                                      playerProfile, rewardTranscript );
			}
			else if( nodeID == 9 )
			{//burst prog
				GiveProgramInventoryForMainframeNodeFirstCompletion( mainframeID, nodeID,
				                                                      new GameStringTableComboID( "3.9.Reward" ),
				                                                      EInventoryID.Program_PulseBurst, 3,
				                                                      playerProfile, rewardTranscript );
			}
		}
	}

	// only for mainframe routines, gives an inventory item to a player if it's if the first corresponding node completion
	protected static bool GiveProgramInventoryForMainframeNodeFirstCompletion( int mainframeID, int nodeID,
	                                                                        GameStringTableComboID stringTableEntryToUse,
	                                                                        EInventoryID programUniqueID,
	                                                                        int numToGive,
	                                                                        ProfileManager playerProfile,
	                                                                        List<RewardAndUnlockTranscript> rewardTranscript )
	{
		// Returns false without changes when the profile is null, the node is already completed,
		// the ID has no program static data, or the inventory change is refused. Because of the
		// completed check, this must run before the profile marks the node complete, or nothing is
		// granted.
		bool gaveRewards = false;
		if( playerProfile != null && !playerProfile.HasCompletedMainframeNode(mainframeID, nodeID) )
		{
			SingleUseProgramStaticData progStaticInfo;
			// The static data lookup also acts as a type check: an ID that is not a single-use
			// program is logged and skipped.
			if( SingleUseProgramStaticDataTable.Data.GetStaticDataForProgram( programUniqueID, out progStaticInfo ) )
			{
				int numInInventoryAfterGiving;
				// Charges are added to the profile first, and the record is appended only if that
				// succeeds, so the transcript never lists a grant the inventory refused.
				gaveRewards = playerProfile.ModifyInventoryItemChargeCount( programUniqueID,
				                                                            numToGive, out numInInventoryAfterGiving );
				if( gaveRewards )
				{
					RewardAndUnlockTranscript rewardTranscriptRecord = RewardAndUnlockTranscript.GiveProgramAsReward( progStaticInfo,
					                                                                                                 numToGive,
					                                                                                                 stringTableEntryToUse );
					rewardTranscript.Add(rewardTranscriptRecord);
				}
			}
			else
			{
				Debug.LogWarning( "Tried to give non-program inventory to player with id:" + programUniqueID.ToString() );
			}

		}
		return gaveRewards;
	}
}
