/*
 * Base for system program definitions: a type plus a level, with 0 meaning invalid.
 */
using UnityEngine;

public abstract class SystemProgramDefinitionBase
{
    public const int INVALID_LEVEL = 0;

    public int ProgramLevel;
    public ESystemProgramType ProgramType;

}
