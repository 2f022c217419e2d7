using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRAMEDEX {
    /// <summary>
    /// Small floating window that shows a message over the main form, optionally with a progress
    /// bar. It is shown without blocking and hidden with Hide().
    /// </summary>
    public class InfoForm : Form {

        private Label lblMessage;
        private ProgressBar progressBar;

        public InfoForm() {
            this.lblMessage = new Label();
            this.progressBar = new ProgressBar();
            this.SuspendLayout();
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Size = new Size(336, 60);
            this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            this.progressBar.Location = new Point(12, 78);
            this.progressBar.Size = new Size(336, 18);
            this.ClientSize = new Size(360, 108);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.TopMost = true;
            this.Text = "BRAMEDEX Logger";
            this.ResumeLayout(false);
        }

        public void ShowMessage(string message) {
            progressBar.Visible = false;
            Display(message);
        }

        /// <summary>
        /// Shows the message with a progress bar that runs from 0 to progressMax.
        /// </summary>
        public void ShowMessage(string message, int progressMax) {
            progressBar.Maximum = Math.Max(progressMax, 1);
            progressBar.Value = 0;
            progressBar.Visible = true;
            Display(message);
        }

        public void SetProgress(int progress) {
            progressBar.Value = Math.Min(Math.Max(progress, 0), progressBar.Maximum);
            Refresh();
        }

        private void Display(string message) {
            lblMessage.Text = message;
            Form owner = MainForm.Instance;
            if (owner != null && owner.Visible) {
                Location = new Point(owner.Left + (owner.Width - Width) / 2, owner.Top + (owner.Height - Height) / 2);
            }
            if (!Visible) Show();
            // The caller usually goes on working on the UI thread, so paint now.
            Refresh();
        }
    }
}
