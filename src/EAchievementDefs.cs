using System;
using UnityEngine;

public enum EAchievementDefs
{
	/// <summary>
	/// Zero is reserved, so a default value names no achievement. Later members count up
	/// implicitly, so append new ones at the end.
	/// </summary>
	INVALID = 0,

	// General Achievements
	CompletedMainframe1 = 1,
	CompletedMainframe2,
	CompletedMainframe3,
	DefeatedBoss1,
	DefeatedBoss2,
	DefeatedBoss3,
	PurchaseNewLives,

	// Suit Type Related Achievements
	EquipPowerSuitJuggernaut,
	EquipPowerSuitGuardian,

	// Attachment Related Achievements
	EquipAttachmentHeadAny,
	EquipAttachmentShoulderAny,
	EquipAttachmentChestAny,
	EquipAttachmentProgramAny,
}
