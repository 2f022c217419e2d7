/*
 * Checks the rules behind result handling without a connected machine.
 * TestResults.DisplayTestResults reads ADR and DSU result files into a summary list, a data list
 * and a ZedGraph curve; Device.DateFromString and ReadDayFolders parse and order day folder names;
 * ResultsFolderSyncResult compares a PC results tree with the counts and checksum the machine
 * reports. AdrFile builds a result file whose closing Timestamp line is two CRC32 values over the
 * body bytes, which is what verification checks. Display runs one file through a fresh TestResults
 * and leaves the first curve's points in a static field, so the assertions read Points right after
 * each Display call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace BRAMEDEX.Tests
{
    /// <summary>The rules the results jobs rest on: reading and verifying result files, day folder
    /// names, and comparing the PC copy with the machine.</summary>
    public class ResultRuleTests
    {
        /// <summary>
        /// Writes seven header lines, 14 filler keys, a column line and eight load-only samples 0,
        /// 0.5 … 3.5, then a Timestamp whose high 32 bits are a CRC32 of the body with one seed and
        /// whose low 32 bits use the other, printed as 16 hex digits.
        /// </summary>
        private static string AdrFile(string shape, string sampleRate)
        {
            StringBuilder text = new StringBuilder("Ref,R7\r\nS/N,1\r\nMode,1\r\nShape," + shape + "\r\nUnits,0\r\nSample Rate," + sampleRate + "\r\nStop Reason,2\r\n");
            for (int i = 0; i < 14; i++) text.Append("Key" + i + ",v\r\n");
            text.Append("Time (s),Load (kN)\r\n");
            for (int i = 0; i < 8; i++) text.Append((i * 0.5f).ToString() + "\r\n");   // load only: time from the rate
            byte[] body = Encoding.ASCII.GetBytes(text.ToString());
            ulong stamp = ((ulong)CRC.CalcCRC32(body, 0, body.Length, 0x6DF49213) << 32) | CRC.CalcCRC32(body, 0, body.Length, 0x796FA158);
            string path = Path.Combine(Ui.NewFolder(), "10-00-00.CSV");
            File.WriteAllText(path, text + "Timestamp," + stamp.ToString("X16") + "\r\n");
            return path;
        }

        /// <summary>
        /// Each call makes a new TestResults and chart, so nothing from an earlier call is plotted
        /// again.
        /// </summary>
        private static bool Display(string path, Device device, ListView summary, ListView data, out bool verified, out bool isMarshall)
        {
            TestResults results = new TestResults(0, new ZedGraph.ZedGraphControl(), "t");
            bool valid = results.DisplayTestResults(device, path, File.ReadAllLines(path).ToList(), summary, data, out verified, out isMarshall);
            Points = results.Chart.CurveList[0].Points;
            return valid;
        }

        /// <summary>
        /// Shared by every test in the class and overwritten by each Display call.
        /// </summary>
        private static ZedGraph.IPointList Points;

        /// <summary>
        /// Finds the one summary row whose text equals key and returns its second column; Single
        /// throws if the key is missing or repeated.
        /// </summary>
        private static string Value(ListView summary, string key) =>
            summary.Items.Cast<ListViewItem>().Single(i => i.Text == key).SubItems[1].Text;

        [Fact]
        public void AdrResultFilesVerifyOnlyWhenTheTimestampMatchesTheirBytes()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session(null))
                {
                    DeviceADR adr = new DeviceADR(Device.BRAMEDEXProduct.ADRAuto, new ScriptedComms());
                    ListView summary = new ListView(), data = new ListView();
                    data.Columns.Add("t"); data.Columns.Add("l");
                    // Shape code 1, unit code 0 and stop reason 2 appear in the summary as names,
                    // not codes, and the Timestamp line is kept out of it.
                    string path = AdrFile("1 (150 x 300)", "2");
                    bool verified, isMarshall;

                    Assert.True(Display(path, adr, summary, data, out verified, out isMarshall));
                    Assert.True(verified);
                    Assert.Equal("Cylinder", Value(summary, "Shape"));
                    Assert.Equal("SI", Value(summary, "Units"));
                    Assert.Equal("Reached test limit", Value(summary, "Stop Reason"));
                    Assert.DoesNotContain(summary.Items.Cast<ListViewItem>(), i => i.Text.Contains("Timestamp"));
                    // At 2 samples a second, sample 7 falls at 7 / 2 = 3.5 s, and its load is 7 ×
                    // 0.5 = 3.5.
                    Assert.Equal(3.5, Points[7].X, 3);   // 2 samples a second
                    Assert.Equal(3.5, Points[7].Y, 3);

                    // Changing one header value after the stamp was made leaves the file readable
                    // but unverified.
                    File.WriteAllText(path, File.ReadAllText(path).Replace("Ref,R7", "Ref,R8"));
                    Assert.True(Display(path, adr, summary, data, out verified, out isMarshall));
                    Assert.False(verified);

                    // The first 20 lines end inside the key block, before the column line, and
                    // such a file is refused as invalid.
                    File.WriteAllLines(path, File.ReadAllLines(path).Take(20));
                    Assert.False(Display(path, adr, summary, data, out verified, out isMarshall));
                    Assert.True(Ui.WasShown("Invalid Result File"));
                }
            });
        }

        [Fact]
        public void DsuResultFilesPlotLoadAgainstDisplacement()
        {
            Ui.Run(() =>
            {
                using (Session s = new Session(null))
                {
                    // Three header lines, 12 keys and a column line come before the data; the
                    // second data line holds only one value, so just the first line becomes a
                    // chart point while both lines are listed.
                    string path = Path.Combine(Ui.NewFolder(), "F2-100000.CSV");
                    List<string> lines = new List<string> { "Test Type,MARSHALL", "Frame No.,2", "Units,0" };
                    for (int i = 0; i < 12; i++) lines.Add("Key" + i + ",v");
                    lines.Add("Control value,Displacement (mm),Load (kN)");
                    lines.Add("0.1,0.5,3.25");
                    lines.Add("0.2");
                    File.WriteAllLines(path, lines);
                    ListView summary = new ListView(), data = new ListView();
                    data.Columns.Add("c"); data.Columns.Add("d"); data.Columns.Add("l");
                    bool verified, isMarshall;

                    Assert.True(Display(path, new DeviceDSU(new ScriptedComms()), summary, data, out verified, out isMarshall));
                    // A DSU file with no timestamp still counts as verified, and its MARSHALL test
                    // type sets isMarshall; the first data column is renamed to control time in
                    // seconds.
                    Assert.True(verified && isMarshall);
                    Assert.Equal(1, Points.Count);
                    Assert.Equal(0.5, Points[0].X, 3);
                    Assert.Equal(3.25, Points[0].Y, 3);
                    Assert.Equal(2, data.Items.Count);
                    Assert.Equal("Control (secs)", data.Columns[0].Text);
                }
            });
        }

        [Fact]
        public void DayFoldersAreAcceptedByNameAndSortedByTheirDateStyle()
        {
            // With true the string is read month-day-year with dashes, with false day-month-year
            // with underscores; an impossible day and month return a fixed fallback date instead
            // of throwing.
            Assert.Equal(new DateTime(2024, 3, 15), Device.DateFromString("03-15-24", true));
            Assert.Equal(new DateTime(2023, 11, 5), Device.DateFromString("05_11_23", false));
            Assert.Equal(new DateTime(2000, 1, 1), Device.DateFromString("32_13_23", false));

            ScriptedComms comms = new ScriptedComms();
            // Only names of three two-digit parts are kept, so IMAGES and the one-digit name are
            // dropped, and nothing after END is read; Index keeps each folder's position among the
            // kept names, so the newest, kept third, has index 2.
            comms.Reply("R_ALLDIRS TESTS-01", "05_11_23", "IMAGES", "01_02_23", "1_2_23", "20_01_24", "END", "09_09_09");
            List<Device.FolderInfo> days;
            Assert.True(new DeviceADR(Device.BRAMEDEXProduct.ADRAuto, comms).ReadDayFolders("TESTS-01", out days, false, Device.SortType.NewestFirst));
            Assert.Equal(new[] { "20_01_24", "05_11_23", "01_02_23" }, days.Select(d => d.Name));
            Assert.Equal(new[] { 2, 0, 1 }, days.Select(d => d.Index));
        }

        [Fact]
        public void PcCopyAndMachineStatisticsDecideTheUpload()
        {
            // Only the one CSV in a day folder under TESTS-01 counts: notes.txt, the december and
            // IMAGES folders and TESTS~1 sit in the tree, yet the counts and checksum below still
            // match.
            string pc = Ui.NewFolder();
            Directory.CreateDirectory(Path.Combine(pc, "TESTS-01", "14_12_26"));
            File.WriteAllText(Path.Combine(pc, "TESTS-01", "14_12_26", "10-00-00.CSV"), "");
            File.WriteAllText(Path.Combine(pc, "TESTS-01", "14_12_26", "notes.txt"), "");
            Directory.CreateDirectory(Path.Combine(pc, "TESTS-01", "december"));
            Directory.CreateDirectory(Path.Combine(pc, "IMAGES", "14_12_26"));
            Directory.CreateDirectory(Path.Combine(pc, "TESTS~1"));
            // The machine folds the same names in another order.
            uint sum = 0;
            // The checksum is folded over the file, day folder and results folder names in that
            // order, each step continuing from the previous sum.
            foreach (string name in new[] { "10-00-00.CSV", "14_12_26", "TESTS-01" })
                sum = CRC.CalcChecksum32(Encoding.ASCII.GetBytes(name), 0, name.Length, sum);

            ScriptedComms comms = new ScriptedComms();
            DeviceADR adr = new DeviceADR(Device.BRAMEDEXProduct.ADRAuto, comms);
            // Once holds one-time answers given before the standing reply; with these error
            // answers queued, the call with true still reaches Match from the standing R_FSINFO 0
            // reply.
            comms.Once["R_FSINFO 1"] = new Queue<string>(new[] { "ERROR 111" });
            comms.Once["R_FSINFO 0"] = new Queue<string>(new[] { "Error 111" });
            comms.Reply("R_FSINFO 0", "1 1 1 " + sum.ToString("X"));
            Assert.Equal(Device.SyncResults.Match, adr.ResultsFolderSyncResult(pc, true));

            // A third field of 2 against the PC's one file gives MoreFilesOnMachine, zeros give
            // MoreFilesOnPC, and equal counts with another checksum give MisMatch.
            comms.Reply("R_FSINFO 0", "1 1 2 " + sum.ToString("X"));
            Assert.Equal(Device.SyncResults.MoreFilesOnMachine, adr.ResultsFolderSyncResult(pc, false));
            comms.Reply("R_FSINFO 0", "1 0 0 " + sum.ToString("X"));
            Assert.Equal(Device.SyncResults.MoreFilesOnPC, adr.ResultsFolderSyncResult(pc, false));
            comms.Reply("R_FSINFO 0", "1 1 1 " + (sum + 1).ToString("X"));
            Assert.Equal(Device.SyncResults.MisMatch, adr.ResultsFolderSyncResult(pc, false));
            // An error reply with false also results in MoreFilesOnMachine.
            comms.Reply("R_FSINFO 0", "Error 30");
            Assert.Equal(Device.SyncResults.MoreFilesOnMachine, adr.ResultsFolderSyncResult(pc, false));
        }
    }
}
