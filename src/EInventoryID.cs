using System;

public enum EInventoryID
{
	/// <summary>
	/// Attachments use the 100s, programs the 500s, and suits count up from 1000 in steps of 20.
	/// Keep these ranges apart.
	/// </summary>
	INVALID = 0,
	
	// Suit Attachments
	Attachment_Head_DetectionSlowdown = 100,
	Attachment_Head_ComboMultiplier = 101,
	Attachment_Shoulder_AlertJammer = 102,
	Attachment_Shoulder_TimeDisruptor = 103,
	Attachment_Chest_CoreInfiltrator = 104,

	// Single Use Programs
	Program_ElectricSpark = 501,
	Program_ElectricBurst = 502,
	Program_PulseSpark = 503,
	Program_ElectricStorm = 504,
	Program_PulseBurst = 505,

	// Suit Types
	Suit_Default = 1000,							// Always need to start at 1000 because of old hacked in display code has these base IDs polluted everywhere.
	Suit_Juggernaut = Suit_Default + 20,			// Always 1020
	Suit_Guardian = Suit_Default + 40,				// Always 1040

}
