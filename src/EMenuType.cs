public enum EMenuType
{
	// all Invalid values must be the lowest valued option so that it is easily used as the invalid case.
	MenuInvalid = -1,				// EMenuType.Invalid must be used in all cases where a default value should be set but a valid menu value can not be used.
	
	/// <summary>
	/// GameOverWin is 0 and each later menu counts up implicitly, so an insertion shifts every
	/// following value.
	/// </summary>
	GameOverWin,					// Game Over Win Menu.
	GameOverFailure,				// Game Over Failure Menu

	/// <summary>
	/// TutorialSet1 through TutorialSet12 are consecutive, taking the values 2 through 13.
	/// </summary>
	TutorialSet1,					// First set of tutorials
	TutorialSet2,					// Second set of tutorials
	TutorialSet3,					// Third set of tutorials
	TutorialSet4,
	TutorialSet5,
	TutorialSet6,
	TutorialSet7,
	TutorialSet8,
	TutorialSet9,
	TutorialSet10,
	TutorialSet11,
	TutorialSet12,
	
	InventoryAndSuits,

	StandardPause,			// Paused menu

	PlayerOptionsAndSettings,	// Player Options Menu
	
	ThreeButtonPopup,	// Test Popup for any desired use.

	StoreFront,			// Main Store
	
	RewardDisplayComplex,

	HelpNavigator,

}
