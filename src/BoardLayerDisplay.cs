/*
 * Per-layer display settings, with slot and shape proxies both shown by default.
 */
using UnityEngine;

public class BoardLayerDisplay
{
    public bool ShowSlotProxies;
    public bool ShowShapeProxies;
    public int LayerID;

    public BoardLayerDisplay(int inlayer)
    {
        ShowSlotProxies = true;
        ShowShapeProxies = true;
        LayerID = inlayer;
    }
}
