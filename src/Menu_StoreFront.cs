/*
 * Runs the store screen: it builds a scrollable grid of items for sale from the store sales
 * manifest, shows details of the picked item and processes purchases against the player profile.
 * ShowMenu instantiates the menu prefab on first use and wires the bridge and any unassigned UI
 * references from the prefab's GameObjRefHolder. It then rebuilds the grid, resets the detail
 * panel and restyles every list item from the saved inventory. Each spawned list item is recorded
 * by inventory ID in one of two mapper lists and reports clicks to
 * OnAllItemStoreScrollListItemSelected. That handler stores the clicked item as the target for
 * BuySelectedItemInAllList. Update polls the profile's money every frame and rewrites the money
 * label only when the value changes.
 */
using UnityEngine;
using System.Collections;

public class Menu_StoreFront : CoreMonoBehaviour
{
	/// <summary>
	/// Prefab for the whole menu. If empty, CreateMenu looks it up through MenuPrefabRefHolder and
	/// keeps it.
	/// </summary>
	public GameObject Menu_Prefab;
	/// <summary>
	/// Spawned menu instance, null until the first ShowMenu. CloseMenu only deactivates it, and
	/// later shows reuse it.
	/// </summary>
	public GameObject Menu_Root;

    // item lookup
    public UIScrollView Scroll_SelectedItemInfo;
    public UILabel Label_Dyn_SelectedItemInfo;
    public UILabel Label_Dyn_InventoryItemName;
    public UILabel Label_Dyn_InventoryItemPrice;
    public UILabel Label_MoneyDisplay;
    /// <summary>
    /// Last money value written to the label. Starting at -1 differs from any non-negative balance,
    /// so the first Update refreshes the label.
    /// </summary>
    int CachedMoney = -1;

    public UIGrid AllItemsScrollGrid;
    public UICenterOnChild CenterOnChild_AllItemsScroll;

    /// <summary>
    /// While false, PopulateAllListItemsStoreInventory destroys the grid's children and empties the
    /// mappers before spawning. If true, new items would be added beside the existing ones.
    /// </summary>
    bool DisableBrutalAllListItemRepopulation = false;
    /// <summary>
    /// Placeholder shown in the detail label each time the menu opens, before any item is picked.
    /// </summary>
    string DefaultInfoTextPanelString = "Select An Item to View";

    /// <summary>
    /// Pairs a sale entry's inventory ID with its spawned list object and Control_Store_ListItem,
    /// so SetupInventoryUnlockState can restyle each entry from saved data.
    /// </summary>
    public class ItemIDToUIListObject
    {
        public ItemIDToUIListObject(EInventoryID invID, SimpleStoreSaleItemConfigDataContainer inSaleDataContainer,GameObject listobj, Control_Store_ListItem storeli)
        {
            InvItemID = invID;
            SaleDataContainer = inSaleDataContainer;
            ListObject = listobj;
            StoreLI = storeli;
        }

        /// <summary>
        /// Sets the list item's OnStoreItemSelected delegate to null, removing every handler on it,
        /// then drops the object references. InvItemID is left as is.
        /// </summary>
        public void ClearRefs()
        {
            SaleDataContainer = null;
            ListObject = null;

            if (StoreLI != null)
            {
                StoreLI.OnStoreItemSelected = null;
            }

            StoreLI = null;
        }

        public EInventoryID InvItemID;
        public SimpleStoreSaleItemConfigDataContainer SaleDataContainer;
        public GameObject ListObject;
        public Control_Store_ListItem StoreLI;
    }

    // mappers
    System.Collections.Generic.List<ItemIDToUIListObject> ProgramMapper = new System.Collections.Generic.List<ItemIDToUIListObject>();
    System.Collections.Generic.List<ItemIDToUIListObject> AttachmentMapper = new System.Collections.Generic.List<ItemIDToUIListObject>();

    /// <summary>
    /// Item most recently clicked in the grid. BuySelectedItemInAllList acts on it, and a rebuild
    /// resets it to null.
    /// </summary>
    public Control_Store_ListItem LastSelectedStoreControlItem;

