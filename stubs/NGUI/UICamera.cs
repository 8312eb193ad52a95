// Stand-in for NGUI 3 (Tasharen): UICamera, written for this project.
using UnityEngine;

// The camera that sends UI events. hoveredObject is the UI object under the pointer (null when the pointer is
// over no UI); the host sets it while it delivers a click to a UI control.
public class UICamera : MonoBehaviour
{
    public static GameObject hoveredObject;

    private Camera mCam;

    // The Camera on this object.
    public Camera cachedCamera
    {
        get
        {
            if (mCam == null)
            {
                mCam = GetComponent<Camera>();
            }
            return mCam;
        }
    }
}
