/*
 * Three levels of the drop-timer-max-reduced effect. They share the same timings of 20, 25 and 10
 * and differ only in the fixed timer modifier: -3, -5 and -7.
 */
using UnityEngine;

public abstract class StatusEffect_DropTimerFixedModifierBase : StatusEffectDefinitionBase_PeriodicActive
{
    protected float TimerFixedModifier;

    /// <summary>
    /// Virtual so a subclass can compute the value; every subclass here returns the field set in
    /// its constructor.
    /// </summary>
    public virtual float GetTimerFixedModifier() { return TimerFixedModifier; }
}

public class StatusEffect_DropTimerMaxReduced_Level1 : StatusEffect_DropTimerFixedModifierBase
{
    public StatusEffect_DropTimerMaxReduced_Level1()
    {
        Level = 1;
        StatusEffectType = EStatusEffectType.DropTimerMaxReduced;
        TimeToApplyAfterAlertChange = 20f;
        CooldownBetweenApplications = 25f;
        ActiveDuration = 10.0f;

        // Each level's negative modifier is 2 lower than the level before it.
        TimerFixedModifier = -3.0f;
    }
}

public class StatusEffect_DropTimerMaxReduced_Level2 : StatusEffect_DropTimerFixedModifierBase
{
    public StatusEffect_DropTimerMaxReduced_Level2()
    {
        Level = 2;
        StatusEffectType = EStatusEffectType.DropTimerMaxReduced;
        TimeToApplyAfterAlertChange = 20f;
        CooldownBetweenApplications = 25f;
        ActiveDuration = 10.0f;

        TimerFixedModifier = -5.0f;
    }
}

public class StatusEffect_DropTimerMaxReduced_Level3 : StatusEffect_DropTimerFixedModifierBase
{
    public StatusEffect_DropTimerMaxReduced_Level3()
    {
        Level = 3;
        StatusEffectType = EStatusEffectType.DropTimerMaxReduced;
        TimeToApplyAfterAlertChange = 20f;
        CooldownBetweenApplications = 25f;
        ActiveDuration = 10.0f;

        TimerFixedModifier = -7.0f;
    }
}
