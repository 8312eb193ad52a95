/*
 * Component holding an inspector-edited list that maps stan suit prefab types to a prefab, given
 * either as a direct reference or as a Resources path. GetStanPrefabForType resolves one type,
 * loading from Resources when needed, and can log each way the lookup failed.
 */
using UnityEngine;
using System.Collections.Generic;

public class SuitPrefabReferenceHolder : CoreMonoBehaviour 
{
	public List<StanSuitPrefabRefContainer> StanPrefabHolderList = new List<StanSuitPrefabRefContainer>();


	///
	/// Use this container to wrap objects that we can inspect in the editor but still provide strings to reference them
	/// since List<T> with custom T's can only be 1d
	[System.Serializable]
	public class StanSuitPrefabRefContainer
	{
		public EStanSuitPrefabType StanIdentifier;
		public GameObject DirectPrefab;
		public string PrefabString = string.Empty;
	}


	public bool GetStanPrefabForType(EStanSuitPrefabType stanType, out GameObject stanPrefab, bool checkResultAndLogErrors)
	{
		bool bFoundStanTypeEntry = false;
		stanPrefab = null;
		bool bLoadedFromStringResource = false;
		// The loop does not stop at a match, so each later matching entry overwrites the result.
		// If a direct-prefab entry is followed by a path entry for the same type, the path load
		// wins even when it returns null.
		foreach (StanSuitPrefabRefContainer stanContainer in StanPrefabHolderList)
		{
			if (stanContainer == null)
			{
				continue;
			}
			if (stanContainer.StanIdentifier == stanType)
			{
				// An entry with neither a prefab nor a path is ignored and not counted as found.
				if (stanContainer.DirectPrefab != null)
				{
					stanPrefab = stanContainer.DirectPrefab;
					bFoundStanTypeEntry = true;
				}
				else if (!string.IsNullOrEmpty(stanContainer.PrefabString))
				{
					bLoadedFromStringResource = true;
					stanPrefab = Resources.Load(stanContainer.PrefabString) as GameObject;
					bFoundStanTypeEntry = true;
				}
			}
		}
		if (checkResultAndLogErrors)
		{
			if (bFoundStanTypeEntry == false)
			{
				Debug.LogError("GetStanPrefabForType - Unable to find stan prefab for stan type:" + stanType);
			}
			if (bFoundStanTypeEntry == true && stanPrefab == null)
			{
				Debug.LogError("GetStanPrefabForType - Found entry for stan type:" + stanType + " but no stan prefab was specified for the entry");
			}
			if (bLoadedFromStringResource == true && stanPrefab == null)
			{
				Debug.LogError("GetStanPrefabForType - Failed to load stan prefab string for boss type:" + stanType);
			}
		}
		// True means an entry matched, not that stanPrefab is non-null.
		return bFoundStanTypeEntry;
	}
}
