// A plain stand-in for the BRAMEDEX test machine (a device), not the machine's firmware.
//
// It listens for the logger's telnet connection on 127.0.0.1 port 23 and answers the commands the
// logger sends (see src/Device*.cs) from state it keeps: a simulated test per frame, settings, and
// result files in a data folder on disk. One client at a time.
//
//   BramedexMachine.exe <DSU|ADR-Auto|ADR-Touch> <data folder>
//
// Standard input: MENU toggles the machine's main menu (off = another screen is showing),
// ESTOP toggles the E-stop.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace BramedexMachine
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: BramedexMachine <DSU|ADR-Auto|ADR-Touch> <data folder>");
                return 2;
            }

            MachineStandIn machine;
            try
            {
                machine = new MachineStandIn(args[0], args[1]);
                machine.Log = Console.Out;
                machine.Start();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("cannot start: " + ex.Message);
                return 1;
            }

            Console.WriteLine("{0} stand-in listening on 127.0.0.1:{1}, data in {2}",
                machine.Product, MachineStandIn.Port, Path.GetFullPath(args[1]));
            Console.WriteLine("type MENU to toggle the main menu, ESTOP to toggle the E-stop");

            for (;;)
            {
                string line = Console.ReadLine();
                if (line == null)
                {
                    // No console: keep serving until the process is ended.
                    Thread.Sleep(Timeout.Infinite);
                }
                switch (line.Trim().ToUpperInvariant())
                {
                    case "MENU":
                        machine.MainMenu = !machine.MainMenu;
                        Console.WriteLine(machine.MainMenu ? "main menu shown" : "main menu left (another screen showing)");
                        break;
                    case "ESTOP":
                        machine.EStop = !machine.EStop;
                        Console.WriteLine(machine.EStop ? "E-stop pressed" : "E-stop released");
                        break;
                    case "":
                        break;
                    default:
                        Console.WriteLine("commands: MENU, ESTOP");
                        break;
                }
            }
        }
    }

    /// <summary>
    /// The stand-in machine, runnable in-process by tests: Start() listens on 127.0.0.1:23 on a
    /// background thread, Stop() closes everything and frees the port.
    /// </summary>
    public class MachineStandIn
    {
        public const int Port = 23;

        private readonly object _lock = new object();
        private readonly IMachineModel _model;
        private TcpListener _listener;
        private TcpClient _client;
        private Thread _acceptThread;
        private Thread _tickThread;
        private volatile bool _running;

        /// <summary>"DSU", "ADR-Auto" or "ADR-Touch".</summary>
        public string Product { get; }

        /// <summary>Where connection events and test events are written; null for silence.</summary>
        public TextWriter Log { get; set; }

        /// <summary>True while the machine's screen shows its main menu (default).</summary>
        public bool MainMenu
        {
            get { lock (_lock) return _model.MainMenu; }
            set { lock (_lock) { _model.MainMenu = value; _model.Tick(); } }
        }

        /// <summary>True while the E-stop is pressed (default false).</summary>
        public bool EStop
        {
            get { lock (_lock) return _model.EStop; }
            set { lock (_lock) { _model.EStop = value; _model.Tick(); } }
        }

        public MachineStandIn(string product, string dataFolder)
        {
            if (dataFolder == null) throw new ArgumentNullException(nameof(dataFolder));
            Action<string> log = WriteLog;
            switch ((product ?? "").ToUpperInvariant())
            {
                case "DSU":
                    Product = "DSU";
                    _model = new DsuModel(new DataStore(dataFolder), log);
                    break;
                case "ADR-AUTO":
                    Product = "ADR-Auto";
                    _model = new AdrModel(true, new DataStore(dataFolder), log);
                    break;
                case "ADR-TOUCH":
                    Product = "ADR-Touch";
                    _model = new AdrModel(false, new DataStore(dataFolder), log);
                    break;
                default:
                    throw new ArgumentException("product must be DSU, ADR-Auto or ADR-Touch", nameof(product));
            }
        }

        /// <summary>Starts listening; returns once the port is bound.</summary>
        public void Start()
        {
            if (_running) throw new InvalidOperationException("already started");
            var listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            _listener = listener;
            _running = true;

            _acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "stand-in accept" };
            _tickThread = new Thread(TickLoop) { IsBackground = true, Name = "stand-in clock" };
            _acceptThread.Start();
            _tickThread.Start();
        }

        /// <summary>Closes the listener and any client; the port is free when this returns.</summary>
        public void Stop()
        {
            if (!_running) return;
            _running = false;
            try { _listener.Stop(); } catch { }
            TcpClient client = _client;
            if (client != null)
            {
                try { client.Client.Shutdown(SocketShutdown.Both); } catch { }
                try { client.Close(); } catch { }
            }
            _acceptThread.Join(2000);
            _tickThread.Join(2000);
            _listener = null;
            _client = null;
        }

        private void WriteLog(string text)
        {
            TextWriter w = Log;
            if (w == null) return;
            try { w.WriteLine(DateTime.Now.ToString("HH:mm:ss ", CultureInfo.InvariantCulture) + text); } catch { }
        }

        private void TickLoop()
        {
            while (_running)
            {
                lock (_lock)
                {
                    try { _model.Tick(); }
                    catch (Exception ex) { WriteLog("clock: " + ex.Message); }
                }
                Thread.Sleep(20);
            }
        }

        private void AcceptLoop()
        {
            while (_running)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch
                {
                    if (!_running) return;
                    Thread.Sleep(50);
                    continue;
                }
                if (!_running)
                {
                    client.Close();
                    return;
                }
                _client = client;
                WriteLog("client connected");
                try
                {
                    Serve(client);
                }
                catch (Exception ex)
                {
                    if (_running) WriteLog("link: " + ex.Message);
                }
                finally
                {
                    try { client.Close(); } catch { }
                    _client = null;
                    WriteLog("client gone");
                }
            }
        }

        // Telnet bytes
        private const byte IAC = 255, WILL = 251, WONT = 252, DO = 253, DONT = 254, SGA = 3;

        private void Serve(TcpClient client)
        {
            client.NoDelay = true;
            NetworkStream stream = client.GetStream();

            var signon = new Reply();
            signon.Raw(new byte[] { IAC, WILL, SGA, IAC, DO, SGA });
            signon.Line("BRAMEDEX " + Product + " stand-in");
            signon.WriteTo(stream);

            var line = new StringBuilder();
            int iacState = 0; // 0 text, 1 after IAC, 2 after IAC + option verb
            var buffer = new byte[4096];
            while (_running)
            {
                int n = stream.Read(buffer, 0, buffer.Length);
                if (n <= 0) return;
                for (int i = 0; i < n; i++)
                {
                    byte b = buffer[i];
                    if (iacState == 1)
                    {
                        iacState = (b == WILL || b == WONT || b == DO || b == DONT) ? 2 : 0;
                        continue;
                    }
                    if (iacState == 2)
                    {
                        iacState = 0;
                        continue;
                    }
                    if (b == IAC) { iacState = 1; continue; }
                    if (b == 0 || b == '\r') continue;
                    if (b != '\n')
                    {
                        line.Append((char)b);
                        continue;
                    }

                    string command = line.ToString();
                    line.Clear();
                    if (command.Length == 0) continue;

                    var reply = new Reply();
                    reply.Line(command); // echo
                    lock (_lock)
                    {
                        _model.Tick();
                        try
                        {
                            _model.Execute(command, reply);
                        }
                        catch (Exception ex)
                        {
                            WriteLog("command '" + command + "' failed: " + ex.Message);
                            reply = new Reply();
                            reply.Line(command);
                            reply.Line(_model.InternalFault);
                        }
                    }
                    reply.WriteTo(stream);
                }
            }
        }
    }

    /// <summary>What a product model provides to the server.</summary>
    internal interface IMachineModel
    {
        bool MainMenu { get; set; }
        bool EStop { get; set; }
        /// <summary>Reply line used if a command throws.</summary>
        string InternalFault { get; }
        /// <summary>Advances the simulated clock to now (tests, watchdogs).</summary>
        void Tick();
        /// <summary>Runs one command line, appending its reply (not the echo).</summary>
        void Execute(string line, Reply reply);
    }

    /// <summary>One reply: text lines ending CR LF and raw binary blocks, sent in one write.</summary>
    internal sealed class Reply
    {
        private readonly MemoryStream _data = new MemoryStream();

        public void Line(string text)
        {
            byte[] b = Encoding.GetEncoding(28591).GetBytes(text + "\r\n");
            _data.Write(b, 0, b.Length);
        }

        public void Raw(byte[] bytes)
        {
            _data.Write(bytes, 0, bytes.Length);
        }

        public void WriteTo(Stream stream)
        {
            byte[] b = _data.ToArray();
            stream.Write(b, 0, b.Length);
            stream.Flush();
        }

        /// <summary>The reply as text (first line), for the debug log.</summary>
        public string FirstLines(int skipLines)
        {
            string s = Encoding.GetEncoding(28591).GetString(_data.ToArray());
            string[] lines = s.Split(new[] { "\r\n" }, StringSplitOptions.None);
            return lines.Length > skipLines ? lines[skipLines] : "";
        }
    }

    internal static class Fmt
    {
        public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static string F(double v, string format) => v.ToString(format, Inv);

        public static bool TryFloat(string s, out float v) =>
            float.TryParse(s, NumberStyles.Float, Inv, out v);

        public static bool TryInt(string s, out int v) =>
            int.TryParse(s, NumberStyles.Integer, Inv, out v);

        public static uint FloatBits(float f) => BitConverter.ToUInt32(BitConverter.GetBytes(f), 0);

        /// <summary>0xAA 0x55, payload, CRC16 of everything before it, big-endian.</summary>
        public static byte[] Block(byte[] payload)
        {
            var block = new byte[payload.Length + 4];
            block[0] = 0xAA;
            block[1] = 0x55;
            Buffer.BlockCopy(payload, 0, block, 2, payload.Length);
            ushort crc = BRAMEDEX.CRC.CalcCRC16(ref block, 0, block.Length - 2);
            block[block.Length - 2] = (byte)(crc >> 8);
            block[block.Length - 1] = (byte)crc;
            return block;
        }

        /// <summary>Command words: split on spaces, empty entries removed.</summary>
        public static string[] Words(string line) =>
            line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
    }
}
