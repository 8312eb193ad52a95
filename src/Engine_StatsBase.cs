/*
 * Abstract stats base that adds no members to CoreMonoBehaviour.
 */
using UnityEngine;
public abstract class Engine_StatsBase : CoreMonoBehaviour 
{
}
