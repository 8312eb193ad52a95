/*
 * Holds only INVALID at zero; no leaderboard values are defined.
 */
using UnityEngine;

public enum ELeaderboardDefs
{
	INVALID = 0,
}
