// Part of the plain stand-in for the test machine (see Program.cs): its result files on disk.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace BramedexMachine
{
    /// <summary>
    /// The machine's storage card: a folder on disk. Paths from the logger are upper-cased, use
    /// '\' or '/' and may start with a separator, so they are matched case-insensitively.
    /// </summary>
    internal sealed class DataStore
    {
        public string Root { get; }

        public DataStore(string root)
        {
            Root = Path.GetFullPath(root);
            Directory.CreateDirectory(Root);
        }

        /// <summary>
        /// Resolves a logger path below <paramref name="baseDir"/>, matching each part without
        /// regard to case. Returns null if any part is missing or tries to leave the folder.
        /// </summary>
        public static string Resolve(string baseDir, string path)
        {
            string[] parts = (path ?? "").Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            string current = baseDir;
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i];
                if (part == "." || part == "..") return null;
                if (!Directory.Exists(current)) return null;
                bool last = i == parts.Length - 1;
                IEnumerable<string> entries = last ? Directory.GetFileSystemEntries(current) : Directory.GetDirectories(current);
                string match = entries.FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
                if (match == null) return null;
                current = match;
            }
            return current;
        }

        public static int PartCount(string path) =>
            (path ?? "").Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries).Length;

        /// <summary>A day folder name: 8 characters with '_' '_' or '-' '-' at 2 and 5.</summary>
        public static bool IsDayName(string name) =>
            name.Length == 8 && ((name[2] == '_' && name[5] == '_') || (name[2] == '-' && name[5] == '-'));

        /// <summary>A test folder the machine lists: no IMAGES, no '~', no spaces.</summary>
        public static bool IsListedTestFolder(string name)
        {
            string upper = name.ToUpperInvariant();
            return !upper.Contains("IMAGES") && !upper.Contains("~") && !upper.Contains(" ");
        }

        /// <summary>Test folders under the root, by name.</summary>
        public List<string> TestFolders() =>
            Directory.GetDirectories(Root).Where(d => IsListedTestFolder(Path.GetFileName(d)))
                     .OrderBy(d => Path.GetFileName(d), StringComparer.OrdinalIgnoreCase).ToList();

        /// <summary>
        /// Day folders of a folder, oldest first (by the date in the name: dd_MM_yy, or MM-dd-yy as
        /// the logger reads dashed names), then by name. R_FILES indexes into this same order.
        /// </summary>
        public static List<string> DayFolders(string folder)
        {
            if (folder == null || !Directory.Exists(folder)) return new List<string>();
            return Directory.GetDirectories(folder)
                .Where(d => IsDayName(Path.GetFileName(d)))
                .OrderBy(d => DayDate(Path.GetFileName(d)))
                .ThenBy(d => Path.GetFileName(d), StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        private static DateTime DayDate(string name)
        {
            try
            {
                bool us = name[2] == '-';
                string[] t = name.Split(us ? '-' : '_');
                int a = int.Parse(t[0], CultureInfo.InvariantCulture);
                int b = int.Parse(t[1], CultureInfo.InvariantCulture);
                int y = 2000 + int.Parse(t[2], CultureInfo.InvariantCulture);
                return us ? new DateTime(y, a, b) : new DateTime(y, b, a);
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>The .CSV files of a day folder, by name.</summary>
        public static List<string> CsvFiles(string dayFolder)
        {
            if (dayFolder == null || !Directory.Exists(dayFolder)) return new List<string>();
            return Directory.GetFiles(dayFolder)
                .Where(f => Path.GetExtension(f).Equals(".CSV", StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => Path.GetFileName(f), StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// R_FSINFO: test folders, day folders, data files and the checksum over their names,
        /// counted the way the logger counts its copy of the tree.
        /// </summary>
        public string Stats()
        {
            uint tfc = 0, dfc = 0, dc = 0, ck = 0;
            foreach (string tf in Directory.GetDirectories(Root))
            {
                string tfName = Path.GetFileName(tf).ToUpperInvariant();
                if (tfName.Length > 8 || tfName == "IMAGES" || tfName.Contains('~')) continue;
                tfc++;
                ck = Fold(ck, tfName);
                foreach (string day in Directory.GetDirectories(tf))
                {
                    string dayName = Path.GetFileName(day).ToUpperInvariant();
                    if (!IsDayName(dayName)) continue;
                    dfc++;
                    ck = Fold(ck, dayName);
                    foreach (string file in Directory.GetFiles(day))
                    {
                        string fileName = Path.GetFileName(file).ToUpperInvariant();
                        if (fileName.Length != 12 || fileName[2] != '-' || fileName[5] != '-') continue;
                        dc++;
                        ck = Fold(ck, fileName);
                    }
                }
            }
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3:X8}", tfc, dfc, dc, ck);
        }

        private static uint Fold(uint checksum, string name)
        {
            byte[] chars = Encoding.ASCII.GetBytes(name);
            return BRAMEDEX.CRC.CalcChecksum32(chars, 0, chars.Length, checksum);
        }

        /// <summary>The newest result file under the test folders, as /TF/DAY/FILE, or null.</summary>
        public string Latest()
        {
            string best = null, bestPath = null;
            DateTime bestTime = DateTime.MinValue;
            foreach (string tf in TestFolders())
                foreach (string day in DayFolders(tf))
                    foreach (string file in CsvFiles(day))
                    {
                        DateTime t = File.GetLastWriteTimeUtc(file);
                        if (best == null || t > bestTime || (t == bestTime && string.CompareOrdinal(file, bestPath) > 0))
                        {
                            bestTime = t;
                            bestPath = file;
                            best = "/" + Path.GetFileName(tf).ToUpperInvariant() + "/" + Path.GetFileName(day) + "/" + Path.GetFileName(file);
                        }
                    }
            return best;
        }

        /// <summary>The lines of a text file, blank lines left out (a blank line ends a listing).</summary>
        public static List<string> TextLines(string file)
        {
            string text = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(file));
            return text.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None)
                       .Where(l => l.Length > 0).ToList();
        }

        /// <summary>A file name in a folder that is not taken yet: the name, or one second later.</summary>
        public static string FreeName(string folder, DateTime when, Func<DateTime, string> nameOf)
        {
            for (int i = 0; i < 3600; i++)
            {
                string path = Path.Combine(folder, nameOf(when.AddSeconds(i)));
                if (!File.Exists(path)) return path;
            }
            return Path.Combine(folder, nameOf(when));
        }
    }
}
