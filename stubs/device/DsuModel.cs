// Part of the plain stand-in for the test machine (see Program.cs): the DSU model.

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace BramedexMachine
{
    /// <summary>
    /// The DSU: two frames, four sensors (0 frame 1 load, 1 frame 1 displacement, 2 frame 2 load,
    /// 3 frame 2 displacement), tests sampled at 10 Hz, results in TESTS/dd_MM_yy/F&lt;n&gt;-HHMMSS.CSV.
    /// </summary>
    internal sealed class DsuModel : IMachineModel
    {
        private const string Version = "DSU V2.10 B01";
        private const int MaxPairs = 251;
        private const double SampleInterval = 0.1;          // 10 Hz
        private static readonly float[] Scaling = { 0.01f, 0.001f, 0.01f, 0.001f }; // kN or mm per count

        private sealed class Frame
        {
            public int Number;                 // 0 or 1
            public bool Marshall;              // frame 1: Marshall ASTM; frame 2: CBR BS
            public ushort TypeWord;
            public bool Running;
            public int StopReason;             // DSU stop reason code
            public double StartSeconds;        // on the stand-in's clock
            public DateTime StartTime;
            public readonly List<short> Load = new List<short>();
            public readonly List<short> Disp = new List<short>();
        }

        private readonly DataStore _store;
        private readonly Action<string> _log;
        private readonly Stopwatch _clock = Stopwatch.StartNew();
        private readonly Frame[] _frames;
        private readonly int _units = 2;   // SI
        private readonly string _tests;    // <data>/TESTS

        public bool MainMenu { get; set; } = true;
        public bool EStop { get; set; }
        public string InternalFault => "Error: internal fault";

        public DsuModel(DataStore store, Action<string> log)
        {
            _store = store;
            _log = log;
            _tests = DataStore.Resolve(store.Root, "TESTS") ?? Path.Combine(store.Root, "TESTS");
            Directory.CreateDirectory(_tests);
            _frames = new[]
            {
                // Marshall frame (1) | Marshall test (1 << 3) | ASTM (2 << 5) = 0x49
                new Frame { Number = 0, Marshall = true, TypeWord = 1 | (1 << 3) | (2 << 5) },
                // CBR frame (2) | CBR test (2 << 3) | BS (1 << 5) = 0x32
                new Frame { Number = 1, Marshall = false, TypeWord = 2 | (2 << 3) | (1 << 5) },
            };
        }

        private double Now => _clock.Elapsed.TotalSeconds;

        // ---------------------------------------------------------------- simulation

        public void Tick()
        {
            double now = Now;
            foreach (Frame f in _frames)
            {
                while (f.Running && f.StartSeconds + f.Load.Count * SampleInterval <= now)
                    TakeSample(f);
            }
        }

        /// <summary>Load (kN) and displacement (mm) of a frame at time t into its test.</summary>
        private static void Model(Frame f, double t, out double load, out double disp)
        {
            if (f.Marshall)
            {
                // Marshall: 50.8 mm/min ram; load peaks at 12 kN after 6 s, then the sample fails.
                const double peak = 12.0, tPeak = 6.0;
                disp = 0.847 * t;
                load = t < tPeak ? peak * Math.Sin(Math.PI / 2 * t / tPeak)
                                 : peak * Math.Exp(-Math.Pow((t - tPeak) / 1.5, 2));
            }
            else
            {
                // CBR (speeded up): penetration 0.3 mm/s, load flattening towards 8 kN, no failure.
                disp = 0.3 * t;
                load = 8.0 * (1 - Math.Exp(-disp / 3.0));
            }
        }

        private static short Counts(double value, float scale)
        {
            double c = Math.Round(value / scale);
            return (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, c));
        }

        private void TakeSample(Frame f)
        {
            double t = f.Load.Count * SampleInterval;
            Model(f, t, out double load, out double disp);
            f.Load.Add(Counts(load, Scaling[f.Number * 2]));
            f.Disp.Add(Counts(disp, Scaling[f.Number * 2 + 1]));

            // Break: load below 60 % of a real peak, after that peak.
            int peakIndex = 0;
            for (int i = 1; i < f.Load.Count; i++)
                if (f.Load[i] > f.Load[peakIndex]) peakIndex = i;
            short peakCounts = f.Load[peakIndex];
            short last = f.Load[f.Load.Count - 1];
            if (peakIndex < f.Load.Count - 1 && peakCounts * Scaling[f.Number * 2] > 1.0f && last < 0.6 * peakCounts)
                EndTest(f, 5);
            else if (f.Load.Count >= MaxPairs)
                EndTest(f, 7);
        }

        private void StartTest(Frame f)
        {
            f.Load.Clear();
            f.Disp.Clear();
            f.StopReason = 0;
            f.StartSeconds = Now;
            f.StartTime = DateTime.Now;
            f.Running = true;
            _log("frame " + (f.Number + 1) + " test started");
            TakeSample(f);
        }

        private void EndTest(Frame f, int reason)
        {
            f.Running = false;
            f.StopReason = reason;
            string file = null;
            try
            {
                file = WriteResultFile(f);
            }
            catch (Exception ex)
            {
                _log("frame " + (f.Number + 1) + " result not saved: " + ex.Message);
            }
            _log("frame " + (f.Number + 1) + " test stopped, reason " + reason + ", " + f.Load.Count + " pairs" +
                 (file != null ? ", saved " + file : ""));
        }

        private static readonly string[] StopText =
        {
            "No test started yet", "Maximum load reached", "Maximum displacement", "Stop pressed on DSU",
            "Test stopped", "Sample break detected", "Stopped by Multiplex", "Maximum samples taken",
            "Maximum strain exceeded", "Test aborted after power fail",
        };

        private string WriteResultFile(Frame f)
        {
            string dayName = f.StartTime.ToString("dd_MM_yy", Fmt.Inv);
            string day = DataStore.Resolve(_tests, dayName) ?? Path.Combine(_tests, dayName);
            Directory.CreateDirectory(day);
            string path = DataStore.FreeName(day, f.StartTime,
                t => "F" + (f.Number + 1) + "-" + t.ToString("HHmmss", Fmt.Inv) + ".CSV");

            float ls = Scaling[f.Number * 2], ds = Scaling[f.Number * 2 + 1];
            int peak = 0;
            for (int i = 1; i < f.Load.Count; i++)
                if (f.Load[i] > f.Load[peak]) peak = i;

            var sb = new StringBuilder();
            void Add(string key, string value) => sb.Append(key).Append(',').Append(value).Append("\r\n");
            string test = f.Marshall ? "MARSHALL" : "CBR";
            Add("Test Type", test);
            Add("Frame No.", (f.Number + 1).ToString(Fmt.Inv));
            Add("Frame Type", test);
            Add("Units", "0");
            Add("Test Standard", f.Marshall ? "ASTM" : "BS");
            Add("Date", f.StartTime.ToString("dd/MM/yy", Fmt.Inv));
            Add("Time", f.StartTime.ToString("HH:mm:ss", Fmt.Inv));
            Add("Sample Rate (Hz)", "10");
            Add("Samples", f.Load.Count.ToString(Fmt.Inv));
            Add("Peak Load (kN)", Fmt.F(f.Load[peak] * ls, "0.000"));
            Add("Displacement at Peak (mm)", Fmt.F(f.Disp[peak] * ds, "0.000"));
            Add("Final Displacement (mm)", Fmt.F(f.Disp[f.Disp.Count - 1] * ds, "0.000"));
            Add("Stop Reason", f.StopReason < StopText.Length ? StopText[f.StopReason] : "Unknown reason");
            Add("Firmware", Version);
            Add("Operator", "stand-in");
            sb.Append("Control value,Displacement (mm),Load (kN)\r\n");
            for (int i = 0; i < f.Load.Count; i++)
            {
                double control = f.Marshall ? i * SampleInterval : f.Disp[i] * ds;
                sb.Append(Fmt.F(control, f.Marshall ? "0.0" : "0.000")).Append(',')
                  .Append(Fmt.F(f.Disp[i] * ds, "0.000")).Append(',')
                  .Append(Fmt.F(f.Load[i] * ls, "0.000")).Append("\r\n");
            }
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes(sb.ToString()));
            return path;
        }

        // ---------------------------------------------------------------- commands

        public void Execute(string line, Reply r)
        {
            string[] w = Fmt.Words(line);
            string cmd = w.Length > 0 ? w[0].ToUpperInvariant() : "";
            switch (cmd)
            {
                case "R_VER": r.Line(Version); break;
                case "R_UNITS": r.Line(_units.ToString(Fmt.Inv)); break;
                case "R_SCALING":
                    r.Line(string.Join(" ", Scaling.Select(s => Fmt.F(s, "0.#####"))));
                    break;
                case "R_TESTINFO":
                    r.Line(string.Format(Fmt.Inv, "{0:X2} {1} {2:X2} {3}",
                        _frames[0].TypeWord, MaxPairs, _frames[1].TypeWord, MaxPairs));
                    break;
                case "R_STATUS": Status(r); break;
                case "R_DATA": Data(w, r); break;
                case "R_ALLDIRS":
                    foreach (string d in DataStore.DayFolders(_tests)) r.Line(Path.GetFileName(d));
                    r.Line("END");
                    break;
                case "R_FILES": Files(w, r); break;
                case "R_FILE": ReadText(w, r); break;
                case "R_BINFILE": ReadBinary(w, r); break;
                case "W_START": StartStop(w, r, true); break;
                case "W_STOP": StartStop(w, r, false); break;
                case "NVCLR": ClearAll(r); break;
                default: r.Line("COMMAND SYNTAX"); break;
            }
        }

        private void Status(Reply r)
        {
            var parts = new List<string>();
            foreach (Frame f in _frames)
            {
                int word = (f.Running ? 0x8000 : 0) | ((f.StopReason & 0x0F) << 9) | (Math.Min(f.Load.Count, 0x1FF));
                parts.Add(word.ToString("X4", Fmt.Inv));
            }
            foreach (Frame f in _frames)
            {
                bool live = f.Running && f.Load.Count > 0;
                parts.Add((live ? f.Load[f.Load.Count - 1] : 0).ToString(Fmt.Inv));
                parts.Add((live ? f.Disp[f.Disp.Count - 1] : 0).ToString(Fmt.Inv));
            }
            r.Line(string.Join(" ", parts));
        }

        private Frame FrameArg(string[] w, int index)
        {
            if (w.Length <= index || !Fmt.TryInt(w[index], out int n) || n < 0 || n > 1) return null;
            return _frames[n];
        }

        private void Data(string[] w, Reply r)
        {
            Frame f = FrameArg(w, 1);
            if (f == null || w.Length < 3 || !Fmt.TryInt(w[2], out int start) || start < 0)
            {
                r.Line("Error: bad parameter");
                return;
            }
            int count = Math.Max(0, Math.Min(MaxPairs, f.Load.Count - start));
            var payload = new byte[count * 4];
            for (int i = 0; i < count; i++)
            {
                short load = f.Load[start + i], disp = f.Disp[start + i];
                payload[i * 4] = (byte)(load >> 8);
                payload[i * 4 + 1] = (byte)load;
                payload[i * 4 + 2] = (byte)(disp >> 8);
                payload[i * 4 + 3] = (byte)disp;
            }
            byte[] block = Fmt.Block(payload);
            r.Line(block.Length.ToString(Fmt.Inv));
            r.Raw(block);
        }

        private void Files(string[] w, Reply r)
        {
            List<string> days = DataStore.DayFolders(_tests);
            if (w.Length < 2 || !Fmt.TryInt(w[1], out int idx) || idx < 0 || idx >= days.Count)
            {
                r.Line("Error: invalid folder");
                return;
            }
            foreach (string f in DataStore.CsvFiles(days[idx])) r.Line(Path.GetFileName(f));
            r.Line("END");
        }

        private string FindFile(string[] w)
        {
            if (w.Length < 2) return null;
            string path = string.Join(" ", w.Skip(1));
            string found = DataStore.Resolve(_tests, path) ?? DataStore.Resolve(_store.Root, path);
            return found != null && File.Exists(found) ? found : null;
        }

        private void ReadText(string[] w, Reply r)
        {
            string file = FindFile(w);
            if (file == null)
            {
                r.Line("Error: file not found");
                return;
            }
            List<string> lines = DataStore.TextLines(file);
            if (lines.Count == 0)
            {
                r.Line("Error: file empty");
                return;
            }
            foreach (string l in lines) r.Line(l);
            r.Line("EOF");
        }

        private void ReadBinary(string[] w, Reply r)
        {
            string file = FindFile(w);
            if (file == null)
            {
                r.Line("Error: file not found");
                return;
            }
            byte[] data = File.ReadAllBytes(file);
            if (data.Length == 0)
            {
                r.Line("Error: file empty");
                return;
            }
            r.Line(data.Length.ToString(Fmt.Inv));
            r.Raw(data);
        }

        private void StartStop(string[] w, Reply r, bool start)
        {
            Frame f = FrameArg(w, 1);
            if (f == null)
            {
                r.Line("Error: invalid frame");
                return;
            }
            if (start)
            {
                if (!MainMenu)
                    r.Line("Error: DSU menu active");
                else if (f.Running)
                    r.Line("Error: test running");
                else
                {
                    StartTest(f);
                    r.Line("OK");
                }
            }
            else
            {
                if (f.Running) EndTest(f, 4);
                r.Line("OK");
            }
        }

        private void ClearAll(Reply r)
        {
            if (_frames.Any(f => f.Running))
            {
                r.Line("Error: test running");
                return;
            }
            foreach (string entry in Directory.GetDirectories(_tests)) Directory.Delete(entry, true);
            foreach (string entry in Directory.GetFiles(_tests)) File.Delete(entry);
            foreach (Frame f in _frames)
            {
                f.Load.Clear();
                f.Disp.Clear();
                f.StopReason = 0;
            }
            _log("stored test data cleared");
            r.Line("OK");
        }
    }
}
