using UnityEngine;

public static class SingleUseProgramConsts
{
	// Reserved for hack 'no program' usage in code that uses this static class.
	public const int NoProgram = 0;

	/// <summary>
	/// Program IDs run contiguously from 1 to 5.
	/// </summary>
	public const int Destruction_1_ID = 1;
	public const int Destruction_2_ID = 2;
	public const int Destruction_3_ID = 3;
	public const int Destruction_4_ID = 4;
	public const int Destruction_5_ID = 5;
}
