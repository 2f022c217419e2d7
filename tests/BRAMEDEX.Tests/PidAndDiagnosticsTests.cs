extern alias device;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using device::BramedexMachine;

namespace BRAMEDEX.Tests
{
    /// <summary>Jobs 14 to 18 on an ADR-Auto started with /PID or /DIAG, and the settings of job 1.</summary>
    public class PidAndDiagnosticsTests
    {
        /// <summary>
        /// Reads a NumericUpDown by control name; Set below writes one, and the assignment raises
        /// the control's ValueChanged handlers as a user edit would, which the label checks rely
        /// on.
        /// </summary>
        private static decimal Num(Session s, string name) => s.Control<NumericUpDown>(name).Value;

        private static void Set(Session s, string name, decimal value) => s.Control<NumericUpDown>(name).Value = value;

        /// <summary>
        /// Selects the named page of tabFrames before clicking, so the button is clicked with its
        /// page showing, as a user would reach it.
        /// </summary>
        private static void ClickOn(Session s, string tab, string button)
        {
            s.Control<TabControl>("tabFrames").SelectedTab = s.Control<TabPage>(tab);
            Ui.Click(s.Form, button);
        }

        [Fact]
        public void PidChartPlotsTheRunSavesItAsCsvAndOpensItAgain()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session("ADR-Touch", "/PID"))
                {
                    Assert.True(s.Connect());   // an ADR-Touch has no PID tab
                    Ui.Click(s.Form, "btnConnect");
                    s.Machine.Stop();
                    MachineStandIn auto = new MachineStandIn("ADR-Auto", s.MachineData);
                    auto.Start();
                    try
                    {
                        Assert.True(s.Connect());
                        // Slot 1 of the form's _results array holds the PID chart pane, and all
                        // later checks read this same pane, so the CSV reload refills it rather
                        // than replacing it.
                        ZedGraph.GraphPane pid = Ui.Field<TestResults[]>(s.Form, "_results")[1].Chart;
                        Assert.Contains(s.Control<TabPage>("tabPageFrame2"), s.Control<TabControl>("tabFrames").TabPages.Cast<TabPage>());
                        Assert.Equal("PID", s.Control<TabPage>("tabPageFrame2").Text);
                        // A full run feeds the chart live points, so more than five Setpoint
                        // points shows plotting happened during the run, and an "E" text object is
                        // drawn on the pane.
                        s.RunMachineTest();
                        int points = pid.CurveList["Setpoint"].Points.Count;
                        Assert.True(points > 5);
                        Assert.NotEqual("0.0", s.Text("lblFeedback"));
                        Assert.Contains(pid.GraphObjList.OfType<ZedGraph.TextObj>(), t => t.Text == "E");

                        // The run must leave exactly one PID_*.csv in PIDResultsPath; Single fails
                        // if there are none or several, and the found path becomes the open
                        // dialog's answer.
                        string csv = Directory.GetFiles(s.Form.PIDResultsPath, "PID_*.csv").Single();
                        Ui.Answers.Enqueue(csv);
                        ClickOn(s, "tabPageFrame2", "btnOpenPIDFile");
                        // The reload titles the pane with the file name plus settings read from
                        // the file, and every curve but the first must hold as many points as the
                        // live Setpoint curve did, so nothing is lost in the round trip.
                        Assert.Equal(Path.GetFileName(csv) + " [Firmware V0.85.3, Valve offset/timeout: 2.5/0.5]", pid.Title.Text);
                        Assert.All(pid.CurveList.Skip(1), curve => Assert.Equal(points, curve.Points.Count));
                        Assert.Contains(pid.GraphObjList.OfType<ZedGraph.TextObj>(), t => t.Text == "E");

                        // Unticking chkShowKi hides only the ki curve; kp stays visible.
                        s.Control<CheckBox>("chkShowKi").Checked = false;
                        Assert.False(pid.CurveList["ki"].IsVisible);
                        Assert.True(pid.CurveList["kp"].IsVisible);
                    }
                    finally { auto.Stop(); }
                }
            });
        }

        [Fact]
        public void PidTableIsReadWrittenCopiedSavedAndLoaded()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session("ADR-Auto", "/DIAG"))
                {
                    Assert.True(s.Connect());   // reads the table
                    Assert.Equal(300m, Num(s, "numPIDLoad10"));
                    Assert.Equal(1.85m, Num(s, "numPIDkp2"));

                    // Copying row 1 carries its edited kp into row 10; after the write, zeroing
                    // row 10 and reading back restores the value only if the write reached the
                    // machine.
                    Set(s, "numPIDkp1", 3.5m);
                    ClickOn(s, "tabPageDiagnostics", "btnPIDCopyRow1");
                    Assert.Equal(3.5m, Num(s, "numPIDkp10"));
                    Ui.Click(s.Form, "btnPIDWrite");
                    Assert.True(Ui.WasShown("PID data written"));
                    Set(s, "numPIDkp10", 0m);
                    Ui.Click(s.Form, "btnPIDRead");
                    Assert.Equal(3.5m, Num(s, "numPIDkp10"));

                    // Save writes the table and valve settings to a CSV; the edits after it change
                    // ki3 and the scaler, and loading the same file puts back the saved values,
                    // the valve offset fields included.
                    string file = Path.Combine(Ui.NewFolder(), "pid.csv");
                    Ui.Answers.Enqueue(file);
                    Ui.Click(s.Form, "btnSavePID");
                    Set(s, "numPIDki3", 9m);
                    Set(s, "numValveOffsetScaler", 7m);
                    Ui.Answers.Enqueue(file);
                    Ui.Click(s.Form, "btnLoadPID");
                    Assert.Equal(0.5m, Num(s, "numPIDki3"));
                    Assert.Equal(2.5m, Num(s, "numValveOffsetScaler"));
                    Assert.Equal(0.5m, Num(s, "numValveOffsetTimeout"));

                    // Keeping only the first 12 lines cuts the file short, and the loader rejects
                    // it with the format message.
                    File.WriteAllLines(file, File.ReadAllLines(file).Take(12));
                    Ui.Answers.Enqueue(file);
                    Ui.Click(s.Form, "btnLoadPID");
                    Assert.True(Ui.WasShown("Invalid Format: Invalid PID parameter file"));
                }
            });
        }

        [Fact]
        public void ValveOffsetAndTareDelayAreReadAndWrittenInSeconds()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session("ADR-Auto", "/DIAG"))
                {
                    Assert.True(s.Connect());
                    Assert.Equal(2.5m, Num(s, "numValveOffsetScaler"));
                    Assert.Equal(0.5m, Num(s, "numValveOffsetTimeout"));
                    Assert.Equal("1.50%", s.Text("lblValveOffset"));
                    Assert.Equal(2m, Num(s, "numTareDelay"));

                    // Editing the scaler recomputes the label at once: 0.6 × 2.5 gave 1.50% above,
                    // and 0.6 × 3 gives 1.80% here.
                    Set(s, "numValveOffsetScaler", 3m);
                    Assert.Equal("1.80%", s.Text("lblValveOffset"));   // pace rate 0.6 x scaler
                    Set(s, "numValveOffsetTimeout", 1.2m);
                    ClickOn(s, "tabPageDiagnostics", "btnWriteValveOffset");
                    Set(s, "numTareDelay", 3.5m);
                    Ui.Click(s.Form, "btnWriteTareDelay");
                    Assert.True(Ui.WasShown("Valve offset parameters written") && Ui.WasShown("Tare delay written"));

                    // Overwriting the controls with other numbers before reading back proves the
                    // checked values come from the machine and not from the controls.
                    Set(s, "numValveOffsetScaler", 1m);
                    Set(s, "numTareDelay", 1m);
                    Ui.Click(s.Form, "btnReadValveOffset");
                    Ui.Click(s.Form, "btnReadTareDelay");
                    Assert.Equal(3m, Num(s, "numValveOffsetScaler"));
                    Assert.Equal(1.2m, Num(s, "numValveOffsetTimeout"));
                    Assert.Equal(3.5m, Num(s, "numTareDelay"));
                }
            });
        }

        [Fact]
        public void AutoTestCyclesFrameOneUntilStoppedAndRefusesABadRandomRange()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session("ADR-Auto", "/DIAG"))
                {
                    Assert.True(s.Connect());
                    s.Check("chkAutoTestRandom", false);   // fixed times: run 10 s, dwell 5 s
                    ClickOn(s, "tabPageDiagnostics", "btnAutoTest");
                    Assert.Equal("Stop", s.Text("btnAutoTest"));
                    // The count reaches 1 when the first 10 s run ends; the 20 s wait leaves room
                    // for start-up and timer delay.
                    Assert.True(Ui.WaitUntil(() => s.Text("lblAutoTestCycles") == "1", 20000));   // a 10 s run ended
                    // Either 5 or 4 is accepted, since a second of the dwell may already have
                    // passed.
                    Assert.Contains(s.Text("lblAutoTestCountDown"), new[] { "5", "4" });          // the 5 s dwell
                    Assert.True(Ui.WaitUntil(() => s.Text("lblFrameStatus1") == "Test in progress", 10000));   // the next run
                    // Clicking the toggle again stops the cycle, and the test running on frame 1
                    // ends with the remote stop reason.
                    Ui.Click(s.Form, "btnAutoTest");
                    Assert.Equal("Start", s.Text("btnAutoTest"));
                    Assert.True(Ui.WaitUntil(() => s.Text("lblFrameStatus1") == "Stopped by remote user"));

                    // With random times on and a run max of 10, the run min is not below the max,
                    // so starting is refused; the button keeps "Start" and, half a second later,
                    // frame 1 still shows the earlier stop status.
                    s.Control<CheckBox>("chkAutoTestRandom").Checked = true;
                    Set(s, "numAutoTestRunMax", 10m);
                    Ui.Click(s.Form, "btnAutoTest");
                    Assert.True(Ui.WasShown("Random Settings: Min values must be < Max values"));
                    Assert.Equal("Start", s.Text("btnAutoTest"));
                    Ui.Pump(500);
                    Assert.Equal("Stopped by remote user", s.Text("lblFrameStatus1"));   // no test was started
                }
            });
        }

        [Fact]
        public void DiagnosticsTabDrivesTheMachinesServiceCommands()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session("ADR-Auto", "/DIAG"))
                {
                    Assert.True(s.Connect());
                    // With the diagnostics page showing, the watchdog stats box fills in; the wait
                    // ends once its text contains Storage.
                    s.Control<TabControl>("tabFrames").SelectedTab = s.Control<TabPage>("tabPageDiagnostics");
                    Assert.True(Ui.WaitUntil(() => s.Text("txtWatchdogStats").Contains("Storage")));   // Auto
                    // Toggling auto off and on checks that auto mode disables the manual refresh
                    // button; auto is then turned off so the clear and refresh clicks act by hand.
                    s.Check("chkAutoWatchdogStats", false);
                    s.Check("chkAutoWatchdogStats", true);
                    Assert.False(s.Control<Button>("btnWatchdogStatsRefresh").Enabled);   // Auto refreshes
                    s.Check("chkAutoWatchdogStats", false);
                    Ui.Click(s.Form, "btnWatchdogStatsClearIdle");
                    Ui.Click(s.Form, "btnWatchdogStatsClearAll");
                    Ui.Click(s.Form, "btnWatchdogStatsRefresh");
                    Ui.Click(s.Form, "btnWatchdogStatsCopy");
                    Assert.True(Ui.WasShown("Watchdog stats. copied to clipboard."), string.Join("|", Ui.Shown));

                    Ui.Click(s.Form, "btnLoadFrameDataFromSDCard");
                    Assert.True(Ui.WasShown("Frame data loaded OK"));
                    Ui.Click(s.Form, "btnDFUMode");

                    // The uploaded debug log is the machine's command record, and each expected
                    // line ends with a service command and its OK reply, showing the earlier
                    // clear, SD load and DFU clicks all reached the machine.
                    string log = Path.Combine(Ui.NewFolder(), "debug.txt");
                    Ui.Answers.Enqueue(log);
                    Ui.Click(s.Form, "btnUploadDebug");
                    Assert.True(Ui.WasShown("Debug log saved OK"));
                    string[] machineLog = File.ReadAllLines(log);   // the machine's own record of what it was sent
                    foreach (string command in new[] { "W_WDOGRST 0 -> OK", "W_WDOGRST 1 -> OK", "W_LOADSDCAL -> OK", "W_DFU -> OK" })
                        Assert.Contains(machineLog, l => l.EndsWith(command));

                    // A result file is placed by hand in the machine data folder; btnTest_Click is
                    // invoked directly by name, and the message it shows carries the file's first
                    // line.
                    string fixedFile = Path.Combine(s.MachineData, "TESTS-01", "31_08_17", "16-19-11.CSV");
                    Directory.CreateDirectory(Path.GetDirectoryName(fixedFile));
                    File.WriteAllText(fixedFile, "Ref,fixed file\r\n");
                    Ui.Call(s.Form, "btnTest_Click", null, EventArgs.Empty);
                    Assert.True(Ui.WasShown(": Ref,fixed file"), string.Join("|", Ui.Shown));

                    Ui.Click(s.Form, "btnWriteTareDelay");   // 3 s, not the machine's default
                    // The first Clear Settings click only reveals the passcode box and the second
                    // confirms; a wrong passcode is refused.
                    Ui.Click(s.Form, "btnClearSettings");
                    Assert.True(s.Control<NumericUpDown>("numPasscode").Visible);
                    Set(s, "numPasscode", 1234m);
                    Ui.Click(s.Form, "btnClearSettings");   // Yes
                    Assert.True(Ui.WasShown("Invalid passcode entered"));

                    s.Machine.MainMenu = false;
                    Ui.Click(s.Form, "btnClearSettings");
                    Set(s, "numPasscode", 2468m);
                    Ui.Click(s.Form, "btnClearSettings");
                    Assert.True(Ui.WasShown("Machine main menu must be displayed"));

                    // After the clear, reading the tare delay gives 2 s instead of the 3 s written
                    // above, so the machine setting was reset.
                    s.Machine.MainMenu = true;
                    Ui.Click(s.Form, "btnClearSettings");
                    Set(s, "numPasscode", 2468m);
                    Ui.Click(s.Form, "btnClearSettings");
                    Assert.True(Ui.WasShown("Machine settings cleared"));
                    Ui.Click(s.Form, "btnReadTareDelay");
                    Assert.Equal(2m, Num(s, "numTareDelay"));
                }
            });
        }

        [Fact]
        public void SettingsSurviveARestartAndMissingFoldersAreAskedFor()
        {
            Ui.Run(() =>
            {
                // Both paths end with a slash, and the restarted form must return them exactly as
                // they were set.
                string results = Ui.NewFolder() + "/", pid = Ui.NewFolder() + "/";
                using (Session s = new Session(null))
                {
                    s.Control<TextBox>("txtHostname").Text = "device01.example";
                    s.Check("chkAutoUpload", true);
                    s.Check("chkAutoPrint", true);
                    s.Form.TestResultsPath = results;
                    s.Form.PIDResultsPath = pid;
                    // Leaving through Exit stores the settings, so a new MainForm shows them
                    // again.
                    Ui.Click(s.Form, "btnExit");
                }
                using (MainForm restarted = new MainForm())
                {
                    // The field is set before Show, so the startup that Show runs already sees it.
                    Ui.SetField(restarted, "_isPIDStatsMode", true);
                    restarted.Show();
                    Assert.Equal("device01.example", Ui.Field<TextBox>(restarted, "txtHostname").Text);
                    Assert.True(Ui.Field<CheckBox>(restarted, "chkAutoUpload").Checked && Ui.Field<CheckBox>(restarted, "chkAutoPrint").Checked);
                    Assert.Equal(results, restarted.TestResultsPath);
                    Assert.Equal(pid, restarted.PIDResultsPath);
                    // While both folders exist, no dialog is shown.
                    Assert.Empty(Ui.Shown);

                    // With both folders deleted, the next start asks for each one, so two Browse
                    // For Folder dialogs are recorded.
                    Directory.Delete(results);
                    Directory.Delete(pid);
                    restarted.Close();
                }
                using (MainForm restarted = new MainForm())
                {
                    Ui.SetField(restarted, "_isPIDStatsMode", true);
                    restarted.Show();
                    Assert.True(Ui.WaitUntil(() => Ui.Shown.Count(d => d.StartsWith("Browse For Folder")) == 2), string.Join("|", Ui.Shown));
                }
            });
        }
    }
}
