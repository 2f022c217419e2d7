/*
 * Turns numeric error codes into readable messages, either from a code given directly or from one
 * taken out of a reply string. The nested enum assigns the numbers. A static dictionary pairs each
 * enum member with a message and is filled once, by the first constructor call.
 * GetDescription(int) looks the code up and wraps the text with its number. GetDescription(string)
 * first deals with an empty reply, then uses the inherited GetCode to pull a number out of the
 * reply, and either passes that number to the integer overload or returns the reply unchanged.
 */
using System;
using System.Collections.Generic;

namespace BRAMEDEX
{
    /// <summary>
    /// Subclass of Error that overrides both GetDescription overloads. Its lookup table is static,
    /// so every instance shares the same messages; instances hold no state of their own.
    /// </summary>
    public class ErrorADR : Error
    {
        /// <summary>
        /// The underlying integer values are what incoming codes are matched against, so their
        /// order matters. Members without an explicit value take the previous value plus one, which
        /// means inserting, removing or reordering a member shifts every later implicit number.
        /// Codes arriving from outside would then resolve to the wrong message.
        /// </summary>
        public enum ErrorCode
        {
            /// <summary>
            /// The first block is numbered implicitly from 0: ERR_SUCCESS is 0, ERR_FR_DISK_ERR is
            /// 1, and so on up to ERR_FR_INVALID_PARAMETER at 19.
            /// </summary>
            ERR_SUCCESS,
            ERR_FR_DISK_ERR,
            ERR_FR_INT_ERR,
            ERR_FR_NOT_READY,
            ERR_FR_NO_FILE,
            ERR_FR_NO_PATH ,
            ERR_FR_INVALID_NAME ,
            ERR_FR_DENIED ,
            ERR_FR_EXIST ,
            ERR_FR_INVALID_OBJECT ,
            ERR_FR_WRITE_PROTECTED ,
            ERR_FR_INVALID_DRIVE ,
            ERR_FR_NOT_ENABLED ,
            ERR_FR_NO_FILESYSTEM ,
            ERR_FR_MKFS_ABORTED ,
            ERR_FR_TIMEOUT ,
            ERR_FR_LOCKED ,
            ERR_FR_NOT_ENOUGH_CORE ,
            ERR_FR_TOO_MANY_OPEN_FILES ,
            ERR_FR_INVALID_PARAMETER ,
            /// <summary>
            /// Pinned at 25, so the values 20 to 24 have no member; codes in that range cast to an
            /// unnamed enum value and are described as "???". Implicit numbering restarts from
            /// here: ERR_SDCARD_FAULT is 26, ERR_FILE_INVALID_PATH 28, ERR_I2C_READ_FAULT1 36,
            /// ERR_ESTOP_ACTIVE 78, and the run ends with ERR_BUSY at 111.
            /// </summary>
            ERR_SDCARD_NOT_PRESENT = 25,
            ERR_SDCARD_FAULT ,
            ERR_SDCARD_FULL ,
            ERR_FILE_INVALID_PATH ,
            ERR_FILE_INVALID_NAME ,
            ERR_FILE_WRITE_ERROR ,
            ERR_FILE_LOAD_ERROR ,
            ERR_FILE_LOAD_ZEROSIZE ,
            ERR_FILE_CLOSE_ERROR ,
            ERR_FILE_CFG_READ_ERROR ,
            ERR_FILE_CFG_WRITE_ERROR,
            ERR_I2C_READ_FAULT1,
            ERR_I2C_WRITE_FAULT1,
            ERR_I2C_READ_FAULT2,
            ERR_I2C_WRITE_FAULT2,
            ERR_SENSOR_CAL,
            ERR_SENSOR_DISABLED,
            ERR_SENSOR_UNDER_RANGE,
            ERR_SENSOR_UNVERIFIED,
            ERR_INVALID_ADC_CH,
            ERR_INVALID_GAIN,
            ERR_INVALID_FILTER,
            ERR_HAL_TIMEOUT,
            ERR_HAL_BUSY,
            ERR_HAL_ERROR,
            ERR_TEST_INVALID_DAY_FOLDER,
            ERR_TEST_INVALID_FILE,
            ERR_TEST_UNITIALISED,
            ERR_TEST_IN_PROGRESS,
            ERR_TEST_NOT_IN_PROCESS,
            ERR_TEST_NOT_ENOUGH_STORAGE ,
            ERR_TEST_CANT_INCREF,
            ERR_FRAME_DATA_CORRUPT,
            ERR_FRAME_PARAM_INVALID,
            ERR_FRAME_MAX_LOAD,
            ERR_LOG_CORRUPT,
            ERR_RTC_WRITE_FAULT,
            ERR_PRINT_TX_ERROR,
            ERR_PRINT_ACK_TIMEOUT,
            ERR_TS_CONTROLLER_FAULT,
            ERR_FINDING_HOME,
            ERR_NOT_AT_HOME,
            ERR_CANT_FIND_HOME,
            ERR_CNTLVALVE_NOT_INITIALISED,
            ERR_CNTLVALVE_INVALID_POSITION,
            ERR_CNTLVALVE_ACTIVE,
            ERR_CNTLVALVE_MOVE_TIMEOUT,
            ERR_CNTLVALVE_INTERNAL_FAULT,
            ERR_CNTLVALVE_STUCK,
            ERR_CNTLVALVE_NOT_TRACKING,
            ERR_CNTLVALVE_WONT_STOP,
            ERR_LOAD_EXCEEDS_TARE_LIMIT,
            ERR_MACHINE_IN_ERROR_STATE,
            ERR_ESTOP_ACTIVE,
            ERR_INTERLOCK_ACTIVE,
            ERR_SAFETY_ACTIVE,
            ERR_PROTECTION_FAILED,
            ERR_CANT_STOP_VALVE,
            ERR_CRC_MISMATCH,
            /// <summary>
            /// The six parameter errors occupy the consecutive values 84 to 89 (ERR_PARAM_1 is 84,
            /// ERR_PARAM_6 is 89), so the parameter index can be derived as code minus 83.
            /// </summary>
            ERR_PARAM_1,
            ERR_PARAM_2,
            ERR_PARAM_3,
            ERR_PARAM_4,
            ERR_PARAM_5,
            ERR_PARAM_6,
            ERR_COMMS_TIMEOUT,
            ERR_COMMS_DISCONNECTED,
            ERR_COMMS_FAULT,
            ERR_EEPROM_COMMS_FAULT,
            ERR_EEPROM_CRC_FAULT,
            ERR_EEPROM_WRITE_FAILED,
            ERR_EEPROM_VERIFY_FAILED,
            ERR_NOT_IDLE,
            ERR_EVENT_TIMEOUT,
            ERR_INITIALISATION_FAILED,
            ERR_RESOURCE_LOCKED,
            ERR_INTERNAL_RESET,
            ERR_INTERNAL_FAULT,
            ERR_THREAD_COMMS_ERROR,
            ERR_NOT_IMPLEMENTED,
            ERR_INVALID_PACE_RATE,
            ERR_NO_SEPARATION_SPECIFIED,
            ERR_SAVING_TEST_RESULTS,
            ERR_INVALID_TEST_FOLDER,
            ERR_CMD_UNKNOWN,
            ERR_CMD_BAD_PARAM_COUNT,
            ERR_BUSY,
            /// <summary>
            /// The SD block restarts explicitly at 200 and ends at ERR_SD_ERROR = 241. The values
            /// 112 to 199 have no member. Because each value here is written out, adding members
            /// above this block does not move these numbers.
            /// </summary>
            ERR_SD_OK = 200,
            ERR_SD_CMD_CRC_FAIL = 201,
            ERR_SD_DATA_CRC_FAIL = 202,
            ERR_SD_CMD_RSP_TIMEOUT = 203,
            ERR_SD_DATA_TIMEOUT = 204,
            ERR_SD_TX_UNDERRUN = 205,
            ERR_SD_RX_OVERRUN = 206,
            ERR_SD_START_BIT_ERR = 207,
            ERR_SD_CMD_OUT_OF_RANGE = 208,
            ERR_SD_ADDR_MISALIGNED = 209,
            ERR_SD_BLOCK_LEN_ERR = 210,
            ERR_SD_ERASE_SEQ_ERR = 211,
            ERR_SD_BAD_ERASE_PARAM = 212,
            ERR_SD_WRITE_PROT_VIOLATION = 213,
            ERR_SD_LOCK_UNLOCK_FAILED = 214,
            ERR_SD_COM_CRC_FAILED = 215,
            ERR_SD_ILLEGAL_CMD = 216,
            ERR_SD_CARD_ECC_FAILED = 217,
            ERR_SD_CC_ERROR = 218,
            ERR_SD_GENERAL_UNKNOWN_ERROR = 219,
            ERR_SD_STREAM_READ_UNDERRUN = 220,
            ERR_SD_STREAM_WRITE_OVERRUN = 221,
            /// <summary>
            /// The member name is used exactly as written. Its table entry below describes a
            /// CID/CSD overwrite error.
            /// </summary>
            ERR_SD_CID_CERR_SD_OVERWRITE = 222,
            ERR_SD_WP_ERASE_SKIP = 223,
            ERR_SD_CARD_ECC_DISABLED = 224,
            ERR_SD_ERASE_RESET = 225,
            ERR_SD_AKE_SEQ_ERROR = 226,
            ERR_SD_INVALID_VOLTRANGE = 227,
            ERR_SD_ADDR_OUT_OF_RANGE = 228,
            ERR_SD_SWITCH_ERROR = 229,
            ERR_SD_SDIO_DISABLED = 230,
            ERR_SD_SDIO_FUNCTION_BUSY = 231,
            ERR_SD_SDIO_FUNCTION_FAILED = 232,
            ERR_SD_SDIO_UNKNOWN_FUNCTION = 233,
            ERR_SD_INTERNAL_ERROR = 234,
            ERR_SD_NOT_CONFIGURED = 235,
            ERR_SD_REQUEST_PENDING = 236,
            ERR_SD_REQUEST_NOT_APPLICABLE = 237,
            ERR_SD_INVALID_PARAMETER = 238,
            ERR_SD_UNSUPPORTED_FEATURE = 239,
            ERR_SD_UNSUPPORTED_HW = 240,
            ERR_SD_ERROR = 241
        }

