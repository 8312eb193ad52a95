/// <summary>
/// Three player answers to a review request; RemindLater is zero, the default.
/// </summary>
public enum EReviewRequestPlayerChoice
{
	RemindLater,
	ReviewNow,
	DeclinedToReview,
}
