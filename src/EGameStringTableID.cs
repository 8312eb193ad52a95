using UnityEngine;

public enum EGameStringTableID
{
	INVALID = 0,						// This must stay as 0 because there are cases where default values may be instantiated to 0.

	Reserved_EmptyString = 1,			// Empty string
	Reserved_CustomID = 2,				// Used where any desired ID is not known or can not be matched: "not yet implemented"

	/// <summary>
	/// Values 3 to 99 stay reserved, and real string IDs start at 100.
	/// </summary>
	INTERNAL_LastReserved = 99,
	
	// Suit Names (100-199)
	SuitNameDefault = 100,
	/// <summary>
	/// Short names continue at 103 inside the same 100-199 suit block.
	/// </summary>
	SuitNameJuggernaut = 101,
	SuitNameGuardian = 102,

	// Suit Short Names
	SuitNameDefaultShort = 103,
	SuitNameJuggernautShort = 104,
	SuitNameGuardianShort = 105,
	
	// Mainframe Terminology (200 - 299
	MainframeTutorialName = 200,
	Mainframe1Name = 201,
	Mainframe2Name = 202,
	Mainframe3Name = 203,
	
	// Unlock Text Terminology (300 - 399)
	JuggernautSuitUnlockMsg = 300,
	GuardianSuitUnlockMsg = 301,
	
	// Inventory Item Terminology (400 - 499)
	InvNameHeadDetectionSlowdown = 400,
	InvNameHeadComboMultiplier = 401,
	InvNameShoulderAlertJammer = 402,
	InvNameShoulderTimeDisruptor = 403,
	InvNameChestCoreInfiltrator = 404,
	
	/// <summary>
	/// Program names continue the 400 block straight after the chest attachment at 404.
	/// </summary>
	InvNameProgElectricSpark = 405,
	InvNameProgElectricBurst = 406,
	InvNameProgPulseSpark = 407,
	InvNameProgElectricStorm = 408,
	InvNameProgPulseBurst = 409,

	// Inventory Item Unlock Text Terminology (600 - 699)
	InvUnlockMsgHeadDetectionSlowdown = 600,
	/// <summary>
	/// Each unlock message ID is its item name ID plus 200, for example 401 gives 601 and 405 gives
	/// 605.
	/// </summary>
	InvUnlockMsgHeadComboMultiplier = 601,
	InvUnlockMsgShoulderAlertJammer = 602,
	InvUnlockMsgShoulderTimeDisruptor = 603,
	InvUnlockMsgChestCoreInfiltrator = 604,
	
	InvUnlockMsgProgElectricSpark = 605,
	InvUnlockMsgProgElectricBurst = 606,
	InvUnlockMsgProgPulseSpark = 607,
	InvUnlockMsgProgElectricStorm = 608,
	InvUnlockMsgProgPulseBurst = 609
}
