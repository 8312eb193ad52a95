/// <summary>
/// Runs store purchases against a player profile. A sale item must pass a chain of checks, and only
/// then are charges added and money deducted. Each failed check sets its own result code, which is
/// logged and returned through the out parameter, while the bool reports success. A separate method
/// charges money for a life reboot.
/// </summary>
public class StoreTransactionHelper
{
    /// <summary>
    /// playerProfile is read without a null test, so it must be non-null whenever the sale data
    /// passes the first check. Debug_IgnoreUnlock allows locked items to be bought.
    /// </summary>
    public static bool TryProcessStorePurchaseTransaction(SimpleStoreSaleItemConfigDataContainer saleData,
        ProfileManager playerProfile, out EStorePurchaseResult purchaseResult, bool Debug_IgnoreUnlock)
    {
        bool bool_TransactionSuccessful = false;
        // Failure is the result left when the sale data is null, names INVALID, has no inventory
        // config, or the profile is not loaded; these cases get no more specific code.
        EStorePurchaseResult res_Result = EStorePurchaseResult.Failure;

        UnifiedInventoryConfigDataContainer itemContainer;
        if (saleData != null
            && saleData.InvID != EInventoryID.INVALID
            && HACK_UnifiedInventoryConfigData.PrefabInstance.GetInventoryConfigData(saleData.InvID, out itemContainer))
        {
            // The price is checked for being non-negative before affordability, and a price equal
            // to the player's money counts as affordable.
            int MoneyPurchasePrice = saleData.SalePrice;
            int NumberInSaleToGive = saleData.NumToGive;

            if (playerProfile.IsProfileLoaded())
            {
                // Zero charges passes this check; only a negative count fails.
                if (NumberInSaleToGive >= 0)
                {
                    //Get Item of the saledata
                    InventorySavedDataBase itemInInventory;
                    if (playerProfile.GetInventoryItemSavedData(saleData.InvID, out itemInInventory))
                    {
                        // A cap of zero or below means no limit. With a cap of 5, owning 4 charges
                        // passes and owning 5 fails.
                        if ((itemContainer.MaxPlayerCanOwn <= 0) || itemInInventory.Charges < itemContainer.MaxPlayerCanOwn)
                        {
                            //check unlock state
                            if (itemInInventory.Unlocked || Debug_IgnoreUnlock)
                            {
                                //if no negative moneycosts
                                if (MoneyPurchasePrice >= 0)
                                {
                                    //check if player has enough money
                                    if (MoneyPurchasePrice <= playerProfile.GetMoney())
                                    {
                                        //Do item charge additions
                                        itemInInventory.TryAddCharge(NumberInSaleToGive);

                                        //Deduct money from player profile
                                        playerProfile.DeductMoney(MoneyPurchasePrice);

                                        //If we've made it this far it is assumed we the buy
                                        //was successful
                                        res_Result = EStorePurchaseResult.SuccessfulPurchase;
                                    }
                                    else
                                    {
                                        res_Result = EStorePurchaseResult.FailNotEnoughMoney;
                                    }
                                }
                                else
                                {
                                    res_Result = EStorePurchaseResult.FailPurchasePriceNegative;
                                }
                            }
                            else
                            {
                                res_Result = EStorePurchaseResult.FailItemNotUnlocked;
                            }
                        }
                        else
                        {
                            res_Result = EStorePurchaseResult.FailPlayerOwnsTooManyInvCharges;
                        }
                    }
                    else
                    {
                        res_Result = EStorePurchaseResult.FailInvalidItem;
                    }
                }
                else
                {
                    res_Result = EStorePurchaseResult.FailInvalidNumberToBuy;
                }
            }
        }

        // Only a successful purchase returns true; every other result is logged with its code.
        if (res_Result == EStorePurchaseResult.SuccessfulPurchase)
        {
            bool_TransactionSuccessful = true;
        }
        else
        {
            UnityEngine.Debug.Log("Store purchase transaction failed:" + res_Result);
        }

        purchaseResult = res_Result;
        return bool_TransactionSuccessful;
    }

    /// <summary>
    /// A null profile or too little money returns false without deducting anything; otherwise the
    /// result is true only if DeductMoney reports success.
    /// </summary>
    public static bool TryPurchaseLifeReboot(int rebootCost, ProfileManager playerProfile)
    {
        bool bool_ReturnValue = false;

        if (playerProfile != null && playerProfile.GetMoney() >= rebootCost)
        {
            bool deductResult = playerProfile.DeductMoney(rebootCost);
            if (deductResult)
            {
                bool_ReturnValue = true;
            }
            else
            {
                UnityEngine.Debug.LogWarning("Was not able to deduct " + rebootCost + " bytes from player for reboot, rebooting failed");
            }
        }

        return bool_ReturnValue;
    }
}
