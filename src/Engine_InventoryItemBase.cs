using UnityEngine;

public abstract class Engine_InventoryItemBase : CoreMonoBehaviour
{
	#region Member Variables
	protected Engine_PawnBase PawnOwner = null; //could be null if dropped		
	protected Engine_InventoryManagerBase PawnInventoryManager = null; //could be dropped and no owner
	#endregion

	#region Default Behaviors
	/// <summary>
	/// Fails only on a null owner; a null inventory manager is accepted. The item is parented to
	/// the owner's root transform.
	/// </summary>
	public virtual bool GiveInventory(Engine_PawnBase NewOwner,Engine_InventoryManagerBase NewInventoryManager, string AttachmentTargetName)
	{
		bool retval = false;
		
		if(NewOwner != null)
		{
			//cache the owner
			PawnOwner  = NewOwner ;
			//cache the inventory manager
			PawnInventoryManager = NewInventoryManager;
			//prep for an attachment based update
			MyTransform.parent = PawnOwner.transform;
			
			retval = true;
		}
		
		return retval;
	}

	public virtual void RemoveInventory()
	{
		// Unparents to the scene root; the world position is kept.
		MyTransform.parent = null;
		PawnOwner = null;
		PawnInventoryManager = null;
	}

	#endregion

	#region Getters / Setters / Properties
	#endregion
}
