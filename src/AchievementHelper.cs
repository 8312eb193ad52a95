/*
 * Turns gameplay events into achievement unlocks: each static method maps its input to at most one
 * EAchievementDefs value and passes it to ManagerOnlineSystem.GetManager().UnlockAchievement.
 */
using UnityEngine;

public class AchievementHelper
{
	public AchievementHelper ()
	{
	}
	
	/// <summary>
	/// Equipping the default suit unlocks nothing. Only Juggernaut and Guardian have achievements,
	/// and any other suit type falls through the switch without a log.
	/// </summary>
	public static void EquippedPowerSuit(ESuitType suitType)
	{
		switch (suitType)
		{
			case ESuitType.ST_Default:
				//nothing
				break;
			case ESuitType.ST_Juggernaut:
				ManagerOnlineSystem.GetManager().UnlockAchievement(EAchievementDefs.EquipPowerSuitJuggernaut);
				break;
			case ESuitType.ST_Guardian:
				ManagerOnlineSystem.GetManager().UnlockAchievement(EAchievementDefs.EquipPowerSuitGuardian);
				break;
		}
	}
	
	/// <summary>
	/// The ID is compared with the three MFConsts IDs in order. An ID that matches none of them is
	/// logged as an error and unlocks nothing.
	/// </summary>
	public static void DefeatedBoss(int mainframeID)
	{
		if (mainframeID == MFConsts.MF1_ID)
		{
			ManagerOnlineSystem.GetManager().UnlockAchievement(EAchievementDefs.DefeatedBoss1);	
		}
		else if (mainframeID == MFConsts.MF2_ID)
		{
			ManagerOnlineSystem.GetManager().UnlockAchievement(EAchievementDefs.DefeatedBoss2);	
		}
		else if (mainframeID == MFConsts.MF3_ID)
		{
			ManagerOnlineSystem.GetManager().UnlockAchievement(EAchievementDefs.DefeatedBoss3);	
		}
		else
		{
			Debug.LogError("Unrecognized mainframe to report boss completion ach for:" + mainframeID);
		}
	}
	
	public static void EquippedNewAttachmentToPowerSuit(ESuitType suitType, EAttachmentSlotType attachmentSlot, SuitAttachment attachment)
	{ 
		// The achievement is chosen by slot type, one per slot. A slot value not among these four
		// unlocks nothing.
		switch (attachmentSlot)
		{
			case EAttachmentSlotType.Head:
				ManagerOnlineSystem.GetManager().UnlockAchievement(EAchievementDefs.EquipAttachmentHeadAny);
				break;
			case EAttachmentSlotType.Shoulder:
				ManagerOnlineSystem.GetManager().UnlockAchievement(EAchievementDefs.EquipAttachmentShoulderAny);
				break;
			case EAttachmentSlotType.Chest:
				ManagerOnlineSystem.GetManager().UnlockAchievement(EAchievementDefs.EquipAttachmentChestAny);
				break;
			case EAttachmentSlotType.Program:
				ManagerOnlineSystem.GetManager().UnlockAchievement(EAchievementDefs.EquipAttachmentProgramAny);
				break;
		}
		
		
	}
	
}
