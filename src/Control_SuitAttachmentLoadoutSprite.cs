/*
 * Shows the icon for whatever is equipped in one attachment slot of the current suit and records
 * that item's inventory ID.
 */
using UnityEngine;

[AddComponentMenu("Shatter Crash/GUI Controls/Suit Attachment Selection Sprite")]
public class Control_SuitAttachmentLoadoutSprite : Control_MultistateSimpleSprite
{
	public EAttachmentSlotType SuitAttachmentSlot;
	
	public Texture2D SlotUnlockedEmpty;
	public Texture2D SlotLocked;
	
	protected EInventoryID InventoryInSlot;
	
	/// <summary>
	/// Three outcomes: a slot the suit does not support shows SlotLocked, a supported but empty
	/// slot shows SlotUnlockedEmpty, and an equipped slot shows the item's unlocked icon. A null
	/// suitInfo resets InventoryInSlot to INVALID but leaves the texture as it was.
	/// </summary>
	public void NotifySuitSetupChange(PlayerSuitTypeSetupInfo suitInfo)
	{
		if(suitInfo != null)
		{
			//see if the suit type can actually support this attachment
			if(suitInfo.SuitSupportsAttachmentSlot(SuitAttachmentSlot))
			{
				UnifiedInventoryConfigDataContainer equippedInvConfig;
				if(suitInfo.GetAttachmentInSlotUnifiedInvData(SuitAttachmentSlot, out equippedInvConfig))
				{
					InventoryInSlot = equippedInvConfig.InvID;
					
					Texture2D targetTex = equippedInvConfig.InvUnlockedIcon as Texture2D;
					TheNguiTexture.mainTexture = targetTex;
				}
				else
				{
					InventoryInSlot = EInventoryID.INVALID;
					
					TheNguiTexture.mainTexture = SlotUnlockedEmpty;
				}
			}
			else
			{
				InventoryInSlot = EInventoryID.INVALID;
				
				TheNguiTexture.mainTexture = SlotLocked;
			}
		}
		else
		{
			InventoryInSlot = EInventoryID.INVALID;
		}
	}
}
