/*
 * Three levels of the end-of-level experience bonus system program, picked by the factory from
 * acquired experience. The base class starts ExperienceModifier at 1, and the levels set 1.05, 1.1
 * and 1.15.
 */
using UnityEngine;

public abstract class SystemProgram_ExperienceBonusEndOfLevelBase : SystemProgramDefinitionBase
{
    protected float ExperienceModifier = 1f;

    public virtual float GetExperienceModifier() { return ExperienceModifier; }
}

public class SystemProgram_ExperienceBonusEndOfLevel_Level1 : SystemProgram_ExperienceBonusEndOfLevelBase
{
    public SystemProgram_ExperienceBonusEndOfLevel_Level1()
    {
        ProgramLevel = 1;
        ProgramType = ESystemProgramType.ExperienceBonusEndOfLevel;
        // Each level raises the modifier by 0.05 over the level below.
        ExperienceModifier = 1.05f;
    }
}

public class SystemProgram_ExperienceBonusEndOfLevel_Level2 : SystemProgram_ExperienceBonusEndOfLevelBase
{
    public SystemProgram_ExperienceBonusEndOfLevel_Level2()
    {
        ProgramLevel = 2;
        ProgramType = ESystemProgramType.ExperienceBonusEndOfLevel;
        ExperienceModifier = 1.1f;
    }
}

public class SystemProgram_ExperienceBonusEndOfLevel_Level3 : SystemProgram_ExperienceBonusEndOfLevelBase
{
    public SystemProgram_ExperienceBonusEndOfLevel_Level3()
    {
        ProgramLevel = 3;
        ProgramType = ESystemProgramType.ExperienceBonusEndOfLevel;
        ExperienceModifier = 1.15f;
    }
}
