using System;

namespace BRAMEDEX
{
  /// <summary>
  /// Abstract class defining interface used for comms with device.
  /// </summary>
  public abstract class CommsInterface
  {
    /// <summary>
    /// Most recent error message from comms interface.
    /// </summary>
    protected string _lastErrorMsg;

    /// <summary>
    /// Timeout used when reading data.
    /// </summary>
    protected int _timeOutMs;

    /// <summary>
    /// Signon message received from device.
    /// </summary>
    public string SignonReply { get; protected set; }

    /// <summary>
    /// Gets string describing most recent error state in comms interface.
    /// </summary>
    /// <returns>Error message string.</returns>
    public virtual string GetLastError()
    {
      return _lastErrorMsg;
    }

    /// <summary>
    /// Gets comms read timeout value.
    /// </summary>
    /// <returns>Timeout in milliseconds.</returns>
    public virtual int GetTimeout()
    {
      return _timeOutMs;
    }

    /// <summary>
    /// Sets comms read timeout.
    /// </summary>
    /// <param name="timeout">Timeout value in milliseconds.</param>
    public virtual void SetTimeout(int timeout)
    {
      _timeOutMs = timeout;
    }

    /// <summary>
    /// Connects device to PC.
    /// </summary>
    /// <param name="connectionDetails">String array containing string parameters to be defined and used as required by the comms interface.</param>
    /// <returns><b>True</b> if command returned without error.</returns>
    public abstract bool Connect(string[] connectionDetails);

    /// <summary>
    /// Disconnects device from PC.
    /// </summary>
    public abstract void Disconnect();

    /// <summary>
    /// Checks if device is connected.
    /// </summary>
    /// <returns><b>True</b> if connected.</returns>
    public abstract bool IsConnected();

    /// <summary>
    /// Clear local receive buffer ready for new data from device.
    /// </summary>
    public abstract void ClearReceiveBuffer();

    /// <summary>
    /// Receives block data from device.
    /// Response to 'R_DATA' command.
    /// </summary>
    /// <param name="rxBlock">Output block data.</param>
    /// <param name="offset">Offset to start writing data.</param>
    /// <param name="len">Size of expected block.</param>
    /// <returns>Size of block received in bytes, or -1 if error.</returns>
    public abstract int ReadBlock(ref byte[] rxBlock, int offset, ushort len);

    /// <summary>
    /// Receives string data from device.
    /// </summary>
    /// <returns>String received from device.</returns>
    public abstract string ReadLine();

    /// <summary>
    /// Sends a string to device.
    /// </summary>
    /// <param name="str">String to be written to device.</param>
    /// <returns><b>True</b> if string successfully sent and echoed by device.</returns>
    public abstract bool WriteLine(string str);
  }
}
