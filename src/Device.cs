using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using static BRAMEDEX.BRAMEDEXDefinitions;

namespace BRAMEDEX
{
    /// <summary>
    /// Device class describes the attributes and services of a remote data acquisition device
    /// employing a common BRAMEDEX communications protocol.
    /// 
    /// Specific device type classes are derived from Device.
    /// </summary>
    public abstract class Device
    {
        /// <summary>
        /// The three supported devices
        /// </summary>
        public enum BRAMEDEXProduct
        {
            ADRAuto = 0,
            ADRTouch = 1,
            DSU = 2
        }

        /// <summary>
        /// Stop reason code and its description.
        /// </summary>
        public class StopReason
        {
            /// <summary>
            /// Returns the integer code
            /// </summary>
            public byte Reason { get; private set; }

            /// <summary>
            /// Returns the description
            /// </summary>
            public string Description { get; private set; }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="code">Intger code</param>
            /// <param name="text">Descriptive string corresponding to code</param>
            public StopReason(byte code, string text)
            {
                Reason = code;
                Description = text;
            }

            public static byte MaxReasons { get; }
        }

        /// <summary>
        /// Totals of test folders, day folders and data files, plus a checksum over their names.
        /// Two instances are equal only when all four fields match, which lets a local tree be
        /// compared with the device's tree.
        /// </summary>
        public struct ResultFileStats : IEquatable<ResultFileStats>
        {
            public enum CountType : int
            {
                TestFolders = 0,
                DayFolders = TestFolders + 1,
                DataFiles = DayFolders + 1
            }
            public uint TestFolderCount { get; private set; }
            public uint DayFolderCount { get; private set; }
            public uint DataFileCount { get; private set; }
            public uint Checksum { get; private set; }

            public ResultFileStats(uint testFolders, uint dayFolders, uint dataFiles, uint checksum)
            {
                TestFolderCount = testFolders;
                DayFolderCount = dayFolders;
                DataFileCount = dataFiles;
                Checksum = checksum;
            }
            /// <summary>
            /// Boxes both values and hands them to the object Equals override, so the typed and
            /// untyped comparisons always agree.
            /// </summary>
            public bool Equals(ResultFileStats other)
            {
                return Equals(other, this);
            }

            public override bool Equals(object obj)
            {
                if (obj == null || GetType() != obj.GetType())
                    return false;
                ResultFileStats fs = (ResultFileStats)obj;
                return (fs.TestFolderCount == TestFolderCount && fs.DayFolderCount == DayFolderCount &&
                    fs.DataFileCount == DataFileCount && fs.Checksum == Checksum);
            }

            public static bool operator ==(ResultFileStats x, ResultFileStats y)
            {
                return x.Equals(y);
            }

            public static bool operator !=(ResultFileStats x, ResultFileStats y)
            {
                return !(x.Equals(y));
            }

            public override int GetHashCode()
            {
                // The four counts are added as uint and may wrap round. That only affects the
                // hash, never equality, so stats that are equal always hash the same.
                return (TestFolderCount + DayFolderCount + DataFileCount + Checksum).GetHashCode();
            }

            public void Clear()
            {
                TestFolderCount = 0;
                DayFolderCount = 0;
                DataFileCount = 0;
                Checksum = 0;
            }

            /// <summary>
            /// Bumps the counter for the given kind of entry, then folds the name into the running
            /// checksum. An unknown CountType leaves every count alone but still changes the
            /// checksum.
            /// </summary>
            public void UpdateCount(CountType count, string filename)
            {
                switch (count)
                {
                    case CountType.TestFolders:
                        TestFolderCount++;
                        break;
                    case CountType.DayFolders:
                        DayFolderCount++;
                        break;
                    case CountType.DataFiles:
                        DataFileCount++;
                        break;
                    default:
                        break;
                }
                // Upper-casing the name first makes the checksum ignore case, so "test1.csv" and
                // "TEST1.CSV" add the same amount and local and machine totals can be compared.
                byte[] chars = Encoding.ASCII.GetBytes(filename.ToUpper());
                // The CRC covers filename.Length bytes. ASCII encoding gives one byte per char, so
                // the byte count matches the string length and the checksum carries forward from
                // the previous Checksum value.
                Checksum = CRC.CalcChecksum32(chars, 0, filename.Length, Checksum);
            }
        };

