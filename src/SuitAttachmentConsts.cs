/*
 * Attachment ids run from 1 to 5, with 0 marking invalid; they differ from EInventoryID's
 * attachment values 100 to 104.
 */
using UnityEngine;

public static class SuitAttachmentConsts
{
	public const int Invalid_SuitAttachmentID = 0;

	public const int Head_DetectionSlowdownID = 1;
	public const int Head_ComboMultiplierID = 2;
	public const int Shoulder_AlertJammerID = 3;
	public const int Shoulder_TimeDisruptorID = 4;
	public const int Chest_CoreInfiltratorID = 5;
}
