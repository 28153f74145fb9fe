using System.Windows.Forms;

namespace TweetyBackup.UI.Forms {
    /// <summary>
    /// Shows the messages of a running workflow.
    /// </summary>
    public sealed class Frm_Status : Form {
        private readonly ListBox lstMessages = new ListBox { Dock = DockStyle.Fill };
        private readonly Label lblSubStatus = new Label { Dock = DockStyle.Bottom };

        public Frm_Status() {
            Text = "TweetyBackup";
            Controls.Add(lstMessages);
            Controls.Add(lblSubStatus);
        }

        /// <summary>
        /// Adds a line to the messages and shows it at once.
        /// </summary>
        public void NewMessage(string Message) {
            lstMessages.Items.Add(Message);
            lstMessages.TopIndex = lstMessages.Items.Count - 1;
            Application.DoEvents();
        }

        /// <summary>
        /// Sets the one-line status below the messages and shows it at once.
        /// </summary>
        public void SetSubStatus(string Status) {
            lblSubStatus.Text = Status;
            Application.DoEvents();
        }
    }
}
