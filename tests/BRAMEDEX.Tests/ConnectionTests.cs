/*
 * Drives the logger's main form against a simulated machine for each product through Session
 * objects, checking connect and disconnect, the error for an unreachable machine, live status and
 * link loss, starting and stopping tests from both frames with their graphs, refusals from the
 * machine, and the Marshall frame's load-against-time axis. Every body runs inside Ui.Run, so it
 * executes on the single UI thread and has its forms closed and registry values put back
 * afterwards. Waits go through Ui.WaitUntil, which pumps messages so the form's timers and link
 * events run while the test polls.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BRAMEDEX.Tests
{
    /// <summary>Jobs 2 to 5: connect, live status, running tests and the graph display.</summary>
    public class ConnectionTests
    {
        [Fact]
        public void ConnectsToEachProductAndDisconnects()
        {
            // All three products run in one Ui.Run, one after another; each using block disposes
            // its session before the next product connects.
            Ui.Run(() =>
            {
                foreach (string product in new[] { "DSU", "ADR-Auto", "ADR-Touch" })
                {
                    using (Session s = new Session(product))
                    {
                        // The failure message carries the product and every dialog shown, so a
                        // failed connect names both.
                        Assert.True(s.Connect(), product + string.Join("|", Ui.Shown));
                        Assert.Equal(product == "DSU" ? Device.BRAMEDEXProduct.DSU : product == "ADR-Auto" ? Device.BRAMEDEXProduct.ADRAuto : Device.BRAMEDEXProduct.ADRTouch, s.Form.Machine.Type);
                        // Only the window title text after "V1.0" is compared: nothing for the
                        // DSU, a serial number suffix for both ADR models.
                        Assert.Equal(product == "DSU" ? "" : " [S/N: 12345678]", s.Form.Text.Substring(s.Form.Text.IndexOf("V1.0") + 4));
                        Assert.Equal("Disconnect", s.Text("btnConnect"));
                        Assert.Equal("Ready", s.Text("lblFrameStatus1"));
                        // Shown must still be empty, so connecting raised no message box or other
                        // dialog.
                        Assert.Empty(Ui.Shown);

                        // The same button that connected now disconnects.
                        Ui.Click(s.Form, "btnConnect");
                        Assert.False(s.Form.IsConnected());
                        Assert.Equal("Connect", s.Text("btnConnect"));
                        Assert.Equal("Disconnected", s.Text("lblFrameStatus1"));
                    }
                }
            });
        }

        [Fact]
        public void UnreachableMachineIsReported()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session(null))
                {
                    // With null passed to Session, Connect is expected to fail. Shown holds
                    // "caption: text", so the match covers the caption and the start of the
                    // message.
                    Assert.False(s.Connect());
                    Assert.True(Ui.WasShown("Connect Error: Unable to connect"), string.Join("|", Ui.Shown));
                }
            });
        }

        [Fact]
        public void LiveStatusFollowsTheMachineAndALostLinkDisconnects()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session("ADR-Auto"))
                {
                    Assert.True(s.Connect());
                    // A zero reading of "0.00kN" shows that live values have arrived from the
                    // machine without any user action.
                    Assert.True(Ui.WaitUntil(() => s.Text("lblReadoutCh1") == "0.00kN"));
                    // The comms statistics label is expected to hold three numbers separated by
                    // slashes.
                    Assert.Matches("^[0-9]+/[0-9]+/[0-9]+$", s.Text("lblCommsStatsValues"));
                    Assert.Equal(20f, s.Control<Pacebar>("pacebar1").FSD);

                    // The E-stop is pressed on the machine side only; the form must pick it up
                    // from live status and disable the start button.
                    s.Machine.EStop = true;
                    Assert.True(Ui.WaitUntil(() => s.Text("lblFrameStatus1") == "E-Stop pressed"), s.Text("lblFrameStatus1"));
                    Assert.False(s.Control<Button>("btnStartTest1").Enabled);

                    // Stopping the machine drops the link, and the form must disconnect by itself
                    // and put the button back to Connect.
                    s.Machine.Stop();
                    Assert.True(Ui.WaitUntil(() => !s.Form.IsConnected() && s.Text("btnConnect") == "Connect"), s.Text("btnConnect"));
                }
            });
        }

        [Fact]
        public void TestsRunOnBothButtonsAndFramesAndSamplesReachTheGraph()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session("ADR-Auto", "/PID"))
                {
                    Assert.True(s.Connect(), string.Join("|", Ui.Shown));
                    Ui.Click(s.Form, "btnStartTest1");
                    // The test counts as running once frame 1's graph has more than three points,
                    // the ADR diagnostic reads "E" and the load is no longer zero.
                    Assert.True(Ui.WaitUntil(() => s.Points(0) > 3 && s.Text("lblADRDiagnostic") == "E" && s.Text("lblReadoutCh1") != "0.00kN"), s.Points(0) + " " + s.Text("lblADRDiagnostic") + " " + s.Text("lblReadoutCh1"));
                    Assert.Equal("Test in progress", s.Text("lblFrameStatus1"));
                    s.Control<TabControl>("tabFrames").SelectedTab = s.Control<TabPage>("tabPageFrame2");   // the PID tab
                    // The PID tab's own button for frame 1 stops the test started from the main
                    // tab, and the form reports it as stopped remotely with no dialog.
                    Ui.Click(s.Form, "btnStartTest1a");
                    Assert.True(Ui.WaitUntil(() => s.Text("lblFrameStatus1") == "Stopped by remote user"), "stop " + s.Text("lblFrameStatus1"));
                    Assert.Empty(Ui.Shown);
                }
                using (Session s = new Session("DSU", "/PID"))   // frame 2 comes back from the PID layout
                {
                    Assert.True(s.Connect());
                    s.Control<TabControl>("tabFrames").SelectedTab = s.Control<TabPage>("tabPageFrame2");
                    // The same button is clicked twice, first to start frame 2's test and then, at
                    // 470, to stop it.
                    Ui.Click(s.Form, "btnStartTest2");
                    Assert.True(Ui.WaitUntil(() => s.Points(1) > 5), "dsu " + s.Points(1));
                    Assert.StartsWith("0.", s.Text("lblReadoutCh4"));   // frame 2 displacement, mm
                    Ui.Click(s.Form, "btnStartTest2");
                    Assert.True(Ui.WaitUntil(() => s.Text("lblFrameStatus2") == "Test stopped"), "dsu stop " + s.Text("lblFrameStatus2"));
                    // Frame 1's graph stays empty while only frame 2 ran.
                    Assert.Equal(0, s.Points(0));
                }
            });
        }

        [Fact]
        public void AMachineRefusalIsShown()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session("DSU"))
                {
                    Assert.True(s.Connect());
                    // Leaving the main menu makes the machine refuse to start; the refusal text
                    // appears in a message box captioned "Error Starting Test" and the frame stays
                    // Ready.
                    s.Machine.MainMenu = false;
                    Ui.Click(s.Form, "btnStartTest1");
                    Assert.True(Ui.WaitUntil(() => Ui.WasShown("Error Starting Test: Error: DSU menu active")), string.Join("|", Ui.Shown));
                    Assert.Equal("Ready", s.Text("lblFrameStatus1"));
                }
                using (Session s = new Session("ADR-Auto"))
                {
                    Assert.True(s.Connect());
                    // The ADR refuses with a different message, ending in its error number 97.
                    s.Machine.MainMenu = false;
                    Ui.Click(s.Form, "btnStartTest1");
                    Assert.True(Ui.WaitUntil(() => Ui.WasShown("Error Starting Test: The Home screen must be displayed on the machine for the requested operation to begin (Error 97).")), string.Join("|", Ui.Shown));
                }
            });
        }

        [Fact]
        public void LoadAgainstTimeSwitchesAMarshallFrameGraph()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session("DSU"))
                {
                    Assert.True(s.Connect());
                    CheckBox loadVsTime = s.Control<CheckBox>("chkLoadAgainstTime1");
                    TestResults frame1 = Ui.Field<TestResults[]>(s.Form, "_results")[0];
                    Assert.True(loadVsTime.Enabled);
                    // Only frame 1 offers load against time; frame 2's box is disabled.
                    Assert.False(s.Control<CheckBox>("chkLoadAgainstTime2").Enabled);   // CBR frame
                    Assert.Equal("Displacement (mm)", frame1.Chart.XAxis.Title.Text);
                    // The axis title changes as soon as the box is ticked, with no message
                    // pumping.
                    loadVsTime.Checked = true;
                    Assert.Equal("Time (s)", frame1.Chart.XAxis.Title.Text);
                    loadVsTime.Checked = false;
                    Assert.Equal("Displacement (mm)", frame1.Chart.XAxis.Title.Text);

                    // A result file in lbf: its samples are converted once, whichever way it is shown.
                    string file = Path.Combine(Ui.NewFolder(), "F1-100000.CSV");
                    // The file has a test type line, "Units,1", thirteen filler key lines, the
                    // column header and one data row: control value 0.1, displacement 0.5 mm, load
                    // 2 kN.
                    File.WriteAllLines(file, new[] { "Test Type,MARSHALL", "Units,1" }.Concat(Enumerable.Repeat("Key,v", 13))
                        .Concat(new[] { "Control value,Displacement (mm),Load (kN)", "0.1,0.5,2" }));
                    // The queued path answers the open-file dialog that the browse button raises.
                    Ui.Answers.Enqueue(file);
                    s.ClickResults("btnBrowseResultFile");
                    ZedGraph.IPointList results = Ui.Field<TestResults>(s.Results, "_resultsDisplay").Chart.CurveList[0].Points;
                    // A load of 2 kN in a file with Units 1 is shown as 2 × 224.809 = 449.618 lbf.
                    Assert.Equal(449.618, results[0].Y, 3);
                    Ui.Field<CheckBox>(s.Results, "chkLoadAgainstTimeResults").Checked = true;
                    // After switching to load against time the same point still reads 449.618, so
                    // the stored samples were not converted a second time.
                    Assert.Equal(449.618, results[0].Y, 3);
                }
            });
        }
    }
}
