/*
 * Holds inventory config entries and looks them up by EInventoryID. The name and unlock-message
 * getters build on GetInventoryConfigData and resolve the stored text through ResolveToString.
 * When no entry exists, they return false and a placeholder that contains the ID.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityUtilLib;

[AddComponentMenu("Shatter Crash/Inventory Data Setup/Config Data Container")]
public class UnifiedInventoryConfigData : CoreMonoBehaviour
{
	public List<UnifiedInventoryConfigDataContainer> InventoryConfigData = new List<UnifiedInventoryConfigDataContainer>();
	
	#region BEGIN Public Interface ###################################
	public bool GetInventoryConfigData(EInventoryID uInvId, out UnifiedInventoryConfigDataContainer inv)
	{
        // The search is linear, so duplicate IDs resolve to the first entry in list order, and inv
        // is null when nothing matches.
        inv = InventoryConfigData.Find((UnifiedInventoryConfigDataContainer temp) =>
        {
			return temp.InvID == uInvId;
		});
		
		return (inv != null);
	}

    public bool GetInventoryInvUnlockedMsg(EInventoryID uInvId, out string unlockMsg)
    {
        UnifiedInventoryConfigDataContainer inv;

        if (GetInventoryConfigData(uInvId, out inv))
        {
            unlockMsg = inv.InvUnlockedMsg.ResolveToString();
            return true;
        }

        unlockMsg = "No Inv Data for:" + uInvId.ToString();
        return false;
    }

    public bool GetInventoryInvName(EInventoryID uInvId, out string invName)
    {
		UnifiedInventoryConfigDataContainer inv;
		
		if (GetInventoryConfigData(uInvId, out inv))
		{
			invName = inv.InvName.ResolveToString();
			return true;
		}
		
		invName = "No Inv Data for:" + uInvId.ToString();
		return false;
    }
	#endregion ### END Public Interface ###################################

}
