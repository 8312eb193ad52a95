/*
 * Enum of win condition kinds; it declares exactly one value.
 */
using UnityEngine;

public enum EGameWinConditionHack
{
	ExposedCore_NonContinuous_PercentageAmount,
}
