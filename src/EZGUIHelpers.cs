/*
 * Wraps EZGUI pointer events and controls. It classifies input events, finds controls by child
 * name and logs an error when none is found, and adds or removes input delegates. The
 * find-and-register helpers pass the control from FindChildAutoSpriteSafe to AddInputDelegateSafe.
 * A missing control is therefore logged once, and the delegate is not added.
 */
using UnityEngine;

public class EZGUIHelpers
{
    public static bool IsUsingEZGUI()
    {
        // Returns a constant true and checks neither the platform nor the scene.
        return true;
    }

    public static bool IsTap(POINTER_INFO.INPUT_EVENT evt)
    {
        if (evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            return true;
        }

        return false;
    }

    public static bool IsTapOrRelease(POINTER_INFO.INPUT_EVENT evt)
    {
        if (evt == POINTER_INFO.INPUT_EVENT.TAP || evt == POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            return true;
        }

        return false;
    }

    public static bool IsTapOrReleaseOrReleaseOff(POINTER_INFO.INPUT_EVENT evt)
    {
        // Accepts exactly TAP, RELEASE and RELEASE_OFF; every other event returns false.
        if (evt == POINTER_INFO.INPUT_EVENT.TAP || evt == POINTER_INFO.INPUT_EVENT.RELEASE || evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
        {
            return true;
        }

        return false;
    }

    public static T FindChildAutoSpriteSafe<T>(GameObject rootObject, string controlName) where T : EZGUI.AutoSpriteControlBase
    {
        T ReturnAutoSprite = null;

        ReturnAutoSprite = GameObjectHelpers.FindChildGameObjectComponent<T>(rootObject, controlName);

        if (ReturnAutoSprite == null)
        {
            // The miss is logged as an error, but null is still returned, so callers must check
            // the result.
            Debug.LogError("Unable to find control:" + controlName + " in rootObject:" + rootObject.name);
        }

        return ReturnAutoSprite;
    }

    public static T FindChildAutoSpriteSafeAndRegisterInputDelegateSafe<T>(GameObject rootObject, string controlName, EZGUI.EZInputDelegate del) where T : EZGUI.AutoSpriteControlBase
    {
        T ReturnAutoSprite = null;

        ReturnAutoSprite = FindChildAutoSpriteSafe<T>(rootObject, controlName);

        AddInputDelegateSafe(ReturnAutoSprite, del);

        return ReturnAutoSprite;
    }

    public static T FindOrSetupAutoSpriteSafeAndRegisterInputDelegateSafe<T>(GameObject rootObject, T existingObj, string controlName, EZGUI.EZInputDelegate del) where T : EZGUI.AutoSpriteControlBase
    {
        T ReturnAutoSprite = null;

        // A control that is already cached skips the child search, but the delegate is still added
        // on every call.
        if (existingObj != null)
        {
            ReturnAutoSprite = existingObj;
        }
        else
        {
            ReturnAutoSprite = FindChildAutoSpriteSafe<T>(rootObject, controlName);
        }

        AddInputDelegateSafe(ReturnAutoSprite, del);

        return ReturnAutoSprite;
    }

    public static bool AddInputDelegateSafe(EZGUI.AutoSpriteControlBase control, EZGUI.EZInputDelegate del)
    {
        // A null delegate logs an error. A null control returns false without logging; when called
        // from the find helpers, that miss has already been logged there.
        if (del != null)
        {
            if (control != null)
            {
                control.AddInputDelegate(del);

                return true;
            }
        }
        else
        {
            Debug.LogError("Unable to register input delegate because provided delegate to register was null");
        }

        return false;
    }

    public static void RemoveInputDelegate(EZGUI.AutoSpriteControlBase control, EZGUI.EZInputDelegate del)
    {
        // A null control is ignored; the delegate is passed on unchecked.
        if (control != null)
        {
            control.RemoveInputDelegate(del);
        }
    }

}
