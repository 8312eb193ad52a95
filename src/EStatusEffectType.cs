/*
 * Status effects numbered 1 to 8 explicitly, covering movement, shape handling and drops; None, at
 * 0, is the default.
 */
using UnityEngine;

public enum EStatusEffectType
{
	// This represents nothing.
	None = 0,

	PlayerMovementReversed = 1,

	PlayerMovementLockedUpDown = 2,

	PlayerMovementLockedLeftRight = 3,

	NoShapePlayerDropOntoBoard = 4,

	NoShapePlayerGrabOnBoard = 5,

	DropTimerMaxReduced = 6,
	
	DropQueueLocked = 7,

	ShapesAddedToBoard = 8,

}
