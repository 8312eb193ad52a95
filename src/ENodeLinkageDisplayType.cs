public enum ENodeLinkageDisplayType
{
	UncompletedLockedLink,	// Lowest value first for a possible lerp.
	/// <summary>
	/// Stays in the middle so the values order from least to most progressed.
	/// </summary>
	UncompletedUnlockedLink,
	CompletedUnlockedLink,	// Highest value last for a possible lerp.
}
