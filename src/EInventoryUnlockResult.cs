/// <summary>
/// Failure is zero, so an unset result reads as failure. Only NewInventoryUnlocked changes the
/// inventory.
/// </summary>
public enum EInventoryUnlockResult
{
	Failure,
					// No inventory changes were detected
					// Returned in the following cases only:
					// - NULL inventory item data
					// - invalid inventory ID

	NewInventoryUnlocked,
					// Positive Result
					// Inventory item was unlocked and increased the PPV data.

	InventoryAlreadyUnlocked
					// No inventory changes were detected
					// Player already has the inventory item unlocked.
}
