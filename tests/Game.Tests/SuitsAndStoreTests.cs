/*
 * Tests build a slot 1 profile by calling the game's own profile and inventory methods, then
 * either open the suit or store screen from the map's navigator and click through it, or call the
 * suit and store rules directly. Screen registers a setup scene that builds and saves the profile
 * and then loads the map, so the click script runs on the saved profile. Profile and Give act on
 * the profile singleton, so a run has to be started before them in each test. Results are read
 * from label texts, log lines, the suit config, or the store's result code.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 22-24: the suit, inventory and store screens opened from the map's navigator, on profiles made by the game's
// own calls; the slot, attach and store rules.
public class SuitsAndStoreTests : IDisposable
{
    /// <summary>
    /// Click-command prefixes; an index in brackets after Item picks one of the repeated list item
    /// clones.
    /// </summary>
    private const string Inv = "click UI Root/InventoryAndSuits(Clone)/";
    private const string Item = Inv + "Items/Grid/InventoryAttachListItem(Clone)/EquipButton";
    private const string Store = "click UI Root/StoreFront(Clone)/";
    /// <summary>
    /// Each test gets its own PlayerRun, and with it its own prefs folder, which Dispose deletes.
    /// </summary>
    private readonly PlayerRun Run = new PlayerRun();

    // As in a new app, the online system is made on the first achievement (the game keeps its manager in a static).
    public SuitsAndStoreTests()
    {
        // The field is private and static, so reflection is used to set it to null, and each test
        // starts with no online system left over from an earlier one.
        typeof(ManagerOnlineSystem).GetField("SingletonInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    public void Dispose()
    {
        Run.Dispose();
    }

    // Signs into slot 1 with the Bytes and the suit at the level given.
    private static ProfileManager Profile(int money, ESuitType suit, uint level)
    {
        ProfileManager profile = HACK_ProfileManagerSingleton.Instance;
        // The slot is loaded before the money and suit are added, so that they land on the
        // signed-in profile.
        profile.HACK_LoadSlot1();
        profile.DebugGiveMoney(money);
        PlayerInventorySavedData inventory;
        profile.GetPlayerInventoryDataForSignedInPlayer(out inventory);
        // The suit is created and unlocked, and its unlocked level is set, so slots that depend on
        // the level follow the value given.
        inventory.CreateAndUnlockSuitType(suit).LastSuitLevelUnlocked = level;
        return profile;
    }

    // Gives the signed-in player the items with the charges, unlocked or not.
    private static void Give(bool unlocked, int charges, params EInventoryID[] items)
    {
        PlayerInventorySavedData inventory;
        HACK_ProfileManagerSingleton.Instance.GetPlayerInventoryDataForSignedInPlayer(out inventory);
        foreach (EInventoryID item in items)
        {
            int applied;
            // A locked item still gets its charges, which lets the tests check that the lock alone
            // refuses it.
            if (unlocked)
            {
                inventory.UnlockInventoryItem(item);
            }
            inventory.ModifyInventoryItemChargeCount(item, charges, out applied);
        }
    }

    // The map on such a profile, saved first, with the navigator's button clicked, then the script.
    private string Screen(string button, string script, int money, ESuitType suit, uint level, params EInventoryID[] items)
    {
        // Every call replaces the same setup, and Run.Run starts that scene, so the setup builds
        // the profile, saves it and loads the map before the script runs; "frames 1" lets the map
        // appear before the navigator button is clicked.
        Scenes.Setups["PreparedProfile"] = () =>
        {
            ProfileManager profile = Profile(money, suit, level);
            Give(true, 1, items);
            profile.SaveSignedInProfile(true);
            Application.LoadLevel("MainframeSelectionScene");
        };
        return Run.Run("PreparedProfile", "frames 1\nclick UI Root/MainframeNavigator(Clone)/" + button + "\n" + script);
    }

    private static string Text(string path)
    {
        return Host.FindByPath(path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void EachSuitCanBeChosenAndALockedOneShowsItsInfoInstead()
    {
        const string suitLabel = "UI Root/MainframeNavigator(Clone)/EquippedSuit";
        // Only Guardian is created here, so clicking Juggernaut opens the locked popup and leaves
        // the equipped label at Default.
        Screen("InventoryButton", Inv + "JuggernautSuit", 0, ESuitType.ST_Guardian, 1);
        Assert.Equal("The Juggernaut Suit is locked.", Text("UI Root/ThreeButtonPopup(Clone)/ScrollText/Body"));
        Assert.Equal("Default", Text(suitLabel));
        string output = Run.Then(Inv + "GuardianSuit");
        // The level shown comes from the level 1 that Profile gave the suit.
        Assert.Equal("Guardian (Lv.1)", Text(suitLabel));
        Assert.Contains("OnlineSystemEmpty UnlockAchievement: EquipPowerSuitGuardian", output);
        Run.Then(Inv + "DefaultSuit");
        Assert.Equal("Default", Text(suitLabel));
    }

    [Fact]
    public void AttachmentsAndAProgramEquippedAndOneUnequippedAreInTheProfileAfterARestart()
    {
        // The four given items are equipped in order into the program, head, shoulder and chest
        // slots of a level 7 Juggernaut, the shoulder is then cleared, and quit ends the run.
        string output = Screen("InventoryButton", Inv + "JuggernautSuit\n" + Item + "[1]\n" + Item + "[2]\n" + Item + "[3]\n" + Item + "[4]\n"
            + Inv + "ShoulderSlot/ClearButton\nquit", 0, ESuitType.ST_Juggernaut, 7, EInventoryID.Program_PulseSpark,
            EInventoryID.Attachment_Head_ComboMultiplier, EInventoryID.Attachment_Shoulder_TimeDisruptor, EInventoryID.Attachment_Chest_CoreInfiltrator);
        foreach (string slot in new[] { "Program", "Head", "Shoulder", "Chest" })
        {
            Assert.Contains("OnlineSystemEmpty UnlockAchievement: EquipAttachment" + slot + "Any", output);
        }
        // A new run on the map loads the profile again from the prefs file, so these asserts show
        // what was saved: Juggernaut, three attachments, and an empty shoulder.
        Run.Run("MainframeSelectionScene", "frames 1");
        PlayerSuitTypeSetupInfo suit = UnityEngine.Object.FindObjectOfType<MainframeMenuController>().CurrentPlayerSuitConfig;
        Assert.Equal(ESuitType.ST_Juggernaut, suit.EquippedSuit);
        Assert.Equal(EInventoryID.Program_PulseSpark, suit.ProgramAttachment.SA_UnifiedInvID);
        Assert.Equal(EInventoryID.Attachment_Head_ComboMultiplier, suit.HeadAttachment.SA_UnifiedInvID);
        Assert.Null(suit.ShoulderAttachment);
        Assert.Equal(EInventoryID.Attachment_Chest_CoreInfiltrator, suit.ChestAttachment.SA_UnifiedInvID);
    }

    [Fact]
    public void AnItemIsBoughtWithEnoughBytesAndRefusedWithTooFewOrWhenLocked()
    {
        const string spark = "UI Root/StoreFront(Clone)/AllItems/Grid/StoreListItem(Clone)";
        // The profile has 50 Bytes and one charge of the item, so the first buy leaves 17 Bytes
        // and raises the owned count from 1 to 2.
        Screen("StoreButton", "click " + spark + "[1]\n" + Store + "BuyButton", 50, ESuitType.ST_Default, 1, EInventoryID.Program_ElectricSpark);
        Assert.Equal("17", Text("UI Root/StoreFront(Clone)/MoneyDisplay"));
        Assert.Equal("2 Owned", Text(spark + "/OwnedCount"));
        // The second buy on 17 Bytes is refused, and the second list item is locked; "labels"
        // prints the popup's Title and Body.
        string output = Run.Then(Store + "BuyButton\nlabels\nclick " + spark + "[2]\n" + Store + "BuyButton\nlabels");
        Assert.Contains("Title: Not Enough Bytes For Purchase", output);
        Assert.Contains("Title: Item Locked", output);
        Assert.Contains("Body: Unlocked by completing Node 1-5.", output);
        // Neither refusal changes the Bytes or the owned count.
        Assert.Equal("17", Text("UI Root/StoreFront(Clone)/MoneyDisplay"));
        Assert.Equal("2 Owned", Text(spark + "/OwnedCount"));
    }

    [Theory]
    [InlineData(ESuitType.ST_Default, 1, false, false, false)]
    [InlineData(ESuitType.ST_Guardian, 7, true, true, true)]
    public void TheSuitLevelOpensTheSlotsAnAttachmentCanGoOn(ESuitType type, uint level, bool head, bool shoulder, bool chest)
    {
        // Starts a new player on this test's prefs path, with an empty script, before the profile
        // is built by direct calls.
        Run.Run("NoScene", "");
        EInventoryID[] items = { EInventoryID.Attachment_Head_ComboMultiplier, EInventoryID.Attachment_Shoulder_AlertJammer, EInventoryID.Attachment_Chest_CoreInfiltrator };
        Profile(0, type, level);
        Give(true, 1, items);
        PlayerSuitTypeSetupInfo suit = new PlayerSuitTypeSetupInfo();
        Assert.True(suit.ChangeSuitToType(type, HACK_ProfileManagerSingleton.Instance));
        EAttachmentSlotType[] slots = { EAttachmentSlotType.Head, EAttachmentSlotType.Shoulder, EAttachmentSlotType.Chest };
        // With Default at level 1 no slot is open; with Guardian at level 7 head, shoulder and
        // chest all are, and Assert.Equal compares the sequences element by element.
        Assert.Equal(new[] { head, shoulder, chest }, slots.Select(suit.SuitSupportsAttachmentSlot));
        // Each item's config entry is looked up by its ID with First, and the attach result has to
        // follow the same per-slot pattern as the slot check.
        Assert.Equal(new[] { head, shoulder, chest }, items.Select(item => suit.TryAttachInventoryToSuit(HACK_UnifiedInventoryConfigData.PrefabInstance.InventoryConfigData.First(c => c.InvID == item))));
    }

    [Theory]
    [InlineData(EInventoryID.Attachment_Head_ComboMultiplier, false, 1, false)]
    [InlineData(EInventoryID.Attachment_Head_ComboMultiplier, true, 0, false)]
    [InlineData(EInventoryID.Attachment_Head_ComboMultiplier, true, 1, true)]
    [InlineData(EInventoryID.Program_PulseBurst, true, 0, true)]
    [InlineData(EInventoryID.Program_PulseBurst, false, 5, false)]
    public void AnItemCanBeAttachedOnceUnlockedWithTheChargesItNeeds(EInventoryID item, bool unlocked, int charges, bool available)
    {
        Run.Run("NoScene", "");
        Profile(0, ESuitType.ST_Default, 1);
        Give(unlocked, charges, item);
        // The rows show that an attachment needs both the unlock and at least one charge, while a
        // program counts as available when unlocked with zero charges and not when locked even
        // with five.
        Assert.Equal(available, new PlayerSuitTypeSetupInfo().CheckAvailability(item));
    }

    [Theory]
    [InlineData(EInventoryID.Attachment_Head_ComboMultiplier, 1, false, 0, EStorePurchaseResult.FailPlayerOwnsTooManyInvCharges)]
    [InlineData(EInventoryID.Program_PulseBurst, 0, false, 0, EStorePurchaseResult.FailItemNotUnlocked)]
    [InlineData(EInventoryID.Program_PulseBurst, 0, true, 169, EStorePurchaseResult.FailNotEnoughMoney)]
    [InlineData(EInventoryID.Program_PulseBurst, 0, true, 170, EStorePurchaseResult.SuccessfulPurchase)]
    [InlineData(EInventoryID.INVALID, 0, true, 170, EStorePurchaseResult.Failure)]
    public void TheStoreChecksTheChargesOwnedThenTheUnlockThenTheBytes(EInventoryID item, int charges, bool unlocked, int money, EStorePurchaseResult expected)
    {
        Run.Run("NoScene", "");
        ProfileManager profile = Profile(money, ESuitType.ST_Default, 1);
        Give(unlocked, charges, item);
        SimpleStoreSaleItemConfigDataContainer sale = new SimpleStoreSaleItemConfigDataContainer();
        sale.InvID = item;
        sale.SalePrice = 170;
        sale.NumToGive = 1;
        EStorePurchaseResult result;
        // The first row fails on owned charges even though the item is also locked and money is 0,
        // and the second fails on the unlock before the money, which gives the check order; 169
        // Bytes is one short of the 170 price and 170 is exactly enough.
        Assert.Equal(expected == EStorePurchaseResult.SuccessfulPurchase, StoreTransactionHelper.TryProcessStorePurchaseTransaction(sale, profile, out result, false));
        Assert.Equal(expected, result);
        bool bought = expected == EStorePurchaseResult.SuccessfulPurchase;
        // Only a successful purchase takes the money, so 170 minus 170 leaves 0, and every failure
        // leaves the money given.
        Assert.Equal(bought ? 0 : money, profile.GetMoney());
    }
}
