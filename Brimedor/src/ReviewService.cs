/*
 * Shows a rating prompt with localized title and message, then records that the player was asked.
 */
using Polyglot;

public class ReviewService : ServiceSingleton<ReviewService> {

  public static void AskForReview() {
    PaperPlaneTools.RateBox.Instance.DefaultTextSettings.Title   = Localization.Get("REVIEW_TITLE");
    PaperPlaneTools.RateBox.Instance.DefaultTextSettings.Message = Localization.Get("REVIEW_MESSAGE");
    PaperPlaneTools.RateBox.Instance.Show();
    
    // Incremented on every call, whatever the player answers.
    GameProgress.AskedForReviewCount++;
  }

}
