using System;
using UnityEngine;

/// <summary>
/// The values 1 to 5 match the SuitAttachmentConsts IDs in the same order.
/// </summary>
[Serializable]
public enum ESuitAttachmentPrefabType
{
	None,								// This should not ever be the case unless there is an error or default value.

	Head_DetectionSlowdown,
	Head_ComboMultiplier,
	Shoulder_AlertJammer,
	Shoulder_TimeDisruptor,
	Chest_CoreInfiltrator,
}
