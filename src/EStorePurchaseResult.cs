public enum EStorePurchaseResult
{
	// Requires that comments be put on the successful result cases to explain them.
	// Also be careful of inserting in the middle as code support exists for this enum.

	Failure,						// Default for operation due to lack of competition or game error.

	FailInvalidNumberToBuy,			// Misses all other criterion. Default for an invalid number.

	FailItemNotUnlocked,			// Inventory type is not unlocked to player.

	FailNotEnoughMoney,				// Player does not have enough in their PlayerProfileVersion object to purchase this item.

	FailInvalidItem,

	FailPlayerOwnsTooManyInvCharges,

	FailPurchasePriceNegative,

	/// <summary>
	/// Success is pinned to 7, and the failures above it run 0 to 6 implicitly. Any inserted
	/// failure would reach 7 and duplicate this value.
	/// </summary>
	SuccessfulPurchase = 7,			// Purchase was awesome.
}
