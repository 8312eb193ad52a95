/*
 * Stands for one node in the mainframe menu: it records which mainframe and node it represents,
 * spins around its Y axis while selected, and sets every NodeVisualStateHandler beneath it to one
 * of four progression looks. MainframeNodesMenuGroup assigns the IDs and the progression look
 * during its setup pass. Rotation comes from two independent sources: Update turns the object each
 * frame while RotateObject is set, and BeginCoolStuff schedules extra timed calls until
 * EndCoolStuff cancels them.
 */
using UnityEngine;

public class MainframeMenuSingleNode : CoreMonoBehaviour {

    protected EMainframeID _MainframeID;
    public EMainframeID MainframeID
    {
        get
        {
            return this._MainframeID;
        }
        protected set
        {
            this._MainframeID = value;
        }
    }

    /// <summary>
    /// Integer view of the mainframe enum; the setter casts back and goes through MainframeID, so
    /// both always agree.
    /// </summary>
    public int MainframeSnAsIntID
    {
        get
        {
            return (int)this.MainframeID;
        }
        protected set
        {
            this.MainframeID = (EMainframeID)value;
        }
    }

    protected ENodeID _NodeID;
    public ENodeID NodeID
    {
        get
        {
            return this._NodeID;
        }
        protected set
        {
            this._NodeID = value;
        }
    }

    public int NodeSnAsIntID
    {
        get
        {
            return (int)this.NodeID;
        }
        protected set
        {
            this.NodeID = (ENodeID)value;
        }
    }

    protected bool RotateObject;
    /// <summary>
    /// Degrees per second used by RotateTheGameObject.
    /// </summary>
    protected float rotationSpeed = 60;

    protected override void Start()
    {
        base.Start();
    }

    public void SetMainframeAndNodeIDs(EMainframeID mainframeID, ENodeID nodeID)
    {
        this.MainframeID = mainframeID;
        this.NodeID = nodeID;
    }

    public void SelectThisNode()
    {
        // Plays the legacy Animation component's default clip and turns on per-frame rotation;
        // UnSelectThisNode only stops the rotation and leaves the animation running.
        this.animation.Play();
        this.RotateObject = true;
    }

    public void UnSelectThisNode()
    {
        this.RotateObject = false;
    }

    private void Update()
    {
        if( this.RotateObject)
        {
            this.RotateTheGameObject();
        }
    }

    private void RotateTheGameObject()
    {
        // x degrees per second around the y axis.
        float step = this.rotationSpeed * UnityEngine.Time.deltaTime;
        // Rotates in local space. At 60 degrees per second and a 0.02 s frame, each call turns the
        // object by 1.2 degrees.
        this.MyTransform.Rotate(0.0f, step, 0.0f);
    }


    public void BeginCoolStuff()
    {
        // The first call comes after 0.01 s and later calls every 0.04 s. Each call still scales
        // by the current frame's deltaTime, and the turning is added to any Update rotation.
        this.InvokeRepeating("RotateTheGameObject", 0.01F, 0.04f);
    }


    public void EndCoolStuff()
    {
        // Cancels only the timed calls started by BeginCoolStuff; rotation driven by Update
        // continues until UnSelectThisNode.
        this.CancelInvoke("RotateTheGameObject");
    }


    public void SetProgressionStateUnlockedComplete()
    {
        // Passing true also collects handlers on inactive children, so hidden parts already have
        // the right material when they are shown. The search includes this object itself.
        NodeVisualStateHandler[] nodeHandlers = this.GetComponentsInChildren<NodeVisualStateHandler>( true);
        foreach (NodeVisualStateHandler renderHandler in nodeHandlers)
        {
            renderHandler.SetRenderTypeUnlockedComplete();
        }
    }

    public void SetProgressionStateUnlockedIncomplete()
    {
        NodeVisualStateHandler[] nodeHandlers = this.GetComponentsInChildren<NodeVisualStateHandler>(true);
        foreach (NodeVisualStateHandler renderHandler in nodeHandlers)
        {
            renderHandler.SetRenderTypeUnlockedIncomplete();
        }
    }

    public void SetProgressionStateLockedIncomplete()
    {
        NodeVisualStateHandler[] nodeHandlers = this.GetComponentsInChildren<NodeVisualStateHandler>(true);
        foreach (NodeVisualStateHandler renderHandler in nodeHandlers)
        {
            renderHandler.SetRenderTypeLockedIncomplete();
        }
    }

    /// <summary>
    /// Used by the group setup for any availability other than Unlocked or Locked, such as None or
    /// UnDetermined.
    /// </summary>
    public void SetProgressionStateUnknownButProbablyLockedComplete()
    {
        NodeVisualStateHandler[] nodeHandlers = this.GetComponentsInChildren<NodeVisualStateHandler>(true);
        foreach (NodeVisualStateHandler renderHandler in nodeHandlers)
        {
            renderHandler.SetRenderTypeUnknownButProbablyLockedComplete();
        }
    }
}
