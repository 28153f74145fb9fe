namespace TweetyBackup.Workflow {
	/// <summary>
	/// Indicates the type of backup
	/// </summary>
	public enum BackupToType {
		/// <summary>
		/// XML backup
		/// </summary>
		XML = 0,
		/// <summary>
		/// Textfiles backup
		/// </summary>
		Textfiles = 1
	}
}
