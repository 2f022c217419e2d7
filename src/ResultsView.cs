/*
 * Lets the user browse test result files kept on the connected machine, show one CSV result as a
 * graph and two lists, and save, delete or print results. PopulateResultsView builds the tree in
 * one of two shapes: on a DSU machine a TESTS root holds day folders, and on other machines a
 * serial-number root holds test folders, which hold day folders. Each day folder starts with a
 * blank placeholder child and is filled from the machine by PopulateFolderNode only when it is
 * expanded. EnableTestResultButtons sets which buttons are usable from the chosen node's text and
 * depth, and the context menu copies those states when it opens. Initialise has to run before
 * Disconnected or any display call, because it creates the _resultsDisplay helper they use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using static BRAMEDEX.Device;

namespace BRAMEDEX
{
    public partial class ResultsView : UserControl
    {
        private enum Shape { CUBE, CYLINDER, CYLINDER_TENSILE, BLOCK, BEAM, KERB, FLAG, BRICK, CHANNEL, AGGREGATE };

        /// <summary>
        /// Helper that draws into zedGraphHistory and fills the two list views. It is null until
        /// Initialise runs.
        /// </summary>
        private TestResults _resultsDisplay;

        /// <summary>
        /// When false, PopulateFolderNode returns at once. It is cleared around Expand calls made
        /// in code so that those expansions do not fetch file lists from the machine.
        /// </summary>
        private bool _fetchOnNodeExpand;
        /// <summary>
        /// Name of the tree's root node: "TESTS" on DSU machines, otherwise the machine serial
        /// number.
        /// </summary>
        private string _topLevelFolder = "";
        /// <summary>
        /// Set while DisplayTestResults or PrintTestResults is updating the check box. This stops
        /// chkLoadAgainstTimeResults_CheckedChanged from sending a display mode back to
        /// _resultsDisplay during that update.
        /// </summary>
        private bool _isChangingTestResults;

        /// <summary>
        /// Created on first use in PrintResults and then reused for every later print.
        /// </summary>
        private LPrinter _printer;
        private StreamReader _printStream;
        /// <summary>
        /// Error text from the last NonGDIPrintResults run. It is an empty string when every line
        /// was sent, and PrintResults returns it.
        /// </summary>
        private string _printerErrorMessage = "";
        /// <summary>
        /// Longest line, in characters, sent to the printer. Longer lines are split into pieces of
        /// this size.
        /// </summary>
        private int PrinterWidth = 40;
        private DateTime _printStartTime;

        /// <summary>
        /// Builds only the designer controls. _resultsDisplay is set later, in Initialise.
        /// </summary>
        public ResultsView()
        {
            InitializeComponent();
        }

        public void Initialise()
        {
            // One helper instance is kept for the control's whole life, and every result file is
            // drawn through it. "No file loaded" is the text it starts with.
            _resultsDisplay = new TestResults(2, zedGraphHistory, "No file loaded");
        }

        /// <summary>
        /// Resets the view after the machine connection is lost: the tree, graph and both lists are
        /// emptied and every file button is disabled.
        /// </summary>
        public void Disconnected()
        {
            treeViewTests.Nodes.Clear();
            _resultsDisplay.ClearSamples(true);
            listViewTestSummary.Items.Clear();
            listViewDataset.Items.Clear();
            EnableTestResultButtons(false);
        }

        /// <summary>
        /// Rebuilds the whole tree from the machine. Each builder leaves the old tree in place if
        /// its first folder read fails.
        /// </summary>
        public void PopulateResultsView()
        {
            if (MainForm.Instance.Machine.Type == BRAMEDEXProduct.DSU)
            {
                PopulateResultsViewDSU();
            }
            else
            {
                PopulateResultsViewADR();
            }

            // Expands the root with fetching switched off, so that this expansion goes through
            // BeforeExpand without asking the machine for any file lists.
            _fetchOnNodeExpand = false;
            if (treeViewTests.Nodes.Count > 0) treeViewTests.Nodes[0].Expand();
            _fetchOnNodeExpand = true;
        }

        /// <summary>
        /// On non-DSU trees, colours blue the test folder whose text exactly matches testFolder
        /// (case counts) and colours every other test folder black. DSU trees and empty trees are
        /// left unchanged.
        /// </summary>
        public void HighlightActiveTestFolder(string testFolder)
        {
            if (MainForm.Instance.Machine.Type != BRAMEDEXProduct.DSU)
            {
                if (treeViewTests.Nodes.Count == 0) return;

                foreach (TreeNode node in treeViewTests.Nodes[0].Nodes)
                {
                    if (node.Text == testFolder)
                        node.ForeColor = Color.Blue;
                    else
                        node.ForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// Called after a test to bring the tree up to date. On non-DSU machines it first reads the
        /// latest result path from the machine, can copy that file into the local results folder,
        /// and can print the machine's print buffer. If today's day folder is the newest child of
        /// the matching folder node, only that folder is reloaded. Otherwise the whole tree is
        /// rebuilt, unless saving failed.
        /// </summary>
        public void RefreshCurrentDayFileList(bool bSaveLatestResult, bool bPrintResults)
        {
            bool bExpand = true;
            string testFolder = "";
            TreeNode dayFolderNode = null;

            if (MainForm.Instance.Machine.Type == BRAMEDEXProduct.DSU)
            {
                // On DSU machines the day folders sit directly under the TESTS root, so the root
                // is the node searched for today's folder.
                dayFolderNode = (treeViewTests.Nodes.Count > 0) ? treeViewTests.Nodes[0] : null;
            }
            else // ADR2 products
            {
                if (MainForm.Instance.Machine.ReadLatestFilePath(out testFolder))
                {
                    // The machine path is added directly onto the local results path, so the local
                    // copy follows the machine's folder layout.
                    string localPath = MainForm.Instance.MachineTestResultsPath + testFolder;
                    // If bSaveLatestResult is false, the short-circuit skips SaveFile and goes
                    // straight to finding the node.
                    if (!bSaveLatestResult || MainForm.Instance.Machine.SaveFile(testFolder, localPath))
                    {
                        char[] ch = { '/' };
                        // The latest path is expected to have three parts. For example "A/B/C.CSV"
                        // splits into "A", "B" and "C.CSV", and "A" is matched against the test
                        // folder names.
                        string[] tokens = testFolder.Split(ch, StringSplitOptions.RemoveEmptyEntries);
                        if (tokens.Length == 3 && treeViewTests.Nodes.Count > 0 && treeViewTests.Nodes[0].Nodes.Count > 0)
                        {
                            foreach (TreeNode node in treeViewTests.Nodes[0].Nodes)
                            {
                                // Only the node text is upper-cased here. The token is compared
                                // exactly as the machine returned it.
                                if (node.Text.ToUpper() == tokens[0])
                                {
                                    dayFolderNode = node;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A failed save leaves the tree completely untouched: there is no day node
                        // to reload and bExpand is false, so no rebuild happens.
                        MainForm.Instance.MessageBoxShowError("Error saving result file:\n" + MainForm.Instance.Machine.GetLastError(), "File Error");
                        dayFolderNode = null;
                        bExpand = false;
                    }

                    // print results (if requested)
                    if (bPrintResults)
                    {
                        string msg;
                        try
                        {
                            // localPath is reused as a temporary file. The machine's print buffer
                            // is uploaded into it, printed, and then deleted. The cast relies on
                            // this branch running only for non-DSU machines.
                            localPath = Path.GetTempFileName();
                            if (((DeviceADR)MainForm.Instance.Machine).UploadPrintBuffer(localPath))
                                msg = PrintResults(localPath);
                            else
                                msg = "Error reading print buffer:\n" + MainForm.Instance.Machine.GetLastError();
                            File.Delete(localPath);
                        }
                        catch (Exception ex)
                        {
                            msg = ex.Message;
                        }
                        // An empty message means printing worked, so no error box is shown.
                        if (msg != "") MainForm.Instance.MessageBoxShowError(msg, "Print Error");
                    }
                }
            }

            // Day folders are listed oldest first, so only the last child can be today's folder.
            // Its name is compared with today's date in both day-first and month-first order.
            if (dayFolderNode != null && dayFolderNode.Nodes.Count > 0)
            {
                string todayFolder = DateTime.Now.ToString("dd_MM_yy");
                string todayFolderMonthFirst = DateTime.Now.ToString("MM_dd_yy");
                int iNode = dayFolderNode.Nodes.Count - 1;
                TreeNode lastDayNode = dayFolderNode.Nodes[iNode];

                if (lastDayNode.Text == todayFolder || lastDayNode.Text == todayFolderMonthFirst)
                {
                    // A return of -1 means nothing was fetched: fetching was off, the name did not
                    // look like a date, or the read failed. In that case bExpand stays true and
                    // the whole tree is rebuilt.
                    int n = PopulateFolderNode(lastDayNode);
                    if (n >= 0)
                        bExpand = false;
                }
            }

            if (bExpand)
                PopulateResultsView();
        }

        /// <summary>
        /// Can only disable the buttons. They are enabled again by the next node click.
        /// </summary>
        public void UpdateStatus()
        {
            if (treeViewTests.SelectedNode == null || MainForm.Instance.IsTestRunning)
                EnableTestResultButtons(false);
        }

        /// <summary>
        /// Classifies the node by its upper-cased text and its depth. "X_Y_Z" splits into three
        /// parts on underscores, so it counts as a day node. A result file must contain ".CSV" and
        /// split on hyphens into 2 parts on DSU (e.g. "A-B.CSV") or 3 parts otherwise (e.g.
        /// "A-B-C.CSV"). Open and Print need a result file. Save accepts a day node, a result file
        /// or a test folder. Delete accepts a day node or a result file. Refresh is enabled
        /// whenever the earlier checks pass.
        /// </summary>
        public void EnableTestResultButtons(bool bEnable, TreeNode node)
        {
            // Any one of these conditions disables every button, Refresh included.
            if (!MainForm.Instance.IsConnected() || !bEnable || MainForm.Instance.IsTestRunning || node == null)
            {
                btnOpenFile.Enabled = false;
                btnSaveFile.Enabled = false;
                btnDeleteFile.Enabled = false;
                btnRefreshDirs.Enabled = false;
                btnPrintFile.Enabled = false;
                return;
            }

            string nodeName = node.Text.ToUpper();
            bool bDayNode = nodeName.Split(new char[] { '_' }).Length == 3;
            bool bResultFile = nodeName.Contains(".CSV") && nodeName.Split(new char[] { '-' }).Length == ((MainForm.Instance.Machine.Type == BRAMEDEXProduct.DSU) ? 2 : 3);
            // Test folders sit at the top of a DSU tree and below the serial number on others.
            bool bTestFolder = node.Level == ((MainForm.Instance.Machine.Type == BRAMEDEXProduct.DSU) ? 0 : 1);

            btnOpenFile.Enabled = bResultFile;
            btnPrintFile.Enabled = bResultFile;
            btnSaveFile.Enabled = bDayNode | bResultFile | bTestFolder;
            btnDeleteFile.Enabled = bDayNode | bResultFile;
            btnRefreshDirs.Enabled = true;
        }

        /// <summary>
        /// Passes no node, so every button ends up disabled whatever value bEnable has.
        /// </summary>
        public void EnableTestResultButtons(bool bEnable)
        {
            EnableTestResultButtons(bEnable, null);
        }

        /// <summary>
        /// Lets the user pick the top-level folder for auto-upload. Cancelling leaves
        /// TestResultsPath as it was.
        /// </summary>
        public void PromptResultsPath()
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();

            folderDialog.SelectedPath = MainForm.Instance.TestResultsPath;
            folderDialog.Description = "Specify Top-Level Folder for Auto-Upload";

            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                // A trailing backslash is added because other code builds paths by joining strings
                // onto TestResultsPath.
                MainForm.Instance.TestResultsPath = folderDialog.SelectedPath + "\\";
            }
            folderDialog.Dispose();
        }

        /// <summary>
        /// Prints a local text file. It returns an empty string on success, or the error text. The
        /// popup is cleared by printTimer three seconds after printing starts, or at once if the
        /// printer cannot be opened or an exception is thrown.
        /// </summary>
        public string PrintResults(string resultFile)
        {
            string msg = "";

            try
            {
                if (_printer == null)
                    _printer = new LPrinter();

                MainForm.ShowPopupMessage("Printing results...");
                _printStartTime = DateTime.Now;
                printTimer.Interval = 3000;
                printTimer.Start();

                // Close is reached only after Open succeeds, and NonGDIPrintResults catches its
                // own errors, so the job is closed even when a line fails to print.
                if (_printer.Open("Results"))
                {
                    NonGDIPrintResults(resultFile);
                    _printer.Close();
                    msg = _printerErrorMessage;
                }
                else
                {
                    MainForm.ShowPopupMessage("");
                    msg = "Unable to open printer";
                }
            }
            catch (Exception ex)
            {
                MainForm.ShowPopupMessage("");
                msg = ex.Message;
            }

            return msg;
        }

        /// <summary>
        /// Sends the file line by line, ending each printed line with CR LF. A 95-character line
        /// prints as 40, 40 and then 15 characters. An 80-character line prints as two 40-character
        /// lines and nothing more, because its remainder is empty. Blank lines in the file produce
        /// no output. Any exception is stored in _printerErrorMessage instead of being thrown.
        /// </summary>
        private void NonGDIPrintResults(string resultFile)
        {
            string buf;
            _printerErrorMessage = "";
            try
            {
                _printStream = new StreamReader(resultFile);
                buf = _printStream.ReadLine();
                while (buf != null)
                {
                    while (buf.Length > PrinterWidth)
                    {
                        _printer.Print(buf.Substring(0, PrinterWidth) + "\r\n");
                        buf = buf.Substring(PrinterWidth);
                    }
                    if (buf != "") _printer.Print(buf + "\r\n");
                    buf = _printStream.ReadLine();
                }
                _printStream.Close();
                StringBuilder tail = new StringBuilder();
                // Ten more CR LF pairs are sent in a single Print call after the file's contents.
                for (int i = 0; i < 10; i++)
                    tail.Append("\r\n");
                _printer.Print(tail.ToString());
            }
            catch (Exception ex)
            {
                buf = null;
                _printerErrorMessage = ex.Message;
                // Closes the reader if the failure happened after it was opened. In the normal
                // path it was already closed above.
                if (_printStream != null) _printStream.Close();
            }
            return;
        }

        /// <summary>
        /// Turns a tree node into the path the machine uses. On DSU the parent's text is put in
        /// front, so file "F.CSV" under day "D" gives "\D\F.CSV". On other machines every ancestor
        /// is put in front: "A-B-C.CSV" under day "X_Y_Z", test "T" and serial "SN" gives
        /// "\SN\T\X_Y_Z\A-B-C.CSV", and with excludeSN it gives "\T\X_Y_Z\A-B-C.CSV". Only the
        /// node's own text is upper-cased. A null node, a blank node or a "FILE ERROR" node gives
        /// "", and "TESTS" is returned as it is.
        /// </summary>
        private string GetNodeFilename(TreeNode node, bool excludeSN)
        {
            string nodeName = "";

            if (node != null)
            {
                nodeName = node.Text.ToUpper();

                if (nodeName != "TESTS" && nodeName != "" && nodeName != "FILE ERROR")
                {
                    if (MainForm.Instance.Machine.Type == BRAMEDEXProduct.DSU)
                    {
                        if (node.Parent != null)
                            nodeName = nodeName.Insert(0, "\\" + node.Parent.Text + "\\");
                    }
                    else
                    {
                        node = node.Parent;
                        while (node != null)
                        {
                            nodeName = nodeName.Insert(0, node.Text + "\\");
                            node = node.Parent;
                        }
                        nodeName = nodeName.Insert(0, "\\");

                        if (excludeSN)
                        {
                            // Cuts at the first place the serial number appears. For the serial
                            // root itself, "\SN" becomes "", which callers treat as nothing to act
                            // on.
                            int n = nodeName.IndexOf(MainForm.Instance.Machine.SerialNumber);
                            if (n != -1) nodeName = nodeName.Substring(n + MainForm.Instance.Machine.SerialNumber.Length);
                        }
                    }
                }
                else if (nodeName != "TESTS")
                {
                    nodeName = "";
                }
            }
            return nodeName;
        }

        /// <summary>
        /// Loads a CSV result and shows it. Names without ".CSV" (in any case) are ignored. The
        /// file is looked for first at the given path, then in the local copy under
        /// MachineTestResultsPath, and last it is read from the machine if connected. Status
        /// updates are paused during the load, and the previous setting is restored at the end.
        /// </summary>
        private void DisplayTestResults(string filename)
        {
            if (filename != null && filename.ToUpper().Contains(".CSV"))
            {
                bool bEnable = MainForm.Instance.StatusUpdateEnable(false);
                bool bConnected = MainForm.Instance.IsConnected();
                bool bFileFound = File.Exists(filename);
                List<string> dataRows = null;
                string resultFile = filename;

                // if file not found, try prefixing the serial number if connected
                if (!bFileFound && bConnected)
                {
                    // Removes everything up to and including the serial number, so "\SN\T\D\F.CSV"
                    // becomes "\T\D\F.CSV", the relative path used both under the local results
                    // folder and on the machine.
                    int n = filename.IndexOf(MainForm.Instance.Machine.SerialNumber);
                    if (n != -1) filename = filename.Substring(n + MainForm.Instance.Machine.SerialNumber.Length);
                    resultFile = MainForm.Instance.MachineTestResultsPath + filename;
                    bFileFound = File.Exists(resultFile);
                }

                if (bFileFound)
                {
                    dataRows = new List<string>(File.ReadAllLines(resultFile));
                }
                else if (bConnected)
                {
                    if (!MainForm.Instance.Machine.ReadFile(filename, out dataRows))
                        MainForm.Instance.MessageBoxShowError("Unable to load file from machine:\n" + filename, "File Load Error");
                }
                else
                {
                    MainForm.Instance.MessageBoxShowError("Unable to load file:\n" + filename, "File Load Error");
                }

                if (dataRows != null)
                {
                    bool validLogFile = false;
                    bool showOptionToLoadAgainstTime = false;

                    // Keeps the Checked change made below from calling SetDisplayMode.
                    _isChangingTestResults = true;
                    if (_resultsDisplay.DisplayTestResults(MainForm.Instance.Machine, filename, dataRows, listViewTestSummary, listViewDataset, out validLogFile, out showOptionToLoadAgainstTime))
                    {
                        // Any result that is not a DSU test starts in load-against-time mode. The
                        // check box is enabled only when the helper reports that the other mode is
                        // also possible.
                        bool bLoadAgainstTime = !_resultsDisplay.IsDSUTest;

                        chkLoadAgainstTimeResults.Checked = bLoadAgainstTime;
                        chkLoadAgainstTimeResults.Enabled = showOptionToLoadAgainstTime;

                        if (bLoadAgainstTime)
                        {
                            // Changes the dataset header only when the column count shows the
                            // header is in the other mode's layout, so loading several files in a
                            // row does not remove or add columns twice.
                            if (listViewDataset.Columns.Count == 3)
                            {
                                listViewDataset.Columns.RemoveAt(2); // remove displacement column
                                listViewDataset.Columns[0].Text = "Time (s)";
                                listViewDataset.Columns[1].Text = "Load (kN)";
                            }
                        }
                        else
                        {
                            // With only two columns left, a displacement header is put back at
                            // index 1.
                            if (listViewDataset.Columns.Count == 2)
                            {

                                ColumnHeader col = new ColumnHeader();
                                col.Text = "Displacement (mm)";
                                listViewDataset.Columns.Insert(1, col);
                            }
                        }


                        if (!validLogFile)
                        {
                            // Restores status updates before the warning box is shown. The same
                            // call is made again below.
                            MainForm.Instance.StatusUpdateEnable(bEnable);
                            MainForm.Instance.MessageBoxShowWarning("Result file contents cannot be verified", "Load Results");
                        }
                    }
                    _isChangingTestResults = false;
                }

                MainForm.Instance.StatusUpdateEnable(bEnable);
            }
        }

        /// <summary>
        /// Uses the same file search as DisplayTestResults, but passes the rows to the helper's
        /// print routine. The check box and dataset columns are left unchanged.
        /// </summary>
        private void PrintTestResults(string filename)
        {
            if (filename != null && filename.ToUpper().Contains(".CSV"))
            {
                bool bEnable = MainForm.Instance.StatusUpdateEnable(false);
                bool bConnected = MainForm.Instance.IsConnected();
                bool bFileFound = File.Exists(filename);
                List<string> dataRows = null;
                string resultFile = filename;

                // if file not found, try prefixing the serial number if connected
                if (!bFileFound && bConnected)
                {
                    int n = filename.IndexOf(MainForm.Instance.Machine.SerialNumber);
                    if (n != -1) filename = filename.Substring(n + MainForm.Instance.Machine.SerialNumber.Length);
                    resultFile = MainForm.Instance.MachineTestResultsPath + filename;
                    bFileFound = File.Exists(resultFile);
                }

                if (bFileFound)
                {
                    dataRows = new List<string>(File.ReadAllLines(resultFile));
                }
                else if (bConnected)
                {
                    if (!MainForm.Instance.Machine.ReadFile(filename, out dataRows))
                        MainForm.Instance.MessageBoxShowError("Unable to load file from machine:\n" + filename, "File Load Error");
                }
                else
                {
                    MainForm.Instance.MessageBoxShowError("Unable to load file:\n" + filename, "File Load Error");
                }

                if (dataRows != null)
                {
                    bool validLogFile = false;
                    bool showOptionToLoadAgainstTime = false;

                    _isChangingTestResults = true;
                    if (_resultsDisplay.PrintTestResults(MainForm.Instance.Machine, filename, dataRows, listViewTestSummary, listViewDataset, out validLogFile, out showOptionToLoadAgainstTime))
                    {
                        if (!validLogFile)
                        {
                            MainForm.Instance.StatusUpdateEnable(bEnable);
                            MainForm.Instance.MessageBoxShowWarning("Result file contents cannot be verified", "Load Results");
                        }
                    }
                    _isChangingTestResults = false;
                }

                MainForm.Instance.StatusUpdateEnable(bEnable);
            }
        }

        /// <summary>
        /// Fills a day folder node with the machine's file list. It acts only when fetching is on
        /// and the text is 8 characters long with '_' or '-' at positions 2 and 5, e.g. "ab_cd_ef".
        /// Tag must hold the folder's int index; any other Tag makes the cast throw, and the catch
        /// reports it. Returns the file count, or -1 when nothing was read.
        /// </summary>
        private int PopulateFolderNode(TreeNode dayFoldernode)
        {
            string nodeText = dayFoldernode.Text;

            int nfiles = -1;

            if (_fetchOnNodeExpand && nodeText.Length == 8 && ((nodeText[2] == '_' && nodeText[5] == '_') || (nodeText[2] == '-' && nodeText[5] == '-')))
            {
                try
                {
                    List<string> testFiles;
                    int folderIndex = (int)dayFoldernode.Tag;

                    // The parent's text is the folder the machine searches in: "TESTS" on DSU
                    // machines, or the test folder name on others.
                    if (MainForm.Instance.Machine.ReadFilelist(dayFoldernode.Parent.Text, folderIndex, out testFiles))
                    {
                        // Rebuilds only when the count has changed, or when the node has a single
                        // child, which covers the placeholder. Expanding an unchanged folder again
                        // keeps its existing nodes.
                        if (testFiles.Count != dayFoldernode.Nodes.Count || dayFoldernode.Nodes.Count == 1)
                        {
                            dayFoldernode.Nodes.Clear();
                            if (testFiles.Count > 0)
                            {
                                // Read before Clear, because Clear collapses a node that has no
                                // children.
                                bool expand = dayFoldernode.IsExpanded;

                                for (int i = 0; i < testFiles.Count; i++)
                                {
                                    TreeNode fileNode = new TreeNode(testFiles[i]);
                                    dayFoldernode.Nodes.Add(fileNode);
                                }

                                if (expand)
                                {
                                    // Fetching is switched off so that the forced Expand does not
                                    // start this method again through BeforeExpand. The newest
                                    // file is then scrolled into view and selected.
                                    _fetchOnNodeExpand = false;
                                    dayFoldernode.Expand(); // force expansion
                                    TreeNode lastNode = dayFoldernode.Nodes[testFiles.Count - 1];
                                    lastNode.EnsureVisible();
                                    lastNode.TreeView.SelectedNode = lastNode;
                                    _fetchOnNodeExpand = true;
                                }
                            }
                        }
                        nfiles = testFiles.Count;
                    }
                    else
                    {
                        MainForm.Instance.MessageBoxShowError("Error navigating file tree:\n\nReason:\n" + MainForm.Instance.Machine.CmdReply, "Navigation Error");
                    }
                }
                catch (Exception ex)
                {
                    MainForm.Instance.MessageBoxShowError("Error navigating file tree:\n\nReason:\n" + ex.Message, "Navigation Error");
                }
            }
            return nfiles;
        }

        /// <summary>
        /// Copies the selected tree item to the local PC. A result file is copied straight to the
        /// chosen path. For a day folder or test folder, every CSV it holds is copied into a
        /// subfolder of the chosen location named after each day. bSuccess only records whether a
        /// machine path could be built, and other failures show their own messages.
        /// </summary>
        private void SaveSelectedResultItem()
        {
            bool bSuccess = false;
            TreeNode selNode = treeViewTests.SelectedNode;

            if (selNode != null)
            {
                string machineFilename = GetNodeFilename(selNode, true);

                bSuccess = (machineFilename != "");

                if (bSuccess)
                {
                    // GetNodeFilename upper-cases the node's own text, so ".CSV" matches whatever
                    // case the file name had.
                    bool bIsDataFile = (machineFilename.Contains(".CSV"));

                    string localPath = Utility.PromptCSVPath(true, bIsDataFile, Path.GetFileName(machineFilename));
                    // An empty string means the user cancelled the path prompt, and then nothing
                    // is copied.
                    if (localPath != "")
                    {
                        if (bIsDataFile)
                        {
                            if (MainForm.Instance.Machine.SaveFile(machineFilename, localPath))
                            {
                                MainForm.Instance.MessageBoxShow(machineFilename + " copied", "Save Results");
                            }
                            else
                            {
                                MainForm.Instance.MessageBoxShowError("Error copying " + machineFilename + ".\n\n" + MainForm.Instance.Machine.GetLastError(), "Save Results");
                            }
                        }
                        else
                        {
                            MainForm.ShowPopupMessage("Reading file info...");

                            // For a test folder node this counts its day folders, not files. A
                            // node with no children, or only the placeholder, is fetched first. A
                            // test folder name does not look like a date, so fetching it returns
                            // -1, which is reported below as a read error.
                            int nFiles = selNode.Nodes.Count;
                            if (nFiles == 0 || (nFiles == 1 && selNode.Nodes[0].Text == ""))
                            {
                                nFiles = PopulateFolderNode(selNode);
                            }

                            if (nFiles > 0)
                            {
                                // nFiles sets the popup's progress range, and nCopied moves the
                                // bar forward.
                                MainForm.ShowPopupMessage("Copying file info...", nFiles);

                                bool ok = true;
                                int nCopied = 0;
                                // A day node is copied as a single day folder. A test folder node
                                // has day folders below it, and each of them is copied.
                                bool bDayNode = selNode.Text.Split(new char[] { '_' }).Length == 3;
                                int nNodes = bDayNode ? 1 : selNode.Nodes.Count;
                                for (int k = 0; k < nNodes; k++)
                                {
                                    TreeNode dayFolderNode = bDayNode ? selNode : selNode.Nodes[k];
                                    // A day folder that was never expanded holds only the placeholder.
                                    if (dayFolderNode.Nodes.Count == 1 && dayFolderNode.Nodes[0].Text == "")
                                        PopulateFolderNode(dayFolderNode);
                                    // Each day gets its own folder under the chosen location,
                                    // created if it does not already exist.
                                    string dayFolderPath = localPath + "\\" + dayFolderNode.Text;
                                    try
                                    {
                                        if (!Directory.Exists(dayFolderPath))
                                            Directory.CreateDirectory(dayFolderPath);
                                    }
                                    catch (Exception ex)
                                    {
                                        MainForm.Instance.InfoPopup.Hide();
                                        MainForm.Instance.MessageBoxShowError("Unable to create folder '" + dayFolderPath + "'\n\nReason:\n" + ex.Message, "Create Folder");
                                        ok = false;
                                        break;
                                    }

                                    foreach (TreeNode node in dayFolderNode.Nodes)
                                    {
                                        machineFilename = GetNodeFilename(node, true);

                                        if (machineFilename.Contains(".CSV"))
                                        {
                                            // The target keeps only the file name, placed inside
                                            // that day's local folder.
                                            if (!MainForm.Instance.Machine.SaveFile(machineFilename, dayFolderPath + "\\" + Path.GetFileName(machineFilename)))
                                            {
                                                MainForm.Instance.MessageBoxShowError("Error saving " + machineFilename + ".\n\n" + MainForm.Instance.Machine.GetLastError(), "Save Results");
                                                ok = false;
                                                break;
                                            }
                                            else
                                            {
                                                nCopied++;
                                                MainForm.Instance.InfoPopup.SetProgress(nCopied);
                                            }
                                        }
                                    }

                                    // ok also stops the outer loop after a failed copy, so no
                                    // further days are tried.
                                    if (!ok) break;
                                }

                                if (MainForm.Instance.InfoPopup.Visible)
                                    MainForm.Instance.InfoPopup.Hide();

                                if (ok)
                                    MainForm.Instance.MessageBoxShow(nCopied.ToString() + " files saved successfully", "Save Results");
                            }
                            else
                            {
                                MainForm.Instance.InfoPopup.Hide();

                                if (nFiles == 0)
                                    MainForm.Instance.MessageBoxShow("Selected folder contains no results", "Save Results");
                                else
                                    MainForm.Instance.MessageBoxShowError("A read error occurred", "Save Results");
                            }
                        }
                    }
                }
            }
            // Covers only a missing selection or a node whose path comes out empty.
            if (!bSuccess)
                MainForm.Instance.MessageBoxShowError("Unable to save selected item", "Save Results");
        }

        /// <summary>
        /// On DSU machines this wipes all test data on the device, whatever node is selected. On
        /// other machines it deletes the selected file or day folder after confirmation and removes
        /// its node without rebuilding the tree. Root nodes, which have no parent, are refused.
        /// </summary>
        private void DeleteSelectedResultItem()
        {
            if (MainForm.Instance.Machine.Type == BRAMEDEXProduct.DSU)
            {
                DeleteDSUData();
            }
            else
            {
                bool bSuccess = false;
                TreeNode selNode = treeViewTests.SelectedNode;

                if (selNode != null && selNode.Parent != null)
                {
                    string machineFilename = GetNodeFilename(selNode, true);

                    bSuccess = (machineFilename != "");

                    if (bSuccess)
                    {
                        if (DeleteADRData(machineFilename))
                        {
                            // The machine's later days move up one place in its listing.
                            if (selNode.Tag is int)
                                foreach (TreeNode dayNode in selNode.Parent.Nodes)
                                    if ((int)dayNode.Tag > (int)selNode.Tag) dayNode.Tag = (int)dayNode.Tag - 1;
                            // Removed only after the machine reports a successful delete, so the
                            // tree never drops an item that still exists on the machine.
                            treeViewTests.SelectedNode.Remove();
                        }
                    }
                }

                if (!bSuccess)
                    MainForm.Instance.MessageBoxShowError("Unable to delete selected item", "Delete Results");
            }
        }

        /// <summary>
        /// Rebuilds the whole tree from the machine while a popup is shown, then hides the popup.
        /// </summary>
        private void RefreshDirs()
        {
            MainForm.ShowPopupMessage("Reloading file info...");
            PopulateResultsView();
            MainForm.Instance.InfoPopup.Hide();
        }

        private void OpenResultFile()
        {
            // Passes the path with the serial number included. DisplayTestResults removes it if
            // that path is not found locally.
            DisplayTestResults(GetNodeFilename(treeViewTests.SelectedNode, false));
        }

        private void PrintResultFile()
        {
            // The summary is printed only if PrintTestResults leaves a file at this temporary
            // path.
            string summary = Path.Combine(Path.GetTempPath(), "ResultsWithComments.txt");
            File.Delete(summary);   // only a summary written for this file is printed
            PrintTestResults(GetNodeFilename(treeViewTests.SelectedNode, false));
            // An empty message means the file was printed, or that there was nothing to print.
            string msg = File.Exists(summary) ? PrintResults(summary) : "";
            if (msg != "") MainForm.Instance.MessageBoxShowError(msg, "Print Error");
        }

        /// <summary>
        /// Shows any local file chosen by the user. DisplayTestResults does nothing for names
        /// without ".CSV".
        /// </summary>
        private void BrowseResultFile()
        {
            OpenFileDialog dialog = new OpenFileDialog();

            dialog.Title = "Browse for Result File";
            dialog.Filter = "Result Files(*.csv)|*.csv|All files (*.*)|*.*";

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                DisplayTestResults(dialog.FileName);
            }
            dialog.Dispose();
        }

        private void SaveResultItem()
        {
            SaveSelectedResultItem();
        }

        private void DeleteResultItem()
        {
            DeleteSelectedResultItem();
        }

        /// <summary>
        /// Clears all test data on a DSU device after an OK/Cancel warning. After success the user
        /// is told to power cycle, and ToggleConnection runs only after that message is closed.
        /// </summary>
        private void DeleteDSUData()
        {
            if (MessageBox.Show(this, "WARNING: This will clear any partial or on-going test data.\n\nEnsure there are no tests running then press OK or cancel to quit.", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                // An empty path asks the device to delete all of its data.
                if (MainForm.Instance.Machine.DeleteData(""))
                {
                    MessageBox.Show(this, "Test data has been cleared.\n\nThe logger application will now disconnect from the device.\nPower cycle the device then press the logger 'Connect' button to resume.", "Reset Device", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    MainForm.Instance.ToggleConnection();
                }
                else
                {
                    MessageBox.Show(this, "An error has occurred while attemping to clear test data.\n\nThe device error response:\n" + MainForm.Instance.Machine.GetLastError(), "Error clearing data", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes one machine path. A path without ".CSV" is treated
        /// as a day folder, and the prompt says all of its files will go. Returns false if the user
        /// says No or the device reports a failure.
        /// </summary>
        private bool DeleteADRData(string path)
        {
            bool bSuccess = false;

            // prompt for confirmation
            string promptMsg = "The following item will be deleted:\n" + path;

            // include note if day folder selected
            if (!path.ToUpper().Contains(".CSV"))
                promptMsg = promptMsg + "\n\nNote: All files for the selected day will be deleted";

            promptMsg = promptMsg + "\n\nDo you want continue ?";

            if (MessageBox.Show(this, promptMsg, "Delete Results", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                MainForm.ShowPopupMessage("Deleting results...");

                bSuccess = MainForm.Instance.Machine.DeleteData(path);
                MainForm.Instance.InfoPopup.Hide();

                if (!bSuccess)
                {
                    MainForm.Instance.MessageBoxShowError("An error has occurred while attemping to delete item.\n\nThe device error response:\n" + MainForm.Instance.Machine.GetLastError(), "Error");
                }
            }

            return bSuccess;
        }

        private void PopulateResultsViewDSU()
        {
            List<FolderInfo> folders;

            // Day folders are read oldest first, which RefreshCurrentDayFileList relies on when it
            // takes the last child as the newest.
            if (MainForm.Instance.Machine.ReadDayFolders("TESTS", out folders, false, SortType.OldestFirst))
            {
                treeViewTests.Nodes.Clear();
                TreeNode testsNode = new TreeNode("TESTS");
                _topLevelFolder = "TESTS";

                foreach (FolderInfo folder in folders)
                {
                    TreeNode dayNode = new TreeNode(folder.Name);
                    // Folder index on the machine, which PopulateFolderNode reads back from Tag.
                    dayNode.Tag = folder.Index;
                    dayNode.Nodes.Add(""); // force folder expansion only when clicked on by user
                    testsNode.Nodes.Add(dayNode);
                }


                treeViewTests.Nodes.Add(testsNode);
            }

        }

        /// <summary>
        /// Builds the non-DSU tree: serial number root, then test folders, then day folders with
        /// placeholders. A test folder whose day list cannot be read is left out. The active test
        /// folder is highlighted once the tree is in place.
        /// </summary>
        private void PopulateResultsViewADR()
        {
            List<FolderInfo> testFolders;
            string activeTestFolder;

            if (MainForm.Instance.Machine.ReadTestFolderInfo(out testFolders, out activeTestFolder, false))
            {
                treeViewTests.Nodes.Clear();
                TreeNode serialNumberNode = new TreeNode(MainForm.Instance.Machine.SerialNumber); 
                _topLevelFolder = MainForm.Instance.Machine.SerialNumber;

                foreach (FolderInfo folder in testFolders)
                {
                    List<FolderInfo> dayFolders;
                    if (MainForm.Instance.Machine.ReadDayFolders(folder.Name, out dayFolders, false, SortType.OldestFirst))
                    {
                        TreeNode testFolderNode = new TreeNode(folder.Name);
                        foreach (FolderInfo dayFolder in dayFolders)
                        {
                            TreeNode dayNode = new TreeNode(dayFolder.Name);
                            dayNode.Tag = dayFolder.Index;
                            dayNode.Nodes.Add(""); // force folder expansion only when clicked on by user
                            testFolderNode.Nodes.Add(dayNode);
                        }
                        serialNumberNode.Nodes.Add(testFolderNode);
                    }
                }
                treeViewTests.Nodes.Add(serialNumberNode);

                HighlightActiveTestFolder(activeTestFolder);
            }
        }

        /// <summary>
        /// Builds the tree from the local results folder by walking its subfolders with a stack.
        /// Folder nodes keep their DirectoryInfo in Tag, and file nodes have no Tag. The view is
        /// replaced only after the whole walk succeeds, so an I/O error leaves the old tree in
        /// place and shows a message.
        /// </summary>
        private void PopulateResultsViewFromDisk()
        {
            try
            {
                Stack<TreeNode> folderStack = new Stack<TreeNode>();
                DirectoryInfo di = new DirectoryInfo(MainForm.Instance.MachineTestResultsPath);
                TreeNode root = new TreeNode(di.Name) { Tag = di };
                folderStack.Push(root);
                while (folderStack.Count > 0)
                {
                    TreeNode node = folderStack.Pop();
                    DirectoryInfo info = (DirectoryInfo)node.Tag;
                    foreach (DirectoryInfo subfolder in info.GetDirectories())
                    {
                        TreeNode subnode = new TreeNode(subfolder.Name) { Tag = subfolder };
                        node.Nodes.Add(subnode);
                        // Nodes are added in GetDirectories order before being pushed. Popping in
                        // reverse changes only the order folders are walked, not their order in
                        // the tree.
                        folderStack.Push(subnode);
                    }
                    foreach (FileInfo file in info.GetFiles())
                    {
                        node.Nodes.Add(new TreeNode(file.Name));
                    }
                }

                // add to view
                treeViewTests.Nodes.Clear();
                treeViewTests.Nodes.Add(root);
            }
            catch (Exception ex)
            {
                MainForm.Instance.MessageBoxShowError("Error populating results view from local folder.\n\nReason:\n" + ex.Message, "Results Error");
            }
        }

        private void treeViewTests_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Every expansion goes through here. Nodes that are not day folders are skipped by the
            // name check inside PopulateFolderNode.
            PopulateFolderNode(e.Node);
        }

        private void treeViewTests_AfterExpand(object sender, TreeViewEventArgs e)
        {
        }

        private void treeViewTests_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // btnOpenFile is enabled only when the last classified node was a result file, so
            // double-clicking a folder only expands or collapses it.
            if (btnOpenFile.Enabled)
            {
                DisplayTestResults(GetNodeFilename(e.Node, false));
            }
        }

        private void treeViewTests_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Enables buttons based on the clicked node.
                EnableTestResultButtons(true, e.Node);
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Right-clicking also makes the clicked node the selection, because the context
                // menu actions read SelectedNode.
                treeViewTests.SelectedNode = e.Node;
                EnableTestResultButtons(true, e.Node);
            }
        }

        private void btnRefreshDirs_Click(object sender, EventArgs e)
        {
            RefreshDirs();
        }

        private void btnSaveFile_Click(object sender, EventArgs e)
        {
            SaveResultItem();
        }

        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            OpenResultFile();
        }

        private void btnDeleteFile_Click(object sender, EventArgs e)
        {
            DeleteResultItem();
        }

        private void chkLoadAgainstTimeResults_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores changes made in code while a result is loading, and acts only on the user's
            // clicks.
            if (!_isChangingTestResults)
            {
                _resultsDisplay.SetDisplayMode(chkLoadAgainstTimeResults.Checked ? TestResults.DisplayMode.LoadVsTime : TestResults.DisplayMode.LoadVsDisplacement);
            }
        }

        /// <summary>
        /// Removes the first four items from the graph's context menu. The loop counts down from
        /// index 3 so that each removal does not shift the items still to be removed. The menu must
        /// hold at least four items.
        /// </summary>
        private void zedGraphHistory_ContextMenuBuilder(ZedGraph.ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraph.ZedGraphControl.ContextMenuObjectState objState)
        {
            // clear all unwanted menu options
            for (int i = 3; i >= 0; i--)
            {
                menuStrip.Items.RemoveAt(i);
            }
        }

        private void contextMenuStripResults_Opening(object sender, CancelEventArgs e)
        {
            // Under Mono the menu opens before the tree's NodeMouseClick, so the node under the
            // mouse is selected here first.
            TreeNode node = treeViewTests.GetNodeAt(treeViewTests.PointToClient(Cursor.Position));
            if (node != null) treeViewTests_NodeMouseClick(treeViewTests, new TreeNodeMouseClickEventArgs(node, MouseButtons.Right, 1, 0, 0));
            // Each menu item takes the enabled state the button classification has just worked
            // out.
            contextMenuStripResults_Refresh.Enabled = btnRefreshDirs.Enabled;
            contextMenuStripResults_Open.Enabled = btnOpenFile.Enabled;
            contextMenuStripResults_SaveToDisk.Enabled = btnSaveFile.Enabled;
            contextMenuStripResults_Delete.Enabled = btnDeleteFile.Enabled;
            contextMenuStripResults_Open.Enabled = btnPrintFile.Enabled;
        }

        private void contextMenuStripResults_Refresh_Click(object sender, EventArgs e)
        {
            RefreshDirs();
        }

        private void contextMenuStripResults_Open_Click(object sender, EventArgs e)
        {
            OpenResultFile();
        }

        private void contextMenuStripResults_SaveToDisk_Click(object sender, EventArgs e)
        {
            SaveResultItem();
        }

        private void contextMenuStripResults_Delete_Click(object sender, EventArgs e)
        {
            DeleteResultItem();
        }

        private void btnBrowseResultsPath_Click(object sender, EventArgs e)
        {
            PromptResultsPath();
        }

        private void btnBrowseResultFile_Click(object sender, EventArgs e)
        {
            BrowseResultFile();
        }

        /// <summary>
        /// Sets up hover help for the file buttons. The delays are in milliseconds.
        /// </summary>
        private void ResultsView_Load(object sender, EventArgs e)
        {
            // setup tooltips ...
            ToolTip toolTip = new ToolTip();

            // Set up the delays for the ToolTip.
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 1000;
            toolTip.ReshowDelay = 500;
            // Force the ToolTip text to be displayed whether or not the form is active.
            toolTip.ShowAlways = true;

            // Set up the ToolTip text for the controls.
            toolTip.SetToolTip(this.btnRefreshDirs, "Refresh folders & files");
            toolTip.SetToolTip(this.btnOpenFile, "Open and graph selected file");
            toolTip.SetToolTip(this.btnSaveFile, "Save selected folder/file");
            toolTip.SetToolTip(this.btnDeleteFile, "Delete selected folder/file");
            toolTip.SetToolTip(this.btnBrowseResultsPath, "Browse for top-level folder for Auto-Upload results");
            toolTip.SetToolTip(this.btnBrowseResultFile, "Browse for results file to display");
            toolTip.SetToolTip(this.btnPrintFile, "Print selected file");
        }

        /// <summary>
        /// Fires once: it stops itself and clears the "Printing results..." popup that PrintResults
        /// showed.
        /// </summary>
        private void printTimer_Tick(object sender, EventArgs e)
        {
            printTimer.Stop();
            MainForm.ShowPopupMessage("");
        }

        private void btnPrintFile_Click(object sender, EventArgs e)
        {
            PrintResultFile();
        }
    }
}
