/*
 * Drives the main window's Test Results tab through Session against a machine that writes result
 * files into a temporary folder. It checks the tree, opening, browsing, saving, deleting,
 * printing, the results folder setting and the auto-upload. Each test runs inside Ui.Run and
 * builds its Sessions with using, so the window is closed and the machine stopped even when an
 * assertion fails. Most tests call Connect and then RunMachineTest before touching the tree.
 * Answers for dialogs are queued on Ui.Answers before the click that opens them, and messages are
 * read back from Ui.Shown, so a test clears Ui.Shown before any step whose messages it counts.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BRAMEDEX.Tests
{
    /// <summary>Jobs 6 to 13: the Test Results tab and the auto-upload, on files the stand-in wrote.</summary>
    public class ResultsTests
    {
        /// <summary>
        /// Day folders are named day_month_two-digit-year, so this is the name of the folder every
        /// result written during the test run lands in.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("dd_MM_yy");

        /// <summary>
        /// Single throws if the name matches no file or several files under the machine folder, so
        /// a deleted or duplicated result fails the test here.
        /// </summary>
        private static string MachineFile(Session s, string name) =>
            Directory.GetFiles(s.MachineData, name, SearchOption.AllDirectories).Single();

        /// <summary>
        /// Reads the private ListView on the results view and counts its rows; used to compare the
        /// dataset table against the plotted points.
        /// </summary>
        private static int Rows(Session s, string list) => Ui.Field<ListView>(s.Results, list).Items.Count;

        /// <summary>
        /// Reads the Enabled state of a private button on the results view, which changes with the
        /// node last selected.
        /// </summary>
        private static bool Enabled(Session s, string button) => Ui.Field<Button>(s.Results, button).Enabled;

        /// <summary>
        /// Machine tree layout: serial, then test folder, then day, then files for an ADR-Auto
        /// machine, and a TESTS root with day folders for a DSU, with button states following the
        /// selected node.
        /// </summary>
        [Fact]
        public void ResultsTreeShowsFoldersDaysAndFilesAndFollowsTests()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session("ADR-Auto"))
                {
                    Assert.True(s.Connect());
                    s.RunMachineTest();
                    TreeNode testFolder = s.Node("12345678", "TESTS-01");
                    // A test folder that holds results is drawn in blue.
                    Assert.Equal(Color.Blue, testFolder.ForeColor);
                    TreeNode day = s.Node("12345678", "TESTS-01", Today);
                    // The single file under today is named from the time of the test, two digits
                    // per part, with a .CSV extension.
                    Assert.Matches(@"^\d\d-\d\d-\d\d\.CSV$", day.Nodes.Cast<TreeNode>().Single().Text);

                    s.Select(day.Nodes[0]);
                    // With a file selected, every file button is usable.
                    Assert.True(Enabled(s, "btnOpenFile") && Enabled(s, "btnPrintFile") && Enabled(s, "btnSaveFile") && Enabled(s, "btnDeleteFile"));
                    s.Select(day);
                    // A day node can be saved or deleted as a whole but not opened.
                    Assert.True(!Enabled(s, "btnOpenFile") && Enabled(s, "btnSaveFile") && Enabled(s, "btnDeleteFile"));

                    s.RunMachineTest();   // today's folder refreshes when the test ends
                    // Tree.Nodes[0].Nodes[0] is the serial's first test folder; its last day node
                    // is today, which now holds the files from both runs without a manual refresh.
                    Assert.Equal(2, s.Tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Last().Nodes.Count);

                    // A folder made directly on the machine only appears after Refresh; the names
                    // are sorted before comparing because the tree order is not what is under
                    // test.
                    Directory.CreateDirectory(Path.Combine(s.MachineData, "TESTS-02"));
                    s.Select(s.Tree.Nodes[0]);
                    s.ClickResults("btnRefreshDirs");
                    Assert.Equal(new[] { "TESTS-01", "TESTS-02" }, s.Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));
                }
                using (Session s = new Session("DSU"))
                {
                    Assert.True(s.Connect());
                    s.RunMachineTest();
                    // DSU result files are named F1- followed by six digits.
                    Assert.Matches(@"^F1-\d{6}\.CSV$", s.Node("TESTS", Today).Nodes[0].Text);
                    s.Select(s.Node("TESTS", Today).Nodes[0]);
                    Assert.True(Enabled(s, "btnOpenFile"));

                    // Clicking Connect while connected disconnects.
                    Ui.Click(s.Form, "btnConnect");   // the tree is emptied
                    // The scripted link has no replies, so every ReadLine returns null and the
                    // machine cannot list its day folders; repopulating must then leave the tree
                    // empty and not throw.
                    s.Form.Machine = new DeviceDSU(new ScriptedComms());   // its day folders cannot be read
                    s.Results.PopulateResultsView();
                    Assert.Empty(s.Tree.Nodes);
                }
            });
        }

        /// <summary>
        /// Opening a result reads the machine's file when there is no PC copy, and the PC copy when
        /// there is one, warning only when the contents cannot be verified.
        /// </summary>
        [Fact]
        public void OpensFromTheMachineOrThePcCopyAndChecksTheTimestamp()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session("ADR-Auto"))
                {
                    Assert.True(s.Connect());
                    s.RunMachineTest();
                    TreeNode file = s.Node("12345678", "TESTS-01", Today).Nodes[0];
                    s.Select(file);
                    s.ClickResults("btnOpenFile");   // no PC copy: read from the machine
                    // More than 12 samples were plotted, and the dataset table has one row per
                    // plotted point.
                    Assert.True(s.Points(2) > 12 && Rows(s, "listViewDataset") == s.Points(2));
                    // The summary shows the first test's sample reference.
                    Assert.Contains(Ui.Field<ListView>(s.Results, "listViewTestSummary").Items.Cast<ListViewItem>(), i => i.Text == "Ref" && i.SubItems[1].Text == "R0001");
                    Assert.True(Ui.WasShown("Result file contents cannot be verified"));

                    s.Check("chkAutoUpload", true);       // the next result is saved into the PC copy
                    s.RunMachineTest();
                    string pcCopy = Directory.GetFiles(s.PcResults, "*.CSV", SearchOption.AllDirectories).Single();
                    // The auto-uploaded copy has the same name as the machine's file and is byte
                    // for byte the same.
                    Assert.Equal(File.ReadAllBytes(MachineFile(s, Path.GetFileName(pcCopy))), File.ReadAllBytes(pcCopy));
                    // Cleared so that the empty check after the double click proves that opening
                    // from the PC copy shows no warning.
                    Ui.Shown.Clear();
                    TreeNode second = s.Node("12345678", "TESTS-01", Today).Nodes.Cast<TreeNode>().Single(n => n.Text == Path.GetFileName(pcCopy));
                    s.Select(second);
                    // The double-click handler is called directly, with the node and a left button
                    // and two clicks, as a user's double click would pass them.
                    Ui.Call(s.Results, "treeViewTests_NodeMouseDoubleClick", s.Tree, new TreeNodeMouseClickEventArgs(second, MouseButtons.Left, 2, 0, 0));
                    // The second run's reference shows that the second file was loaded and not the
                    // first.
                    Assert.Contains(Ui.Field<ListView>(s.Results, "listViewTestSummary").Items.Cast<ListViewItem>(), i => i.Text == "Ref" && i.SubItems[1].Text == "R0002");
                    Assert.Empty(Ui.Shown);

                    // Altering the comment text in the PC copy makes its contents no longer
                    // verifiable, so opening it from the context menu must show the warning.
                    File.WriteAllText(pcCopy, File.ReadAllText(pcCopy).Replace("Comments,", "Comments,changed "));
                    Ui.Call(s.Results, "contextMenuStripResults_Open_Click", null, EventArgs.Empty);
                    Assert.True(Ui.WasShown("Load Results: Result file contents cannot be verified"));
                }
            });
        }

        /// <summary>
        /// A result file chosen with the browse button loads the same way whether or not a machine
        /// is connected.
        /// </summary>
        [Fact]
        public void BrowsesForAPcFileConnectedOrNot()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session("ADR-Auto"))
                {
                    Assert.True(s.Connect());
                    s.RunMachineTest();
                    string file = Directory.GetFiles(s.MachineData, "*.CSV", SearchOption.AllDirectories).Single();
                    // The first pass runs connected; the second clicks Connect once to disconnect
                    // and repeats the same checks.
                    foreach (bool connected in new[] { true, false })
                    {
                        if (!connected) Ui.Click(s.Form, "btnConnect");
                        Ui.Shown.Clear();
                        // The queued path is the answer the file dialog receives.
                        Ui.Answers.Enqueue(file);
                        s.ClickResults("btnBrowseResultFile");
                        Assert.True(s.Points(2) > 12, connected.ToString());
                        Assert.True(Ui.Shown.Count == 1, string.Join("|", Ui.Shown));   // the file dialog, no warning
                        // A loaded file shows time and load columns, and load against time is
                        // checked.
                        Assert.Equal(new[] { "Time (s)", "Load (kN)" }, Ui.Field<ListView>(s.Results, "listViewDataset").Columns.Cast<ColumnHeader>().Select(c => c.Text));
                        Assert.True(Ui.Field<CheckBox>(s.Results, "chkLoadAgainstTimeResults").Checked, connected.ToString());
                    }
                }
            });
        }

        /// <summary>
        /// Saves one file, a whole day and a whole test folder, and compares every saved byte with
        /// the machine's files.
        /// </summary>
        [Fact]
        public void SavesAFileADayAndATestFolderByteForByte()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session("ADR-Auto"))
                {
                    Assert.True(s.Connect());
                    // Two runs leave two files under today, which the "2 files saved" message
                    // below relies on.
                    s.RunMachineTest();
                    s.RunMachineTest();
                    TreeNode day = s.Node("12345678", "TESTS-01", Today);
                    string target = Ui.NewFolder();

                    s.Select(day.Nodes[0]);
                    Ui.Answers.Enqueue(Path.Combine(target, "one.csv"));
                    s.ClickResults("btnSaveFile");
                    // Saving a single file writes it under exactly the name given in the dialog.
                    Assert.Equal(File.ReadAllBytes(MachineFile(s, day.Nodes[0].Text)), File.ReadAllBytes(Path.Combine(target, "one.csv")));

                    // Level 2 saves the day node and level 1 saves the test folder; both must save
                    // the same two files.
                    for (int level = 2; level > 0; level--)   // the day, then the test folder
                    {
                        // Refresh rebuilds the tree first, so the test folder is saved while its
                        // day nodes are not expanded.
                        if (level == 1) { s.Select(s.Tree.Nodes[0]); s.ClickResults("btnRefreshDirs"); }   // days not expanded
                        string to = Ui.NewFolder();
                        TreeNode testFolder = s.Tree.Nodes[0].Nodes[0];
                        s.Select(level == 2 ? testFolder.Nodes[0] : testFolder);
                        Ui.Answers.Enqueue(to);
                        s.ClickResults("btnSaveFile");
                        Assert.True(Ui.WasShown("2 files saved successfully"), level + string.Join("|", Ui.Shown));
                        foreach (string file in Directory.GetFiles(Path.Combine(s.MachineData, "TESTS-01", Today)))
                            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(to, Today, Path.GetFileName(file))));
                        Ui.Shown.Clear();
                    }
                }
            });
        }

        /// <summary>
        /// Deletes a file, an earlier day and today after a confirmation on an ADR-Auto machine; on
        /// a DSU, deleting a file clears all its test data and disconnects.
        /// </summary>
        [Fact]
        public void DeletesAdrFilesAndDaysAfterConfirmingAndClearsADsu()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session("ADR-Auto"))
                {
                    Assert.True(s.Connect());
                    s.RunMachineTest();
                    s.RunMachineTest();
                    TreeNode day = s.Node("12345678", "TESTS-01", Today);
                    string name = day.Nodes[0].Text;
                    s.Select(day.Nodes[0]);
                    // The queued No answers the delete confirmation, so the file must still be on
                    // the machine afterwards.
                    Ui.Answers.Enqueue(DialogResult.No);
                    s.ClickResults("btnDeleteFile");
                    Assert.True(File.Exists(MachineFile(s, name)));

                    s.ClickResults("btnDeleteFile");   // Yes
                    Assert.Empty(Directory.GetFiles(s.MachineData, name, SearchOption.AllDirectories));
                    // The deleted file's node is removed and the other run's file stays.
                    Assert.Single(day.Nodes);

                    // A day folder whose name sorts before today's, holding a copy of the
                    // remaining result, so deleting it shifts today's position in the listing.
                    string earlier = Path.Combine(s.MachineData, "TESTS-01", "01_01_26");   // listed before today
                    Directory.CreateDirectory(earlier);
                    File.Copy(MachineFile(s, day.Nodes[0].Text), Path.Combine(earlier, "10-00-00.CSV"));
                    s.Select(s.Tree.Nodes[0]);
                    s.ClickResults("btnRefreshDirs");
                    s.Select(s.Node("12345678", "TESTS-01", "01_01_26"));
                    s.ClickResults("btnDeleteFile");
                    Assert.False(Directory.Exists(earlier));
                    // The node is looked up again by name because the earlier day's removal
                    // changed its index, and the delete must not raise a navigation error while
                    // finding it.
                    day = s.Node("12345678", "TESTS-01", Today);   // its place in the machine's listing moved
                    Assert.Single(day.Nodes);
                    Assert.False(Ui.WasShown("Navigation Error"), string.Join("|", Ui.Shown));

                    s.Select(day);
                    s.ClickResults("btnDeleteFile");
                    // Deleting a day node warns that all its files go, then removes the folder and
                    // the day's node.
                    Assert.True(Ui.WasShown("All files for the selected day will be deleted"));
                    Assert.False(Directory.Exists(Path.Combine(s.MachineData, "TESTS-01", Today)));
                    Assert.Empty(s.Tree.Nodes[0].Nodes[0].Nodes);
                }
                using (Session s = new Session("DSU"))
                {
                    Assert.True(s.Connect());
                    s.RunMachineTest();
                    s.Select(s.Node("TESTS", Today).Nodes[0]);
                    s.ClickResults("btnDeleteFile");
                    // A DSU's delete clears all of its test data, so no result file remains and
                    // the connection is dropped.
                    Assert.True(Ui.WasShown("Test data has been cleared"));
                    Assert.Empty(Directory.GetFiles(s.MachineData, "*.CSV", SearchOption.AllDirectories));
                    Assert.False(s.Form.IsConnected());
                }
            });
        }

        /// <summary>
        /// Returns the text of the latest print job written at or after the given time, or null
        /// when there is none.
        /// </summary>
        private static string NewestPrintJob(DateTime after) =>
            new DirectoryInfo("/tmp/bramedex-printer").GetFiles().Where(f => f.LastWriteTime >= after)
                .OrderBy(f => f.LastWriteTime).Select(f => File.ReadAllText(f.FullName)).LastOrDefault();

        /// <summary>
        /// Prints a selected result as a tab-separated summary, prints each new result on its own
        /// when auto-print is on, and refuses to print a file that is not a result.
        /// </summary>
        [Fact]
        public void PrintsTheSelectedFileAndAutoPrintsTheMachinesPrintout()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session("ADR-Auto"))
                {
                    Assert.True(s.Connect());
                    s.RunMachineTest();
                    // One second is taken off so that a job written in the same second as this
                    // time still counts as newer.
                    DateTime start = DateTime.Now.AddSeconds(-1);
                    s.Select(s.Node("12345678", "TESTS-01", Today).Nodes[0]);
                    s.ClickResults("btnPrintFile");
                    string job = NewestPrintJob(start);
                    Assert.Contains("Sample Ref    \tR0001\r\n", job);
                    Assert.Contains("Maximum Load   \t", job);
                    // Every printed line is at most 40 characters wide.
                    Assert.All(job.Split(new[] { "\r\n" }, StringSplitOptions.None), line => Assert.True(line.Length <= 40));

                    Assert.True(Ui.WasShown("Result file contents cannot be verified"));   // printed from the machine's copy
                    Ui.Shown.Clear();
                    start = DateTime.Now.AddSeconds(-1);
                    // With auto-print on, the end of the next test prints its result with no
                    // message shown.
                    s.Check("chkAutoPrint", true);
                    s.RunMachineTest();
                    job = NewestPrintJob(start);
                    Assert.Contains("R0002", job);
                    Assert.Empty(Ui.Shown);

                    // A file with the result naming but unrelated contents, sorted before the real
                    // results by its name.
                    File.WriteAllText(Path.Combine(s.MachineData, "TESTS-01", Today, "00-00-00.CSV"), "not,a result\r\n");
                    s.Select(s.Tree.Nodes[0]);
                    s.ClickResults("btnRefreshDirs");
                    s.Select(s.Node("12345678", "TESTS-01", Today).Nodes.Cast<TreeNode>().Single(n => n.Text == "00-00-00.CSV"));
                    int jobs = Directory.GetFiles("/tmp/bramedex-printer").Length;
                    s.ClickResults("btnPrintFile");
                    Assert.True(Ui.WasShown("Load Error: Invalid Result File"));
                    // The print job count is unchanged, so the failed load did not print the
                    // previous summary again.
                    Assert.Equal(jobs, Directory.GetFiles("/tmp/bramedex-printer").Length);   // the last summary is not printed again
                }
                using (Session s = new Session("DSU"))
                {
                    Assert.True(s.Connect());
                    s.RunMachineTest();
                    TreeNode file = s.Node("TESTS", Today).Nodes[0];
                    string[] lines = File.ReadAllLines(MachineFile(s, file.Text));
                    DateTime start = DateTime.Now.AddSeconds(-1);
                    s.Select(file);
                    Ui.Shown.Clear();
                    s.ClickResults("btnPrintFile");
                    // An empty Ui.Shown shows the print raised no warning at all.
                    Assert.Empty(Ui.Shown);   // a DSU file is read as one, with no verification warning
                    string job = NewestPrintJob(start);
                    // Substring(5) drops the five characters of "Date," and Substring(12) the
                    // twelve of "Stop Reason,", leaving the values that the print must repeat
                    // after its labels.
                    Assert.Contains("Date          \t" + lines.Single(l => l.StartsWith("Date,")).Substring(5) + "\r\n", job);
                    Assert.Contains("Stopped due to \t" + lines.Single(l => l.StartsWith("Stop Reason,")).Substring(12) + "\r\n", job);
                }
            });
        }

        /// <summary>
        /// The chosen results folder is stored with a trailing backslash and read back by a newly
        /// made window.
        /// </summary>
        [Fact]
        public void ResultsFolderIsChosenAndKept()
        {
            Ui.Run(() =>
            {
                string folder = Ui.NewFolder();
                // Passing null starts the window with no machine.
                using (Session s = new Session(null))
                {
                    Ui.Answers.Enqueue(folder);
                    s.ClickResults("btnBrowseResultsPath");
                    Assert.Equal(folder + "\\", s.Form.TestResultsPath);
                }
                using (MainForm restarted = new MainForm())
                    Assert.Equal(folder + "\\", restarted.TestResultsPath);
            });
        }

        /// <summary>
        /// Connecting with auto-upload on offers to synchronise, copies every machine result to the
        /// PC, and later reports PC files the machine no longer has.
        /// </summary>
        [Fact]
        public void AutoUploadCopiesTheMachineAndListsOrphans()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session("ADR-Auto"))
                {
                    Assert.True(s.Connect());
                    s.RunMachineTest();
                    s.RunMachineTest();
                    // Disconnects, so that the box is checked while not connected and the
                    // synchronise prompt comes on the next Connect.
                    Ui.Click(s.Form, "btnConnect");

                    s.Check("chkAutoUpload", true);
                    Assert.True(s.Connect());       // Yes to "Synchronise PC with machine results ?"
                    // The prompt is the only message shown during this connect.
                    Assert.True(Ui.WasShown("Synchronise PC with machine results ?") && Ui.Shown.Count == 1, string.Join("|", Ui.Shown));
                    foreach (string file in Directory.GetFiles(s.MachineData, "*.CSV", SearchOption.AllDirectories))
                        Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(s.PcResults + "12345678" + file.Substring(s.MachineData.Length)));
                    // After synchronising, the machine and local result statistics are equal.
                    Assert.Equal(s.Form.Machine.ResultStatsMachine, s.Form.Machine.ResultStatsLocal);

                    Ui.Shown.Clear();
                    Ui.Call(s.Form, "chkAutoUpload_Click", null, EventArgs.Empty);
                    // With nothing left to copy, clicking the box only reports that both sides
                    // match.
                    Assert.Equal(new[] { "Synchronise Test Results: Machine and PC test results are synchronised" }, Ui.Shown);

                    // A PC file with no machine counterpart, written into today's synchronised
                    // folder.
                    string orphan = Path.Combine(s.PcResults + "12345678", "TESTS-01", Today, "01-02-03.CSV");
                    File.WriteAllText(orphan, "old");
                    Ui.Shown.Clear();
                    Ui.Call(s.Form, "chkAutoUpload_Click", null, EventArgs.Empty);   // Yes: list the orphans
                    Assert.True(Ui.WasShown("PC test results are out of date"));
                    Assert.Contains(Ui.Shown, t => t.StartsWith("Orphaned Files: ") && t.Contains("01-02-03.CSV"));
                    Assert.True(Ui.WasShown("Text copied to the clipboard."));
                    // Listing orphans copies the list to the clipboard and leaves auto-upload on.
                    Assert.True(s.Control<CheckBox>("chkAutoUpload").Checked);
                }
            });
        }

        /// <summary>
        /// Builds 20 day folders of 20 copies each beside the first result, 401 files in all, so
        /// the upload runs long enough to be aborted.
        /// </summary>
        [Fact]
        public void AutoUploadCanBeCancelled()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session("ADR-Auto"))
                {
                    Assert.True(s.Connect());
                    s.RunMachineTest();
                    string result = Directory.GetFiles(s.MachineData, "*.CSV", SearchOption.AllDirectories).Single();
                    for (int day = 1; day <= 20; day++)
                    {
                        string folder = Path.Combine(s.MachineData, "TESTS-01", string.Format("{0:00}_01_26", day));
                        Directory.CreateDirectory(folder);
                        for (int n = 0; n < 20; n++) File.Copy(result, Path.Combine(folder, string.Format("10-{0:00}-00.CSV", n)));
                    }
                    s.Check("chkAutoUpload", true);
                    // Yes starts the upload and Abort then cancels it partway.
                    Ui.Answers.Enqueue(DialogResult.Yes);
                    Ui.Answers.Enqueue(DialogResult.Abort);
                    Ui.Call(s.Form, "chkAutoUpload_Click", null, EventArgs.Empty);
                    Assert.True(Ui.WasShown("Upload cancelled."), string.Join("|", Ui.Shown));
                    Assert.False(s.Control<CheckBox>("chkAutoUpload").Checked);
                    // Fewer than all 401 files reached the PC, and the box is cleared after
                    // cancelling.
                    Assert.True(Directory.GetFiles(s.PcResults, "*.CSV", SearchOption.AllDirectories).Length < 401);
                }
            });
        }
    }
}
