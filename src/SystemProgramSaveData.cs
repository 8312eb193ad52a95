/*
 * Save record for one program type; the parameterless constructor leaves ProgramType at its zero
 * value and the flags false.
 */
using UnityEngine;

public class SystemProgramSaveData
{
	public ESystemProgramType ProgramType;
	public int ExperienceAcquired;
	public bool Unlocked;
	public bool ActiveOnPlayer;


	public SystemProgramSaveData()
	{
	}


	public SystemProgramSaveData(ESystemProgramType progType)
	{
		ProgramType = progType;
	}
}
