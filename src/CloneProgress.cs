using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRAMEDEX {
    /// <summary>
    /// Modal progress dialog shown while results are copied from the machine in the background.
    /// The test folder bar shows progress over test folders, the day folder bar over the day
    /// folders of the current test folder. Cancel closes it and sets Cancelled.
    /// </summary>
    public class CloneProgress : Form {

        /// <summary>
        /// Public so the owner can set the bars and percent labels, for example from the worker's
        /// ProgressChanged handler, which runs on the UI thread as WinForms requires.
        /// </summary>
        public ProgressBar progressBarTestFolders;
        public ProgressBar progressBarDayFolders;
        public Label lblTestPcnt;
        public Label lblDayPcnt;
        private Label lblTestFolders;
        private Label lblDayFolders;
        private Button btnCancel;

        /// <summary>
        /// Only the Cancel button sets this, so a caller can tell a user cancel from the owner
        /// closing the dialog when the copy ends.
        /// </summary>
        public bool Cancelled { get; private set; }

        public CloneProgress() {
            this.lblTestFolders = new Label();
            this.lblDayFolders = new Label();
            this.progressBarTestFolders = new ProgressBar();
            this.progressBarDayFolders = new ProgressBar();
            this.lblTestPcnt = new Label();
            this.lblDayPcnt = new Label();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblTestFolders.Location = new Point(12, 12);
            this.lblTestFolders.Size = new Size(300, 16);
            this.lblTestFolders.Text = "Test folders";
            this.progressBarTestFolders.Location = new Point(12, 30);
            this.progressBarTestFolders.Size = new Size(300, 18);
            this.lblTestPcnt.Location = new Point(318, 30);
            this.lblTestPcnt.Size = new Size(44, 18);
            this.lblTestPcnt.Text = "0%";
            this.lblDayFolders.Location = new Point(12, 58);
            this.lblDayFolders.Size = new Size(300, 16);
            this.lblDayFolders.Text = "Day folders";
            this.progressBarDayFolders.Location = new Point(12, 76);
            this.progressBarDayFolders.Size = new Size(300, 18);
            this.lblDayPcnt.Location = new Point(318, 76);
            this.lblDayPcnt.Size = new Size(44, 18);
            this.lblDayPcnt.Text = "0%";
            this.btnCancel.Location = new Point(287, 106);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.ClientSize = new Size(374, 141);
            this.Controls.AddRange(new Control[] { this.lblTestFolders, this.progressBarTestFolders, this.lblTestPcnt,
                this.lblDayFolders, this.progressBarDayFolders, this.lblDayPcnt, this.btnCancel });
            // Esc clicks the Cancel button, so it sets Cancelled too rather than just closing the
            // dialog.
            this.CancelButton = this.btnCancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            // With no title-bar close box, Cancel or Esc is the only way the user can close it.
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Synchronising Test Results";
            this.ResumeLayout(false);
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            Cancelled = true;
            Close();
        }
    }
}
