/*
 * Moves this object to a target object's world position, as a marker on the next node.
 */
using UnityEngine;

public class NextNodeCallout : CoreMonoBehaviour
{
    protected override void Awake()
    {
        base.Awake();
    }

    public void SetNextNodeTarget( GameObject targetObj)
    {
        // Copies position only; rotation and scale stay as they are, and later moves of the target
        // are not followed.
        this.MyTransform.position = targetObj.transform.position;
    }
}