    /// <summary>
    /// First spawned object of each group since the last clear, used as the target by the
    /// CenterOnFirst methods.
    /// </summary>
    GameObject FirstProgramInList = null;
    GameObject FirstAttachmentInList = null;

    // functionality

    void Update()
    {
        // Polled every frame. If the label is missing, CachedMoney isn't updated, so the
        // comparison is repeated on each later frame.
        int newMoney = HACK_ProfileManagerSingleton.Instance.GetMoney();
        if (newMoney != CachedMoney && Label_MoneyDisplay != null)
        {
            Label_MoneyDisplay.text = newMoney.ToString();
            CachedMoney = newMoney;
        }
    }

    void SetupInventoryUnlockState()
    {
        // Without a loaded profile, list items keep the visuals they were spawned with.
        if (HACK_ProfileManagerSingleton.Instance.IsProfileLoaded())
        {
            PlayerInventorySavedData playerData;
            HACK_ProfileManagerSingleton.Instance.GetPlayerInventoryDataForSignedInPlayer(out playerData);

            foreach (ItemIDToUIListObject item in ProgramMapper)
            {
                InventorySavedDataBase gottenData;
                // Each item's saved record is looked up by inventory ID, and the list item picks
                // its visual state from the sale data, that record and the profile.
                playerData.GetInventorySavedDataForID(item.InvItemID, out gottenData);
                item.StoreLI.SetVisualStateSimpleStoreSaleItem(item.SaleDataContainer, gottenData, HACK_ProfileManagerSingleton.Instance);
            }

            foreach (ItemIDToUIListObject item in AttachmentMapper)
            {
                InventorySavedDataBase gottenData;
                playerData.GetInventorySavedDataForID(item.InvItemID, out gottenData);
                item.StoreLI.SetVisualStateSimpleStoreSaleItem(item.SaleDataContainer, gottenData, HACK_ProfileManagerSingleton.Instance);
            }

            // Reposition lays the grid out again after restyling. RestrictWithinBounds(true) snaps
            // the detail scroll view back inside its bounds immediately.
            AllItemsScrollGrid.Reposition();
            Scroll_SelectedItemInfo.RestrictWithinBounds(true);
        }
    }

    public void ShowMenu()
    {
        // Captured before CreateMenu so any freshly created panels are moved up from the depth
        // that was free when the menu was requested.
        int depth = UIPanel.nextUnusedDepth;
        if (Menu_Root == null)
        {
            CreateMenu();
        }

        // Activation runs on every show. The rest of ShowMenu needs CreateMenu to have produced
        // Menu_Root.
        NGUITools.SetActive(Menu_Root, true);

        // Link to bridge
        LinkToBridge();

        // Link to elements
        LinkToMenuElements();

        // Move to front
        NGUIHelpers.MovePanelHierarchyToFront(Menu_Root, depth);

        // Populate the list
        PopulateAllListItemsStoreInventory();

        // Reset the sliders
        Label_Dyn_SelectedItemInfo.text = DefaultInfoTextPanelString;
        // ResetPosition returns the detail scroll view to its start, so the placeholder text shows
        // from the top.
        Scroll_SelectedItemInfo.ResetPosition();

        // Reset the grid for the all list
        AllItemsScrollGrid.Reposition();

        // Restyling comes after population because it walks the mapper lists that
        // PopulateAllListItemsStoreInventory has just refilled.
        SetupInventoryUnlockState();

        // Analytics
        ManagerAnalyticsSystem.GetManager().LogEvent(EAnalyticEvent.ShowStoreMenu);
    }

    public void CloseMenu()
    {
        // Only deactivates the instance. Its spawned grid items stay until the next ShowMenu
        // destroys and rebuilds them.
        NGUITools.SetActive(Menu_Root.gameObject, false);
    }

