/// <summary>
/// None is zero, so an unset result means neither a win nor a loss has been detected.
/// </summary>
public enum EGameResult
{
	// The value of this enum must stay to as it was encountered when the Game Manager FSM was developed.
	None,

	// Positive result.
	WinConditionDetected,

	// Some sort of failure.
	LossConditionDetected

}
