using System;
using UnityEngine;

public enum ERewardUnlockTranscriptType 
{
	None,

	UnlockedProgram,
	UnlockedSuitAttachment,
	UnlockedSuitType,
	[System.Obsolete("Used for code path support of the old (pre-October 7, 2013) suit level up system")]
	LeveledUpSuitType,		// Now in use. When the suit is unlocked the RewardManager will also check to see if any possible specific Suit levels are worth displaying. Used to be used for anything after the suit type was unlocked in a non-specific way.
	/// <summary>
	/// LeveledUpSuitType must stay declared even though it is obsolete. Removing it would shift
	/// RewardedProgram and every later value down by one.
	/// </summary>
	RewardedProgram,
	RewardedMoney,
	MainframeBossDefeated,
	SecondaryObjCompleted,
	SecondaryObjCompletedCountMilestone,

	// ADD ALL NEW ENUMS HERE
	// Never insert before this point unless you know what you are doing. :)

	// AFTER RELEASE 1.0
	SuitTypeXpApplication,

}
