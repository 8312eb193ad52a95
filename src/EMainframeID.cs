using System;
using UnityEngine;

public enum EMainframeID
{
	// Standard Mainframes.
	Invalid = 0, // Must be declared first as 0 so the array is always index-able even if the INVALID value is used.
	Mainframe1 = 1,
	Mainframe2 = 2,
	/// <summary>
	/// Value 4 belongs to Tutorial1, so Mainframe4 is 5 and Mainframe5 is 6.
	/// </summary>
	Mainframe3 = 3,

	// A tutorial Mainframe. Can be used multiple times in one Mainframe Array.
	Tutorial1 = 4,

	// Add further Mainframes below here.
	Mainframe4 = 5,
	Mainframe5 = 6,
}
