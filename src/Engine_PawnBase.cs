/*
 * Abstract pawn base that adds no members to CoreMonoBehaviour.
 */
using UnityEngine;

public abstract class Engine_PawnBase : CoreMonoBehaviour
{
	#region Getters / Setters / Properties
	#endregion

	#region Member Variables
	#endregion
}
