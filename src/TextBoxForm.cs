/*
 * Shows a fixed-size, read-only dialog with a title, a caption label and a scrollable block of
 * text, plus buttons to close it or copy the text to the clipboard. The constructor builds the
 * controls and only stores the four values. The Load handler then pushes them into the controls,
 * and it hides the form icon unless the error flag was set.
 */
using System;
using System.Windows.Forms;

namespace BRAMEDEX {
    public partial class TextBoxForm : Form {

#region Fields

        private string _mainTitle;
        private string _message;
        private string _mainText;
        private bool _isError;

#endregion
		
#region Constructor

        public TextBoxForm(string title, string msg, string text, bool error) {
            InitializeComponent();
            _mainTitle = title;
            _message = msg;
            _mainText = text;
            _isError = error;
        }

#endregion

#region Methods

        // ------------------------------------------------------------------------------------
        // Form Load event.
        // ------------------------------------------------------------------------------------
        private void TextboxForm_Load(object sender, EventArgs e) {
            // A colon is added to the caption on each Load, so "Details" shows as "Details:".
            _message += ":";
            this.Text = _mainTitle;
            this.mainTextBox.Text = _mainText;
            this.lblMessage.Text = _message;
            if (!_isError)
                this.ShowIcon = false;
            // Close is also the form's AcceptButton, so pressing Enter at once closes the dialog.
            buttonOK.Focus();
        }


        // ------------------------------------------------------------------------------------
        // 'OK' button pressed.
        // ------------------------------------------------------------------------------------
        private void buttonOK_Click(object sender, EventArgs e) {
            this.Close();
        }


        // ------------------------------------------------------------------------------------
        // 'Copy to Clipboard' button pressed.
        // ------------------------------------------------------------------------------------
        private void btnCopyToClipboard_Click(object sender, EventArgs e) {
            string message;
            try {
                // Copies the stored text, which is what the read-only box shows; Clipboard.SetText
                // throws for a null or empty string, so an empty message lands in the catch
                // branch.
                System.Windows.Forms.Clipboard.SetText(_mainText);
                message = "Text copied to the clipboard.";
            } catch (Exception ex) {
                // Any failure is reported in the same message box as success, with the same
                // Asterisk icon.
                message = "Unable to copy to the clipboard:\n\n" + ex.Message;
            }

            MessageBox.Show(message, "BRAMEDEX Logger", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

#endregion

    }
}