        /// <summary>
        /// The product type. Set by derived class constructor.
        /// </summary>
        public BRAMEDEXProduct Type { get; protected set; }

        /// <summary>
        /// Firmware version as a string. Set by ReadFirmwareVersion(). e.g. "2.10".
        /// </summary>
        public string FirmwareVersionString { get; protected set; }

        /// <summary>
        /// Firmware version as a float. Set by ReadFirmwareVersion().
        /// </summary>
        public float FirmwareVersion { get; protected set; }

        /// <summary>
        /// Measurement units setting.
        /// </summary>
        public Units.Setting CurrentUnits { get; protected set; }

        /// <summary>
        /// Serial number as a string. Set by ReadSerialNumber().
        /// </summary>
        public string SerialNumber { get; protected set; }

        /// <summary>
        /// Currently selected test folder.
        /// </summary>
        public string ActiveTestFolder { get; protected set; }

        /// <summary>
        /// Test information accessed by test frame number. Set by ReadTestInfo().
        /// </summary>
        protected TestInfo[] FrameTestInfo = new TestInfo[MAX_FRAMES];

        /// <summary>
        /// Status of a test frame.
        /// </summary>
        public class FrameStatus
        {
            /// <summary>
            /// True while a test is running.
            /// </summary>
            public bool IsRunning;
            /// <summary>
            /// Reason for most recent test end.
            /// </summary>
            public StopReason StopReason;
            /// <summary>
            /// Points taken so far.
            /// </summary>
            public ushort SamplesTaken;
            /// <summary>
            /// Points to be taken.
            /// </summary>
            public ushort SamplesToTake;
            /// <summary>
            /// Percent error from expected time witnessed at time of last point taken.
            /// </summary>
            public float PaceErrorPcnt;
            /// <summary>
            /// True if the test parameters are changed after the data in the frame was acquired.
            /// </summary>
            public bool ConfigChanged;

            /// <summary>
            /// Test type and file extension in effect when data was last acquired.
            /// <p>
            /// 0 - undefined, forces test file type to be the current test's file type
            /// </p>
            /// <p>
            /// 1 - neither Auto CBR nor ASTM extension is specified in the file header but CBR will be calculated for inclusion in the file summary
            /// </p>
            /// <p>
            /// 2 - the Auto CBR extension is specified in the file header and CBR will be calculated for inclusion in the file summary
            /// </p>
            /// <p>
            /// 3 - the ASTM extension is specified in the file header and CBR will not be calculated
            /// </p>
            /// </summary>
            public byte AutoCBRtestInfo;
        };

        public string CmdReply;

        protected CommsInterface _commsIfc;
        protected object _commandLock; // prevent errant simultaneous communications

        protected char[] _replyDelimiters; // some commands use a space, some a semicolon

        public SyncResults ResultsSyncCode { get; protected set; } = SyncResults.MoreFilesOnMachine;
        public List<string> OrphanedFileList { get; protected set; } = new List<string>(1000);
        public abstract float MinFirmwareVersion { get; }
        protected byte[] _rxBlock;
        protected float[] _sensorReadings; // latest values
        protected ResultFileStats _resultStatsLocal;
        protected ResultFileStats _resultStatsMachine;
        protected Error _error;
        public ResultFileStats ResultStatsLocal
        {
            get
            {
                return _resultStatsLocal;
            }
        }

        public ResultFileStats ResultStatsMachine
        {
            get
            {
                return _resultStatsMachine;
            }
        }
        public abstract int MaxSensors { get; }
        public abstract int MaxFrames { get; }
        public abstract int MaxPoints { get; }

