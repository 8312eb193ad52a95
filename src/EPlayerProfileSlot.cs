public enum EPlayerProfileSlot
{
	None,		// indicates a possible error condition.

	/// <summary>
	/// SlotDevTest is value 1, so Slot1 to Slot3 are values 2 to 4.
	/// </summary>
	SlotDevTest,
	Slot1,
	Slot2,
	Slot3,
}
