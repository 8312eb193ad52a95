using UnityEngine;

public enum EStoreSaleResult
{
	// Requires that comments be put on the successful result cases to explain them.
	// Also be careful of inserting in the middle as code support exists for this enum.

	Failure,						// Default for operation due to lack of competition or game error.

	FailInvalidNumberToSell,		// Misses all other criterion. Default for an invalid number.

	FailNotEnoughItemsOfInventoryType,			// Player does not own enough items of this inventory type.

	FailInvalidItem,

	FailItemCannotBeSold,

	/// <summary>
	/// The failures run 0 to 4 implicitly, so adding another would reach 5 and duplicate
	/// SuccessfulSale.
	/// </summary>
	SuccessfulSale = 5,				// Sale was awesome.

}
