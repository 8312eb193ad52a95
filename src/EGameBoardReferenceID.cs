using UnityEngine;

public enum EGameBoardReferenceID
{
	Invalid_None,   // Must always be the first value! Used to indicate an unknown condition, an error, etc.

	/// <summary>
	/// Real boards lie strictly between Invalid_None and Invalid_Max, so add new boards just above
	/// Invalid_Max.
	/// </summary>
	Tutorial1,
	Tutorial2,

	Node1_1,
	Node1_2,
	Node1_3,
	
	Node1_4,
	Node1_5,

	Node1_6,
	Node1_7,

	Invalid_Max,	// Must always be the last value! Do not delete or you may break EGameBoardReferenceIDHelpers.
}
