/*
 * Abstract attachment component base that adds no members to CoreMonoBehaviour.
 */
using UnityEngine;
[AddComponentMenu("Scripts/Core Classes/CoreAttachment")]
public abstract class CoreAttachment : CoreMonoBehaviour 
{
}
