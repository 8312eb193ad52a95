/*
 * Finds a character's named bones under StanTopLevel when the component starts, then spawns armor
 * prefabs from a suit configuration and parents them onto those bones. LinkToBones fills the bone
 * fields by name lookup, and ValidateBonesFound checks that all nine were found.
 * AttachJuggernautSuit picks a level's configuration from SuitAssets and passes its pieces to
 * AttachIfPieceExists, which instantiates and attaches each one. The bone fields must be filled
 * before attaching. The serializable classes below hold one prefab per armor slot.
 */
using UnityEngine;

public class AttachArmorSetToSuit : CoreMonoBehaviour
{
	public GameObject StanTopLevel;
	
	/// <summary>
	/// LinkToBones matches each of these names against the children of StanTopLevel, so changing a
	/// name changes which child fills the matching bone field.
	/// </summary>
	public string StomachBoneName = "stomach";
	public string TorsoBoneName = "torso";
	public string HeadBoneName = "head";
	public string UpperLeftArmBoneName = "upper_arm_L";
	public string UpperRightArmBoneName = "upper_arm_R";
	public string ForeArmLeftBoneName = "forearm_L";
	public string ForeArmRightBoneName = "forearm_R";
	public string HandLeftBoneName = "hand_L";
	public string HandRightBoneName = "hand_R";

	public SuitAssetHelper SuitAssets;
	
	public GameObject StomachBone;
	public GameObject TorsoBone;
	public GameObject HeadBone;
	public GameObject UpperLeftArmBone;
	public GameObject UpperRightArmBone;
	public GameObject ForeArmLeftBone;
	public GameObject ForeArmRightBone;
	public GameObject HandLeftBone;
	public GameObject HandRightBone;

	public int SuitToAttach;
	
	protected bool LinkToBones()
	{
		// This is false only when StanTopLevel is null; true means the lookups ran, not that each
		// one found a bone.
		bool returnValue = false;
		
		if (StanTopLevel != null)
		{
			StomachBone = GameObjectHelpers.FindChildGameObject(StanTopLevel, StomachBoneName);
			TorsoBone = GameObjectHelpers.FindChildGameObject(StanTopLevel, TorsoBoneName);
			HeadBone = GameObjectHelpers.FindChildGameObject(StanTopLevel, HeadBoneName);
			UpperLeftArmBone = GameObjectHelpers.FindChildGameObject(StanTopLevel, UpperLeftArmBoneName);
			UpperRightArmBone = GameObjectHelpers.FindChildGameObject(StanTopLevel, UpperRightArmBoneName);
			ForeArmLeftBone = GameObjectHelpers.FindChildGameObject(StanTopLevel, ForeArmLeftBoneName);
			ForeArmRightBone = GameObjectHelpers.FindChildGameObject(StanTopLevel, ForeArmRightBoneName);
			HandLeftBone = GameObjectHelpers.FindChildGameObject(StanTopLevel, HandLeftBoneName);
			HandRightBone = GameObjectHelpers.FindChildGameObject(StanTopLevel, HandRightBoneName);
			returnValue = true;
		}
		return returnValue;
	}

	protected bool ValidateBonesFound()
	{
		bool returnValue = false;
		// Unity object truthiness counts an unassigned or destroyed bone as missing, so all nine
		// bones must be present for true.
		if (StomachBone && TorsoBone && HeadBone && 
			UpperLeftArmBone && UpperRightArmBone && ForeArmLeftBone && ForeArmRightBone &&
			HandLeftBone && HandRightBone)
		{
			returnValue = true;
		}
		return returnValue;
	}

	protected override void Start()
	{
		base.Start();

		// Bones must be linked before the suit is attached, or AttachIfPieceExists skips every
		// piece because its target bone is null.
		LinkToBones();
		ValidateBonesFound();
		AttachJuggernautSuit(1);
	}
	
	public void AttachJuggernautSuit(int level)
	{
		SuitArmorPiecesConfig suitPieces = null;
		if (level == 1)
		{
			suitPieces = SuitAssets.JuggernautLevel1;
		} else if (level == 2)
		{
			suitPieces = SuitAssets.JuggernautLevel2;
		} else if (level == 3)
		{
			suitPieces = SuitAssets.JuggernautLevel3;
		}
		
		// Only the Back slot (onto the torso) and the Head slot are attached, both with zero
		// offset and identity rotation, so the other slots in the configuration are not used here.
		AttachIfPieceExists(suitPieces.Back.ObjectToAttach, TorsoBone, Vector3.zero, Quaternion.identity);
		AttachIfPieceExists(suitPieces.Head.ObjectToAttach, HeadBone, Vector3.zero, Quaternion.identity);
	}

	public void AttachIfPieceExists(GameObject armorPieceToCheckAndSpawn, GameObject attachmentGO, Vector3 offset, Quaternion localRotation)
	{
		// If the slot's prefab or the target bone is missing, nothing is spawned and no error is
		// raised.
		if (armorPieceToCheckAndSpawn != null && attachmentGO != null)
		{
			// Add to proper bone
			GameObject item = Instantiate( armorPieceToCheckAndSpawn ) as GameObject;
			// Each call creates a new copy, so attaching the same suit twice stacks duplicate
			// pieces on the bone.
			AttachmentHelpers.AttachToGameObject(item, attachmentGO, offset, localRotation);
		}
	}
}

[System.Serializable]
public class AttachToObjectContainer
{
	/// <summary>
	/// This is the prefab spawned for one slot; null leaves the slot empty.
	/// </summary>
	public GameObject ObjectToAttach;
}

[System.Serializable]
public class SuitArmorPiecesConfig
{
	public AttachToObjectContainer Back;
	public AttachToObjectContainer Body;
	public AttachToObjectContainer Pelvis;
	public AttachToObjectContainer ForeArmLeft;
	public AttachToObjectContainer ForeArmRight;
	public AttachToObjectContainer HandLeft;
	public AttachToObjectContainer HandRight;
	public AttachToObjectContainer Head;
	public AttachToObjectContainer ShoulderLeft;
	public AttachToObjectContainer ShoulderRight;
}