        public Device(CommsInterface ifc)
        {
            _commsIfc = ifc;
            _commandLock = new object();
            // Replies are split on spaces and carriage returns. SendCommand with a token array
            // uses these, and a derived class may replace them for semicolon-separated replies.
            _replyDelimiters = new char[] { ' ', '\r' };
            // Fixed 2048-byte receive buffer, shared by every operation on this device.
            _rxBlock = new byte[2048];
            // A virtual call made from the base constructor. It sees the derived class's
            // MaxSensors before the derived constructor body has run, so that property must not
            // depend on fields the derived constructor sets.
            _sensorReadings = new float[MaxSensors];
        }
        public virtual bool ReadDeviceConfig()
        {
            // The reads short-circuit in this order. The first failure stops the rest, so later
            // properties keep their old values.
            return ReadFirmwareVersion() && ReadSerialNumber() && ReadUnits() && ReadScaling() && 
                            ReadTestInfo() && ReadActiveTestFolder();
        }

        protected bool ReadUnits()
        {
            string[] tokens;

            bool result = SendCommand("R_UNITS", out tokens);
            if (result)
                switch (tokens[0][0])
                {
                    case '0':
                        CurrentUnits = Units.Setting.Metric;
                        break;
                    case '1':
                        CurrentUnits = Units.Setting.Imperial;
                        break;
                    case '2':
                        CurrentUnits = Units.Setting.SI;
                        break;
                    default:
                        result = false;
                        break;
                }
            return result;
        }

        public virtual bool ReadScaling() { return true; }

        public abstract bool ReadTestInfo();

        public abstract bool ReadSensorChannels(ref float[] sensorReadings);

        public abstract bool ReadStatus(ref FrameStatus[] frameStatus, ref float[] sensorReadings);

        public float GetTestPaceRate(Frame frame)
        {
            // The frame enum value is used straight as an index into FrameTestInfo, which has two
            // entries. ReadTestInfo must have filled that slot first, or this line throws on a
            // null entry.
            return FrameTestInfo[(int)frame].PaceRate; 
        }

        public string GetTestDescription(Frame frame)
        {
            return FrameTestInfo[(int)frame].TestDescription;
        }

        public abstract Device.StopReason GetStopReason(byte reason);

        public abstract int ReadData(Frame frame, int start, ref float[] dataPoints);

        public abstract string GetFrameType(Frame frame);
        public abstract string GetTestType(Frame frame);
        public abstract string GetTestStd(Frame frame);
        public abstract bool IsUnassignedTest(Frame frame);
        public abstract bool IsMarshallTest(Frame frame);

        public virtual bool ReadLatestFilePath(out string path)
        {
            path = "";
            return false;
        }

        /// <summary>
        /// Base behaviour for a device with one results folder. It returns the single TESTS folder
        /// with a fixed timestamp and never talks to the device.
        /// </summary>
        public virtual bool ReadTestFolderInfo(out List<FolderInfo> folders, out string activeFolder, 
            bool bRefresh)
        {
            // simple device: TEST folder only
            folders = new List<FolderInfo>();
            FolderInfo fi = new FolderInfo();
            fi.Name = "TESTS";
            fi.Timestamp = new DateTime(2000, 1, 1, 0, 0, 0);
            folders.Add(fi);
            activeFolder = "TESTS";
            return true;
        }

