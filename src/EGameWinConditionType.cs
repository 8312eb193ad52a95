using UnityEngine;

public enum EGameWinConditionType
{
	ExposedCoreNonContinuousPercentageAmount,
}
