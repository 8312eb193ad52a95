/*
 * Read-only shop record for one single-use program: its ID, name, buy and sell prices and matching
 * EInventoryID, each set once in the constructor.
 */
using UnityEngine;

public class SingleUseProgramStaticData
{
    public readonly int SingleUseProgramID;
    public readonly int BuyPrice;
    public readonly int SellPrice;
    public readonly string ProgName;
    public readonly EInventoryID UnifiedInvID;

    public SingleUseProgramStaticData(int programID, EInventoryID unifiedID, string progName, int buyPrice, int sellPrice, bool canSell)
    {
        SingleUseProgramID = programID;
        UnifiedInvID = unifiedID;
        ProgName = progName;
        BuyPrice = buyPrice;
        SellPrice = sellPrice;
    }
}
