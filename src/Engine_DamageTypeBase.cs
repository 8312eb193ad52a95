/*
 * Abstract damage type base that adds no members to CoreMonoBehaviour.
 */
using UnityEngine;

public abstract class Engine_DamageTypeBase : CoreMonoBehaviour
{
	
}
