public enum EGameState
{
	// This enum tells the Game Manager what state the game is supposed to be in.
	// It says what it should be doing and also what it is just done doing.
	
	// IMPORTANT:
	// Some default test values are assumed by the Game Manager.
	// For example entering SceneInit when set to None.

	// If you add any new enum values by inserting a new enum and not adding to the end
	// of this enum type please update the assumptions in GameManager.

	None,

	SceneInit,

	PreGameSetup,


	// NOTE:
	// There is no on-purpose intent to make it so that the game is not in a "transitional state". For example the Controller will NOT be at a known point constantly throughout the game loop.

	GameInProgress,

	GameEnding,

	/// <summary>
	/// Add new states after GameEnded so existing numeric values, and the GameManager assumptions
	/// built on them, stay intact.
	/// </summary>
	GameEnded,
}
