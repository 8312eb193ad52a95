/*
 * None, end-of-level experience and money bonuses, and a drop-timer modifier.
 */
using UnityEngine;

public enum ESystemProgramType
{
	None,

	ExperienceBonusEndOfLevel,
	MoneyBonusEndOfLevel,
	DropTimerFixedModifier,
}
