extern alias device;
using System;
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

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            if (Machine != null) Machine.Stop();
        }
    }
}
