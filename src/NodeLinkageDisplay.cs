/*
 * Draws lines between configured pairs of node transforms. It picks each line's material from the
 * destination node's progress in the progression table, and can add a SimplePanning component
 * whose speed and tiling depend on the link's state and length. Created line objects are tracked
 * so that a forced refresh destroys them before building new ones. Calling again without force
 * adds another set of lines on top of the old ones.
 */
using UnityEngine;

using System;
using System.Collections.Generic;


/// <summary>
/// One inspector-set link; the destination decides the line's look.
/// </summary>
[Serializable]
public class DualTransformHolder
{
    public Transform SourceNode;
    public Transform DestinationNode;
}


public class NodeLinkageDisplay : CoreMonoBehaviour
{
    public Material LinkageMat;
    public Material LinkageCompleteMat;
    public Material LinkageLockedMat;
    public List<DualTransformHolder> NodeTransforms = new List<DualTransformHolder>();
    protected List<GameObject> ExistingLinkDisplays = new List<GameObject>();
    /// <summary>
    /// The panning speed's sign is flipped for locked links, and with distance scaling the texture
    /// tiling grows with link length.
    /// </summary>
    protected bool UsePanningLinkDisplays = true;
    protected float LinkPanningXAxisSpeed = -0.5f;
    protected bool UsePerUnitDistanceScaling = true;
    protected float PerUnitDistanceScalingX = 1.0f;

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Each destination needs a MainframeMenuSingleNode whose IDs were already assigned, which
    /// MainframeNodesMenuGroup setup does; otherwise its default IDs are looked up.
    /// </summary>
    public void DoLineLinkagesForCompletion( MainframePlayerProgressionTable progression, bool forceRefresh)
    {
        if (forceRefresh)
        {
            // destroy command may be defered until end of frame.
            for (int oldLinkI = 0; oldLinkI < this.ExistingLinkDisplays.Count; ++oldLinkI)
            {
                // Skips entries already destroyed elsewhere, since Unity reports those as null.
                if (this.ExistingLinkDisplays[oldLinkI] != null)
                {
                    UnityEngine.Object.Destroy(this.ExistingLinkDisplays[oldLinkI]);
                }
            }

            // Clearing right away is fine even though the objects vanish only at the end of the
            // frame, because the list no longer refers to them.
            this.ExistingLinkDisplays.Clear();
        }

        foreach (DualTransformHolder linkage in this.NodeTransforms)
        {
            // Links missing an endpoint keep this default, and CreateLineLinkage skips them
            // anyway.
            ENodeLinkageDisplayType linkType = ENodeLinkageDisplayType.UncompletedUnlockedLink;

            if (linkage.SourceNode != null && linkage.DestinationNode != null)
            {
                MainframeMenuSingleNode node = linkage.DestinationNode.GetComponent<MainframeMenuSingleNode>();
                MainframeNodePlayerStatus nodeStatus;
                progression.GetMainframeNodePlayerStatus(node.MainframeID, node.NodeID, out nodeStatus);
                // Uncompleted and Locked gives a locked line. Uncompleted with any other
                // availability, including None or UnDetermined, gives an unlocked line. Completed
                // gives a completed line.
                if (nodeStatus.PlayerCompletion == ENodeCompletion.Uncompleted)
                {
                    if (nodeStatus.PlayerAvailability == ENodeAvailability.Locked)
                    {
                        linkType = ENodeLinkageDisplayType.UncompletedLockedLink;
                    }
                    else
                    {
                        linkType = ENodeLinkageDisplayType.UncompletedUnlockedLink;
                    }
                }
                else    // complete
                {
                    linkType = ENodeLinkageDisplayType.CompletedUnlockedLink;
                }
            }

            this.CreateLineLinkage(linkage, linkType);
        }
    }


    /// <summary>
    /// Returns true when a line object was created, which happens only when both endpoints are set.
    /// </summary>
    private bool CreateLineLinkage( DualTransformHolder linkage, ENodeLinkageDisplayType linkType )
    {
        bool createdLink = false;
        float startWidth = 0.25f;
        float endWidth = 0.25f;

        if (linkage.SourceNode != null && linkage.DestinationNode != null)
        {
            // The new object sits at the scene root, not under this component, and is named after
            // both endpoints.
            GameObject linkObj = new GameObject( string.Format("zNodeLink{0}_to_{1}", 
                                                    linkage.SourceNode.name, 
                                                    linkage.DestinationNode.name),
                                                    new System.Type[] { typeof(LineRenderer) } );
            LineRenderer lineComponent = linkObj.GetComponent<LineRenderer>();
            // The endpoints are captured once, so the line does not follow nodes that move later.
            lineComponent.SetPosition( 0, linkage.SourceNode.position);
            lineComponent.SetPosition( 1, linkage.DestinationNode.position);

            lineComponent.SetWidth(startWidth, endWidth);
             
            this.ExistingLinkDisplays.Add(linkObj);

            //  Basic material assignment based on type
            float panningSpeed = this.LinkPanningXAxisSpeed;
            float textureXTiling = 1.0f;

            if (this.UsePerUnitDistanceScaling)
            {
                // Example: endpoints 3 units apart with the scale factor at 1.0 give a tiling of
                // 3.0.
                float distance = Vector3.Magnitude(linkage.SourceNode.transform.position - linkage.DestinationNode.transform.position);
                textureXTiling = this.PerUnitDistanceScalingX * distance;
            }

            switch (linkType)
	        {
                case ENodeLinkageDisplayType.UncompletedLockedLink:
                        lineComponent.sharedMaterial = this.LinkageLockedMat;
                        // Locked links pan the other way: -0.5 becomes 0.5.
                        panningSpeed = -panningSpeed;
                        break;
                case ENodeLinkageDisplayType.UncompletedUnlockedLink:
                        lineComponent.sharedMaterial = this.LinkageMat;
                        break;
                case ENodeLinkageDisplayType.CompletedUnlockedLink:
                        lineComponent.sharedMaterial = this.LinkageCompleteMat;
                        break;
            // An unknown type gets the locked material but keeps the unflipped speed.
            default:
                        lineComponent.sharedMaterial = this.LinkageLockedMat;
                        break;
	        }


            if (this.UsePanningLinkDisplays)
            {
                SimplePanning panner = linkObj.AddComponent<SimplePanning>();
                panner.PanSpeedX = panningSpeed;
                panner.TilingX = textureXTiling;
            }


            createdLink = true;
        }

        return createdLink;
    }

}
