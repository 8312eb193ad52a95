// Stand-in for NGUI 3 (Tasharen): UIButton, written for this project.
using System.Collections.Generic;
using UnityEngine;

// A button: a click (the OnClick message) runs its onClick delegates while the button is enabled.
public class UIButton : MonoBehaviour
{
    // The button whose onClick delegates are running.
    public static UIButton current;

    public bool isEnabled = true;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    protected virtual void OnClick()
    {
        if (current == null && isEnabled && enabled)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onClick);
            }
            finally
            {
                current = null;
            }
        }
    }
}
