using Twitterizer;

namespace TweetyBackup.Twitter {
    /// <summary>
    /// Provides the options of the Twitter requests that TweetyBackup makes.
    /// </summary>
    public static class TweetHandler {
        /// <summary>
        /// Gets the options to fetch the timeline of a user since a status id.
        /// </summary>
        public static UserTimelineOptions GetDefaultTimelineOptions(string ScreenName, decimal SinceStatusId) {
            return new UserTimelineOptions { ScreenName = ScreenName, SinceStatusId = SinceStatusId };
        }
    }
}
