/*
 * Abstract controller base that adds no members to CoreMonoBehaviour.
 */
using UnityEngine;

public abstract class Engine_ControllerBase : CoreMonoBehaviour
{
}
