/*
 * Three fixed levels of the drop-queue-locked effect, each constructor setting the type, level and
 * timings. Higher levels apply sooner after an alert change and stay active longer, while the
 * cooldown is 25 at every level.
 */
using UnityEngine;

public abstract class StatusEffect_DropQueueLockedBase : StatusEffectDefinitionBase_PeriodicActive
{
}

public class StatusEffect_DropQueueLocked_Level1 : StatusEffect_DropQueueLockedBase
{
    public StatusEffect_DropQueueLocked_Level1()
    {
        StatusEffectType = EStatusEffectType.DropQueueLocked;
        Level = 1;
        TimeToApplyAfterAlertChange = 20f;
        CooldownBetweenApplications = 25f;
        ActiveDuration = 5f;
    }
}
public class StatusEffect_DropQueueLocked_Level2 : StatusEffect_DropQueueLockedBase
{
    public StatusEffect_DropQueueLocked_Level2()
    {
        StatusEffectType = EStatusEffectType.DropQueueLocked;
        Level = 2;
        TimeToApplyAfterAlertChange = 15f;
        CooldownBetweenApplications = 25f;
        ActiveDuration = 7.5f;
    }
}
public class StatusEffect_DropQueueLocked_Level3 : StatusEffect_DropQueueLockedBase
{
    public StatusEffect_DropQueueLocked_Level3()
    {
        StatusEffectType = EStatusEffectType.DropQueueLocked;
        Level = 3;
        // Level 3 applies after 10 instead of level 1's 20, and stays active for 10 instead of 5.
        TimeToApplyAfterAlertChange = 10f;
        CooldownBetweenApplications = 25f;
        ActiveDuration = 10f;
    }
}
