using UnityEngine;

public enum ESuitType
{
	// Always start at 0
	ST_Default,

	/// <summary>
	/// Inventory suit IDs equal 1000 + 20 × this value, for example 1 gives 1020 and 2 gives 1040.
	/// </summary>
	ST_Juggernaut,

	ST_Guardian,
}
