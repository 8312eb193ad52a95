using UnityEngine;
using System.Collections.Generic;
public class SuitAttachmentPrefabReferenceHolder : CoreMonoBehaviour  
{
	public List<SuitAttachPrefabRefContainer> SuitAttachmentPrefabHolderList = new List<SuitAttachPrefabRefContainer>();


	///
	/// Use this container to wrap objects that we can inspect in the editor but still provide strings to reference them
	/// since List<T> with custom T's can only be 1d
	[System.Serializable]
	public class SuitAttachPrefabRefContainer 
	{
		public ESuitAttachmentPrefabType SuitAttachIdentifier;
		public GameObject DirectPrefab;
		public string PrefabString = string.Empty;
	}


	///
	/// Returns true if the attach type parameter has a prefab defined in our list
	/// out attachedprefab will give back the prefab for the requested attach type
	/// and if checkresultandlogerrors is true then the erroneous state will print errors to the log
	public bool GetAttachmentPrefabForAttachmentType(ESuitAttachmentPrefabType attachType, out GameObject attachPrefab, bool checkResultAndLogErrors)
	{
		bool bFoundAttachTypeEntry = false;
		attachPrefab = null;
		bool bLoadedFromStringResource = false;
		// The loop does not stop at the first match. The last matching entry that has a prefab or
		// a string wins. Within one entry, DirectPrefab is used before PrefabString.
		foreach (SuitAttachPrefabRefContainer attachContainer in SuitAttachmentPrefabHolderList)
		{
			if (attachContainer == null)
			{
				continue;
			}
			if (attachContainer.SuitAttachIdentifier == attachType)
			{
                if (attachContainer.DirectPrefab != null)
				{
                    attachPrefab = attachContainer.DirectPrefab;
					bFoundAttachTypeEntry = true;
				}
				else if(!string.IsNullOrEmpty(attachContainer.PrefabString))
				{
					bLoadedFromStringResource = true;
					// Resources.Load gives null for a missing path, and "as GameObject" gives null
					// for a non-GameObject asset. Either way the entry still counts as found.
					attachPrefab = Resources.Load(attachContainer.PrefabString) as GameObject;
					bFoundAttachTypeEntry = true;
				}
			}
		}
		// The return value only means an entry was found. attachPrefab can still be null, so
		// callers must check it.
		if (checkResultAndLogErrors)
		{
			// A query for None is logged but is still searched like any other type.
			if (attachType == ESuitAttachmentPrefabType.None)
			{
				Debug.LogError("GetAttachmentPrefabForAttachmentType - Ran query against attach prefab type none");
			}
			if (bFoundAttachTypeEntry == false)
			{
				Debug.LogError("GetAttachmentPrefabForAttachmentType - Unable to find attach prefab for attach type:" + attachType);
			}
			if (bFoundAttachTypeEntry == true && attachPrefab == null)
			{
				Debug.LogError("GetAttachmentPrefabForAttachmentType - Found entry for attach type:" + attachType + " but no attach prefab was specified for the entry");
			}
			if (bLoadedFromStringResource == true && attachPrefab == null)
			{
				Debug.LogError("GetAttachmentPrefabForAttachmentType - Failed to load prefab string for type:" + attachType);
			}
		}
		return bFoundAttachTypeEntry;
	}
}
