// Stand-in for NGUI 3 (Tasharen): UIProgressBar, written for this project.
using UnityEngine;

// A bar that shows a value from 0 to 1.
public class UIProgressBar : MonoBehaviour
{
    [SerializeField] protected float mValue = 1f;

    public float value
    {
        get { return mValue; }
        // Only clamps; NGUI's bar also redraws and runs its onChange delegates.
        set { mValue = Mathf.Clamp01(value); }
    }
}