        public bool ReadDayFolders(string topLevelFolder, out List<BRAMEDEX.Device.FolderInfo> dirs, bool bRefresh,
            BRAMEDEX.Device.SortType folderSort)
        {
            // The outer lock and the lock inside SendCommand use the same object. Monitor locks
            // are re-entrant, so nesting them is allowed, and the whole multi-line listing is read
            // without another command cutting in.
            bool result = false; // assume failure
            FolderInfo item;
            item.Timestamp = DateTime.Now;
            string reply;
            int index = 0;

            lock (_commandLock)
            {
                // network calls require a fairly long timeout (1 s)
                string cmd = (Type == BRAMEDEXProduct.DSU) ? "R_ALLDIRS" : "R_ALLDIRS " + topLevelFolder;
                bool isUS = false;
                // One second timeout for this command only. SendCommand restores the previous
                // timeout afterwards.
                if (SendCommand(cmd, out reply, 1000) && reply != null)
                {
                    List<FolderInfo> dayFolders = new List<FolderInfo>();
                    char[] splits = { '-', '_' };

                    // The date style is worked out once, from the first reply line. An 8-character
                    // name with '-' at index 2, such as "03-15-24", is taken as US month-day-year.
                    // Otherwise the underscore style is assumed for every folder.
                    if (dayFolders.Count == 0 && reply != "")
                        isUS = (reply != null && reply.Length == 8 && reply[2] == '-'); // day folder

                    // The listing ends at an empty line, at "END", or when ReadLine returns null.
                    // The first line comes from the command reply itself.
                    while (reply != null && (reply != "" && reply != "END"))
                    {
                        string[] tokens = reply.Split(splits);

                        // accept day folder
                        if (reply.Length == 8 && tokens.Length == 3)
                        {
                            item.Name = reply;
                            item.Index = index++;
                            dayFolders.Add(item);
                        }
                        reply = _commsIfc.ReadLine();
                    }

                    if (folderSort != SortType.None)
                    {
                        // Sorting goes by the parsed date, not by name, so "12-31-23" comes before
                        // "01-02-24". Names that fail to parse all become 1 Jan 2000 and sort
                        // together as the oldest.
                        dayFolders.Sort(delegate (FolderInfo x, FolderInfo y)
                        {
                            DateTime dx = DateFromString(x.Name, isUS);
                            DateTime dy = DateFromString(y.Name, isUS);
                            int cmp = (dx < dy) ? -1 : (dx > dy) ? 1 : 0;
                            if (folderSort == SortType.NewestFirst)
                                return -cmp;
                            else // default is OldestFirst
                                return cmp;
                        });
                    }
                    dirs = dayFolders;
                    result = true;
                }
                else
                    dirs = null;
            }
            return result;
        }



        /// <summary>
        /// The source data file used when results were last acquired.
        /// </summary>
        /// <returns></returns>
        public virtual string GetLatestTestFile()
        {
            return "";
        }

        /// <summary>
        /// Read list of data files in a particular results folder from remote device.
        /// </summary>
        /// <param name="testFolder">The results folder in which to look (device dependent).</param>
        /// <param name="dayFolderIdx">The index of the day folder in which to look.</param>
        /// <param name="files">The list of .CSV file names if successful, null if not - out.</param>
        /// <returns>True if successful.</returns>
        /// <remarks>
        /// Get the list of files for the currently selected device, test folder, and measurement frame from 
        /// where results will be retrieved. Lock comm channel to prevent other simultaneous access
        /// for report download, etc.
        /// </remarks>
        public bool ReadFilelist(string testFolder, int dayFolderIdx, out List<string> files)
        {
            bool result = false; // assume failure

            lock (_commandLock)
            {
                string reply;
                // The day folder is chosen by its index, as given by ReadDayFolders. Every product
                // except the DSU also needs the test folder name.
                string cmd = "R_FILES " + dayFolderIdx.ToString();
                if (Type != BRAMEDEXProduct.DSU)
                    cmd += " " + testFolder;

                if (SendCommand(cmd, out reply))
                {
                    List<string> fileLines = new List<string>();

                    // Besides null, "" and "END", the literal text "null" from the device also
                    // ends the listing.
                    while (reply != null && reply != "null" && (reply != "" && reply != "END"))
                    {
                        // Only lines containing ".CSV", in any case, are kept, and with the
                        // directory part removed. Names that Path cannot handle are dropped
                        // without notice.
                        if (reply.ToUpper().Contains(".CSV"))
                        {
                            try
                            {
                                fileLines.Add(Path.GetFileName(reply));
                            }
                            catch { }
                        }
                        reply = _commsIfc.ReadLine();
                    }
                    files = fileLines;
                    result = true;
                }
                else
                    files = null;
            }
            return result;
        }

