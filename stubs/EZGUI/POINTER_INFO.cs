// Stand-in for EZ GUI (Above and Beyond Software): POINTER_INFO, written for this project.

// What a pointer (mouse or touch) did to a control.
public struct POINTER_INFO
{
    /// <summary>
    /// Only four of EZ GUI's input events are listed here; the library's enum has more, such as
    /// MOVE and DRAG.
    /// </summary>
    public enum INPUT_EVENT
    {
        PRESS,
        RELEASE,
        TAP,
        RELEASE_OFF
    }

    public INPUT_EVENT evt;
}