    protected void CreateMenu()
    {
        if (Menu_Root == null)
        {
            // Look for a specified prefab for this instance
            if (Menu_Prefab == null)
            {
                // Look for a prefab ref holder object, otherwise return true at the bottom and spawn a default prefab
                MenuPrefabRefHolder menuPrefabRef = GameObject.FindObjectOfType(typeof(MenuPrefabRefHolder)) as MenuPrefabRefHolder;
                GameObject foundPrefab = null;
                // GetMenuPrefabForMenu reports success through its return value and hands the
                // prefab back in foundPrefab.
                if (menuPrefabRef.GetMenuPrefabForMenu(EMenuType.StoreFront, out foundPrefab, true))
                {
                    Menu_Prefab = foundPrefab;
                }
                else
                {
                    Debug.LogError("Failed to find menu prefab for menu type:" + EMenuType.StoreFront);
                }
            }

            if (Menu_Prefab != null)
            {
                // Add menu to main scene hierarchy
                UIRoot uiTran = NGUIHelpers.GetFirstUIRoot();
                // Instantiates the prefab as a child of the first UIRoot in the scene.
                Menu_Root = NGUITools.AddChild(uiTran.gameObject, Menu_Prefab);
            }
        }
    }

    void LinkToBridge()
    {
        // The bridge found under "bridge.to.menu" gets a back reference, so its UI callbacks reach
        // this component.
        GameObjRefHolder objRef = Menu_Root.GetComponent<GameObjRefHolder>();

        Menu_StoreFront_Bridge menuBridge = objRef.GetComponentFromRefGameObject<Menu_StoreFront_Bridge>("bridge.to.menu");
        menuBridge.MenuLogic = this;
    }

    protected void LinkToMenuElements()
    {
        // Each reference is fetched from the holder only when it is still null. Inspector
        // assignments take precedence, and later shows skip fields already filled.
        GameObjRefHolder objRef = Menu_Root.GetComponent<GameObjRefHolder>();

        if (Label_Dyn_SelectedItemInfo == null)
        {
            Label_Dyn_SelectedItemInfo = objRef.GetComponentFromRefGameObject<UILabel>("label.dyn.selected.item.description");
        }

    	if (Scroll_SelectedItemInfo == null)
    	{
    		Scroll_SelectedItemInfo = objRef.GetComponentFromRefGameObject<UIScrollView>("scrollview.selected.item.description");
    	}
        if (Label_Dyn_InventoryItemName == null)
    	{
    		Label_Dyn_InventoryItemName = objRef.GetComponentFromRefGameObject<UILabel>("label.dyn.inventory.item.name");
    	}

    	if (Label_Dyn_InventoryItemPrice == null)
    	{
    		Label_Dyn_InventoryItemPrice = objRef.GetComponentFromRefGameObject<UILabel>("label.dyn.inventory.item.price");
    	}

    	if (Label_MoneyDisplay == null)
    	{
    		Label_MoneyDisplay = objRef.GetComponentFromRefGameObject<UILabel>("label.money.display.amount");
    	}

        if (AllItemsScrollGrid == null)
        {
            AllItemsScrollGrid = objRef.GetComponentFromRefGameObject<UIGrid>("grid.all.store.items");
        }

        if (CenterOnChild_AllItemsScroll == null)
        {
            CenterOnChild_AllItemsScroll = objRef.GetComponentFromRefGameObject<UICenterOnChild>("panel.all.store.items");
        }
    }

    public GameObject GetMenuRoot()
    {
        return Menu_Root;
    }

