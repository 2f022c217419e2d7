/*
 * Loads, charts, lists and prints the results of a materials test read from a comma-separated
 * result file, in one of two layouts called DSU and ADR. DisplayTestResults and PrintTestResults
 * each check the lines for a layout, then pass them to ParseDSUFile or ParseADRFile. Those parsers
 * split each line into setting pairs and data points and feed every sample through AddSample,
 * which plots it on a ZedGraph pane and caches it in SI units. The cached samples let
 * SetDisplayMode redraw the same data with other axes without rereading the file. SetTestDetails
 * must run before samples are added, because it picks the units that AddSample converts into.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;
using System.IO;
using System.Media;
using System.Globalization;

namespace BRAMEDEX
{
    /// <summary>
    /// Each instance owns one load curve and one displacement curve on the pane of the control
    /// given to its constructor. It also keeps the SI sample cache and the interval used to turn a
    /// sample's position in that cache into a time value.
    /// </summary>
    public class TestResults
    {
        /// <summary>
        /// One reading of load and displacement; AddSample treats both fields as SI values and
        /// converts them only for plotting.
        /// </summary>
        public struct Sample
        {
            public float Load; 
            public float Displacement;

            /// <summary>
            /// Used by the parsers to wrap each parsed reading before it is handed to AddSample.
            /// </summary>
            public Sample(float initload, float initDisplacement)
            {
                Load = initload;
                Displacement = initDisplacement;
            }
        }

        public enum DisplayMode
        {
            LoadVsDisplacement,
            LoadVsTime,
            LoadAndDisplacementVsTime
        }

        public ZedGraphControl Graph;
        public GraphPane Chart;
        /// <summary>
        /// Created afresh by each PrintTestResults call and set only from the result file's own
        /// Units entry, so printing never changes the units used by the chart.
        /// </summary>
        public Units _printunits;
        private DisplayMode _displayMode;
        private Units _units;
        private LineItem _displacementLine;
        private LineItem _loadLine;
        /// <summary>
        /// Set by SetTestDetails; ConfigureY2Axis reads it to hide the load curve's point markers
        /// in load-versus-displacement mode for this kind of test.
        /// </summary>
        private bool _isMarshallTest;
        /// <summary>
        /// Set by DisplayTestResults even when the file is rejected, so after a failed load it
        /// describes the rejected file.
        /// </summary>
        public Boolean IsDSUTest;   // what the last DisplayTestResults took its file for

        /// <summary>
        /// Samples are held in SI units in arrival order, and a sample's index times
        /// _sampleInterval gives its time coordinate. The initial capacity of 2000 is not a limit;
        /// the list grows past it.
        /// </summary>
        private List<Sample> _samples = new List<Sample>(2000);
        /// <summary>
        /// Seconds between samples. ParseADRFile overwrites it with 0.25 and then with one over the
        /// file's sample rate, so after loading such a file it describes that file.
        /// </summary>
        private double _sampleInterval = 0.1;

        // Colours to be used to plot Load and Displacement graph lines respectively
        Color LoadColour1 = Color.Red;
        /// <summary>
        /// Frame 0 uses the first pair of colours and any other frame the second pair; both pairs
        /// draw displacement in green, so only the load colour tells frames apart.
        /// </summary>
        Color DisplacementColour1 = Color.Green;
        Color LoadColour2 = Color.Blue;
        Color DisplacementColour2 = Color.Green;

        //--------------------------------------------------------------------------
        // Constructor
        //--------------------------------------------------------------------------
        public TestResults(int frame, ZedGraphControl zedGraph, String title)
        {
            // The constructor ignores the control's other panes and works only on its main
            // GraphPane.
            Graph = zedGraph;
            Chart = zedGraph.GraphPane;
            
            // Fonts and auto-scaling are set once here; later calls only change titles, visibility
            // and symbol sizes.
            ConfigureGraphDims();
            
            // Gradient background from white to a pale yellow at a 45 degree angle.
            Chart.Fill = new Fill(Color.White, Color.FromArgb(255, 255, 166), 45);

            // The frame number chooses the starting colours; DisplayTestResults sets them again
            // from the frame read out of the loaded file.
            _loadLine = CreateCurve("Load vs Displacement", ((frame == 0) ? LoadColour1 : LoadColour2));
            _displacementLine = CreateCurve("Displacement", ((frame == 0) ? DisplacementColour1 : DisplacementColour2));

            // Load is added first and displacement second, and AddGraphCurves keeps the same order
            // after RemoveGraphCurves.
            Chart.CurveList.Add(_loadLine);
            Chart.CurveList.Add(_displacementLine);

            // _units must exist before SetTestDetails, which selects its setting and reads legend
            // text from it.
            _units = new Units();
            // Starts in SI units with a load-versus-displacement layout and an empty sample cache,
            // which also repaints the empty chart.
            SetTestDetails(title, Units.Setting.SI, false, DisplayMode.LoadVsDisplacement, true);
        }

        public void ConfigureGraphDims()
        {
            // Adjust axis fonts to a more graph friendly size
            Chart.XAxis.Title.FontSpec.Size = 10;
            Chart.XAxis.Scale.FontSpec.Size = 10;
            // MaxAuto lets RefreshChart's AxisChange rescale each axis to fit the data after every
            // change.
            Chart.XAxis.Scale.MaxAuto = true;

            Chart.YAxis.Title.FontSpec.Size = 10;
            Chart.YAxis.Scale.FontSpec.Size = 10;
            // Tic marks are drawn only on the axis side, not mirrored on the opposite edge of the
            // plot.
            Chart.YAxis.MajorTic.IsOpposite = false;
            Chart.YAxis.MinorTic.IsOpposite = false;
            // No highlighted zero line is drawn across the plot area.
            Chart.YAxis.MajorGrid.IsZeroLine = false;
            Chart.YAxis.Scale.MaxAuto = true;

            // The second Y axis is styled the same way but stays hidden except in
            // load-and-displacement-versus-time mode.
            Chart.Y2Axis.Title.FontSpec.Size = 10;
            Chart.Y2Axis.Scale.FontSpec.Size = 10;
            Chart.Y2Axis.MajorTic.IsOpposite = false;
            Chart.Y2Axis.MinorTic.IsOpposite = false;
            Chart.Y2Axis.MajorGrid.IsZeroLine = false;
            Chart.Y2Axis.Scale.MaxAuto = true;

            Chart.Title.FontSpec.Size = 12;
            Chart.Legend.FontSpec.Size = 9;
        }

        //--------------------------------------------------------------------------
        //  Refresh the details of the line's title etc. without clearing 
        //  the data points.  Must be called before adding any data points
        //  or the units displayed in the graph labels will be incorrect.
        //--------------------------------------------------------------------------
        public void SetTestDetails(
            String title,           // The test name
            Units.Setting units,    // The user setting
            Boolean isMarshallTest, // Work out what's plotted on curve
            DisplayMode mode, 
            Boolean bClearSamples)  // Clear the current data points if TRUE
        {
            // Units must be chosen first, because the Y axis title below and the legends in
            // ConfigureY2Axis read from _units.
            _units.Select(units);

            _displayMode = mode;
            // Stored before ConfigureY2Axis, which reads it when choosing the load marker size in
            // load-versus-displacement mode.
            _isMarshallTest = isMarshallTest;

            Chart.Title.Text = title;
            // The Y axis always shows force; the X axis and Y2 axis titles depend on the mode and
            // are set in ConfigureY2Axis.
            Chart.YAxis.Title.Text = _units.ForceLegend(true);
            // ConfigureY2Axis then sets the marker size to 0 for both time modes, so this value
            // lasts only in load-versus-displacement mode.
            _loadLine.Symbol.Size = isMarshallTest ? 0 : 4;

            ConfigureY2Axis(mode);

            // With false, the cached SI samples and the points already on the lines are kept, but
            // they stay in the units they were converted with.
            if (bClearSamples)
                ClearSamples(true);
        }

        //--------------------------------------------------------------------------
        //  Clear the test data from the current selected line
        //  Set bClearSampleCache to true that the cache of samples is also cleared.
        //--------------------------------------------------------------------------
        public void ClearSamples(Boolean bClearSampleCache)
        {
            // Passing false keeps the SI cache so SetDisplayMode can replay it; the lines are
            // emptied in both cases.
            if (bClearSampleCache)
                _samples.Clear();
            _loadLine.Clear();
            _displacementLine.Clear();
            // Repaints at once so an emptied chart does not keep showing old points.
            RefreshChart();
        }

        public void RemoveGraphCurves()
        {
            // Removes every curve on the pane, including any added by other code, but the two
            // LineItem objects and their points are kept for AddGraphCurves.
            Chart.CurveList.Clear();
        }

        public void AddGraphCurves()
        {
            // Adds both curves again with no check for duplicates, so calling this twice without
            // RemoveGraphCurves in between leaves each curve in the list twice.
            Chart.CurveList.Add(_loadLine);
            Chart.CurveList.Add(_displacementLine);
        }

        //--------------------------------------------------------------------------
        // Configure the period between samples.  Units in SECONDS.
        // 
        // Device sends a sample every .1s.  PC sends a sample every .25s.  Some
        // other PC programs supporting the device will work at different rates.
        //--------------------------------------------------------------------------
        public void SetSampleInterval(float interval)
        {
            // Affects only samples plotted after the call or replayed by SetDisplayMode; a zero
            // interval would place every time-mode point at x = 0.
            _sampleInterval = interval;
        }

        //--------------------------------------------------------------------------
        //  Adds a single sample point to the chart spline.  The X coordinate is calculated 
        //  by how many samples we already have collected * the sample frequency (in seconds)
        //--------------------------------------------------------------------------
        public void AddSample(Sample point)
        {
            // Sample is a struct, so pointSI is a separate copy and keeps the SI values while
            // point is converted below.
            Sample pointSI = point;   // kept in SI: SetDisplayMode converts the samples again
            point.Load = _units.ForceFromSI(point.Load);
            point.Displacement = _units.DisplacementFromSI(point.Displacement);
            // In the time modes the X value is the count of cached samples before this one times
            // the interval. With an interval of 0.25 the first sample lands at 0 and the fourth at
            // 0.75 s.
            switch (_displayMode)
            {
                case DisplayMode.LoadVsTime:
                    _loadLine.AddPoint(_samples.Count * _sampleInterval, point.Load);
                    break;

                case DisplayMode.LoadAndDisplacementVsTime:
                    _loadLine.AddPoint(_samples.Count * _sampleInterval, point.Load);
                    _displacementLine.AddPoint(_samples.Count * _sampleInterval, point.Displacement);
                    break;

                // Load-versus-displacement mode ignores time, so the X value is the converted
                // displacement.
                default:
                    _loadLine.AddPoint(point.Displacement, point.Load);
                    break;
            }
            // The sample is cached only after plotting, so _samples.Count above is the zero-based
            // index of this sample.
            _samples.Add(pointSI);
        }

        /// <summary>
        /// Plots a sample at a given index without caching it. SetDisplayMode uses it to replay the
        /// cache without adding each sample a second time.
        /// </summary>
        public void AddSample(Sample point, int index)
        {
            point.Load = _units.ForceFromSI(point.Load);
            point.Displacement = _units.DisplacementFromSI(point.Displacement);
            switch (_displayMode)
            {
                case DisplayMode.LoadVsTime:
                    _loadLine.AddPoint(index * _sampleInterval, point.Load);
                    break;

                case DisplayMode.LoadAndDisplacementVsTime:
                    _loadLine.AddPoint(index * _sampleInterval, point.Load);
                    _displacementLine.AddPoint(index * _sampleInterval, point.Displacement);
                    break;

                default:
                    _loadLine.AddPoint(point.Displacement, point.Load);
                    break;
            }
        }

        //--------------------------------------------------------------------------
        //  Read and Show test results
        //--------------------------------------------------------------------------
        public Boolean DisplayTestResults(
            Device device,
            String filename,
            List<string> fileLines,
            ListView listViewTestSummary, 
            ListView listViewDataset,
            out Boolean verified, out Boolean isMarshall)
        {
            // Both out values are set before any check, so a rejected or unreadable file reports
            // false for each.
            isMarshall = false;
            verified = false;

            // Is this a DSU result file?
            Boolean isDSUTest = false;
            // When connected, the device's product type decides which layout to expect; otherwise
            // the file's own lines decide.
            Boolean connected = MainForm.Instance.IsConnected();
            
            // Lower-casing the first line makes the "test type" and "ref" checks case-insensitive.
            String firstLine = (fileLines != null && fileLines.Count > 0) ? fileLines[0].ToLower() : "";
            Boolean isValid = false;

            if (connected)
            {
                isDSUTest = device.Type == Device.BRAMEDEXProduct.DSU;
                if (isDSUTest)
                {
                    // A DSU file needs at least 16 lines and a first line that mentions the test
                    // type.
                    isValid = ((fileLines.Count >= 16) && (firstLine.Contains("test type")));
                }
                else
                {
                    // The other layout needs at least 27 lines and a first line that mentions
                    // "ref".
                    isValid = ((fileLines.Count >= 27) && (firstLine.Contains("ref")));
                }
            }
            else
            {
                // When not connected the DSU layout is tested first, so a file that passes both
                // tests is read as DSU.
                if ((fileLines.Count >= 16) && (firstLine.Contains("test type")))
                {
                    isValid = true;
                    isDSUTest = true;
                }
                else if ((fileLines.Count >= 27) && (firstLine.Contains("ref")))
                {
                    isValid = true;
                    isDSUTest = false;
                }
            }
            IsDSUTest = isDSUTest;


            if (isValid)
            {
                // Stays 0 if parsing throws before a parser returns, which selects the first
                // colour pair below.
                int frame = 0;

                // Parse result file
                listViewTestSummary.SuspendLayout();
                listViewDataset.SuspendLayout();

                listViewTestSummary.Items.Clear();
                listViewDataset.Items.Clear();

                // The parsers clear the cache again; this also empties it if a parser throws
                // before getting that far.
                _samples.Clear();

                try
                {
                    List<string> settingPairs;
                    List<string> dataPoints;

                    if (isDSUTest)
                    {
                        // ParseDSUFile adds exactly three data entries per data line, so stepping
                        // by three keeps each row aligned.
                        frame = ParseDSUFile(filename, fileLines, out settingPairs, out dataPoints, out isMarshall);
                        // DSU files carry no checksum, so they are always reported as verified.
                        verified = true;

                        for (int i = 0; i < dataPoints.Count; i += 3)
                        {
                            ListViewItem lvi = new ListViewItem(dataPoints[i]);
                            lvi.SubItems.Add(dataPoints[i + 1]);
                            lvi.SubItems.Add(dataPoints[i + 2]);
                            listViewDataset.Items.Add(lvi);
                        }
                        // The first column holds the file's control value, labelled in seconds for
                        // a Marshall test and in millimetres otherwise.
                        listViewDataset.Columns[0].Text = ("Control " + ((isMarshall) ? "(secs)" : "(mm)"));
                    }
                    else
                    {
                        // ParseADRFile adds two entries per sample, the time and the load, so rows
                        // step by two.
                        frame = ParseADRFile(filename, fileLines, out settingPairs, out dataPoints, out verified);

                        for (int i = 0; i < dataPoints.Count; i += 2)
                        {
                            ListViewItem lvi = new ListViewItem(dataPoints[i]);
                            lvi.SubItems.Add(dataPoints[i + 1]);
                            listViewDataset.Items.Add(lvi);
                        }
                    }

                    // Settings come in key-value pairs; the parsers add an empty value for a key
                    // that has none, which keeps this stepping by two aligned.
                    for (int i = 0; i < settingPairs.Count; i += 2)
                    {
                        String key = settingPairs[i];
                        ListViewItem lvi = new ListViewItem(key);
                        String val;
                        // Only ADR files store the stop reason as a numeric code, which the device
                        // maps to a description. A value that is not a byte, or a lookup that
                        // throws, shows the raw text instead.
                        if (!isDSUTest && key == "Stop Reason")
                        {
                            try
                            {
                                byte reasonCode = Convert.ToByte(settingPairs[i + 1]);
                                val = device.GetStopReason(reasonCode).Description;
                            }
                            catch (Exception)
                            {
                                val = settingPairs[i + 1];
                            }
                            
                        }
                        else
                        {
                            val = settingPairs[i + 1];
                        }
                        lvi.SubItems.Add(val);
                        listViewTestSummary.Items.Add(lvi);
                    }
                }
                catch (Exception ex)
                {
                    // Any parsing error is reported here, but execution continues: colours are
                    // set, layout resumed and the chart refreshed with whatever was parsed, and
                    // the method still returns true.
                    MessageBox.Show("Unable to load test results, diagnostics follow:\n" + ex.Message, "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                // Chooses the curve colours from the frame read out of the file, so the two frames
                // are told apart by colour.
                _loadLine.Color = (frame == 0) ? LoadColour1 : LoadColour2;
                _displacementLine.Color = (frame == 0) ? DisplacementColour1 : DisplacementColour2;

                listViewTestSummary.ResumeLayout();
                listViewDataset.ResumeLayout();

                RefreshChart();
            }
            else
            {
                MessageBox.Show("Invalid Result File", "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // True means only that the file passed the layout check, not that it parsed without
            // error.
            return isValid;
        }

        private void SelectPrintUnits(string unit)
        {
            // Any other text leaves _printunits at its current setting, so the SI, Metric and
            // Imperial spellings must match exactly.
            switch (unit)
            { 
              case "SI":
                  _printunits.Select(Units.Setting.SI);
                  break;
              case "Metric":
                  _printunits.Select(Units.Setting.Metric);
                  break;
              case "Imperial":
                  _printunits.Select(Units.Setting.Imperial);
                  break;
              default:
                  break;
            }
        }

        private string GetFailureTypeString(byte type)
        {
            // Codes 10 to 15 map to ASTM types 1 to 6; any other code prints as "0".
            switch (type)
            {
                case 10: return "ASTM Type 1";
                case 11: return "ASTM Type 2";
                case 12: return "ASTM Type 3";
                case 13: return "ASTM Type 4";
                case 14: return "ASTM Type 5";
                case 15: return "ASTM Type 6";
                default: return "0";
            }
        }
        //--------------------------------------------------------------------------
        //  print test results
        //--------------------------------------------------------------------------
        public Boolean PrintTestResults(Device device,String filename, List<string> fileLines, ListView listViewTestSummary, ListView listViewDataset,
            out Boolean verified, out Boolean isMarshall)
        {
            // Uses the same layout checks as DisplayTestResults but writes a tab-separated text
            // file instead of filling the lists, which it takes but never uses.
            isMarshall = false;
            verified = false;

            Boolean connected = MainForm.Instance.IsConnected();

            String firstLine = (fileLines != null && fileLines.Count > 0) ? fileLines[0].ToLower() : "";

            Boolean isValid = false;
            Boolean isDSUTest = false;
            if (connected)
            {
                if (device.Type == Device.BRAMEDEXProduct.DSU)
                {
                    isValid = ((fileLines.Count >= 16) && (firstLine.Contains("test type")));
                    // Unlike DisplayTestResults, IsDSUTest is not updated here.
                    isDSUTest = true;
                }
                else
                {
                    isValid = ((fileLines.Count >= 27) && (firstLine.Contains("ref")));
                }
            }
            else
            {
                // Check lines to see what file we are parsing.
                if ((fileLines.Count >= 16) && (firstLine.Contains("test type")))
                {
                    // DSU file 
                    isValid = true;
                    isDSUTest = true;
                }
                else if ((fileLines.Count >= 27) && (firstLine.Contains("ref")))
                {
                    // Ref machine file
                    isValid = true;
                }
            }

            if (isValid)
            {
                // Parse result file
                List<string> settingPairs;
                List<string> dataPoints;
                // CreatePrintList fills this with 18 label-value pairs; each known setting key
                // below overwrites the value at a fixed odd index.
                List<string> PrintPairs=new List<string>();
                try
                {
                    if (isDSUTest)
                    {
                        // Both parsers clear and replot the chart and may change _sampleInterval,
                        // so printing also redraws the graph from this file.
                        ParseDSUFile(filename, fileLines, out settingPairs, out dataPoints, out isMarshall);
                        verified = true;
                    }
                    else
                        ParseADRFile(filename, fileLines,
                            out settingPairs, out dataPoints, out verified);
                   
                    // A new Units object is made for each print so conversions follow the file's
                    // own Units entry, never the chart's setting.
                    _printunits = new Units();
                    CreatePrintList(out PrintPairs);
                    for (int i = 0; i < settingPairs.Count; i += 2)
                    {
                        String key = settingPairs[i];
                        String val = settingPairs[i + 1];
                        float tmpValue,Pvalue;
                        double temp;
                        // The switch on each key replaces the value slot after its label: S/N at
                        // 1, Mode at 3, and so on up to Comments at 35. Keys with no case are left
                        // out of the printout.
                        switch(key)
                        { 
                          case "S/N":
                           PrintPairs.RemoveAt(1);
                           PrintPairs.Insert(1, val);
                            break;
                          case "Mode":
                            // A mode of "1" prints as "1 :Compression"; any other value, even an
                            // empty one, is labelled Flexure.
                            if (val == "1")
                                val = val + " :Compression";
                            else
                                val = val + " :Flexure";
                           PrintPairs.RemoveAt(3);
                           PrintPairs.Insert(3, val);
                           break;
                           case "Date":
                           PrintPairs.RemoveAt(5);
                           PrintPairs.Insert(5, val);
                           break;
                           case "Time":
                           PrintPairs.RemoveAt(7);
                           PrintPairs.Insert(7, val);
                           break;
                           case "Group":
                           PrintPairs.RemoveAt(9);
                           PrintPairs.Insert(9, val);
                           break;
                           case "Ref":
                           PrintPairs.RemoveAt(11);
                           PrintPairs.Insert(11, val);
                           break;
                           case "Shape":
                           PrintPairs.RemoveAt(13);
                           PrintPairs.Insert(13, val);
                           break;
                           // Conversions only use the file's units if the Units line comes before
                           // the load, stress and dimension lines; until then _printunits keeps
                           // the setting a new Units starts with.
                           case "Units":
                           PrintPairs.RemoveAt(15);
                           PrintPairs.Insert(15, val);
                           SelectPrintUnits(val);
                           break;
                           case "Peak Load":
                           // float.Parse throws on bad text, and the outer catch then reports a
                           // load error and the file is not written.
                           tmpValue = float.Parse(val);
                           Pvalue = _printunits.ForceFromSI(tmpValue);
                           // Non-SI values are rounded to whole numbers, so a converted 1234.6
                           // prints as "1235"; SI values print unrounded.
                           if (_printunits.GetSetting() != Units.Setting.SI)
                           {
                               temp = Math.Round((double)Pvalue);
                               val = temp.ToString();
                           }
                           else
                               val = Pvalue.ToString();
                           val = val + " ";
                           val = val + _printunits.LoadLegend();
                           PrintPairs.RemoveAt(17);
                           PrintPairs.Insert(17, val);
                           break;
                           case "Pace Rate":
                           tmpValue = float.Parse(val);
                           Pvalue = _printunits.ForceFromSI(tmpValue);
                           if (_printunits.GetSetting() != Units.Setting.SI)
                           {
                               temp = Math.Round((double)Pvalue);
                               val = temp.ToString();
                           }
                           else
                               val = Pvalue.ToString();
                           val = val + " ";
                           val = val + _printunits.LoadRateLegend();
                           PrintPairs.RemoveAt(19);
                           PrintPairs.Insert(19, val);
                           break;
                           case "Peak Stress":
                           tmpValue = float.Parse(val);
                           Pvalue = _printunits.PressureFromSI(tmpValue);
                           if (_printunits.GetSetting() != Units.Setting.SI)
                           {                              
                               // Stress in non-SI units keeps two decimals, so 3.14159 prints as
                               // "3.14".
                               temp = Math.Round((double)Pvalue, 2);
                               val = temp.ToString();
                           }
                           else
                               val = Pvalue.ToString();

                           val = val + " ";
                           val = val + _printunits.PressureLegend(false);
                           PrintPairs.RemoveAt(21);
                           PrintPairs.Insert(21, val);
                           break;

                           case "Dimension-1":
                           tmpValue = float.Parse(val);
                           // Each of the three dimensions is converted with the print-specific
                           // displacement conversion and always rounded to two decimals, whatever
                           // the units.
                           temp = Math.Round((double)_printunits.Print_DisplacementFromSI(tmpValue), 2);
                           val = temp.ToString();
                           val = val + " ";
                           val = val + _printunits.Print_DisplacementLegend(false);
                           PrintPairs.RemoveAt(23);
                           PrintPairs.Insert(23, val);
                           break;
                           case "Dimension-2":
                           tmpValue = float.Parse(val);
                           temp = Math.Round((double)_printunits.Print_DisplacementFromSI(tmpValue), 2);
                           val = temp.ToString();
                           val = val + " ";
                           val = val + _printunits.Print_DisplacementLegend(false);
                           PrintPairs.RemoveAt(25);
                           PrintPairs.Insert(25,val);
                           break;
                           case "Dimension-3":
                           tmpValue = float.Parse(val);
                           temp = Math.Round((double)_printunits.Print_DisplacementFromSI(tmpValue), 2);
                           val = temp.ToString();
                           val = val + " ";
                           val = val + _printunits.Print_DisplacementLegend(false);
                           PrintPairs.RemoveAt(27);
                           PrintPairs.Insert(27, val);
                           break;
                           // The age value is printed as stored with " days" appended.
                           case "Sample Age":
                           PrintPairs.RemoveAt(29);
                           val = val + " days";
                           PrintPairs.Insert(29, val);
                           break;
                           case "Failure Type":
                           // Convert.ToByte throws on text outside 0 to 255, which aborts the
                           // whole printout through the outer catch.
                           byte failtype = Convert.ToByte(val);
                           val = GetFailureTypeString(failtype);
                           PrintPairs.RemoveAt(31);
                           PrintPairs.Insert(31, val);
                           break;
                           case "Stop Reason":
                           // A numeric code is replaced by the device's description; if that
                           // fails, val keeps the file's text.
                           try
                           {
                               byte reasonCode = Convert.ToByte(settingPairs[i + 1]);
                               val = device.GetStopReason(reasonCode).Description;
                           }
                           catch (Exception)
                           {
                               // A DSU file holds its stop reason as text.
                           }
                           PrintPairs.RemoveAt(33);
                           PrintPairs.Insert(33, val);
                           break;
                           case "Comments":
                           PrintPairs.RemoveAt(35);
                           PrintPairs.Insert(35, val);
                           break;
                           default: 
                               break;
                        }
                        
                    }

                    // This is the last created result file that can be printed.
                    using (TextWriter lastPrintFile = new StreamWriter(Path.Combine(Path.GetTempPath(), "ResultsWithComments.txt")))
                    {
                        // Each pair becomes one line: the padded label, a tab, then the value,
                        // which is empty when the file had no matching key.
                        for (int i = 0; i < PrintPairs.Count; i += 2)
                        {
                            lastPrintFile.Write(PrintPairs[i]);
                            lastPrintFile.Write("\t");
                            lastPrintFile.WriteLine(PrintPairs[i+1]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Unable to load test results, diagnostics follow:\n" + ex.Message, "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            else
            {
                MessageBox.Show("Invalid Result File", "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return isValid;
        }

        //--------------------------------------------------------------------------
        //  Refresh the Zed Graph control.  Auto scale axis and handle invalidation.
        //--------------------------------------------------------------------------
        public void RefreshChart()
        {
            // AxisChange recomputes the auto-scaled axis ranges; Invalidate and Update then force
            // an immediate repaint instead of waiting for the message loop.
            Chart.AxisChange();
            Graph.Invalidate();
            Graph.Update();
        }

        //--------------------------------------------------------------------------
        //  Configure the mode defining what the graph plots.  As we're changing
        //  modes we want to keep our sample data but reprocess it which will
        //  recalculate the X coordinates and refresh the lines.
        //--------------------------------------------------------------------------
        public void SetDisplayMode(DisplayMode mode)
        {
            // The cache is kept so the SI samples can be replotted with the new X coordinates.
            ClearSamples(false);
            // Axis titles, Y2 visibility and marker sizes are set from the argument, so it does
            // not matter that _displayMode changes after this call.
            ConfigureY2Axis(mode);
            _displayMode = mode;
            for (int i = 0; i < _samples.Count; ++i)
            {
                // The index overload plots without re-caching, so the cache keeps its length.
                // Points are converted with the current units, so a units change made before this
                // call shows up here.
                AddSample(_samples[i], i);
            }
            RefreshChart();
        }

        //--------------------------------------------------------------------------
        //  Read all the samples from the results file. Determine which frame
        //  it's from, and populate the setting pairs (device settings at time
        //  of running test), and the data points themselves.
        //--------------------------------------------------------------------------
        int ParseADRFile(
            System.String filename,
            List<String> fileLines,
            out List<String> settingPairs,      // "setting name = value" pairs
            out List<String> dataPoints,        // "time, dist, load" tuples
            out bool verified)
        {
            int frame = 0;
            Units.Setting testUnits = Units.Setting.SI;
            // Four samples per second matches the 0.25 s interval set below and is used if the
            // file has no valid sample rate.
            float sampleRate = 4.0f;    // Result sample rate
            // Initial value is set to what it's always been to ensure that old files open the same
            _sampleInterval = 0.25;

            settingPairs = new List<String>();
            dataPoints = new List<string>();
            verified = false;

            // They're indexed so we can find them later
            Boolean parsedFrameNo = false;
            Boolean parsedUnits = false;
            Boolean parsedShape = false;
            Boolean parsedSampleRate = false;

            // Cache the result file's verification time if it's present
            ulong verifiedTime = 0; // 0xNNNNNNNNNNNNNNNN hex from timestamp
            Boolean parsedTimestamp = false;

            Char[] delimiterChars = { ',', '\r', '\n' };

            // Clear current graph line
            ClearSamples(true);

            // Process the entire file, no easy way to break out partway through
            foreach (String line in fileLines)
            {
                // Splitting also drops carriage returns and newlines and removes empty fields, so
                // a trailing comma adds no token.
                String[] tokens = line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);

                if ((tokens.Length < 1) ||
                    (tokens[0].Length < 1))
                {
                    continue;
                }

                // Only process lines that we think are test results rather than setting values
                char firstCharOfKey = tokens[0][0];
                // Keys are tested by first character only, so a setting whose name begins with a
                // digit would be read as data.
                if (!Char.IsDigit(firstCharOfKey))
                {
                    // If the first token starts with a semicolon we need to remove it
                    String key = ((firstCharOfKey == ';') ? tokens[0].Substring(1) : tokens[0]);

                    if (tokens.Length > 1)
                    {
                        String value = tokens[1];

                        // The else-if chain lets a line feed at most one parser. Because
                        // ParseFrameNo also matches "Mode", the first Mode line may set the frame.
                        if (!parsedFrameNo && ParseFrameNo(tokens, ref frame))
                        {
                            parsedFrameNo = true;
                        }
                        else if (!parsedUnits && ParseTestUnits(tokens, ref testUnits))
                        {
                            // The stored value becomes the units legend text instead of the file's
                            // numeric code.
                            value = Units.Legend(testUnits); // Sub out the value with a textual form
                            parsedUnits = true;
                        }
                        else if (!parsedShape && ParseADRShape(tokens, ref value))
                        {
                            parsedShape = true;
                        }
                        else if (!parsedSampleRate && ParseSampleRate(tokens, ref sampleRate))
                        {
                            // The interval is the inverse of the rate, so a rate of 10 gives 0.1
                            // s; ParseSampleRate rejects zero, so this never divides by zero.
                            _sampleInterval = 1.0 / sampleRate;
                            parsedSampleRate = true;
                        }

                        // We need to omit the Timestamp from the result amends otherwise the result file verification will fail
                        if (key.Contains("Timestamp"))
                        {
                            parsedTimestamp = ulong.TryParse(value, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture.NumberFormat, out verifiedTime);
                        }
                        else if (!key.Contains("Time (s)")) // Do not include backup file "Time (s)" field in setting as it is included in the data field.
                        {
                            settingPairs.Add(key);
                            settingPairs.Add(value);
                        }
                    }
                    else
                    {
                        settingPairs.Add(key);
                        // A key with no value still adds a second entry so settingPairs always
                        // holds whole pairs.
                        settingPairs.Add("");   // Needs to keep its position in the list otherwise everything gets misaligned
                    }
                }
                else
                {
                    float seconds = 0;
                    float load = 0;
                    Boolean foundData;

                    if (tokens.Length > 1)
                    {
                        // Two tokens mean time then load; both must parse or the line is skipped.
                        foundData = float.TryParse(tokens[0], out seconds) && float.TryParse(tokens[1], out load);
                    }
                    else
                    {
                        foundData = float.TryParse(tokens[0], out load);
                        // A single token is a load only, and its time comes from the sample count.
                        // With the default interval of 0.25 the third such line gets 0.50 s.
                        seconds = (float)(_samples.Count * _sampleInterval);
                    }

                    // Data's after the settings, once we have both display it in the
                    // UI and plot it on the graph.
                    if (foundData)
                    {
                        // The first valid sample switches the chart to load versus time, titled
                        // with the file name and using the units read so far, and clears the
                        // chart.
                        if (_samples.Count == 0)
                        {
                            // Let's rename the graph title to the file name when we get the first sample
                            // ready to plot the graph
                            SetTestDetails(filename, testUnits, false, DisplayMode.LoadVsTime, true);
                        }
                        // The list shows time with two decimals and load with three, while the
                        // chart gets the full-precision value.
                        dataPoints.Add(seconds.ToString("0.00"));
                        dataPoints.Add(load.ToString("0.000"));

                        // There's no displacement in this data format, so set its value to 0
                        TestResults.Sample sample = new Sample(load, 0);
                        // The value is passed to AddSample as if it were SI.
                        AddSample(sample);
                    }
                }
            }

            // Verification, if this result file is not that read from the result file directory,
            // then attempting to read the parent directory can throw an exception
            if (parsedTimestamp)
            {
                // A path starting with a slash or backslash that does not exist as given is taken
                // as relative to the machine's result folder.
                if (((filename[0] == '/') || (filename[0] == '\\')) && !File.Exists(filename))
                {
                    filename = MainForm.Instance.MachineTestResultsPath + filename;
                }

                try
                {
                    // We're ignoring the last 28 bytes which includes the result amend block
                    byte[] fileData = File.ReadAllBytes(filename);
                    // The last 28 bytes are left out of the checksum; a file of 28 bytes or fewer
                    // is never verified.
                    if (fileData.Length > 28)
                    {
                        // Two CRC-32 passes over the same bytes with different seeds give the high
                        // and low halves of a 64-bit value.
                        UInt32 a = CRC.CalcCRC32(fileData, 0, (fileData.Length - 28), 0x6DF49213);
                        UInt32 b = CRC.CalcCRC32(fileData, 0, (fileData.Length - 28), 0x796FA158);

                        // a fills the upper 32 bits and b the lower 32 bits, so a = 1 and b = 2
                        // give 0x0000000100000002.
                        UInt64 dataCRC = ((UInt64)a << 32) | (UInt64)b;

                        verified = (dataCRC == verifiedTime);
                    }
                }
                catch
                {
                }
            }
            return frame;
        }

        //--------------------------------------------------------------------------
        //  This func is used to create list for print
        //--------------------------------------------------------------------------
        void CreatePrintList(out List<String> PrintPairs)
        {
            // The order here sets the printout order, and PrintTestResults overwrites values by
            // fixed odd indices 1 to 35, so a label added or moved here must match those indices.
            PrintPairs = new List<String>();
            PrintPairs.Add("Serial No     ");
            PrintPairs.Add(""); 
            PrintPairs.Add("Operating Mode");
            PrintPairs.Add("");
            PrintPairs.Add("Date          ");
            PrintPairs.Add("");
            PrintPairs.Add("Time          ");
            PrintPairs.Add("");  
            PrintPairs.Add("Sample Group  ");
            PrintPairs.Add("");
            PrintPairs.Add("Sample Ref    ");
            PrintPairs.Add("");
            PrintPairs.Add("Sample Type   ");
            PrintPairs.Add("");
            PrintPairs.Add("Sample Units   ");
            PrintPairs.Add("");
            PrintPairs.Add("Maximum Load   ");
            PrintPairs.Add("");
            PrintPairs.Add("Pace Rate      ");
            PrintPairs.Add("");
            PrintPairs.Add("Stress         ");
            PrintPairs.Add("");
            PrintPairs.Add("Sample Length  ");
            PrintPairs.Add("");
            PrintPairs.Add("Sample Width   ");
            PrintPairs.Add("");
            PrintPairs.Add("Sample Height  ");
            PrintPairs.Add("");
            PrintPairs.Add("Sample Age     ");
            PrintPairs.Add("");
            PrintPairs.Add("Failure Type   ");
            PrintPairs.Add("");
            PrintPairs.Add("Stopped due to ");
            PrintPairs.Add("");
            PrintPairs.Add("Comments       ");
            PrintPairs.Add("");
        }
        /// <summary>
        /// Reads the DSU layout: lines with two or more tokens are settings until one contains
        /// "Control value", and every non-empty line after it is data. Returns the frame read from
        /// the settings and reports through isMarshallTest whether any settings line mentions
        /// "MARSHALL".
        /// </summary>
        int ParseDSUFile(
            System.String filename,
            System.Collections.Generic.List<String> fileLines,
            out List<String> settingPairs,      // "setting name = value" pairs
            out List<String> dataPoints,        // "time, dist, load" tuples
            out Boolean isMarshallTest)
        {
            Units.Setting testUnits = Units.Setting.SI;
            Boolean dataPointsExtracted = false;
            Boolean parsedUnits = false; // Index so we can find it later
            Boolean parsedFrameNo = false; // Index so we can find it later
            int frame = 0;
            isMarshallTest = false;

            settingPairs = new List<String>();
            dataPoints = new List<string>();

            Char[] delimiterChars = { ',', '\r', '\n' };
            foreach (String line in fileLines)
            {
                String[] tokens = line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);

                // Lines that hold only delimiters yield no tokens and are skipped, both before and
                // after the data header.
                if (tokens.Length == 0)
                {
                    continue;
                }

                if (dataPointsExtracted == true)
                {
                    // Each data line is plotted only if its second and third tokens parse; the
                    // list rows below are added either way.
                    ParseDSUChannelData(tokens);
                    dataPoints.Add(tokens[0]);

                    // Every data line adds exactly three entries, padding missing ones with empty
                    // text, so DisplayTestResults can step through them by threes.
                    if (tokens.Length >= 3)
                    {
                        dataPoints.Add(tokens[1]);
                        dataPoints.Add(tokens[2]);
                    }
                    else
                    {
                        dataPoints.Add("");
                        dataPoints.Add("");
                    }
                    continue;
                }

                // Single-token lines before the data header are ignored, so settings without a
                // value are not listed.
                if (tokens.Length > 1)
                {
                    if (line.Contains("Control value"))
                    {
                        dataPointsExtracted = true;
                        // The chart is reset and set up here, so only settings that come before
                        // the data header affect its units and markers.
                        SetTestDetails(filename, testUnits, isMarshallTest, DisplayMode.LoadVsDisplacement, true);
                    }
                    else
                    {
                        settingPairs.Add(tokens[0]);
                        settingPairs.Add(tokens[1]);

                        // As in ParseADRFile, a line feeds at most one check, so a frame or units
                        // line is never tested for "MARSHALL".
                        if (!parsedFrameNo && ParseFrameNo(tokens, ref frame))
                        {
                            parsedFrameNo = true;
                        }
                        else if (!parsedUnits && ParseTestUnits(tokens, ref testUnits))
                        {
                            parsedUnits = true;
                        }
                        else if (!isMarshallTest && line.Contains("MARSHALL"))
                        {
                            isMarshallTest = true;
                        }
                    }
                }
            }
            return frame;
        }

        //--------------------------------------------------------------------------
        LineItem CreateCurve(
            string title,
            Color curveColour)
        {
            // Each curve gets filled circle markers in its own colour; ConfigureY2Axis later sets
            // the marker size to 0 to hide them in the time modes.
            LineItem curve = new LineItem(title);
            curve.Color = curveColour;
            curve.Symbol = new Symbol(SymbolType.Circle, curveColour);
            curve.Symbol.Fill = new Fill(curveColour);

            // Sets the size of the LineItem as well as the displacement unit markers
            curve.Symbol.Size = 4;
            return curve;
        }

        //--------------------------------------------------------------------------
        void ConfigureY2Axis(DisplayMode mode)
        {
            // Sets the X axis title, Y2 visibility, curve labels and marker sizes for the given
            // mode.
            switch (mode)
            {
                case DisplayMode.LoadVsTime:
                    Chart.XAxis.Title.Text = "Time (s)";
                    // Load versus time hides the displacement curve's legend entry and the second
                    // Y axis.
                    Chart.Y2Axis.IsVisible = false;
                    _loadLine.Symbol.Size = 0;
                    _loadLine.Label.Text = "Load";
                    _displacementLine.Label.IsVisible = false;
                    break;

                case DisplayMode.LoadAndDisplacementVsTime:
                    Chart.XAxis.Title.Text = "Time (s)";
                    Chart.Y2Axis.Title.Text = _units.DisplacementLegend(true);
                    Chart.Y2Axis.IsVisible = true;
                    _loadLine.Symbol.Size = 0;
                    _loadLine.Label.Text = "Load";
                    // Displacement is plotted against the second Y axis so its scale is
                    // independent of load.
                    _displacementLine.IsY2Axis = true;
                    _displacementLine.Label.IsVisible = true;
                    _displacementLine.Symbol.Size = 0;
                    break;

                case DisplayMode.LoadVsDisplacement:
                    // In load-versus-displacement mode the X axis shows displacement in the
                    // current units.
                    Chart.XAxis.Title.Text = _units.DisplacementLegend(true);
                    Chart.Y2Axis.IsVisible = false;
                    _loadLine.Symbol.Size = _isMarshallTest ? 0 : 4;
                    _loadLine.Label.Text = "Load vs Displacement";
                    _displacementLine.Label.IsVisible = false;
                    break;
            }
        }

        //--------------------------------------------------------------------------
        Boolean ParseFrameNo(
            string[] tokens,
            ref int frame)
        {
            Boolean handled = false;

            // Colour each line based on its channel 
            if (tokens[0].Contains("Frame No.") ||
                tokens[0].Contains("Mode"))
            {
                handled = true;

                if (int.TryParse(tokens[1], out frame))
                {
                    // left frame is 0 and right frame is 1.  In a 2 frame compression
                    // test, the left frame (1) is 0, the right frame is 2.  In a flexure
                    // test the left frame is 0, and the right frame is 1.
                    frame = ((frame == 1) || (frame == 2)) ? (frame - 1) : 0;
                }
                else
                {
                    // A value that is not a whole number gives frame 0 but still counts as
                    // handled, so later frame lines are ignored.
                    frame = 0;
                }
            }
            return handled;
        }

        //--------------------------------------------------------------------------
        Boolean ParseTestUnits(
            string[] tokens,
            ref Units.Setting units)
        {
            Boolean handled = false;                     
            
            if (tokens[0].Contains("Units"))
            {
                try
                {
                    int displayUnits = Convert.ToInt32(tokens[1]);
                    // Numbers up to 2 are cast straight to a Units.Setting; larger numbers, and
                    // text that fails to convert, fall back to SI.
                    units = (displayUnits <= 2) ? 
                        (Units.Setting)displayUnits : Units.Setting.SI;
                }
                catch
                {
                    units = Units.Setting.SI;
                }
                // Handled is true even when the value falls back to SI, so the first Units line
                // always decides.
                handled = true;
            }
            return handled;
        }

        //--------------------------------------------------------------------------
        Boolean ParseADRShape(
            string[] tokens,
            ref string shape)
        {
            Boolean handled = false;

            if (tokens[0].Contains("Shape"))
            {
                try
                {
                    // Only the number before the first space is used, so "2 Cube" gives index 2.
                    int shapeIndex = Convert.ToInt32(tokens[1].Split(' ')[0]);
                    shape = (shapeIndex <= DeviceADR.Shapes.Length) ?
                        DeviceADR.Shapes[shapeIndex] : "Unknown shape";
                }
                catch
                {
                    // A value whose leading part is not a number is shown as "Unknown shape"; the
                    // line still counts as handled.
                    shape = "Unknown shape";
                }
                handled = true;
            }
            return handled;
        }
        
        //--------------------------------------------------------------------------
        Boolean ParseSampleRate(
            string[] tokens,
            ref float sampleRate)
        {
            Boolean handled = false;

            if (tokens[0].Contains("Sample Rate"))
            {
                float sr;
                // A zero or unreadable rate is rejected and not marked handled, so a later Sample
                // Rate line can still set it.
                if (float.TryParse(tokens[1], out sr) && (sr != 0.0f))
                {
                    sampleRate = sr;
                    handled = true;
                }
            }
            return handled;
        }

        //--------------------------------------------------------------------------
        void ParseDSUChannelData(
            string[] tokens)
        {
            // Sample fields start at zero and are filled by TryParse as out arguments.
            Sample sample = new Sample();
            if ((tokens.Length >= 3) && 
                (float.TryParse(tokens[1], out sample.Displacement) && float.TryParse(tokens[2], out sample.Load)))
            {
                // A line is plotted only when both of its second and third tokens parse; with
                // fewer than three tokens nothing is plotted.
                AddSample(sample);
            }
        }
    }
}
