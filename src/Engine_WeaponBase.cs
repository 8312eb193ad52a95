/*
 * Inventory item with firing hooks keyed by an integer fire mode; the base versions do nothing.
 */
using UnityEngine;

public abstract class Engine_WeaponBase : Engine_InventoryItemBase
{
	
	#region Getters / Setters / Properties
	#endregion
	
	#region Member Variables
	#endregion
	
	#region Default Behaviors
	public virtual void StartFiring(int FireMode)
	{
	}
	
	public virtual void StopFiring(int FireMode)
	{
	}
	
	#endregion
}