        public bool ReadFile(string filename, out List<string> contents)
        {
            bool result = false; // assume failure
            
            lock (_commandLock)
            {
                string reply;

                string cmd = "R_FILE " + filename.ToUpper();

                if (SendCommand(cmd, out reply))
                {
                    List<string> fileLines = new List<string>();;

                    // Lines are gathered until one contains "EOF" or "ERROR ", and that line is
                    // not kept. No line at all (null) means the transfer was cut off: a failure.
                    while (reply != null && reply != "" && !(reply.Contains("EOF") || reply.ToUpper().Contains("ERROR ")))
                    {
                        fileLines.Add(reply);
                        reply = _commsIfc.ReadLine();
                    }
                    contents = fileLines;
                    result = (reply != null);
                    if (!result)
                        CmdReply = _commsIfc.GetLastError();
                }
                else
                    contents = null;
            }
            return result;
        }

        public bool ReadFile(string filename, out byte[] contents)
        {
            bool result = false; // assume failure
            string reply = "";
            contents = null;

            lock (_commandLock)
            {
                string cmd = "R_BINFILE " + filename.ToUpper();
                if (SendCommand(cmd, out reply))
                {
                    uint filelen;
                    // The first reply line must be the file length in bytes, as plain decimal. The
                    // bytes that follow are read in 1024-byte blocks.
                    if (UInt32.TryParse(reply, out filelen))
                    {
                        result = true;
                        contents = new byte[filelen];
                        uint cursor = 0;
                        try
                        {
                            ushort framesize;
                            int received;
                            do {
                                // A full 1024-byte block is taken while it fits, then the
                                // remainder. For example, a 2500-byte file is read as 1024 + 1024
                                // + 452. A zero-length file still makes one ReadBlock call of 0
                                // bytes.
                                framesize = (ushort)((cursor + 1024u <= filelen) ?
                                                    1024u : (filelen - cursor));
                                received = _commsIfc.ReadBlock(ref contents, (int)cursor, framesize);
                                // A short read stops the transfer with result false. contents
                                // keeps the bytes read so far, and the rest stays zero.
                                if (received != framesize)
                                {
                                    CmdReply = String.Format("Incorrect receive count. Expected: {0}, received: {1}",
                                        framesize, received);
                                    result = false;
                                    break;
                                }
                                cursor += framesize;
                            } while (cursor < filelen);
                        }
                        catch (Exception e)
                        {
                            CmdReply = e.Message;
                            result = false;
                        }
                    }
                    else
                        CmdReply = "Invalid file size reported: " + reply;
                }
            }
            return result;
        }

        public abstract bool DeleteData(string param);

        /// <summary>
        /// Lock or unlock the front panel UI
        /// </summary>
        /// <param name="bLock"></param>
        /// <returns></returns>
        public virtual bool RemoteLockUI(bool bLock)
        {
            return true; // true==success
        }

        /// <summary>
        /// Get comparison results of results folder on PC and on test machine.
        /// </summary>
        /// <param name="folder">The folder to be compared.<para> Use empty string for total results.</para></param>
        /// <param name="bRefresh">True to force a reading from the device.
        /// <para>False will pick up last computed value.</para></param>
        /// <returns></returns>
        public virtual SyncResults ResultsFolderSyncResult(string folder, bool bRefresh)
        {
            return SyncResults.Match; // for simple device
        }

        /// <summary>
        /// Copy the tests folder on PC and the tests folder on the machine so they are identical.
        /// </summary>
        /// <param name="topLevelfolder">The top level results folder to be copied.</param>
        /// <param name="checkForOrphans">Additionally catalog files in the local folder that don't exist on the remote device.</param>
        /// <param name="evArgs">Args passed from the background worker.</param>
        /// <returns>True for success, false if transfer unsuccessful.</returns>
        public virtual bool CloneTestResults(string topLevelfolder, 
            bool checkForOrphans,
            DoWorkEventArgs evArgs)
        {
            // unused in simple device
            return true;
        }

