/*
 * Holds a pawn's inventory items as an ordered list. AddInventory appends an item only if it is
 * not already present. Removal finds the item's index by reference and removes that entry.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Engine_InventoryManagerBase : CoreMonoBehaviour
{
	protected List<Engine_InventoryItemBase> InventoryChain = new List<Engine_InventoryItemBase>();

	#region Default Behaviors
	public virtual bool AddInventory(Engine_InventoryItemBase InventoryItem,string AttachmentTargetName)
	{
		bool retval = false;
		
		//validate the item isn't already in the chain
		if(PossessesInventory(InventoryItem) == false)
		{
			//add it to the end of the chain
			InventoryChain.Add(InventoryItem);
			retval = true;
		}
		
		return retval;
	}

	#endregion

	#region Getter / Setters / Properties
	
	#endregion

	#region Virtual Functions
	public virtual bool RemoveInventory(Engine_InventoryItemBase InventoryItem)
	{
		bool retval = false;
		
		int Index = FindInventoryIndex(InventoryItem);
		// FindInventoryIndex returns -1 for a null or absent item, so both cases return false
		// without changing the list.
		if(Index >= 0)
		{
			InventoryChain.RemoveAt(Index);
			retval = true;
		}
		
		return retval;
	}
	
	protected virtual int FindInventoryIndex(Engine_InventoryItemBase InventoryItem)
	{
		int Index = -1;
		
		if(InventoryItem != null)
		{
			Index = InventoryChain.FindIndex(0, delegate(Engine_InventoryItemBase item)
			                                 														   {
				// Compares with Unity's == on the item, and FindIndex stops at the first match.
				return item == InventoryItem;
			});
		}
		
		return Index;
	}
	
	public virtual bool PossessesInventory(Engine_InventoryItemBase InventoryItem)
	{
		bool retval = false;
		
		if(InventoryItem != null)
		{
			retval = InventoryChain.Contains(InventoryItem);
		}
		
		return retval;
	}

	#endregion
}
