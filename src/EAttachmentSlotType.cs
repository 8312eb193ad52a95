public enum EAttachmentSlotType
{
	None,		// Must have 0 value to be used as the low value in a Clamp.

	// Suit attachments.
	Head,		// Must be first suit attachment value.
	/// <summary>
	/// Shoulder must stay between Head and Chest so the suit slot range stays contiguous.
	/// </summary>
	Shoulder,
	Chest,		// Must be last suit attachment value.

	// Programmable attachments.
	Program,	// Must be the only programmable attachment value.

}
