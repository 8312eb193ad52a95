using UnityEngine;

public class NextNodeCallout : CoreMonoBehaviour
{
    protected override void Awake()
    {
        base.Awake();
    }

    public void SetNextNodeTarget( GameObject targetObj)
    {
        Vector3 stuff = targetObj.transform.position;
        this.MyTransform.position = stuff;
    }
}
