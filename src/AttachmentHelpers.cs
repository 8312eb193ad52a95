/*
 * Parents GameObjects under other objects, optionally setting a local pose, and can spawn a prefab
 * under a child found by name. FindCreateAndAttachGameObject finds the target through
 * GameObjectHelpers.FindChildGameObject, instantiates the prefab, then hands both to
 * AttachToGameObject. Each step that fails logs a warning, and the method then returns null. The
 * AttachTo methods return a bool and change nothing when either argument is null.
 */
using UnityEngine;

public class AttachmentHelpers
{
    public static GameObject FindCreateAndAttachGameObject(GameObject PrefabToSpawn, GameObject SearchRootGO, string SearchTargetName, Vector3 LocalPosition, Quaternion LocalRotation)
    {
        GameObject RetGO = null;

        // Both inputs are checked together, and each null one gets its own warning below, so one
        // call can log two warnings.
        if (SearchRootGO != null && PrefabToSpawn != null)
        {
            GameObject AttachmentTargetGO = GameObjectHelpers.FindChildGameObject(SearchRootGO, SearchTargetName);

            if (AttachmentTargetGO != null)
            {
                //try to spawn the prefab
                GameObject SpawnedPrefab = UnityEngine.GameObject.Instantiate(PrefabToSpawn) as GameObject;
                if (SpawnedPrefab != null)
                {
                    //Do the actual attachment if the owner is valid
                    bool AttachRetVal = AttachToGameObject(SpawnedPrefab, AttachmentTargetGO, LocalPosition, LocalRotation);
                    if (AttachRetVal == true)
                    {
                        RetGO = SpawnedPrefab;
                    }
                    else
                    {
                        // Destroying the new instance on failure keeps an unparented copy from
                        // being left in the scene.
                        UnityEngine.GameObject.Destroy(SpawnedPrefab);
                    }
                }
                else
                {
                    Debug.LogWarning("Failed to create prefab for GO <" + PrefabToSpawn.name + ">");
                }
            }
            else
            {
                Debug.LogWarning("Failed to find GameObject under root <" + SearchRootGO.name + "> with name <" + SearchTargetName + ">");
            }
        }
        else
        {
            if (SearchRootGO == null)
            {
                Debug.LogWarning("Passed null SearchRootGO");
            }

            if (PrefabToSpawn == null)
            {
                Debug.LogWarning("Passed null PrefabToSpawn");
            }
        }

        return RetGO;
    }

	public static bool AttachToGameObject(GameObject ItemToAttach, GameObject AttachmentTarget,Vector3 LocalPosition,Quaternion LocalRotation)
	{
		bool retval = false;
		
		if(ItemToAttach != null && AttachmentTarget != null)
		{
			Transform TempTransform = ItemToAttach.transform;
			// Setting parent this way keeps the world pose, so the local position and rotation are
			// assigned after it to place the item relative to the target.
			TempTransform.parent = AttachmentTarget.transform;
			TempTransform.localPosition = LocalPosition;
			TempTransform.localRotation = LocalRotation;
			
			retval = true;
		}
		
		return retval;
	}

	public static bool AttachToGameObject(GameObject ItemToAttach, GameObject AttachmentTarget)
	{
		bool retval = false;
		
		if(ItemToAttach != null && AttachmentTarget != null)
		{
			Transform TempTransform = ItemToAttach.transform;
			// Only the parent changes, so the item keeps its world position, rotation and scale.
			TempTransform.parent = AttachmentTarget.transform;
			
			retval = true;
		}
		
		return retval;
	}
	
	public static bool AttachToGameObject(GameObject ItemToAttach, Transform TargetTransform, Vector3 LocalPosition,Quaternion LocalRotation)
	{
		bool retval = false;
		
		if(ItemToAttach != null && TargetTransform != null)
		{
			Transform TempTransform = ItemToAttach.transform;
			// Works like the GameObject overload, but the caller passes the target Transform
			// directly.
			TempTransform.parent = TargetTransform;
			TempTransform.localPosition = LocalPosition;
			TempTransform.localRotation = LocalRotation;
			
			retval = true;
		}
		
		return retval;
	}

	public static bool AttachToTransform(GameObject ItemToAttach, Transform TargetTransform)
	{
		bool retval = false;
		
		
		if(ItemToAttach != null && TargetTransform != null)
		{
			Transform TempTransform = ItemToAttach.transform;
			TempTransform.parent = TargetTransform;
			
			retval = true;
		}
		
		return retval;
	}
}
