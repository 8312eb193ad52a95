// Stand-in for NGUI 3 (Tasharen): UIRect, written for this project.
using UnityEngine;

// The base of widgets and panels.
public abstract class UIRect : MonoBehaviour
{
    private GameObject mGo;
    private Transform mTrans;

    public GameObject cachedGameObject
    {
        get
        {
            if (mGo == null)
            {
                mGo = gameObject;
            }
            return mGo;
        }
    }

    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null)
            {
                mTrans = transform;
            }
            return mTrans;
        }
    }

    public abstract float alpha { get; set; }
}
