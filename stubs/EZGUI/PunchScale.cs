// Stand-in for EZ GUI (Above and Beyond Software): PunchScale, written for this project.
using UnityEngine;

// Punches the local scale of a GameObject by a magnitude and settles back to the scale it had.
public class PunchScale : EZAnimation
{
    private Vector3 magnitude;
    private Vector3 startScale;

    public static PunchScale Do(GameObject sub, Vector3 mag, float dur, float delay)
    {
        return Do(sub, mag, dur, delay, null, null);
    }

    public static PunchScale Do(GameObject sub, Vector3 mag, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        PunchScale anim = new PunchScale();
        anim.magnitude = mag;
        anim.Begin(sub, dur, delay, startDel, del);
        return anim;
    }

    protected override void StartState()
    {
        startScale = subject.transform.localScale;
    }

    protected override void Sample(float t)
    {
        subject.transform.localScale = startScale + new Vector3(Punch(magnitude.x, t), Punch(magnitude.y, t), Punch(magnitude.z, t));
    }

    protected override void EndState()
    {
        subject.transform.localScale = startScale;
    }
}
