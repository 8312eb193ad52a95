/*
 * A value struct holding one suit type's lock state, its levels and its experience toward the next
 * level.
 */
using UnityEngine;

public struct NextSuitLevelPlayerSummary
{
	public ESuitType SuitType;
	public bool SuitTypeLockedToPlayer;
	public bool HigherLevelExists;
	public uint NextHigherLevelSuitLevel;
	public uint PlayerCurrentLevelSuitTypeExp;
	public uint PlayerCurrentSuitLevel;
	public uint TotalSuitTypeExpToNextLevel;
}
