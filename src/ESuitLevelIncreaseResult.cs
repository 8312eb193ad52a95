public enum ESuitLevelIncreaseResult
{
	/// <summary>
	/// Failure is zero, so an unset result reads as failure. Only SuitTypeLevelIncreasedForPlayer
	/// means the level changed.
	/// </summary>
	Failure,
					// Not inited correctly in some way? An errorish condition.
	
	SuitTypeLevelIncreasedForPlayer,
					// Positive Result
					// Operation was successful and the suit level was upgraded for a Player.

	SuitTypeCannotIncreaseLevel,
					// The base suit has no next level and so a level change can not be had. This is possibly a code issue?

	SuitTypeNotUnlockedForPlayer,
					// Suit has not yet been unlocked for a player and so the level change is ignored.

	SuitTypeNotEnoughXpForNextLevel,
					// Player does not have enough XP to level their suit up. Suit may still be valid for use.

	SuitLevelAtMaxForPlayer
					// Player could not level up suit because the suit is at max level.
}
