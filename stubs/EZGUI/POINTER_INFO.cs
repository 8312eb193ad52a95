// Stand-in for EZ GUI (Above and Beyond Software): POINTER_INFO, written for this project.
using EZGUI;

// What a pointer (mouse or touch) did to a control.
public struct POINTER_INFO
{
    public enum INPUT_EVENT
    {
        NO_CHANGE,
        PRESS,
        RELEASE,
        TAP,
        MOVE,
        MOVE_OFF,
        RELEASE_OFF,
        DRAG
    }

    public INPUT_EVENT evt;
    public IUIObject targetObj;
}