        /// <summary>
        /// A shared, process-wide table keyed by enum member. It stays empty until the first
        /// ErrorADR is constructed, and it is never cleared afterwards.
        /// </summary>
        static Dictionary<ErrorCode, String> _errors = new Dictionary<ErrorCode, string>();

        /// <summary>
        /// Calls the base constructor, then fills the shared table on the first construction only.
        /// Later instances reuse the entries already added.
        /// </summary>
        public ErrorADR()
            : base()
        {
            // Dictionary.Add throws ArgumentException when the key is already present, so without
            // this check a second construction would fail on the first duplicate key. The check
            // relies on the table being either empty or completely filled.
            if (_errors.Count == 0)
            {              
                // One Add per enum member follows, in declaration order: 20 entries for 0 to 19,
                // 87 for 25 to 111 and 42 for 200 to 241, 149 in total. The message texts are
                // returned as written, spelling included.
                _errors.Add(ErrorCode.ERR_SUCCESS, "operation succesful");
                _errors.Add(ErrorCode.ERR_FR_DISK_ERR, "A hard error occurred in the low level disk I/O layer");
                _errors.Add(ErrorCode.ERR_FR_INT_ERR, "Assertion failed");
                _errors.Add(ErrorCode.ERR_FR_NOT_READY, "The physical drive cannot work");
                _errors.Add(ErrorCode.ERR_FR_NO_FILE, "Could not find the file");
                _errors.Add(ErrorCode.ERR_FR_NO_PATH, "Could not find the path");
                _errors.Add(ErrorCode.ERR_FR_INVALID_NAME, "The path name format is invalid");
                _errors.Add(ErrorCode.ERR_FR_DENIED, "Access denied due to prohibited access or directory full");
                _errors.Add(ErrorCode.ERR_FR_EXIST, "Access denied due to prohibited access");
                _errors.Add(ErrorCode.ERR_FR_INVALID_OBJECT, "The file/directory object is invalid");
                _errors.Add(ErrorCode.ERR_FR_WRITE_PROTECTED, "The physical drive is write protected");
                _errors.Add(ErrorCode.ERR_FR_INVALID_DRIVE, "The logical drive number is invalid");
                _errors.Add(ErrorCode.ERR_FR_NOT_ENABLED, "The volume has no work area");
                _errors.Add(ErrorCode.ERR_FR_NO_FILESYSTEM, "There is no valid FAT volume");
                _errors.Add(ErrorCode.ERR_FR_MKFS_ABORTED, "The f_mkfs() aborted due to any parameter error");
                _errors.Add(ErrorCode.ERR_FR_TIMEOUT, "Could not get a grant to access the volume within defined period");
                _errors.Add(ErrorCode.ERR_FR_LOCKED, "The operation is rejected according to the file sharing policy");
                _errors.Add(ErrorCode.ERR_FR_NOT_ENOUGH_CORE, "LFN working buffer could not be allocated");
                _errors.Add(ErrorCode.ERR_FR_TOO_MANY_OPEN_FILES, "Number of open files > _FS_SHARE");
                _errors.Add(ErrorCode.ERR_FR_INVALID_PARAMETER, "Given parameter is invalid");
                // The entries jump from ERR_FR_INVALID_PARAMETER (19) to this one (25), matching
                // the gap in the enum.
                _errors.Add(ErrorCode.ERR_SDCARD_NOT_PRESENT, "SD-card is not present");
                _errors.Add(ErrorCode.ERR_SDCARD_FAULT, "SD-card error, call BSP_SDGetLastError");
                _errors.Add(ErrorCode.ERR_SDCARD_FULL, "SD-card full");
                _errors.Add(ErrorCode.ERR_FILE_INVALID_PATH, "Invalid path specified");
                _errors.Add(ErrorCode.ERR_FILE_INVALID_NAME, "Invalid filename specified");
                _errors.Add(ErrorCode.ERR_FILE_WRITE_ERROR, "Specified number of bytes were not written to SD-card");
                _errors.Add(ErrorCode.ERR_FILE_LOAD_ERROR, "File too big to load into internal buffer");
                _errors.Add(ErrorCode.ERR_FILE_LOAD_ZEROSIZE, "File size is 0");
                _errors.Add(ErrorCode.ERR_FILE_CLOSE_ERROR, "Error closing file on SD-Card");
                _errors.Add(ErrorCode.ERR_FILE_CFG_READ_ERROR, "Error reading configuration");
                _errors.Add(ErrorCode.ERR_FILE_CFG_WRITE_ERROR, "Error writing configuration");
                _errors.Add(ErrorCode.ERR_I2C_READ_FAULT1, "I2C read error on primary I2C port (ADC + backlight)");
                _errors.Add(ErrorCode.ERR_I2C_WRITE_FAULT1, "I2C write error on primary I2C port (ADC + backlight)");
                _errors.Add(ErrorCode.ERR_I2C_READ_FAULT2, "I2C read error on secondary I2C port (touchscreen)");
                _errors.Add(ErrorCode.ERR_I2C_WRITE_FAULT2, "I2C write error on secondary I2C port (touchscreen)");
                _errors.Add(ErrorCode.ERR_SENSOR_CAL, "Sensor calibration data is invalid");
                _errors.Add(ErrorCode.ERR_SENSOR_DISABLED, "Sensor channel is disabled");
                _errors.Add(ErrorCode.ERR_SENSOR_UNDER_RANGE, "Sensor voltage is below the allowable value");
                _errors.Add(ErrorCode.ERR_SENSOR_UNVERIFIED, "Sensor calibration data is not verified");
                _errors.Add(ErrorCode.ERR_INVALID_ADC_CH, "Invalid ADC channel setting");
                _errors.Add(ErrorCode.ERR_INVALID_GAIN, "Invalid gain setting");
                _errors.Add(ErrorCode.ERR_INVALID_FILTER, "Invalid filter setting");
                _errors.Add(ErrorCode.ERR_HAL_TIMEOUT, "HAL operation timed out");
                _errors.Add(ErrorCode.ERR_HAL_BUSY, "HAL resource is busy");
                _errors.Add(ErrorCode.ERR_HAL_ERROR, "HAL operation resulted in an error");
                _errors.Add(ErrorCode.ERR_TEST_INVALID_DAY_FOLDER, "Specified day folder doesn't exist or can't be read");
                _errors.Add(ErrorCode.ERR_TEST_INVALID_FILE, "Invalid test result file");
                _errors.Add(ErrorCode.ERR_TEST_UNITIALISED, "Test is uninitialised");
                _errors.Add(ErrorCode.ERR_TEST_IN_PROGRESS, "A test is in progress");
                _errors.Add(ErrorCode.ERR_TEST_NOT_IN_PROCESS, "No test in progress");
                _errors.Add(ErrorCode.ERR_TEST_NOT_ENOUGH_STORAGE, "Not enough space on SD-card");
                _errors.Add(ErrorCode.ERR_TEST_CANT_INCREF, "Unable to increment the test reference string");
                _errors.Add(ErrorCode.ERR_FRAME_DATA_CORRUPT, "Frame data is corrupt");
                _errors.Add(ErrorCode.ERR_FRAME_PARAM_INVALID, "Invalid frame / sensor specified");
                _errors.Add(ErrorCode.ERR_FRAME_MAX_LOAD, "Frame limit has been reached");
                _errors.Add(ErrorCode.ERR_LOG_CORRUPT, "Log is corrupt");
                _errors.Add(ErrorCode.ERR_RTC_WRITE_FAULT, "Error setting real-time clock");
                _errors.Add(ErrorCode.ERR_PRINT_TX_ERROR, "Printer transmit error");
                _errors.Add(ErrorCode.ERR_PRINT_ACK_TIMEOUT, "No printer ACK received");
                _errors.Add(ErrorCode.ERR_TS_CONTROLLER_FAULT, "Touch screen controller fault");
                _errors.Add(ErrorCode.ERR_FINDING_HOME, "Currently finding the control valve home position");
                _errors.Add(ErrorCode.ERR_NOT_AT_HOME, "The control valve isn't in the home position");
                _errors.Add(ErrorCode.ERR_CANT_FIND_HOME, "Can't find the control valve home position");
                _errors.Add(ErrorCode.ERR_CNTLVALVE_NOT_INITIALISED, "Control valve not initialised");
                _errors.Add(ErrorCode.ERR_CNTLVALVE_INVALID_POSITION, "Invalid control valve position commanded");
                _errors.Add(ErrorCode.ERR_CNTLVALVE_ACTIVE, "Valve position is already being controlled");
                _errors.Add(ErrorCode.ERR_CNTLVALVE_MOVE_TIMEOUT, "Timed out moving to valve position");
                // The table holds plain strings, so a message can say anything the caller shows
                // the user. This one is shown verbatim whenever code 72 is reported.
                _errors.Add(ErrorCode.ERR_CNTLVALVE_INTERNAL_FAULT, "Control valve position has gone -ve which should never happen");
                _errors.Add(ErrorCode.ERR_CNTLVALVE_STUCK, "Control valve appears to be stuck"); 
                _errors.Add(ErrorCode.ERR_CNTLVALVE_NOT_TRACKING, "Control valve is not in position tracking mode");
                _errors.Add(ErrorCode.ERR_CNTLVALVE_WONT_STOP, "Control valve can't be stopped (inter-thread communication fault)");
                _errors.Add(ErrorCode.ERR_LOAD_EXCEEDS_TARE_LIMIT, "Load exceeds tare limit");
                _errors.Add(ErrorCode.ERR_MACHINE_IN_ERROR_STATE, "Machine in error state (can't start test)");
                _errors.Add(ErrorCode.ERR_ESTOP_ACTIVE, "E-Stop is pressed");
                _errors.Add(ErrorCode.ERR_INTERLOCK_ACTIVE, "Interlock input is active");
                _errors.Add(ErrorCode.ERR_SAFETY_ACTIVE, "Safety input is active");
                _errors.Add(ErrorCode.ERR_PROTECTION_FAILED, "E-Stop/Interlock/Safety input protection hardware fault");
                _errors.Add(ErrorCode.ERR_CANT_STOP_VALVE, "Can't stop valve");
                _errors.Add(ErrorCode.ERR_CRC_MISMATCH, "Invalid CRC");
                _errors.Add(ErrorCode.ERR_PARAM_1, "Command parameter 1 invalid");
                _errors.Add(ErrorCode.ERR_PARAM_2, "Command parameter 2 invalid");
                _errors.Add(ErrorCode.ERR_PARAM_3, "Command parameter 3 invalid");
                _errors.Add(ErrorCode.ERR_PARAM_4, "Command parameter 4 invalid");
                _errors.Add(ErrorCode.ERR_PARAM_5, "Command parameter 5 invalid");
                _errors.Add(ErrorCode.ERR_PARAM_6, "Command parameter 6 invalid");
                _errors.Add(ErrorCode.ERR_COMMS_TIMEOUT, "Comms timeout");
                _errors.Add(ErrorCode.ERR_COMMS_DISCONNECTED, "No connection");
                _errors.Add(ErrorCode.ERR_COMMS_FAULT, "Generic comms fault");
                _errors.Add(ErrorCode.ERR_EEPROM_COMMS_FAULT, "EEPROM comms fault");
                _errors.Add(ErrorCode.ERR_EEPROM_CRC_FAULT, "EEPROM CRC fault");
                _errors.Add(ErrorCode.ERR_EEPROM_WRITE_FAILED, "EEPROM write failed");
                _errors.Add(ErrorCode.ERR_EEPROM_VERIFY_FAILED, "EEPROM verification failed");
                // Code 97 gets a longer instruction-style message rather than a short label. It is
                // formatted like every other entry, with its number appended.
                _errors.Add(ErrorCode.ERR_NOT_IDLE, "The Home screen must be displayed on the machine for the requested operation to begin");
                _errors.Add(ErrorCode.ERR_EVENT_TIMEOUT, "Timed out waiting for an event to occur");
                _errors.Add(ErrorCode.ERR_INITIALISATION_FAILED, "Unable to initialise system");
                _errors.Add(ErrorCode.ERR_RESOURCE_LOCKED, "The resource is locked by another threadID");
                _errors.Add(ErrorCode.ERR_INTERNAL_RESET, "Unit was reset due to an internal error");
                _errors.Add(ErrorCode.ERR_INTERNAL_FAULT, "Generic internal fault");
                _errors.Add(ErrorCode.ERR_THREAD_COMMS_ERROR, "Internal inter-threadID comms error");
                _errors.Add(ErrorCode.ERR_NOT_IMPLEMENTED, "Feature is not implemented");
                _errors.Add(ErrorCode.ERR_INVALID_PACE_RATE, "Invalid pace rate");
                _errors.Add(ErrorCode.ERR_NO_SEPARATION_SPECIFIED, "No separation has been specified for a beam test");
                _errors.Add(ErrorCode.ERR_SAVING_TEST_RESULTS, "Test results are currently being saved");
                _errors.Add(ErrorCode.ERR_INVALID_TEST_FOLDER, "An invalid test folder was specified");
                _errors.Add(ErrorCode.ERR_CMD_UNKNOWN, "An unknown command was specified (possible firmware/logger mismatch)");
                _errors.Add(ErrorCode.ERR_CMD_BAD_PARAM_COUNT, "Invalid command parameter count (possible firmware/logger mismatch)");
                _errors.Add(ErrorCode.ERR_BUSY, "Machine is busy");
                // Code 200 gets a success-style message, but it is still formatted as "SD card
                // operation OK (Error 200)." because GetDescription(int) applies the same wrapper
                // to every code.
                _errors.Add(ErrorCode.ERR_SD_OK, "SD card operation OK");
                _errors.Add(ErrorCode.ERR_SD_CMD_CRC_FAIL, "SD card command response received (but CRC check failed)");
                _errors.Add(ErrorCode.ERR_SD_DATA_CRC_FAIL, "SD card data block sent/received (CRC check failed)");
                _errors.Add(ErrorCode.ERR_SD_CMD_RSP_TIMEOUT, "SD card command response timeout");
                _errors.Add(ErrorCode.ERR_SD_DATA_TIMEOUT, "SD card data timeout");
                _errors.Add(ErrorCode.ERR_SD_TX_UNDERRUN, "SD card transmit FIFO underrun");
                _errors.Add(ErrorCode.ERR_SD_RX_OVERRUN, "SD card receive FIFO overrun");
                _errors.Add(ErrorCode.ERR_SD_START_BIT_ERR, "SD card start bit not detected on all data signals");
                // Several SD messages already end with a full stop. After formatting, the output
                // has the message's own stop followed by the code in parentheses and a second
                // stop.
                _errors.Add(ErrorCode.ERR_SD_CMD_OUT_OF_RANGE, "SD card command's argument was out of range.");
                _errors.Add(ErrorCode.ERR_SD_ADDR_MISALIGNED, "SD card misaligned address");
                _errors.Add(ErrorCode.ERR_SD_BLOCK_LEN_ERR, "SD card tx block length not allowed or != tx length");
                _errors.Add(ErrorCode.ERR_SD_ERASE_SEQ_ERR, "SD card an error in the sequence of erase command occurs.");
                _errors.Add(ErrorCode.ERR_SD_BAD_ERASE_PARAM, "SD card an invalid selection for erase groups");
                _errors.Add(ErrorCode.ERR_SD_WRITE_PROT_VIOLATION, "SD card attempt to program a write protect block");
                _errors.Add(ErrorCode.ERR_SD_LOCK_UNLOCK_FAILED, "SD card sequence or password error in unlock command");
                _errors.Add(ErrorCode.ERR_SD_COM_CRC_FAILED, "SD card CRC check of the previous command failed");
                _errors.Add(ErrorCode.ERR_SD_ILLEGAL_CMD, "SD card command is not legal for the card state");
                _errors.Add(ErrorCode.ERR_SD_CARD_ECC_FAILED, "SD card internal ECC was applied but failed to correct the data");
                _errors.Add(ErrorCode.ERR_SD_CC_ERROR, "SD card internal card controller error");
                _errors.Add(ErrorCode.ERR_SD_GENERAL_UNKNOWN_ERROR, "SD card general or unknown error");
                _errors.Add(ErrorCode.ERR_SD_STREAM_READ_UNDERRUN, "SD card could not sustain data transfer in stream read operation.");
                _errors.Add(ErrorCode.ERR_SD_STREAM_WRITE_OVERRUN, "SD card could not sustain data programming in stream mode");
                _errors.Add(ErrorCode.ERR_SD_CID_CERR_SD_OVERWRITE, "SD card CID/CSD overwrite error");
                _errors.Add(ErrorCode.ERR_SD_WP_ERASE_SKIP, "SD card only partial address space was erased");
                _errors.Add(ErrorCode.ERR_SD_CARD_ECC_DISABLED, "SD card command has been executed without using internal ECC");
                _errors.Add(ErrorCode.ERR_SD_ERASE_RESET, "SD card erase sequence cleared before executing");
                _errors.Add(ErrorCode.ERR_SD_AKE_SEQ_ERROR, "SD card error in sequence of authentication.");
                _errors.Add(ErrorCode.ERR_SD_INVALID_VOLTRANGE, "SD card invalid voltage range");
                _errors.Add(ErrorCode.ERR_SD_ADDR_OUT_OF_RANGE, "SD card address out of range");
                _errors.Add(ErrorCode.ERR_SD_SWITCH_ERROR, "SD card switch error");
                _errors.Add(ErrorCode.ERR_SD_SDIO_DISABLED, "SD card SDIO disabled");
                _errors.Add(ErrorCode.ERR_SD_SDIO_FUNCTION_BUSY, "SD card SDIO function busy");
                _errors.Add(ErrorCode.ERR_SD_SDIO_FUNCTION_FAILED, "SD card SDIO function failed");
                _errors.Add(ErrorCode.ERR_SD_SDIO_UNKNOWN_FUNCTION, "SD card SDIO unknown function");
                _errors.Add(ErrorCode.ERR_SD_INTERNAL_ERROR, "SD card internal error");
                _errors.Add(ErrorCode.ERR_SD_NOT_CONFIGURED, "SD card not configured");
                _errors.Add(ErrorCode.ERR_SD_REQUEST_PENDING, "SD card request pending");
                _errors.Add(ErrorCode.ERR_SD_REQUEST_NOT_APPLICABLE, "SD card request not applicable");
                _errors.Add(ErrorCode.ERR_SD_INVALID_PARAMETER, "SD card invalid parameter");
                _errors.Add(ErrorCode.ERR_SD_UNSUPPORTED_FEATURE, "SD card unsupported feature");
                _errors.Add(ErrorCode.ERR_SD_UNSUPPORTED_HW, "SD card unsupported hardware");
                _errors.Add(ErrorCode.ERR_SD_ERROR, "SD card error");
    
            }
        }

