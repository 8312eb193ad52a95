/*
 * Fills one store list entry from a sale item config plus the player's saved inventory state, and
 * reports selection through a delegate. SetVisualStateSimpleStoreSaleItem looks up the inventory
 * config by InvID, then sets the name, icon, not-viewed marker and owned count. When choosing the
 * icon, the sale config's overrides take precedence over the inventory icons. StoreItemData is an
 * untyped slot the owner can attach to the entry.
 */
using UnityEngine;

public class Control_Store_ListItem : CoreMonoBehaviour
{
	public UILabel Label_ItemName;
	public UILabel Label_ItemsPurchaseCount;
	public UILabel Label_PlayerOwnedCount;
	
	public UITexture Img_Icon;
	public UITexture Img_ItemNotViewedIcon;
	
	public UIToggle Toggle_ItemSelected;
	
	public delegate void StoreItemSelectedDel(Control_Store_ListItem listItem);
	/// <summary>
	/// Set by the owner; Toggle_StoreItemSelected invokes it with this entry and does nothing when
	/// it is unassigned.
	/// </summary>
	public StoreItemSelectedDel OnStoreItemSelected;
		
	public object StoreItemData
	{ get; set; }
	
	public void SetVisualStateSimpleStoreSaleItem(SimpleStoreSaleItemConfigDataContainer saleDataConfig, InventorySavedDataBase invSavedData,
												  ProfileManager playerProfile)
	{
		UnifiedInventoryConfigDataContainer invConfig = null;
		// If the lookup fails, no widget is touched and the entry keeps whatever it showed before.
		if(HACK_UnifiedInventoryConfigData.PrefabInstance.GetInventoryConfigData(saleDataConfig.InvID, out invConfig))
		{
			Label_ItemName.text = invConfig.InvName.ResolveToString();
			
			Texture2D targetInvTex = GetIconForStoreItem(saleDataConfig, invConfig, invSavedData);
			Img_Icon.mainTexture = targetInvTex;
			
			// A profile highlight for this InvID shows the not-viewed marker; otherwise the marker
			// is hidden.
			if(playerProfile.IsItemHighlightedInStore(saleDataConfig.InvID))
			{
				SetUnViewedInStore();
			}
			else
			{
				SetViewedInStore();
			}
			
			UpdatePlayerOwnedCountForInvItem(invSavedData.Charges);
			
			//"x3"
			if(Label_ItemsPurchaseCount != null)
			{
				// The text is set (NumToGive 3 gives "x3"), but the label is then made transparent
				// and deactivated, so the count does not appear.
				Label_ItemsPurchaseCount.text = "x" + saleDataConfig.NumToGive;
				Label_ItemsPurchaseCount.color = Color.clear;
				NGUITools.SetActive(Label_ItemsPurchaseCount.gameObject, false);
			}
		}
		else
		{
			Debug.LogWarning("Unable to find inventory config data for item with inv id:" + saleDataConfig.InvID);
		}
	}
	
	public void UpdatePlayerOwnedCountForInvItem(int count)
	{
		if(Label_PlayerOwnedCount != null)
		{
			Label_PlayerOwnedCount.text = count.ToString() + " Owned";
		}
	}
	
	/// <summary>
	/// In the unlocked state, UnlockedSaleIconOverride wins over invConfig.InvUnlockedIcon; in the
	/// locked state, LockedSaleIconOverride wins over InvLockedIcon. A non-null override that is
	/// not a Texture2D yields null rather than falling back to the inventory icon.
	/// </summary>
	public Texture2D GetIconForStoreItem(SimpleStoreSaleItemConfigDataContainer saleDataConfig, 
												 UnifiedInventoryConfigDataContainer invConfig, 
												 InventorySavedDataBase invSavedData)
	{
		Texture2D targetInvTex = null;
		//inventory unlocked or not?
		if(invSavedData.Unlocked == true)
		{
			//see if we're overriding the default icons for this store item
			if(saleDataConfig.UnlockedSaleIconOverride != null)
			{
				targetInvTex = saleDataConfig.UnlockedSaleIconOverride as Texture2D;
			}
			else
			{
				targetInvTex = invConfig.InvUnlockedIcon as Texture2D;
			}
		}
		else
		{
			if(saleDataConfig.LockedSaleIconOverride != null)
			{
				targetInvTex = saleDataConfig.LockedSaleIconOverride as Texture2D;
			}
			else
			{
				targetInvTex = invConfig.InvLockedIcon as Texture2D;
			}
		}
		
		if(targetInvTex == null)
		{
			Debug.LogWarning("Couldn't find icon for:" + saleDataConfig.InvID);
		}
		
		return targetInvTex;
	}
	
	public void Toggle_StoreItemSelected()
	{
		Debug.Log("Selection toggle");
		
		if(OnStoreItemSelected != null)
		{
			OnStoreItemSelected(this);
		}
	}
	
	/// <summary>
	/// Both colour and active state are set so the marker is fully visible; SetViewedInStore
	/// reverses both.
	/// </summary>
	public void SetUnViewedInStore()
	{
		if(Img_ItemNotViewedIcon != null)
		{
			Img_ItemNotViewedIcon.color = Color.white;
			NGUITools.SetActive(Img_ItemNotViewedIcon.gameObject, true);
		}
	}
	
	public void SetViewedInStore()
	{
		if(Img_ItemNotViewedIcon != null)
		{
			Img_ItemNotViewedIcon.color = Color.clear;
			NGUITools.SetActive(Img_ItemNotViewedIcon.gameObject, false);
		}
	}
}