    // database population stuff
    protected void PopulateAllListItemsStoreInventory()
    {
        // get the list prefab
        GameObjRefHolder menuGoRef = Menu_Root.GetComponent<GameObjRefHolder>();
        GameObject storeListItemPrefab = null;
        // The per-item prefab comes from the menu's reference holder under this key and is fetched
        // again on every population.
        menuGoRef.GetReferenceFromStringKey("prefab.store.item.scroll.container", ref storeListItemPrefab, true);

        // clear the list based on the DisableBrutalAllListItemRepopulation property
        if (!DisableBrutalAllListItemRepopulation)
        {
            // The grid's children are destroyed first. Clearing the mappers then also detaches the
            // selection delegates on those list items.
            NGUIHelpers.DestroyAllChildren(AllItemsScrollGrid.gameObject, true);

            // clear the mappers
            ClearMappers();

            // clear the cached pointer into the list for "center on item"
            ClearCachedPointersIntoList();
        }

        // for sale items in the sale item database/manifest add the item to program or attachment
        foreach (SimpleStoreSaleItemConfigDataContainer item in HACK_StoreSalesConfigData.PrefabInstance.StoreSimpleSalesManifest)
        {
            // Entries that are null or carry an INVALID ID are logged and skipped in both passes.
            if (item != null && item.InvID != EInventoryID.INVALID)
            {
                // The first pass spawns only Programs entries, so every program is added to the
                // grid before any other category.
                if (item.StoreCategoryID == EStoreCategory.Programs)
                {
                    // check the config data is valid to avoid null ref issues if the store sales manifest has a typo
                    UnifiedInventoryConfigDataContainer invItemConfig;
                    // An entry whose ID has no inventory config data is logged and never spawned.
                    if (HACK_UnifiedInventoryConfigData.PrefabInstance.GetInventoryConfigData(item.InvID, out invItemConfig))
                    {
                        if (item.StoreCategoryID == EStoreCategory.Programs)
                        {
                            PopulateSingleUseProgramInventory(item, storeListItemPrefab);
                        }
                        else if (item.StoreCategoryID == EStoreCategory.SuitAttachments)
                        {
                            PopulateAttachmentStoreInventory(item, storeListItemPrefab);
                        }
                        else
                        {
                            PopulateSingleUseProgramInventory(item, storeListItemPrefab);
                        }
                    }
                    else
                    {
                        Debug.LogWarning("Unable to find inventory config data for item with inv id:" + item.InvID);
                    }
                }
            }
            else
            {
                Debug.LogWarning("Null sales data entry or sale data with invalid inventory ID specified");
            }
        }

        // place the attachments afterwards
        foreach (SimpleStoreSaleItemConfigDataContainer item in HACK_StoreSalesConfigData.PrefabInstance.StoreSimpleSalesManifest)
        {
            if (item != null && item.InvID != EInventoryID.INVALID)
            {
                // The second pass takes every non-program entry. SuitAttachments go to the
                // attachment mapper, and any other category goes through the program path into
                // ProgramMapper. For example, a manifest of attachment A, program P and other O
                // spawns in the order P, A, O, giving ProgramMapper [P, O] and AttachmentMapper
                // [A].
                if (item.StoreCategoryID != EStoreCategory.Programs)
                {
                    // check the config data is valid to avoid null ref issues if the store sales manifest has a typo
                    UnifiedInventoryConfigDataContainer invItemConfig;
                    if (HACK_UnifiedInventoryConfigData.PrefabInstance.GetInventoryConfigData(item.InvID, out invItemConfig))
                    {
                        if (item.StoreCategoryID == EStoreCategory.Programs)
                        {
                            PopulateSingleUseProgramInventory(item, storeListItemPrefab);
                        }
                        else if (item.StoreCategoryID == EStoreCategory.SuitAttachments)
                        {
                            PopulateAttachmentStoreInventory(item, storeListItemPrefab);
                        }
                        else
                        {
                            PopulateSingleUseProgramInventory(item, storeListItemPrefab);
                        }
                    }
                    else
                    {
                        Debug.LogWarning("Unable to find inventory config data for item with inv id:" + item.InvID);
                    }
                }
            }
            else
            {
                Debug.LogWarning("Null sales data entry or sale data with invalid inventory ID specified");
            }
        }
    }

    protected void ClearMappers()
    {
        // ClearRefs runs before List.Clear, so the list items stop holding this store's callback.
        for (int i = 0; i < ProgramMapper.Count; ++i)
        {
            ProgramMapper[i].ClearRefs();
        }
        ProgramMapper.Clear();

        for (int i = 0; i < AttachmentMapper.Count; ++i)
        {
            AttachmentMapper[i].ClearRefs();
        }
        AttachmentMapper.Clear();
    }

