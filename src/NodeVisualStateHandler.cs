/*
 * Swaps one renderer's material to one of four assigned materials matching a node's progress;
 * MainframeMenuSingleNode calls these on every handler beneath it.
 */
using UnityEngine;

public class NodeVisualStateHandler : CoreMonoBehaviour
{

    public Renderer RendererToChange;

    public Material LockedPrimaryIncomplete;
    public Material UnlockedPrimaryIncomplete;
    public Material UnlockedPrimaryComplete;
    public Material UnknownState;

    public void SetRenderTypeUnlockedComplete()
    {
        // Assigning renderer.material changes only this renderer, not other objects that use the
        // same material asset.
        this.RendererToChange.material = this.UnlockedPrimaryComplete;
    }

    public void SetRenderTypeUnlockedIncomplete()
    {
        this.RendererToChange.material = this.UnlockedPrimaryIncomplete;
    }

    public void SetRenderTypeLockedIncomplete()
    {
        this.RendererToChange.material = this.LockedPrimaryIncomplete;
    }

    public void SetRenderTypeUnknownButProbablyLockedComplete()
    {
        this.RendererToChange.material = this.UnknownState;
    }
}
