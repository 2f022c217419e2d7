using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using ZedGraph;

namespace BRAMEDEX
{
	/// <summary>
	/// This is the main container of the app
	/// </summary>
	public partial class MainForm : Form
	{
		#region designer layout

		/// <summary>
		/// Create and lay out all the controls of the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.lblReadoutCh1 = new System.Windows.Forms.Label();
			this.lblReadoutCh2 = new System.Windows.Forms.Label();
			this.lblReadoutCh3 = new System.Windows.Forms.Label();
			this.lblReadoutCh4 = new System.Windows.Forms.Label();
			this.statusUpdateTimer = new System.Windows.Forms.Timer(this.components);
			this.tabFrames = new System.Windows.Forms.TabControl();
			this.tabPageFrame2 = new System.Windows.Forms.TabPage();
			this.zedGraphFrame2 = new ZedGraph.ZedGraphControl();
			this.pnlPID = new System.Windows.Forms.Panel();
			this.btnOpenPIDFile = new System.Windows.Forms.Button();
			this.btnStartTest1a = new System.Windows.Forms.Button();
			this.btnResultsPath = new System.Windows.Forms.Button();
			this.label18 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lblActuatorPosition = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.lblDemand = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.lblFeedbackError = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lblFeedbackErrorSum = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.lblFeedback = new System.Windows.Forms.Label();
			this.lblFeedback2 = new System.Windows.Forms.Label();
			this.lblFSMState = new System.Windows.Forms.Label();
			this.label49 = new System.Windows.Forms.Label();
			this.lblSetpoint = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.pnlDSUFrame2 = new System.Windows.Forms.Panel();
			this.lblFrameStatus2 = new System.Windows.Forms.Label();
			this.chkLoadAgainstTime2 = new System.Windows.Forms.CheckBox();
			this.btnStartTest2 = new System.Windows.Forms.Button();
			this.lblFrameSamples2 = new System.Windows.Forms.Label();
			this.lblFrame2 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.tabHistory = new System.Windows.Forms.TabPage();
			this.resultsView = new ResultsView();
			this.tabPageDiagnostics = new System.Windows.Forms.TabPage();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.btnSavePID = new System.Windows.Forms.Button();
			this.label17 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.btnPIDCopyRow1 = new System.Windows.Forms.Button();
			this.label41 = new System.Windows.Forms.Label();
			this.label40 = new System.Windows.Forms.Label();
			this.label39 = new System.Windows.Forms.Label();
			this.label38 = new System.Windows.Forms.Label();
			this.btnPIDWrite = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.btnPIDRead = new System.Windows.Forms.Button();
			this.label37 = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.label35 = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.numPIDkd10 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkd9 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkd8 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkd7 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkd6 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkd5 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkd4 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkd3 = new System.Windows.Forms.NumericUpDown();
			this.numPIDki10 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkd2 = new System.Windows.Forms.NumericUpDown();
			this.numPIDki9 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkd1 = new System.Windows.Forms.NumericUpDown();
			this.numPIDki8 = new System.Windows.Forms.NumericUpDown();
			this.numPIDki7 = new System.Windows.Forms.NumericUpDown();
			this.numPIDki6 = new System.Windows.Forms.NumericUpDown();
			this.numPIDki5 = new System.Windows.Forms.NumericUpDown();
			this.numPIDki4 = new System.Windows.Forms.NumericUpDown();
			this.numPIDki3 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkp10 = new System.Windows.Forms.NumericUpDown();
			this.numPIDki2 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkp9 = new System.Windows.Forms.NumericUpDown();
			this.numPIDki1 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkp8 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkp7 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkp6 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkp5 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkp4 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkp3 = new System.Windows.Forms.NumericUpDown();
			this.numPIDLoad10 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkp2 = new System.Windows.Forms.NumericUpDown();
			this.numPIDLoad9 = new System.Windows.Forms.NumericUpDown();
			this.numPIDkp1 = new System.Windows.Forms.NumericUpDown();
			this.numPIDLoad8 = new System.Windows.Forms.NumericUpDown();
			this.numPIDLoad7 = new System.Windows.Forms.NumericUpDown();
			this.numPIDLoad6 = new System.Windows.Forms.NumericUpDown();
			this.numPIDLoad5 = new System.Windows.Forms.NumericUpDown();
			this.numPIDLoad4 = new System.Windows.Forms.NumericUpDown();
			this.numPIDLoad3 = new System.Windows.Forms.NumericUpDown();
			this.numPIDLoad2 = new System.Windows.Forms.NumericUpDown();
			this.numPIDLoad1 = new System.Windows.Forms.NumericUpDown();
			this.lblColumnKd = new System.Windows.Forms.Label();
			this.lblColumnKi = new System.Windows.Forms.Label();
			this.lblColumnKp = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.numTareDelay = new System.Windows.Forms.NumericUpDown();
			this.label19 = new System.Windows.Forms.Label();
			this.btnReadTareDelay = new System.Windows.Forms.Button();
			this.btnWriteTareDelay = new System.Windows.Forms.Button();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.numValveOffsetTimeout = new System.Windows.Forms.NumericUpDown();
			this.lblValveOffset = new System.Windows.Forms.Label();
			this.label47 = new System.Windows.Forms.Label();
			this.numValveOffsetScaler = new System.Windows.Forms.NumericUpDown();
			this.label46 = new System.Windows.Forms.Label();
			this.label44 = new System.Windows.Forms.Label();
			this.btnReadValveOffset = new System.Windows.Forms.Button();
			this.btnWriteValveOffset = new System.Windows.Forms.Button();
			this.btnLoadPID = new System.Windows.Forms.Button();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.chkAutoTestRandom = new System.Windows.Forms.CheckBox();
			this.numAutoTestDwellMax = new System.Windows.Forms.NumericUpDown();
			this.numAutoTestRunMax = new System.Windows.Forms.NumericUpDown();
			this.label53 = new System.Windows.Forms.Label();
			this.label51 = new System.Windows.Forms.Label();
			this.label52 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.numAutoTestDwellMin = new System.Windows.Forms.NumericUpDown();
			this.numAutoTestRunMin = new System.Windows.Forms.NumericUpDown();
			this.label31 = new System.Windows.Forms.Label();
			this.btnAutoTest = new System.Windows.Forms.Button();
			this.label55 = new System.Windows.Forms.Label();
			this.label54 = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.btnTest = new System.Windows.Forms.Button();
			this.btnClearSettings = new System.Windows.Forms.Button();
			this.btnDFUMode = new System.Windows.Forms.Button();
			this.btnLoadFrameDataFromSDCard = new System.Windows.Forms.Button();
			this.lblCommsStatsValues = new System.Windows.Forms.Label();
			this.lblFirmwareVersion = new System.Windows.Forms.Label();
			this.numPasscode = new System.Windows.Forms.NumericUpDown();
			this.lblCommsStats = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.lblPasscode = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.txtWatchdogStats = new System.Windows.Forms.TextBox();
			this.chkAutoWatchdogStats = new System.Windows.Forms.CheckBox();
			this.btnWatchdogStatsRefresh = new System.Windows.Forms.Button();
			this.btnWatchdogStatsClearAll = new System.Windows.Forms.Button();
			this.btnWatchdogStatsCopy = new System.Windows.Forms.Button();
			this.btnWatchdogStatsClearIdle = new System.Windows.Forms.Button();
			this.btnConnect = new System.Windows.Forms.Button();
			this.txtHostname = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.chkForceFSRefresh = new System.Windows.Forms.CheckBox();
			this.chkAutoUpload = new System.Windows.Forms.CheckBox();
			this.btnExit = new System.Windows.Forms.Button();
			this.lblTitleCh1 = new System.Windows.Forms.Label();
			this.lblTitleCh2 = new System.Windows.Forms.Label();
			this.lblTitleCh3 = new System.Windows.Forms.Label();
			this.lblTitleCh4 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblTest = new System.Windows.Forms.Label();
			this.btnUploadDebug = new System.Windows.Forms.Button();
			this.chkAutoPrint = new System.Windows.Forms.CheckBox();
			this.chkShowSetpoint = new System.Windows.Forms.CheckBox();
			this.grpPIDParams = new System.Windows.Forms.GroupBox();
			this.chkShowKi = new System.Windows.Forms.CheckBox();
			this.chkShowKp = new System.Windows.Forms.CheckBox();
			this.chkShowDrive = new System.Windows.Forms.CheckBox();
			this.chkShowActuatorPosition = new System.Windows.Forms.CheckBox();
			this.chkShowError = new System.Windows.Forms.CheckBox();
			this.chkShowErrorsum = new System.Windows.Forms.CheckBox();
			this.chkShowFeedback = new System.Windows.Forms.CheckBox();
			this.chkShowDiagnosticCode = new System.Windows.Forms.CheckBox();
			this.label29 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.label50 = new System.Windows.Forms.Label();
			this.lblPIDColour2 = new System.Windows.Forms.Label();
			this.lblPIDColour1 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.autoTestTimer = new System.Windows.Forms.Timer(this.components);
			this.backgroundCloneThread = new System.ComponentModel.BackgroundWorker();
			this.btnStartTest1 = new System.Windows.Forms.Button();
			this.zedGraphFrame1 = new ZedGraph.ZedGraphControl();
			this.label6 = new System.Windows.Forms.Label();
			this.lblFrameStatus1 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.lblAutoTestCountDown = new System.Windows.Forms.Label();
			this.lblAutoTestCycles = new System.Windows.Forms.Label();
			this.lblADRDiagnostic = new System.Windows.Forms.Label();
			this.lblFrameSamples1 = new System.Windows.Forms.Label();
			this.chkLoadAgainstTime1 = new System.Windows.Forms.CheckBox();
			this.pacebar1 = new Pacebar();
			this.tabPageFrame1 = new System.Windows.Forms.TabPage();
			this.tabFrames.SuspendLayout();
			this.tabPageFrame2.SuspendLayout();
			this.pnlPID.SuspendLayout();
			this.pnlDSUFrame2.SuspendLayout();
			this.tabHistory.SuspendLayout();
			this.tabPageDiagnostics.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad1)).BeginInit();
			this.groupBox8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTareDelay)).BeginInit();
			this.groupBox6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numValveOffsetTimeout)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numValveOffsetScaler)).BeginInit();
			this.groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numAutoTestDwellMax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numAutoTestRunMax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numAutoTestDwellMin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numAutoTestRunMin)).BeginInit();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPasscode)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.grpPIDParams.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.tabPageFrame1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblReadoutCh1
			// 
			this.lblReadoutCh1.BackColor = System.Drawing.Color.Black;
			this.lblReadoutCh1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblReadoutCh1.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblReadoutCh1.ForeColor = System.Drawing.Color.Yellow;
			this.lblReadoutCh1.Location = new System.Drawing.Point(33, 130);
			this.lblReadoutCh1.Name = "lblReadoutCh1";
			this.lblReadoutCh1.Size = new System.Drawing.Size(150, 35);
			this.lblReadoutCh1.TabIndex = 1;
			this.lblReadoutCh1.Text = "---.-- kN";
			this.lblReadoutCh1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblReadoutCh2
			// 
			this.lblReadoutCh2.BackColor = System.Drawing.Color.Black;
			this.lblReadoutCh2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblReadoutCh2.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblReadoutCh2.ForeColor = System.Drawing.Color.Yellow;
			this.lblReadoutCh2.Location = new System.Drawing.Point(33, 195);
			this.lblReadoutCh2.Name = "lblReadoutCh2";
			this.lblReadoutCh2.Size = new System.Drawing.Size(150, 35);
			this.lblReadoutCh2.TabIndex = 1;
			this.lblReadoutCh2.Text = "---.-- mm";
			this.lblReadoutCh2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblReadoutCh3
			// 
			this.lblReadoutCh3.BackColor = System.Drawing.Color.Black;
			this.lblReadoutCh3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblReadoutCh3.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblReadoutCh3.ForeColor = System.Drawing.Color.Yellow;
			this.lblReadoutCh3.Location = new System.Drawing.Point(33, 268);
			this.lblReadoutCh3.Name = "lblReadoutCh3";
			this.lblReadoutCh3.Size = new System.Drawing.Size(150, 35);
			this.lblReadoutCh3.TabIndex = 1;
			this.lblReadoutCh3.Text = "---.-- kN";
			this.lblReadoutCh3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblReadoutCh4
			// 
			this.lblReadoutCh4.BackColor = System.Drawing.Color.Black;
			this.lblReadoutCh4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblReadoutCh4.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblReadoutCh4.ForeColor = System.Drawing.Color.Yellow;
			this.lblReadoutCh4.Location = new System.Drawing.Point(33, 333);
			this.lblReadoutCh4.Name = "lblReadoutCh4";
			this.lblReadoutCh4.Size = new System.Drawing.Size(150, 35);
			this.lblReadoutCh4.TabIndex = 1;
			this.lblReadoutCh4.Text = "---.-- mm";
			this.lblReadoutCh4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// statusUpdateTimer
			// 
			this.statusUpdateTimer.Interval = 250;
			this.statusUpdateTimer.Tick += new System.EventHandler(this.statusUpdateTimer_Tick);
			// 
			// tabFrames
			// 
			this.tabFrames.Controls.Add(this.tabPageFrame1);
			this.tabFrames.Controls.Add(this.tabPageFrame2);
			this.tabFrames.Controls.Add(this.tabHistory);
			this.tabFrames.Controls.Add(this.tabPageDiagnostics);
			this.tabFrames.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tabFrames.Location = new System.Drawing.Point(217, 24);
			this.tabFrames.Multiline = true;
			this.tabFrames.Name = "tabFrames";
			this.tabFrames.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.tabFrames.RightToLeftLayout = true;
			this.tabFrames.SelectedIndex = 0;
			this.tabFrames.Size = new System.Drawing.Size(1018, 645);
			this.tabFrames.TabIndex = 7;
			this.tabFrames.SelectedIndexChanged += new System.EventHandler(this.tabFrames_SelectedIndexChanged);
			// 
			// tabPageFrame2
			// 
			this.tabPageFrame2.Controls.Add(this.zedGraphFrame2);
			this.tabPageFrame2.Controls.Add(this.pnlPID);
			this.tabPageFrame2.Controls.Add(this.pnlDSUFrame2);
			this.tabPageFrame2.Location = new System.Drawing.Point(4, 24);
			this.tabPageFrame2.Name = "tabPageFrame2";
			this.tabPageFrame2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageFrame2.Size = new System.Drawing.Size(1010, 617);
			this.tabPageFrame2.TabIndex = 1;
			this.tabPageFrame2.Text = "Frame 2";
			this.tabPageFrame2.UseVisualStyleBackColor = true;
			// 
			// zedGraphFrame2
			// 
			this.zedGraphFrame2.Location = new System.Drawing.Point(5, 6);
			this.zedGraphFrame2.Name = "zedGraphFrame2";
			this.zedGraphFrame2.ScrollGrace = 0D;
			this.zedGraphFrame2.ScrollMaxX = 0D;
			this.zedGraphFrame2.ScrollMaxY = 0D;
			this.zedGraphFrame2.ScrollMaxY2 = 0D;
			this.zedGraphFrame2.ScrollMinX = 0D;
			this.zedGraphFrame2.ScrollMinY = 0D;
			this.zedGraphFrame2.ScrollMinY2 = 0D;
			this.zedGraphFrame2.Size = new System.Drawing.Size(1000, 556);
			this.zedGraphFrame2.TabIndex = 1;
			this.zedGraphFrame2.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.zedGraphFrame_ContextMenuBuilder);
			// 
			// pnlPID
			// 
			this.pnlPID.Controls.Add(this.btnOpenPIDFile);
			this.pnlPID.Controls.Add(this.btnStartTest1a);
			this.pnlPID.Controls.Add(this.btnResultsPath);
			this.pnlPID.Controls.Add(this.label18);
			this.pnlPID.Controls.Add(this.label16);
			this.pnlPID.Controls.Add(this.label21);
			this.pnlPID.Controls.Add(this.label14);
			this.pnlPID.Controls.Add(this.label12);
			this.pnlPID.Controls.Add(this.label5);
			this.pnlPID.Controls.Add(this.lblActuatorPosition);
			this.pnlPID.Controls.Add(this.label15);
			this.pnlPID.Controls.Add(this.lblDemand);
			this.pnlPID.Controls.Add(this.label13);
			this.pnlPID.Controls.Add(this.lblFeedbackError);
			this.pnlPID.Controls.Add(this.label8);
			this.pnlPID.Controls.Add(this.lblFeedbackErrorSum);
			this.pnlPID.Controls.Add(this.label9);
			this.pnlPID.Controls.Add(this.lblFeedback);
			this.pnlPID.Controls.Add(this.lblFeedback2);
			this.pnlPID.Controls.Add(this.lblFSMState);
			this.pnlPID.Controls.Add(this.label49);
			this.pnlPID.Controls.Add(this.lblSetpoint);
			this.pnlPID.Controls.Add(this.label10);
			this.pnlPID.Location = new System.Drawing.Point(5, 566);
			this.pnlPID.Name = "pnlPID";
			this.pnlPID.Size = new System.Drawing.Size(1005, 48);
			this.pnlPID.TabIndex = 12;
			this.pnlPID.Visible = false;
			// 
			// btnOpenPIDFile
			// 
			this.btnOpenPIDFile.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenPIDFile.Image")));
			this.btnOpenPIDFile.Location = new System.Drawing.Point(871, 15);
			this.btnOpenPIDFile.Name = "btnOpenPIDFile";
			this.btnOpenPIDFile.Size = new System.Drawing.Size(29, 29);
			this.btnOpenPIDFile.TabIndex = 13;
			this.btnOpenPIDFile.UseVisualStyleBackColor = true;
			this.btnOpenPIDFile.Click += new System.EventHandler(this.btnOpenPIDFile_Click);
			// 
			// btnStartTest1a
			// 
			this.btnStartTest1a.BackColor = System.Drawing.SystemColors.Control;
			this.btnStartTest1a.Enabled = false;
			this.btnStartTest1a.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnStartTest1a.ForeColor = System.Drawing.Color.Black;
			this.btnStartTest1a.Location = new System.Drawing.Point(760, 14);
			this.btnStartTest1a.Name = "btnStartTest1a";
			this.btnStartTest1a.Size = new System.Drawing.Size(81, 29);
			this.btnStartTest1a.TabIndex = 11;
			this.btnStartTest1a.Text = "START";
			this.btnStartTest1a.UseVisualStyleBackColor = false;
			this.btnStartTest1a.Click += new System.EventHandler(this.btnStartTest1_Click);
			// 
			// btnResultsPath
			// 
			this.btnResultsPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnResultsPath.Location = new System.Drawing.Point(905, 15);
			this.btnResultsPath.Name = "btnResultsPath";
			this.btnResultsPath.Size = new System.Drawing.Size(95, 29);
			this.btnResultsPath.TabIndex = 4;
			this.btnResultsPath.Text = "Results Path";
			this.btnResultsPath.UseVisualStyleBackColor = true;
			this.btnResultsPath.Click += new System.EventHandler(this.btnResultsPath_Click);
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(722, 23);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(18, 15);
			this.label18.TabIndex = 10;
			this.label18.Text = "%";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(630, 24);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(18, 15);
			this.label16.TabIndex = 10;
			this.label16.Text = "%";
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(434, 23);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(22, 15);
			this.label21.TabIndex = 10;
			this.label21.Text = "kN";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(532, 23);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(22, 15);
			this.label14.TabIndex = 10;
			this.label14.Text = "kN";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(335, 23);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(22, 15);
			this.label12.TabIndex = 10;
			this.label12.Text = "kN";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(238, 23);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(22, 15);
			this.label5.TabIndex = 10;
			this.label5.Text = "kN";
			// 
			// lblActuatorPosition
			// 
			this.lblActuatorPosition.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblActuatorPosition.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblActuatorPosition.Location = new System.Drawing.Point(655, 19);
			this.lblActuatorPosition.Name = "lblActuatorPosition";
			this.lblActuatorPosition.Size = new System.Drawing.Size(65, 23);
			this.lblActuatorPosition.TabIndex = 9;
			this.lblActuatorPosition.Text = "0";
			this.lblActuatorPosition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(657, 1);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(51, 15);
			this.label15.TabIndex = 10;
			this.label15.Text = "Actuator";
			// 
			// lblDemand
			// 
			this.lblDemand.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblDemand.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblDemand.Location = new System.Drawing.Point(563, 19);
			this.lblDemand.Name = "lblDemand";
			this.lblDemand.Size = new System.Drawing.Size(65, 23);
			this.lblDemand.TabIndex = 9;
			this.lblDemand.Text = "0";
			this.lblDemand.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(472, 1);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(46, 15);
			this.label13.TabIndex = 10;
			this.label13.Text = "∑ Error";
			// 
			// lblFeedbackError
			// 
			this.lblFeedbackError.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblFeedbackError.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblFeedbackError.Location = new System.Drawing.Point(368, 19);
			this.lblFeedbackError.Name = "lblFeedbackError";
			this.lblFeedbackError.Size = new System.Drawing.Size(65, 23);
			this.lblFeedbackError.TabIndex = 9;
			this.lblFeedbackError.Text = "0";
			this.lblFeedbackError.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(381, 1);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(34, 15);
			this.label8.TabIndex = 10;
			this.label8.Text = "Error";
			// 
			// lblFeedbackErrorSum
			// 
			this.lblFeedbackErrorSum.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblFeedbackErrorSum.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblFeedbackErrorSum.Location = new System.Drawing.Point(465, 19);
			this.lblFeedbackErrorSum.Name = "lblFeedbackErrorSum";
			this.lblFeedbackErrorSum.Size = new System.Drawing.Size(65, 23);
			this.lblFeedbackErrorSum.TabIndex = 9;
			this.lblFeedbackErrorSum.Text = "0";
			this.lblFeedbackErrorSum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(564, 1);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(55, 15);
			this.label9.TabIndex = 10;
			this.label9.Text = "Demand";
			// 
			// lblFeedback
			// 
			this.lblFeedback.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblFeedback.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblFeedback.Location = new System.Drawing.Point(269, 19);
			this.lblFeedback.Name = "lblFeedback";
			this.lblFeedback.Size = new System.Drawing.Size(65, 23);
			this.lblFeedback.TabIndex = 9;
			this.lblFeedback.Text = "0";
			this.lblFeedback.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblFeedback2
			// 
			this.lblFeedback2.AutoSize = true;
			this.lblFeedback2.Location = new System.Drawing.Point(268, 1);
			this.lblFeedback2.Name = "lblFeedback2";
			this.lblFeedback2.Size = new System.Drawing.Size(61, 15);
			this.lblFeedback2.TabIndex = 10;
			this.lblFeedback2.Text = "Feedback";
			// 
			// lblFSMState
			// 
			this.lblFSMState.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblFSMState.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblFSMState.Location = new System.Drawing.Point(1, 19);
			this.lblFSMState.Name = "lblFSMState";
			this.lblFSMState.Size = new System.Drawing.Size(162, 23);
			this.lblFSMState.TabIndex = 9;
			this.lblFSMState.Text = "- - -";
			this.lblFSMState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label49
			// 
			this.label49.AutoSize = true;
			this.label49.Location = new System.Drawing.Point(42, 1);
			this.label49.Name = "label49";
			this.label49.Size = new System.Drawing.Size(86, 15);
			this.label49.TabIndex = 10;
			this.label49.Text = "Machine State";
			// 
			// lblSetpoint
			// 
			this.lblSetpoint.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblSetpoint.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSetpoint.Location = new System.Drawing.Point(173, 19);
			this.lblSetpoint.Name = "lblSetpoint";
			this.lblSetpoint.Size = new System.Drawing.Size(65, 23);
			this.lblSetpoint.TabIndex = 9;
			this.lblSetpoint.Text = "0";
			this.lblSetpoint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(177, 1);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(55, 15);
			this.label10.TabIndex = 10;
			this.label10.Text = "Set point";
			// 
			// pnlDSUFrame2
			// 
			this.pnlDSUFrame2.Controls.Add(this.lblFrameStatus2);
			this.pnlDSUFrame2.Controls.Add(this.chkLoadAgainstTime2);
			this.pnlDSUFrame2.Controls.Add(this.btnStartTest2);
			this.pnlDSUFrame2.Controls.Add(this.lblFrameSamples2);
			this.pnlDSUFrame2.Controls.Add(this.lblFrame2);
			this.pnlDSUFrame2.Controls.Add(this.label11);
			this.pnlDSUFrame2.Location = new System.Drawing.Point(5, 571);
			this.pnlDSUFrame2.Name = "pnlDSUFrame2";
			this.pnlDSUFrame2.Size = new System.Drawing.Size(1001, 42);
			this.pnlDSUFrame2.TabIndex = 12;
			// 
			// lblFrameStatus2
			// 
			this.lblFrameStatus2.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblFrameStatus2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblFrameStatus2.Location = new System.Drawing.Point(61, 11);
			this.lblFrameStatus2.Name = "lblFrameStatus2";
			this.lblFrameStatus2.Size = new System.Drawing.Size(219, 23);
			this.lblFrameStatus2.TabIndex = 8;
			this.lblFrameStatus2.Text = "No test selected";
			this.lblFrameStatus2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkLoadAgainstTime2
			// 
			this.chkLoadAgainstTime2.AutoSize = true;
			this.chkLoadAgainstTime2.Enabled = false;
			this.chkLoadAgainstTime2.Location = new System.Drawing.Point(581, 13);
			this.chkLoadAgainstTime2.Name = "chkLoadAgainstTime2";
			this.chkLoadAgainstTime2.Size = new System.Drawing.Size(163, 19);
			this.chkLoadAgainstTime2.TabIndex = 11;
			this.chkLoadAgainstTime2.Text = "Display load against time";
			this.chkLoadAgainstTime2.UseVisualStyleBackColor = true;
			this.chkLoadAgainstTime2.CheckedChanged += new System.EventHandler(this.chkLoadAgainstTime2_CheckedChanged);
			// 
			// btnStartTest2
			// 
			this.btnStartTest2.BackColor = System.Drawing.SystemColors.Control;
			this.btnStartTest2.Enabled = false;
			this.btnStartTest2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnStartTest2.ForeColor = System.Drawing.Color.Black;
			this.btnStartTest2.Location = new System.Drawing.Point(483, 6);
			this.btnStartTest2.Name = "btnStartTest2";
			this.btnStartTest2.Size = new System.Drawing.Size(81, 31);
			this.btnStartTest2.TabIndex = 6;
			this.btnStartTest2.Text = "START";
			this.btnStartTest2.UseVisualStyleBackColor = false;
			this.btnStartTest2.Click += new System.EventHandler(this.btnStartTest2_Click);
			// 
			// lblFrameSamples2
			// 
			this.lblFrameSamples2.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblFrameSamples2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblFrameSamples2.Location = new System.Drawing.Point(367, 11);
			this.lblFrameSamples2.Name = "lblFrameSamples2";
			this.lblFrameSamples2.Size = new System.Drawing.Size(71, 23);
			this.lblFrameSamples2.TabIndex = 9;
			this.lblFrameSamples2.Text = "0";
			this.lblFrameSamples2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblFrame2
			// 
			this.lblFrame2.AutoSize = true;
			this.lblFrame2.Location = new System.Drawing.Point(1, 14);
			this.lblFrame2.Name = "lblFrame2";
			this.lblFrame2.Size = new System.Drawing.Size(56, 15);
			this.lblFrame2.TabIndex = 7;
			this.lblFrame2.Text = "Frame 2:";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(304, 14);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(59, 15);
			this.label11.TabIndex = 10;
			this.label11.Text = "Samples:";
			// 
			// tabHistory
			// 
			this.tabHistory.Controls.Add(this.resultsView);
			this.tabHistory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tabHistory.Location = new System.Drawing.Point(4, 24);
			this.tabHistory.Name = "tabHistory";
			this.tabHistory.Padding = new System.Windows.Forms.Padding(3);
			this.tabHistory.Size = new System.Drawing.Size(1010, 617);
			this.tabHistory.TabIndex = 4;
			this.tabHistory.Text = "Test Results";
			this.tabHistory.UseVisualStyleBackColor = true;
			// 
			// resultsView
			// 
			this.resultsView.Location = new System.Drawing.Point(-3, 0);
			this.resultsView.Name = "resultsView";
			this.resultsView.Size = new System.Drawing.Size(1010, 617);
			this.resultsView.TabIndex = 0;
			// 
			// tabPageDiagnostics
			// 
			this.tabPageDiagnostics.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tabPageDiagnostics.Controls.Add(this.groupBox7);
			this.tabPageDiagnostics.Controls.Add(this.groupBox5);
			this.tabPageDiagnostics.Controls.Add(this.groupBox4);
			this.tabPageDiagnostics.Controls.Add(this.groupBox2);
			this.tabPageDiagnostics.Location = new System.Drawing.Point(4, 24);
			this.tabPageDiagnostics.Name = "tabPageDiagnostics";
			this.tabPageDiagnostics.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageDiagnostics.Size = new System.Drawing.Size(1010, 617);
			this.tabPageDiagnostics.TabIndex = 3;
			this.tabPageDiagnostics.Text = "Diagnostics";
			this.tabPageDiagnostics.UseVisualStyleBackColor = true;
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.btnSavePID);
			this.groupBox7.Controls.Add(this.label17);
			this.groupBox7.Controls.Add(this.groupBox3);
			this.groupBox7.Controls.Add(this.groupBox8);
			this.groupBox7.Controls.Add(this.groupBox6);
			this.groupBox7.Controls.Add(this.btnLoadPID);
			this.groupBox7.Location = new System.Drawing.Point(461, 27);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(420, 575);
			this.groupBox7.TabIndex = 18;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Control Parameters";
			// 
			// btnSavePID
			// 
			this.btnSavePID.Image = global::BRAMEDEX.Properties.Resources.save;
			this.btnSavePID.Location = new System.Drawing.Point(355, 539);
			this.btnSavePID.Name = "btnSavePID";
			this.btnSavePID.Size = new System.Drawing.Size(25, 25);
			this.btnSavePID.TabIndex = 13;
			this.toolTip1.SetToolTip(this.btnSavePID, "Save Parameters to a File");
			this.btnSavePID.UseVisualStyleBackColor = true;
			this.btnSavePID.Click += new System.EventHandler(this.btnSavePID_Click);
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label17.Location = new System.Drawing.Point(240, 544);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(81, 15);
			this.label17.TabIndex = 9;
			this.label17.Text = "Load/Save all";
			this.label17.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.btnPIDCopyRow1);
			this.groupBox3.Controls.Add(this.label41);
			this.groupBox3.Controls.Add(this.label40);
			this.groupBox3.Controls.Add(this.label39);
			this.groupBox3.Controls.Add(this.label38);
			this.groupBox3.Controls.Add(this.btnPIDWrite);
			this.groupBox3.Controls.Add(this.button1);
			this.groupBox3.Controls.Add(this.btnPIDRead);
			this.groupBox3.Controls.Add(this.label37);
			this.groupBox3.Controls.Add(this.label36);
			this.groupBox3.Controls.Add(this.label35);
			this.groupBox3.Controls.Add(this.label34);
			this.groupBox3.Controls.Add(this.label33);
			this.groupBox3.Controls.Add(this.label22);
			this.groupBox3.Controls.Add(this.numPIDkd10);
			this.groupBox3.Controls.Add(this.numPIDkd9);
			this.groupBox3.Controls.Add(this.numPIDkd8);
			this.groupBox3.Controls.Add(this.numPIDkd7);
			this.groupBox3.Controls.Add(this.numPIDkd6);
			this.groupBox3.Controls.Add(this.numPIDkd5);
			this.groupBox3.Controls.Add(this.numPIDkd4);
			this.groupBox3.Controls.Add(this.numPIDkd3);
			this.groupBox3.Controls.Add(this.numPIDki10);
			this.groupBox3.Controls.Add(this.numPIDkd2);
			this.groupBox3.Controls.Add(this.numPIDki9);
			this.groupBox3.Controls.Add(this.numPIDkd1);
			this.groupBox3.Controls.Add(this.numPIDki8);
			this.groupBox3.Controls.Add(this.numPIDki7);
			this.groupBox3.Controls.Add(this.numPIDki6);
			this.groupBox3.Controls.Add(this.numPIDki5);
			this.groupBox3.Controls.Add(this.numPIDki4);
			this.groupBox3.Controls.Add(this.numPIDki3);
			this.groupBox3.Controls.Add(this.numPIDkp10);
			this.groupBox3.Controls.Add(this.numPIDki2);
			this.groupBox3.Controls.Add(this.numPIDkp9);
			this.groupBox3.Controls.Add(this.numPIDki1);
			this.groupBox3.Controls.Add(this.numPIDkp8);
			this.groupBox3.Controls.Add(this.numPIDkp7);
			this.groupBox3.Controls.Add(this.numPIDkp6);
			this.groupBox3.Controls.Add(this.numPIDkp5);
			this.groupBox3.Controls.Add(this.numPIDkp4);
			this.groupBox3.Controls.Add(this.numPIDkp3);
			this.groupBox3.Controls.Add(this.numPIDLoad10);
			this.groupBox3.Controls.Add(this.numPIDkp2);
			this.groupBox3.Controls.Add(this.numPIDLoad9);
			this.groupBox3.Controls.Add(this.numPIDkp1);
			this.groupBox3.Controls.Add(this.numPIDLoad8);
			this.groupBox3.Controls.Add(this.numPIDLoad7);
			this.groupBox3.Controls.Add(this.numPIDLoad6);
			this.groupBox3.Controls.Add(this.numPIDLoad5);
			this.groupBox3.Controls.Add(this.numPIDLoad4);
			this.groupBox3.Controls.Add(this.numPIDLoad3);
			this.groupBox3.Controls.Add(this.numPIDLoad2);
			this.groupBox3.Controls.Add(this.numPIDLoad1);
			this.groupBox3.Controls.Add(this.lblColumnKd);
			this.groupBox3.Controls.Add(this.lblColumnKi);
			this.groupBox3.Controls.Add(this.lblColumnKp);
			this.groupBox3.Controls.Add(this.label23);
			this.groupBox3.Location = new System.Drawing.Point(19, 27);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(381, 342);
			this.groupBox3.TabIndex = 14;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "PID";
			// 
			// btnPIDCopyRow1
			// 
			this.btnPIDCopyRow1.Location = new System.Drawing.Point(51, 307);
			this.btnPIDCopyRow1.Name = "btnPIDCopyRow1";
			this.btnPIDCopyRow1.Size = new System.Drawing.Size(73, 25);
			this.btnPIDCopyRow1.TabIndex = 11;
			this.btnPIDCopyRow1.Text = "Copy row1";
			this.btnPIDCopyRow1.UseVisualStyleBackColor = true;
			this.btnPIDCopyRow1.Click += new System.EventHandler(this.btnPIDCopyRow1_Click);
			// 
			// label41
			// 
			this.label41.AutoSize = true;
			this.label41.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label41.Location = new System.Drawing.Point(17, 277);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(22, 16);
			this.label41.TabIndex = 1;
			this.label41.Text = "10";
			// 
			// label40
			// 
			this.label40.AutoSize = true;
			this.label40.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label40.Location = new System.Drawing.Point(24, 250);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(15, 16);
			this.label40.TabIndex = 1;
			this.label40.Text = "9";
			// 
			// label39
			// 
			this.label39.AutoSize = true;
			this.label39.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label39.Location = new System.Drawing.Point(24, 224);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(15, 16);
			this.label39.TabIndex = 1;
			this.label39.Text = "8";
			// 
			// label38
			// 
			this.label38.AutoSize = true;
			this.label38.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label38.Location = new System.Drawing.Point(24, 199);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(15, 16);
			this.label38.TabIndex = 1;
			this.label38.Text = "7";
			// 
			// btnPIDWrite
			// 
			this.btnPIDWrite.Enabled = false;
			this.btnPIDWrite.Location = new System.Drawing.Point(235, 307);
			this.btnPIDWrite.Name = "btnPIDWrite";
			this.btnPIDWrite.Size = new System.Drawing.Size(60, 25);
			this.btnPIDWrite.TabIndex = 11;
			this.btnPIDWrite.Text = "Write";
			this.btnPIDWrite.UseVisualStyleBackColor = true;
			this.btnPIDWrite.Click += new System.EventHandler(this.btnPIDWrite_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(183, 11);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(20, 22);
			this.button1.TabIndex = 11;
			this.button1.Text = "0";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.btnPIDRead_Click);
			// 
			// btnPIDRead
			// 
			this.btnPIDRead.Location = new System.Drawing.Point(301, 307);
			this.btnPIDRead.Name = "btnPIDRead";
			this.btnPIDRead.Size = new System.Drawing.Size(60, 25);
			this.btnPIDRead.TabIndex = 11;
			this.btnPIDRead.Text = "Read";
			this.btnPIDRead.UseVisualStyleBackColor = true;
			this.btnPIDRead.Click += new System.EventHandler(this.btnPIDRead_Click);
			// 
			// label37
			// 
			this.label37.AutoSize = true;
			this.label37.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label37.Location = new System.Drawing.Point(24, 172);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(15, 16);
			this.label37.TabIndex = 1;
			this.label37.Text = "6";
			// 
			// label36
			// 
			this.label36.AutoSize = true;
			this.label36.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label36.Location = new System.Drawing.Point(24, 145);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(15, 16);
			this.label36.TabIndex = 1;
			this.label36.Text = "5";
			// 
			// label35
			// 
			this.label35.AutoSize = true;
			this.label35.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label35.Location = new System.Drawing.Point(24, 120);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(15, 16);
			this.label35.TabIndex = 1;
			this.label35.Text = "4";
			// 
			// label34
			// 
			this.label34.AutoSize = true;
			this.label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label34.Location = new System.Drawing.Point(24, 93);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(15, 16);
			this.label34.TabIndex = 1;
			this.label34.Text = "3";
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label33.Location = new System.Drawing.Point(24, 66);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(15, 16);
			this.label33.TabIndex = 1;
			this.label33.Text = "2";
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label22.Location = new System.Drawing.Point(24, 39);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(15, 16);
			this.label22.TabIndex = 1;
			this.label22.Text = "1";
			// 
			// numPIDkd10
			// 
			this.numPIDkd10.DecimalPlaces = 3;
			this.numPIDkd10.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkd10.Location = new System.Drawing.Point(288, 275);
			this.numPIDkd10.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkd10.Name = "numPIDkd10";
			this.numPIDkd10.Size = new System.Drawing.Size(73, 21);
			this.numPIDkd10.TabIndex = 0;
			this.numPIDkd10.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkd9
			// 
			this.numPIDkd9.DecimalPlaces = 3;
			this.numPIDkd9.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkd9.Location = new System.Drawing.Point(288, 248);
			this.numPIDkd9.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkd9.Name = "numPIDkd9";
			this.numPIDkd9.Size = new System.Drawing.Size(73, 21);
			this.numPIDkd9.TabIndex = 0;
			this.numPIDkd9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkd8
			// 
			this.numPIDkd8.DecimalPlaces = 3;
			this.numPIDkd8.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkd8.Location = new System.Drawing.Point(288, 222);
			this.numPIDkd8.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkd8.Name = "numPIDkd8";
			this.numPIDkd8.Size = new System.Drawing.Size(73, 21);
			this.numPIDkd8.TabIndex = 0;
			this.numPIDkd8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkd7
			// 
			this.numPIDkd7.DecimalPlaces = 3;
			this.numPIDkd7.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkd7.Location = new System.Drawing.Point(288, 197);
			this.numPIDkd7.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkd7.Name = "numPIDkd7";
			this.numPIDkd7.Size = new System.Drawing.Size(73, 21);
			this.numPIDkd7.TabIndex = 0;
			this.numPIDkd7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkd6
			// 
			this.numPIDkd6.DecimalPlaces = 3;
			this.numPIDkd6.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkd6.Location = new System.Drawing.Point(288, 170);
			this.numPIDkd6.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkd6.Name = "numPIDkd6";
			this.numPIDkd6.Size = new System.Drawing.Size(73, 21);
			this.numPIDkd6.TabIndex = 0;
			this.numPIDkd6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkd5
			// 
			this.numPIDkd5.DecimalPlaces = 3;
			this.numPIDkd5.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkd5.Location = new System.Drawing.Point(288, 143);
			this.numPIDkd5.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkd5.Name = "numPIDkd5";
			this.numPIDkd5.Size = new System.Drawing.Size(73, 21);
			this.numPIDkd5.TabIndex = 0;
			this.numPIDkd5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkd4
			// 
			this.numPIDkd4.DecimalPlaces = 3;
			this.numPIDkd4.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkd4.Location = new System.Drawing.Point(288, 118);
			this.numPIDkd4.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkd4.Name = "numPIDkd4";
			this.numPIDkd4.Size = new System.Drawing.Size(73, 21);
			this.numPIDkd4.TabIndex = 0;
			this.numPIDkd4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkd3
			// 
			this.numPIDkd3.DecimalPlaces = 3;
			this.numPIDkd3.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkd3.Location = new System.Drawing.Point(288, 91);
			this.numPIDkd3.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkd3.Name = "numPIDkd3";
			this.numPIDkd3.Size = new System.Drawing.Size(73, 21);
			this.numPIDkd3.TabIndex = 0;
			this.numPIDkd3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDki10
			// 
			this.numPIDki10.DecimalPlaces = 3;
			this.numPIDki10.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDki10.Location = new System.Drawing.Point(209, 275);
			this.numPIDki10.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDki10.Name = "numPIDki10";
			this.numPIDki10.Size = new System.Drawing.Size(73, 21);
			this.numPIDki10.TabIndex = 0;
			this.numPIDki10.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkd2
			// 
			this.numPIDkd2.DecimalPlaces = 3;
			this.numPIDkd2.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkd2.Location = new System.Drawing.Point(288, 64);
			this.numPIDkd2.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkd2.Name = "numPIDkd2";
			this.numPIDkd2.Size = new System.Drawing.Size(73, 21);
			this.numPIDkd2.TabIndex = 0;
			this.numPIDkd2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDki9
			// 
			this.numPIDki9.DecimalPlaces = 3;
			this.numPIDki9.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDki9.Location = new System.Drawing.Point(209, 248);
			this.numPIDki9.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDki9.Name = "numPIDki9";
			this.numPIDki9.Size = new System.Drawing.Size(73, 21);
			this.numPIDki9.TabIndex = 0;
			this.numPIDki9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkd1
			// 
			this.numPIDkd1.DecimalPlaces = 3;
			this.numPIDkd1.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkd1.Location = new System.Drawing.Point(288, 37);
			this.numPIDkd1.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkd1.Name = "numPIDkd1";
			this.numPIDkd1.Size = new System.Drawing.Size(73, 21);
			this.numPIDkd1.TabIndex = 0;
			this.numPIDkd1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDki8
			// 
			this.numPIDki8.DecimalPlaces = 3;
			this.numPIDki8.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDki8.Location = new System.Drawing.Point(209, 222);
			this.numPIDki8.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDki8.Name = "numPIDki8";
			this.numPIDki8.Size = new System.Drawing.Size(73, 21);
			this.numPIDki8.TabIndex = 0;
			this.numPIDki8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDki7
			// 
			this.numPIDki7.DecimalPlaces = 3;
			this.numPIDki7.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDki7.Location = new System.Drawing.Point(209, 197);
			this.numPIDki7.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDki7.Name = "numPIDki7";
			this.numPIDki7.Size = new System.Drawing.Size(73, 21);
			this.numPIDki7.TabIndex = 0;
			this.numPIDki7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDki6
			// 
			this.numPIDki6.DecimalPlaces = 3;
			this.numPIDki6.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDki6.Location = new System.Drawing.Point(209, 170);
			this.numPIDki6.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDki6.Name = "numPIDki6";
			this.numPIDki6.Size = new System.Drawing.Size(73, 21);
			this.numPIDki6.TabIndex = 0;
			this.numPIDki6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDki5
			// 
			this.numPIDki5.DecimalPlaces = 3;
			this.numPIDki5.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDki5.Location = new System.Drawing.Point(209, 143);
			this.numPIDki5.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDki5.Name = "numPIDki5";
			this.numPIDki5.Size = new System.Drawing.Size(73, 21);
			this.numPIDki5.TabIndex = 0;
			this.numPIDki5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDki4
			// 
			this.numPIDki4.DecimalPlaces = 3;
			this.numPIDki4.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDki4.Location = new System.Drawing.Point(209, 118);
			this.numPIDki4.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDki4.Name = "numPIDki4";
			this.numPIDki4.Size = new System.Drawing.Size(73, 21);
			this.numPIDki4.TabIndex = 0;
			this.numPIDki4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDki3
			// 
			this.numPIDki3.DecimalPlaces = 3;
			this.numPIDki3.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDki3.Location = new System.Drawing.Point(209, 91);
			this.numPIDki3.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDki3.Name = "numPIDki3";
			this.numPIDki3.Size = new System.Drawing.Size(73, 21);
			this.numPIDki3.TabIndex = 0;
			this.numPIDki3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkp10
			// 
			this.numPIDkp10.DecimalPlaces = 3;
			this.numPIDkp10.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkp10.Location = new System.Drawing.Point(130, 275);
			this.numPIDkp10.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkp10.Name = "numPIDkp10";
			this.numPIDkp10.Size = new System.Drawing.Size(73, 21);
			this.numPIDkp10.TabIndex = 0;
			this.numPIDkp10.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDki2
			// 
			this.numPIDki2.DecimalPlaces = 3;
			this.numPIDki2.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDki2.Location = new System.Drawing.Point(209, 64);
			this.numPIDki2.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDki2.Name = "numPIDki2";
			this.numPIDki2.Size = new System.Drawing.Size(73, 21);
			this.numPIDki2.TabIndex = 0;
			this.numPIDki2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkp9
			// 
			this.numPIDkp9.DecimalPlaces = 3;
			this.numPIDkp9.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkp9.Location = new System.Drawing.Point(130, 248);
			this.numPIDkp9.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkp9.Name = "numPIDkp9";
			this.numPIDkp9.Size = new System.Drawing.Size(73, 21);
			this.numPIDkp9.TabIndex = 0;
			this.numPIDkp9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDki1
			// 
			this.numPIDki1.DecimalPlaces = 3;
			this.numPIDki1.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDki1.Location = new System.Drawing.Point(209, 37);
			this.numPIDki1.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDki1.Name = "numPIDki1";
			this.numPIDki1.Size = new System.Drawing.Size(73, 21);
			this.numPIDki1.TabIndex = 0;
			this.numPIDki1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkp8
			// 
			this.numPIDkp8.DecimalPlaces = 3;
			this.numPIDkp8.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkp8.Location = new System.Drawing.Point(130, 222);
			this.numPIDkp8.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkp8.Name = "numPIDkp8";
			this.numPIDkp8.Size = new System.Drawing.Size(73, 21);
			this.numPIDkp8.TabIndex = 0;
			this.numPIDkp8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkp7
			// 
			this.numPIDkp7.DecimalPlaces = 3;
			this.numPIDkp7.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkp7.Location = new System.Drawing.Point(130, 197);
			this.numPIDkp7.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkp7.Name = "numPIDkp7";
			this.numPIDkp7.Size = new System.Drawing.Size(73, 21);
			this.numPIDkp7.TabIndex = 0;
			this.numPIDkp7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkp6
			// 
			this.numPIDkp6.DecimalPlaces = 3;
			this.numPIDkp6.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkp6.Location = new System.Drawing.Point(130, 170);
			this.numPIDkp6.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkp6.Name = "numPIDkp6";
			this.numPIDkp6.Size = new System.Drawing.Size(73, 21);
			this.numPIDkp6.TabIndex = 0;
			this.numPIDkp6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkp5
			// 
			this.numPIDkp5.DecimalPlaces = 3;
			this.numPIDkp5.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkp5.Location = new System.Drawing.Point(130, 143);
			this.numPIDkp5.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkp5.Name = "numPIDkp5";
			this.numPIDkp5.Size = new System.Drawing.Size(73, 21);
			this.numPIDkp5.TabIndex = 0;
			this.numPIDkp5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkp4
			// 
			this.numPIDkp4.DecimalPlaces = 3;
			this.numPIDkp4.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkp4.Location = new System.Drawing.Point(130, 118);
			this.numPIDkp4.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkp4.Name = "numPIDkp4";
			this.numPIDkp4.Size = new System.Drawing.Size(73, 21);
			this.numPIDkp4.TabIndex = 0;
			this.numPIDkp4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkp3
			// 
			this.numPIDkp3.DecimalPlaces = 3;
			this.numPIDkp3.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkp3.Location = new System.Drawing.Point(130, 91);
			this.numPIDkp3.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkp3.Name = "numPIDkp3";
			this.numPIDkp3.Size = new System.Drawing.Size(73, 21);
			this.numPIDkp3.TabIndex = 0;
			this.numPIDkp3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDLoad10
			// 
			this.numPIDLoad10.Location = new System.Drawing.Point(51, 275);
			this.numPIDLoad10.Maximum = new decimal(new int[] {3000, 0, 0, 0});
			this.numPIDLoad10.Name = "numPIDLoad10";
			this.numPIDLoad10.Size = new System.Drawing.Size(73, 21);
			this.numPIDLoad10.TabIndex = 0;
			this.numPIDLoad10.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkp2
			// 
			this.numPIDkp2.DecimalPlaces = 3;
			this.numPIDkp2.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkp2.Location = new System.Drawing.Point(130, 64);
			this.numPIDkp2.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkp2.Name = "numPIDkp2";
			this.numPIDkp2.Size = new System.Drawing.Size(73, 21);
			this.numPIDkp2.TabIndex = 0;
			this.numPIDkp2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDLoad9
			// 
			this.numPIDLoad9.Location = new System.Drawing.Point(51, 248);
			this.numPIDLoad9.Maximum = new decimal(new int[] {3000, 0, 0, 0});
			this.numPIDLoad9.Name = "numPIDLoad9";
			this.numPIDLoad9.Size = new System.Drawing.Size(73, 21);
			this.numPIDLoad9.TabIndex = 0;
			this.numPIDLoad9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDkp1
			// 
			this.numPIDkp1.DecimalPlaces = 3;
			this.numPIDkp1.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numPIDkp1.Location = new System.Drawing.Point(130, 37);
			this.numPIDkp1.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numPIDkp1.Name = "numPIDkp1";
			this.numPIDkp1.Size = new System.Drawing.Size(73, 21);
			this.numPIDkp1.TabIndex = 0;
			this.numPIDkp1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDLoad8
			// 
			this.numPIDLoad8.Location = new System.Drawing.Point(51, 222);
			this.numPIDLoad8.Maximum = new decimal(new int[] {3000, 0, 0, 0});
			this.numPIDLoad8.Name = "numPIDLoad8";
			this.numPIDLoad8.Size = new System.Drawing.Size(73, 21);
			this.numPIDLoad8.TabIndex = 0;
			this.numPIDLoad8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDLoad7
			// 
			this.numPIDLoad7.Location = new System.Drawing.Point(51, 197);
			this.numPIDLoad7.Maximum = new decimal(new int[] {3000, 0, 0, 0});
			this.numPIDLoad7.Name = "numPIDLoad7";
			this.numPIDLoad7.Size = new System.Drawing.Size(73, 21);
			this.numPIDLoad7.TabIndex = 0;
			this.numPIDLoad7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDLoad6
			// 
			this.numPIDLoad6.Location = new System.Drawing.Point(51, 170);
			this.numPIDLoad6.Maximum = new decimal(new int[] {3000, 0, 0, 0});
			this.numPIDLoad6.Name = "numPIDLoad6";
			this.numPIDLoad6.Size = new System.Drawing.Size(73, 21);
			this.numPIDLoad6.TabIndex = 0;
			this.numPIDLoad6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDLoad5
			// 
			this.numPIDLoad5.Location = new System.Drawing.Point(51, 143);
			this.numPIDLoad5.Maximum = new decimal(new int[] {3000, 0, 0, 0});
			this.numPIDLoad5.Name = "numPIDLoad5";
			this.numPIDLoad5.Size = new System.Drawing.Size(73, 21);
			this.numPIDLoad5.TabIndex = 0;
			this.numPIDLoad5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDLoad4
			// 
			this.numPIDLoad4.Location = new System.Drawing.Point(51, 118);
			this.numPIDLoad4.Maximum = new decimal(new int[] {3000, 0, 0, 0});
			this.numPIDLoad4.Name = "numPIDLoad4";
			this.numPIDLoad4.Size = new System.Drawing.Size(73, 21);
			this.numPIDLoad4.TabIndex = 0;
			this.numPIDLoad4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDLoad3
			// 
			this.numPIDLoad3.Location = new System.Drawing.Point(51, 91);
			this.numPIDLoad3.Maximum = new decimal(new int[] {3000, 0, 0, 0});
			this.numPIDLoad3.Name = "numPIDLoad3";
			this.numPIDLoad3.Size = new System.Drawing.Size(73, 21);
			this.numPIDLoad3.TabIndex = 0;
			this.numPIDLoad3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDLoad2
			// 
			this.numPIDLoad2.Location = new System.Drawing.Point(51, 64);
			this.numPIDLoad2.Maximum = new decimal(new int[] {3000, 0, 0, 0});
			this.numPIDLoad2.Name = "numPIDLoad2";
			this.numPIDLoad2.Size = new System.Drawing.Size(73, 21);
			this.numPIDLoad2.TabIndex = 0;
			this.numPIDLoad2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numPIDLoad1
			// 
			this.numPIDLoad1.Location = new System.Drawing.Point(51, 37);
			this.numPIDLoad1.Maximum = new decimal(new int[] {3000, 0, 0, 0});
			this.numPIDLoad1.Name = "numPIDLoad1";
			this.numPIDLoad1.Size = new System.Drawing.Size(73, 21);
			this.numPIDLoad1.TabIndex = 0;
			this.numPIDLoad1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// lblColumnKd
			// 
			this.lblColumnKd.AutoSize = true;
			this.lblColumnKd.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblColumnKd.Location = new System.Drawing.Point(308, 16);
			this.lblColumnKd.Name = "lblColumnKd";
			this.lblColumnKd.Size = new System.Drawing.Size(20, 15);
			this.lblColumnKd.TabIndex = 9;
			this.lblColumnKd.Text = "kd";
			// 
			// lblColumnKi
			// 
			this.lblColumnKi.AutoSize = true;
			this.lblColumnKi.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblColumnKi.Location = new System.Drawing.Point(229, 16);
			this.lblColumnKi.Name = "lblColumnKi";
			this.lblColumnKi.Size = new System.Drawing.Size(16, 15);
			this.lblColumnKi.TabIndex = 9;
			this.lblColumnKi.Text = "ki";
			// 
			// lblColumnKp
			// 
			this.lblColumnKp.AutoSize = true;
			this.lblColumnKp.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblColumnKp.Location = new System.Drawing.Point(150, 16);
			this.lblColumnKp.Name = "lblColumnKp";
			this.lblColumnKp.Size = new System.Drawing.Size(20, 15);
			this.lblColumnKp.TabIndex = 9;
			this.lblColumnKp.Text = "kp";
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Cursor = System.Windows.Forms.Cursors.Default;
			this.label23.Location = new System.Drawing.Point(48, 17);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(61, 15);
			this.label23.TabIndex = 9;
			this.label23.Text = "Load (kN)";
			this.label23.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.numTareDelay);
			this.groupBox8.Controls.Add(this.label19);
			this.groupBox8.Controls.Add(this.btnReadTareDelay);
			this.groupBox8.Controls.Add(this.btnWriteTareDelay);
			this.groupBox8.Location = new System.Drawing.Point(19, 470);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(381, 60);
			this.groupBox8.TabIndex = 16;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "Tare Delay";
			// 
			// numTareDelay
			// 
			this.numTareDelay.DecimalPlaces = 1;
			this.numTareDelay.Location = new System.Drawing.Point(16, 26);
			this.numTareDelay.Name = "numTareDelay";
			this.numTareDelay.Size = new System.Drawing.Size(73, 21);
			this.numTareDelay.TabIndex = 0;
			this.numTareDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numTareDelay.Value = new decimal(new int[] {3, 0, 0, 0});
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label19.Location = new System.Drawing.Point(93, 28);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(53, 15);
			this.label19.TabIndex = 9;
			this.label19.Text = "seconds";
			this.label19.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// btnReadTareDelay
			// 
			this.btnReadTareDelay.Location = new System.Drawing.Point(301, 26);
			this.btnReadTareDelay.Name = "btnReadTareDelay";
			this.btnReadTareDelay.Size = new System.Drawing.Size(60, 23);
			this.btnReadTareDelay.TabIndex = 11;
			this.btnReadTareDelay.Text = "Read";
			this.btnReadTareDelay.UseVisualStyleBackColor = true;
			this.btnReadTareDelay.Click += new System.EventHandler(this.btnReadTareDelay_Click);
			// 
			// btnWriteTareDelay
			// 
			this.btnWriteTareDelay.Location = new System.Drawing.Point(235, 26);
			this.btnWriteTareDelay.Name = "btnWriteTareDelay";
			this.btnWriteTareDelay.Size = new System.Drawing.Size(60, 23);
			this.btnWriteTareDelay.TabIndex = 11;
			this.btnWriteTareDelay.Text = "Write";
			this.btnWriteTareDelay.UseVisualStyleBackColor = true;
			this.btnWriteTareDelay.Click += new System.EventHandler(this.btnWriteTareDelay_Click);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.numValveOffsetTimeout);
			this.groupBox6.Controls.Add(this.lblValveOffset);
			this.groupBox6.Controls.Add(this.label47);
			this.groupBox6.Controls.Add(this.numValveOffsetScaler);
			this.groupBox6.Controls.Add(this.label46);
			this.groupBox6.Controls.Add(this.label44);
			this.groupBox6.Controls.Add(this.btnReadValveOffset);
			this.groupBox6.Controls.Add(this.btnWriteValveOffset);
			this.groupBox6.Location = new System.Drawing.Point(19, 377);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(381, 84);
			this.groupBox6.TabIndex = 16;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Valve Offset";
			// 
			// numValveOffsetTimeout
			// 
			this.numValveOffsetTimeout.DecimalPlaces = 1;
			this.numValveOffsetTimeout.Location = new System.Drawing.Point(113, 49);
			this.numValveOffsetTimeout.Maximum = new decimal(new int[] {3000, 0, 0, 0});
			this.numValveOffsetTimeout.Name = "numValveOffsetTimeout";
			this.numValveOffsetTimeout.Size = new System.Drawing.Size(73, 21);
			this.numValveOffsetTimeout.TabIndex = 0;
			this.numValveOffsetTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// lblValveOffset
			// 
			this.lblValveOffset.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblValveOffset.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblValveOffset.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblValveOffset.Location = new System.Drawing.Point(192, 23);
			this.lblValveOffset.Name = "lblValveOffset";
			this.lblValveOffset.Size = new System.Drawing.Size(53, 20);
			this.lblValveOffset.TabIndex = 9;
			this.lblValveOffset.Text = "0.0%";
			this.lblValveOffset.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblValveOffset.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// label47
			// 
			this.label47.AutoSize = true;
			this.label47.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label47.Location = new System.Drawing.Point(190, 51);
			this.label47.Name = "label47";
			this.label47.Size = new System.Drawing.Size(53, 15);
			this.label47.TabIndex = 9;
			this.label47.Text = "seconds";
			this.label47.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// numValveOffsetScaler
			// 
			this.numValveOffsetScaler.DecimalPlaces = 2;
			this.numValveOffsetScaler.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numValveOffsetScaler.Location = new System.Drawing.Point(113, 22);
			this.numValveOffsetScaler.Maximum = new decimal(new int[] {3000, 0, 0, 0});
			this.numValveOffsetScaler.Name = "numValveOffsetScaler";
			this.numValveOffsetScaler.Size = new System.Drawing.Size(73, 21);
			this.numValveOffsetScaler.TabIndex = 0;
			this.numValveOffsetScaler.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numValveOffsetScaler.ValueChanged += new System.EventHandler(this.numValveOffsetScaler_ValueChanged);
			// 
			// label46
			// 
			this.label46.AutoSize = true;
			this.label46.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label46.Location = new System.Drawing.Point(55, 51);
			this.label46.Name = "label46";
			this.label46.Size = new System.Drawing.Size(52, 15);
			this.label46.TabIndex = 9;
			this.label46.Text = "Timeout";
			this.label46.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// label44
			// 
			this.label44.AutoSize = true;
			this.label44.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label44.Location = new System.Drawing.Point(14, 24);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(95, 15);
			this.label44.TabIndex = 9;
			this.label44.Text = "Pace rate scaler";
			this.label44.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// btnReadValveOffset
			// 
			this.btnReadValveOffset.Location = new System.Drawing.Point(298, 20);
			this.btnReadValveOffset.Name = "btnReadValveOffset";
			this.btnReadValveOffset.Size = new System.Drawing.Size(60, 23);
			this.btnReadValveOffset.TabIndex = 11;
			this.btnReadValveOffset.Text = "Read";
			this.btnReadValveOffset.UseVisualStyleBackColor = true;
			this.btnReadValveOffset.Click += new System.EventHandler(this.btnReadValveOffset_Click);
			// 
			// btnWriteValveOffset
			// 
			this.btnWriteValveOffset.Enabled = false;
			this.btnWriteValveOffset.Location = new System.Drawing.Point(298, 47);
			this.btnWriteValveOffset.Name = "btnWriteValveOffset";
			this.btnWriteValveOffset.Size = new System.Drawing.Size(60, 23);
			this.btnWriteValveOffset.TabIndex = 11;
			this.btnWriteValveOffset.Text = "Write";
			this.btnWriteValveOffset.UseVisualStyleBackColor = true;
			this.btnWriteValveOffset.Click += new System.EventHandler(this.btnWriteValveOffset_Click);
			// 
			// btnLoadPID
			// 
			this.btnLoadPID.Image = ((System.Drawing.Image)(resources.GetObject("btnLoadPID.Image")));
			this.btnLoadPID.Location = new System.Drawing.Point(326, 539);
			this.btnLoadPID.Name = "btnLoadPID";
			this.btnLoadPID.Size = new System.Drawing.Size(25, 25);
			this.btnLoadPID.TabIndex = 12;
			this.toolTip1.SetToolTip(this.btnLoadPID, "Load Parameters from a File");
			this.btnLoadPID.UseVisualStyleBackColor = true;
			this.btnLoadPID.Click += new System.EventHandler(this.btnLoadPID_Click);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.chkAutoTestRandom);
			this.groupBox5.Controls.Add(this.numAutoTestDwellMax);
			this.groupBox5.Controls.Add(this.numAutoTestRunMax);
			this.groupBox5.Controls.Add(this.label53);
			this.groupBox5.Controls.Add(this.label51);
			this.groupBox5.Controls.Add(this.label52);
			this.groupBox5.Controls.Add(this.label32);
			this.groupBox5.Controls.Add(this.numAutoTestDwellMin);
			this.groupBox5.Controls.Add(this.numAutoTestRunMin);
			this.groupBox5.Controls.Add(this.label31);
			this.groupBox5.Controls.Add(this.btnAutoTest);
			this.groupBox5.Controls.Add(this.label55);
			this.groupBox5.Controls.Add(this.label54);
			this.groupBox5.Controls.Add(this.label30);
			this.groupBox5.Location = new System.Drawing.Point(28, 501);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(391, 100);
			this.groupBox5.TabIndex = 17;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Auto Test";
			// 
			// chkAutoTestRandom
			// 
			this.chkAutoTestRandom.AutoSize = true;
			this.chkAutoTestRandom.Checked = true;
			this.chkAutoTestRandom.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAutoTestRandom.Location = new System.Drawing.Point(288, 34);
			this.chkAutoTestRandom.Name = "chkAutoTestRandom";
			this.chkAutoTestRandom.Size = new System.Drawing.Size(74, 19);
			this.chkAutoTestRandom.TabIndex = 12;
			this.chkAutoTestRandom.Text = "Random";
			this.chkAutoTestRandom.UseVisualStyleBackColor = true;
			this.chkAutoTestRandom.CheckedChanged += new System.EventHandler(this.chkAutoTestRandom_CheckedChanged);
			// 
			// numAutoTestDwellMax
			// 
			this.numAutoTestDwellMax.Location = new System.Drawing.Point(169, 61);
			this.numAutoTestDwellMax.Maximum = new decimal(new int[] {3600, 0, 0, 0});
			this.numAutoTestDwellMax.Minimum = new decimal(new int[] {5, 0, 0, 0});
			this.numAutoTestDwellMax.Name = "numAutoTestDwellMax";
			this.numAutoTestDwellMax.Size = new System.Drawing.Size(73, 21);
			this.numAutoTestDwellMax.TabIndex = 0;
			this.numAutoTestDwellMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numAutoTestDwellMax.Value = new decimal(new int[] {20, 0, 0, 0});
			// 
			// numAutoTestRunMax
			// 
			this.numAutoTestRunMax.Location = new System.Drawing.Point(169, 34);
			this.numAutoTestRunMax.Maximum = new decimal(new int[] {3600, 0, 0, 0});
			this.numAutoTestRunMax.Minimum = new decimal(new int[] {10, 0, 0, 0});
			this.numAutoTestRunMax.Name = "numAutoTestRunMax";
			this.numAutoTestRunMax.Size = new System.Drawing.Size(73, 21);
			this.numAutoTestRunMax.TabIndex = 0;
			this.numAutoTestRunMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numAutoTestRunMax.Value = new decimal(new int[] {60, 0, 0, 0});
			// 
			// label53
			// 
			this.label53.AutoSize = true;
			this.label53.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label53.Location = new System.Drawing.Point(244, 62);
			this.label53.Name = "label53";
			this.label53.Size = new System.Drawing.Size(13, 15);
			this.label53.TabIndex = 9;
			this.label53.Text = "s";
			this.label53.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// label51
			// 
			this.label51.AutoSize = true;
			this.label51.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label51.Location = new System.Drawing.Point(244, 36);
			this.label51.Name = "label51";
			this.label51.Size = new System.Drawing.Size(13, 15);
			this.label51.TabIndex = 9;
			this.label51.Text = "s";
			this.label51.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// label52
			// 
			this.label52.AutoSize = true;
			this.label52.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label52.Location = new System.Drawing.Point(152, 61);
			this.label52.Name = "label52";
			this.label52.Size = new System.Drawing.Size(13, 15);
			this.label52.TabIndex = 9;
			this.label52.Text = "s";
			this.label52.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label32.Location = new System.Drawing.Point(152, 35);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(13, 15);
			this.label32.TabIndex = 9;
			this.label32.Text = "s";
			this.label32.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// numAutoTestDwellMin
			// 
			this.numAutoTestDwellMin.Location = new System.Drawing.Point(76, 61);
			this.numAutoTestDwellMin.Maximum = new decimal(new int[] {3600, 0, 0, 0});
			this.numAutoTestDwellMin.Minimum = new decimal(new int[] {5, 0, 0, 0});
			this.numAutoTestDwellMin.Name = "numAutoTestDwellMin";
			this.numAutoTestDwellMin.Size = new System.Drawing.Size(73, 21);
			this.numAutoTestDwellMin.TabIndex = 0;
			this.numAutoTestDwellMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numAutoTestDwellMin.Value = new decimal(new int[] {5, 0, 0, 0});
			// 
			// numAutoTestRunMin
			// 
			this.numAutoTestRunMin.Location = new System.Drawing.Point(76, 34);
			this.numAutoTestRunMin.Maximum = new decimal(new int[] {3600, 0, 0, 0});
			this.numAutoTestRunMin.Minimum = new decimal(new int[] {10, 0, 0, 0});
			this.numAutoTestRunMin.Name = "numAutoTestRunMin";
			this.numAutoTestRunMin.Size = new System.Drawing.Size(73, 21);
			this.numAutoTestRunMin.TabIndex = 0;
			this.numAutoTestRunMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numAutoTestRunMin.Value = new decimal(new int[] {30, 0, 0, 0});
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label31.Location = new System.Drawing.Point(7, 63);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(65, 15);
			this.label31.TabIndex = 9;
			this.label31.Text = "Dwell time";
			this.label31.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// btnAutoTest
			// 
			this.btnAutoTest.Location = new System.Drawing.Point(288, 59);
			this.btnAutoTest.Name = "btnAutoTest";
			this.btnAutoTest.Size = new System.Drawing.Size(65, 23);
			this.btnAutoTest.TabIndex = 11;
			this.btnAutoTest.Text = "Start";
			this.btnAutoTest.UseVisualStyleBackColor = true;
			this.btnAutoTest.Click += new System.EventHandler(this.btnAutoTest_Click);
			// 
			// label55
			// 
			this.label55.AutoSize = true;
			this.label55.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label55.Location = new System.Drawing.Point(184, 17);
			this.label55.Name = "label55";
			this.label55.Size = new System.Drawing.Size(34, 15);
			this.label55.TabIndex = 9;
			this.label55.Text = "Max.";
			this.label55.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// label54
			// 
			this.label54.AutoSize = true;
			this.label54.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label54.Location = new System.Drawing.Point(90, 17);
			this.label54.Name = "label54";
			this.label54.Size = new System.Drawing.Size(31, 15);
			this.label54.TabIndex = 9;
			this.label54.Text = "Min.";
			this.label54.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label30.Location = new System.Drawing.Point(7, 36);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(57, 15);
			this.label30.TabIndex = 9;
			this.label30.Text = "Run time";
			this.label30.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.btnTest);
			this.groupBox4.Controls.Add(this.btnClearSettings);
			this.groupBox4.Controls.Add(this.btnDFUMode);
			this.groupBox4.Controls.Add(this.btnLoadFrameDataFromSDCard);
			this.groupBox4.Controls.Add(this.lblCommsStatsValues);
			this.groupBox4.Controls.Add(this.lblFirmwareVersion);
			this.groupBox4.Controls.Add(this.numPasscode);
			this.groupBox4.Controls.Add(this.lblCommsStats);
			this.groupBox4.Controls.Add(this.label20);
			this.groupBox4.Controls.Add(this.lblPasscode);
			this.groupBox4.Location = new System.Drawing.Point(28, 325);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(391, 157);
			this.groupBox4.TabIndex = 15;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Misc.";
			// 
			// btnTest
			// 
			this.btnTest.Location = new System.Drawing.Point(299, 18);
			this.btnTest.Name = "btnTest";
			this.btnTest.Size = new System.Drawing.Size(75, 23);
			this.btnTest.TabIndex = 16;
			this.btnTest.Text = "Test";
			this.btnTest.UseVisualStyleBackColor = true;
			this.btnTest.Visible = false;
			this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
			// 
			// btnClearSettings
			// 
			this.btnClearSettings.Location = new System.Drawing.Point(23, 121);
			this.btnClearSettings.Name = "btnClearSettings";
			this.btnClearSettings.Size = new System.Drawing.Size(200, 23);
			this.btnClearSettings.TabIndex = 11;
			this.btnClearSettings.Text = "Clear Settings";
			this.btnClearSettings.UseVisualStyleBackColor = true;
			this.btnClearSettings.Click += new System.EventHandler(this.btnClearSettings_Click);
			// 
			// btnDFUMode
			// 
			this.btnDFUMode.Location = new System.Drawing.Point(243, 88);
			this.btnDFUMode.Name = "btnDFUMode";
			this.btnDFUMode.Size = new System.Drawing.Size(129, 23);
			this.btnDFUMode.TabIndex = 11;
			this.btnDFUMode.Text = "Enter DFU Mode";
			this.btnDFUMode.UseVisualStyleBackColor = true;
			this.btnDFUMode.Click += new System.EventHandler(this.btnDFUMode_Click);
			// 
			// btnLoadFrameDataFromSDCard
			// 
			this.btnLoadFrameDataFromSDCard.Location = new System.Drawing.Point(23, 88);
			this.btnLoadFrameDataFromSDCard.Name = "btnLoadFrameDataFromSDCard";
			this.btnLoadFrameDataFromSDCard.Size = new System.Drawing.Size(200, 23);
			this.btnLoadFrameDataFromSDCard.TabIndex = 11;
			this.btnLoadFrameDataFromSDCard.Text = "Load frame data from SD-card";
			this.btnLoadFrameDataFromSDCard.UseVisualStyleBackColor = true;
			this.btnLoadFrameDataFromSDCard.Click += new System.EventHandler(this.btnLoadFrameDataFromSDCard_Click);
			// 
			// lblCommsStatsValues
			// 
			this.lblCommsStatsValues.AutoSize = true;
			this.lblCommsStatsValues.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblCommsStatsValues.Location = new System.Drawing.Point(142, 47);
			this.lblCommsStatsValues.Name = "lblCommsStatsValues";
			this.lblCommsStatsValues.Size = new System.Drawing.Size(34, 15);
			this.lblCommsStatsValues.TabIndex = 9;
			this.lblCommsStatsValues.Text = "0/0/0";
			this.lblCommsStatsValues.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// lblFirmwareVersion
			// 
			this.lblFirmwareVersion.AutoSize = true;
			this.lblFirmwareVersion.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.lblFirmwareVersion.Location = new System.Drawing.Point(142, 22);
			this.lblFirmwareVersion.Name = "lblFirmwareVersion";
			this.lblFirmwareVersion.Size = new System.Drawing.Size(21, 15);
			this.lblFirmwareVersion.TabIndex = 9;
			this.lblFirmwareVersion.Text = "V0";
			this.lblFirmwareVersion.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// numPasscode
			// 
			this.numPasscode.Location = new System.Drawing.Point(299, 123);
			this.numPasscode.Maximum = new decimal(new int[] {100000000, 0, 0, 0});
			this.numPasscode.Name = "numPasscode";
			this.numPasscode.Size = new System.Drawing.Size(73, 21);
			this.numPasscode.TabIndex = 0;
			this.numPasscode.Value = new decimal(new int[] {0, 0, 0, 0});
			this.numPasscode.Visible = false;
			// 
			// lblCommsStats
			// 
			this.lblCommsStats.AutoSize = true;
			this.lblCommsStats.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCommsStats.Location = new System.Drawing.Point(20, 46);
			this.lblCommsStats.Name = "lblCommsStats";
			this.lblCommsStats.Size = new System.Drawing.Size(122, 15);
			this.lblCommsStats.TabIndex = 9;
			this.lblCommsStats.Text = "Reply (min/max/avg):";
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label20.Location = new System.Drawing.Point(20, 22);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(106, 15);
			this.label20.TabIndex = 9;
			this.label20.Text = "Firmware Version:";
			// 
			// lblPasscode
			// 
			this.lblPasscode.AutoSize = true;
			this.lblPasscode.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblPasscode.Location = new System.Drawing.Point(237, 125);
			this.lblPasscode.Name = "lblPasscode";
			this.lblPasscode.Size = new System.Drawing.Size(61, 15);
			this.lblPasscode.TabIndex = 9;
			this.lblPasscode.Text = "Passcode";
			this.lblPasscode.Visible = false;
			this.lblPasscode.Click += new System.EventHandler(this.lblUpdateStats_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.txtWatchdogStats);
			this.groupBox2.Controls.Add(this.chkAutoWatchdogStats);
			this.groupBox2.Controls.Add(this.btnWatchdogStatsRefresh);
			this.groupBox2.Controls.Add(this.btnWatchdogStatsClearAll);
			this.groupBox2.Controls.Add(this.btnWatchdogStatsCopy);
			this.groupBox2.Controls.Add(this.btnWatchdogStatsClearIdle);
			this.groupBox2.Location = new System.Drawing.Point(28, 24);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(391, 291);
			this.groupBox2.TabIndex = 13;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Watchdog Stats";
			// 
			// txtWatchdogStats
			// 
			this.txtWatchdogStats.BackColor = System.Drawing.Color.LemonChiffon;
			this.txtWatchdogStats.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtWatchdogStats.Location = new System.Drawing.Point(27, 31);
			this.txtWatchdogStats.Multiline = true;
			this.txtWatchdogStats.Name = "txtWatchdogStats";
			this.txtWatchdogStats.ReadOnly = true;
			this.txtWatchdogStats.Size = new System.Drawing.Size(334, 197);
			this.txtWatchdogStats.TabIndex = 10;
			// 
			// chkAutoWatchdogStats
			// 
			this.chkAutoWatchdogStats.AutoSize = true;
			this.chkAutoWatchdogStats.Checked = true;
			this.chkAutoWatchdogStats.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAutoWatchdogStats.Location = new System.Drawing.Point(321, 253);
			this.chkAutoWatchdogStats.Name = "chkAutoWatchdogStats";
			this.chkAutoWatchdogStats.Size = new System.Drawing.Size(50, 19);
			this.chkAutoWatchdogStats.TabIndex = 12;
			this.chkAutoWatchdogStats.Text = "Auto";
			this.chkAutoWatchdogStats.UseVisualStyleBackColor = true;
			this.chkAutoWatchdogStats.CheckedChanged += new System.EventHandler(this.chkWatchdogStatsAuto_CheckedChanged);
			// 
			// btnWatchdogStatsRefresh
			// 
			this.btnWatchdogStatsRefresh.Enabled = false;
			this.btnWatchdogStatsRefresh.Location = new System.Drawing.Point(249, 249);
			this.btnWatchdogStatsRefresh.Name = "btnWatchdogStatsRefresh";
			this.btnWatchdogStatsRefresh.Size = new System.Drawing.Size(65, 23);
			this.btnWatchdogStatsRefresh.TabIndex = 11;
			this.btnWatchdogStatsRefresh.Text = "Refresh";
			this.btnWatchdogStatsRefresh.UseVisualStyleBackColor = true;
			this.btnWatchdogStatsRefresh.Click += new System.EventHandler(this.btnWatchdogStatsRefresh_Click);
			// 
			// btnWatchdogStatsClearAll
			// 
			this.btnWatchdogStatsClearAll.Location = new System.Drawing.Point(178, 249);
			this.btnWatchdogStatsClearAll.Name = "btnWatchdogStatsClearAll";
			this.btnWatchdogStatsClearAll.Size = new System.Drawing.Size(65, 23);
			this.btnWatchdogStatsClearAll.TabIndex = 11;
			this.btnWatchdogStatsClearAll.Text = "Clear All";
			this.btnWatchdogStatsClearAll.UseVisualStyleBackColor = true;
			this.btnWatchdogStatsClearAll.Click += new System.EventHandler(this.btnWatchdogStatsClearAll_Click);
			// 
			// btnWatchdogStatsCopy
			// 
			this.btnWatchdogStatsCopy.Location = new System.Drawing.Point(26, 249);
			this.btnWatchdogStatsCopy.Name = "btnWatchdogStatsCopy";
			this.btnWatchdogStatsCopy.Size = new System.Drawing.Size(65, 23);
			this.btnWatchdogStatsCopy.TabIndex = 11;
			this.btnWatchdogStatsCopy.Text = "Copy";
			this.btnWatchdogStatsCopy.UseVisualStyleBackColor = true;
			this.btnWatchdogStatsCopy.Click += new System.EventHandler(this.btnWatchdogStatsCopy_Click);
			// 
			// btnWatchdogStatsClearIdle
			// 
			this.btnWatchdogStatsClearIdle.Location = new System.Drawing.Point(97, 249);
			this.btnWatchdogStatsClearIdle.Name = "btnWatchdogStatsClearIdle";
			this.btnWatchdogStatsClearIdle.Size = new System.Drawing.Size(75, 23);
			this.btnWatchdogStatsClearIdle.TabIndex = 11;
			this.btnWatchdogStatsClearIdle.Text = "Clear Idle";
			this.btnWatchdogStatsClearIdle.UseVisualStyleBackColor = true;
			this.btnWatchdogStatsClearIdle.Click += new System.EventHandler(this.btnWatchdogStatsClearIdle_Click);
			// 
			// btnConnect
			// 
			this.btnConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnConnect.Location = new System.Drawing.Point(29, 77);
			this.btnConnect.Name = "btnConnect";
			this.btnConnect.Size = new System.Drawing.Size(105, 25);
			this.btnConnect.TabIndex = 4;
			this.btnConnect.Text = "Connect";
			this.btnConnect.UseVisualStyleBackColor = true;
			this.btnConnect.Click += new System.EventHandler(this.buttonConnect_Click);
			// 
			// txtHostname
			// 
			this.txtHostname.Location = new System.Drawing.Point(29, 48);
			this.txtHostname.Name = "txtHostname";
			this.txtHostname.Size = new System.Drawing.Size(105, 20);
			this.txtHostname.TabIndex = 8;
			this.txtHostname.Text = "device01.example";
			this.txtHostname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHostname_KeyPress);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(27, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(106, 13);
			this.label1.TabIndex = 9;
			this.label1.Text = "Host name / IP addr.";
			// 
			// chkForceFSRefresh
			// 
			this.chkForceFSRefresh.AutoSize = true;
			this.chkForceFSRefresh.Location = new System.Drawing.Point(30, 181);
			this.chkForceFSRefresh.Name = "chkForceFSRefresh";
			this.chkForceFSRefresh.Size = new System.Drawing.Size(131, 17);
			this.chkForceFSRefresh.TabIndex = 6;
			this.chkForceFSRefresh.Text = "Force Results Refresh";
			this.toolTip1.SetToolTip(this.chkForceFSRefresh, "Force machine to re-scan result files prior to automatic upload");
			this.chkForceFSRefresh.UseVisualStyleBackColor = true;
			// 
			// chkAutoUpload
			// 
			this.chkAutoUpload.AutoSize = true;
			this.chkAutoUpload.Checked = true;
			this.chkAutoUpload.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAutoUpload.Location = new System.Drawing.Point(30, 145);
			this.chkAutoUpload.Name = "chkAutoUpload";
			this.chkAutoUpload.Size = new System.Drawing.Size(126, 17);
			this.chkAutoUpload.TabIndex = 6;
			this.chkAutoUpload.Text = "Auto-Upload Results ";
			this.toolTip1.SetToolTip(this.chkAutoUpload, "Automatically upload new result files (requires results to be synchronised)");
			this.chkAutoUpload.UseVisualStyleBackColor = true;
			this.chkAutoUpload.Click += new System.EventHandler(this.chkAutoUpload_Click);
			// 
			// btnExit
			// 
			this.btnExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnExit.Location = new System.Drawing.Point(51, 644);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(105, 25);
			this.btnExit.TabIndex = 4;
			this.btnExit.Text = "Exit";
			this.btnExit.UseVisualStyleBackColor = true;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// lblTitleCh1
			// 
			this.lblTitleCh1.AutoSize = true;
			this.lblTitleCh1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTitleCh1.Location = new System.Drawing.Point(30, 112);
			this.lblTitleCh1.Name = "lblTitleCh1";
			this.lblTitleCh1.Size = new System.Drawing.Size(49, 16);
			this.lblTitleCh1.TabIndex = 9;
			this.lblTitleCh1.Text = "Load 1";
			// 
			// lblTitleCh2
			// 
			this.lblTitleCh2.AutoSize = true;
			this.lblTitleCh2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTitleCh2.Location = new System.Drawing.Point(30, 176);
			this.lblTitleCh2.Name = "lblTitleCh2";
			this.lblTitleCh2.Size = new System.Drawing.Size(101, 16);
			this.lblTitleCh2.TabIndex = 9;
			this.lblTitleCh2.Text = "Displacement 1";
			// 
			// lblTitleCh3
			// 
			this.lblTitleCh3.AutoSize = true;
			this.lblTitleCh3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTitleCh3.Location = new System.Drawing.Point(30, 250);
			this.lblTitleCh3.Name = "lblTitleCh3";
			this.lblTitleCh3.Size = new System.Drawing.Size(49, 16);
			this.lblTitleCh3.TabIndex = 9;
			this.lblTitleCh3.Text = "Load 2";
			// 
			// lblTitleCh4
			// 
			this.lblTitleCh4.AutoSize = true;
			this.lblTitleCh4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTitleCh4.Location = new System.Drawing.Point(30, 314);
			this.lblTitleCh4.Name = "lblTitleCh4";
			this.lblTitleCh4.Size = new System.Drawing.Size(101, 16);
			this.lblTitleCh4.TabIndex = 9;
			this.lblTitleCh4.Text = "Displacement 2";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblTest);
			this.groupBox1.Controls.Add(this.txtHostname);
			this.groupBox1.Controls.Add(this.btnUploadDebug);
			this.groupBox1.Controls.Add(this.btnConnect);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.chkForceFSRefresh);
			this.groupBox1.Controls.Add(this.chkAutoPrint);
			this.groupBox1.Controls.Add(this.chkAutoUpload);
			this.groupBox1.Location = new System.Drawing.Point(22, 423);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(164, 208);
			this.groupBox1.TabIndex = 13;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Communication";
			// 
			// lblTest
			// 
			this.lblTest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblTest.Location = new System.Drawing.Point(14, 84);
			this.lblTest.Name = "lblTest";
			this.lblTest.Size = new System.Drawing.Size(9, 9);
			this.lblTest.TabIndex = 15;
			this.lblTest.Visible = false;
			// 
			// btnUploadDebug
			// 
			this.btnUploadDebug.Enabled = false;
			this.btnUploadDebug.Location = new System.Drawing.Point(29, 108);
			this.btnUploadDebug.Name = "btnUploadDebug";
			this.btnUploadDebug.Size = new System.Drawing.Size(105, 25);
			this.btnUploadDebug.TabIndex = 11;
			this.btnUploadDebug.Text = "Upload Log";
			this.btnUploadDebug.UseVisualStyleBackColor = true;
			this.btnUploadDebug.Click += new System.EventHandler(this.btnUploadDebug_Click);
			// 
			// chkAutoPrint
			// 
			this.chkAutoPrint.AutoSize = true;
			this.chkAutoPrint.Location = new System.Drawing.Point(30, 163);
			this.chkAutoPrint.Name = "chkAutoPrint";
			this.chkAutoPrint.Size = new System.Drawing.Size(110, 17);
			this.chkAutoPrint.TabIndex = 6;
			this.chkAutoPrint.Text = "Auto-Print Results";
			this.chkAutoPrint.UseVisualStyleBackColor = true;
			this.chkAutoPrint.Click += new System.EventHandler(this.chkAutoPrint_Click);
			// 
			// chkShowSetpoint
			// 
			this.chkShowSetpoint.AutoSize = true;
			this.chkShowSetpoint.Checked = true;
			this.chkShowSetpoint.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowSetpoint.Location = new System.Drawing.Point(27, 45);
			this.chkShowSetpoint.Name = "chkShowSetpoint";
			this.chkShowSetpoint.Size = new System.Drawing.Size(74, 19);
			this.chkShowSetpoint.TabIndex = 6;
			this.chkShowSetpoint.Text = "Set point";
			this.chkShowSetpoint.UseVisualStyleBackColor = true;
			this.chkShowSetpoint.CheckedChanged += new System.EventHandler(this.chkPID_CheckedChanged);
			// 
			// grpPIDParams
			// 
			this.grpPIDParams.Controls.Add(this.chkShowKi);
			this.grpPIDParams.Controls.Add(this.chkShowKp);
			this.grpPIDParams.Controls.Add(this.chkShowDrive);
			this.grpPIDParams.Controls.Add(this.chkShowActuatorPosition);
			this.grpPIDParams.Controls.Add(this.chkShowError);
			this.grpPIDParams.Controls.Add(this.chkShowErrorsum);
			this.grpPIDParams.Controls.Add(this.chkShowFeedback);
			this.grpPIDParams.Controls.Add(this.chkShowDiagnosticCode);
			this.grpPIDParams.Controls.Add(this.chkShowSetpoint);
			this.grpPIDParams.Controls.Add(this.label29);
			this.grpPIDParams.Controls.Add(this.label28);
			this.grpPIDParams.Controls.Add(this.label27);
			this.grpPIDParams.Controls.Add(this.label26);
			this.grpPIDParams.Controls.Add(this.label25);
			this.grpPIDParams.Controls.Add(this.label24);
			this.grpPIDParams.Controls.Add(this.label50);
			this.grpPIDParams.Controls.Add(this.lblPIDColour2);
			this.grpPIDParams.Controls.Add(this.lblPIDColour1);
			this.grpPIDParams.Enabled = false;
			this.grpPIDParams.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.grpPIDParams.Location = new System.Drawing.Point(22, 192);
			this.grpPIDParams.Name = "grpPIDParams";
			this.grpPIDParams.Size = new System.Drawing.Size(164, 209);
			this.grpPIDParams.TabIndex = 14;
			this.grpPIDParams.TabStop = false;
			this.grpPIDParams.Text = "PID Stats";
			this.grpPIDParams.Visible = false;
			// 
			// chkShowKi
			// 
			this.chkShowKi.AutoSize = true;
			this.chkShowKi.Checked = true;
			this.chkShowKi.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowKi.Location = new System.Drawing.Point(27, 178);
			this.chkShowKi.Name = "chkShowKi";
			this.chkShowKi.Size = new System.Drawing.Size(35, 19);
			this.chkShowKi.TabIndex = 6;
			this.chkShowKi.Text = "ki";
			this.chkShowKi.UseVisualStyleBackColor = true;
			this.chkShowKi.CheckedChanged += new System.EventHandler(this.chkPID_CheckedChanged);
			// 
			// chkShowKp
			// 
			this.chkShowKp.AutoSize = true;
			this.chkShowKp.Checked = true;
			this.chkShowKp.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowKp.Location = new System.Drawing.Point(27, 159);
			this.chkShowKp.Name = "chkShowKp";
			this.chkShowKp.Size = new System.Drawing.Size(39, 19);
			this.chkShowKp.TabIndex = 6;
			this.chkShowKp.Text = "kp";
			this.chkShowKp.UseVisualStyleBackColor = true;
			this.chkShowKp.CheckedChanged += new System.EventHandler(this.chkPID_CheckedChanged);
			// 
			// chkShowDrive
			// 
			this.chkShowDrive.AutoSize = true;
			this.chkShowDrive.Checked = true;
			this.chkShowDrive.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowDrive.Location = new System.Drawing.Point(27, 121);
			this.chkShowDrive.Name = "chkShowDrive";
			this.chkShowDrive.Size = new System.Drawing.Size(54, 19);
			this.chkShowDrive.TabIndex = 6;
			this.chkShowDrive.Text = "Drive";
			this.chkShowDrive.UseVisualStyleBackColor = true;
			this.chkShowDrive.CheckedChanged += new System.EventHandler(this.chkPID_CheckedChanged);
			// 
			// chkShowActuatorPosition
			// 
			this.chkShowActuatorPosition.AutoSize = true;
			this.chkShowActuatorPosition.Checked = true;
			this.chkShowActuatorPosition.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowActuatorPosition.Location = new System.Drawing.Point(27, 140);
			this.chkShowActuatorPosition.Name = "chkShowActuatorPosition";
			this.chkShowActuatorPosition.Size = new System.Drawing.Size(116, 19);
			this.chkShowActuatorPosition.TabIndex = 6;
			this.chkShowActuatorPosition.Text = "Actuator position";
			this.chkShowActuatorPosition.UseVisualStyleBackColor = true;
			this.chkShowActuatorPosition.CheckedChanged += new System.EventHandler(this.chkPID_CheckedChanged);
			// 
			// chkShowError
			// 
			this.chkShowError.AutoSize = true;
			this.chkShowError.Checked = true;
			this.chkShowError.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowError.Location = new System.Drawing.Point(27, 83);
			this.chkShowError.Name = "chkShowError";
			this.chkShowError.Size = new System.Drawing.Size(53, 19);
			this.chkShowError.TabIndex = 6;
			this.chkShowError.Text = "Error";
			this.chkShowError.UseVisualStyleBackColor = true;
			this.chkShowError.CheckedChanged += new System.EventHandler(this.chkPID_CheckedChanged);
			// 
			// chkShowErrorsum
			// 
			this.chkShowErrorsum.AutoSize = true;
			this.chkShowErrorsum.Checked = true;
			this.chkShowErrorsum.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowErrorsum.Location = new System.Drawing.Point(27, 102);
			this.chkShowErrorsum.Name = "chkShowErrorsum";
			this.chkShowErrorsum.Size = new System.Drawing.Size(65, 19);
			this.chkShowErrorsum.TabIndex = 6;
			this.chkShowErrorsum.Text = "∑ Error";
			this.chkShowErrorsum.UseVisualStyleBackColor = true;
			this.chkShowErrorsum.CheckedChanged += new System.EventHandler(this.chkPID_CheckedChanged);
			// 
			// chkShowFeedback
			// 
			this.chkShowFeedback.AutoSize = true;
			this.chkShowFeedback.Checked = true;
			this.chkShowFeedback.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowFeedback.Location = new System.Drawing.Point(27, 64);
			this.chkShowFeedback.Name = "chkShowFeedback";
			this.chkShowFeedback.Size = new System.Drawing.Size(80, 19);
			this.chkShowFeedback.TabIndex = 6;
			this.chkShowFeedback.Text = "Feedback";
			this.chkShowFeedback.UseVisualStyleBackColor = true;
			this.chkShowFeedback.CheckedChanged += new System.EventHandler(this.chkPID_CheckedChanged);
			// 
			// chkShowDiagnosticCode
			// 
			this.chkShowDiagnosticCode.AutoSize = true;
			this.chkShowDiagnosticCode.Checked = true;
			this.chkShowDiagnosticCode.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowDiagnosticCode.Location = new System.Drawing.Point(27, 26);
			this.chkShowDiagnosticCode.Name = "chkShowDiagnosticCode";
			this.chkShowDiagnosticCode.Size = new System.Drawing.Size(101, 19);
			this.chkShowDiagnosticCode.TabIndex = 6;
			this.chkShowDiagnosticCode.Text = "Marker codes";
			this.chkShowDiagnosticCode.UseVisualStyleBackColor = true;
			this.chkShowDiagnosticCode.CheckedChanged += new System.EventHandler(this.chkPID_CheckedChanged);
			// 
			// label29
			// 
			this.label29.BackColor = System.Drawing.Color.DarkOrange;
			this.label29.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label29.Location = new System.Drawing.Point(11, 180);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(9, 13);
			this.label29.TabIndex = 9;
			// 
			// label28
			// 
			this.label28.BackColor = System.Drawing.Color.Brown;
			this.label28.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label28.Location = new System.Drawing.Point(11, 161);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(9, 13);
			this.label28.TabIndex = 9;
			// 
			// label27
			// 
			this.label27.BackColor = System.Drawing.Color.DarkCyan;
			this.label27.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label27.Location = new System.Drawing.Point(11, 142);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(9, 13);
			this.label27.TabIndex = 9;
			// 
			// label26
			// 
			this.label26.BackColor = System.Drawing.Color.Black;
			this.label26.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label26.Location = new System.Drawing.Point(11, 123);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(9, 13);
			this.label26.TabIndex = 9;
			// 
			// label25
			// 
			this.label25.BackColor = System.Drawing.Color.DarkGreen;
			this.label25.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label25.Location = new System.Drawing.Point(11, 104);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(9, 13);
			this.label25.TabIndex = 9;
			// 
			// label24
			// 
			this.label24.BackColor = System.Drawing.Color.Magenta;
			this.label24.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label24.Location = new System.Drawing.Point(11, 85);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(9, 13);
			this.label24.TabIndex = 9;
			// 
			// label50
			// 
			this.label50.BackColor = System.Drawing.Color.Lime;
			this.label50.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label50.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label50.Location = new System.Drawing.Point(11, 28);
			this.label50.Name = "label50";
			this.label50.Size = new System.Drawing.Size(9, 13);
			this.label50.TabIndex = 9;
			// 
			// lblPIDColour2
			// 
			this.lblPIDColour2.BackColor = System.Drawing.Color.Blue;
			this.lblPIDColour2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblPIDColour2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPIDColour2.Location = new System.Drawing.Point(11, 66);
			this.lblPIDColour2.Name = "lblPIDColour2";
			this.lblPIDColour2.Size = new System.Drawing.Size(9, 13);
			this.lblPIDColour2.TabIndex = 9;
			// 
			// lblPIDColour1
			// 
			this.lblPIDColour1.BackColor = System.Drawing.Color.Red;
			this.lblPIDColour1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblPIDColour1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPIDColour1.Location = new System.Drawing.Point(11, 47);
			this.lblPIDColour1.Name = "lblPIDColour1";
			this.lblPIDColour1.Size = new System.Drawing.Size(9, 13);
			this.lblPIDColour1.TabIndex = 9;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(31, 26);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(155, 48);
			this.pictureBox1.TabIndex = 12;
			this.pictureBox1.TabStop = false;
			// 
			// autoTestTimer
			// 
			this.autoTestTimer.Interval = 10000;
			this.autoTestTimer.Tick += new System.EventHandler(this.autoTestTimer_Tick);
			// 
			// backgroundCloneThread
			// 
			this.backgroundCloneThread.WorkerReportsProgress = true;
			this.backgroundCloneThread.WorkerSupportsCancellation = true;
			this.backgroundCloneThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundCloneThread_DoWork);
			this.backgroundCloneThread.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundCloneThread_ProgressChanged);
			this.backgroundCloneThread.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundCloneThread_RunWorkerCompleted);
			// 
			// btnStartTest1
			// 
			this.btnStartTest1.BackColor = System.Drawing.SystemColors.Control;
			this.btnStartTest1.Enabled = false;
			this.btnStartTest1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnStartTest1.ForeColor = System.Drawing.Color.Black;
			this.btnStartTest1.Location = new System.Drawing.Point(488, 577);
			this.btnStartTest1.Name = "btnStartTest1";
			this.btnStartTest1.Size = new System.Drawing.Size(81, 31);
			this.btnStartTest1.TabIndex = 4;
			this.btnStartTest1.Text = "START";
			this.btnStartTest1.UseVisualStyleBackColor = false;
			this.btnStartTest1.Click += new System.EventHandler(this.btnStartTest1_Click);
			// 
			// zedGraphFrame1
			// 
			this.zedGraphFrame1.Location = new System.Drawing.Point(5, 6);
			this.zedGraphFrame1.Name = "zedGraphFrame1";
			this.zedGraphFrame1.ScrollGrace = 0D;
			this.zedGraphFrame1.ScrollMaxX = 0D;
			this.zedGraphFrame1.ScrollMaxY = 0D;
			this.zedGraphFrame1.ScrollMaxY2 = 0D;
			this.zedGraphFrame1.ScrollMinX = 0D;
			this.zedGraphFrame1.ScrollMinY = 0D;
			this.zedGraphFrame1.ScrollMinY2 = 0D;
			this.zedGraphFrame1.Size = new System.Drawing.Size(1000, 556);
			this.zedGraphFrame1.TabIndex = 0;
			this.zedGraphFrame1.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.zedGraphFrame_ContextMenuBuilder);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 585);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(0, 15);
			this.label6.TabIndex = 5;
			// 
			// lblFrameStatus1
			// 
			this.lblFrameStatus1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblFrameStatus1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblFrameStatus1.Location = new System.Drawing.Point(66, 582);
			this.lblFrameStatus1.Name = "lblFrameStatus1";
			this.lblFrameStatus1.Size = new System.Drawing.Size(219, 23);
			this.lblFrameStatus1.TabIndex = 5;
			this.lblFrameStatus1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(309, 585);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(0, 15);
			this.label7.TabIndex = 5;
			// 
			// lblAutoTestCountDown
			// 
			this.lblAutoTestCountDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblAutoTestCountDown.Location = new System.Drawing.Point(973, 568);
			this.lblAutoTestCountDown.Name = "lblAutoTestCountDown";
			this.lblAutoTestCountDown.Size = new System.Drawing.Size(37, 16);
			this.lblAutoTestCountDown.TabIndex = 5;
			this.lblAutoTestCountDown.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblAutoTestCountDown.Visible = false;
			// 
			// lblAutoTestCycles
			// 
			this.lblAutoTestCycles.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblAutoTestCycles.Location = new System.Drawing.Point(920, 568);
			this.lblAutoTestCycles.Name = "lblAutoTestCycles";
			this.lblAutoTestCycles.Size = new System.Drawing.Size(41, 16);
			this.lblAutoTestCycles.TabIndex = 5;
			this.lblAutoTestCycles.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblAutoTestCycles.Visible = false;
			// 
			// lblADRDiagnostic
			// 
			this.lblADRDiagnostic.AutoSize = true;
			this.lblADRDiagnostic.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblADRDiagnostic.Location = new System.Drawing.Point(785, 568);
			this.lblADRDiagnostic.Name = "lblADRDiagnostic";
			this.lblADRDiagnostic.Size = new System.Drawing.Size(0, 18);
			this.lblADRDiagnostic.TabIndex = 9;
			this.lblADRDiagnostic.Visible = false;
			// 
			// lblFrameSamples1
			// 
			this.lblFrameSamples1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblFrameSamples1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblFrameSamples1.Location = new System.Drawing.Point(372, 582);
			this.lblFrameSamples1.Name = "lblFrameSamples1";
			this.lblFrameSamples1.Size = new System.Drawing.Size(71, 23);
			this.lblFrameSamples1.TabIndex = 5;
			this.lblFrameSamples1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkLoadAgainstTime1
			// 
			this.chkLoadAgainstTime1.AutoSize = true;
			this.chkLoadAgainstTime1.Enabled = false;
			this.chkLoadAgainstTime1.Location = new System.Drawing.Point(586, 584);
			this.chkLoadAgainstTime1.Name = "chkLoadAgainstTime1";
			this.chkLoadAgainstTime1.Size = new System.Drawing.Size(163, 19);
			this.chkLoadAgainstTime1.TabIndex = 6;
			this.chkLoadAgainstTime1.Text = "Display load against time";
			this.chkLoadAgainstTime1.UseVisualStyleBackColor = true;
			this.chkLoadAgainstTime1.CheckedChanged += new System.EventHandler(this.chkLoadAgainstTime1_CheckedChanged);
			// 
			// pacebar1
			// 
			this.pacebar1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pacebar1.FSD = 20F;
			this.pacebar1.Location = new System.Drawing.Point(787, 587);
			this.pacebar1.Name = "pacebar1";
			this.pacebar1.Size = new System.Drawing.Size(215, 18);
			this.pacebar1.TabIndex = 14;
			this.pacebar1.Value = 0F;
			this.pacebar1.Visible = false;
			// 
			// tabPageFrame1
			// 
			this.tabPageFrame1.Controls.Add(this.pacebar1);
			this.tabPageFrame1.Controls.Add(this.chkLoadAgainstTime1);
			this.tabPageFrame1.Controls.Add(this.lblFrameSamples1);
			this.tabPageFrame1.Controls.Add(this.lblADRDiagnostic);
			this.tabPageFrame1.Controls.Add(this.lblAutoTestCycles);
			this.tabPageFrame1.Controls.Add(this.lblAutoTestCountDown);
			this.tabPageFrame1.Controls.Add(this.label7);
			this.tabPageFrame1.Controls.Add(this.lblFrameStatus1);
			this.tabPageFrame1.Controls.Add(this.label6);
			this.tabPageFrame1.Controls.Add(this.zedGraphFrame1);
			this.tabPageFrame1.Controls.Add(this.btnStartTest1);
			this.tabPageFrame1.Location = new System.Drawing.Point(4, 24);
			this.tabPageFrame1.Name = "tabPageFrame1";
			this.tabPageFrame1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageFrame1.Size = new System.Drawing.Size(1010, 617);
			this.tabPageFrame1.TabIndex = 0;
			this.tabPageFrame1.Text = "Frame 1";
			this.tabPageFrame1.UseVisualStyleBackColor = true;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1254, 689);
			this.Controls.Add(this.grpPIDParams);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lblReadoutCh4);
			this.Controls.Add(this.lblReadoutCh3);
			this.Controls.Add(this.lblReadoutCh2);
			this.Controls.Add(this.lblReadoutCh1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.tabFrames);
			this.Controls.Add(this.lblTitleCh4);
			this.Controls.Add(this.lblTitleCh3);
			this.Controls.Add(this.lblTitleCh2);
			this.Controls.Add(this.lblTitleCh1);
			this.Controls.Add(this.btnExit);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "BRAMEDEX Logger";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.tabFrames.ResumeLayout(false);
			this.tabPageFrame2.ResumeLayout(false);
			this.pnlPID.ResumeLayout(false);
			this.pnlPID.PerformLayout();
			this.pnlDSUFrame2.ResumeLayout(false);
			this.pnlDSUFrame2.PerformLayout();
			this.tabHistory.ResumeLayout(false);
			this.tabPageDiagnostics.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkd1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDki1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDkp1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPIDLoad1)).EndInit();
			this.groupBox8.ResumeLayout(false);
			this.groupBox8.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTareDelay)).EndInit();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numValveOffsetTimeout)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numValveOffsetScaler)).EndInit();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numAutoTestDwellMax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numAutoTestRunMax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numAutoTestDwellMin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numAutoTestRunMin)).EndInit();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPasscode)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.grpPIDParams.ResumeLayout(false);
			this.grpPIDParams.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.tabPageFrame1.ResumeLayout(false);
			this.tabPageFrame1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion


	}// class MainForm
}
