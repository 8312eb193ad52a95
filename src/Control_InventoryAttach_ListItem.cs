/*
 * Binds one inventory attachment list entry to its parent menu and draws its name, locked or
 * unlocked icon and owned count. The menu first calls SetupNewInventoryAttachmentListItem to store
 * itself and the item config, then SetVisualStateInventoryAttachItem to fill the widgets. Both
 * button handlers pass this control back to that menu, but only while item data is set.
 * CleanUpInventoryAttachmentListItem clears both references, so later presses only log a warning.
 */
using UnityEngine;

public class Control_InventoryAttach_ListItem : CoreMonoBehaviour 
{
	public UILabel Label_ItemName;
	public UITexture Img_InvIcon;
	public UILabel Label_PlayerOwnedCount;
	
	public UnifiedInventoryConfigDataContainer UnifiedItemData
	{ get; set; }
	
	public Menu_InventoryAndSuits ParentMenu
	{ get; set; }
	
	/// <summary>
	/// Unassigned inspector widgets only produce warnings here; Awake still completes.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		
		if(Label_ItemName == null)
		{
			Debug.LogWarning(name + " Label_ItemName not set");	
		}
		
		if(Img_InvIcon == null)
		{
			Debug.LogWarning(name + " Img_InvIcon not set");	
		}
		
		if(Label_PlayerOwnedCount == null)
		{
			Debug.LogWarning(name + " Label_PlayerOwnedCount not set");
		}
	}
	
	/// <summary>
	/// The menu receives this control rather than the data, so it reads UnifiedItemData from it;
	/// the null check covers presses before setup or after cleanup.
	/// </summary>
	public void Button_EquipItem_Pressed()
	{
		if(UnifiedItemData != null)
		{
			ParentMenu.ButtonPressHandler_EquipInventoryAttachment(this);
		}
		else
		{
			Debug.LogWarning("Trying to equip item, but not inventory data found for control");
		}
	}
	
	public void Button_ItemInfo_Pressed()
	{
		if(UnifiedItemData != null)
		{
			ParentMenu.ButtonPressHandler_ShowInventoryInfo(this);
		}
		else
		{
			Debug.LogWarning("Trying to show item info, but not inventory data found for control");
		}
	}
	
	public void SetupNewInventoryAttachmentListItem(Menu_InventoryAndSuits menu, UnifiedInventoryConfigDataContainer invConfig)
	{
		ParentMenu = menu;
		
		UnifiedItemData = invConfig;
	}
	
	public void CleanUpInventoryAttachmentListItem()
	{
		ParentMenu = null;
		
		UnifiedItemData = null;
	}
	
	/// <summary>
	/// The name comes from the config, the icon from GetIconForInvAttachmentItem and the count from
	/// the saved data's Charges; playerProfile is not read.
	/// </summary>
	public void SetVisualStateInventoryAttachItem(UnifiedInventoryConfigDataContainer invConfig, 
												  InventorySavedDataBase invSavedData, ProfileManager playerProfile)
	{
		Label_ItemName.text = invConfig.InvName.ResolveToString();
		
		Texture2D targetInvTex = GetIconForInvAttachmentItem(invConfig, invSavedData);
		Img_InvIcon.mainTexture = targetInvTex;
		
		UpdatePlayerOwnedCountForInvItem(invSavedData.Charges);
	}
	
	/// <summary>
	/// A count of 3 is shown as "3 Owned"; nothing happens when the label is unassigned.
	/// </summary>
	public void UpdatePlayerOwnedCountForInvItem(int count)
	{
		if(Label_PlayerOwnedCount != null)
		{
			Label_PlayerOwnedCount.text = count.ToString() + " Owned";
		}
	}
	
	/// <summary>
	/// Picks InvUnlockedIcon or InvLockedIcon by invSavedData.Unlocked. It returns null with a
	/// warning when either argument is null, or when the chosen asset is unset or not a Texture2D,
	/// because the as cast then yields null.
	/// </summary>
	public Texture2D GetIconForInvAttachmentItem(UnifiedInventoryConfigDataContainer invConfig, 
												 InventorySavedDataBase invSavedData)
	{
		Texture2D targetInvTex = null;
		if(invSavedData != null && invConfig != null)
		{
			//inventory unlocked or not?
			if(invSavedData.Unlocked == true)
			{
				targetInvTex = invConfig.InvUnlockedIcon as Texture2D;
			}
			else
			{
				targetInvTex = invConfig.InvLockedIcon as Texture2D;
			}
			
			if(targetInvTex == null)
			{
				Debug.LogWarning("Couldn't find icon for:" + invConfig.InvID);
			}
		}
		else
		{
			Debug.LogWarning("Invalid invConfig:" + invConfig + " or invSavedData:" + invSavedData + " given");
		}
		
		return targetInvTex;
	}
}
