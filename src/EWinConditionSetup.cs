/*
 * Win condition setup states; NotSetup is zero and so is the default.
 */
using UnityEngine;

public enum EWinConditionSetup
{
	NotSetup,
	SetupFromNodeStaticData,
	SetupToDefaultNoNodeStaticData
}
