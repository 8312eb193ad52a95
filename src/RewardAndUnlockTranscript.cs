/*
 * Records individual reward and unlock events as flat records whose RecordType decides which of
 * the other fields matter. Each static factory creates a fresh record, sets its type and only the
 * fields that type uses, and returns it; the caller adds it to a shared List, and every other
 * field keeps its default. Readers then filter that list by type with
 * GetPointerListOfRecordsOfType and turn single records into text. PrintVarInfo builds text for
 * logs, while HasTwitterSupportForType and HasFacebookSupportForType build social posts from names
 * found in the unified inventory config, suit static data and node editable data.
 */
using UnityEngine;

using System.Collections.Generic;

public class RewardAndUnlockTranscript
{

	/// <summary>
	/// Shared name strings; every social message here ends with GameNameExclaim.
	/// </summary>
	public static string GameName = "Shatter Crash";
	public static string GameNameExclaim = "Shatter Crash!";
	public static string HashTaggedGameName = "#ShatterCrash";

	//what we got
	public ERewardUnlockTranscriptType RecordType;


	//what did we unlock
	public EInventoryID		UnifiedInventoryItemID;
	/// <summary>
	/// The factories OR a single flag onto the default value, so a fresh record carries either
	/// Unlock or Give.
	/// </summary>
	public EInventoryActionFlag InventoryAction; // bit flags, are we acquired (aka unlocked)

	//if it's a set of programs (or other program type), how many did we acquire...
	public int   ProgramCount					= 0;

	//if it's a suit unlock, which suit we got
	public ESuitType SuitType;

	//the money reward. money has no invid. it's global on the profile.
	public int MoneyReward 						= 0;
	/// <summary>
	/// Set only by RewardedMoney, from its startMoney argument.
	/// </summary>
	public int PlayerStartMoney					= 0;

	/// <summary>
	/// PrintVarInfo prints this field under the label ExpReward.
	/// </summary>
	public int SuitTypeExpRewarded				= 0;

	// if we complete a node or do some thing on a node, this is which mainframe contains that node
	public int MainframeID;

	//also if we complete a node or something, this is the node used
	public int NodeID;

	//if we complete a secondary object
	public int SecondaryObjCompleteCount		= 0;

	//the experience rewarded (to the suit)
	public SuitTypeXpAllocationSummary SuitXpRewardSummary = null;

	//we can use custom words if the generic message isn't enough
	public GameStringTableComboID SpecialGameStringToUse = new GameStringTableComboID();


	//UNLOCKED PROGRAM (factory)
	public static RewardAndUnlockTranscript UnlockedProgramTranscript( SingleUseProgramStaticData prog )
	{
		// Only the unified inventory ID is copied from prog; display names are looked up later
		// from that ID.
		RewardAndUnlockTranscript newTranscript = new RewardAndUnlockTranscript();
		newTranscript.RecordType = ERewardUnlockTranscriptType.UnlockedProgram;
		newTranscript.UnifiedInventoryItemID = prog.UnifiedInvID;
		newTranscript.InventoryAction |= EInventoryActionFlag.Unlock;
		return newTranscript;
	}

	//UNLOCKED SUIT ATTACHMENT (factory)
	public static RewardAndUnlockTranscript UnlockedSuitAttachmentTranscript( SuitAttachmentStaticData attach )
	{
		// Same shape as UnlockedProgramTranscript, but the record type selects suit attachment
		// text in the social and presentation code.
		RewardAndUnlockTranscript newTranscript = new RewardAndUnlockTranscript();
		newTranscript.RecordType = ERewardUnlockTranscriptType.UnlockedSuitAttachment;
		newTranscript.UnifiedInventoryItemID = attach.UnifiedInvID;
		newTranscript.InventoryAction |= EInventoryActionFlag.Unlock;
		return newTranscript;
	}
	
	//UNLOCKED SUIT TYPE (factory)
	public static RewardAndUnlockTranscript SuitTypeUnlockedTranscript( ESuitType suitType )
	{
		// Suit type unlocks carry no inventory ID or action flag; readers identify the suit by
		// SuitType alone.
		RewardAndUnlockTranscript newTranscript = new RewardAndUnlockTranscript();
		newTranscript.RecordType = ERewardUnlockTranscriptType.UnlockedSuitType;
		newTranscript.SuitType = suitType;
		return newTranscript;
	}
	

