using UnityEngine;

// Asks the player to review the game once enough significant events (nodes beaten) have happened since the last ask.
// The prompt stands in for the app store's review page: it logs what it would show.
public static class ReviewRequest
{
    private const string SignificantEventCountKey = "ReviewRequest.SignificantEvents";
    private const int SignificantEventsUntilPrompt = 3;

    public static void UserDidSignificantEvent(bool canPromptForReview)
    {
        int eventCount = GetSignificantEventCount() + 1;
        SetSignificantEventCount(eventCount);
        Debug.Log("ReviewRequest significant events:" + eventCount);
        RetestIfWeShouldShowReview(canPromptForReview);
    }

    public static void RetestIfWeShouldShowReview(bool canPromptForReview)
    {
        if (canPromptForReview && GetSignificantEventCount() >= SignificantEventsUntilPrompt)
        {
            ShowReviewRequestPrompt();
        }
    }

    // the count starts again, so the player is asked again only after as many more events
    public static void ShowReviewRequestPrompt()
    {
        Debug.Log("ReviewRequest prompt: \"Enjoying Shatter Crash? Please take a moment to review it.\" [Review Now] [Remind Me Later] [No Thanks]");
        SetSignificantEventCount(0);
    }

    private static int GetSignificantEventCount()
    {
        return int.Parse(PlayerPrefs.GetString(SignificantEventCountKey, "0"));
    }

    private static void SetSignificantEventCount(int eventCount)
    {
        PlayerPrefs.SetString(SignificantEventCountKey, eventCount.ToString());
        PlayerPrefs.Save();
    }
}
