using UnityEngine;

public enum ENodeID
{
	Invalid = 0,
	Node1 = 1, // must be 1 lowest standard node value
	/// <summary>
	/// Values run 1 to 13 without gaps, each matching the number in its name.
	/// </summary>
	Node2 = 2,
	Node3 = 3,
	Node4 = 4,
	Node5 = 5,
	Node6 = 6,
	Node7 = 7,
	Node8 = 8,
	Node9 = 9,
	Node10 = 10,
	Node11 = 11,
	Node12 = 12,
	Node13 = 13, // must be 13 highest standard node value
}