	//AWARD PROGRAMS (factory)
	public static RewardAndUnlockTranscript GiveProgramAsReward( SingleUseProgramStaticData prog, int count, GameStringTableComboID stringTableEntryToUse )
	{
		// The string entry passed in replaces the default empty combo ID, and the Give flag marks
		// program charges added to inventory, as RewardManager does before creating this record.
		RewardAndUnlockTranscript newTranscript = new RewardAndUnlockTranscript();
		newTranscript.RecordType = ERewardUnlockTranscriptType.RewardedProgram;
		newTranscript.ProgramCount = count;
		newTranscript.SpecialGameStringToUse = stringTableEntryToUse;
		newTranscript.UnifiedInventoryItemID = prog.UnifiedInvID;
		newTranscript.InventoryAction |= EInventoryActionFlag.Give;
		return newTranscript;
	}

	//AWARD MONEY (factory)
	public static RewardAndUnlockTranscript RewardedMoney( int moneyAmount, int startMoney )
	{
		// Stores the amount and startMoney exactly as passed, with no sign or range check.
		RewardAndUnlockTranscript newTranscript = new RewardAndUnlockTranscript();
		newTranscript.RecordType = ERewardUnlockTranscriptType.RewardedMoney;
		newTranscript.MoneyReward = moneyAmount;
		newTranscript.PlayerStartMoney = startMoney;
		return newTranscript;
	}

	//NODE SECONDARY OBJECTIVE COMPLETED
	public static RewardAndUnlockTranscript MainframeNodeSecondaryObjectiveCompleted( int mainframeID, int nodeID, int moneyReward )
	{
		// Keeps both IDs so FindOrGenerateNodeName can name the node later, plus any money granted
		// with it.
		RewardAndUnlockTranscript newTranscript = new RewardAndUnlockTranscript();
		newTranscript.RecordType = ERewardUnlockTranscriptType.SecondaryObjCompleted;
		newTranscript.MainframeID = mainframeID;
		newTranscript.NodeID = nodeID;
		newTranscript.MoneyReward = moneyReward;
		return newTranscript;
	}

	//TOTAL NODE SECONDARY OBJECIVES COMPLETED 
	public static RewardAndUnlockTranscript SecondaryObjectivesMilestone( int numCompleted, GameStringTableComboID stringTableEntryToUse )
	{
		RewardAndUnlockTranscript newTranscript = new RewardAndUnlockTranscript();
		newTranscript.RecordType = ERewardUnlockTranscriptType.SecondaryObjCompletedCountMilestone;
		newTranscript.SecondaryObjCompleteCount = numCompleted;
		newTranscript.SpecialGameStringToUse = stringTableEntryToUse;
		return newTranscript;
	}

	//SUIT TYPE EXP ADDED (factory)
	public static RewardAndUnlockTranscript NEW_SYSTEM_SuitTypeXpApplication( ESuitType suitType, SuitTypeXpAllocationSummary summary )
	{	
		// The summary is a class instance held by reference, so later changes to it show in this
		// record.
		RewardAndUnlockTranscript newTranscript = new RewardAndUnlockTranscript();
		newTranscript.RecordType = ERewardUnlockTranscriptType.SuitTypeXpApplication;
		newTranscript.SuitType = suitType;
		newTranscript.SuitXpRewardSummary = summary;
		return newTranscript;
	}


	//BOSS DEFEATED
	public static RewardAndUnlockTranscript MainframeBossDefeated( int mainframeID, int nodeID )
	{
		// Only the IDs are stored; the social messages print MainframeID as a number and ignore
		// NodeID.
		RewardAndUnlockTranscript newTranscript = new RewardAndUnlockTranscript();
		newTranscript.RecordType = ERewardUnlockTranscriptType.MainframeBossDefeated;
		newTranscript.MainframeID = mainframeID;
		newTranscript.NodeID = nodeID;

		return newTranscript;
	}

	//DEBUG STRUCT INFO
	public string PrintVarInfo()
	{
		// The placeholder text keeps records from other factories printable when they have no XP
		// summary.
		string suitAllocInfo = "no_suit_xp_alloc_summary";
		if( SuitXpRewardSummary != null )
		{
			suitAllocInfo = SuitXpRewardSummary.GetInfoString();
		}

		// PlayerStartMoney and InventoryAction are not part of this dump.
		return string.Format( "RecordType:{0} UnifiedInventoryItemID:{1} ProgramCount{2} SuitType:{3} MoneyReward:{4} ExpReward:{5} MainframeID:{6} NodeID:{7} SecondaryObjCompleteCount:{8} SuitXpRewardSummary:{9}",
		                		RecordType, UnifiedInventoryItemID, ProgramCount, SuitType, MoneyReward,
		                		SuitTypeExpRewarded, MainframeID, NodeID, SecondaryObjCompleteCount, suitAllocInfo );
	}

