/*
 * Talks to a single-frame, single-sensor testing machine over a text command link. Each operation
 * sends one command (R_STATUS, W_START, R_DATA and so on) and parses the reply fields. Binary data
 * blocks and multi-line listings are read straight from the comms interface inside _commandLock.
 * ReadStatus unpacks hex-encoded words into an ADRFrameStatus, and GetStopReason maps the stop
 * code onto a fixed StopReason table. Result syncing takes two calls in order:
 * ResultsFolderSyncResult fills the machine and local file statistics and classifies how they
 * differ, then CloneTestResults downloads missing files until the local statistics equal the
 * machine's.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.ComponentModel;
using System.Globalization;

namespace BRAMEDEX
{
	public class DeviceADR : Device
	{
        /// <summary>
        /// Display names for sample shapes, held as a static list that other code can read by
        /// index.
        /// </summary>
        public static string[] Shapes = { "Cube", "Cylinder", "Cylinder (tensile)", "Block", "Beam", "Kerb", "Flags", "Brick", "Channel", "Aggregate" };
		/// <summary>
		/// Adds the raw words and decoded sub-fields from the R_STATUS reply to the base frame
		/// status; ReadStatus fills every field here.
		/// </summary>
		public class ADRFrameStatus : FrameStatus
		{
			public uint StatusWord;
			public uint ErrorWord;
			public byte FSMstate;
			public int PaceBarFSD;
			public char DiagCode;
		}
		
		
		/// <summary>
		/// Single-bit masks for ADRFrameStatus.StatusWord; ReadStatus itself tests only
		/// FlagSt_TestInProgress, to set IsRunning.
		/// </summary>
		public const uint FlagSt_ReqStartTest = 0x00000001;
		public const uint FlagSt_TestInProgress = 0x00000002;
		public const uint FlagSt_AutoCycle = 0x00000004;
		public const uint FlagSt_GoingToPumpBase = 0x00000008;
		public const uint FlagSt_ControlActive = 0x00000010;
		public const uint FlagSt_MinPacingLevelReached = 0x00000020;
		public const uint FlagSt_FailureLevelReached = 0x00000040;
		public const uint FlagSt_TareEnabled = 0x00000080;
		public const uint FlagSt_BreakDetectEnable = 0x00000100;
		public const uint FlagSt_IsBreakDetected = 0x00000200;
		public const uint FlagSt_IsPacingPaused = 0x00000400;
		public const uint FlagSt_IsFinalPacerate = 0x00000800;
		public const uint FlagSt_IsSensorOverload = 0x00001000;
		public const uint FlagSt_FrameInUse = 0x00002000;
		public const uint FlagSt_PacingActive = 0x00004000;
		public const uint FlagSt_RemoteStart = 0x00008000;
		public const uint FlagSt_DualPaceHold = 0x00010000;
		public const uint FlagSt_UsingBarcodeScanner = 0x00020000;
		public const uint FlagSt_ManualReference = 0x00040000;
		public const uint FlagSt_ReferenceValidated = 0x00080000;
		public const uint FlagSt_UploadSuppressed = 0x00100000;
        public const uint FlagSt_TestedReference = 0x00200000;
        public const uint FlagSt_RetestingReference = 0x00400000;
        public const uint FlagSt_UnvalidatedStop = 0x00800000;

		/// <summary>
		/// Single-bit masks for ADRFrameStatus.ErrorWord, which ReadStatus stores as parsed from
		/// the second R_STATUS field.
		/// </summary>
		public const uint FlagErr_SDCardMissing = 0x00000001;
		public const uint FlagErr_SDCardCfgReadFault = 0x00000002;
		public const uint FlagErr_SDCard_cfgWriteFault = 0x00000004;
		public const uint FlagErr_Frame_data_corrupt = 0x00000008;
		public const uint FlagErr_CalDataInvalid = 0x00000010;
		public const uint FlagErr_EStop = 0x00000020;
		public const uint FlagErr_Interlock = 0x00000040;
		public const uint FlagErr_Safety = 0x00000080;
		public const uint FlagErr_ProtectionFault = 0x00000100;
		public const uint FlagErr_ControlValve = 0x00000200;
		public const uint FlagErr_SensorLow = 0x00000400;
		public const uint FlagErr_Frame_overload = 0x00000800;
		public const uint FlagErr_SDCardFull = 0x00001000;
		public const uint FlagErr_SDCardAlmostFull = 0x00002000;
		public const uint FlagErr_CommsErr = 0x00004000;
		public const uint FlagErr_SENSOR_READ = 0x00008000;
		public const uint FlagErr_NVM_READ = 0x00010000;
		public const uint FlagErr_NVM_WRITE = 0x00020000;

        public override float MinFirmwareVersion { get { return 0.80f; } }

        public override int MaxSensors { get { return 1; } }
        public override int MaxFrames { get { return 1; } }

        /// <summary>
        /// Sets the data buffer size in points (14400).
        /// </summary>
        public override int MaxPoints
        {
            get { return 120 * 120; } // 120s of data at 120Hz
        }

        /// <summary>
        /// Holds the raw frame-size code from R_TESTINFO, which is an index into FrameSize rather
        /// than a force value; for example, a code of 3 is FRAME_250KN.
        /// </summary>
        public int FrameCapacity { get; protected set; }

        /// <summary>
        /// Ten entries in the same order as FrameSize, so a FrameSize value up to FRAME_ACCTEK500
        /// can index this array directly; NUM_FRAME_SIZES equals its length.
        /// </summary>
        private String[] _frameSizeText = new String[10] { "Undefined", "25KN", "100KN", "250KN", "1500KN", "2000KN", "3000KN",
                                                            "ACCTEK250", "ACCTEK350", "ACCTEK500"};

        /// <summary>
        /// Shared reply buffer for the simple write commands and the version and serial reads, so
        /// each of those calls overwrites it.
        /// </summary>
        private string reply = "";

        public enum TestStd
        {
            BS,
            ASTM
        }

        /// <summary>
        /// Indexed by TestStd: BS gives "BS-EN" and ASTM gives "ASTM".
        /// </summary>
        private static readonly String[] _testStds = new String[2] { "BS-EN", "ASTM" }; 

        public enum FrameSize // keep this in sync with machine firmware - as of firmware V0.70
        {
            FRAME_UNDEFINED,
            FRAME_25KN,
            FRAME_100KN,
            FRAME_250KN,
            FRAME_1500KN,
            FRAME_2000KN,
            FRAME_3000KN,
            FRAME_ACCTEK250,
            FRAME_ACCTEK350,
            FRAME_ACCTEK500,

            NUM_FRAME_SIZES
        }

        public enum FrameType        // keep this in sync with machine firmware - as of firmware V0.70
        {
            UNDETECTED,
            MARSHALL,
            CBR,
            MULTIPLEX // 2x marshall for testing roadstone coating aggregates
        }

        /// <summary>
        /// Each reason's numeric code is the stop-reason byte that ReadStatus takes from the
        /// machine's status field.
        /// </summary>
        public static StopReason STOP_NONE              = new StopReason(0, "Ready");
        public static StopReason STOP_BREAK_DET         = new StopReason(1, "Sample break detected");
        public static StopReason STOP_AT_LIMIT          = new StopReason(2, "Reached test limit");
        public static StopReason STOP_MEM_FULL          = new StopReason(3, "Data acquisition buffer is full");
        public static StopReason STOP_OVERLOAD          = new StopReason(4, "Force overload (frame limit)");
        public static StopReason STOP_VALVE_FAULT       = new StopReason(5, "A control valve fault occurred");
        public static StopReason STOP_ABOVE_CLOSE_TH    = new StopReason(6, "Load > close threshold prior to auto-tare");
        public static StopReason STOP_ABOVE_TARE_LIM    = new StopReason(7, "Load > tare limit prior to auto-tare");
        public static StopReason STOP_SENSOR_READ_ERR   = new StopReason(8, "A sensor read fault occurred");
        public static StopReason STOP_SENSOR_LOW        = new StopReason(9, "Low voltage sensor detected");
        public static StopReason STOP_ESTOP             = new StopReason(10, "E-Stop was pressed");
        public static StopReason STOP_INTERLOCK         = new StopReason(11, "Interlock activated");
        public static StopReason STOP_SAFETY            = new StopReason(12, "Safety input activated");
        public static StopReason STOP_PROTECTION_FAULT  = new StopReason(13, "An input protection fault has occurred");
        public static StopReason STOP_INVALID_TEST      = new StopReason(14, "Invalid test conditions");
        public static StopReason STOP_PID_CONTROL_FAULT = new StopReason(15, "A PID control fault has occurred");
        public static StopReason STOP_USER_REMOTE       = new StopReason(16, "Stopped by remote user");
        public static StopReason STOP_USER              = new StopReason(17, "Stopped by user");
        public static StopReason STOP_HOLD_COMPLETE     = new StopReason(18, "Hold complete");
        public static StopReason STOP_BARCODE_ERROR     = new StopReason(19, "Barcode read error or mismatch");
        public static StopReason STOP_UNKNOWN           = new StopReason(20, "Unknown reason");

        /// <summary>
        /// Array position must equal the StopReason code (0 to 19), because GetStopReason indexes
        /// by code. A new reason has to be appended in code order. STOP_UNKNOWN is not in the array
        /// and stands for any code past the end.
        /// </summary>
        private static readonly StopReason[] reasons = new StopReason[]
                {
                    STOP_NONE,
                    STOP_BREAK_DET,
                    STOP_AT_LIMIT,
                    STOP_MEM_FULL,
                    STOP_OVERLOAD,
                    STOP_VALVE_FAULT,
                    STOP_ABOVE_CLOSE_TH,
                    STOP_ABOVE_TARE_LIM,
                    STOP_SENSOR_READ_ERR,
                    STOP_SENSOR_LOW,
                    STOP_ESTOP,
                    STOP_INTERLOCK,
                    STOP_SAFETY,
                    STOP_PROTECTION_FAULT,
                    STOP_INVALID_TEST,
                    STOP_PID_CONTROL_FAULT,
                    STOP_USER_REMOTE,
                    STOP_USER,
                    STOP_HOLD_COMPLETE,
                    STOP_BARCODE_ERROR
                };


        /// <summary>
        /// _error is used by CloneTestResults to get numeric error codes from failed replies.
        /// </summary>
        public DeviceADR(Device.BRAMEDEXProduct type, CommsInterface commsifc) : base(commsifc)
		{
            Type = type;
            _error = new ErrorADR();
		}


		public override bool StartTest(BRAMEDEXDefinitions.Frame frame, ref string errorMsg)
		{
			// The frame enum goes on the wire as a decimal integer, for example "W_START 0" for
			// the first frame.
			string cmd = "W_START " + ((int)frame).ToString("d");
			return SendCommand(cmd, out errorMsg);
		}

		public override bool StopTest(BRAMEDEXDefinitions.Frame frame, ref string errorMsg)
		{
			string cmd = "W_STOP " + ((int)frame).ToString("d");
			return SendCommand(cmd, out errorMsg);
		}

		public override bool IsMarshallTest(BRAMEDEXDefinitions.Frame frame)
		{
			return false;
		}

		public override bool IsUnassignedTest(BRAMEDEXDefinitions.Frame frame)
		{
			return false;
		}

		public override bool ReadTestInfo()
		{
			string[] reply;
			// The reply must have at least three fields: frame size, pace rate and maximum sample
			// count, in that order.
			bool success = SendCommand("R_TESTINFO", out reply) 
				&& (reply.Length >= 3);
			if (success)
			{
				try
				{
					// Only slot 0 is written, since the device has a single frame.
					FrameTestInfo[0] = new TestInfo();
					FrameTestInfo[0].FrameSize = System.Convert.ToByte(reply[0]);
					FrameTestInfo[0].PaceRate = System.Convert.ToSingle(reply[1]);
					FrameTestInfo[0].MaxSamples = System.Convert.ToUInt16(reply[2]);

					FrameCapacity = FrameTestInfo[0].FrameSize;

					String text;

					// Success now follows R_TESTDESC. When that read fails the description becomes
					// "Read Error" and the method returns false, although the numeric fields are
					// already stored.
					success = SendCommand("R_TESTDESC", out text);
					FrameTestInfo[0].TestDescription = success ? text : "Read Error";
				}
				catch
				{
					success = false;
				}
			}
			return success;
		}

		// ADR only fetches a single load, but subsequently versions support up to 4
		public override bool ReadSensorChannels(ref float[] readings)
		{
			string[] reply = null;
			// At least four reply fields are required, yet only the first MaxSensors (one) are
			// converted. readings must hold at least that many entries.
			bool success = SendCommand("R_SEN", out reply) && (reply.Length >= 4);
			if (success)
			{
				try
				{
					for (int i = 0; i < MaxSensors; i++)
					{
						readings[i] = System.Convert.ToSingle(reply[i]);
					}
				}
				catch (Exception)
				{
					success = false;
				}
			}
			return success;
		}

		public override bool ReadStatus(ref FrameStatus[] frameStatus, ref float[] sensorReadings)
		{
			//	<status> <error> <dur+frmStateR+stopReas> <cfgChangeR+paceErr+paceBar+diagCode> <load>
			string[] reply = null;
			// The cast assumes the caller passed an ADRFrameStatus in slot 0.
			bool success = SendCommand("R_STATUS", out reply) && (reply.Length >= 5);
			ADRFrameStatus frameStat = (ADRFrameStatus)frameStatus[0];
			if (success)
			{
				try
				{
					// All five fields are hexadecimal. A field that does not parse throws, and the
					// catch turns that into a false return with frameStat left partly updated.
					UInt32 statWord		= System.Convert.ToUInt32(reply[0], 16);
					UInt32 errWord		= System.Convert.ToUInt32(reply[1], 16);
					UInt32 statusField	= System.Convert.ToUInt32(reply[2], 16);
					UInt32 sensorField	= System.Convert.ToUInt32(reply[3], 16);
					// The load field carries the raw IEEE-754 bit pattern of a float, not a number
					// in text; for example "41200000" decodes to 10.0.
					float load			= Convert_U32_FP(System.Convert.ToUInt32(reply[4], 16));

					frameStat.StatusWord	= statWord;
					frameStat.IsRunning		= (statWord & FlagSt_TestInProgress) != 0x00000000;

					frameStat.ErrorWord		= errWord;

					// statusField packs the sample count in bits 16 to 31, the state-machine state
					// in bits 8 to 15 and the stop code in bits 0 to 7. For example, 0x01F40311
					// gives 500 samples, state 3 and stop code 17 (STOP_USER).
					frameStat.SamplesTaken	= (ushort)(statusField >> 16);
					frameStat.FSMstate		= (byte) ((statusField >> 8) & 0x000000FF);
					frameStat.StopReason	= GetStopReason((byte)(statusField & 0x000000FF));

					// sensorField packs the config-changed flag in bit 31, the diagnostic
					// character in bits 24 to 30, the pace bar in bits 16 to 23 and a signed pace
					// error in hundredths of a percent in bits 0 to 15. For example, 0xC132FF38
					// gives changed=true, DiagCode 'A' (0x41), PaceBarFSD 50 and PaceErrorPcnt
					// -2.00.
					frameStat.ConfigChanged	= (sensorField & 0x80000000) != 0x00000000;
					// The short cast sign-extends the low 16 bits before the division, so 0xFF38
					// becomes -200 and then -2.00 rather than 652.08.
					frameStat.PaceErrorPcnt = (short) (sensorField & 0x0000FFFF) / 100.0f;

					frameStat.PaceBarFSD	= (int)((sensorField >> 16) & 0x000000FF);
					frameStat.DiagCode		= (char) ((sensorField >> 24) & 0x0000007F);

					sensorReadings[0] = load;
				}
				catch (Exception)
				{
					success = false;
				}
			}
			return success;
		}


		public override bool ReadLatestFilePath(out string path)
		{
			bool success = false;
			path = "";
			// Up to ten attempts. A reply counts only if it contains ".CSV" in any case. The 100
			// ms pause happens only after error 111; other failures retry at once.
			for (int retry = 0; retry < 10; retry++)
			{
				success = SendCommand("R_LATEST", out path) && path.ToUpper().Contains(".CSV");
				if (success)
				{
					break;
				}
				if (GetLastErrorCode() == 111) // file busy - wait and try again
				{
					Thread.Sleep(100);
				}
			}
			return success;
		}

		public override int ReadData(BRAMEDEXDefinitions.Frame frame, int start, ref float[] dataPoints)
		{
			int result = -1;
			// The command and the binary block that follows it are read under one lock, so no
			// other caller holding _commandLock can send a command between them.
			lock (_commandLock)
			{
				int bytes = 0;
				// The command reply gives the byte length of the binary block to read next. A
				// failed command or a zero length returns 0 points.
				if (SendCommand("R_DATA " + ((int)frame).ToString("d") + " " + start.ToString(), out bytes)
					&& (bytes > 0))
				{
					// A short read leaves the result at -1, which lets callers tell a comms
					// failure apart from an empty or rejected block (0).
					if (_commsIfc.ReadBlock(ref _rxBlock, 0, (ushort)bytes) == bytes)
					{
						result = 0;
                        // Block layout: 0xAA 0x55 header, then 4-byte floats, then a big-endian
                        // CRC16 over every byte before it. A block whose length is not a multiple
                        // of 4, or whose header is wrong, returns 0.
                        if (bytes % 4 == 0 && _rxBlock[0] == 0xAA && _rxBlock[1] == 0x55)
                        {
                            ushort localCrc16 = CRC.CalcCRC16(ref _rxBlock, 0, bytes - 2);
                            ushort remoteCrc16 = (ushort)((_rxBlock[bytes - 2] << 8) | _rxBlock[bytes - 1]);

                            if (localCrc16 == remoteCrc16)
                            {
                                // Four bytes of header and CRC are removed before dividing. A
                                // 44-byte block gives (44-4)/4 = 10 points, read from offsets 2 to
                                // 41, with the CRC in bytes 42 and 43. dataPoints must hold that
                                // many entries.
                                result = (bytes - 4) / 4;

                                int i = 2;
                                for (int j = 0; j < result; j++)
                                {
                                    // BitConverter reads in host byte order, so the machine's
                                    // float bytes are taken in that order without swapping.
                                    dataPoints[j] = BitConverter.ToSingle(_rxBlock, i);
                                    i += 4;
                                }
                            }
                        }
					}
				}
				else
				{
					result = 0;
				}
			}

            return result;

		}


		public bool ReadTestResultStats(bool isRefresh, out bool isBusy, out ResultFileStats stats)
		{
			bool success = false;
			isBusy = false;
			uint tfc = 0;
			uint dfc = 0;
			uint dc = 0;
			uint ck = 0;

			// A refresh value of 1 or 0 is passed with R_FSINFO. A good reply has four fields:
			// three decimal counts and a hexadecimal checksum.
			SendCommand("R_FSINFO " + (isRefresh ? "1" : "0"), out CmdReply);
			if (CmdReply != null)
			{
				string[] reply = CmdReply.Split(_replyDelimiters, StringSplitOptions.RemoveEmptyEntries);
				if (reply.Length == 4)
				{
					if (
							UInt32.TryParse(reply[0], out tfc)
						&&	UInt32.TryParse(reply[1], out dfc)
						&&	UInt32.TryParse(reply[2], out dc)
						&&	UInt32.TryParse(reply[3], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ck)
						)
					{
						success = true;
					}
				}
				else if (reply.Length == 2 && reply[0].ToUpper() == "ERROR" && reply[1] == "111")
				{
					isBusy = true;
				}
			}
            // stats is assigned even on failure, holding whatever the TryParse calls left in tfc,
            // dfc, dc and ck, which are zero when nothing parsed.
            stats = new ResultFileStats(tfc, dfc, dc, ck);
			return success;
		}

		
		public override string GetLatestTestFile()
		{
			// Returns the raw reply whether or not the command succeeded, so an error text can
			// come back as the path.
			SendCommand("R_LATEST", out CmdReply);

			return CmdReply;
		}


		public override bool RemoteLockUI(bool bLock)
		{
			return SendCommand("W_LOCKUI " + (bLock ? "1" : "0"), out CmdReply);
		}


        public override SyncResults ResultsFolderSyncResult(string folder, bool bRefresh)
        {
            // This is the default result, including when the first stats read neither succeeds nor
            // reports busy.
            ResultsSyncCode = SyncResults.MoreFilesOnMachine;
            bool busy, success = ReadTestResultStats(bRefresh, out busy, out _resultStatsMachine);
			if (success || busy)
			{
				try
				{
					// Local statistics are gathered once, before any busy polling, and
					// CloneTestResults later builds on this same _resultStatsLocal.
					ReadLocalTestResultStats(folder);
					int startTime = Environment.TickCount;
					// Polls every 100 ms, without a refresh request, for up to 60 s while the
					// machine stays busy. An exception from the local scan or a poll ends with
					// success false.
					while ((!success) && busy)
					{
						if ((Environment.TickCount - startTime) >= 60000)
						{
							break;
						}
						Thread.Sleep(100);
						success = ReadTestResultStats(false, out busy, out _resultStatsMachine);
					}
				}
				catch 
				{
					success = false;
				}

				if (success)
				{
					// Machine-greater is tested before local-greater, so {5,20,300} on the machine
					// against {5,20,290} locally gives MoreFilesOnMachine even if some other local
					// count were larger. MisMatch is left for stats that compare unequal while no
					// count differs in either direction.
					if (ResultStatsMachine == ResultStatsLocal)
					{
						ResultsSyncCode = SyncResults.Match;
					}
					else if (
							(ResultStatsMachine.TestFolderCount > ResultStatsLocal.TestFolderCount)
						||	(ResultStatsMachine.DayFolderCount > ResultStatsLocal.DayFolderCount)
						||	(ResultStatsMachine.DataFileCount > ResultStatsLocal.DataFileCount)
						)
					{
						ResultsSyncCode = SyncResults.MoreFilesOnMachine;
					}
					else if (
							(ResultStatsLocal.TestFolderCount > ResultStatsMachine.TestFolderCount)
						||	(ResultStatsLocal.DayFolderCount > ResultStatsMachine.DayFolderCount)
						||	(ResultStatsLocal.DataFileCount > ResultStatsMachine.DataFileCount)
						)
					{
						ResultsSyncCode = SyncResults.MoreFilesOnPC;
					}
					else
					{
						ResultsSyncCode = SyncResults.MisMatch;
					}
				}
			}


			return ResultsSyncCode;

        }

        public override bool CloneTestResults(string topLevelfolder, bool checkForOrphans, DoWorkEventArgs evArgs)
        {
            bool result = false;
            bool syncComplete = false;
            String errors = "Errors occurred for the following:\n";
            int ecount = 0;
            byte[] filedata;

            // Makes sure the folder ends in a backslash, because child paths below are built by
            // plain concatenation.
            if (topLevelfolder[topLevelfolder.Length - 1] != '\\')
            {
                topLevelfolder += "\\";
            }

            try
            {
                // Orphan lists are rebuilt on each run, filled by the Check... helpers only when
                // checkForOrphans is set.
                OrphanedFileList.Clear();

                List<FolderInfo> testFolderInfoList;
                string currentFolder;

                result = ReadTestFolderInfo(out testFolderInfoList, out currentFolder, false);
                if (result)
                {
                    if (checkForOrphans)
                    {
                        CheckOrphanedTopLevelFolders(topLevelfolder, testFolderInfoList);
                    }

                    // Newest test folders go first, so the most recent results download before the
                    // early stop on matching stats is reached.
                    testFolderInfoList = testFolderInfoList.OrderByDescending(fi => fi.Timestamp).ToList();
 
                    for (int t = 0; t < testFolderInfoList.Count; t++)
                    {
                        String tf = testFolderInfoList[t].Name;
                        String tfpath = topLevelfolder + tf;
                        // Names that come from the machine are resolved before use; one that
                        // resolves outside its parent folder, such as "..\x", is skipped.
                        if (!IsInsideFolder(topLevelfolder, tfpath))
                        {
                            continue;
                        }
                        if (!Directory.Exists(tfpath))
                        {
                            Directory.CreateDirectory(tfpath);
                            // Only newly created folders and files are counted here. Ones already
                            // on disk were counted by ReadLocalTestResultStats, so the equality
                            // check depends on ResultsFolderSyncResult having run first.
                            _resultStatsLocal.UpdateCount(ResultFileStats.CountType.TestFolders, tf);
                            syncComplete = _resultStatsLocal == _resultStatsMachine;
                            if (syncComplete) break;
                        }

                        List<FolderInfo> dayFolderList;
                        // Its success value is overwritten later without being checked; the loop
                        // below uses dayFolderList directly.
                        result = ReadDayFolders(tf, out dayFolderList, false, SortType.None);

                        if (checkForOrphans)
                        {
                            CheckOrphanedDayFolders(tfpath, dayFolderList);
                        }

                        for (int d = 0; d < dayFolderList.Count; d++)
                        {
                            FolderInfo v = dayFolderList[d];
                            String tdpath = tfpath + "\\" + v.Name;
                            if (!IsInsideFolder(tfpath, tdpath))
                            {
                                continue;
                            }
                            if (!Directory.Exists(tdpath))
                            {
                                Directory.CreateDirectory(tdpath);
                                _resultStatsLocal.UpdateCount(ResultFileStats.CountType.DayFolders, v.Name);
                                syncComplete = _resultStatsLocal == _resultStatsMachine;
                                if (syncComplete) break;
                            }

                            List<String> fileList;
                            // The file list is requested by day-folder index d, so dayFolderList
                            // must stay in the order returned (SortType.None) for the index to
                            // point at the same folder.
                            if (ReadFilelist(tf, d, out fileList))
                            {
                                if (checkForOrphans)
                                {
                                    CheckOrphanedDataFiles(tdpath, fileList);
                                }

                                for (int f = 0; f < fileList.Count; f++)
                                {
                                    String lf = tdpath + "\\" + fileList[f];
                                    // Files that already exist locally are skipped, so a later run
                                    // fetches only what is missing.
                                    if (IsInsideFolder(tdpath, lf) && !File.Exists(lf))
                                    {
                                        String df = String.Format("/{0}/{1}/{2}", tf, v.Name, fileList[f]);
                                        if (ReadFile(df, out filedata))
                                        {
                                            File.WriteAllBytes(lf, filedata);
                                            _resultStatsLocal.UpdateCount(ResultFileStats.CountType.DataFiles, fileList[f]);
                                            syncComplete = _resultStatsLocal == _resultStatsMachine;
                                            if (syncComplete) break;
                                        }
                                        else
                                        {
                                            // Codes 31 and 32 are logged and skipped, while any
                                            // other failure aborts the whole upload. Only code 31
                                            // writes a "Load Error" placeholder file, which keeps
                                            // later runs from trying that file again.
                                            int code = this._error.GetCode(this.CmdReply);
                                            if (code == 32 || code == 31) // Error 32 - load error /  Error 31 - No data file
                                            {
                                                errors += df;

                                                if (code == 32)
                                                {
                                                    errors += " (zero size)\n";
                                                }
                                                else
                                                {
                                                    byte[] errbuf = System.Text.Encoding.ASCII.GetBytes("Load Error\r\n");
                                                    File.WriteAllBytes(lf, errbuf);
                                                    errors += " (load error)\n";
                                                }

                                                ecount++;

                                                // The 51st logged error aborts, and the exception
                                                // carries the full error list.
                                                if (ecount > 50)
                                                {
                                                    throw new Exception(errors + ">50 errors - file uploading halted\n");
                                                }
                                            }
                                            else
                                            {
                                                throw new Exception("Error uploading " + df + "\n\nReason:\n" + this.GetLastError());
                                            }
                                        }
                                    }
                                    // evArgs.Argument must be the running BackgroundWorker.
                                    // Cancellation is checked after each file, including skipped
                                    // ones.
                                    if ((evArgs.Argument as BackgroundWorker).CancellationPending)
                                    {
                                        throw new Exception("Upload cancelled");
                                    }
                                }
                            }
                            else
                            {
                                result = true; // empty day folder
                            }

                            if (syncComplete) break;

                            // Day-level progress is reported as a positive percentage and
                            // test-folder progress as a negative one, so the receiver can tell
                            // them apart. For example, d=3 of 12 gives 25, and t=1 of 4 gives -25.
                            int percent = (d * 100) / dayFolderList.Count;
                            (evArgs.Argument as BackgroundWorker).ReportProgress(percent);
                        }

                        if (syncComplete) break;

                        int subpercent = -((t * 100) / testFolderInfoList.Count);
                        (evArgs.Argument as BackgroundWorker).ReportProgress(subpercent);                      
                    }
                }
            }
            catch (Exception e)
            {
                CmdReply = e.Message;
                result = false;
            }

            if (result)
            {
                // On success the result is an empty string, or the list of skipped files if any
                // were logged.
                evArgs.Result = (ecount == 0 ? "" : errors);
            }
            else
            {
                evArgs.Result = GetLastError();
            }
            return result;
        }

        /// <summary>
        /// The trailing separator stops "C:\Res" from matching "C:\Results2". The match ignores
        /// case, as Windows paths do.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // GetFullPath resolves "." and ".." segments before the prefix test, so a path only
            // counts as inside once it has been resolved.
            string fullBase = Path.GetFullPath(baseFolder);
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                fullBase += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Adds to the orphan list every local file in the day folder whose name does not appear in
        /// the machine list. The match is by file name only and is case-sensitive.
        /// </summary>
        private void CheckOrphanedDataFiles(string dayFolderPath, List<string> fileList)
        {
            string[] filesOnPC = Directory.GetFiles(dayFolderPath);

            foreach (String filePath in filesOnPC)
            {
                String filename = Path.GetFileName(filePath);
                bool gotit = false;
                foreach (String fileOnMachine in fileList)
                {
                    if (filename == Path.GetFileName(fileOnMachine))
                    {
                        gotit = true;
                        break;
                    }
                }
                if (!gotit)
                {
                    OrphanedFileList.Add(filePath);
                }
            }
        }

        /// <summary>
        /// Test-folder names are compared case-insensitively, unlike day folders and files, and the
        /// full local path is recorded for each orphan.
        /// </summary>
        private void CheckOrphanedTopLevelFolders(string topLevelfolder, List<FolderInfo> testFolderInfoList)
        {
            String[] folders = Directory.GetDirectories(topLevelfolder);

            foreach (String folder in folders)
            {
                String filename = Path.GetFileName(folder);
                // GetFileName returns an empty string for a path ending in a separator; the whole
                // path is used then.
                if (filename == "") filename = folder;
                bool gotit = false;
                foreach (FolderInfo testFolder in testFolderInfoList)
                {
                    if (filename.ToUpper() == testFolder.Name.ToUpper())
                    {
                        gotit = true;
                        break;
                    }
                }
                if (!gotit)
                {
                    OrphanedFileList.Add(folder);
                }
            }
        }

        /// <summary>
        /// Day-folder names are matched exactly, case included. An orphan is recorded as the
        /// test-folder path joined with its name.
        /// </summary>
        private void CheckOrphanedDayFolders(string testFolderPath, List<FolderInfo> dayFolderList )
        {
            String[] folders = Directory.GetDirectories(testFolderPath);

            foreach (String folder in folders)
            {
                String filename = Path.GetFileName(folder);
                if (filename == "") filename = folder;
                bool gotit = false;
                foreach (FolderInfo dayFolder in dayFolderList)
                {
                    if (filename == dayFolder.Name)
                    {
                        gotit = true;
                        break;
                    }
                }
                if (!gotit)
                {
                    OrphanedFileList.Add(testFolderPath + "\\" + filename);
                }
            }
        }


        public override bool ReadTestFolderInfo(out List<FolderInfo> folders, out string activeFolder, bool bRefresh)
        {
            bool result = false;
            string activeFolderName = "";

            lock (_commandLock)
            {
                String reply;
                if (SendCommand("R_TESTDIRALL", out reply, 1000) && reply != null)
                {
                    List<FolderInfo> tempFolders = new List<FolderInfo>();
                    // The first non-empty line of the reply is the active folder's name; the
                    // folder lines follow it.
                    if (tempFolders.Count == 0 && reply != "")
                    {
                        activeFolderName = reply;
                        reply = _commsIfc.ReadLine();
                    }

                    // The listing ends at a null line, an empty line or "END". Lines containing
                    // IMAGES or '~' are ignored, the same filter ReadLocalTestResultStats applies.
                    while (reply != null && reply != "" && reply != "END")
                    {
                        String upperReply = reply.ToUpper();
                        if (!(upperReply.Contains("IMAGES") || upperReply.Contains('~')))   
                        {
                            String[] folderInfo = reply.Split(new char[] { ' ' });
                            // Expected line form: "name D-M-Y h-m-s", with a two-digit year that
                            // becomes 2000+Y.
                            if (folderInfo.Length == 3) // must do this check otherwise we could get zero-length folder info
                            {
                                FolderInfo info = new FolderInfo();
                                info.Name = folderInfo[0];
                                try
                                {
                                    String[] date = folderInfo[1].Split(new char[] { '-' });
                                    int D = Convert.ToInt32(date[0]);
                                    int M = Convert.ToInt32(date[1]);
                                    int Y = Convert.ToInt32(date[2]);

                                    String[] time = folderInfo[2].Split(new char[] { '-' });
                                    int h = Convert.ToInt32(time[0]);
                                    int m = Convert.ToInt32(time[1]);
                                    int s = Convert.ToInt32(time[2]);

                                    info.Timestamp = new DateTime(2000 + Y, M, D, h, m, s);
                                }
                                catch
                                {
                                    // A date or time that does not parse gives the fallback
                                    // timestamp at the start of 2000, which sorts that folder last
                                    // in CloneTestResults.
                                    info.Timestamp = new DateTime(2000, 1, 1, 0, 0, 0);
                                }
                                tempFolders.Add(info);
                            }
                        }
                        reply = _commsIfc.ReadLine();
                    }

                    folders = tempFolders;
                    result = true;
                }
                else
                {
                    folders = null;
                }
            }
            activeFolder = activeFolderName;
            return result;
        }

        public override bool DeleteData(String filename) // takes the type F/YY/doy/hhmmss
        {
            // Success requires both the command and an "OK" somewhere in its reply.
            bool result = SendCommand("W_DELETE " + filename, out CmdReply, 10000);
            if (result && !CmdReply.Contains("OK"))
            {
                result = false;
            }
            return result;
        }


		public override bool SaveFile(String srcPath, String destPath)
		{
			byte[] data = null;
			bool success = false;
			// Three read attempts. The 100 ms pause happens only after error 100, and the
			// destination folder is created if needed before writing.
			for (int retry = 0; retry < 3; retry++)
			{
				success = ReadFile(srcPath, out data);
				if (success)
				{
					break;
				}
				if (GetLastErrorCode() == 100) // file busy - wait and try again
				{
					Thread.Sleep(100);
				}
			}
			if (success)
			{
				try
				{
					String dirName = Path.GetDirectoryName(destPath);
					if (!Directory.Exists(dirName))
					{
						Directory.CreateDirectory(dirName);
					}
					File.WriteAllBytes(destPath, data);
				}
				catch (Exception e)
				{
					CmdReply = e.Message;
					success = false;
				}
			}
			return success;
		}


		public bool UploadPrintBuffer(String destPath)
		{
			List<String> data = null;
			bool success = false;
			// Three attempts with no delay between them. The listing is written as text lines,
			// replacing any existing file.
			for (int retry = 0; retry < 3; retry++)
			{
				success = ReadFile("PRINT_BUFFER", out data);
				if (success)
				{
					break;
				}
			}
			if (success)
			{
				try
				{
					File.WriteAllLines(destPath, data);
				}
				catch (Exception e)
				{
					CmdReply = e.Message;
					success = false;
				}
			}
			return success;
		}


        public String GetDisplayedError() // only available for instruments with displays
        {
            String reply;
            if (!SendCommand("R_HOMERR", out reply))
            {
                // Returns this placeholder text instead of failing.
                reply = "<Read Error>";
            }
            return reply;
        }
        

		public String ReadWatchdogStats()
		{
			String result = "Thread       Min    Lo    Hi   Max   Now\n"
							+ "----------------------------------------";
			String reply = "";
			// Asks for up to 20 levels and stops at the first reply containing "ERROR". Levels
			// whose command fails are skipped, and the rest are still tried.
			for (int l = 0; l < 20; l++)
			{
				if (SendCommand("R_WDOG " + l.ToString(), out reply))
				{
					if (reply.ToUpper().Contains("ERROR"))
					{
						break;
					}
					result += Environment.NewLine + reply;
				}
			}

			return result;
		}


		public bool ClearWatchdogStats(int level)
		{
			// These write commands count as successful only when the shared reply is exactly "OK".
			SendCommand("W_WDOGRST " + level.ToString(), out reply);

			return reply == "OK";
		}


		public bool LoadCalibrationFromSDCard()
		{
			SendCommand("W_LOADSDCAL", out reply);

			return reply == "OK";
		}


		public bool DFUMode()
		{
			SendCommand("W_DFU", out reply);

			return reply == "OK";
		}


		public String ClearSettings(String passcode) // no result code - restarts
		{
			// Returns the raw reply, which may be empty or an error text.
			SendCommand("W_RESET " + passcode, out reply, 5000);

			return reply;
		}
		


		public bool ReadDebugFile(out List<String> contents)
		{
			bool success = false;
			// The lock keeps the follow-on lines read from the interface together with the R_DEBUG
			// command that started them.
			lock (_commandLock)
			{
				String reply;
				if (SendCommand("R_DEBUG", out reply))
				{
					List<String> lines = new List<string>();
					// The debug dump ends at the first empty line; no line at all (null) is a
					// failure.
					while (reply != null && reply != "")
					{
						lines.Add(reply);
						reply = _commsIfc.ReadLine();
					}
					contents = lines;
					success = (reply != null);
					if (!success)
						CmdReply = _commsIfc.GetLastError();
				}
				else
				{
					contents = null;
				}
			}
			return success;
		}


		public override StopReason GetStopReason(byte reasonCode)
		{
            // Codes 0 to 19 index the table. Any code from 20 upward, past the end of reasons,
            // gives STOP_UNKNOWN.
            if (reasonCode >= reasons.Length)
			{
				return STOP_UNKNOWN;
			}
			return reasons[reasonCode];
		}


		/// <summary>
		/// Reinterprets the 32 bits as a float without numeric conversion; 0x3F800000 gives 1.0.
		/// </summary>
		protected float Convert_U32_FP(uint u32)
		{
			byte[] u8 = BitConverter.GetBytes(u32);
			return BitConverter.ToSingle(u8, 0);
		}


		public override string GetFrameType(BRAMEDEXDefinitions.Frame frame)
		{
			return "";
		}

		public override String GetTestType(BRAMEDEXDefinitions.Frame frame)
		{
			return "";
		}

		public override String GetTestStd(BRAMEDEXDefinitions.Frame frame)
		{
			return "";
		}

		protected override bool ReadSerialNumber()
		{
			// Always returns true, and SerialNumber stays empty unless the read succeeds.
			// FirmwareVersion must already be set by ReadFirmwareVersion for the version check to
			// work.
			bool success = true;
			SerialNumber = "";
			//except for potential default serial number when not found in cal data
			//returns READ_ERROR if cal data SN not set - only later revisions have this
			if (FirmwareVersion > 0.72f)
			{
				if (SendCommand("R_MACHSN", out reply))
				{
					SerialNumber = reply;
				}
			}
			return success;
		}

		protected override bool ReadFirmwareVersion()
		{
			// Both fields are reset first, so a failed or unparsable reply leaves version 0.
			FirmwareVersion = 0;
			FirmwareVersionString = "0";
			bool success = SendCommand("R_VER", out reply);
			if (success && !String.IsNullOrEmpty(reply))
			{
				char[] delimiters = new char[] { ' ' };
				try
				{
					String[] array = reply.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
					if (array.Length >= 2)
					{
						// The second token must start with 'V'. The number is the text between 'V'
						// and the last dot, so "V0.81.3" gives 0.81. A parse failure keeps version
						// 0 while the method still returns the command's success.
						if (array[1][0] == 'V')
						{
							int dotIndex = array[1].LastIndexOf('.');
							String verString = array[1].Substring(1, dotIndex - 1);
							FirmwareVersion = Convert.ToSingle(verString);
							FirmwareVersionString = reply;
						}
					}
				}
				catch
				{
				}
			}

			return success;
		}


		protected override bool ReadActiveTestFolder()
		{
			bool success = SendCommand("R_TESTDIR", out reply);
			// An empty folder name marks a failed read.
			ActiveTestFolder = success ? reply : "";
			return success;
		}


		private void ReadLocalTestResultStats(string folder)
		{
			// Counts local entries with name rules close to the machine's layout, so the counts
			// can be compared with the machine's statistics. Names are upper-cased before they are
			// counted.
			_resultStatsLocal.Clear();
			string[] testFolders = Directory.GetDirectories(folder);

			if (testFolders.Length > 0)
			{
				foreach (String tfPath in testFolders)
				{
					String tfName = Path.GetFileName(tfPath).ToUpper();
					// Test folders with names longer than 8 characters, named IMAGES or containing
					// '~' are left out, as ReadTestFolderInfo leaves them out of the machine
					// listing.
					if (tfName.Length > 8 || tfName == "IMAGES" || tfName.Contains('~'))
						continue;

					_resultStatsLocal.UpdateCount(ResultFileStats.CountType.TestFolders, tfName);

					String[] folders = Directory.GetDirectories(tfPath);

					foreach (String path in folders)
					{
						tfName = Path.GetFileName(path).ToUpper();
						if (tfName.Length != 8)
						{
							continue;
						}
						// A day folder needs an 8-character name with '_' at positions 2 and 5, or
						// '-' at both, in the form xx_xx_xx or xx-xx-xx. A mixed pair is rejected.
						if ((tfName[2] != '_' || tfName[5] != '_') 
							&& (tfName[2] != '-' || tfName[5] != '-'))
						{
							continue;
						}

						_resultStatsLocal.UpdateCount(ResultFileStats.CountType.DayFolders, tfName);

						String[] files = Directory.GetFiles(path);

						foreach (String file in files)
						{
							String fileName = Path.GetFileName(file).ToUpper();
							// Only 12-character file names with '-' at positions 2 and 5 count as
							// data files.
							if (fileName.Length != 12)
							{
								continue;
							}
							if (fileName[2] != '-' || fileName[5] != '-')
							{
								continue;
							}

							_resultStatsLocal.UpdateCount(ResultFileStats.CountType.DataFiles, fileName);
						}
					}
				}
			}
 
		}
    }
}
