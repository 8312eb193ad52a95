// Stand-in for NGUI 3 (Tasharen): UIEventTrigger, written for this project.
using System.Collections.Generic;
using UnityEngine;

// Runs delegates on the UI events of its object: onPress when it is pressed (the OnPress(true) message), onRelease
// when it is let go (OnPress(false)).
public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();

    private void OnPress(bool pressed)
    {
        EventDelegate.Execute(pressed ? onPress : onRelease);
    }
}
