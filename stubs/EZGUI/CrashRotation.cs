// Stand-in for EZ GUI (Above and Beyond Software): CrashRotation, written for this project.
using UnityEngine;

// Shakes the local rotation of a GameObject: on each axis it swings by up to magnitude degrees, oscillation
// times over the duration, dying away, and comes back to the rotation it had.
public class CrashRotation : EZAnimation
{
    private Vector3 magnitude;
    private Vector3 oscillations;
    private Quaternion startRotation;

    public static CrashRotation Do(GameObject sub, Vector3 mag, Vector3 oscill, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        CrashRotation anim = new CrashRotation();
        anim.magnitude = mag;
        anim.oscillations = oscill;
        anim.Begin(sub, dur, delay, startDel, del);
        return anim;
    }

    protected override void StartState()
    {
        startRotation = subject.transform.localRotation;
    }

    protected override void Sample(float t)
    {
        float decay = 1f - t;
        float twoPi = 2f * Mathf.PI;
        Vector3 offset = new Vector3(
            magnitude.x * decay * Mathf.Sin(twoPi * oscillations.x * t),
            magnitude.y * decay * Mathf.Sin(twoPi * oscillations.y * t),
            magnitude.z * decay * Mathf.Sin(twoPi * oscillations.z * t));
        subject.transform.localRotation = startRotation * Quaternion.Euler(offset);
    }

    protected override void EndState()
    {
        subject.transform.localRotation = startRotation;
    }
}
