using System;
using System.Configuration;
using System.Net;

namespace TweetyBackup.Analytics {
    /// <summary>
    /// Sends reports to the analytics FTP service named in the settings (AnalyticsFTPURL).
    /// </summary>
    public static class AUT_FTPService {
        /// <summary>
        /// Uploads a text report of the exception as a new file. A report that can't be sent is dropped.
        /// </summary>
        public static void LogException(Exception ex) {
            try {
                using (WebClient client = new WebClient()) {
                    client.UploadString(ConfigurationManager.AppSettings["AnalyticsFTPURL"] + Guid.NewGuid().ToString() + ".txt", ex.ToString());
                }
            } catch (Exception logex) {
                logex.ToString();
            }
        }
    }
}
