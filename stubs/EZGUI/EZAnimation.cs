// Stand-in for EZ GUI (Above and Beyond Software): EZAnimation, written for this project.
using System;
using System.Collections.Generic;
using UnityEngine;

// An animation of one GameObject over a duration, after a delay. The start delegate runs when it starts (after
// the delay), the completion delegate when it ends (at the end of its duration or on End()). A negative duration
// loops for ever, each loop lasting its absolute value, until End().
public abstract class EZAnimation
{
    public delegate void CompletionDelegate(EZAnimation anim);

    protected GameObject subject;
    protected float duration;
    private float delayLeft;
    private float timeElapsed;
    private bool running;
    private bool started;
    private CompletionDelegate startDelegate;
    private CompletionDelegate completedDelegate;

    // Ends the animation at once: the subject is put in its end state and the completion delegate runs.
    public void End()
    {
        if (!running)
        {
            return;
        }
        running = false;
        EZAnimationRunner.Remove(this, subject);
        if (started && subject != null)
        {
            EndState();
        }
        if (completedDelegate != null)
        {
            completedDelegate(this);
        }
    }

    protected void Begin(GameObject sub, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        if (sub == null)
        {
            throw new ArgumentNullException("sub", "An EZAnimation needs a GameObject to animate");
        }
        subject = sub;
        duration = dur;
        delayLeft = delay;
        timeElapsed = 0f;
        startDelegate = startDel;
        completedDelegate = del;
        running = true;
        started = false;
        EZAnimationRunner.Add(this, sub);
    }

    internal void Step(float deltaTime)
    {
        if (!running)
        {
            return;
        }
        if (subject == null)
        {
            running = false;
            return;
        }
        if (!started)
        {
            delayLeft -= deltaTime;
            if (delayLeft > 0f)
            {
                return;
            }
            started = true;
            StartState();
            if (startDelegate != null)
            {
                startDelegate(this);
            }
            deltaTime = -delayLeft;
        }
        timeElapsed += deltaTime;
        if (duration < 0f)
        {
            float period = -duration;
            timeElapsed %= period;
            Sample(timeElapsed / period);
            return;
        }
        if (duration == 0f || timeElapsed >= duration)
        {
            End();
            return;
        }
        Sample(timeElapsed / duration);
    }

    // Takes the subject's values at the start.
    protected abstract void StartState();

    // Sets the subject's values at t (0..1) through the animation.
    protected abstract void Sample(float t);

    // Sets the subject's values at the end.
    protected abstract void EndState();

    // A decaying spring, 0 at both ends.
    protected static float Punch(float amplitude, float value)
    {
        if (value <= 0f || value >= 1f)
        {
            return 0f;
        }
        const float period = 0.3f;
        return amplitude * Mathf.Pow(2f, -10f * value) * Mathf.Sin(value * (2f * Mathf.PI) / period);
    }
}

// Runs the EZAnimations of the GameObject it sits on, each frame (scaled time).
internal sealed class EZAnimationRunner : MonoBehaviour
{
    private List<EZAnimation> animations = new List<EZAnimation>();

    internal static void Add(EZAnimation anim, GameObject subject)
    {
        EZAnimationRunner runner = subject.GetComponent<EZAnimationRunner>();
        if (runner == null)
        {
            runner = subject.AddComponent<EZAnimationRunner>();
        }
        runner.animations.Add(anim);
    }

    internal static void Remove(EZAnimation anim, GameObject subject)
    {
        if (subject == null)
        {
            return;
        }
        EZAnimationRunner runner = subject.GetComponent<EZAnimationRunner>();
        if (runner != null)
        {
            runner.animations.Remove(anim);
        }
    }

    private void Update()
    {
        float deltaTime = Time.deltaTime;
        foreach (EZAnimation anim in animations.ToArray())
        {
            anim.Step(deltaTime);
        }
    }
}
