using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using TweetyBackup.Workflow;

namespace TweetyBackup {
    /// <summary>
    /// The start of TweetyBackup.
    /// </summary>
    public static class Program {
        /// <summary>
        /// The XML document that the backup reads and writes.
        /// </summary>
        public static XmlDocument CurrentXMLDoc;

        [STAThread]
        public static void Main() {
            Aufrufparameter Parameter = Aufrufparameter.ParseCommandline();
            if (!Parameter.RunBackup) {
                return;
            }

            string XmlOutputPath = Parameter.OutputDir != null ? Path.Combine(Parameter.OutputDir, Parameter.OutXmlDoc) : Parameter.OutXmlDoc;
            CurrentXMLDoc = new XmlDocument();
            if (File.Exists(XmlOutputPath)) {
                CurrentXMLDoc.Load(XmlOutputPath);
            } else {
                CurrentXMLDoc.AppendChild(CurrentXMLDoc.CreateElement("TweetyBackup"));
            }

            //the newest tweet already saved
            decimal SinceStatusId = 0;
            foreach (XmlAttribute TweetID in CurrentXMLDoc.SelectNodes("TweetyBackup/Tweets/Tweet/@ID")) {
                SinceStatusId = Math.Max(SinceStatusId, decimal.Parse(TweetID.Value));
            }

            Workflow_BackupTweetsToXml.RunWorkflow(Parameter.TwitterName, SinceStatusId, XmlOutputPath);

            //the status window stays open until the user closes it
            if (!Parameter.AutoClose) {
                Application.Run(Application.OpenForms[0]);
            }
        }
    }
}