        /// <summary>
        /// Start the test on the given frame.
        /// </summary>
        /// <param name="frame">Test frame to start.</param>
        /// <returns>True if successful.</returns>
        public virtual bool StartTest(Frame frame, ref string errorMsg)
        {
            bool result = SendCommand("W_START " + frame.ToString("d"), out errorMsg);
            // A reply can be accepted by SendCommand and still report a device error marked
            // "Error:". Here errorMsg holds the raw reply whether or not the call succeeds.
            if(result && errorMsg.Contains("Error:"))
                result = false;
            return result;
        }

        /// <summary>
        /// Stop the test running on the given frame.
        /// </summary>
        /// <param name="frame">Test frame on which stop is requested.</param>
        /// <returns>True if successful.</returns>
        public virtual bool StopTest(Frame frame, ref string errorMsg)
        {
            string reply;
            // Unlike StartTest, errorMsg is written only when the reply contains "Error:".
            // Otherwise the caller's string is left as it was.
            bool bSuccess = SendCommand("W_STOP " + frame.ToString("d"), out reply);
            if (bSuccess && reply.Contains("Error:"))
            {
                errorMsg = reply;
                bSuccess = false;
            }
            return bSuccess;
        }

        public enum SortType
        {
            None = 0,
            NewestFirst,
            OldestFirst
        }

        public struct FolderInfo
        {
            public int Index;
            public string Name;
            public DateTime Timestamp;
        }

        /// <summary>
        /// Transform formatted string to DateTIme. 
        /// </summary>
        /// <param name="date"></param>
        /// <returns>DateTime value.</returns>
        public static DateTime DateFromString(string date, bool isUS)
        {
            DateTime result = new DateTime(2000, 1, 1); ; // default
            if (date != null && date.Length == 8)
            {
                try
                {
                    // A US name splits on '-' and is read as MM-dd-yy. The other style splits on
                    // '_' and is read as dd_MM_yy. The two-digit year is added to 2000, so
                    // "03-15-24" gives 15 March 2024.
                    string[] tokens = date.Split(isUS ? '-' : '_');

                    //U.S. format is MM-dd-yy.
                    int monthIndex = isUS ? 0 : 1;
                    int dayIndex = isUS ? 1 : 0;

                    // The arguments go in DateTime's year, month, day order. A bad part or a bad
                    // date leaves the default of 1 Jan 2000.
                    result = new DateTime(2000 + Convert.ToInt32(tokens[2]), Convert.ToInt32(tokens[monthIndex]),
                                          Convert.ToInt32(tokens[dayIndex]));
                }
                catch { }
            }
            return result;
        }

        public string GetLastError()
        {
            // The text comes from the last reply kept in CmdReply, which any later command
            // overwrites.
            return _error.GetDescription(CmdReply);
        }

        public int GetLastErrorCode()
        {
            return _error.GetCode(CmdReply);
        }

        public enum SyncResults
        {
            Match = 0,
            MisMatch,
            MoreFilesOnMachine,
            MoreFilesOnPC
        }

        protected virtual bool ReadFirmwareVersion()
        {
            FirmwareVersionString = "0";
            FirmwareVersion = 0f;
            return true;
        }

        protected virtual bool ReadSerialNumber()
        {
            SerialNumber = "";
            return true;
        }

        protected virtual bool ReadActiveTestFolder()
        {
            ActiveTestFolder = "TESTS";
            return true;
        }