	//returns every record of the given type from the transcript
	//there might be multiple SuitTypeExpRewarded or milestoneachiever bits of data in this list
	public static List<RewardAndUnlockTranscript> GetPointerListOfRecordsOfType( ERewardUnlockTranscriptType recordType, List<RewardAndUnlockTranscript> rewardTranscript )
	{
		// Returns a new list even for null or empty input, so callers can iterate without a null
		// check. The entries are the same record objects in their original order.
		List<RewardAndUnlockTranscript> retRecords = new List<RewardAndUnlockTranscript>();
		if( rewardTranscript != null )
		{
			foreach( RewardAndUnlockTranscript reward in rewardTranscript )
			{
				if( reward.RecordType == recordType )
					retRecords.Add( reward );
			}
		}

		return retRecords;
	}

	//return true if it's something that should be printed.
	public bool HasTwitterSupportForType( out string twitterString )
	{
		// Starts true, and each branch that cannot build a message clears it and assigns an empty
		// string, so every path sets the out parameter.
		bool hasSupport = true;

		switch( RecordType )
		{
		case ERewardUnlockTranscriptType.UnlockedProgram:
			string progName;
			// When the name lookup through the static PrefabInstance fails, the item is logged and
			// the record is reported as unsupported, not posted with a blank name.
			if( HACK_UnifiedInventoryConfigData.PrefabInstance.GetInventoryInvName( UnifiedInventoryItemID, out progName ) )
			{
				twitterString = "I unlocked a new program, the "+progName+" in "+RewardAndUnlockTranscript.GameNameExclaim;
			}
			else
			{
				Debug.LogWarning ( "failed to look up inv name for item:"+UnifiedInventoryItemID+" for twitter string" );
				twitterString = string.Empty;
				hasSupport = false;
			}
				
			break;

		case ERewardUnlockTranscriptType.UnlockedSuitAttachment:
			string suitAttachName;
			if( HACK_UnifiedInventoryConfigData.PrefabInstance.GetInventoryInvName( UnifiedInventoryItemID, out suitAttachName ) )
			{
				twitterString = "I unlocked a new suit attachment, the "+suitAttachName+" in "+RewardAndUnlockTranscript.GameNameExclaim;
			}
			else
			{
				Debug.LogWarning ( "failed to look up inv name for item:"+UnifiedInventoryItemID+" for twitter string" );
				twitterString = string.Empty;
				hasSupport = false;
			}
			break;

		case ERewardUnlockTranscriptType.UnlockedSuitType:
			// Suit names come from static data with no failure path here, so this case always
			// counts as supported.
			string suitName = SuitStaticData.GetSuitNameForType( SuitType );
			twitterString = "I unlocked a new suit, the "+suitName+" in "+RewardAndUnlockTranscript.GameNameExclaim;
			break;

		// Program rewards get a fixed message that names neither the program nor the count.
		case ERewardUnlockTranscriptType.RewardedProgram:
			twitterString = "I got some programs in "+RewardAndUnlockTranscript.GameNameExclaim;
			break;

		case ERewardUnlockTranscriptType.MainframeBossDefeated:
			twitterString = "I defeated the Mainframe "+MainframeID+" boss in "+RewardAndUnlockTranscript.GameNameExclaim;
			break;
			
		case ERewardUnlockTranscriptType.SecondaryObjCompleted:
			// The helper falls back to generated text, so a missing display name still yields
			// something like "Node 1-6".
			string nodeName = FindOrGenerateNodeName( MainframeID, NodeID );
			twitterString = "I completed the "+nodeName+" Secondary Objective in "+RewardAndUnlockTranscript.GameNameExclaim;
			break;

		case ERewardUnlockTranscriptType.SecondaryObjCompletedCountMilestone:
			twitterString = "I completed "+SecondaryObjCompleteCount+" Secondary Objectives in "+RewardAndUnlockTranscript.GameNameExclaim;
			break;

		case ERewardUnlockTranscriptType.SuitTypeXpApplication:
			// denote the suit level ups not the xp
			// we don't care about suit exp ups at this point. we want to denote main story progress
			if( SuitXpRewardSummary.SuitTypeLeveledUp ) 
			{
				string suitTypeName = SuitStaticData.GetSuitNameForType( SuitType );
				// EndingSuitLevel comes from the summary; a level-up to 3 reads "increased the
				// <suit name> to level 3".
				twitterString = "I increased the "+suitTypeName+" to level "+SuitXpRewardSummary.EndingSuitLevel+" in "+RewardAndUnlockTranscript.GameNameExclaim;
			}
			else
			{
				twitterString = string.Empty;
				hasSupport = false;
			}
			break;

		// None and any unlisted type, including RewardedMoney, produce no message.
		case ERewardUnlockTranscriptType.None:
		default:
			twitterString = string.Empty;
			hasSupport = false;
			break;
		}
		return hasSupport;
	}

