/*
 * Proxy subclass that adds a settable class type and layout type.
 */
using UnityEngine;

public class GameShapeDropQueueInterfaceProxy : GameShapeProxyBase
{
    public EShapeClassType ProxyClassType { get; set; }
    public EShapeLayoutType ProxyLayoutType { get; set; }
}