        /// <summary>
        /// Gives one line of text for any integer. A known code yields its table message; any other
        /// value yields "???". Either way the number is appended, so the caller always receives a
        /// non-null string.
        /// </summary>
        public override string GetDescription(int code)
        {
            // Starts with the fallback text so that a value is in place before the lookup runs.
            string e = "???";
            try
            {
                // Casting an int to an enum in C# accepts any value without checking it, so
                // unnamed numbers such as 22 or 150 reach the lookup. They miss, and TryGetValue
                // then sets e to null, which is why e is set back to "???" on a miss.
                if (!_errors.TryGetValue((ErrorCode)code, out e))
                    e = "???";
            }
            catch{}
            // Worked examples: code 5 maps to ERR_FR_NO_PATH and gives "Could not find the path
            // (Error 5).". Code 22 has no member and gives "??? (Error 22).". Code 0 gives
            // "operation succesful (Error 0).". Negative codes are handled the same way and come
            // out as "???".
            return String.Format("{0} (Error {1}).", e, code);
        }

        /// <summary>
        /// Describes a raw reply. The reply is checked in this order: empty input first, then
        /// whether an error number can be taken from it, and otherwise the reply text itself is
        /// returned.
        /// </summary>
        public override String GetDescription(string reply)
        {
            string d;
            // A null or empty reply is reported as "No response" without calling GetCode, so
            // GetCode never receives such input from this method.
            if ((reply != null) && (reply != ""))
            {
                // GetCode is inherited from Error. Here any non-negative result is treated as an
                // error number, and a negative result as meaning the reply holds none. Zero counts
                // as a code, so a reply that resolves to 0 is described as "operation succesful
                // (Error 0).", not returned as is.
                int code = GetCode(reply);
                if (code >= 0)
                    d = GetDescription(code);
                else
                    d = reply;
            }
            else  d = "No response";
            // The result is never null. It is "No response", a formatted description, or the
            // non-empty reply passed back unchanged.
            return d;
        } 
        }
    }    