    protected void ClearCachedPointersIntoList()
    {
        // Clearing the selection keeps a later purchase from targeting an item of the destroyed
        // grid.
        FirstProgramInList = null;
        FirstAttachmentInList = null;
        LastSelectedStoreControlItem = null;
    }

    void PopulateSingleUseProgramInventory(SimpleStoreSaleItemConfigDataContainer saleItem, GameObject listPrefabToUse)
    {
        if (saleItem != null && saleItem.InvID != EInventoryID.INVALID)
        {
            // add an item to the grid
            GameObject newListItem = NGUITools.AddChild(AllItemsScrollGrid.gameObject, listPrefabToUse);
            Control_Store_ListItem storeControlItem = newListItem.GetComponent<Control_Store_ListItem>();

            storeControlItem.StoreItemData = saleItem;

            // Every spawned item reports clicks to OnAllItemStoreScrollListItemSelected.
            storeControlItem.OnStoreItemSelected += OnAllItemStoreScrollListItemSelected;

            // cache the first item in the list, for "center on this"
            if (FirstProgramInList == null)
            {
                FirstProgramInList = newListItem;
            }

            // cache the items into something that will work with lists by inv id
            ItemIDToUIListObject mapperItem = new ItemIDToUIListObject(saleItem.InvID, saleItem, newListItem, storeControlItem);
            
            // Entries are appended in spawn order, which SetupInventoryUnlockState later iterates.
            ProgramMapper.Add(mapperItem);
        }
        else
        {
            Debug.LogWarning("Tried to add store item to program category that's null or invalid inv ID");
        }
    }

    void PopulateAttachmentStoreInventory(SimpleStoreSaleItemConfigDataContainer saleItem, GameObject listPrefabToUse)
    {
        if (saleItem != null && saleItem.InvID != EInventoryID.INVALID)
        {
                // add an item to the grid
                GameObject newListItem = NGUITools.AddChild(AllItemsScrollGrid.gameObject, listPrefabToUse);
                Control_Store_ListItem storeControlItem = newListItem.GetComponent<Control_Store_ListItem>();
                storeControlItem.StoreItemData = saleItem;

                storeControlItem.OnStoreItemSelected += OnAllItemStoreScrollListItemSelected;

                // cache the first item in the list, for "center on this"
                if (FirstAttachmentInList == null)
                {
                    // Kept only for the first attachment added since the last clear.
                    FirstAttachmentInList = newListItem;
                }

                // cache the items into something that will work with lists by inv id
                ItemIDToUIListObject mapperItem = new ItemIDToUIListObject(saleItem.InvID, saleItem, newListItem, storeControlItem);
                // Attachment entries are restyled in their own loop in SetupInventoryUnlockState.
                AttachmentMapper.Add(mapperItem);
        }
        else
        {
            Debug.LogWarning("Tried to add store item to attachment category that's null or invalid inv ID");
        }
    }

    // Item Grouping and Display functions
    public void CenterOnFirstProgram()
    {
        // UICenterOnChild is enabled only for this move, and the onFinished delegate disables it
        // again once centering completes.
        CenterOnChild_AllItemsScroll.enabled = true;
        // Needs at least one program spawned since the last clear, because FirstProgramInList
        // stays null until one is added.
        CenterOnChild_AllItemsScroll.CenterOn(FirstProgramInList.transform);
        CenterOnChild_AllItemsScroll.onFinished = delegate() { CenterOnChild_AllItemsScroll.enabled = false; };
    }

    public void CenterOnFirstAttachment()
    {
        CenterOnChild_AllItemsScroll.enabled = true;
        // Needs at least one SuitAttachments item spawned since the last clear.
        CenterOnChild_AllItemsScroll.CenterOn(FirstAttachmentInList.transform);
        CenterOnChild_AllItemsScroll.onFinished = delegate() { CenterOnChild_AllItemsScroll.enabled = false; };
    }

