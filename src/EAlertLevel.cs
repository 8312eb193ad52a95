using UnityEngine;

public enum EAlertLevel
{
	Normal,		// Must have 0 value to be used as the low value in a Clamp.
	/// <summary>
	/// Declaration order is the level order, Normal lowest and Red highest, so keep new levels
	/// ascending.
	/// </summary>
	Yellow,
	Red,
}
