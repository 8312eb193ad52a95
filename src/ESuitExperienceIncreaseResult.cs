public enum ESuitExperienceIncreaseResult
{
	/// <summary>
	/// Failure is zero and the default. Only the last two values mean experience was applied.
	/// </summary>
	Failure,
	SuitTypeNotUnlocked,							// An XP application into the type of suit is not allowed.
	SuitLevelCannotSaveExperience,					// Suit level is below 2. This means it's the base suit and XP can not be stored.
	SuitTypeExperienceAppliedNoLevelUp,				// Experience applied without a new suit level. Normal result
	SuitTypeExperienceAppliedLevelUp,				// Experience applied and one or more suit levels gained.
}
