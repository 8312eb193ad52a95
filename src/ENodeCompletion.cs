/*
 * Two completion states; Uncompleted is zero, so it is the default.
 */
using UnityEngine;

public enum ENodeCompletion
{
	Uncompleted,
	Completed,
}
