/*
 * Declares small data types nested in MainForm that pair a load with its PID gains, name the link
 * type, and bundle one frame's controls and sample buffer.
 */
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;
using System.IO.Ports;
using System.Net;		// Network access
using System.Net.Sockets;
using ZedGraph;				// Charting library
using Microsoft.Win32.SafeHandles;

namespace BRAMEDEX {
  public partial class MainForm : Form {

    private struct LoadPID {
      public float Load;
      public float Kp;
      public float Ki;
      public float Kd;
      public LoadPID(float load, float Q, float I, float D) {
        Load = load;
        // Q is stored inverted as the proportional gain, so Q = 4 gives Kp = 0.25, while Ki and Kd
        // are kept as given.
        Kp = 1.0f / Q;
        Ki = I;
        Kd = D;
      }
    }

    public enum CommsType {Ethernet, RS232}
    
    public struct FrameControls {
      public Button StartButton;
      public Button StartButtonAlt;
      public Label LblStatus;
      public Label LblNumSamples;
      public CheckBox ChkLoadVsTime;
    }

    public struct FrameSamples {
      public int SamplesDisplayed;
      public float[] Samples;
    }

  }	// public class MainForm : Form
}	// namespace BRAMEDEX
