/*
 * Three levels of the end-of-level money bonus system program, chosen by the factory from acquired
 * experience. MoneyModifier starts at 1 in the base class, and the levels set 1.05, 1.1 and 1.15,
 * the same steps as the experience bonus.
 */
using UnityEngine;

public abstract class SystemProgram_MoneyBonusEndOfLevelBase : SystemProgramDefinitionBase
{
    protected float MoneyModifier = 1f;

    public virtual float GetMoneyModifier() { return MoneyModifier; }
}

public class SystemProgram_MoneyBonusEndOfLevel_Level1 : SystemProgram_MoneyBonusEndOfLevelBase
{
    public SystemProgram_MoneyBonusEndOfLevel_Level1()
    {
        ProgramLevel = 1;
        ProgramType = ESystemProgramType.MoneyBonusEndOfLevel;
        MoneyModifier = 1.05f;
    }
}

public class SystemProgram_MoneyBonusEndOfLevel_Level2 : SystemProgram_MoneyBonusEndOfLevelBase
{
    public SystemProgram_MoneyBonusEndOfLevel_Level2()
    {
        ProgramLevel = 2;
        ProgramType = ESystemProgramType.MoneyBonusEndOfLevel;
        MoneyModifier = 1.1f;
    }
}

public class SystemProgram_MoneyBonusEndOfLevel_Level3 : SystemProgram_MoneyBonusEndOfLevelBase
{
    public SystemProgram_MoneyBonusEndOfLevel_Level3()
    {
        ProgramLevel = 3;
        ProgramType = ESystemProgramType.MoneyBonusEndOfLevel;
        MoneyModifier = 1.15f;
    }
}
