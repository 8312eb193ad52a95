/*
 * Numbers analytic events with explicit values running without gaps from 1 to 31, with 0 reserved
 * as INVALID. The groups cover social posts and logins, purchases, menus and game flow, and review
 * requests.
 */
using UnityEngine;

public enum EAnalyticEvent
{
	/// <summary>
	/// An unset field of this enum holds zero, so it reads as INVALID.
	/// </summary>
	INVALID = 0,

	// Social
	TweetedGeneric = 1,
	Tweet_OpeningWithNoTweetUser = 2,
	TweetedGameWin = 3,
	PostToFacebookGeneric = 4,
	PostToFacebookDeferredForLogin = 5,
	FacebookLoginSuccess = 6,
	FacebookLoginFailure = 7,
	FacebookLikedNECompanyPage = 8,

	// Purchases
	PlayerPurchasedReboot = 9,
	PlayerMadeStorePurchase = 10,

	ClickedSendFeedback = 11,
	ProfileFailedLoad = 12,

	// Menus and game flow
	ShowGameWinMenu = 13,
	ShowGameFailMenu = 14,
	RestartingNodeAttempt = 15,
	LeavingNodeAttemptEarly = 16,
	ShowStoreMenu = 17,
	ShowInventoryMenu = 18,
	InventoryMenuSuitEquippedBasic = 19,
	InventoryMenuSuitEquippedJugg = 20,
	InventoryMenuSuitEquippedGuard = 21,
	GameStandardStart = 22,
	GameStandardEnd = 23,
	StartGameSuitBasic = 24,
	StartGameSuitJugg = 25,
	StartGameSuitGuard = 26,
	UsedDestructionProgram = 27,

	// Review requests
	ReviewRequestResponseDoNotAsk = 28,
	ReviewRequestResponseRemindLater = 29,
	ReviewRequestResponseReviewNow = 30,
	ReviewUserRequestedToReviewNow = 31,
}