        /// <summary>
        /// Lock comm channel to prevent other simultaneous access.
        /// Send command and read reply.
        /// </summary>
        /// <param name="command">Command string to be sent.</param>
        /// <param name="replyString">The reply string, empty if none.</param>
        /// <param name="timeout">Timeout to use for this command, -1 to keep the current one.</param>
        /// <returns>True if successful.</returns>
        protected bool SendCommand(string command, out string replyString, int timeout)
        {
            bool result = false; // failure

            lock (_commandLock)
            {
                if (_commsIfc != null && _commsIfc.IsConnected())
                {
                    // override timeout if one is given
                    int prevTimeout = _commsIfc.GetTimeout();
                    if (timeout != -1)
                        _commsIfc.SetTimeout(timeout);

                    // Stale bytes from an earlier exchange are discarded first, so the next line
                    // read is the reply to this command.
                    _commsIfc.ClearReceiveBuffer();

                    result = _commsIfc.WriteLine(command);

                    if (result)
                    {
                        CmdReply = _commsIfc.ReadLine();
                        // An empty reply, no reply, or any reply containing "Error" counts as
                        // failure. CmdReply keeps the text so GetLastError can interpret it, and
                        // it is never null once this returns.
                        if (CmdReply == null || CmdReply == "" || CmdReply.Contains("Error"))
                        {
                            if(CmdReply == null)
                                CmdReply = ""; // cannot be null
                            result = false;
                        }
                    }
                    else
                        CmdReply = "";
                    
                    if(timeout != -1)
                        _commsIfc.SetTimeout(prevTimeout);
                }
                else
                    CmdReply = "";

                replyString = CmdReply;
            }
            return result;
        }

        protected bool SendCommand(string command, out string replyString)
        {
            return SendCommand(command, out replyString, -1);
        }

        protected bool SendCommand(string command, out string[] tokens)
        {
            bool result = false; // failure
            lock (_commandLock)
            {
                CmdReply = null; // reset for next read
                        
                // CmdReply is passed as the out argument, so the field is set both here and inside
                // the call. Tokens from a failed command are null. A reply made only of delimiters
                // gives an empty array and a false result.
                if (SendCommand(command, out CmdReply))
                {
                    tokens = CmdReply.Split(_replyDelimiters, StringSplitOptions.RemoveEmptyEntries);
                    if (tokens.Length != 0)
                    {
                        result = true;
                    }
                }
                else
                    tokens = null;
            }
            return result;
        }

        protected bool SendCommand(string command, out int param)
        {
            bool result = false;
            lock (_commandLock)
            {
                CmdReply = null;
                if (SendCommand(command, out CmdReply))
                {
                    // The reply must be the whole number alone. Text around the number makes
                    // TryParse fail, and param becomes 0.
                    result = Int32.TryParse(CmdReply, out param);
                }
                else
                    param = 0;
            }
            return result;
        }

        protected bool SendCommand(string command, out uint param, bool isHex)
        {
            bool result = false;
            lock (_commandLock)
            {
                CmdReply = null;
                if (SendCommand(command, out CmdReply))
                {
                    if (isHex)
                        result = UInt32.TryParse(CmdReply, System.Globalization.NumberStyles.HexNumber,
                            System.Globalization.CultureInfo.InvariantCulture, out param);
                    else
                        result = UInt32.TryParse(CmdReply, out param);
                }
                else
                    param = 0;
            }
            return result;
        }

        protected bool SendCommand(string command, out float param)
        {
            bool result = false;
            lock (_commandLock)
            {
                CmdReply = null;
                if (SendCommand(command, out CmdReply))
                {
                    result = float.TryParse(CmdReply, out param);
                }
                else
                    param = 0;
            }
            return result;
        }

        /// <summary>
        /// Data structure that holds test information from the BRAMEDEX.
        /// </summary>
        public class TestInfo
        {
            /// <summary>
            /// Frame size in bytes for creating a .CSV file.
            /// </summary>
            public byte FrameSize;
            /// <summary>
            /// Test standard type
            /// </summary>
            public byte TestStd;
            /// <summary>
            /// Test type is a compound enum in which the hi and lo bytes are the test program and control mode, respectively.
            /// </summary>
            public ushort TestType;
            /// <summary>
            /// Max number of samples.
            /// </summary>
            public ushort MaxSamples;
            /// <summary>
            /// Pace rate of the test.
            /// </summary>
            public float PaceRate;
            /// <summary>
            /// Description of the test.
            /// </summary>
            public string TestDescription;
        }

        public abstract bool SaveFile(string srcPath, string destPath);
             
    }
}
