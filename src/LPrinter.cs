using System;
using System.Runtime.InteropServices;
using System.Text;

namespace BRAMEDEX {
    /// <summary>
    /// Sends raw text to the default Windows printer through the spooler (winspool.drv), without
    /// GDI: Open starts a RAW document and its first page, Print writes text, Close ends them.
    /// </summary>
    public class LPrinter {

        /// <summary>
        /// Field order must match the spooler's DOC_INFO_1 layout, which StartDocPrinter reads at
        /// level 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class DOCINFOA {
            [MarshalAs(UnmanagedType.LPStr)] public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)] public string pOutputFile;
            [MarshalAs(UnmanagedType.LPStr)] public string pDataType;
        }

        [DllImport("winspool.drv", EntryPoint = "GetDefaultPrinterA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern bool GetDefaultPrinter(StringBuilder pszBuffer, ref int pcchBuffer);

        [DllImport("winspool.drv", EntryPoint = "OpenPrinterA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern bool OpenPrinter(string szPrinter, out IntPtr hPrinter, IntPtr pd);

        [DllImport("winspool.drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "StartDocPrinterA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern int StartDocPrinter(IntPtr hPrinter, int level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

        [DllImport("winspool.drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true)]
        private static extern bool WritePrinter(IntPtr hPrinter, byte[] pBytes, int dwCount, out int dwWritten);

        private IntPtr _hPrinter = IntPtr.Zero;

        public bool Open(string docName) {
            StringBuilder printerName = new StringBuilder(256);
            int size = printerName.Capacity;
            // The size is in characters. It fails when there is no default printer or the name is
            // longer than 256, and then OpenPrinter is skipped.
            if (!GetDefaultPrinter(printerName, ref size) || !OpenPrinter(printerName.ToString(), out _hPrinter, IntPtr.Zero))
                return false;

            DOCINFOA di = new DOCINFOA();
            di.pDocName = docName;
            // RAW passes the bytes to the printer unchanged, without driver rendering.
            di.pDataType = "RAW";
            // Returns the job id, or 0 on failure.
            if (StartDocPrinter(_hPrinter, 1, di) != 0) {
                if (StartPagePrinter(_hPrinter))
                    return true;
                // The document has started, so it is ended before the handle is closed.
                EndDocPrinter(_hPrinter);
            }
            ClosePrinter(_hPrinter);
            // Reset so a later Close does nothing.
            _hPrinter = IntPtr.Zero;
            return false;
        }

        public bool Print(string text) {
            // Encoding.ASCII writes '?' for any character above 127. Call this only after Open
            // returned true.
            byte[] data = Encoding.ASCII.GetBytes(text);
            int written;
            // A short write counts as a failure.
            return WritePrinter(_hPrinter, data, data.Length, out written) && written == data.Length;
        }

        public void Close() {
            if (_hPrinter != IntPtr.Zero) {
                // Page, document and handle are undone in reverse order of Open. The handle is
                // cleared, so a second call does nothing.
                EndPagePrinter(_hPrinter);
                EndDocPrinter(_hPrinter);
                ClosePrinter(_hPrinter);
                _hPrinter = IntPtr.Zero;
            }
        }
    }
}
