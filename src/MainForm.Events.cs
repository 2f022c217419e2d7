using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ZedGraph;
using System.Drawing;
using System.Threading;
using System.Text;
using System.ComponentModel;
using static BRAMEDEX.BRAMEDEXDefinitions;


namespace BRAMEDEX
{
	public partial class MainForm : Form
	{
		///.......................................
		/// <summary>
		/// Wipes all machine settings and test results after a passcode has been entered.
		/// </summary>
		private void ClearSettings()
		{
			// Prompt for passcode first time click
			if (numPasscode.Visible == false)
			{
				// The first click only shows the passcode field, so a single click can never wipe
				// the machine; the wipe needs a second click plus confirmation.
				MessageBoxShow("Enter passcode then click 'Clear Settings' again", "Clear Settings");
				lblPasscode.Visible = true;
				numPasscode.Visible = true;
				numPasscode.Value = 0;
				// Selects the first digit so typing replaces the 0 default.
				numPasscode.Select(0, 1);
				return;
			}
			// Get 2nd passcode click
			lblPasscode.Visible = false;
			numPasscode.Visible = false;
			if (MessageBoxShow("This will wipe all machine settings and test results.\nAre you sure ?", "Clear Settings", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
			{
				// The status timer is stopped during the clear so its reads do not interleave with
				// the clear command on the same connection.
				statusUpdateTimer.Enabled = false;
				// The passcode is sent as its decimal text; the machine checks it and returns "OK"
				// or an error code.
				string str = ((DeviceADR)Machine).ClearSettings(numPasscode.Value.ToString());
				statusUpdateTimer.Enabled = true;
				if (str == "OK")
				{
					MessageBoxShow("Machine settings cleared", "Clear Settings");
				}
				else if (str == "Error 84")
				{
					MessageBoxShowError("Invalid passcode entered", "Clear Settings");
				}
				else if (str == "Error 97")
				{
					MessageBoxShowError("Machine main menu must be displayed", "Clear Settings");
				}
				else MessageBoxShowError("Error clearing settings:\n" + Machine.GetLastError(), "Clear Settings");
			}

		}// ClearSettings

		/// <summary>
		/// Shows a message box but 1st hides info popup if visible.
		/// </summary>
		/// <param name="message">Message text</param>
		/// <param name="title">Message caption.</param>
		/// <param name="btn">Message box buttons.</param>
		/// <param name="icon">Message box icon.</param>
		/// <returns>Message box result.</returns>
		public DialogResult MessageBoxShow (string message, string title, MessageBoxButtons btn, MessageBoxIcon icon)
		{
			InfoPopup.Hide();
			return MessageBox.Show (this, message, title, btn, icon);
		}
		/// <summary>
		/// Shows an information message box.
		/// </summary>
		/// <param name="message">Message text.</param>
		/// <param name="title">Message caption.</param>
		/// <returns>Message box result.</returns>
		public DialogResult MessageBoxShow (string message, string title)
		{
			return 	MessageBoxShow(message, title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		/// <summary>
		/// Shows an error message box.
		/// </summary>
		/// <param name="message">Message text.</param>
		/// <param name="title">Message caption.</param>
		/// <returns>Message box result.</returns>
		public DialogResult MessageBoxShowError (string message, string title)
		{
			return MessageBoxShow(message, title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
		/// <summary>
		/// Shows a warning message box.
		/// </summary>
		/// <param name="message">Message text.</param>
		/// <param name="title">Message caption.</param>
		/// <returns>Message box result.</returns>
		public DialogResult MessageBoxShowWarning (string message, string title)
		{
			return MessageBoxShow(message, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Shows a floating message over main app.
		/// </summary>
		/// <param name="message"></param>
		static public void ShowPopupMessage (string message)
		{
			// An empty message hides the popup instead of showing a blank one.
			if (message != "")
			{
				Instance.InfoPopup.ShowMessage(message);
			}
			else Instance.InfoPopup.Hide();
		}
		/// <summary>
		/// Shows a floating message over main app with progress bar, first call needs maximum param to show progress bar.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="progressMax"></param>
		static public void ShowPopupMessage (string message, int progressMax)
		{
			Instance.InfoPopup.ShowMessage(message, progressMax);
		}
		/// <summary>
		/// Shows message if results path does not exist.
		/// </summary>
		private void MainForm_Shown (object sender, EventArgs e)
		{
			if (!Directory.Exists(TestResultsPath))
			{
				resultsView.PromptResultsPath();
			}
			if (_isPIDStatsMode)
			{
				if (!Directory.Exists(PIDResultsPath))
				{
					_PIDView.PromptResultsPath();
				}
			}
		}// MainForm_Shown


		private void statusUpdateTimer_Tick (object sender, EventArgs e)
		{
			// Note using boolean instead of the timer Enable because it does not immediately block new timer events
			// and thus events can overlap and cause problems.
			if (!_isHandlingTimerTick)
			{
				// Set before any work and cleared only at the end, so a tick arriving while
				// ReadFrameStatus blocks is dropped rather than run alongside this one.
				_isHandlingTimerTick = true;
				// Stop timer if standard read fails - forces reconnect
				if (!ReadFrameStatus(false))
				{
					// A failed status read drops the connection through the same toggle the
					// Connect button uses, so the next connect starts from a clean state.
					ToggleConnection(); // Force reconnect
				}
				resultsView.UpdateStatus();
				if (autoTestTimer.Enabled)
				{
					// Show count down if in run phase, else show 0 countdown
					if ((_isTestRunning && _autoTestIsRunPhase) || (!_isTestRunning && !_autoTestIsRunPhase))
					{
						// Time left in the current phase, in ms: phase length in seconds minus
						// ticks elapsed since the phase began. Example: a 30 s phase begun 12,400
						// ms ago gives 30000 - 12400 = 17600 ms, shown as "18".
						// Environment.TickCount wraps after about 24.9 days, so the difference is
						// taken from raw ticks rather than stored times.
						int ms = (_autoTestCountDown * 1000) - (Environment.TickCount - _autoTestTicks);
						// Clamp so a phase that has overrun its interval shows 0 instead of a
						// negative count.
						if (ms < 0) ms = 0;
						lblAutoTestCountDown.Text = Math.Round((double)(ms / 1000F), MidpointRounding.AwayFromZero).ToString("0");
					}
					else
					{
						// Test state does not match the expected phase (run phase but no test
						// running, or dwell phase with a test running), so the count is shown as
						// finished.
						lblAutoTestCountDown.Text = "0";
						// Force quick start of test or delay timer tick
						autoTestTimer.Interval = 10;
					}
				}
				_isHandlingTimerTick = false;
			}
		}// statusUpdateTimer_Tick


		private void buttonConnect_Click (object sender, EventArgs e)
		{
			ToggleConnection();
		}// buttonConnect_Click


		/// <summary>
		/// Saves settings and disconnects from the machine when the form closes.
		/// </summary>

		private void MainForm_FormClosing (object sender, FormClosingEventArgs e)
		{
			// Settings are saved before disconnecting so they persist even if the disconnect
			// fails.
			SaveSettings();
			Disconnect(true);
		}//MainForm_FormClosing



		// Menu handlers -------------------------------------------------------


		private void btnExit_Click (object sender, EventArgs e)
		{
			Close();
		}

		private void btnStartTest1_Click (object sender, EventArgs e)
		{
			ToggleTestState(BRAMEDEXDefinitions.Frame.Number_1);
			// Only frame 1 stops auto testing, because the auto test cycle drives frame 1 alone.
			StopAutoTest();
		}
		private void btnStartTest2_Click (object sender, EventArgs e)
		{
			ToggleTestState(BRAMEDEXDefinitions.Frame.Number_2);
		}
		//-----------------------------------------------------------------------

		private void chkLoadAgainstTime1_CheckedChanged (object sender, EventArgs e)
		{
			// Load against time display is only switched for DSU machines; for other types the
			// checkbox has no effect.
			if (Machine != null && Machine.Type == Device.BRAMEDEXProduct.DSU)
			{
				_results[0].SetDisplayMode(chkLoadAgainstTime1.Checked == true ? TestResults.DisplayMode.LoadVsTime : TestResults.DisplayMode.LoadVsDisplacement);
			}
		}

		private void chkLoadAgainstTime2_CheckedChanged (object sender, EventArgs e)
		{
			if (Machine != null && Machine.Type == Device.BRAMEDEXProduct.DSU)
			{
				_results[1].SetDisplayMode( chkLoadAgainstTime2.Checked == true ? TestResults.DisplayMode.LoadVsTime : TestResults.DisplayMode.LoadVsDisplacement);
			}
		}
		//-----------------------------------------------------------------------
		private void MainForm_Load (object sender, EventArgs e)
		{
			_loggerTitle += " - V" + Application.ProductVersion;
			// A version ending in ".0" loses that suffix in the title. Example: "V1.4.0" becomes
			// "V1.4".
			if (_loggerTitle.Substring(_loggerTitle.Length-2) == ".0")
			{
				_loggerTitle = _loggerTitle.Substring(0, _loggerTitle.Length-2);
			}
			base.Text = _loggerTitle;

			// Gather up all the numeric controls for setting PID coeffs etc. for easier handling.

			if (_isPIDStatsMode == true)
			{
				// Ten PID rows with four columns each: load, kp, ki and kd. Controls.Find(...)[0]
				// throws if any named control is missing, so every numPID* control from 1 to 10
				// must exist in PID mode, which /DIAG includes.
				for (int loopPids = 0; loopPids < PIDRows; loopPids++)
				{
					pidControls[loopPids, numLoad] = (NumericUpDown) Controls.Find(String.Format("numPIDLoad{0}", loopPids + 1), true)[0];
					pidControls[loopPids, numKp] = (NumericUpDown) Controls.Find(String.Format("numPIDkp{0}", loopPids + 1), true)[0];
					pidControls[loopPids, numKi] = (NumericUpDown) Controls.Find(String.Format("numPIDki{0}", loopPids + 1), true)[0];
					pidControls[loopPids, numKd] = (NumericUpDown) Controls.Find(String.Format("numPIDkd{0}", loopPids + 1), true)[0];
				}
			}
			if (_isDiagnosticMode == false) tabFrames.TabPages.Remove(tabPageDiagnostics);

			InitialiseForm();

			ShowDisconnectedState();
		}// MainForm_Load

		/// <summary>
		/// Clears comms statistics values.
		/// </summary>
		private void lblUpdateStats_Click (object sender, EventArgs e)
		{
			lblCommsStatsValues.Text = "0/0/0";
			// -1 marks the minimum as not yet set, so the first sample becomes the minimum.
			_updateMin_ms = -1;
			_updateMax_ms = 0;
			_updateAvg_ms = 0;
		}

		private void chkPID_CheckedChanged (object sender, EventArgs e)
		{
			_PIDView.ShowCurve(((CheckBox) sender).Text, ((CheckBox) sender).Checked);
		}

		private void btnResultsPath_Click (object sender, EventArgs e)
		{
			_PIDView.PromptResultsPath();
		}

		private void btnWatchdogStatsRefresh_Click (object sender, EventArgs e)
		{
			RefreshWatchdogStats();
		}

		private void btnWatchdogStatsClearIdle_Click (object sender, EventArgs e)
		{
			((DeviceADR)Machine).ClearWatchdogStats(0);
			// A short pause gives the machine time to clear its stats before they are read back;
			// without it the refresh could show the old values.
			Thread.Sleep(250);
			RefreshWatchdogStats();
		}

		private void btnWatchdogStatsClearAll_Click (object sender, EventArgs e)
		{
			((DeviceADR)Machine).ClearWatchdogStats(1);
			Thread.Sleep(250);
			RefreshWatchdogStats();
		}

		private void chkWatchdogStatsAuto_CheckedChanged (object sender, EventArgs e)
		{
			btnWatchdogStatsRefresh.Enabled = !chkAutoWatchdogStats.Checked;
		}

		private void btnWatchdogStatsCopy_Click (object sender, EventArgs e)
		{
			try
			{
				Clipboard.SetText(Machine.FirmwareVersionString + "\n\n" + txtWatchdogStats.Text);
				MessageBox.Show(this, "Watchdog stats. copied to clipboard.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "Unable to copy stats to clipboard:\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void tabFrames_SelectedIndexChanged (object sender, EventArgs e)
		{
			// PID parameters can be edited only on the frame 2 tab and only when PID display is
			// on.
			grpPIDParams.Enabled = (tabFrames.SelectedTab == tabPageFrame2 && _isShowPID == true) ? true : false;
		}

		private void btnLoadFrameDataFromSDCard_Click (object sender, EventArgs e)
		{
			if (((DeviceADR)Machine).LoadCalibrationFromSDCard())
			{
				MessageBox.Show(this, "Frame data loaded OK", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				MessageBox.Show(this, "Unable to load frame data:\n" + Machine.GetLastError(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnPIDRead_Click (object sender, EventArgs e)
		{
			ReadPID();
		}

		private void btnPIDWrite_Click (object sender, EventArgs e)
		{
			WritePID();
		}

		private void btnPIDCopyRow1_Click (object sender, EventArgs e)
		{
			PIDCopyRow1();
		}

		// If not connected then reconnect when Enter is pressed
		//-----------------------------------------------------------------------
		private void txtHostname_KeyPress (object sender, KeyPressEventArgs e)
		{
			// Enter in the hostname box connects only when disconnected, so it never drops a live
			// connection.
			if (e.KeyChar == '\r')
			{ //vbCr=13 // Handle reconnect comms for user to select port or device num
				if (IsConnected() == false)
				{
					ToggleConnection();
				}
			}
		}

		//-----------------------------------------------------------------------
		private void btnReadValveOffset_Click (object sender, EventArgs e)
		{
			ReadValveOffset();
		}

		private void btnWriteValveOffset_Click (object sender, EventArgs e)
		{
			WriteValveOffset();
		}

		private void numValveOffsetScaler_ValueChanged (object sender, EventArgs e)
		{
			// The valve offset shown is frame 1's test pace rate scaled by the scaler value, as a
			// percentage. Example: rate 2.5 with scaler 1.2 shows "3.00%".
			lblValveOffset.Text = (((DeviceADR)Machine).GetTestPaceRate(BRAMEDEXDefinitions.Frame.Number_1) * (float) numValveOffsetScaler.Value).ToString("0.00") + "%";
		}

		private void btnDFUMode_Click (object sender, EventArgs e)
		{
			EnterDFUMode();
		}
		private void btnUploadDebug_Click (object sender, EventArgs e)
		{
			UploadDebug();
		}
		private void btnAutoTest_Click (object sender, EventArgs e)
		{
			ToggleAutoTest();
		}
		private void autoTestTimer_Tick (object sender, EventArgs e)
		{
			// Guard against re-entry; a tick that arrives while the previous one is still being
			// handled stops the auto test rather than being queued.
			if (_isAutoTimerActive == false)
			{
				_isAutoTimerActive = true;
				// Check for run state and startup any frame that has not already tested - schedules next timer to next phase
				if ((_isTestRunning && _autoTestIsRunPhase) || (!_isTestRunning && !_autoTestIsRunPhase))
				{
					// Starting or stopping frame 1 moves to the next phase; a false result
					// disables the timer, which ends the auto test cycle.
					autoTestTimer.Enabled = ToggleTestState(BRAMEDEXDefinitions.Frame.Number_1);
				}
				if (autoTestTimer.Enabled)
				{
					if (_autoTestIsRunPhase == true)
					{
						// Having just started a run, the next tick is scheduled for the end of the
						// run and the cycle counter goes up once per started run.
						SetAutoTestDwellInterval();
						lblAutoTestCycles.Text = (++_autoTestCycles).ToString();
					}
					else
					{
						// Dwell
						SetAutoTestRunInterval();
					}
				}
				lblAutoTestCountDown.Text = _autoTestCountDown.ToString();
				_isAutoTimerActive = false;
			}
			else StopAutoTest();
		}

		private void chkAutoTestRandom_CheckedChanged (object sender, EventArgs e)
		{
			numAutoTestRunMax.Enabled = chkAutoTestRandom.Checked;
			numAutoTestDwellMax.Enabled = chkAutoTestRandom.Checked;
		}
		private void btnLoadPID_Click (object sender, EventArgs e)
		{
			LoadPIDSettingFromFile();
		}
		private void btnSavePID_Click (object sender, EventArgs e)
		{
			SavePIDSettingsToFile();
		}
		private void zedGraphFrame_ContextMenuBuilder (ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
		{
			int i;

			// Removes the first four default ZedGraph context menu items, highest index first so
			// earlier indices do not shift during removal. The menu must have at least four items.
			for (i = 3; i >= 0; i--)
				menuStrip.Items.RemoveAt(i);
		}

		private void btnOpenPIDFile_Click (object sender, EventArgs e)
		{
			_PIDView.LoadResults();
		}

		private void btnClearSettings_Click (object sender, EventArgs e)
		{
			ClearSettings();
		}

		private void btnReadTareDelay_Click (object sender, EventArgs e)
		{
			ReadTareDelay();
		}

		private void btnWriteTareDelay_Click (object sender, EventArgs e)
		{
			WriteTareDelay();
		}

		private void btnTest_Click (object sender, EventArgs e)
		{
			byte[] buffer;

			if (Machine.ReadFile(@"/TESTS-01/31_08_17/16-19-11.csv", out buffer))
				MessageBox.Show(System.Text.Encoding.UTF8.GetString(buffer));
			else MessageBox.Show(Machine.GetLastError());
		}

		//-----------------------------------------------------------------------


		private void backgroundCloneThread_DoWork (object sender, DoWorkEventArgs e)
		{
			Machine.CloneTestResults(MachineTestResultsPath, _isCheckOrphansWhileCloning, e);
		}

		private void backgroundCloneThread_ProgressChanged (object sender, ProgressChangedEventArgs e)
		{
			int i;

			i = e.ProgressPercentage;
			// Negative progress reports the test folder level and positive reports the day folder
			// level, so one ProgressChanged event can drive two bars. Example: -40 sets the test
			// bar to 40% and resets the day bar to 0%.
			if (i < 0)
			{ // Cloning test folders
				// The value must be 0 to 100 after the sign is removed, or setting the ProgressBar
				// value throws.
				i =  -i; // Non dimensional percentage from 0 to 100
				_cloningProgressDlg.progressBarTestFolders.Value = i;
				// Clear day folders info
				_cloningProgressDlg.progressBarDayFolders.Value = 0;
				_cloningProgressDlg.lblTestPcnt.Text = i.ToString() + "%";
				_cloningProgressDlg.lblDayPcnt.Text = "0%";
			}
			else
			{ // Cloning day folders
				_cloningProgressDlg.progressBarDayFolders.Value = i;
				_cloningProgressDlg.lblDayPcnt.Text = i.ToString() + "%";
			}
		}

		private void backgroundCloneThread_RunWorkerCompleted (object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				// The progress dialog is closed before any result message so the message box is
				// not left behind it.
				_cloningProgressDlg.Close();
				string result = (e.Error != null) ? e.Error.Message : (string) e.Result;
				// An empty result means the clone finished; "Upload cancelled" comes from the user
				// stopping it, so it is not shown as an error.
				if ( result == "")
				{
					// If checking for orphans show the list (does not include deleted test folders)
					if (_isCheckOrphansWhileCloning == true)
					{
						StringBuilder sb = new StringBuilder();
						foreach (string s in Machine.OrphanedFileList)
						{
							sb.AppendLine(s);
						}
						TextBoxForm frm = new TextBoxForm("Orphaned Files", "PC Folders/files that do not exist on the machine:", sb.ToString(), false);
						frm.ShowDialog();
					}
				}
				else if (result != "Upload cancelled")
				{
					MessageBoxShowError(result, "Upload Error");
				}
			}
			catch {} // Dialog no longer exists
		}

		private void chkAutoUpload_Click(object sender, EventArgs e)
		{
			if (chkAutoUpload.Checked == true)
			{
				AutoUpload();
			}
		}

		private void chkAutoPrint_Click(object sender, EventArgs e)
		{
		}

		private void btnPrintTest_Click(object sender, EventArgs e)
		{
			resultsView.PrintResults(@"C:\PROJECTS\BRAMEDEX\ADR_Auto\Software\PC\Results\ResultsWithComments.txt");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed.</param>
		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
