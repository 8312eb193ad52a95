using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class InventoryItemCountPair
{
    /// <summary>
    /// One item granted by a sale. UnlockInventoryItem and GiveInventoryItem are independent and
    /// both default to false, so a pair does nothing until one is set.
    /// </summary>
    public EInventoryID         InvID;
    public EInventoryActionFlag ItemActionFlag; // separate this out so I can further slim the sales setup
    public bool                 UnlockInventoryItem = false;
    
    public bool                 GiveInventoryItem = false;
    // [How many of the given item to give, only used for consumables]
    public int                  NumToGive = 0;
}

//
// Works into StoreSale static data with sales specific configuration
//
[Serializable]
public class StoreSaleItemConfigDataContainer
{
    public int                          Price = 0;
    public GameStringTableComboID       SaleItemName;
    public GameStringTableComboID       UnlockedDescription;    // description when this item is already unlocked
    public GameStringTableComboID       LockedDescription;      // description when this item is NOT already unlocked

    public List<InventoryItemCountPair> SaleItems   = new List<InventoryItemCountPair>();

    public Texture   SaleItemIcon;
    
    public string    EditorSaleDescription = string.Empty;
}

[Serializable]
public class SimpleStoreSaleItemConfigDataContainer
{
    /// <summary>
    /// One row of the simple store manifest, keyed by inventory ID, with its price and grant count.
    /// </summary>
    public EInventoryID     InvID;
    public EStoreCategory   StoreCategoryID; // determines which store category tab we show this sale item within

    public int              SalePrice;
    public int              NumToGive;

    public Texture          LockedSaleIconOverride; // leave null to keep using default inventory item icon
    public Texture          UnlockedSaleIconOverride; // leave null to keep using default inventory item icon
}

//
// Workaround: if a GameObject sits inside a prefab which itself is inside a resource folder, Resources fails
//      to resolve the resource/GameObject. So we load the prefab manually and get the sales config out manually.
//
public class HACK_StoreSalesConfigData
{
    // singleton data config manager
    private static StoreSalesConfigData _instance = null;
    public static StoreSalesConfigData PrefabInstance
    {
        get
        {
            // Loads the prefab once and caches its StoreSalesConfigData component. If the
            // component is missing, the warning fires and null is returned; _instance stays null,
            // so the next access tries the load again.
            if ( _instance == null )
            {
                GameObject prefab = Resources.Load( StoreSalesConfigData.ResourcePathStoreSalesConfigPrefab ) as GameObject;
                _instance = prefab.GetComponent<StoreSalesConfigData>();

                if (_instance == null)
                {
                    Debug.LogWarning( "Failed to load prefab data instance for store sales config data" );
                }
            }

            return _instance;
        }
    }
}

[AddComponentMenu("Shatter Crash/Store Sales Setup/Config Data Container")]
public class StoreSalesConfigData : CoreMonoBehaviour
{
    /// <summary>
    /// The path is relative to a Resources folder and has no file extension, as Resources.Load
    /// expects.
    /// </summary>
    public static string ResourcePathStoreSalesConfigPrefab = "StoreSalesConfigData/StoreSalesEditDataConfig";
    public List< SimpleStoreSaleItemConfigDataContainer > StoreSimpleSalesManifest = new List<SimpleStoreSaleItemConfigDataContainer>();
}
