using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO.Ports;
using System.Net;		// Network access
using System.Net.Sockets;
using System.Threading;
using ZedGraph;				// Charting library
using Microsoft.Win32.SafeHandles;

namespace BRAMEDEX {
  public class NVSettings {	// NonVolatileSettings

    private Microsoft.Win32.RegistryKey _settingsKey = null;
	// _settingsKey opens (or creates) a key in the Windows Registry.
    	// It appears as a directory in RegEdit (Run -> regedit.exe)
    	// Here ...
    	// ... HKEY_CURRENT_USER is the base of the directory tree,
    	// ... "Software\\BRAMEDEX International\\Logger" is the sub-directory.
    	// The 'true' argument means we have write-access to HKEY_CURRENT_USER.

    public NVSettings(string settingsKey) {

      // The settingsKey argument is not used; the registry path is always the fixed one below,
      // opened with write access.
      _settingsKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\BRAMEDEX International\\Logger", true);
      
      // OpenSubKey returns null when the key is absent, so it is created on first run.
      if (_settingsKey == null) {
        _settingsKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\BRAMEDEX International\\Logger");
      }


    }

    public bool ReadString(string valueName, out string value, string defValue) {
      bool ok = false;
      try {
        value = (string)_settingsKey.GetValue(valueName);
        if (value != null) {
          ok = true;
        }
        else {
          value = defValue;
        }
      }
      catch (Exception ex)
      {
        _ = ex;
        value = defValue;
      }
      return ok;
    }

    /// <summary>
    /// Numbers are stored as strings; a missing or unparsable value yields defValue and returns
    /// false.
    /// </summary>
    public bool ReadSingle(string valueName, out float value, float defValue) {
      bool ok = false;
      value = 0.0f;
      try {
        string str = (string)_settingsKey.GetValue(valueName);
        if (str != null) {
          if (Single.TryParse(str, out value)) {
            ok = true;
          }
          else {
            value = defValue;
          }
        }
        else {
          value = defValue;
        }
      }
      catch (Exception ex)
      {
        _ = ex;
        value = defValue;
      }
      return ok;
    }

    /// <summary>
    /// Reads through ReadSingle, so a stored "3.7" gives 3 because the cast truncates toward zero.
    /// </summary>
    public bool ReadInt(string valueName, out int value, int defValue) {
      float _value;
      bool ok = ReadSingle(valueName, out _value, defValue);
      if (ok) {
        value = (int)_value;
      }
      else {
        value = defValue;
      }
      return ok;
    }

    public bool ReadUInt(string valueName, out uint value, uint defValue) {
      float _value;
      bool ok = ReadSingle(valueName, out _value, defValue);
      if (ok) {
        value = (uint)_value;
      }
      else {
        value = defValue;
      }
      return ok;
    }

    /// <summary>
    /// Any stored value of 1 or more reads as true; 0 reads as false.
    /// </summary>
    public bool ReadBool(string valueName, out bool value, bool defValue) {
      uint _value;
      bool ok = ReadUInt(valueName, out _value, (defValue) ? 1u : 0u);
      if (ok) {
        value = (_value > 0u) ? true : false;
      }
      else {
        value = defValue;
      }
      return ok;
    }

    /// <summary>
    /// On failure the checkbox keeps its current state rather than taking defValue.
    /// </summary>
    public bool ReadBool(string valueName, ref CheckBox cbx, bool defValue) {
      bool _value;
      bool ok = ReadBool(valueName, out _value, defValue);
      if (ok) {
        cbx.Checked = _value;
      }
      return ok;
    }

    public bool WriteString(string valueName, string value) {
      bool ok = true;
      try {
        _settingsKey.SetValue(valueName, value);
      }
      catch (Exception ex)
      {
        _ = ex;
        ok = false;
      }
      return ok;
    }

    public bool WriteSingle(string valueName, float value) {
      bool ok = true;
      try {
        // Stored as a string so ReadSingle can parse it back; the format follows the current
        // culture, so reading uses the same culture rules.
        _settingsKey.SetValue(valueName, value.ToString());	// Enforce string here ...
					// ... need to retain floating-point representation.
      }
      catch (Exception ex)
      {
        _ = ex;
        ok = false;
      }
      return ok;
    }

    public bool WriteInt(string valueName, int value) {
      return WriteSingle(valueName, value);
    }

    public bool WriteUInt(string valueName, uint value) {
      return WriteSingle(valueName, value);
    }
    public bool WriteBool(string valueName, bool value) {
      // Written as 1 or 0 so ReadBool can read it back through ReadUInt.
      return WriteSingle(valueName, value ? 1 : 0);
    }

  }	// public class NVSettings

// *****************************************

  public class TcpConnect {
	string _hostname; int _port; int _timeout;

	TcpClient connection;
	bool connected;
	Exception exception;

	public TcpConnect(string hostname, int port, int timeout) {
	  _hostname = hostname;
	  _port     = port;
	  _timeout  = timeout;
	}

	/// <summary>
	/// Connects on a background thread so the caller waits at most _timeout milliseconds. Returns
	/// the client, rethrows the connect error, or throws TimeoutException when neither arrived in
	/// time.
	/// </summary>
	public TcpClient Connect() {
	  connected = false;
	  exception = null;
	  Thread connectThread = new Thread(new ThreadStart(this.BeginConnect));
	  connectThread.IsBackground = true;
	  connectThread.Start();
	  // Join returns early as soon as BeginConnect finishes, successfully or not.
	  connectThread.Join(_timeout);
	  if (connected) {
	    connectThread.Abort();
	    return connection;
	  }
	  else if (exception == null) {
	    connectThread.Abort();
	    throw new TimeoutException(string.Format("Connection to {0} timed out", _hostname));
	  }
	  else {
	    connectThread.Abort();
	    throw exception;
	  }
	}

	/// <summary>
	/// Runs on the worker thread; sets either connected or exception, never both.
	/// </summary>
	void BeginConnect() {
	  try {
	    connection = new TcpClient(_hostname, _port);
	    connected = true;
	  }	// Class <TcpClient> is found in Namespace <System.Net.Sockets>.
	  	// It creates and connects a TCP socket.
	  	// It is the equal of a client-side IP socket.
	  	//
	  	// We are going to BeginConnect() immediately but it doesn't always
	  	// connect, if not connected then a Timeout will be thrown.
	  catch (Exception ex) {
	    exception = ex;
	  }
	}
  } // public class TcpConnect



} // namespace BRAMEDEX
