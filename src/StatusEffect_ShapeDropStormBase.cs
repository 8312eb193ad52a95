/*
 * Three levels of the shape-drop-storm effect. Each applies 20 after an alert change with a
 * cooldown of 25, and higher levels stay active longer and drop more shapes.
 */
using UnityEngine;

public abstract class StatusEffect_ShapeDropStormBase : StatusEffectDefinitionBase_PeriodicActive
{
	protected int NumberShapesToDrop;


    /// <summary>
    /// Returns the count fixed by the level's constructor: 5, 8 or 12.
    /// </summary>
    public virtual int GetNumberShapesToDrop() { return NumberShapesToDrop; }
}

public class StatusEffect_ShapeDropStorm_Level1 : StatusEffect_ShapeDropStormBase
{
    public StatusEffect_ShapeDropStorm_Level1()
    {
        Level = 1;
        StatusEffectType = EStatusEffectType.ShapesAddedToBoard;
        TimeToApplyAfterAlertChange = 20.0f;
        CooldownBetweenApplications = 25.0f;
        ActiveDuration = 7.5f;

        NumberShapesToDrop = 5;
    }
}

public class StatusEffect_ShapeDropStorm_Level2 : StatusEffect_ShapeDropStormBase
{
    public StatusEffect_ShapeDropStorm_Level2()
    {
        Level = 2;
        StatusEffectType = EStatusEffectType.ShapesAddedToBoard;
        TimeToApplyAfterAlertChange = 20.0f;
        CooldownBetweenApplications = 25.0f;
        ActiveDuration = 12.0f;

        NumberShapesToDrop = 8;
    }
}

public class StatusEffect_ShapeDropStorm_Level3 : StatusEffect_ShapeDropStormBase
{
    public StatusEffect_ShapeDropStorm_Level3()
    {
        Level = 3;
        StatusEffectType = EStatusEffectType.ShapesAddedToBoard;
        TimeToApplyAfterAlertChange = 20.0f;
        CooldownBetweenApplications = 25.0f;
        // Level 3 stays active for 15 and drops 12 shapes, against 7.5 and 5 at level 1.
        ActiveDuration = 15.0f;

        NumberShapesToDrop = 12;
    }
}
