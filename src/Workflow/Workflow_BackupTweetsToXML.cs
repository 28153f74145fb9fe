/*
 * Appends a user's timeline tweets to the shared document in Program.CurrentXMLDoc and saves it to
 * a file, reporting progress in a status window. Each tweet becomes a Tweet element under
 * TweetyBackup/Tweets, with its URL and hashtag entities as child elements. The document must
 * already have a TweetyBackup root. Any exception, including one from a missing root, is shown in
 * the window and passed to AUT_FTPService.LogException instead of being rethrown.
 */
using System;
using Twitterizer;
using TweetyBackup.Twitter;
using System.Xml;
using TweetyBackup.Analytics;
using Twitterizer.Entities;

namespace TweetyBackup.Workflow {
    public sealed class Workflow_BackupTweetsToXml : BaseWorkflowClass {

        public Workflow_BackupTweetsToXml() {
        }

        public static void RunWorkflow(string ScreenName, decimal SinceStatusId, string XmlOutputPath) {
            // The window opens before any work and is not closed here, so it also carries the
            // final count or the error text.
            TweetyBackup.UI.Forms.Frm_Status MessageConsole = new TweetyBackup.UI.Forms.Frm_Status();
            MessageConsole.Show();

            try {
                //Find/create tweeds area
                XmlNode TweetsNode = Program.CurrentXMLDoc.SelectSingleNode("TweetyBackup/Tweets");
                // An existing Tweets node is reused, so repeated runs add tweets to the same node,
                // and its ScreenName attribute keeps the value from the run that created it.
                if (TweetsNode == null) {
                    XmlElement TweetsNew = Program.CurrentXMLDoc.CreateElement("Tweets");
                    TweetsNew.SetAttribute("ScreenName", ScreenName);
                    TweetsNode = Program.CurrentXMLDoc.SelectSingleNode("TweetyBackup").AppendChild(TweetsNew);
                }

                //-------TWEETS EXPORTERN
                int Exportcount = 0;
                // The timeline options come from TweetHandler, built from the screen name and
                // SinceStatusId. A null ResponseObject would throw here and end in the catch
                // block.
                foreach (TwitterStatus ActualTweet in TwitterTimeline.UserTimeline(TweetHandler.GetDefaultTimelineOptions(ScreenName, SinceStatusId)).ResponseObject) {
                    Exportcount++;

                    MessageConsole.NewMessage("Fetching tweet with timestamp " + ActualTweet.CreatedDate.ToString());

                    XmlElement xmlIndividualTweet = Program.CurrentXMLDoc.CreateElement("Tweet");
                    xmlIndividualTweet.SetAttribute("ID", ActualTweet.Id.ToString());
                    xmlIndividualTweet.SetAttribute("Text", ActualTweet.Text);
                    xmlIndividualTweet.SetAttribute("CreatedDate", ActualTweet.CreatedDate.ToString());

                    foreach (TwitterEntity ActualEntity in ActualTweet.Entities) {
                        //parse URL entities
                        if (ActualEntity is TwitterUrlEntity) {
                            TwitterUrlEntity entUrl = ActualEntity as TwitterUrlEntity;

                            if (entUrl != null) {
                                MessageConsole.SetSubStatus("Found embedded URL " + entUrl.Url);

                                XmlElement xmlEmbeddedURL = Program.CurrentXMLDoc.CreateElement("EmbeddedURL");
                                xmlEmbeddedURL.InnerText = entUrl.Url;
                                xmlIndividualTweet.AppendChild(xmlEmbeddedURL);
                            }
                        }

                        //parse hastags
                        if (ActualEntity is TwitterHashTagEntity) {
                            TwitterHashTagEntity entHT = ActualEntity as TwitterHashTagEntity;

                            if (entHT != null) {
                                MessageConsole.SetSubStatus("Found embedded hashtag " + entHT.Text);

                                XmlElement xmlEmbeddedHashtag = Program.CurrentXMLDoc.CreateElement("EmbeddedHashtag");
                                xmlEmbeddedHashtag.InnerText = entHT.Text;
                                xmlIndividualTweet.AppendChild(xmlEmbeddedHashtag);
                            }
                        }
                    }

                    // Tweets are appended as they are read, so if a later tweet fails, the earlier
                    // ones stay in CurrentXMLDoc in memory although the file is not saved.
                    TweetsNode.AppendChild(xmlIndividualTweet);
                }

                Program.CurrentXMLDoc.SelectSingleNode("TweetyBackup").ReplaceChild(
                Program.CurrentXMLDoc.SelectSingleNode("TweetyBackup/Tweets"), TweetsNode
                );

                MessageConsole.NewMessage("Writting XML file to " + XmlOutputPath);
                // Saving writes the whole shared document, not only the Tweets node, to
                // XmlOutputPath.
                Program.CurrentXMLDoc.Save(XmlOutputPath);
                MessageConsole.SetSubStatus("");

                // Exportcount counts every tweet taken from the timeline, whether or not it had
                // entities.
                MessageConsole.NewMessage("Export of " + Exportcount.ToString() + " tweets done");//finishmessage
            } catch (Exception ex) {
                MessageConsole.NewMessage("Error:");
                MessageConsole.NewMessage(ex.GetType().Name);
                MessageConsole.NewMessage(ex.Message);
                AUT_FTPService.LogException(ex);
            }
        }
    }
}
