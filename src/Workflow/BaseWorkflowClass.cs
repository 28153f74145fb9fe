namespace TweetyBackup.Workflow {
    /// <summary>
    /// Provides functionality to save data E.g.: saves Tweets of a user to XML.
    /// These method operate mostly on static objects and variables.
    /// </summary>
    public abstract class BaseWorkflowClass {
    }
}
