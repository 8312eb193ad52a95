/*
 * Names a change in alert level: raise it or lower it.
 */
using UnityEngine;

public enum EAlertChangeType
{
	RaiseLevel,
	LowerLevel,
}
