/*
 * Two string keys: ReviewLink is zero and StoreLink is one.
 */
using UnityEngine;

public enum EPdString
{
	ReviewLink,

	StoreLink,
}
