/*
 * Abstract controller component base that adds no members to CoreMonoBehaviour.
 */
using UnityEngine;
[AddComponentMenu("Scripts/Core Classes/CoreController")]
public abstract class CoreController : CoreMonoBehaviour
{
}
