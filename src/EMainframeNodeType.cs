/*
 * Node kinds with explicit values, from None at 0 to Boss at 4.
 */
using UnityEngine;

public enum EMainframeNodeType
{
	None = 0,
	Tutorial = 1,
	Access = 2,
	Reward = 3,
	Boss = 4,
}
