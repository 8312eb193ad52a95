/*
 * Lazily loads the node edit-data prefab from Resources and caches its MainframeNodeEditableData
 * component for static access.
 */
using UnityEngine;
using UnityUtilLib;

public class HACK_MainframeNodeEditableData
{
    static MainframeNodeEditableData _instance = null;
	public static MainframeNodeEditableData PrefabInstance
	{
		get
		{
			if(null == _instance)
			{
				GameObject prefab = Resources.Load("MainframeNodeData/MainframeNodeEditDataConfig") as GameObject;
				_instance = prefab.GetComponent<MainframeNodeEditableData>();
				
				// A missing component leaves the cache null, so each later access logs the warning
				// and tries the load again.
				if(null == _instance)
				{
					Debug.LogWarning("Failed to load prefab data instance for mainframe node edit data");
				}
			}
			return _instance;
		}
	}
	
}
