/*
 * Spawns the character model for a suit type and level under LocationToPlace. A prefab is picked
 * from SuitRefHolderPrefab, instantiated at that location's position and rotation, and parented to
 * it. It is optionally moved to this factory's layer and handed to AnimationControllerToLink when
 * both exist. Awake only logs errors for unset references; it does not disable the component.
 */
using UnityEngine;

public class StanSuitFactory : CoreMonoBehaviour
{
	public SuitPrefabReferenceHolder SuitRefHolderPrefab;
	public GameObject				LocationToPlace;
	public BoardEventAnimationController AnimationControllerToLink;
	public bool						InheritFactoryLayer = true;
	
	protected override void Awake()
	{
		base.Awake();
		
		if (SuitRefHolderPrefab == null)
		{
			Debug.LogError("SuitRefHolder must be set");
		}
		
		if (LocationToPlace == null)
		{
			Debug.LogError("LocationToPlace must be set");
		}
		
	}
	
	public GameObject LoadStanForSuitAndLevel(ESuitType suitType, uint suitLevel)
	{
		GameObject	ReturnValue = null;
		
		if (SuitRefHolderPrefab != null)
		{
			
			GameObject	suitPrefabToUse = null;
			
			// Levels map to three prefab tiers for each powered suit: 0 to 3 is Level1, 4 to 7 is
			// Level2, and 8 and above is Level3, so a level 5 Guardian uses GuardianLevel2. The
			// default suit uses one prefab for every level.
			if (suitType == ESuitType.ST_Default)
			{
				SuitRefHolderPrefab.GetStanPrefabForType(EStanSuitPrefabType.Default, out suitPrefabToUse, true);
			}
			else if (suitType == ESuitType.ST_Guardian)
			{
				if (suitLevel <= 3)
				{
					SuitRefHolderPrefab.GetStanPrefabForType(EStanSuitPrefabType.GuardianLevel1, out suitPrefabToUse, true);
				}
				else if (suitLevel <= 7)
				{
					SuitRefHolderPrefab.GetStanPrefabForType(EStanSuitPrefabType.GuardianLevel2, out suitPrefabToUse, true);
				}
				else
				{
					SuitRefHolderPrefab.GetStanPrefabForType(EStanSuitPrefabType.GuardianLevel3, out suitPrefabToUse, true);
				}
			}
			else if (suitType == ESuitType.ST_Juggernaut)
			{
				if (suitLevel <= 3)
				{
					SuitRefHolderPrefab.GetStanPrefabForType(EStanSuitPrefabType.JuggernautLevel1, out suitPrefabToUse, true);
				}
				else if (suitLevel <= 7)
				{
					SuitRefHolderPrefab.GetStanPrefabForType(EStanSuitPrefabType.JuggernautLevel2, out suitPrefabToUse, true);
				}
				else
				{
					SuitRefHolderPrefab.GetStanPrefabForType(EStanSuitPrefabType.JuggernautLevel3, out suitPrefabToUse, true);
				}
			}
			
			// A suit type not listed above finds no prefab, so the warning branch runs and null is
			// returned.
			if (suitPrefabToUse != null)
			{
				GameObject	newStanSuit = Instantiate(suitPrefabToUse, LocationToPlace.transform.position, LocationToPlace.transform.rotation) as GameObject;
				
				// The suit is spawned at the location's world pose and then parented, so it stays
				// where it was placed while following LocationToPlace.
				newStanSuit.transform.parent = LocationToPlace.transform;
				
				ReturnValue = newStanSuit;
				
				// The layer is set on the whole hierarchy, so every child shares this factory's
				// layer.
				if (InheritFactoryLayer)
				{
					GameObjectHelpers.SetLayerRecursively(newStanSuit, gameObject.layer);
				}
				
				Debug.Log("<<<<<< stan suit spawned:" + newStanSuit.name);
				
				if (AnimationControllerToLink != null && newStanSuit.animation != null)
				{
					AnimationControllerToLink.SetAnimComponent(newStanSuit.animation);
					Debug.Log("<<<<<<< Stan animations linked to anim controller");
				}
				
				
			}
			else
			{
				Debug.LogWarning("failed to get suit to spawn, attempting to default to default stan suit");
			}
			
		}
		else
		{
			Debug.LogError("No SuitRefHolderPrefab linked in");
		}
	
		
		return ReturnValue;
		
	}
	
	
}
