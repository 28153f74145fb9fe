using System;
using System.Linq;

namespace TweetyBackup {
    /// <summary>
    /// Represents the parameters in which the use can call TweetyBackup from a cmd.exe session. In addition, this class extracts these parameters.
    /// </summary>
    public sealed class Aufrufparameter {
        /// <summary>
        /// Indicates whether we have to jump directly into the backup process.
        /// </summary>
        public bool RunBackup;
        /// <summary>
        /// Indicates the output directory of the backup
        /// </summary>
        public string OutputDir;
        /// <summary>
        /// TwitterScreenName associated with the backup
        /// </summary>
        public string TwitterName;
        /// <summary>
        /// Output of the XML file containing all tweet data
        /// </summary>
        public string OutXmlDoc;
        /// <summary>
        /// A value indicating whether TweetyBackup should automatically close itself when the backup process is complete.
        /// </summary>
        public bool AutoClose;

        /// <summary>
        /// Initializes a new instance of the <see cref="Aufrufparameter"/> class.
        /// </summary>
        private Aufrufparameter() {

        }

        /// <summary>
        /// Gets the commandline parameters passed to TweetyBackup and uses this information to create an instance of itself.
        /// </summary>
        /// <returns>An <strong>Aufrufparameter</strong> instance describing the TweetyBackup parameters</returns>
        public static Aufrufparameter ParseCommandline() {
            Aufrufparameter returnvar = new Aufrufparameter();

            // The first argument is normally the executable path; it only matches a switch if that
            // path happens to contain one of the keywords.
            foreach (string actCmd in Environment.GetCommandLineArgs()) {
                //filter for commands
                if (actCmd.Contains("=")) {

                    //outputdir
                    if (actCmd.ToUpper().StartsWith("OUTPUTDIR")) {
                        try {
                            // Split keeps only the text between the first and second "=", so a
                            // value that itself contains "=" is cut short. "OUTPUTDIR=" yields an
                            // empty string, not null.
                            returnvar.OutputDir = actCmd.Split('=')[1];
                        } catch (Exception ex) {
                            ex.ToString();
                            returnvar.OutputDir = null;
                        }
                    }

                    //OutXmlDoc
                    if (actCmd.ToUpper().StartsWith("OUTXMLDOC")) {
                        try {
                            returnvar.OutXmlDoc = actCmd.Split('=')[1];
                        } catch (Exception ex) {
                            ex.ToString();
                            returnvar.OutXmlDoc = null;
                        }
                    }

                    //Twittername
                    if (actCmd.ToUpper().StartsWith("TWITTERNAME")) {
                        try {
                            returnvar.TwitterName = actCmd.Split('=')[1];
                        } catch (Exception ex) {
                            ex.ToString();
                            returnvar.TwitterName = null;
                        }
                    }
                }

                //Autoclose
                if (actCmd.ToUpper().Contains("AUTOCLOSE")) {
                    returnvar.AutoClose = true;
                }

                //Runbackup
                if (actCmd.ToUpper().Contains("RUNBACKUP")) {
                    returnvar.RunBackup = true;
                }
            }

            // Fields not supplied stay at their defaults: null strings and false flags.
            return returnvar;
        }


    }
}
