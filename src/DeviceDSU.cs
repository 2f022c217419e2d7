/*
 * Drives the two-frame, four-sensor DSU unit by sending text commands through the base class and
 * turning the replies into frame test info, frame statuses, scaled sensor values and logged data
 * points. ReadScaling must succeed first, because every reading path multiplies raw integers by
 * the cached _sensorScaling. ReadTestInfo fills FrameTestInfo, which the GetFrameType,
 * GetTestType, GetTestStd and Is...Test methods only index into. ReadData holds _commandLock while
 * it sends R_DATA and then pulls a binary block into the shared _rxBlock buffer, so the command
 * and its block transfer stay paired.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BRAMEDEX
{
  /// <summary>
  /// Device driver for the DSU unit, which has two frames and four sensor channels. Sensors 0 and 1
  /// belong to frame 0 (load, displacement) and sensors 2 and 3 belong to frame 1.
  /// </summary>
  public class DeviceDSU : Device
  {
    /// <summary>
    /// Indexed by the numeric codes decoded in ReadTestInfo; the position of each name matches the
    /// value of the same member in the enums below.
    /// </summary>
    private static readonly string[] _frameTypes = { "Undetected", "Marshall", "CBR", "Multiplex", "Tritest" };
    private static readonly string[] _testTypes = { "", "Marshall", "CBR", "User" };
    private static readonly string[] _testStds = { "Combined", "BS", "ASTM", "QQ", "QU" };

    /// <summary>
    /// Member values equal the indexes of the matching names in _frameTypes, _testTypes and
    /// _testStds.
    /// </summary>
    public enum FrameType
    {
      UNDETECTED = 0,
      MARSHALL,
      CBR,
      MULTIPLEX,
      TRITEST
    }

    public enum TestType
    {
      UNASSIGNED = 0,
      MARSHALL,
      CBR,
      USER
    }

    public enum TestStd
    {
      COMBINED = 0,
      BS,
      ASTM,
      QQ,
      QU
    }

    // DSU-specific reasons for test stoppage
    private static StopReason NOT_STARTED = new StopReason(0, "No test started yet");
    private static StopReason LOAD_LIMIT = new StopReason(1, "Maximum load reached");
    private static StopReason TRAVEL_LIMIT = new StopReason(2, "Maximum displacement");
    private static StopReason USER = new StopReason(3, "Stop pressed on DSU");
    private static StopReason USERPC = new StopReason(4, "Test stopped");
    private static StopReason BREAK_DETECT = new StopReason(5, "Sample break detected");
    private static StopReason FRAME = new StopReason(6, "Stopped by Multiplex");
    private static StopReason MAX_POINTS = new StopReason(7, "Maximum samples taken");
    private static StopReason MAX_STRAIN = new StopReason(8, "Maximum strain exceeded");
    private static StopReason POWER_LOST = new StopReason(9, "Test aborted after power fail");
    private static StopReason UNKNOWN = new StopReason(10, "Unknown reason");
    /// <summary>
    /// Holds codes 0 to 9 in index order, so GetStopReason can index by code; UNKNOWN is left out
    /// and returned for any code from 10 up.
    /// </summary>
    private static readonly StopReason[] reasons = {NOT_STARTED, LOAD_LIMIT, TRAVEL_LIMIT, USER, USERPC, BREAK_DETECT, FRAME, MAX_POINTS,
                                                    MAX_STRAIN, POWER_LOST };

    /// <summary>
    /// Stays null until ReadScaling succeeds. Readings taken before then throw inside the try
    /// blocks and return false, and ReadData gives no points.
    /// </summary>
    protected float[] _sensorScaling;

    public override float MinFirmwareVersion { get { return 0; } }

    public override int MaxSensors { get { return 4; } }

    public override int MaxFrames { get { return 2; } }

    public override int MaxPoints { get { return 251; } }

    // --------------------------------------------------------------
    public DeviceDSU(CommsInterface commsifc) : base(commsifc)
    {
      Type = BRAMEDEXProduct.DSU;
      _sensorScaling = null;
      _error = new Error();
    }

    // --------------------------------------------------------------
    public override string GetFrameType(BRAMEDEXDefinitions.Frame frame)
    {
      // FrameSize holds a three-bit field, so codes 5 to 7 fall outside _frameTypes and give
      // "Undefined".
      int typeIndex = FrameTestInfo[(int)frame].FrameSize;
      if (typeIndex >= _frameTypes.Length) return "Undefined";
      else return _frameTypes[typeIndex];
    }

    // --------------------------------------------------------------
    // Returns frame's applied test type
    public override string GetTestType(BRAMEDEXDefinitions.Frame frame)
    {
      int testType = FrameTestInfo[(int)frame].TestType;
      if (testType >= _testTypes.Length) return "Undefined";
      else return _testTypes[testType];
    }

    // --------------------------------------------------------------
    // Returns frame's applied test standards

    public override string GetTestStd(BRAMEDEXDefinitions.Frame frame)
    {
      int testStd = FrameTestInfo[(int)frame].TestStd;
      if (testStd >= _testStds.Length) return "Undefined";
      else return _testStds[testStd];
    }

    // --------------------------------------------------------------
    // Returns true if test type is "Unassigned"
    public override bool IsUnassignedTest(BRAMEDEXDefinitions.Frame frame)
    {
      return (FrameTestInfo[(int)frame].TestType == (int)TestType.UNASSIGNED);
    }

    // --------------------------------------------------------------
    // Returns true if test type is "Marshall"
    public override bool IsMarshallTest(BRAMEDEXDefinitions.Frame frame)
    {
      return (FrameTestInfo[(int)frame].TestType == (int)TestType.MARSHALL);
    }

    #region DSU-specific protocol commands

    // --------------------------------------------------------------
    // Read test info (frame and test types) from device
    public override bool ReadTestInfo()
    {
      string[] reply;
      // The reply needs four fields, a hex type word and a decimal sample limit for each frame,
      // read in pairs as reply[i*2] and reply[i*2+1].
      bool ok = SendCommand("R_TESTINFO", out reply);
      if (ok && (reply.Length >= MaxSensors))
      {
        try
        {
          for (int i = 0; i < MaxFrames; i++)
          {
            FrameTestInfo[i] = new TestInfo();
            // Example: type word 2A (42) gives FrameSize 42 & 7 = 2 (CBR), TestType (42 >> 3) & 3
            // = 1 (Marshall) and TestStd (42 >> 5) & 7 = 1 (BS).
            ushort ftype = Convert.ToUInt16(reply[i * 2], 16);
            FrameTestInfo[i].FrameSize = (byte)(ftype & 0x07);
            FrameTestInfo[i].TestType = (byte)((ftype >> 3) & 0x03);
            FrameTestInfo[i].TestStd = (byte)((ftype >> 5) & 0x07);
            FrameTestInfo[i].MaxSamples = Convert.ToUInt16(reply[i * 2 + 1]);
          }
        }

        catch
        {
          ok = false;
        }
      }
      return ok;
    }

    // --------------------------------------------------------------
    public override bool ReadSensorChannels(ref float[] sensorReadings)
    {
      string[] reply = null;
      // Each of the four fields is a signed 16-bit raw count. If scaling has not been read, the
      // multiply throws and the method returns false.
      bool ok = SendCommand("R_SEN", out reply) && (reply.Length >= 4);
      if (ok)
      {
        try
        {
          for (int i = 0; i < MaxSensors; i++)
            _sensorReadings[i] = (Convert.ToInt16(reply[i]) * _sensorScaling[i]);
          // The caller's array is filled only after all four conversions succeed, although
          // _sensorReadings may already be partly overwritten on failure.
          Array.Copy(_sensorReadings, sensorReadings, MaxSensors);
        }
        catch (Exception)
        {
          ok = false;
        }
      }
      return ok;
    }

    // --------------------------------------------------------------
    // Read frame status response

    public override bool ReadStatus(ref FrameStatus[] frameStatus, ref float[] sensorReadings)
    {
      string[] reply = null;
      // Six fields are expected: two hex status words, one for each frame, followed by four
      // decimal raw sensor counts.
      bool ok = SendCommand("R_STATUS", out reply) && (reply.Length >= 6);
      if (ok)
      {
        try
        {
          ushort[] statusword = new ushort[MaxFrames];

          for (int i = 0; i < MaxFrames; i++)
          {
            statusword[i] = Convert.ToUInt16(reply[i], 16);
            frameStatus[i].IsRunning = (statusword[i] & 0x8000) != 0;
            frameStatus[i].AutoCBRtestInfo = (byte)((statusword[i] >> 13) & 0x03);
            // Example: word 8A05 (35333) gives running true, AutoCBRtestInfo 0, stop code (35333
            // >> 9) & 15 = 5 (sample break) and SamplesTaken 35333 & 511 = 5.
            frameStatus[i].StopReason = GetStopReason((byte)((statusword[i] >> 9) & 0x0F));
            frameStatus[i].SamplesTaken = (ushort)(statusword[i] & 0x01FF);
          }

          for (int i = 0; i < MaxSensors; i++)
          {
            _sensorReadings[i] = Convert.ToInt16(reply[i + 2]) * _sensorScaling[i];
          }
          Array.Copy(_sensorReadings, sensorReadings, MaxSensors);
        }
        catch (Exception)
        {
          ok = false;
        }
      }
      return ok;
    }

    // --------------------------------------------------------------
    // Read and cache scaling factors
    public override bool ReadScaling()
    {
      string[] reply;
      bool ok = SendCommand("R_SCALING", out reply);
      float[] scaling = null;
      if (ok && (reply.Length >= MaxSensors))
      {
        scaling = new float[MaxSensors];
        try
        {
          for (int i = 0; i < MaxSensors; i++)
          {
            scaling[i] = Convert.ToSingle(reply[i]);
          }
        }
        catch (Exception)
        {
          ok = false;
          scaling = null;
        }
      }
      // A failed or short reply replaces the cache with null, also when conversion fails
      // partway. Later readings then fail instead of using stale or missing factors.
      _sensorScaling = scaling;
      return ok;
    }

    // --------------------------------------------------------------
    public override int ReadData(BRAMEDEXDefinitions.Frame frame, int start, ref float[] dataPoints)
    {
      int n = -1;
      lock (_commandLock)
      {
        int rxlen;
        // The reply to R_DATA gives the length of the binary block that follows, and ReadBlock
        // must return exactly that many bytes.
        bool ok = SendCommand("R_DATA " + ((int)frame).ToString("d") + " " + start.ToString(), out rxlen);
        if (ok)
        {
          if (_commsIfc.ReadBlock(ref _rxBlock, 0, (ushort)rxlen) == rxlen) // Block transfer length must match size returned
          {
            // From here on, a block of the right length that fails a later check gives 0 points,
            // not -1.
            n = 0;
            // The block has a two-byte header, 16-bit values and a two-byte CRC. A length that is
            // a multiple of four makes the value count even, so load and displacement always come
            // in pairs.
            if (rxlen % 4 == 0)    // Check block valid
            {
              if ((_rxBlock[0] == 0xAA) && (_rxBlock[1] == 0x55))
              {
                // The CRC covers every byte except the last two, header included, and is compared
                // with the trailing pair read high byte first.
                ushort crc = CRC.CalcCRC16(ref _rxBlock, 0, rxlen - 2);
                ushort blockCrc = (ushort)(((ushort)_rxBlock[rxlen - 2] << 8) | (ushort)_rxBlock[rxlen - 1]);
                if (crc == blockCrc && _sensorScaling != null)
                {
                  float load_unit = (((int)frame == 0) ? _sensorScaling[0] : _sensorScaling[2]);
                  float disp_unit = (((int)frame == 0) ? _sensorScaling[1] : _sensorScaling[3]);
                  // Example: a 12-byte block holds (12 - 4) / 2 = 4 values at bytes 2 to 9,
                  // followed by its CRC at bytes 10 and 11.
                  n = (rxlen - 4) / 2;
                  int index = 2;
                  for (int j = 0; j < n; j++)
                  {
                    short retrieved = (short)(((short)_rxBlock[index] << 8) | (short)_rxBlock[index + 1]);
                    // Values alternate big-endian load then displacement, scaled by the factors of
                    // sensors 0 and 1 for frame 0, or sensors 2 and 3 otherwise.
                    dataPoints[j] = (float)retrieved * ((((j & 1) == 0) ? load_unit : disp_unit));
                    index += 2;
                  }
                }
              }
            }
          }
        }
      }
      return n;
    }

    // --------------------------------------------------------------
    public override bool SaveFile(string srcPath, string destPath)
    {
      bool ok = false;
      List<string> data;
      // Writing starts only when ReadFile succeeds and returns at least one line, so an empty
      // result never creates or truncates the destination.
      if (ReadFile(srcPath, out data) && data != null && (data.Count > 0))
      {
        try
        {
          using (StreamWriter file = new StreamWriter(destPath, false))    // Don't append
          {
            foreach (var item in data)
            {
              file.WriteLine(item);
            }
            file.Close();
          }
          ok = true;
        }
        catch (Exception e)
        {
          // The exception text is left in CmdReply for the caller, and false is returned.
          CmdReply = e.Message;
        }
      }
      return ok;
    }

    // --------------------------------------------------------------
    public override bool DeleteData(string param)
    {
      // The param argument is not used; NVCLR is sent with no arguments.
      bool ok = SendCommand("NVCLR", out CmdReply);
      if (ok)
      {
        // The command can succeed while the device still reports an error in the text, so the
        // reply is searched for the device's error markers.
        if (CmdReply.Contains("Error:") || CmdReply.Contains("COMMAND SYNTAX")) ok = false;
      }
      return ok;
    }

    // --------------------------------------------------------------
    // Read firmware version from device.
    protected override bool ReadFirmwareVersion()
    {
      // Defaults are set first, so a failed or short reply leaves version 0. Only the string is
      // taken from a reply of at least nine characters, and the numeric version stays 0.
      FirmwareVersion = 0;
      FirmwareVersionString = "0";
      string reply = "";
      bool ok = SendCommand("R_VER", out reply) && (reply.Length >= 9);
      if (ok)
      {
        try
        {
          FirmwareVersionString = reply;
        }
        catch (Exception)
        {
          ok = false;
        }
      }
      return ok;
    }

    // --------------------------------------------------------------
    // Convert stop reason code to device-specific reason
    public override StopReason GetStopReason(byte reasonCode)
    {
      // The status field carries four bits, so codes 10 to 15 map to UNKNOWN here.
      if (reasonCode >= reasons.Length) return UNKNOWN;
      return reasons[reasonCode];
    }

    #endregion
  }
}
