using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;

namespace BRAMEDEX
{
  /// <summary>
  /// Telnet link to the machine: port 23 of the host named in connectionDetails[0]. Text lines go
  /// out with CR LF and are echoed back by the machine; option requests are answered, SGA accepted
  /// and all others refused. Binary blocks (R_DATA, R_BINFILE) are read raw.
  /// </summary>
  public class Telnet : CommsInterface
  {
    private const int TelnetPort = 23;
    private const int ConnectTimeoutMs = 5000;
    private const int SignonTimeoutMs = 2000;

    private TcpClient _client;
    private NetworkStream _stream;
    private readonly Queue<byte> _rxQueue = new Queue<byte>(4096); // received, not yet consumed
    private readonly HashSet<int> _answered = new HashSet<int>();  // option requests already answered

    public Telnet()
    {
      _timeOutMs = 500;
      _lastErrorMsg = "";
      SignonReply = "";
    }

    public override bool Connect(string[] connectionDetails)
    {
      bool result = false;
      try
      {
        _client = new TcpConnect(connectionDetails[0], TelnetPort, ConnectTimeoutMs).Connect();
        _client.NoDelay = true;
        _stream = _client.GetStream();
        _rxQueue.Clear();
        _answered.Clear();

        // The machine opens with its option requests and then one sign-on line naming the product.
        int prevTimeout = _timeOutMs;
        _timeOutMs = SignonTimeoutMs;
        string signon = ReadLine();
        _timeOutMs = prevTimeout;

        if (signon != null && signon != "")
        {
          SignonReply = signon;
          result = true;
        }
        else
        {
          _lastErrorMsg = "No sign-on received from " + connectionDetails[0];
          Disconnect();
        }
      }
      catch (Exception ex)
      {
        _lastErrorMsg = ex.Message;
        Disconnect();
      }
      return result;
    }

    public override void Disconnect()
    {
      try
      {
        if (_stream != null) _stream.Close();
        if (_client != null) _client.Close();
      }
      catch { }
      _stream = null;
      _client = null;
    }

    public override bool IsConnected()
    {
      return (_client != null) && _client.Connected;
    }

    public override void ClearReceiveBuffer()
    {
      _rxQueue.Clear();
      try
      {
        byte[] discard = new byte[1024];
        while (IsConnected() && _client.Available > 0)
          _stream.Read(discard, 0, discard.Length);
      }
      catch (Exception ex)
      {
        Fail(ex);
      }
    }

    public override int ReadBlock(ref byte[] rxBlock, int offset, ushort len)
    {
      int received = 0;
      int deadline = Environment.TickCount + _timeOutMs;
      while (received < len)
      {
        if (_rxQueue.Count == 0)
        {
          if (!Fill(deadline))
            return IsConnected() ? received : -1;
          deadline = Environment.TickCount + _timeOutMs;
        }
        rxBlock[offset + received++] = _rxQueue.Dequeue();
      }
      return received;
    }

    public override string ReadLine()
    {
      StringBuilder line = new StringBuilder();
      int deadline = Environment.TickCount + _timeOutMs;
      for (; ; )
      {
        int b = ReadByte(deadline);
        if (b < 0) return null;
        if (b == (int)Verbs.IAC)
          AnswerOption(deadline);
        else if (b == '\n')
          return line.ToString();
        else if (b != '\r' && b != 0)
          line.Append((char)b);
      }
    }

    public override bool WriteLine(string str)
    {
      if (!IsConnected()) return false;
      try
      {
        byte[] data = Encoding.ASCII.GetBytes(str + "\r\n");
        _stream.Write(data, 0, data.Length);
      }
      catch (Exception ex)
      {
        Fail(ex);
        return false;
      }
      // The machine echoes each command line before its reply.
      string echo = ReadLine();
      if (echo != str)
      {
        _lastErrorMsg = "No echo from machine for: " + str;
        return false;
      }
      return true;
    }

    private int ReadByte(int deadline)
    {
      if (_rxQueue.Count == 0 && !Fill(deadline))
        return -1;
      return _rxQueue.Dequeue();
    }

    /// <summary>
    /// Waits until the deadline for bytes from the machine and queues them; false on timeout or a
    /// closed link.
    /// </summary>
    private bool Fill(int deadline)
    {
      if (!IsConnected()) return false;
      try
      {
        int remaining = deadline - Environment.TickCount;
        if (remaining < 0) remaining = 0;
        if (_client.Available == 0 && !_client.Client.Poll(remaining * 1000, SelectMode.SelectRead))
        {
          _lastErrorMsg = "Timeout waiting for machine";
          return false;
        }
        byte[] buffer = new byte[4096];
        int n = _stream.Read(buffer, 0, buffer.Length);
        if (n <= 0)
        {
          _lastErrorMsg = "Connection closed by machine";
          Disconnect();
          return false;
        }
        for (int i = 0; i < n; i++)
          _rxQueue.Enqueue(buffer[i]);
        return true;
      }
      catch (Exception ex)
      {
        Fail(ex);
        return false;
      }
    }

    /// <summary>
    /// Handles the bytes after an IAC in the text stream: DO/WILL SGA is accepted, any other
    /// option refused; each request is answered once.
    /// </summary>
    private void AnswerOption(int deadline)
    {
      int verb = ReadByte(deadline);
      if (verb != (int)Verbs.DO && verb != (int)Verbs.WILL && verb != (int)Verbs.DONT && verb != (int)Verbs.WONT)
        return;
      int option = ReadByte(deadline);
      if (option < 0 || verb == (int)Verbs.DONT || verb == (int)Verbs.WONT || !_answered.Add((verb << 8) | option))
        return;

      Verbs answer;
      if (verb == (int)Verbs.DO)
        answer = (option == (int)Options.SGA) ? Verbs.WILL : Verbs.WONT;
      else
        answer = (option == (int)Options.SGA) ? Verbs.DO : Verbs.DONT;
      try
      {
        _stream.Write(new byte[] { (byte)Verbs.IAC, (byte)answer, (byte)option }, 0, 3);
      }
      catch (Exception ex)
      {
        Fail(ex);
      }
    }

    private void Fail(Exception ex)
    {
      _lastErrorMsg = ex.Message;
      Disconnect();
    }
  }
}
