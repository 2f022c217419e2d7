using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

using static BRAMEDEX.BRAMEDEXDefinitions;
using ZedGraph;

namespace BRAMEDEX
{
    public partial class MainForm : Form
    {                
        #region Private Members

        /// <summary>
        /// Validates machine results folder with PC results folder
        /// If Force is set then scan machine folder for tests.
        /// </summary>
        private void AutoUpload() { 
            if(IsConnected()) {
                // Make sure instrument serial number is available!!!
                if(Machine.SerialNumber != "") {
                    // Make sure a result path has been defined
                    if(TestResultsPath == "" || !Directory.Exists(TestResultsPath)) {
                        // Prompt user for results folder 
                        this.resultsView.PromptResultsPath();
                    }

                    if(TestResultsPath != "" && Directory.Exists(TestResultsPath)) {
                        // Construct machine results path name
                        MachineTestResultsPath = TestResultsPath + Machine.SerialNumber;

                        // Check for existence of machine results folder
                        bool dirOK = Directory.Exists(MachineTestResultsPath);

                        // Name is available so try create a machine results folder
                        if(!dirOK) {
                            try {
                                Directory.CreateDirectory(MachineTestResultsPath);
                                dirOK = true;
                            } catch(Exception e) {
                                this.MessageBoxShowError("Unable to create a machine folder:\n" + MachineTestResultsPath + "\n\nDiagnostics follow:\n" + e.Message,"Results Folder");
                            }
                        }

                        // Validate result folders
                        if(dirOK) {
                            bool forceScan = chkForceFSRefresh.Checked;

                            // If forcing a refresh of file system display a hint
                            if(forceScan) {
                                InfoPopup.ShowMessage("Rescanning machine result files.\n\nThis can take up to 1 minute to complete.");
                            }

                            // Perform a PC results folder validation
                            Device.SyncResults result = Machine.ResultsFolderSyncResult(MachineTestResultsPath,forceScan);

                            // Do we need to upload results
                            if(result != Device.SyncResults.Match) {
                                bool enabled = false;

                                // Are extra files/folder on PC machine results but not on the machine, maybe they were deleted on machine
                                if(result == Device.SyncResults.MoreFilesOnPC) {
                                    // Optionally offer to check for orphan test files on PC, since we are cloning databases now is a good time
                                    DialogResult res = this.MessageBoxShow("Automatic upload of results is selected and PC test results are out of date.\n\nThere are more result files in the current PC machine result folder than on the machine. This will require a full scan of machine results.\n\nChoose a synchronisation option:\nYes = Produce a list of orphaned folders/files\nNo =  Do not produce an orphan list\nCancel = Do not synchronise results\n ","Synchronise Test Results",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Exclamation);
                                    // Yes and No both go ahead with the upload. Only Yes also
                                    // lists orphaned PC files.
                                    enabled = res != DialogResult.Cancel;
                                    _isCheckOrphansWhileCloning = (res == DialogResult.Yes);
                                } else {
                                    // Present a dialogue box asking if results should be uploaded
                                    DialogResult res = this.MessageBoxShow("Automatic upload of results is selected and PC test results are out of date.\n\nSynchronise PC with machine results ?","Synchronise Test Results",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
                                    if(res == DialogResult.Yes) {
                                        enabled = true;
                                        _isCheckOrphansWhileCloning = false;
                                    }
                                }

                                // Was auto-upload selected?
                                if(enabled) {
                                    
                                    // Lock machine UI
                                    if(Machine.RemoteLockUI(true)) {

                                        // Toggle device polling while copying
                                        bool isPolling = statusUpdateTimer.Enabled;
                                        try {

                                            // Polling stops during the clone so status reads do
                                            // not compete with the copy. The earlier state is
                                            // restored after the dialog closes.
                                            statusUpdateTimer.Enabled = false;

                                            // Update the display
                                            this.InitialiseDisplays();

                                            // Start the background thread
                                            this.backgroundCloneThread.RunWorkerAsync(this.backgroundCloneThread);

                                            // Show the cloning progress dialog box.
                                            _cloningProgressDlg = new CloneProgress();
                                            // Modal. It returns when the clone finishes or the
                                            // dialog is cancelled, and the worker is cancelled if
                                            // still busy.
                                            _cloningProgressDlg.ShowDialog();

                                            // Cancel the background thread
                                            if(this.backgroundCloneThread.IsBusy) {
                                                this.backgroundCloneThread.CancelAsync();
                                            }

                                            // Did the operation time-out without any response?
                                            if(_cloningProgressDlg.Cancelled) {
                                                // Cancel automatic uploading
                                                this.chkAutoUpload.Checked = false;
                                                MessageBox.Show("Upload cancelled.\n\nAutomatic upload of results will be disabled.","Synchronise Test Results");
                                            }

                                            // Also restored in the catch below, so a failed upload
                                            // does not leave polling off.
                                            statusUpdateTimer.Enabled = isPolling;

                                        } catch(Exception e) {
                                            statusUpdateTimer.Enabled = isPolling;
                                            chkAutoUpload.Checked = false;
                                            MessageBoxShowError("An error occurred during upload:\n" + e.Message,"Synchronise Test Results");
                                        }

                                        // Unlock machine UI screen
                                        Machine.RemoteLockUI(false);

                                    } else {
                                        chkAutoUpload.Checked = false;
                                        MessageBoxShowError("Unable to lock the machine display.\n\n" + Machine.GetLastError() + "\n\nAutomatic upload of results will be disabled.","Synchronise Test Results");
                                    }

                                } else {
                                    chkAutoUpload.Checked = false;
                                    MessageBoxShow("Automatic upload of results will be disabled.","Synchronise Test Results");
                                }
                            } else {
                                this.MessageBoxShow("Machine and PC test results are synchronised","Synchronise Test Results");
                            }
                        }
                    } else {
                        chkAutoUpload.Checked = false;
                        MessageBoxShowError("Results folder does not exist:\n" + TestResultsPath + "\n\nAutomatic upload of results will be disabled.","Synchronise Test Results");
                    }
                } else {
                    chkAutoUpload.Checked = false;
                    MessageBoxShowError("Machine serial number is undefined.\n\nAutomatic upload of results will be disabled.","Auto Upload Results");
                }
            }

            // Hidden on every path, including when not connected.
            InfoPopup.Hide();
        }

        /// <summary>
        /// Refreshes all status indicators 
        /// </summary>
        private bool ReadFrameStatus(bool initialUpdate) {
            bool okay = true;

            // Read current frame displacement/load and status indicators
            bool isDSU = (Machine.Type == Device.BRAMEDEXProduct.DSU);
            // Always two slots. A DSU fills both frames, while ADR uses only slot 0 with the ADR
            // subtype, so slot 1 stays null for ADR.
            Device.FrameStatus[] newStatus = new Device.FrameStatus[MAX_FRAMES];

            if(isDSU) {
                newStatus[0] = new Device.FrameStatus();
                newStatus[1] = new Device.FrameStatus();
            } else {
                // ReadStatus must receive an ADRFrameStatus here, because the cast a few lines
                // below would throw otherwise.
                newStatus[0] = new DeviceADR.ADRFrameStatus();
            }

            // TickCount is in milliseconds and wraps around. The subtraction stays correct across
            // a wrap as long as the call takes less than about 24 days.
            int ticks = Environment.TickCount;
            okay = Machine.ReadStatus(ref newStatus,ref _sensorValues);
            int statusTicks = Environment.TickCount - ticks;

            // Since ADR gives out a ADRFrameStatus object, promote it to an instance of that type
            if(okay && !isDSU) {
                _ADRFrameStatus = (DeviceADR.ADRFrameStatus)newStatus[0];
                UpdateADRStatus(initialUpdate);
            }

            if(okay) {

                // Update data displays
                for(int i=0;i<Machine.MaxSensors;i++) {
                    if(isDSU) {
                        // On a DSU the sensors alternate. Even indices are load and odd indices
                        // are displacement.
                        string legend = ((i & 1) == 0) ? _currentUnits.ForceLegend(false) : _currentUnits.DisplacementLegend(false);
                        _sensorReadouts[i].Text = ((i & 1) == 0) ? (_currentUnits.FormatLoadFromSI(_sensorValues[i]) + legend) : (_currentUnits.FormatDisplacementFromSI(_sensorValues[i]) + legend);
                    } else {
                        // Only one y channel for ADR/RC20
                        string legend = _currentUnits.ForceLegend(false);
                        _sensorReadouts[i].Text = _currentUnits.FormatLoadFromSI(_sensorValues[i]) + legend;
                    }
                }

                // Update indicators
                UpdateFrameStatus(newStatus,initialUpdate);

                // Scan for any test running
                _isTestRunning = false;
                // Only slot 0 exists for ADR. Reading newStatus[1] there would hit the null slot.
                for(int i=0;i<(isDSU ? 2 : 1);i++) {
                    if(newStatus[i].IsRunning) {
                        _isTestRunning = true;
                        break;
                    }
                }

                // Update comms stats
                UpdateCommsStats(statusTicks);

            } else if(_commsIfc != null && !_commsIfc.IsConnected()) {
                // Detect loss of port if not send/receive failure
                Disconnect(false);
            }

            return okay;
        }

        /// <summary>
        /// Updates ADR related status indicators
        /// </summary>
        private bool UpdateADRStatus(bool initialUpdate) {
            bool okay = true;

            // Was the device layout changed i.e. frames etc
            if(_ADRFrameStatus.ConfigChanged) {

                // Captured before ReadDeviceConfig so the code can tell afterwards whether the
                // frame capacity changed.
                int oldCapacity = ((DeviceADR)Machine).FrameCapacity;

                // Re-read the device configuration
                okay = ReadDeviceConfig(initialUpdate);
                
                // Refresh user interface with new settings?
                if(okay) {
                    // Refresh results manager
                    _results[0].SetTestDetails(GetADRTestTitle(),_currentUnits.GetSetting(),false,TestResults.DisplayMode.LoadVsTime,false);
                    _results[0].RefreshChart();

                    // Do not read PID/status stuff unless bed capacity has changed
                    if(_isDiagnosticMode && ((DeviceADR)Machine).FrameCapacity != oldCapacity) {
                        ReadPID();
                    }
                }
            }

            // Status word bits used here: 0x20000 means barcode in use, 0x200000 means the initial
            // barcode has been read, 0x4 means auto-cycle, and 0x2 means testing. They are re-read
            // on every poll.
            _usingBarcode = (_ADRFrameStatus.StatusWord & DeviceADR.FlagSt_UsingBarcodeScanner) != 0;
            _waitingForInitialBarcode = (_usingBarcode && ((_ADRFrameStatus.StatusWord & 0x200000u) == 0));
            _autoCycleInProgress = ((_ADRFrameStatus.StatusWord & DeviceADR.FlagSt_AutoCycle) != 0);

            // Has the error state changed
            if(_prevADRErrorWord != _ADRFrameStatus.ErrorWord) {

                // Are we currently testing
                bool isTesting = ((_ADRFrameStatus.StatusWord & DeviceADR.FlagSt_TestInProgress) != 0);
                bool noErrors = (_ADRFrameStatus.ErrorWord == 0);

                // If no errors automatically stop the test
                if(noErrors) {
                    StopAutoTest();
                    isTesting = false;
                }

                // Maintain control state
                UpdateStartBtnState(btnStartTest1,btnStartTest1a,noErrors,isTesting);

                // Store error description for home screen display
                _ADRHomeScreenErrorText = ((DeviceADR)Machine).GetDisplayedError();

                // Update frame status text
                DisplayStatusText(Frame.Number_1,noErrors,_ADRFrameStatus);

                _prevADRErrorWord = _ADRFrameStatus.ErrorWord;

            } else if(_ADRFrameStatus.StopReason.Reason == DeviceADR.STOP_BARCODE_ERROR.Reason && _prevStopReason != DeviceADR.STOP_BARCODE_ERROR.Reason) {
                // Update frame status text
                DisplayStatusText(Frame.Number_1,true,_ADRFrameStatus);
            }

            // Always updated, so the barcode-error check above fires only on the transition into
            // that reason.
            _prevStopReason = _ADRFrameStatus.StopReason.Reason;

            // Update pacebar
            if(this.pacebar1.FSD != _ADRFrameStatus.PaceBarFSD) {
                this.pacebar1.FSD = _ADRFrameStatus.PaceBarFSD;
            }
            this.pacebar1.Value = _ADRFrameStatus.PaceErrorPcnt;

            // Update diagnostics
            lblADRDiagnostic.Text = _ADRFrameStatus.DiagCode.ToString();

            // Update PID table stats
            if(Machine.Type == Device.BRAMEDEXProduct.ADRAuto && _isPIDStatsMode && (_ADRFrameStatus.StatusWord & DeviceADR.FlagSt_TestInProgress) != 0 ) {
                if(((DeviceADRAuto)Machine).ReadPIDStatus(ref _pidStatus)) {
                    if(!_autoCycleInProgress) {
                        // Run PID stats display
                        _pidStatus.State = (DeviceADRAuto.FSMAuto)_ADRFrameStatus.FSMstate;
                        _PIDView.Update(_pidStatus,_updateInterval,_ADRFrameStatus.DiagCode);
                    }
                }
            }
                    
            // Update diagnostics
            if(_isDiagnosticMode) {
                // Converts the poll period from milliseconds to seconds for the PID view.
                _updateInterval = (float)statusUpdateTimer.Interval / 1000;

                // Update watchdog stats if required
                if(this.tabFrames.SelectedTab == this.tabPageDiagnostics && chkAutoWatchdogStats.Checked && (Environment.TickCount - _ticksUpdateWDStats > 1000)) {
                    RefreshWatchdogStats();
                    _ticksUpdateWDStats = Environment.TickCount;
                }
            }

            return okay;
        }
        
        private void UpdateCommsStats(int statusTicks) {
            // -1 marks "no reading yet". The first timing seeds min, max and average together, so
            // the minimum is not stuck at a stale starting value.
            if(_updateMin_ms == -1) {
                _updateMin_ms = statusTicks;
                _updateMax_ms = statusTicks;
                _updateAvg_ms = statusTicks;
            } else {
                if(_updateMin_ms > statusTicks) {
                    _updateMin_ms = statusTicks;
                }
                if(_updateMax_ms < statusTicks) {
                    _updateMax_ms = statusTicks;
                }
                // Exponential moving average with weight 0.1. For example, with avg 20 and a new
                // reading of 30, the average becomes 20 + (30 - 20) * 0.1 = 21.
                _updateAvg_ms = _updateAvg_ms + (((float)statusTicks - _updateAvg_ms) * 0.1f);
            }

            // Shown as min/max/avg in milliseconds of one ReadStatus round trip. The average is
            // truncated to an int.
            lblCommsStatsValues.Text = String.Format("{0}/{1}/{2}",_updateMin_ms,_updateMax_ms,(int)_updateAvg_ms);
        }

        /// <summary>
        /// Updates graph and overwrites previous frame status
        /// </summary>
        private void UpdateFrameStatus(Device.FrameStatus[] newStatus,bool initialUpdate) {

            // Reentrancy check
            if(!_updatingStatus) {
                _updatingStatus = true;

                bool isADR = (Machine.Type != Device.BRAMEDEXProduct.DSU);

                // Flag to clear graph
                bool clearedGraph = false;

                // Flag to refresh test file list
                bool reloadFileList = false;

                // Check if samples should be imported for a test in progress
                for(int i=0;i<Machine.MaxFrames;i++) {
                    // A test frame is considered unassigned if test is 'None' or set to 'ADR'. ADR determines test type via the barcode reader
                    bool isFrameAssigned = !Machine.IsUnassignedTest((BRAMEDEXDefinitions.Frame)i);

                    // Check to see if the status or spec information has changed
                    if(isFrameAssigned || initialUpdate) { 

                        // Get status object for frame
                        Device.FrameStatus status = newStatus[i];

                        // Did test start or stop
                        bool isRunning = status.IsRunning;

                        // Check if auto/CBR test in progress
                        byte autoCBRtestInfo = status.AutoCBRtestInfo;

                        // A nonzero AutoCBRtestInfo disables the frame controls and skips sample
                        // import while the auto CBR test runs.
                        if(autoCBRtestInfo != 0) {
                            // Update controls to reflect if test ran/stopped
                            UpdateStartBtnState(_frameControls[i].StartButton,_frameControls[i].StartButtonAlt,false,false);
                            _frameControls[i].LblStatus.Text = "Auto CBR test in Progress";
                        } else {
                            // Graph and controls are reset only when the run state or CBR info
                            // changes, or on the first update.
                            if(initialUpdate || isRunning != _frameStatus[i].IsRunning || autoCBRtestInfo != _frameStatus[i].AutoCBRtestInfo) {

                                // Check if test has begun and clear graph
                                if(isRunning) {
                                    // The start of a test clears the previous samples and resets
                                    // the displayed count, so the next ReadData starts from sample
                                    // 0.
                                    _results[i].ClearSamples(true);
                                    _frameSamples[i].SamplesDisplayed = 0;

                                    foreach(CurveItem curve in this.zedGraphFrame2.GraphPane.CurveList) {
                                        curve.Clear();
                                    }

                                    clearedGraph = true;
                                } else if(!initialUpdate) {
                                    // Check if file list needs updating i.e. a test has just finished
                                    reloadFileList = true;
                                }

                                // Update controls to reflect if test ran/stopped
                                DisplayFrameStatus((Frame)i,isFrameAssigned,status);
                            }

                            // Update samples taken
                            _frameControls[i].LblNumSamples.Text = status.SamplesTaken.ToString();

                            // Import samples
                            DisplayFrameSamples((Frame)i,status.SamplesTaken);
                        }
                    }
                }

                // For a DSU the frame data acquisition can end before the stop has worked its way up to the frame level, so check explicitly for this.
                if(!newStatus[0].IsRunning && _frameStatus[0] != null && _frameStatus[0].IsRunning && !reloadFileList) {
                    reloadFileList = true;
                }

                // If test has just started clear PID view table
                if(clearedGraph) {
                    if(_isShowPID) {
                        _PIDView.Clear();
                    }

                    // Disable results folder tree and test file list when running a test
                    this.resultsView.Enabled = false;
                    this.chkAutoUpload.Enabled = false;

                } else if(reloadFileList || _isUploadSuppressed) {
                    // Check if ADR upload is suppressed
                    if(isADR) {
                        _isUploadSuppressed = ((_ADRFrameStatus.StatusWord & DeviceADR.FlagSt_UploadSuppressed) != 0);
                    }

                    // Refresh when DSU is uploaded OR when ADR is not suppressed
                    if(!_isUploadSuppressed) {

                        // Refresh test file list
                        this.resultsView.RefreshCurrentDayFileList(chkAutoUpload.Checked,chkAutoPrint.Checked);

                        // If a PID stats test has just run then export the stats to a CSV file
                        if(!initialUpdate && isADR && _isPIDStatsMode) {
                            _PIDView.SaveResults(GetPIDStrings());
                        }

                        // Enable results folder tree and test file list
                        this.resultsView.Enabled = true;
                        this.chkAutoUpload.Enabled = true;
                    }
                }

                // Copy the statuses
                Array.Copy(newStatus,_frameStatus,Machine.MaxFrames);

                // Now allow changes to cause update
                _updatingStatus = false;

            } else {
                // Indicate status update needed as soon as current one finished
                _updatingStatus = true;
            }
        }

        /// <summary>
        /// Adds the specified sample run to the frame graph's data
        /// </summary>
        private void DisplayFrameSamples(Frame frame,int samplesTaken) {

            // Update graph with current run progress of a test
            int baseSample = _frameSamples[(int)frame].SamplesDisplayed;
            if(samplesTaken > baseSample) {

                // Reads only samples after those already shown. It returns the number of values
                // written into the frame's buffer, which can be zero.
                int samples = Machine.ReadData(frame,baseSample,ref _frameSamples[(int)frame].Samples);

                // Add latest samples taken to results object
                if(samples > 0) {

                    // One Sample instance is reused for every point. This relies on AddSample not
                    // keeping the reference.
                    TestResults.Sample newSample = new TestResults.Sample();

                    // DSU has lots of samples taken
                    if(Machine.Type == Device.BRAMEDEXProduct.DSU) {
                        // Samples come in (load, displacement) pairs, so the loop steps by two and
                        // SamplesDisplayed grows by samples/2. For example, 20 values read give 10
                        // points.
                        for(int i=0;i<samples;i+=2) {
                            newSample.Load = _frameSamples[(int)frame].Samples[i];
                            newSample.Displacement = _frameSamples[(int)frame].Samples[i + 1];
                            _results[(int)frame].AddSample(newSample);
                        }
                        // SamplesDisplayed counts points, not raw values. It becomes the base
                        // index for the next ReadData call, so an odd sample count would shift
                        // later reads.
                        _frameSamples[(int)frame].SamplesDisplayed += (samples >> 1);
                    } else {
                        // ADR has only Y datums
                        for(int i=0;i<samples;i++) {
                            newSample.Load = _frameSamples[(int)frame].Samples[i];
                            newSample.Displacement = 0;
                            _results[(int)frame].AddSample(newSample);
                        }
                        _frameSamples[(int)frame].SamplesDisplayed += samples;
                    }
                   
                    _results[(int)frame].RefreshChart();
                }
            }
        }

        /// <summary>
        /// Updates the frame status with the current state information.
        /// Importantly detects TEST STATUS states working the controls
        /// when state is not logged (when disconnected or idle)
        /// </summary>
        private void DisplayFrameStatus(Frame frame,bool isTestEnabled,Device.FrameStatus status) {

            // Is the ADR in an error state
            bool errorsActive = ((Machine.Type != Device.BRAMEDEXProduct.DSU) && _ADRFrameStatus.ErrorWord != 0);

            // Software interlocks for ADR but not DSU
            if(isTestEnabled) {

                // Check other interlocks for ADR-Auto devices
                if(errorsActive || _autoCycleInProgress) {
                    // Disable the run controls when there are errors on the ADR
                    isTestEnabled = false;
                }
            }

            // Update buttons
            UpdateStartBtnState(_frameControls[(int)frame].StartButton,_frameControls[(int)frame].StartButtonAlt,isTestEnabled,status.IsRunning);

            // Update text
            DisplayStatusText(frame,isTestEnabled,status);
        }

        /// <summary>
        /// Displays relevant status information in the readout box for the specified test frame
        /// </summary>
        private void DisplayStatusText(Frame frame,bool isTestEnabled,Device.FrameStatus status) {
            string lblText;

            // Get index in range 0-1
            int i = (int)frame;

            // Check for special conditions
            if(!_isConnecting) {
                bool isADR = (Machine.Type != Device.BRAMEDEXProduct.DSU);
                bool errorsActive = isADR && _ADRFrameStatus.ErrorWord != 0;
                // Stop reason 10 is treated as the exit-sensor interlock in the "Ready" check
                // below.
                bool isExitSensorBlockedInterlock = (status.StopReason.Reason == 10);

                if(isTestEnabled) {
                    // With the barcode reader in use, a frame that just switched to running from
                    // the idle interlock is shown as "Ready" instead of "Test in progress".
                    if(isADR && _usingBarcode && !_isRunning[i] && status.IsRunning && _isIdleInterlock[i] && !isExitSensorBlockedInterlock) {
                        lblText = "Ready";
                    } else {
                        lblText = (status.IsRunning ? "Test in progress" : status.StopReason.Description);
                    }
                } else {
                    if(errorsActive) {
                        lblText = _ADRHomeScreenErrorText;
                    } else {
                        lblText = (_autoCycleInProgress ? "Auto-cycling in progress..." : "No test selected");
                    }
                }

                // Per-frame history used by the "Ready" test on the next call. It is updated only
                // while not connecting.
                _isIdleInterlock[i] = isExitSensorBlockedInterlock;
                _isRunning[i] = status.IsRunning;
            } else {
                lblText = "Ready";
            }

            _frameControls[i].LblStatus.Text = lblText;
        }

        private void UpdateStartBtnState(Button startBtn,Button startBtnAlt,bool isBtnEnabled,bool isRunning) {

            startBtn.Enabled = isBtnEnabled;

            if(isBtnEnabled) {
                if(isRunning) {
                    startBtn.Text = "STOP";
                    startBtn.BackColor = Color.Red;
                    startBtn.ForeColor = Color.White;
                } else {
                    startBtn.Text = "START";
                    startBtn.BackColor = Color.Lime;
                    startBtn.ForeColor = Color.Black;
                }
            } else {
                startBtn.Text = "START";
                startBtn.BackColor = System.Drawing.SystemColors.Control;
                startBtn.ForeColor = Color.Black;
            }

            // The alternate button is optional and mirrors the main button exactly.
            if(startBtnAlt != null) {
                startBtnAlt.Text = startBtn.Text;
                startBtnAlt.BackColor = startBtn.BackColor;
                startBtnAlt.ForeColor = startBtn.ForeColor;
                startBtnAlt.Enabled = isBtnEnabled;
            }
        }

        /// <summary>
        /// Toggles the state of a test between start and stop
        /// </summary>
        private bool ToggleTestState(Frame frame) {
            bool result;
            string message;

            // Get index
            int frameNum = (int)frame;

            // Get test state
            bool isRunning = _frameStatus[frameNum].IsRunning;

            // Avoid polling thread deadlock
            statusUpdateTimer.Enabled = false;

            // Send command to controller
            string errorText = "";
            if(!isRunning) {
                result = Machine.StartTest(frame,ref errorText);
                message = "Starting...";
                // Refreshes both result charts, so a second results object must exist even on ADR.
                _results[0].RefreshChart();
                _results[1].RefreshChart();
            } else {
                result = Machine.StopTest(frame,ref errorText);
                message = "Stopping...";
            }

            // Reset ready status
            if(result) {
                _frameControls[(int)frame].LblStatus.Text = message;
            } else {

                // ADR only, stop any automatic testing
                if(Machine.Type != Device.BRAMEDEXProduct.DSU) {
                    if(!isRunning) {
                        errorText = Machine.GetLastError();
                    }
                    StopAutoTest();
                }
            }
            
            // Poll status in an attempt to synchronise by using a timeout delay and force an update
            Thread.Sleep(50);
            ReadFrameStatus(false);
            statusUpdateTimer.Enabled = true;

            if(!result) {
                // The error is shown after polling resumes, so the modal box does not stop status
                // updates.
                MessageBoxShowError(errorText,(isRunning ? "Error Stopping Test" : "Error Starting Test"));
            }

            return result;
        }

        #region PID & Memory Debugging

        private void RefreshWatchdogStats() {
            this.txtWatchdogStats.SuspendLayout();
            this.txtWatchdogStats.Text = ((DeviceADR)Machine).ReadWatchdogStats();
            this.txtWatchdogStats.ResumeLayout();
        }

        private void LoadPIDSettingFromFile() {
            string path = Utility.PromptCSVPath(false,true,"");

            // If path not a empty string, user has specified a valid path
            if(path != "") {
                try {
                    // Create local storage list
                    List<float> values = new List<float>();

                    // Read whole text file
                    using(StreamReader CSVFile = new StreamReader(path))
                    if(CSVFile != null) {

                        float scaler = -1;
                        float timeout = -1;

                        string line;
                        do {
                            line = CSVFile.ReadLine();

                            if(line != null && line != "") {
                                // Lines containing ';' are comments. Only the valve offset lines
                                // are parsed, and the value starts right after the prefix: 22 and
                                // 23 characters.
                                if(line.IndexOf(';') != -1) {
                                    // Look for valve offset data in comment lines
                                    if(line.Contains(";Valve offset scaler: ")) {
                                        scaler = Convert.ToSingle(line.Substring(22));
                                    } else if(line.Contains(";Valve offset timeout: ")) {
                                        timeout = Convert.ToSingle(line.Substring(23));
                                    }
                                } else {
                                    // Parse and store next CSV datum
                                    char[] split = new Char[] {','};
                                    string[] cols = line.Split(split,StringSplitOptions.RemoveEmptyEntries);
                                    // Each data line must have at least 4 columns. Fewer columns
                                    // throw, and the catch below reports it.
                                    for(int i=0;i<PIDCols;i++) {
                                        values.Add(Convert.ToSingle(cols[i]));
                                    }
                                }
                            }
                        } while(line != null && line != "");

                        // File valid, populate numeric updown controls
                        if(values.Count == numPIDCntls) {
                            for(int i=0;i<numPIDCntls;i++) {
                                this.pidControls[i / PIDCols,i % PIDCols].Value = new Decimal(values[i]);
                            }

                            // Load valve offset params if present
                            if(scaler != -1 && timeout != -1) {
                                this.numValveOffsetScaler.Value = new Decimal(scaler);
                                this.numValveOffsetTimeout.Value = new Decimal(timeout);
                            }
                        } else {
                            this.MessageBoxShowError("Invalid PID parameter file","Invalid Format");
                        }

                        CSVFile.Close();
                    } else {
                        this.MessageBoxShowError("Error opening PID file for reading","File Error");
                    }
                } catch(System.Exception ex) {
                    this.MessageBoxShowError("Error loading PID file:\n" + ex.Message,"File Error");
                }
            }
        }

        private void SavePIDSettingsToFile() {
            string path = Utility.PromptCSVPath(true,true,"");

            // If path not a empty string, user has specified a valid path
            if(path != "") {
                try {
                    using(StreamWriter CSVFile = new StreamWriter(path))
                    if(CSVFile != null) {
                        // The header lines start with ';', so LoadPIDSettingFromFile skips them.
                        // The valve offset lines must keep their exact prefixes to be read back.
                        CSVFile.WriteLine(";ADR-Pro PID Values " + DateTime.Now.ToString());
                        CSVFile.WriteLine(";--------------------------------------");
                        CSVFile.WriteLine(";" + this.Text);
                        CSVFile.WriteLine(";" + this.lblFirmwareVersion.Text);
                        CSVFile.WriteLine(";");
                        CSVFile.WriteLine(";Valve offset scaler: " + this.numValveOffsetScaler.Value.ToString());
                        CSVFile.WriteLine(";Valve offset timeout: " + this.numValveOffsetTimeout.Value.ToString());
                        CSVFile.WriteLine(";");
                        CSVFile.WriteLine(";Load,kp,ki,kd");

                        // Writes 10 rows of load, kp, ki and kd.
                        for(int i=0;i<PIDRows;i++) {
                            string line = String.Format("{0},{1},{2},{3}",this.pidControls[i,numLoad].Value,this.pidControls[i,numKp].Value,this.pidControls[i,numKi].Value,this.pidControls[i,numKd].Value);
                            CSVFile.WriteLine(line);
                        }
                        CSVFile.Close();
                    } else {
                        this.MessageBoxShowError("Error opening PID file for writing","File Error");
                    }
                } catch(System.Exception ex) {
                    this.MessageBoxShowError("Error writing to PID file:\n" + ex.Message,"File Error");
                }
            }
        }

        /// <summary>
        /// Refreshes PID table values
        /// </summary>
        private void ReadPID() {

            if(_isPIDStatsMode || _isDiagnosticMode) {

                if(IsConnected()) {
                    bool okay = true;

                    for(int i=0;i<PIDRows;i++) {
                        // Stops at the first failed row. The write button is enabled only after
                        // all 10 rows have been read.
                        if(!ReadPIDRow(i,this.pidControls[i,numLoad],this.pidControls[i,numKp],this.pidControls[i,numKi],this.pidControls[i,numKd])) {
                            okay = false;
                            break;
                        }
                    }

                    if(okay) {
                        this.btnPIDWrite.Enabled = true;
                    } else {
                        this.MessageBoxShowError("Unable to read PID data","Read Error");
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes one row of PID table values
        /// </summary>
        private bool ReadPIDRow(int row,NumericUpDown load,NumericUpDown kp,NumericUpDown ki,NumericUpDown kd) {

            // Default to fail
            bool result = false;

            if(IsConnected()) {
                float[] values;
                result = ((DeviceADRAuto)Machine).ReadPIDRow(row,out values);

                // Update controls if row read ok
                if(result) {
                    load.Value = new Decimal(values[0]);
                    kp.Value = new Decimal(values[1]);
                    ki.Value = new Decimal(values[2]);
                    kd.Value = new Decimal(values[3]);
                }
            }
            return result;
        }

        /// <summary>
        /// Writes PID table values to the device
        /// </summary>
        private void WritePID() {

            if(_isDiagnosticMode && IsConnected()) {
                bool okay = true;

                for(int i=0;i<PIDRows;i++) {
                    // Stops at the first failed row, so earlier rows may already be written to the
                    // device.
                    if(!WritePIDRow(i,this.pidControls[i,numLoad],this.pidControls[i,numKp],this.pidControls[i,numKi],this.pidControls[i,numKd])) {
                        okay = false;
                        break;
                    }
                }

                if(okay) {
                    this.MessageBoxShow("PID data written","Write PID");
                } else {
                    this.MessageBoxShowError("Unable to write PID data:\n" + Machine.GetLastError(),"Write Error");
                }
            }
        }

        /// <summary>
        /// Writes one row of PID table values to the device
        /// </summary>
        private bool WritePIDRow(int row,NumericUpDown load,NumericUpDown kp,NumericUpDown ki,NumericUpDown kd) {

            // Default to fail
            bool result = false;

            if(_isDiagnosticMode && IsConnected()) {
                float[] values = new float[4];
                values[0] = (float)load.Value;
                values[1] = (float)kp.Value;
                values[2] = (float)ki.Value;
                values[3] = (float)kd.Value;

                // Send row to device
                result = ((DeviceADRAuto)Machine).WritePIDRow(row,values);
            }
            return result;
        }

        private string GetPIDStrings() {
            string pidStr = "";

            for(int i=0;i<PIDRows;i++) {
                pidStr += GetPIDRowString(this.pidControls[i,numLoad],this.pidControls[i,numKp],this.pidControls[i,numKi],this.pidControls[i,numKd]);
            }
            return pidStr;
        }

        private string GetPIDRowString(NumericUpDown load,NumericUpDown kp,NumericUpDown ki,NumericUpDown kd) {
            // Each row is prefixed with ';' so it reads as a comment line in the CSV export.
            return String.Format(";{0},{1},{2},{3}\n",load.Value.ToString(),kp.Value.ToString(),ki.Value.ToString(),kd.Value.ToString());
        }

        /// <summary>
        /// Copies the Kp/Ki/Kd values of row 1 to every other row that has a load set
        /// </summary>
        private void PIDCopyRow1() {

            // CopyRow1
            float Kp = (float)this.numPIDkp1.Value;
            float Ki = (float)this.numPIDki1.Value;
            float Kd = (float)this.numPIDkd1.Value;
            
            PIDPresetRow(Kp,Ki,Kd,this.numPIDLoad2,this.numPIDkp2,this.numPIDki2,this.numPIDkd2);
            PIDPresetRow(Kp,Ki,Kd,this.numPIDLoad3,this.numPIDkp3,this.numPIDki3,this.numPIDkd3);
            PIDPresetRow(Kp,Ki,Kd,this.numPIDLoad4,this.numPIDkp4,this.numPIDki4,this.numPIDkd4);
            PIDPresetRow(Kp,Ki,Kd,this.numPIDLoad5,this.numPIDkp5,this.numPIDki5,this.numPIDkd5);
            PIDPresetRow(Kp,Ki,Kd,this.numPIDLoad6,this.numPIDkp6,this.numPIDki6,this.numPIDkd6);
            PIDPresetRow(Kp,Ki,Kd,this.numPIDLoad7,this.numPIDkp7,this.numPIDki7,this.numPIDkd7);
            PIDPresetRow(Kp,Ki,Kd,this.numPIDLoad8,this.numPIDkp8,this.numPIDki8,this.numPIDkd8);
            PIDPresetRow(Kp,Ki,Kd,this.numPIDLoad9,this.numPIDkp9,this.numPIDki9,this.numPIDkd9);
            PIDPresetRow(Kp,Ki,Kd,this.numPIDLoad10,this.numPIDkp10,this.numPIDki10,this.numPIDkd10);
        }

        private void PIDPresetRow(float Kp,float Ki,float Kd,NumericUpDown numLoad,NumericUpDown numKp,NumericUpDown numKi,NumericUpDown numKd) {

            // Only update remaining row if a load has been set for it
            if(numLoad.Value != 0) {
                numKp.Value = new Decimal(Kp);
                numKi.Value = new Decimal(Ki);
                numKd.Value = new Decimal(Kd);
            }
        }

        /// <summary>
        /// Reads the valve offset parameters from the device
        /// </summary>
        private bool ReadValveOffset() {

            bool result = true;

            if((_isPIDStatsMode || _isDiagnosticMode) && IsConnected()) {

                // Get valve offset data from device
                float scaler;
                uint timeout;
                float offset;

                result = ((DeviceADRAuto)Machine).ReadValveOffset(out scaler,out timeout,out offset);

                // Update controls if ok
                if(result) {
                    this.numValveOffsetScaler.Value = new Decimal(scaler);
                    // The device holds the timeout in milliseconds and the control shows seconds.
                    // For example, 2500 is shown as 2.5. The write path multiplies by 1000.
                    this.numValveOffsetTimeout.Value = ((decimal)timeout / 1000);
                    this.lblValveOffset.Text = offset.ToString("0.00") + "%";

                    // Enable write button
                    this.btnWriteValveOffset.Enabled = true;
                } else {
                    this.MessageBoxShowError("Unable to read valve offset parameters:\n" + Machine.GetLastError(),"Read Error");
                }
            }
            return result;
        }

        private void WriteValveOffset() {

            if(_isDiagnosticMode && IsConnected()) {
                // Seconds are converted to milliseconds. Any fraction below 1 ms is truncated by
                // the uint cast.
                if(((DeviceADRAuto)Machine).WriteValveOffset((float)this.numValveOffsetScaler.Value,(uint)(this.numValveOffsetTimeout.Value * 1000))) {
                    this.MessageBoxShow("Valve offset parameters written","Write valve Offset");
                } else {
                    this.MessageBoxShowError("Unable to write valve offset parameters:\n" + Machine.GetLastError(),"Write Error");
                }
            }
        }

        private bool ReadTareDelay() {

            bool result = true;

            if(_isDiagnosticMode && IsConnected()) {

                // Get tare delay from device
                uint delay;

                result = ((DeviceADRAuto)Machine).ReadTareDelay(out delay);

                // Update controls if ok
                if(result) {
                    // Device milliseconds are shown as seconds. For example, 1500 is shown as 1.5.
                    this.numTareDelay.Value = (decimal)(delay) / 1000;
                } else {
                    this.MessageBoxShowError("Unable to read tare delay:\n" + Machine.GetLastError(),"Read Error");
                }
            }
            return result;
        }

        private void WriteTareDelay() {

            if(_isDiagnosticMode && IsConnected()) {
                if(((DeviceADRAuto)Machine).WriteTareDelay((uint)(this.numTareDelay.Value * 1000))) {
                    this.MessageBoxShow("Tare delay written","Tare Delay");
                } else {
                    this.MessageBoxShowError("Unable to write tare delay:\n" + Machine.GetLastError(),"Write Error");
                }
            }
        }

        private void EnterDFUMode() {
            ((DeviceADR)Machine).DFUMode();
        }

        private void UploadDebug() { 

            // Save the device debug log to a file
            if(IsConnected()) {

                // Present a save as dialog box
                SaveFileDialog dlgFile = new SaveFileDialog();
                // Default name stamped with date and time, for example ADRDebug_010224_153000.txt.
                dlgFile.FileName = "ADRDebug_" + DateTime.Now.ToString("ddMMyy_HHmmss") + ".txt";
                dlgFile.Filter = "Debug Files(*.txt)|*.txt|All files (*.*)|*.*";

                if(dlgFile.ShowDialog() == DialogResult.OK) {

                    try {

                        List<string> debugData = new List<string>();

                        if(((DeviceADR)Machine).ReadDebugFile(out debugData)) {
                            // Open file and store data
                            using(StreamWriter rawData = new StreamWriter(dlgFile.FileName,false)) {
                                foreach(string line in debugData) {
                                    rawData.WriteLine(line);
                                }
                                rawData.Close();
                            }
                            this.MessageBoxShow("Debug log saved OK","Information");
                        } else {
                            this.MessageBoxShowError("Error uploading debug log:\n" + Machine.GetLastError(),"Upload Error");
                        }

                    } catch(Exception e) {
                        this.MessageBoxShowError("Error uploading debug log:\n" + e.Message,"Upload Error");
                    }
                }
                dlgFile.Dispose();
            }
        }

        #endregion

        #region Automatic Test

        private void ToggleAutoTest() {

            // Toggle settings
            if(autoTestTimer.Enabled) {
                StopAutoTest();
                // Stopping automatic testing also stops a test that is still running on frame 1.
                if(_frameStatus[0].IsRunning) {
                    ToggleTestState(BRAMEDEXDefinitions.Frame.Number_1);
                }
            } else {
                // If random intervals are selected, validate min/max intervals before the first test starts
                if(!chkAutoTestRandom.Checked || (numAutoTestRunMin.Value < numAutoTestRunMax.Value && numAutoTestDwellMin.Value < numAutoTestDwellMax.Value)) {
                    if(ToggleTestState(BRAMEDEXDefinitions.Frame.Number_1)) {
                        btnAutoTest.Text = "Stop";
                        lblAutoTestCountDown.Visible = true;
                        lblAutoTestCycles.Visible = true;
                        SetAutoTestRunInterval();
                        _autoTestCycles = 0;
                    }
                } else {
                    this.MessageBoxShowError("Min values must be < Max values","Random Settings");
                }
            }
        }

        private void SetAutoTestRunInterval() {

            // Set countdown to some value, maybe random
            if(chkAutoTestRandom.Checked) {
                Random randGen = new Random();
                // Random.Next's upper bound is exclusive. For example, min 5 and max 10 gives 5 to
                // 9 seconds.
                _autoTestCountDown = randGen.Next((int)numAutoTestRunMin.Value,(int)numAutoTestRunMax.Value);
            } else {
                _autoTestCountDown = (int)numAutoTestRunMin.Value;
            }

            _autoTestTicks = Environment.TickCount;
            // The countdown is in seconds and the timer interval in milliseconds. A zero countdown
            // would make the interval zero, which the Timer rejects.
            autoTestTimer.Interval = _autoTestCountDown * 1000;
            autoTestTimer.Enabled = true;
            // Tells the timer handler which phase just ended: a run phase here, a dwell phase in
            // SetAutoTestDwellInterval.
            _autoTestIsRunPhase = true;
        }

        private void SetAutoTestDwellInterval() {

            // Set countdown to some value, maybe random
            if(chkAutoTestRandom.Checked) {
                Random randGen = new Random();
                _autoTestCountDown = randGen.Next((int)numAutoTestDwellMin.Value,(int)numAutoTestDwellMax.Value);
            } else {
                _autoTestCountDown = (int)numAutoTestDwellMin.Value;
            }

            _autoTestTicks = Environment.TickCount;
            autoTestTimer.Interval = _autoTestCountDown * 1000; 
            autoTestTimer.Enabled = true;
            _autoTestIsRunPhase = false;
        }

        private void StopAutoTest() {
            autoTestTimer.Enabled = false;
            lblAutoTestCountDown.Visible = false;
            lblAutoTestCycles.Visible = false;
            btnAutoTest.Text = "Start";
        }

        #endregion

        #endregion
    }
}
