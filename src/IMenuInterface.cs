using UnityEngine;
using System.Collections;

/// <summary>
/// Menus implement this to take part in the stack that MenuManager drives.
/// PreviousMenuClosedGainedFocus runs first, then MenuOpened. MenuOpened and MenuClosed run before
/// their animations finish, so work in them must not rely on a finished animation.
/// GetMenuInterfaceImplementer exposes the Component behind the menu.
/// CanSwapMenuStackPositionsWithMenu is the swap check, and MenuStackPositionSwapped then reports
/// the old and new stack indices and whether this menu became current.
/// </summary>
public interface IMenuInterface {

	/// <summary>
	/// The Menu Can Do or Set Anything Needed before the Menu Opening Animation Completes and Steals Focus.
	/// </summary>
	void MenuOpened();

	/// <summary>
	/// This Can Do Whatever It Needs With Things To Switch Control to This Menu, but TurnOffCurrentMenu will
	/// are very specfic about how they get called, but NONF of them should be a method called by itself
	/// animation end event current implentation of MenuState - OpenMenu
	/// animation end event current implentation of MenuState - CloseMenu
	/// animation end event current implentation of MenuState - SwapInCurrentMenuPosition
	/// animation end event current implentation of MenuState - SwapInNewCurrentMenu
	/// animation end event current implentation of MenuState - SwapInNewCurrentMenu
	/// MenuManager - MenuList - private void SlidePosdAndSizeUp(int indexModifier)
	/// MenuManager - MenuList - private void SlidePosdAndSizeDown(int indexModifier)
	/// </summary>
	void NewMenuOpenedLostFocus(IMenuInterface newMenuResponder, bool TurnOffCurrentMenu);

	/// <summary>
	/// The Menu Can Do or Set Anything Needed before the Menu Closing Animation Completes and Loses Focus
	/// when called by menuManagerController it assured this will not be hit if MenuState is Closing or Opening or TransitioningBetweenMenus
	/// animation end event current implentation of MenuState - OpenMenu
	/// animation end event current implentation of MenuState - CloseMenu
	/// </summary>
	void MenuClosed();
		
	/// <summary>
	/// The Menu Can Do or Set Anything Needed Before becoming the front of the stack (context dependant), first runs this
	/// and then runs MenuOpened.
	/// </summary>
	/// if you would like to assign to your current menu the ActivateNewCurrentMenu argument is what you should pass to it indicated if the new Menu gets focus
	void PreviousMenuClosedGainedFocus(bool ActivateNewCurrentMenu);

	/// <summary>
	/// Gets the menu interface implementer.
	/// </summary>
	/// <returns>The menu interface implementer.</returns>
	Component GetMenuInterfaceImplementer();

	/// <summary>
	/// Determines whether this instance can swap Menu Stack positions with the specified menu.
	/// </summary>
	/// <returns><c>true</c> if this instance can swap menu stack positions with the specified menu; otherwise, <c>false</c>.</returns>
	/// <param name="swapPartner">Swap partner.</param>
	bool CanSwapMenuStackPositionsWithMenu(IMenuInterface swapPartner);

	/// <summary>
	/// Menus the stack position swapped.
	/// </summary>
	/// <param name="oldStackPosition">Old stack position.</param>
	/// <param name="newStackPosition">New stack position.</param>
	/// <param name="swapPartner">Swap partner.</param>
	/// <param name="isNewCurrentMenu">If set to <c>true</c> is new current menu.</param>
	void MenuStackPositionSwapped(int oldStackPosition, int newStackPosition, IMenuInterface swapPartner, bool isNewCurrentMenu);
}
