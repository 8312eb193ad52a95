/*
 * Looks up a named AnimationState on an Animation component; the three-argument overload can also
 * warn when the lookup finds nothing.
 */
using UnityEngine;

public class AnimationHelpers
{

    public static AnimationState FindAnimationState(Animation AnimationComp, string AnimStateName)
    {
        AnimationState RetAnimState = null;

        // Unity's bool check is false for both a null and a destroyed component, so those cases
        // log a warning and return null.
        if (AnimationComp)
        {
            RetAnimState = AnimationComp[AnimStateName];
        }
        else
        {

            Debug.LogWarning("Invalid Animation component passed for FindAnimationState, AnimStateName (" + AnimStateName + ")");
        }

        return RetAnimState;
    }

    public static AnimationState FindAnimationState(Animation AnimationComp, string AnimStateName, bool LogWarningIfNoStateFound)
    {
        AnimationState RetAnimState = null;

        RetAnimState = FindAnimationState(AnimationComp, AnimStateName);

        // A missing component was already warned about by the inner call, so this warning is only
        // for a live component that lacks the named state.
        if (LogWarningIfNoStateFound && RetAnimState == null && AnimationComp != null)
        {
            Debug.LogWarning("Unable to link to AnimationState with AnimStateName: (" + AnimStateName + ") for GO " + AnimationComp.name);
        }

        return RetAnimState;
    }
}
