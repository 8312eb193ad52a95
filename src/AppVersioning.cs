using System;
using UnityEngine;

/// <summary>
/// Release codes only ever rise between releases, and zero is never a real release.
/// </summary>
public static class AppVersioning
{
	public const string InvalidVersionString = "";

	// IMPORTANT --> When releasing a new version increase release code and update version string.
	public const string CurrentVersionString = "1.0.3";
	/// <summary>
	/// Must equal the newest release code constant, currently Version103ReleaseCode, whenever
	/// CurrentVersionString changes.
	/// </summary>
	public const int CurrentVersionReleaseCode = 5;
	
	// A Set of Version Release Codes
	public const int Version103ReleaseCode = 5;		// Released Nov 1, 2013
	public const int Version102ReleaseCode = 4;		// Released Oct 22, 2013
	public const int Version101ReleaseCode = 2;		// Released Oct 17, 2013
	public const int Version100ReleaseCode = 1;		// First Released on October 8, 2013

	public const int InvalidVersionCode = 0;	// This is the only reserved release code. 
												// Another two could be reserved for possible beta and QA build codes.
}