    public void OpenInventoryMenu()
    {
        // Checks the active scene by name. In any other scene the call only logs a warning.
        if (Application.loadedLevelName == "MainframeSelectionScene")
        {
            StartCoroutine("OpenInventoryMenuInMainframeSceneAfterOneFrame");
        }
        else
        {
            Debug.LogWarning("Doesn't support opening the inventory menu from the store page in non MainframeSelectionScene scenes");
        }
    }

    IEnumerator OpenInventoryMenuInMainframeSceneAfterOneFrame()
    {
        // Waits one frame, then closes the store and asks the scene's MainframeMenuController to
        // open the inventory.
        yield return null;

        Debug.Log("No inventory menu yet");

        // Close the menu as opening the inventory menu from the store front currently leaves the inventory menu behind the store menu
        this.CloseMenu();


        // Expects a MainframeMenuController in the scene and finds it by type on each call.
        MainframeMenuController menucontroller = GameObject.FindObjectOfType(typeof(MainframeMenuController)) as MainframeMenuController;
        menucontroller.OpenInventoryMenu();
    }

    /// <summary>
    /// Both overloads get the Control_Store_ListItem from
    /// GameObjectHelpers.FindParentGameObjectComponent. This one first casts the EZGUI list object
    /// to IUIObject to reach its GameObject.
    /// </summary>
    Control_Store_ListItem FindStoreControl(EZGUI.IUIListObject obj)
    {
        return GameObjectHelpers.FindParentGameObjectComponent<Control_Store_ListItem>((obj as EZGUI.IUIObject).gameObject);
    }
    Control_Store_ListItem FindStoreControl(GameObject obj)
    {
        return GameObjectHelpers.FindParentGameObjectComponent<Control_Store_ListItem>(obj);
    }

    public void BuySelectedItemInAllList()
    {
        // With nothing selected, the call does nothing.
        if (LastSelectedStoreControlItem != null)
        {
            if (LastSelectedStoreControlItem.StoreItemData is SimpleStoreSaleItemConfigDataContainer)
            {
                SimpleStoreSaleItemConfigDataContainer salesContainer = LastSelectedStoreControlItem.StoreItemData as SimpleStoreSaleItemConfigDataContainer;

                EStorePurchaseResult res;
                // TryProcessStorePurchaseTransaction reports its outcome in res, which picks the
                // popup or analytics branch below.
                StoreTransactionHelper.TryProcessStorePurchaseTransaction(salesContainer, HACK_ProfileManagerSingleton.Instance, out res, false);

                // show popup dialog
                if (res == EStorePurchaseResult.FailNotEnoughMoney)
                {
                    // Not enough money and a locked item each get an OK popup. For the locked
                    // case, the item's locked description comes from GetLockedMessageForSaleItem.
                    HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsOK(null, "Not Enough Bytes For Purchase", "You Do Not Have Enough Bytes For This Purchase", null, true, true);
                }
                else if (res == EStorePurchaseResult.FailItemNotUnlocked)
                {
                    HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsOK(null, "Item Locked", GetLockedMessageForSaleItem(salesContainer), null, true, true);
                }
                else if (res == EStorePurchaseResult.FailPlayerOwnsTooManyInvCharges)
                {
                }
                else if (res == EStorePurchaseResult.SuccessfulPurchase)
                {
                    // analytics
                    System.Collections.Generic.Dictionary<string, string> paramsForEvent = new System.Collections.Generic.Dictionary<string, string>();
                    // Only a successful purchase logs analytics, with the inventory ID's enum name
                    // as the PurchaseItem parameter.
                    paramsForEvent.Add("PurchaseItem",salesContainer.InvID.ToString());
                    ManagerAnalyticsSystem.GetManager().LogEventWithParams(EAnalyticEvent.PlayerMadeStorePurchase, paramsForEvent);
                }

                bool isUnlocked;
                int numAvailable;
                // Whatever the result, the owned count is read back from the profile and pushed to
                // the selected list item. It shows a new count after a purchase and the old one
                // after a failure.
                HACK_ProfileManagerSingleton.Instance.GetInventoryUnlockAndCharges(salesContainer.InvID, out isUnlocked, out numAvailable);

                LastSelectedStoreControlItem.UpdatePlayerOwnedCountForInvItem(numAvailable);
            }
            else
            {
                Debug.LogWarning("Unknown StoreItemData type is " + LastSelectedStoreControlItem.StoreItemData);
            }
        }
    }

