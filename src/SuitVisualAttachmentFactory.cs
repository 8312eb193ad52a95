/*
 * Spawns the visual pieces for a suit's head, shoulder and chest attachments and mounts them on
 * named child objects of the suit model. SetupAndCreateSuitAttachmentsForConfig finds the mount
 * object for each slot. It then maps the configured attachment to a prefab through
 * GetAttachmentPrefabForAttachmentType and AssetRefHolderPrefab, and instantiates and parents it
 * with AttachIfPieceExists.
 */
using UnityEngine;

public class SuitVisualAttachmentFactory : CoreMonoBehaviour 
{
	public SuitAttachmentPrefabReferenceHolder AssetRefHolderPrefab;
	public bool							SetToAttachTargetLayer = true;
	
	protected override void Awake()
	{
		base.Awake();
		
		if (AssetRefHolderPrefab == null)
		{
			Debug.LogError("AssetRefHolderPrefab must be set");
		}
		
	}
	
	
	public void SetupAndCreateSuitAttachmentsForConfig(PlayerSuitTypeSetupInfo		suitconfig, PlayerEffectsManager player, GameObject	suitVisualRoot, 
					out GameObject headAttach, out GameObject shoulderAttach, out GameObject chestAttach)
	{
		// The out values start as null, so a slot that is invalid, unmatched or missing its mount
		// reports null to the caller.
		headAttach = null;
		shoulderAttach = null;
		chestAttach = null;
		
		if ((suitconfig != null) && (suitVisualRoot != null))
		{
			//setup head attachments
			if (suitconfig.HasValidHeadAttachment())
			{
				
				string headbonename = "head";
				// If this lookup gives null, AttachIfPieceExists spawns nothing and headAttach
				// stays null.
				GameObject	attachTarget = GameObjectHelpers.FindChildGameObject(suitVisualRoot, headbonename);
				
				GameObject	attachmentToSpawn = GetAttachmentPrefabForAttachmentType(suitconfig.HeadAttachment);
				
				headAttach = AttachIfPieceExists(attachmentToSpawn, attachTarget, Vector3.zero, Quaternion.identity);
				
				
			}
			//setup shoulder attachments
			if (suitconfig.HasValidShoulderAttachment())
			{
				// The shoulder and chest pieces both mount on the child named stomach; only the
				// head uses its own child.
				string shoulderbonename = "stomach";
				GameObject	attachTarget = GameObjectHelpers.FindChildGameObject(suitVisualRoot, shoulderbonename);
				
				GameObject	attachmentToSpawn = GetAttachmentPrefabForAttachmentType(suitconfig.ShoulderAttachment);
				
				shoulderAttach = AttachIfPieceExists(attachmentToSpawn, attachTarget, Vector3.zero, Quaternion.identity);
			}
			//setup chest attachments
			if (suitconfig.HasValidChestAttachment())
			{
				string chestbonename = "stomach";
				GameObject	attachTarget = GameObjectHelpers.FindChildGameObject(suitVisualRoot, chestbonename);
				
				GameObject	attachmentToSpawn = GetAttachmentPrefabForAttachmentType(suitconfig.ChestAttachment);
				
				chestAttach = AttachIfPieceExists(attachmentToSpawn, attachTarget, Vector3.zero, Quaternion.identity);
			}
			
			
			Debug.Log("<<<<<<<<<<<<<<<<<<<<<<<< attachments:" + headAttach + " " + shoulderAttach + " " + chestAttach);
		}
		else
		{
			Debug.LogWarning("No Player Suit config or suit visual root for suit visual attachment factory");
		}
		
	}
	
	/// <summary>
	/// Returns null unless both the prefab and the mount target exist. Otherwise it instantiates
	/// the prefab and attaches it at the given offset and local rotation. When
	/// SetToAttachTargetLayer is true, it also copies the target's layer to the whole new
	/// hierarchy.
	/// </summary>
	public GameObject AttachIfPieceExists(GameObject armorPieceToCheckAndSpawn, GameObject attachmentGO, Vector3 offset, Quaternion localRotation)
	{
		if ((armorPieceToCheckAndSpawn != null) && (attachmentGO != null))
		{
			GameObject	newPiece = Instantiate(armorPieceToCheckAndSpawn) as GameObject;
			
			AttachmentHelpers.AttachToGameObject(newPiece, attachmentGO, offset, localRotation);
			
			if (SetToAttachTargetLayer)
			{
				GameObjectHelpers.SetLayerRecursively(newPiece, attachmentGO.layer);
			}
			
			return newPiece;
			
		}
		
		return null;
	}
	
	/// <summary>
	/// Maps the attachment's runtime type to a prefab enum. A null attachment returns null, and an
	/// unlisted type logs a warning and looks up None.
	/// </summary>
	public GameObject GetAttachmentPrefabForAttachmentType(SuitAttachment attachment)
	{
		if (attachment == null)
		{
			return null;
		}
		
		GameObject	resultValue = null;
		ESuitAttachmentPrefabType	suitprefabEnumToUse = ESuitAttachmentPrefabType.None;
		
		if (attachment is SuitAttachment_AlertJammer)
		{
			suitprefabEnumToUse = ESuitAttachmentPrefabType.Shoulder_AlertJammer;
		}
		else if (attachment is SuitAttachment_ComboMultiplier)
		{
			suitprefabEnumToUse = ESuitAttachmentPrefabType.Head_ComboMultiplier;
		}
		else if (attachment is SuitAttachment_CoreInfiltrator)
		{
			suitprefabEnumToUse = ESuitAttachmentPrefabType.Chest_CoreInfiltrator;
		}
		else if (attachment is SuitAttachment_DetectionSlowdown)
		{
			suitprefabEnumToUse = ESuitAttachmentPrefabType.Head_DetectionSlowdown;
		}
		else if (attachment is SuitAttachment_TimeDisruptor)
		{
			suitprefabEnumToUse = ESuitAttachmentPrefabType.Shoulder_TimeDisruptor;
		}
		else
		{
			Debug.LogWarning("unknown suit attachment " + attachment.GetType());
		}
		
		// The holder resolves the chosen enum to a prefab and returns it through the out
		// parameter.
		AssetRefHolderPrefab.GetAttachmentPrefabForAttachmentType(suitprefabEnumToUse, out resultValue, true);
		
		
		return resultValue;
		
	}
}
