using System;
using UnityEngine;

// Stands in for what ends a scene in the game but is not in its scripts (the intro movie, a loading scene's
// timeline): it runs its action once, after the scene's first frame.
public class SceneEndStandIn : MonoBehaviour
{
    public Action OnFirstFrame;

    private void Update()
    {
        if (OnFirstFrame != null)
        {
            Action action = OnFirstFrame;
            OnFirstFrame = null;
            action();
        }
    }
}