    string GetLockedMessageForSaleItem(SimpleStoreSaleItemConfigDataContainer saleData)
    {
        // Returned when saleData is null or its ID has no inventory config data.
        string msg = "Unknown sale Data";

        UnifiedInventoryConfigDataContainer invConfig;
        if (saleData != null && HACK_UnifiedInventoryConfigData.PrefabInstance.GetInventoryConfigData(saleData.InvID, out invConfig))
        {
            msg = invConfig.InvLockedItemDescription.ResolveToString();
        }

        return msg;
    }

    public void OnAllItemStoreScrollListItemSelected(Control_Store_ListItem listItem)
    {
        // A null item is ignored.
        if (listItem != null)
        {
            Control_Store_ListItem storeControlItem = listItem;
            if (storeControlItem != null)
            {
                // The selection is recorded before the data-type check, so an item with unknown
                // data still becomes the purchase target.
                SetLastSelectedStoreControlItem(storeControlItem);
            }
            if (storeControlItem.StoreItemData is SimpleStoreSaleItemConfigDataContainer)
            {
                SimpleStoreSaleItemConfigDataContainer saleData = storeControlItem.StoreItemData as SimpleStoreSaleItemConfigDataContainer;
                UnifiedInventoryConfigDataContainer invConfig;
                // on store item selected
                if (HACK_UnifiedInventoryConfigData.PrefabInstance.GetInventoryConfigData(saleData.InvID, out invConfig))
                {
                    // clear the unviewed "new item" highlight in the profile if there is one
                    if (HACK_ProfileManagerSingleton.Instance.IsItemHighlightedInStore(saleData.InvID))
                    {
                        HACK_ProfileManagerSingleton.Instance.RemoveItemHighlightInStore(saleData.InvID);
                        storeControlItem.SetViewedInStore();
                        
                    }

                    // update item name, item price in the text labels
                    Label_Dyn_InventoryItemName.text = invConfig.InvName.ResolveToString();
                    // The label shows the price number as plain text from SalePrice.ToString.
                    Label_Dyn_InventoryItemPrice.text = saleData.SalePrice.ToString();

                    // set player unlock state
                    bool isUnlocked;
                    int numAvailable;
                    // The unlock flag picks between the unlocked and locked description texts
                    // below.
                    HACK_ProfileManagerSingleton.Instance.GetInventoryUnlockAndCharges(saleData.InvID, out isUnlocked, out numAvailable);
                    
                    if (isUnlocked)
                    {
                        // SetNewItemInfoText also returns the detail scroll view to its start for
                        // the new text.
                        SetNewItemInfoText(invConfig.InvUnlockedItemDescription.ResolveToString(),true);
                    }
                    else
                    {
                        SetNewItemInfoText(invConfig.InvLockedItemDescription.ResolveToString(), true);
                    }


                }
                else
                {
                    Debug.LogWarning("Unable to find inventory config data for item with inv id:" + saleData.InvID);
                }
                
            }
            else
            {
                Debug.LogWarning("Unknown StoreItemData type is " + storeControlItem.StoreItemData);
            }
        }
    }

    protected void SetLastSelectedStoreControlItem(Control_Store_ListItem newSelected)
    {
        // Only stores the reference. The list item's visuals are not changed here.
        LastSelectedStoreControlItem = newSelected;
    }

    protected void SetNewItemInfoText(string newText, bool resetSliderPos)
    {
    	// Each step is skipped when its reference is null. Whenever the scroll view is present, it
    	// is returned to its start.
    	if (Label_Dyn_SelectedItemInfo != null)
    	{
    		Label_Dyn_SelectedItemInfo.text = newText;
    	}
    	if (Scroll_SelectedItemInfo != null)
    	{
    		Scroll_SelectedItemInfo.ResetPosition();
    	}
    }
}
