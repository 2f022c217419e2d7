using System.IO;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Security.Cryptography;

namespace BRAMEDEX {
    // ---------------------------------------------------------------
    // Commands and Verbs for the Telnet protocol
    // ---------------------------------------------------------------
    enum Verbs { WILL = 251, WONT = 252, DO = 253, DONT = 254, IAC = 255 }
    enum Options { SGA = 3 }

	internal class Utility {
	
		/// <summary>
		/// Returns a string containing a valid path or blank, in the event we
		/// were unable to obtain a valid path.
		/// </summary>
		/// <param name="isSave">Indicates if we are saving data (true) or
		/// loading data (false).</param>
		public static string PromptCSVPath(bool isSave, bool isFile, string initialPath) {
			// Returns "" when the user cancels or anything fails, so callers must check for an
			// empty result.
			string csvPathName = "";
			try {
				if(isFile) {
                    FileDialog dlg;
					if(isSave)
						dlg = new SaveFileDialog();
					else
						dlg = new OpenFileDialog();
					// An initial path with invalid characters makes these calls throw, and the
					// dialog then opens without a preset folder or name.
					try {
						dlg.InitialDirectory = Path.GetDirectoryName(initialPath);
						dlg.FileName = Path.GetFileName(initialPath);
					} catch {
						dlg.InitialDirectory = "";
						dlg.FileName = "";
					}
					// The CSV filter comes first, so it is the default.
					dlg.Filter = "Results Files(*.csv)|*.csv|All files (*.*)|*.*";

					if(dlg.ShowDialog() == DialogResult.OK)
						csvPathName = dlg.FileName;
					dlg.Dispose();
				} else {
					// Folder mode ignores initialPath and returns a folder, not a file.
					FolderBrowserDialog dlgOpenFolder = new FolderBrowserDialog();
                    dlgOpenFolder.ShowNewFolderButton = true;
					if(dlgOpenFolder.ShowDialog() == DialogResult.OK)
						csvPathName = dlgOpenFolder.SelectedPath;
					dlgOpenFolder.Dispose();
				}
			} catch {}

			return csvPathName;
		}

	}
}
