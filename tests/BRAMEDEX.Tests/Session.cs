extern alias device;
using System;
using System.Linq;
using System.Windows.Forms;
using device::BramedexMachine;

namespace BRAMEDEX.Tests
{
    /// <summary>
    /// The main window as a user starts it (optionally with /PID or /DIAG), beside a machine
    /// stand-in with an empty data folder. Made and disposed inside Ui.Run.
    /// </summary>
    public sealed class Session : IDisposable
    {
        public readonly MachineStandIn Machine;
        public readonly string MachineData = Ui.NewFolder();
        public readonly string PcResults = Ui.NewFolder() + "/";
        public readonly MainForm Form;

        public Session(string product, string mode = null)
        {
            if (product != null)
            {
                Machine = new MachineStandIn(product, MachineData);
                Machine.Start();
            }
            Form = new MainForm();
            // What the constructor reads from the command line.
            Ui.SetField(Form, "_isDiagnosticMode", mode == "/DIAG");
            Ui.SetField(Form, "_isPIDStatsMode", mode != null);
            Form.TestResultsPath = PcResults;
            Form.PIDResultsPath = Ui.NewFolder() + "/";
            Check("chkAutoUpload", false);
            Check("chkAutoPrint", false);
            Form.Show();
        }

        public T Control<T>(string name) => Ui.Field<T>(Form, name);

        public void Check(string box, bool isChecked) => Control<CheckBox>(box).Checked = isChecked;

        public string Text(string label) => Control<Control>(label).Text;

        public bool Connect()
        {
            Control<TextBox>("txtHostname").Text = "127.0.0.1";
            Ui.Click(Form, "btnConnect");
            return Form.IsConnected();
        }

        /// <summary>Points plotted on a frame's graph (0 or 1), or on the results graph (2).</summary>
        public int Points(int frame)
        {
            TestResults results = frame < 2 ? Ui.Field<TestResults[]>(Form, "_results")[frame]
                                             : Ui.Field<TestResults>(Control<ResultsView>("resultsView"), "_resultsDisplay");
            return results.Chart.CurveList[0].Points.Count;
        }

        /// <summary>Runs a short test on frame 1 through the START/STOP button, so the machine
        /// writes a result file; returns once the frame is idle again.</summary>
        public void RunMachineTest()
        {
            Control<TabControl>("tabFrames").SelectedIndex = 0;
            Ui.Click(Form, "btnStartTest1");
            if (!Ui.WaitUntil(() => Points(0) > 12)) throw new TimeoutException("no samples");
            Ui.Click(Form, "btnStartTest1");
            if (!Ui.WaitUntil(() => Text("lblFrameStatus1") != "Test in progress" && Text("lblFrameStatus1") != "Stopping...")) throw new TimeoutException("no stop");
            Ui.Pump(300);
        }

        public ResultsView Results => Control<ResultsView>("resultsView");

        public TreeView Tree => Ui.Field<TreeView>(Results, "treeViewTests");

        /// <summary>The tree node at the given path of node texts, expanding on the way as a user would.</summary>
        public TreeNode Node(params string[] path)
        {
            Control<TabControl>("tabFrames").SelectedTab = Control<TabPage>("tabHistory");
            TreeNodeCollection nodes = Tree.Nodes;
            TreeNode node = null;
            foreach (string text in path)
            {
                node = nodes.Cast<TreeNode>().First(n => n.Text == text);
                node.Expand();
                nodes = node.Nodes;
            }
            return node;
        }

        /// <summary>A click on one of the Test Results tab's buttons.</summary>
        public void ClickResults(string button)
        {
            Control<TabControl>("tabFrames").SelectedTab = Control<TabPage>("tabHistory");
            Ui.Click(Results, button);
        }

        /// <summary>A left click on a tree node.</summary>
        public void Select(TreeNode node)
        {
            Tree.SelectedNode = node;
            Ui.Call(Results, "treeViewTests_NodeMouseClick", Tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
        }

        public void Dispose()
        {
            if (!Form.IsDisposed) { Form.Close(); Form.Dispose(); }
            if (Machine != null) Machine.Stop();
        }
    }
}
