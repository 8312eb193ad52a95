// Stand-in for NGUI 3 (Tasharen): UIButton, written for this project.
using System.Collections.Generic;
using UnityEngine;

// A button: a click (the OnClick message) runs its onClick delegates while the button is enabled.
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    private void OnClick()
    {
        if (enabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}
