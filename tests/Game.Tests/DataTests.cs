/*
 * Walks the static tables and prefab config instances that the map, inventory and store read, and
 * checks that they agree with each other. Every node of every mainframe table must have valid edit
 * data of the same node type, and the counts are then compared, so both missing and extra edit
 * entries fail. Every EInventoryID is checked for config, and every store sale is tied to its
 * inventory config and, for programs, to the program's static price.
 */
using System;
using Xunit;

// The data assets the map, the inventory and the store load by path (src/Resources).
public class DataTests
{
    [Fact]
    public void EveryTableNodeHasValidEditDataAndEveryInventoryItemAndSaleHasConfig()
    {
        UnityEngine.Host.Reset();
        MainframeNodeEditableData nodes = HACK_MainframeNodeEditableData.PrefabInstance;
        int tableNodes = 0;
        foreach (MainframeStaticData mainframe in MainframesStaticDataTable.Data.GetMainframesIterator())
        {
            foreach (MainframeNodeStaticData node in mainframe.GetNodeStaticDataForMainframeIterator())
            {
                NodeDataContainer data;
                Assert.True(nodes.GetNodeEditDataForMainframeNodeAsIntID(node.MainframeID, node.NodeID, out data) && data.IsValid());
                Assert.Equal(node.MainframeNodeType, data.NodeType);
                // A node is a Boss exactly when its edit data has both stories and a boss type
                // other than None. A node of any other type must lack at least one of these.
                Assert.Equal(node.MainframeNodeType == EMainframeNodeType.Boss, data.HasPreStartStory && data.HasNodeBeatenStory && data.EnemyCharacterTypeToShow != EBossType.None);
                tableNodes++;
            }
        }
        // Every table node was already found in the edit data, so equal counts mean the edit data
        // holds no node outside the tables.
        Assert.Equal(tableNodes, nodes.NodeEditData.Count);

        UnifiedInventoryConfigDataContainer item;
        foreach (EInventoryID id in Enum.GetValues(typeof(EInventoryID)))
        {
            // Only programs and suit attachments have a config; for any other ID the lookup must
            // return false.
            bool stocked = InventoryHelper.IsProgram(id) || InventoryHelper.IsSuitAttachment(id);
            Assert.Equal(stocked, HACK_UnifiedInventoryConfigData.PrefabInstance.GetInventoryConfigData(id, out item));
            // && binds tighter than ||, so the checks run only for stocked IDs. > binds tighter
            // than ==, so the last part says an item has a positive cooldown exactly when it is a
            // program.
            Assert.True(!stocked || item.MaxPlayerCanOwn >= SuitAttachmentFactory.Temp_MinChargesNeededToAttachToSuit(id) && item.IsProgram() == item.ProgramCooldownTime > 0f);
        }
        foreach (SimpleStoreSaleItemConfigDataContainer sale in HACK_StoreSalesConfigData.PrefabInstance.StoreSimpleSalesManifest)
        {
            SingleUseProgramStaticData program;
            Assert.True(HACK_UnifiedInventoryConfigData.PrefabInstance.GetInventoryConfigData(sale.InvID, out item) && sale.NumToGive > 0);
            // A sale is in the Programs category exactly when its item is a program. A program's
            // sale price must equal its static BuyPrice.
            Assert.Equal(item.IsProgram(), sale.StoreCategoryID == EStoreCategory.Programs);
            Assert.True(!item.IsProgram() || SingleUseProgramStaticDataTable.Data.GetStaticDataForProgram(sale.InvID, out program) && program.BuyPrice == sale.SalePrice);
        }
    }
}
