using UnityEngine;

/// <summary>
/// Zero means NotAndroid, so a provider left at its default reports no Android store.
/// </summary>
public enum EAndroidStoreProvider
{
	NotAndroid,		// Must stay the first value.

	GooglePlay,
	AmazonAppStore,
}
