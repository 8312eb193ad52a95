/*
 * None is zero, then five boss values are numbered one through five.
 */
using UnityEngine;

public enum EBossType 
{
	None,

	Boss1,
	Boss2,
	Boss3,
	Boss4,
	Boss5,
}
