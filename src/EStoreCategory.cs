/*
 * Store categories; All, not None, is zero and so is the default.
 */
using UnityEngine;

public enum EStoreCategory
{
	All,
	None,

	SuitAttachments,
	Programs,
}
