/*
 * Proxy with no members of its own, declared as a distinct type.
 */
using UnityEngine;

public class GameShapeUniformPreviewProxy : GameShapeProxyBase
{
}
