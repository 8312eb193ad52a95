public enum ESuitUnlockResult
{
	/// <summary>
	/// Failure is zero, so an unset result reads as failure. The Already values mean nothing
	/// changed.
	/// </summary>
	Failure,
					// No suit changes were detected
					// Returned in the following cases only:
					// - NULL suit data
					// - invalid suit type
					// - invalid suit level AND not-invalid suit type.

	NewSuitUnlocked,
					// Positive Result
					// Suit type was completely unlocked in its entirety. Applied as a new lock state.

	SuitAlreadyUnlocked,
					// No suit changes were detected
					// Player already has the suit type unlocked in its entirety.

	NewSuitLevelUnlocked,

	SuitLevelAlreadyUnlocked
					// No suit changes were detected
					// Player already has the suit level unlocked for the type specified.

}
