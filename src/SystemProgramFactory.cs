/*
 * Turns a saved system program record into the matching level class, choosing the level from the
 * record's acquired experience.
 */
using UnityEngine;

public class SystemProgramFactory
{
    /// <summary>
    /// Returns null and logs an error for a null record, a None type, a locked program, an
    /// unrecognised type, or experience below the level 1 minimum. Otherwise each call returns a
    /// new definition.
    /// </summary>
    public static SystemProgramDefinitionBase CreateSystemProgramFromSystemProgramSaveData(SystemProgramSaveData programInfo)
    {
        if (programInfo != null)
        {
            // Both conditions must hold, so a locked program yields nothing whatever its
            // experience.
            if(programInfo.ProgramType != ESystemProgramType.None && programInfo.Unlocked)
            {
                int xpAcquired = programInfo.ExperienceAcquired;
                if(programInfo.ProgramType == ESystemProgramType.ExperienceBonusEndOfLevel)
                {
                    // Thresholds are checked from highest to lowest, so the highest level reached
                    // wins. For example, 9999 gives level 1, 10000 and 99999 give level 2, and
                    // 100000 gives level 3.
                    if (xpAcquired >= ALL_PROG_LEVEL_3_MIN)
                    {
                        return new SystemProgram_ExperienceBonusEndOfLevel_Level3();
                    }
                    else if (xpAcquired >= ALL_PROG_LEVEL_2_MIN)
                    {
                        return new SystemProgram_ExperienceBonusEndOfLevel_Level2();
                    }
                    else if (xpAcquired >= ALL_PROG_LEVEL_1_MIN)
                    {
                        return new SystemProgram_ExperienceBonusEndOfLevel_Level1();
                    }
                    else
                    {
                        // Since the level 1 minimum is 0, only negative experience reaches this
                        // branch.
                        Debug.LogError("not enough xp:" + xpAcquired + " for system program:" + programInfo.ProgramType + " level 1");
                    }
                }
                else if (programInfo.ProgramType == ESystemProgramType.MoneyBonusEndOfLevel)
                {
                    if (xpAcquired >= ALL_PROG_LEVEL_3_MIN)
                    {
                        return new SystemProgram_MoneyBonusEndOfLevel_Level3();
                    }
                    else if (xpAcquired >= ALL_PROG_LEVEL_2_MIN)
                    {
                        return new SystemProgram_MoneyBonusEndOfLevel_Level2();
                    }
                    else if (xpAcquired >= ALL_PROG_LEVEL_1_MIN)
                    {
                        return new SystemProgram_MoneyBonusEndOfLevel_Level1();
                    }
                    else
                    {
                        Debug.LogError("not enough xp:" + xpAcquired + " for system program:" + programInfo.ProgramType + " level 1");
                    }
                }
                else if (programInfo.ProgramType == ESystemProgramType.DropTimerFixedModifier)
                {
                    if (xpAcquired >= ALL_PROG_LEVEL_3_MIN)
                    {
                        return new SystemProgram_DropTimerFixedModifier_Level3();
                    }
                    else if (xpAcquired >= ALL_PROG_LEVEL_2_MIN)
                    {
                        return new SystemProgram_DropTimerFixedModifier_Level2();
                    }
                    else if (xpAcquired >= ALL_PROG_LEVEL_1_MIN)
                    {
                        return new SystemProgram_DropTimerFixedModifier_Level1();
                    }
                    else
                    {
                        Debug.LogError("not enough xp:" + xpAcquired + " for system program:" + programInfo.ProgramType + " level 1");
                    }
                }
                else
                {
                    // Only the three program types handled above can be created; any other type
                    // ends in null.
                    Debug.LogError("System program factory doesn't recognized program type:" + programInfo.ProgramType);
                }
            }
            else
            {
                Debug.LogError("Called system program factory with program type:" + programInfo.ProgramType + " unlocked:" + programInfo.Unlocked);
            }
        }
        else
        {
            Debug.LogError("Called system program factory with null info");
        }

        return null;
    }

    /// <summary>
    /// Minimum acquired experience for each level, shared by all program types. Each must be higher
    /// than the one before it for the highest-first checks to pick the right level.
    /// </summary>
    public const int ALL_PROG_LEVEL_1_MIN = 0;
    public const int ALL_PROG_LEVEL_2_MIN = 10000;
    public const int ALL_PROG_LEVEL_3_MIN = 100000;
}