	/// <summary>
	/// Asks the node editable data for a display name and falls back to "Node
	/// &lt;mainframe&gt;-&lt;node&gt;" when PrefabInstance is null or the lookup fails; mainframe
	/// 3, node 9 gives "Node 3-9". The &amp;&amp; short-circuits, so the lookup is never called on
	/// a null instance.
	/// </summary>
	public static string FindOrGenerateNodeName( int mainframeID, int nodeID )
	{
		string ret;

		if( HACK_MainframeNodeEditableData.PrefabInstance != null && HACK_MainframeNodeEditableData.PrefabInstance.GetNodeDisplayName( mainframeID, nodeID, out ret ) )
		{
			//then do nothing
		}
		else
		{
			ret = "Node "+mainframeID+"-"+nodeID;
		}
		return ret;
	}



	/// <summary>
	/// Builds the same text as HasTwitterSupportForType, case for case, so a change to one message
	/// needs the same change here to keep both posts matching.
	/// </summary>
	public bool HasFacebookSupportForType( out string fbMsg )
	{
		bool hasSupport = true;
		
		switch( RecordType )
		{
		case ERewardUnlockTranscriptType.UnlockedProgram:
			string progName;
			if( HACK_UnifiedInventoryConfigData.PrefabInstance.GetInventoryInvName( UnifiedInventoryItemID, out progName ) )
			{
				fbMsg = "I unlocked a new program, the "+progName+" in "+RewardAndUnlockTranscript.GameNameExclaim;
			}
			else
			{
				Debug.LogWarning ( "failed to look up inv name for item:"+UnifiedInventoryItemID+" for twitter string" );
				fbMsg = string.Empty;
				hasSupport = false;
			}
			
			break;
			
		case ERewardUnlockTranscriptType.UnlockedSuitAttachment:
			string suitAttachName;
			if( HACK_UnifiedInventoryConfigData.PrefabInstance.GetInventoryInvName( UnifiedInventoryItemID, out suitAttachName ) )
			{
				fbMsg = "I unlocked a new suit attachment, the "+suitAttachName+" in "+RewardAndUnlockTranscript.GameNameExclaim;
			}
			else
			{
				Debug.LogWarning ( "failed to look up inv name for item:"+UnifiedInventoryItemID+" for twitter string" );
				fbMsg = string.Empty;
				hasSupport = false;
			}
			break;
			
		case ERewardUnlockTranscriptType.UnlockedSuitType:
			string suitName = SuitStaticData.GetSuitNameForType( SuitType );
			fbMsg = "I unlocked a new suit, the "+suitName+" in "+RewardAndUnlockTranscript.GameNameExclaim;
			break;
			
		case ERewardUnlockTranscriptType.RewardedProgram:
			fbMsg = "I got some programs in "+RewardAndUnlockTranscript.GameNameExclaim;
			break;

		case ERewardUnlockTranscriptType.MainframeBossDefeated:
			fbMsg = "I defeated the Mainframe "+MainframeID+" boss in "+RewardAndUnlockTranscript.GameNameExclaim;
			break;
			
		case ERewardUnlockTranscriptType.SecondaryObjCompleted:
			string nodeName = FindOrGenerateNodeName( MainframeID, NodeID );
			fbMsg = "I completed the "+nodeName+" Secondary Objective in "+RewardAndUnlockTranscript.GameNameExclaim;
			break;
			
		case ERewardUnlockTranscriptType.SecondaryObjCompletedCountMilestone:
			fbMsg = "I completed "+SecondaryObjCompleteCount+" Secondary Objectives in "+RewardAndUnlockTranscript.GameNameExclaim;
			break;
			
		case ERewardUnlockTranscriptType.SuitTypeXpApplication:
			// denote the suit level ups not the xp
			// we don't care about suit exp ups at this point. we want to denote main story progress
			if( SuitXpRewardSummary.SuitTypeLeveledUp ) 
			{
				string suitTypeName = SuitStaticData.GetSuitNameForType( SuitType );
				fbMsg = "I increased the "+suitTypeName+" to level "+SuitXpRewardSummary.EndingSuitLevel+" in "+RewardAndUnlockTranscript.GameNameExclaim;
			}
			else
			{
				fbMsg = string.Empty;
				hasSupport = false;
			}
			break;
			
		case ERewardUnlockTranscriptType.None:
		default:
			fbMsg = string.Empty;
			hasSupport = false;
			break;
		}
		return hasSupport;
	}



}
