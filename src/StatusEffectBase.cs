/*
 * Base definitions for status effects hold a type and a level, where 0 marks an invalid level.
 * Periodic effects add three timings that stay at -1 until set.
 */
using UnityEngine;

public abstract class StatusEffectDefinitionBase
{
    public const int INVALID_LEVEL = 0;

    public int Level;
    public EStatusEffectType StatusEffectType;
}

public abstract class StatusEffectDefinitionBase_PeriodicActive : StatusEffectDefinitionBase
{
    public const float INVALID_TIME = -1f;

    public float TimeToApplyAfterAlertChange = INVALID_TIME;
    public float CooldownBetweenApplications = INVALID_TIME;
    public float ActiveDuration = INVALID_TIME;
}
