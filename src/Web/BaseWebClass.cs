namespace TweetyBackup.Web {
    /// <summary>
    /// Provides functionality to fetch data from the web E.g.: resolves shortened URLs.
    /// These method operate mostly on static objects and variables.
    /// </summary>
    public abstract class BaseWebClass {
    }
}
