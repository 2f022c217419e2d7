/*
 * Checks the device classes against a ScriptedComms link that returns scripted reply lines and
 * binary blocks for each command string, with no form involved. The tests cover how DeviceDSU and
 * DeviceADR turn data blocks into scaled points, unpack status words, read PID status, fail
 * transfers that are cut off or cannot be written, and report error replies. DeviceDSU scales data
 * and status with the factors from its configuration, so ConfiguredDSU scripts and reads those
 * replies first. Reply sets the lines for a command and Blocks the bytes read after them, and a
 * later Reply for the same command takes the place of the earlier one, as several tests rely on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static BRAMEDEX.BRAMEDEXDefinitions;

namespace BRAMEDEX.Tests
{
    /// <summary>The rules the connection, status and test jobs rest on, checked on the device classes.</summary>
    public class ProtocolRuleTests
    {
        /// <summary>
        /// Scripts the four configuration replies and reads them, failing the test at once if the
        /// DSU rejects them; the scaling reply supplies the factors that later reads multiply raw
        /// counts by.
        /// </summary>
        private static DeviceDSU ConfiguredDSU(ScriptedComms comms)
        {
            comms.Reply("R_VER", "DSU V2.10 B01");
            comms.Reply("R_UNITS", "2");
            comms.Reply("R_SCALING", "0.01 0.001 0.02 0.002");
            comms.Reply("R_TESTINFO", "49 251 32 251");
            DeviceDSU dsu = new DeviceDSU(comms);
            Assert.True(dsu.ReadDeviceConfig());
            return dsu;
        }

        [Fact]
        public void DsuDataBlockGivesLoadThenDisplacementScaledPerFrame()
        {
            ScriptedComms comms = new ScriptedComms();
            DeviceDSU dsu = ConfiguredDSU(comms);
            // Two pairs of raw counts: (load 100, displacement 200), (load -300, displacement 400).
            byte[] block = ScriptedComms.DataBlock(new byte[] { 0, 100, 0, 200, 0xFE, 0xD4, 1, 144 });
            // The count reply gives the block length in bytes, and Blocks holds the bytes read
            // after it; frame 2 is sent as index 1 in the command.
            comms.Reply("R_DATA 1 0", block.Length.ToString());
            comms.Blocks["R_DATA 1 0"] = block;

            // With frame 2's factors, 0.02 for load and 0.002 for displacement, 100 gives 2.0, 200
            // gives 0.4, -300 gives -6.0 and 400 gives 0.8; ReadData returns the number of values
            // written, four here.
            float[] points = new float[502];
            Assert.Equal(4, dsu.ReadData(Frame.Number_2, 0, ref points));
            Assert.Equal(new[] { 2.0f, 0.4f, -6.0f, 0.8f }, points.Take(4).Select(v => (float)Math.Round(v, 3)));

            // Before the scaling has been read, a good block gives no points.
            Assert.Equal(0, new DeviceDSU(comms).ReadData(Frame.Number_2, 0, ref points));
        }

        [Fact]
        public void DataBlocksWithBadCrcHeaderOrLengthGiveNoPoints()
        {
            ScriptedComms comms = new ScriptedComms();
            DeviceADR adr = new DeviceADR(Device.BRAMEDEXProduct.ADRAuto, comms);
            float[] points = new float[100];

            // A good block carries two IEEE floats; ReadData returns 2 and stores them in order.
            byte[] good = ScriptedComms.DataBlock(BitConverter.GetBytes(12.5f).Concat(BitConverter.GetBytes(13.5f)).ToArray());
            comms.Reply("R_DATA 0 0", good.Length.ToString());
            comms.Blocks["R_DATA 0 0"] = good;
            Assert.Equal(2, adr.ReadData(Frame.Number_1, 0, ref points));
            Assert.Equal(13.5f, points[1]);

            // Each damaged copy, one with a flipped bit and one with a changed first byte, yields
            // 0 points.
            byte[] badCrc = (byte[])good.Clone();
            badCrc[3] ^= 0x01;
            comms.Blocks["R_DATA 0 0"] = badCrc;
            Assert.Equal(0, adr.ReadData(Frame.Number_1, 0, ref points));

            byte[] badHeader = (byte[])good.Clone();
            badHeader[0] = 0xAB;
            comms.Blocks["R_DATA 0 0"] = badHeader;
            Assert.Equal(0, adr.ReadData(Frame.Number_1, 0, ref points));

            // Dropping the last three bytes makes the block shorter than its announced length,
            // which returns -1, apart from the 0 given by a whole block that fails its checks.
            comms.Blocks["R_DATA 0 0"] = good.Take(good.Length - 3).ToArray();
            Assert.Equal(-1, adr.ReadData(Frame.Number_1, 0, ref points));
        }

        [Fact]
        public void DsuStatusWordsGiveRunStateStopReasonSamplesAndSensors()
        {
            ScriptedComms comms = new ScriptedComms();
            DeviceDSU dsu = ConfiguredDSU(comms);
            // Two status words, one per frame, then four raw sensor counts; the assertions below
            // fix what each word unpacks to.
            comms.Reply("R_STATUS", "8005 0E0A 100 -200 300 400");
            Device.FrameStatus[] status = { new Device.FrameStatus(), new Device.FrameStatus() };
            // The sensors use all four factors in order: 100 × 0.01 = 1.0, -200 × 0.001 = -0.2,
            // 300 × 0.02 = 6.0, 400 × 0.002 = 0.8.
            float[] sensors = new float[4];

            Assert.True(dsu.ReadStatus(ref status, ref sensors));
            Assert.True(status[0].IsRunning);
            Assert.Equal(5, status[0].SamplesTaken);
            Assert.Equal("No test started yet", status[0].StopReason.Description);
            Assert.False(status[1].IsRunning);
            Assert.Equal("Maximum samples taken", status[1].StopReason.Description);
            Assert.Equal(10, status[1].SamplesTaken);
            Assert.Equal(new[] { 1.0f, -0.2f, 6.0f, 0.8f }, sensors.Select(v => (float)Math.Round(v, 3)));

            // R_SEN returns the same four channels on their own, scaled the same way.
            comms.Reply("R_SEN", "-100 200 -300 400");
            sensors = new float[4];
            Assert.True(dsu.ReadSensorChannels(ref sensors));
            Assert.Equal(new[] { -1.0f, 0.2f, -6.0f, 0.8f }, sensors.Select(v => (float)Math.Round(v, 3)));

            // A scaling reply that converts only partly leaves no factors to read with.
            comms.Reply("R_SCALING", "0.01 0.001 0.02 x");
            Assert.False(dsu.ReadScaling());
            Assert.False(dsu.ReadStatus(ref status, ref sensors));
        }

        [Fact]
        public void AdrStatusFieldsAreUnpacked()
        {
            ScriptedComms comms = new ScriptedComms();
            DeviceADR adr = new DeviceADR(Device.BRAMEDEXProduct.ADRAuto, comms);
            // The assertions below fix what each of the five hex words unpacks to, the last giving
            // the one sensor value.
            comms.Reply("R_STATUS", "00000002 00000020 002A0710 4514FFCE 41480000");
            // Only frame 1 has a status object; the result in slot 0 is cast to ADRFrameStatus to
            // read its ADR-only fields.
            Device.FrameStatus[] status = { new DeviceADR.ADRFrameStatus(), null };
            float[] sensors = new float[1];

            Assert.True(adr.ReadStatus(ref status, ref sensors));
            DeviceADR.ADRFrameStatus s = (DeviceADR.ADRFrameStatus)status[0];
            Assert.True(s.IsRunning);
            Assert.Equal(0x20u, s.ErrorWord);
            Assert.Equal(42, s.SamplesTaken);
            Assert.Equal(7, s.FSMstate);
            Assert.Equal("Stopped by remote user", s.StopReason.Description);
            Assert.Equal(-0.5f, s.PaceErrorPcnt);
            Assert.Equal(20, s.PaceBarFSD);
            Assert.Equal('E', s.DiagCode);
            Assert.False(s.ConfigChanged);
            Assert.Equal(12.5f, sensors[0]);
        }

        [Fact]
        public void PidStatusIsReadFromIeeeWordsWithTheErrorWorkedOut()
        {
            ScriptedComms comms = new ScriptedComms();
            DeviceADRAuto adr = new DeviceADRAuto(comms);
            DeviceADRAuto.PIDStatus pid = new DeviceADRAuto.PIDStatus();
            // Seven words give eight values: Error is not sent but worked out as setpoint minus
            // feedback, here 10 − 8 = 2.
            comms.Reply("R_PIDST", "41200000 41000000 3F800000 42480000 41A00000 40000000 3F000000");
            Assert.True(adr.ReadPIDStatus(ref pid));
            Assert.Equal(new[] { 10f, 8f, 2f, 1f, 50f, 20f, 2f, 0.5f }, new[] { pid.Setpoint, pid.Feedback, pid.Error, pid.ErrorSum, pid.Drive, pid.Position, pid.kp, pid.ki });

            // Six words are too few, and the "G" in the second word fails hex conversion; both
            // make the read fail.
            comms.Reply("R_PIDST", "41200000 41000000 3F800000 42480000 41A00000 40000000");
            Assert.False(adr.ReadPIDStatus(ref pid));
            comms.Reply("R_PIDST", "41200000 4100G000 3F800000 42480000 41A00000 40000000 3F000000");
            Assert.False(adr.ReadPIDStatus(ref pid));
        }

        [Fact]
        public async Task TransfersCutOffOrNotWrittenFail()
        {
            ScriptedComms comms = new ScriptedComms();
            DeviceADR adr = new DeviceADR(Device.BRAMEDEXProduct.ADRAuto, comms);
            List<string> lines;
            comms.Reply("R_FILE PRINT_BUFFER", "Ref,R1", "S/N,1");   // no EOF: the link goes quiet
            Assert.False(adr.ReadFile("PRINT_BUFFER", out lines));
            comms.Reply("R_DEBUG", "log line 1", "log line 2");      // no closing empty line
            // The debug read runs on its own task with a five-second limit, so a read that never
            // returned would fail the test instead of hanging it; it must finish and report false.
            Task<bool> debugRead = Task.Run(() => adr.ReadDebugFile(out lines));
            Assert.Same(debugRead, await Task.WhenAny(debugRead, Task.Delay(5000)));
            Assert.False(await debugRead);

            // A plain file stands where a folder is expected, so no path under it can be written;
            // the upload and the save fail even though the machine sent complete data, while the
            // same save into a real new folder succeeds.
            string notAFolder = Path.Combine(Ui.NewFolder(), "file");
            File.WriteAllText(notAFolder, "");
            comms.Reply("R_FILE PRINT_BUFFER", "Ref,R1", "EOF");
            Assert.False(adr.UploadPrintBuffer(Path.Combine(notAFolder, "print.txt")));
            comms.Reply("R_BINFILE \\T\\D\\F.CSV", "3");
            comms.Blocks["R_BINFILE \\T\\D\\F.CSV"] = new byte[] { 65, 66, 67 };
            Assert.False(adr.SaveFile("\\T\\D\\F.CSV", Path.Combine(notAFolder, "F.CSV")));
            Assert.True(adr.SaveFile("\\T\\D\\F.CSV", Path.Combine(Ui.NewFolder(), "F.CSV")));
        }

        [Fact]
        public void ErrorRepliesFailCommandsAndAreDescribed()
        {
            ScriptedComms comms = new ScriptedComms();
            DeviceADR adr = new DeviceADR(Device.BRAMEDEXProduct.ADRAuto, comms);
            Assert.Equal(-1, adr.GetLastErrorCode());   // no reply yet
            // An "Error 97" reply fails StartTest, is passed back in message as it was sent, and
            // GetLastError wraps it in a description that ends with the code.
            comms.Reply("W_START 0", "Error 97");
            string message = "";
            Assert.False(adr.StartTest(Frame.Number_1, ref message));
            Assert.Equal("Error 97", message);
            Assert.Equal(97, adr.GetLastErrorCode());
            Assert.StartsWith("The Home screen must be displayed", adr.GetLastError());
            Assert.EndsWith("(Error 97).", adr.GetLastError());

            // A DSU refusal reads "Error: ..." and is shown as it came.
            DeviceDSU dsu = new DeviceDSU(comms);
            // The DSU is built on the same scripted link.
            comms.Reply("W_START 0", "Error: DSU menu active");
            Assert.False(dsu.StartTest(Frame.Number_1, ref message));
            Assert.Equal("Error: DSU menu active", dsu.GetLastError());

            // No reply at all.
            comms.Replies.Clear();
            // Replies.Clear removes every scripted reply, so the stop command gets nothing back.
            Assert.False(adr.StopTest(Frame.Number_1, ref message));
            Assert.Equal("No response", adr.GetLastError());
        }
    }
}
