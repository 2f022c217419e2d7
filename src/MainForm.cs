/*
 * Runs the logger's main window: it connects to a test machine over telnet, builds a device object
 * that matches the machine's sign-on reply, reads its configuration and lays out the graphs and
 * per-frame controls for that product. The constructor checks for ZedGraph.dll, sizes the
 * per-frame arrays and loads saved settings. InitialiseForm then binds those arrays to the form's
 * graphs and controls, and it has to run before any connection is made. ToggleConnection calls
 * Connect or Disconnect and then refreshes the title and buttons. Connect and Disconnect share
 * Machine, _commsIfc, _results, _frameControls and _frameSamples, and each ends by re-running
 * InitialiseGraphs for the device that Machine now holds.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.ComponentModel;
using System.Linq;
using ZedGraph;
using static BRAMEDEX.BRAMEDEXDefinitions;

namespace BRAMEDEX
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		///
		/// Exported interface
		///

		public static MainForm Instance;
		
		/// <summary>
		/// Replaced on every successful telnet connect with a subclass chosen from the sign-on
		/// reply. On disconnect it is replaced with a placeholder DeviceADR or DeviceDSU, so code
		/// that reads Machine.Type while disconnected still has an object to use.
		/// </summary>
		public Device Machine;
		
		public InfoForm InfoPopup;

		/// <summary>
		/// Base folder loaded from settings. ReadDeviceConfig appends the machine serial number
		/// with no separator, so base "Results\" and serial "A1" give "Results\A1".
		/// </summary>
		public string TestResultsPath = "";
		/// <summary>
		/// Set only after a successful config read and reset to empty by Disconnect, so an empty
		/// value means no machine folder is known.
		/// </summary>
		public string MachineTestResultsPath = "";
		public string PIDResultsPath = "";

		///
		/// Private members
		///

		private Device				_devicePrev;
		/// <summary>
		/// A new Telnet object is created for each connect attempt. It stays null before the first
		/// attempt, and IsConnected treats null as disconnected.
		/// </summary>
		private CommsInterface		_commsIfc;

		private string				_hostName;

		/// <summary>
		/// True only while Connect is running; it is cleared at the end of Connect whether or not
		/// the connection succeeded.
		/// </summary>
		private bool				_isConnecting = false;

		private   Units				_currentUnits;

		private CloneProgress		_cloningProgressDlg;

		private bool				_isCheckOrphansWhileCloning = false;

		/// <summary>
		/// Indexes into every per-frame array (_results, _frameControls, _frameSamples,
		/// _frameStatus).
		/// </summary>
		private const int FRAME_1 = 0;
		private const int FRAME_2 = 1;

		/// <summary>
		/// Sized to MAX_FRAMES in the constructor.
		/// </summary>
		private	Device.FrameStatus[] _frameStatus;

		private DeviceADR.ADRFrameStatus _ADRFrameStatus;
		private DeviceADRAuto.PIDStatus _pidStatus;

		private bool _updatingStatus;

		private uint _prevADRErrorWord;
		private byte _prevStopReason;

		private float[] _sensorValues;

		private	NVSettings	_nvSettings;

		/// <summary>
		/// Each Samples buffer is allocated in Connect once the product, and therefore MaxPoints,
		/// is known.
		/// </summary>
		private FrameSamples[]		_frameSamples;

		TestResults[]			_results;
		private string _loggerTitle = "BRAMEDEX Logger";
		private   System.Windows.Forms.Label[]    _sensorReadouts;
		private FrameControls[] _frameControls;

		private string _ADRHomeScreenErrorText = "";

		private PIDView _PIDView;

		private		bool		_isTestRunning;

		public bool IsTestRunning
		{
			get { return _isTestRunning; }
		}

		private		bool		_isUploadSuppressed;

		private int _updateMin_ms = -1;
		private int _updateMax_ms;
		private float _updateAvg_ms;

		private bool _isHandlingTimerTick;

		/// <summary>
		/// Status timer period in seconds, set in InitialiseForm; for example, a 250 ms interval
		/// gives 0.25.
		/// </summary>
		private float _updateInterval;

		private bool _isDiagnosticMode;
		private bool _isPIDStatsMode;
		private bool _isShowPID;

		private int _ticksUpdateWDStats = 0; // used to reduce number of calls to only update every X ticks

		/// <summary>
		/// The PID gain table has 10 load rows, each with four columns: load, Kp, Ki and Kd.
		/// </summary>
		const int PIDRows = 10;
		const int PIDCols = 4;

		/// <summary>
		/// Column indexes into the second dimension of pidControls.
		/// </summary>
		const int numLoad = 0;
		const int numKp = 1;
		const int numKi = 2;
		const int numKd = 3;

		/// <summary>
		/// Indexed as [row, column], with the column taken from numLoad..numKd.
		/// </summary>
		NumericUpDown[,]	pidControls = new NumericUpDown[PIDRows, PIDCols];

		/// <summary>
		/// 10 rows × 4 columns = 40 controls.
		/// </summary>
		const int numPIDCntls = PIDRows * PIDCols;

		private bool _isADRRemoteControl = true; // ensures buttons etc are enabled

		int _autoTestTicks;
		int _autoTestCountDown;
		int _autoTestCycles;
		bool _autoTestIsRunPhase;
		
		bool _autoCycleInProgress;

		private bool _usingBarcode;
		private bool _waitingForInitialBarcode;

		/// <summary>
		/// One flag per frame, sized to MAX_FRAMES like the other per-frame arrays.
		/// </summary>
		private bool[] _isRunning = new bool[MAX_FRAMES];
		private bool[] _isIdleInterlock = new bool[MAX_FRAMES];
		
		const int InterlockActive = 10;

		private bool _isAutoTimerActive;

		///
		/// Form controls
		///
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblReadoutCh1;
		private System.Windows.Forms.Label lblReadoutCh2;
		private System.Windows.Forms.Label lblReadoutCh3;
		private System.Windows.Forms.Label lblReadoutCh4;
		private System.Windows.Forms.Timer statusUpdateTimer;
		private TabControl tabFrames;
		private TabPage tabPageFrame2;
		private ZedGraphControl zedGraphFrame2;
		private Button btnConnect;
		private TextBox txtHostname;
		private System.Windows.Forms.Label label1;
		private ToolTip toolTip1;
		private System.Windows.Forms.Label lblFrameStatus2;
		private System.Windows.Forms.Label lblFrame2;
		private Button btnStartTest2;
		private Button btnExit;
		private System.Windows.Forms.Label lblFrameSamples2;
		private System.Windows.Forms.Label label11;
		private PictureBox pictureBox1;
		private System.Windows.Forms.Label lblTitleCh1;
		private System.Windows.Forms.Label lblTitleCh2;
		private System.Windows.Forms.Label lblTitleCh3;
		private System.Windows.Forms.Label lblTitleCh4;
		private CheckBox chkLoadAgainstTime2;
		private System.Windows.Forms.Label lblCommsStats;
		private System.Windows.Forms.Label lblCommsStatsValues;
		private GroupBox groupBox1;
		private CheckBox chkShowSetpoint;
		private GroupBox grpPIDParams;
		private CheckBox chkShowKi;
		private CheckBox chkShowKp;
		private CheckBox chkShowActuatorPosition;
		private CheckBox chkShowErrorsum;
		private CheckBox chkShowFeedback;
		private CheckBox chkShowError;
		private Panel pnlPID;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label lblFeedback2;
		private System.Windows.Forms.Label label10;
		private Panel pnlDSUFrame2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label8;
		private CheckBox chkShowDrive;
		private Button btnResultsPath;
		private TabPage tabPageDiagnostics;
		private TextBox txtWatchdogStats;
		private Button btnWatchdogStatsRefresh;
		private Button btnWatchdogStatsClearAll;
		private Button btnWatchdogStatsClearIdle;
		private CheckBox chkAutoWatchdogStats;
		private Button btnWatchdogStatsCopy;
		private System.Windows.Forms.Label lblPIDColour1;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label lblPIDColour2;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label lblFirmwareVersion;
		private Button btnLoadFrameDataFromSDCard;
		private GroupBox groupBox2;
		private GroupBox groupBox3;
		private System.Windows.Forms.Label label41;
		private System.Windows.Forms.Label label40;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.Label label38;
		private Button btnPIDWrite;
		private Button btnPIDRead;
		private System.Windows.Forms.Label label37;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label lblColumnKd;
		private System.Windows.Forms.Label lblColumnKi;
		private System.Windows.Forms.Label lblColumnKp;
		private System.Windows.Forms.Label label23;
		private GroupBox groupBox4;
		private GroupBox groupBox6;
		private System.Windows.Forms.Label label47;
		private System.Windows.Forms.Label label46;
		private System.Windows.Forms.Label label44;
		private Button btnReadValveOffset;
		private Button btnWriteValveOffset;
		private Button btnPIDCopyRow1;
		private Button btnDFUMode;
		private Button btnUploadDebug;
		private System.Windows.Forms.Label label49;
		private CheckBox chkShowDiagnosticCode;
		private System.Windows.Forms.Label label50;
		private Button button1;
		private Button btnAutoTest;
		private System.Windows.Forms.Timer autoTestTimer;
		private GroupBox groupBox5;
		private NumericUpDown numAutoTestDwellMax;
		private NumericUpDown numAutoTestRunMax;
		private System.Windows.Forms.Label label53;
		private System.Windows.Forms.Label label51;
		private System.Windows.Forms.Label label52;
		private System.Windows.Forms.Label label32;
		private NumericUpDown numAutoTestDwellMin;
		private NumericUpDown numAutoTestRunMin;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label label55;
		private System.Windows.Forms.Label label54;
		private System.Windows.Forms.Label label30;
		private CheckBox chkAutoTestRandom;
		private Button btnSavePID;
		private Button btnLoadPID;
		private Button btnOpenPIDFile;
		private Button btnStartTest1a;
		private Button btnClearSettings;
		private NumericUpDown numPasscode;
		private System.Windows.Forms.Label lblPasscode;
		private GroupBox groupBox7;
		private NumericUpDown numTareDelay;
		private System.Windows.Forms.Label label19;
		private Button btnReadTareDelay;
		private Button btnWriteTareDelay;
		private System.Windows.Forms.Label lblTest;
		private Button btnTest;
		private CheckBox chkAutoUpload;
		private CheckBox chkForceFSRefresh;
		public System.Windows.Forms.Label lblActuatorPosition;
		public System.Windows.Forms.Label lblDemand;
		public System.Windows.Forms.Label lblFeedbackErrorSum;
		public System.Windows.Forms.Label lblFeedback;
		public System.Windows.Forms.Label lblSetpoint;
		public System.Windows.Forms.Label lblFeedbackError;
		public System.Windows.Forms.Label lblFSMState;
		public NumericUpDown numPIDkd10;
		public NumericUpDown numPIDkd9;
		public NumericUpDown numPIDkd8;
		public NumericUpDown numPIDkd7;
		public NumericUpDown numPIDkd6;
		public NumericUpDown numPIDkd5;
		public NumericUpDown numPIDkd4;
		public NumericUpDown numPIDkd3;
		public NumericUpDown numPIDki10;
		public NumericUpDown numPIDkd2;
		public NumericUpDown numPIDki9;
		public NumericUpDown numPIDkd1;
		public NumericUpDown numPIDki8;
		public NumericUpDown numPIDki7;
		public NumericUpDown numPIDki6;
		public NumericUpDown numPIDki5;
		public NumericUpDown numPIDki4;
		public NumericUpDown numPIDki3;
		public NumericUpDown numPIDkp10;
		public NumericUpDown numPIDki2;
		public NumericUpDown numPIDkp9;
		public NumericUpDown numPIDki1;
		public NumericUpDown numPIDkp8;
		public NumericUpDown numPIDkp7;
		public NumericUpDown numPIDkp6;
		public NumericUpDown numPIDkp5;
		public NumericUpDown numPIDkp4;
		public NumericUpDown numPIDkp3;
		public NumericUpDown numPIDLoad10;
		public NumericUpDown numPIDkp2;
		public NumericUpDown numPIDLoad9;
		public NumericUpDown numPIDkp1;
		public NumericUpDown numPIDLoad8;
		public NumericUpDown numPIDLoad7;
		public NumericUpDown numPIDLoad6;
		public NumericUpDown numPIDLoad5;
		public NumericUpDown numPIDLoad4;
		public NumericUpDown numPIDLoad3;
		public NumericUpDown numPIDLoad2;
		public NumericUpDown numPIDLoad1;
		public NumericUpDown numValveOffsetTimeout;
		public NumericUpDown numValveOffsetScaler;
		public System.Windows.Forms.Label lblValveOffset;
		private System.Windows.Forms.Label label17;
		private GroupBox groupBox8;
		private TabPage tabHistory;
		private ResultsView resultsView;
		private BackgroundWorker backgroundCloneThread;
		private CheckBox chkAutoPrint;
		private TabPage tabPageFrame1;
		private Pacebar pacebar1;
		private CheckBox chkLoadAgainstTime1;
		private System.Windows.Forms.Label lblFrameSamples1;
		private System.Windows.Forms.Label lblADRDiagnostic;
		private System.Windows.Forms.Label lblAutoTestCycles;
		private System.Windows.Forms.Label lblAutoTestCountDown;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lblFrameStatus1;
		private System.Windows.Forms.Label label6;
		private ZedGraphControl zedGraphFrame1;
		private Button btnStartTest1;

		///
		/// MainForm CONSTRUCTOR
		/// 
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			if (System.IO.File.Exists("ZedGraph.dll"))
			{
				// The designer setup runs only if ZedGraph.dll exists in the working directory.
				// Otherwise the else branch shows an error and throws, so the form is never
				// constructed.
				InitializeComponent();
				
				// Initialise public data
				Instance = this;

				// get command line
				string[] args = System.Environment.GetCommandLineArgs();

				// args[0] is the program path, so a length above 1 means at least one switch was
				// given.
				if (args.Length > 1)
				{
					// Only the exact spellings /DIAG and /diag match; a mixed-case form such as
					// /Diag does not.
					_isDiagnosticMode = (args.Contains("/DIAG") || args.Contains("/diag"));

					// Diagnostic mode always implies PID stats mode.
					_isPIDStatsMode = (args.Contains("/PID") || args.Contains("/pid") || _isDiagnosticMode);

					// btnAutoTest's visibility is set only when switches are present; otherwise it
					// keeps its designer value.
					btnAutoTest.Visible = _isADRRemoteControl;
				}

				// Initialise private members
				_results = new TestResults[MAX_FRAMES];
				// Starts as SI; ReadDeviceConfig later switches it to the machine's own unit
				// setting.
				_currentUnits = new Units(Units.Setting.SI);

				// These arrays are only sized here. Their elements are filled in InitialiseForm,
				// so that method must run before anything indexes them.
				_sensorReadouts = new System.Windows.Forms.Label[MAX_SENSORS];
				_nvSettings = new NVSettings("Settings");
				_frameControls = new FrameControls[MAX_FRAMES];
				_frameStatus = new Device.FrameStatus[MAX_FRAMES];
				_frameSamples = new FrameSamples[MAX_FRAMES];

				// Must follow InitializeComponent and the NVSettings creation, because it writes
				// directly into the auto-upload and auto-print checkboxes.
				LoadSettings();
			}
			else
			{
				MessageBox.Show(this, "Unable to locate ZedGraph.dll.\nBRAMEDEX Logger will now exit.", "File Missing",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw new Exception();
			}
		}

		public void InitialiseForm()
		{
			// Frame 1 and frame 2 each get their own graph control and default title.
			_results[FRAME_1] = new TestResults(FRAME_1, this.zedGraphFrame1, "Frame 1");
			_results[FRAME_2] = new TestResults(FRAME_2, this.zedGraphFrame2, "Frame 2");

			_sensorReadouts[0] = lblReadoutCh1;
			_sensorReadouts[1] = lblReadoutCh2;
			_sensorReadouts[2] = lblReadoutCh3;
			_sensorReadouts[3] = lblReadoutCh4;

			_frameControls[FRAME_1].StartButton = btnStartTest1;
			// Only frame 1 has an alternate start button; frame 2's StartButtonAlt is left unset.
			_frameControls[FRAME_1].StartButtonAlt = btnStartTest1a;
			_frameControls[FRAME_1].LblStatus = lblFrameStatus1;
			_frameControls[FRAME_1].LblNumSamples = lblFrameSamples1;
			_frameControls[FRAME_1].ChkLoadVsTime = chkLoadAgainstTime1;

			_frameControls[FRAME_2].StartButton = btnStartTest2;
			_frameControls[FRAME_2].LblStatus = lblFrameStatus2;
			_frameControls[FRAME_2].LblNumSamples = lblFrameSamples2;
			_frameControls[FRAME_2].ChkLoadVsTime = chkLoadAgainstTime2;

			// Copies the host name loaded by LoadSettings into the text box.
			InitialiseCommsControls();

			InfoPopup = new InfoForm();

			// For example, an Interval of 100 ms gives 0.1 s.
			_updateInterval = statusUpdateTimer.Interval / 1000f;

			resultsView.Initialise();

			// The PID view draws on frame 2's results and graph, because the second tab holds
			// either DSU frame 2 or the PID chart.
			_PIDView = new PIDView(this, _results[FRAME_2]);

			if (_isPIDStatsMode) _PIDView.CreateCurves();
		}

		/// <summary>
		/// Returns the connection state after the toggle, which may be false even after a connect
		/// request.
		/// </summary>
		public bool ToggleConnection()
		{
			bool isConnected = IsConnected();

			if (!isConnected)
			{
				// Attempt a telnet connection
				string[] connInfo = new string[3]
				{
					txtHostname.Text,
					"00010001",
					"BRAMEDEX-GDSU"
				};

				// Passes the host name plus two fixed strings, in this order, to Telnet.Connect.
				Connect(true, connInfo);
			}
			else
			{
				Disconnect(false);
			}

			// Re-read after the call, because Connect can fail, or can succeed and then disconnect
			// itself after a config or firmware check fails.
			isConnected = IsConnected();

			// The serial number is added to the title only when the device reported a non-empty
			// one.
			if (isConnected && (Machine.SerialNumber != ""))
			{
				Text = _loggerTitle + string.Format(" [S/N: {0}]", Machine.SerialNumber);
			}
			else
			{
				Text = _loggerTitle;
			}

			resultsView.EnableTestResultButtons(isConnected);

			btnConnect.Text = (isConnected) ? "Disconnect" : "Connect";
			// The host name is locked while connected so it cannot differ from the live
			// connection.
			txtHostname.Enabled = !isConnected;

			return isConnected;
		}

		/// <summary>
		/// False before the first connect attempt, because _commsIfc is still null.
		/// </summary>
		public bool IsConnected()
		{
			return ((_commsIfc != null) && _commsIfc.IsConnected());
		}

		/// <summary>
		/// Returns the previous state so a caller can pause and restore the timer, e.g. bool was =
		/// StatusUpdateEnable(false); ...; StatusUpdateEnable(was).
		/// </summary>
		public bool StatusUpdateEnable(bool isEnable)
		{
			bool prevEnable = statusUpdateTimer.Enabled;

			statusUpdateTimer.Enabled = isEnable;

			return prevEnable;
		}

		/// <summary>
		/// Defaults used when a key is absent: auto-upload on, auto-print off, empty result paths.
		/// </summary>
		void LoadSettings()
		{
			_nvSettings.ReadBool("AutoUpload", ref this.chkAutoUpload, true);
			_nvSettings.ReadBool("AutoPrint", ref this.chkAutoPrint, false);
			// _hostName is only used to fill the text box. SaveSettings stores the text box
			// contents, so edits the user makes there are what persist.
			_nvSettings.ReadString("HostName", out _hostName, "BRAMEDEX-DSU01");

			_nvSettings.ReadString("TestResultsPath", out TestResultsPath, "");
			_nvSettings.ReadString("PIDResultsPath", out PIDResultsPath, "");
		}

		/// <summary>
		/// Writes the same keys that LoadSettings reads.
		/// </summary>
		void SaveSettings()
		{
			_nvSettings.WriteBool("AutoUpload", this.chkAutoUpload.Checked);
			_nvSettings.WriteBool("AutoPrint", this.chkAutoPrint.Checked);
			_nvSettings.WriteString("HostName", this.txtHostname.Text);
			_nvSettings.WriteString("TestResultsPath", TestResultsPath);
			_nvSettings.WriteString("PIDResultsPath", PIDResultsPath);
		}

		///
		/// Initialise controls
		///
		void InitialiseCommsControls()
		{
			txtHostname.Text = _hostName;
		}

		///
		/// Prepare graph X-axes for next test, depending on current test type
		///
		void InitialiseGraphs()
		{
			string title;
			bool isDSU = (Machine.Type == Device.BRAMEDEXProduct.DSU);
			// DSU samples every 0.1 s, ADR every 0.25 s; the value is passed to SetSampleInterval
			// for each frame.
			float interval = isDSU ? 0.1f : 0.25f;

			// Loops over the device's MaxFrames, while _results and _frameControls are sized to
			// MAX_FRAMES, so MaxFrames must not exceed MAX_FRAMES.
			for (int i = 0; i < Machine.MaxFrames; i++)
			{
				bool isMarshall = false;

				// Device-based titles are used only while connected; otherwise they read "Frame
				// 1", "Frame 2".
				if (IsConnected())
				{
					if (isDSU)
					{
						title = GetDSUTestTitle(i);
						// The Marshall flag is only ever set for DSU frames. It decides whether
						// the load-vs-time checkbox can be toggled.
						isMarshall = Machine.IsMarshallTest((Frame)i);
					}
					else
					{
						title = GetADRTestTitle();
					}
				}
				else
				{
					title = "Frame " + (i + 1);
				}

				// Set OK for ADR, due to "100,00.0%" (13 chars)
				TestResults.DisplayMode displayMode = isDSU ? TestResults.DisplayMode.LoadVsDisplacement : TestResults.DisplayMode.LoadVsTime; 
				_results[i].SetTestDetails(title, _currentUnits.GetSetting(), isMarshall, displayMode, true);

				_results[i].SetSampleInterval(interval);

				// ADR frames start with load-vs-time checked and DSU frames unchecked, matching
				// the displayMode chosen above.
				_frameControls[i].ChkLoadVsTime.Checked = !isDSU;
				_frameControls[i].ChkLoadVsTime.Enabled = isMarshall;

				// Test if DSU or in PID mode - set test buttons status as appropriate
				// if ADR normal mode then set greyed out as no hold-down management software
				_frameControls[i].StartButton.Visible = (isDSU || _isADRRemoteControl);

				if (Machine == null || !IsConnected())
				{
					// A disconnected frame shows "Disconnected"; otherwise it is "No test
					// selected" or "Ready" depending on whether a test is assigned.
					_frameControls[i].LblStatus.Text = "Disconnected";
				}
				else
				{
					// splitting up the idle conditions to clarify
					if (Machine.IsUnassignedTest((Frame)i))
					{
						_frameControls[i].LblStatus.Text = "No test selected";
					}
					else
					{
						_frameControls[i].LblStatus.Text = "Ready";
					}
				}
			}

			InitialiseDisplays();

			// the second tab holds DSU frame 2 or the PID chart; ShowPIDStats(false) removes it
			if (tabFrames.TabPages[1] != tabPageFrame2)
			{
				// Reinserting at index 1 restores the tab in front of the others, so each call
				// starts from the same tab layout before the product-specific case below.
				tabFrames.TabPages.Insert(1, tabPageFrame2);
			}

			// ADR-Auto shows the PID tab only in PID stats mode, ADR-Touch always removes it, and
			// DSU rebuilds the two-frame layout.
			switch (Machine.Type)
			{
				case Device.BRAMEDEXProduct.ADRAuto:
					ShowPIDStats(_isPIDStatsMode);

					// charts linked to diagnostic mode
					if (_isPIDStatsMode)
					{
						// Curves are added only after ShowPIDStats has set up the PID panel.
						_PIDView.AddCurves();
					}
					break;

				case Device.BRAMEDEXProduct.ADRTouch:
					ShowPIDStats(false);
					break;

				case Device.BRAMEDEXProduct.DSU:
					// add the DSU second frame box and graph
					zedGraphFrame2.GraphPane.CurveList.Clear();
					zedGraphFrame2.GraphPane.GraphObjList.Clear();   // the PID chart's marker letters
					// Frame 2's curves and objects are cleared first because the PID chart shares
					// this graph control. AddGraphCurves then rebuilds the frame 2 curves.
					_results[1].AddGraphCurves();

					tabPageFrame1.Text = "Frame 1";
					tabPageFrame2.Text = "Frame 2";
					lblTitleCh1.Text = "Load 1";
					lblFrameStatus2.Visible = true;
					lblFrame2.Visible = true;
					grpPIDParams.Visible = false;
					pnlPID.Visible = false;
					pnlDSUFrame2.Visible = true;
					// Graph dimensions are set after the curves exist and the DSU panel is
					// visible.
					_results[1].ConfigureGraphDims();
					_isShowPID = false;
					break;
			}
		}

		private void ShowPIDStats(bool bShow)
		{
			// Records which view the second tab is showing.
			_isShowPID = bShow;

			if (bShow)
			{
				// hide the DSU refs
				tabPageFrame2.Text = "PID";
				_PIDView.Show();
				
				pnlPID.Visible = true;
				pnlDSUFrame2.Visible = false;
				lblFrameStatus2.Visible = false;
				lblFrame2.Visible = false;
				// Redrawn after the panels are switched, so the chart is drawn at the PID panel's
				// layout.
				_PIDView.Redraw();
			}
			else
			{
				// remove the tabpage
				tabFrames.TabPages.Remove(tabPageFrame2);

				// revert to frame data title
				tabPageFrame1.Text = "Frame Data";
				// With the second tab gone, frame 1 is the only data view, so it gets the generic
				// titles.
				lblTitleCh1.Text = "Load";
			}

			// The PID parameter group follows the same show/hide choice in both branches.
			grpPIDParams.Visible = bShow;
		}

		private string GetDSUTestTitle(int frame)
		{
			// For example, frame 0 with frame type "X", test "Y" and standard "Z" gives "Frame 1
			// (X, Test: Y - Z)". An empty test type gives "Frame 1 (X, Test: Unassigned)".
			string title = "Frame " + (frame + 1);

			if (IsConnected())
			{
				string frameType = Machine.GetFrameType((Frame)frame);
				string testStd = Machine.GetTestType((Frame)frame);

				// The standard is appended only when a test type exists.
				if (testStd != "")
				{
					testStd += " - " + Machine.GetTestStd((Frame)frame);
				}
				else testStd = "Unassigned";

				title += string.Format(" ({0}, Test: {1})", frameType, testStd);
			}

			return title;
		}

		private string GetADRTestTitle()
		{
			// ADR titles always use frame 1's description, so every frame gets the same title.
			return Machine.GetTestDescription(Frame.Number_1);
		}

		///
		/// make sure that the charts and display labels are displayed correctly (DSU has more)
		/// 
		private void InitialiseDisplays()
		{
			// DSU shows four sensor readouts; ADR shows only channel 1 plus the pace bar and
			// diagnostic code.
			bool isDSU = (Machine.Type == Device.BRAMEDEXProduct.DSU);

			// 2/14/14 - initialise right-hand sensor readouts
			lblReadoutCh2.Visible = isDSU;
			lblReadoutCh3.Visible = isDSU;
			lblReadoutCh4.Visible = isDSU;

			// 3/14/14 - initialise right-hand sensor titles
			lblTitleCh2.Visible = isDSU;
			lblTitleCh3.Visible = isDSU;
			lblTitleCh4.Visible = isDSU;

			// 11/14/14 - initialise ADR PaceBar
			pacebar1.Visible = !isDSU;

			// 23/03/15 - initialise diagnostic code display
			lblADRDiagnostic.Visible = !isDSU;

			// Even indexes show force units and odd indexes show displacement. For example, i = 2
			// (channel 3) shows force and i = 3 (channel 4) shows displacement.
			for (int i = 0; i < _sensorReadouts.Length; i++)
			{
				// 2/14/14 - Set text for all sensor readouts rather than just first one
				string units = (i % 2 == 0) ? _currentUnits.ForceLegend(false) : _currentUnits.DisplacementLegend(false);
				// A placeholder shown until the first status reading arrives.
				_sensorReadouts[i].Text = "---.-- " + units;
			}
		}

		/// <summary>
		/// Returns whether the status timer is running at the end. That is false for the non-telnet
		/// path and for any failed or aborted connect.
		/// </summary>
		bool Connect(bool isTelnet, string[] connectionInfo)
		{
			bool isTimerRunning = false;

			_isConnecting = true;

			InfoPopup.ShowMessage("Connecting with machine...");

			if (isTelnet)
			{
				_commsIfc = new Telnet();

				// Both a successful connect and a non-empty sign-on reply are required before a
				// device is created.
				if (_commsIfc.Connect(connectionInfo) && _commsIfc.SignonReply != "")
				{
					// Keeps the device that was in use before this connection.
					_devicePrev = Machine;

					// Checked in order; any reply that contains neither ADR marker is treated as a
					// DSU.
					if (_commsIfc.SignonReply.Contains("ADR-Auto")) // ADR Auto
					{
						Machine = new DeviceADRAuto(_commsIfc);
					}
					else if (_commsIfc.SignonReply.Contains("ADR-Touch")) // ADR Legacy
					{
						Machine = new DeviceADRTouch(_commsIfc);
					}
					else // DSU
					{
						Machine = new DeviceDSU(_commsIfc);
					}

					// Now the product is known, allocate required number of samples, based on sampling mode
					int numSensors = Machine.MaxSensors;
					int numPoints = Machine.MaxPoints;

					// Holds one value per sensor for the product just detected.
					_sensorValues = new float[numSensors];

					// Allocate twice number of samples, as force and position stored in alternate fields
					_frameSamples[FRAME_1].Samples = new float[numPoints * 2];
					// For example, a MaxPoints of 1000 gives 2000 floats per frame.
					_frameSamples[FRAME_2].Samples = new float[numPoints * 2];

					// Passing true also reads frame status, and it must succeed for the connection
					// to be kept.
					if (ReadDeviceConfig(true))
					{
						lblFirmwareVersion.Text = Machine.FirmwareVersionString;

						// An out-of-date firmware version only produces a warning; the connection
						// continues.
						if (Machine.FirmwareVersion < Machine.MinFirmwareVersion)
						{
							string message =
								"The machine firmware version is out of date. Some features may not work correctly.\n\n" +
								"Required version: V" + Machine.MinFirmwareVersion.ToString("0.00") + "\n" +
								"Current version:  V" + Machine.FirmwareVersion.ToString("0.00");

							MessageBoxShow(message, "Firmware Out Of Date",
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}

						// Re-initialise graphs, since machine type may have changed since last test
						// Must be done AFTER samples allocated, as test durations depend on product type
						InitialiseGraphs();

						// Called after InitialiseGraphs so the results list reflects the newly
						// connected machine.
						resultsView.PopulateResultsView();

						switch (Machine.Type)
						{
							case Device.BRAMEDEXProduct.ADRAuto:
								// Only ADR-Auto needs extra settings read at connect; the other
								// product cases do nothing here.
								ReadPID();

								// v2.0.0.33 - read the new position offset instrument setting
								ReadValveOffset();

								// v2.0.0.34 - read the instrument setting for delay between FSM test cycle end and auto-taring
								ReadTareDelay();

								break;

							case Device.BRAMEDEXProduct.ADRTouch:
								break;

							case Device.BRAMEDEXProduct.DSU:
								break;
						}

						// Upload controls are enabled for both ADR types and disabled for DSU.
						bool	enableUploadButtons = (Machine.Type != Device.BRAMEDEXProduct.DSU);

						// v2.0.0.30 - early access for ADR
						this.btnUploadDebug.Enabled = enableUploadButtons;
						this.chkAutoUpload.Enabled = enableUploadButtons;
						this.chkForceFSRefresh.Enabled = enableUploadButtons;

						if (chkAutoUpload.Checked)
						{
							// Auto upload results files from test machine if required
							AutoUpload();
						}

						// The status timer starts only after the configuration read has succeeded.
						statusUpdateTimer.Enabled = true;

						// v2.00 - issue firmware warning if necessary
						if ((Machine.Type == Device.BRAMEDEXProduct.DSU) && (Machine.FirmwareVersionString == "COMMAND SYNTAX"))
						{
							// Note - this string is V2.00 or above
							InfoPopup.Hide();
							// Disconnect stops the timer that was just started, so the
							// isTimerRunning value read below is false in this case.
							Disconnect(false);
							MessageBoxShowError("Upgrade DSU Firmware to V2.00 or above.", "Read Error");
							lblFirmwareVersion.Text = "";
						}
					}
					else
					{
						InfoPopup.Hide();

						// User error - likely that device configured for OEM instead of DU
						// V2.0.0.37 - swap catch-all error message over, to avoid main message being replaced by wrong one
						if ((Machine.Type != Device.BRAMEDEXProduct.DSU) && (Machine.CmdReply.Contains("Error")))
						{
							// Only a non-DSU device with "Error" in its reply gets the device's
							// own error text.
							MessageBoxShowError("Unable to read device configuration:\n" + Machine.GetLastError(), "Configuration Error");
						}
						else
						{
							// V2.0.0.35 - Machine.CmdReply = "Error:0020" for an ADR, "" for DSU!  Assume a DSU error in this case
							MessageBoxShowError("Unable to read device configuration\nFor DSU, make sure unit is configured for DU mode.", "Read Error");
						}

						// Disconnecting replaces Machine, so the error above is read first.
						Disconnect(false);
						lblFirmwareVersion.Text = "";
					}
				}
				else
				{
					// Reports the comms error text when the socket connect fails or no sign-on
					// reply arrives.
					MessageBoxShowError("Unable to connect\n" + _commsIfc.GetLastError(), "Connect Error");
				}

				// Read after any internal Disconnect, so it reflects the final state.
				isTimerRunning = statusUpdateTimer.Enabled;
			}

			// Hide info dialog if not for firmware download
			if (InfoPopup.Visible)
			{
				InfoPopup.Hide();
			}

			// 11/12/14 - issue ready flag now we've finished (used to show TrueStrain on Print form)
			_isConnecting = false;

			return isTimerRunning;
		}

		void Disconnect(bool isExit)
		{
			// 6/2/15 - HDQ711 - stop statusupdatetimer to prevent exception receiving after user closes connection
			statusUpdateTimer.Enabled = false;

			// Auto-test is stopped even when isExit is true.
			StopAutoTest(); // 10/08/16 - stop auto-test upon loss of connection

			if (_commsIfc != null)
			{
				// _commsIfc is closed but not cleared, so IsConnected reports the Telnet object's
				// own state from now on.
				_commsIfc.Disconnect();
			}

			// If just called as a precursor to exiting the application, no need to clean up any further
			if (!isExit)
			{
				// Clear frame data
				for (int i = 0; i < MAX_FRAMES; i++)
				{
					// Start buttons are disabled for every frame.
					UpdateStartBtnState(_frameControls[i].StartButton, _frameControls[i].StartButtonAlt, false, false);

					_frameControls[i].ChkLoadVsTime.Checked = false;
					// Resets the displayed-sample count so a later connection starts drawing from
					// zero.
					_frameSamples[i].SamplesDisplayed = 0;

					if (_results[i] != null)
					{
						_results[i].ClearSamples(true);
					}
				}

				ShowDisconnectedState();

				// Cleared so the next connection must rebuild the path from a successful config
				// read.
				MachineTestResultsPath = "";
			}
		}

		private void ShowDisconnectedState()
		{
			resultsView.Disconnected();

			if (_isPIDStatsMode) // keep PID mode
			{
				// A placeholder ADR-Auto device on the closed interface lets InitialiseGraphs keep
				// the PID tab. While disconnected, the frame titles read "Frame n" and the status
				// reads "Disconnected".
				Machine = new DeviceADR(Device.BRAMEDEXProduct.ADRAuto, _commsIfc);

				InitialiseGraphs();

				pnlPID.Visible = true;
				pnlDSUFrame2.Visible = false;
			}
			else
			{
				// Erase any existing machine from memory
				Machine = new DeviceDSU(_commsIfc);

				InitialiseGraphs();

				pnlDSUFrame2.Visible = true; // reset to double graph layout
				pnlPID.Visible = false;
				grpPIDParams.Visible = false;
			}

			// v2.0.0.29 - bug in ADR PID diagnostic mode
			btnUploadDebug.Enabled = false;
		}

		private bool ReadDeviceConfig(bool bReadStatus)
		{
			// Short-circuit order: frame status is read only when bReadStatus is true and the
			// device config read has already succeeded.
			bool bReadOK = Machine.ReadDeviceConfig() && (!(bReadStatus) || ReadFrameStatus(true));

			if (bReadOK)
			{
				// 27/03/12 - copy current unit setting into unit hander
				_currentUnits.Select(Machine.CurrentUnits);

				MachineTestResultsPath = TestResultsPath + Machine.SerialNumber;

				// Only ADR-Auto has a valve offset, and a failed read turns the whole config read
				// into a failure.
				if (Machine.Type == Device.BRAMEDEXProduct.ADRAuto)
				{
					// For ADR-Auto, the result of ReadValveOffset replaces the success flag.
					bReadOK = ReadValveOffset();
				}

				// Highlights the machine's active test folder in the results list.
				resultsView.HighlightActiveTestFolder(Machine.ActiveTestFolder);
			}

			return bReadOK;
		}
	}
}
