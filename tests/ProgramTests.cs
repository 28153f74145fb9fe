/*
 * Starts TweetyBackup.exe under mono as a separate process with the same command-line words a user
 * would type, then checks the XML file it leaves behind, or its absence, and the report files that
 * a failed run uploads. xUnit makes a new instance for each test, so each test gets its own fresh
 * temp folder through the dir field and no test sees another's output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace TweetyBackup.Tests {
    // Runs TweetyBackup.exe as the user does; needs the stand-ins of stubs/start.sh, http_proxy and a display (test.sh).
    public class ProgramTests {
        /// <summary>
        /// Uploaded reports appear here as files; the failure test compares the folder's contents
        /// before and after its run.
        /// </summary>
        private const string FtpFolder = "/tmp/tweetybackup-ftp";
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        private static void Run(params string[] args) {
            // The working directory is the test binary's folder, so TweetyBackup.exe is found
            // there; the arguments are joined with single spaces into one command line.
            using (Process process = Process.Start(new ProcessStartInfo("mono", "TweetyBackup.exe " + string.Join(" ", args)) { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory })) {
                // A run without AUTOCLOSE would keep the status window open and never end, so
                // every run that reaches the backup passes AUTOCLOSE.
                Assert.True(process.WaitForExit(60000), "TweetyBackup did not end by itself");
            }
        }

        /// <summary>
        /// The IDs come back in document order, so the tests check the order of the tweets as well
        /// as which ones were saved.
        /// </summary>
        private static string[] TweetIDs(string path) {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc.SelectNodes("TweetyBackup/Tweets/Tweet/@ID").Cast<XmlAttribute>().Select(a => a.Value).ToArray();
        }

        [Fact]
        public void RunBackupWritesTheTweetsWithTheirEntities() {
            Run("RUNBACKUP", "TWITTERNAME=Alice", "OUTPUTDIR=" + dir, "OUTXMLDOC=alice.xml", "AUTOCLOSE");

            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(dir, "alice.xml"));
            Assert.Equal("Alice", doc.SelectSingleNode("TweetyBackup/Tweets/@ScreenName").Value);
            XmlNode tweet = doc.SelectSingleNode("TweetyBackup/Tweets/Tweet[@ID='1003']");
            Assert.Equal("Two links http://bit.ly/b3 http://t.co/a4 #xml #tweets", tweet.Attributes["Text"].Value);
            // The expected value uses DateTime.ToString in the current culture, matching the
            // default string form in which the date is stored.
            Assert.Equal(new DateTime(2008, 8, 29, 18, 30, 10).ToString(), tweet.Attributes["CreatedDate"].Value);
            Assert.Equal(new[] { "http://bit.ly/b3", "http://t.co/a4" }, tweet.SelectNodes("EmbeddedURL").Cast<XmlNode>().Select(n => n.InnerText));
            Assert.Equal(new[] { "xml", "tweets" }, tweet.SelectNodes("EmbeddedHashtag").Cast<XmlNode>().Select(n => n.InnerText));
            // The three tweets are saved in the order the timeline returns them, newest first.
            Assert.Equal(new[] { "1003", "1002", "1001" }, TweetIDs(Path.Combine(dir, "alice.xml")));
        }

        [Fact]
        public void SecondBackupAppendsOnlyNewerTweets() {
            string path = Path.Combine(dir, "alice.xml");
            // The existing file already holds 1001, so Main starts from since_id 1001 and only
            // 1002 and 1003 are fetched; they are added after the old tweet, newest first, giving
            // 1001, 1003, 1002.
            File.WriteAllText(path, "<TweetyBackup><Tweets ScreenName=\"alice\"><Tweet ID=\"1001\" Text=\"old\" /></Tweets></TweetyBackup>");

            // OUTPUTDIR is left out, so Main uses OUTXMLDOC, here a full path, exactly as given.
            Run("RUNBACKUP", "TWITTERNAME=alice", "OUTXMLDOC=" + path, "AUTOCLOSE");

            Assert.Equal(new[] { "1001", "1003", "1002" }, TweetIDs(path));
        }

        [Fact]
        public void FailedBackupSendsAReportAndWritesNoFile() {
            // This snapshot of the folder lets Single below pick out the one report this run adds;
            // it fails if the run adds none or more than one.
            string[] reports = Directory.GetFiles(FtpFolder);

            Run("RUNBACKUP", "TWITTERNAME=nobody", "OUTPUTDIR=" + dir, "OUTXMLDOC=nobody.xml", "AUTOCLOSE");

            Assert.False(File.Exists(Path.Combine(dir, "nobody.xml")));
            string report = Directory.GetFiles(FtpFolder).Except(reports).Single();
            Assert.Contains("System.Net.WebException: The remote server returned an error: (404) Not Found.", File.ReadAllText(report));
        }

        [Fact]
        public void WithoutRunBackupNothingRuns() {
            // Without RUNBACKUP, Main returns before any window opens, so the process ends even
            // though AUTOCLOSE is missing.
            Run("TWITTERNAME=alice", "OUTPUTDIR=" + dir, "OUTXMLDOC=alice.xml");

            Assert.False(File.Exists(Path.Combine(dir, "alice.xml")));
        }
    }
}
