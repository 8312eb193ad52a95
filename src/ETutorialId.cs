/*
 * Twelve tutorial ids numbered 0 to 11, so Tutorial1 is zero.
 */
using UnityEngine;

public enum ETutorialId
{
	Tutorial1 = 0,
	Tutorial2,
	Tutorial3,
	Tutorial4,
	Tutorial5,
	Tutorial6,
	Tutorial7,
	Tutorial8,
	Tutorial9,
	Tutorial10,
	Tutorial11,
	Tutorial12
}
