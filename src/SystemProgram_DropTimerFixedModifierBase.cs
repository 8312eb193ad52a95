/*
 * Three levels of the drop-timer fixed-modifier system program, with the factory choosing one from
 * acquired experience. Each level sets only its level number, its type and a fixed timer modifier
 * of 1, 2 or 3.
 */
using UnityEngine;

public abstract class SystemProgram_DropTimerFixedModifierBase : SystemProgramDefinitionBase
{
    protected float TimerFixedModifier;

    /// <summary>
    /// Virtual so a subclass could compute the value; the classes here return the field set in
    /// their constructors.
    /// </summary>
    public virtual float GetTimerFixedModifier() { return TimerFixedModifier; }
}

public class SystemProgram_DropTimerFixedModifier_Level1 : SystemProgram_DropTimerFixedModifierBase
{
    public SystemProgram_DropTimerFixedModifier_Level1()
    {
        ProgramLevel = 1;
        ProgramType = ESystemProgramType.DropTimerFixedModifier;
        TimerFixedModifier = 1.0f;
    }
}

public class SystemProgram_DropTimerFixedModifier_Level2 : SystemProgram_DropTimerFixedModifierBase
{
    public SystemProgram_DropTimerFixedModifier_Level2()
    {
        ProgramLevel = 2;
        ProgramType = ESystemProgramType.DropTimerFixedModifier;
        TimerFixedModifier = 2.0f;
    }
}

public class SystemProgram_DropTimerFixedModifier_Level3 : SystemProgram_DropTimerFixedModifierBase
{
    public SystemProgram_DropTimerFixedModifier_Level3()
    {
        ProgramLevel = 3;
        ProgramType = ESystemProgramType.DropTimerFixedModifier;
        TimerFixedModifier = 3.0f;
    }
}
