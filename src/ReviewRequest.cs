using System;
using UnityEngine;

public static class ReviewRequest
{
    public static void RetestIfWeShouldShowReview(bool b) { throw new NotImplementedException(); }
    public static void ShowReviewRequestPrompt() { throw new NotImplementedException(); }
    public static void UserDidSignificantEvent(bool b) { throw new NotImplementedException(); }
}
