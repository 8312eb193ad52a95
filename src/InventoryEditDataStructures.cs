/*
 * Holds inventory configuration records and a cached accessor for a component loaded from a
 * resource prefab. The first container carries text IDs, icons, an ownership cap and a cooldown
 * for one InvID. The second carries per-level XP settings and texts. PrefabInstance loads the
 * prefab on first use and hands out its UnifiedInventoryConfigData component.
 */
using UnityEngine;

[System.Serializable]
public class UnifiedInventoryConfigDataContainer
{
	public EInventoryID InvID;
	
	public GameStringTableComboID InvName;
	public GameStringTableComboID InvUnlockedMsg;
	public GameStringTableComboID InvLockedItemDescription;
	public GameStringTableComboID InvUnlockedItemDescription;
	
	public Texture InvLockedIcon;
	public Texture InvUnlockedIcon;
	
	public Texture InvCooldownIcon;

	public int MaxPlayerCanOwn;
	public float ProgramCooldownTime;

	public UnifiedInventoryConfigDataContainer() {}

	/// <summary>
	/// Answers by passing InvID to InventoryHelper, so the result depends on InvID alone and on
	/// none of the other fields.
	/// </summary>
	public bool IsProgram()
	{
		bool returnVal = InventoryHelper.IsProgram( this.InvID );
		return returnVal;
	}

	public bool IsSuitAttachment()
	{
		bool returnVal = InventoryHelper.IsSuitAttachment( this.InvID );
		return returnVal;
	}
}

public class UnifiedInventoryLevelConfigDataContainer
{
	public int ItemLevel;
	public int XpToNextLevel;
	public bool LevelCanGainXp;
	
	public GameStringTableComboID InvName;
	public GameStringTableComboID InvUnlockedMsg;
	public GameStringTableComboID InvLockedItemDescription;
	public GameStringTableComboID InvUnlockedItemDescription;

	public UnifiedInventoryLevelConfigDataContainer() {}
}

public class HACK_UnifiedInventoryConfigData
{
	public HACK_UnifiedInventoryConfigData() {}

	private static UnifiedInventoryConfigData _instance = null;
	public static UnifiedInventoryConfigData PrefabInstance
	{
		get
		{
			// The load runs only while the cache is null, so a lookup that yields no component
			// leaves _instance null and the next access tries the load again.
			if(_instance == null)
			{
				GameObject prefabObj = Resources.Load("InventoryConfigData/InventoryEditDataConfig") as GameObject;
				_instance = prefabObj.GetComponent<UnifiedInventoryConfigData>();
				
				if(_instance == null)
				{
					Debug.LogWarning("Failed to load prefab data instance for unified inventory config data");
				}
			}
			
			return _instance;
		}
	}
}
