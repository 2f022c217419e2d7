/*
 * Plots PID controller status samples on a ZedGraph chart owned by a TestResults object and copies
 * the latest values into labels on MainForm. CreateCurves must run before Clear, AddCurves,
 * Update, ShowCurve or SaveResults, because those methods use the curve fields, which stay null
 * until it runs. Update appends one point per curve at a time built up from the intervals passed
 * in. When the diagnostic character changes, it also adds a text annotation and a marker point.
 * SaveResults writes the curves and annotations to CSV, matching annotations to rows by their time
 * text. LoadResults parses such a file back into the chart's curve list by column position.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace BRAMEDEX {
	internal class PIDView {
		private MainForm _mainForm;
		private TestResults _resultsDisplay;
		private ZedGraph.LineItem _curveSetpoint;
		private ZedGraph.LineItem _curveFeedback;
		private ZedGraph.LineItem _curveError;
		private ZedGraph.LineItem _curveErrorSum;
		private ZedGraph.LineItem _curveDrive;
		private ZedGraph.LineItem _curveActuatorPosition;
		private ZedGraph.LineItem _curveKp;
		private ZedGraph.LineItem _curveKi;
		private ZedGraph.LineItem _curveDiagnosticCode;
		/// <summary>
		/// Running time in seconds; -1 means no sample has been plotted since construction or the
		/// last Clear.
		/// </summary>
		private float _PIDTimebase = -1;
		/// <summary>
		/// Last diagnostic character that was annotated; Clear sets it to a space, so a space code
		/// right after Clear gets no annotation.
		/// </summary>
		private char _prevADRAutoDiagCode;
		/// <summary>
		/// Environment.TickCount at the last label refresh; starts at 0, so the first Update
		/// refreshes the labels.
		/// </summary>
		private int _ticksUpdatePID;

		public PIDView(MainForm mainForm, TestResults results) {
			_mainForm = mainForm;
			_resultsDisplay = results;
		}

		/// <summary>
		/// Clear PID stats
		/// </summary>
		public void Clear() {
			// Empties every curve and label, then resets the time base after redrawing, so the
			// next Update plots at time zero.
			_resultsDisplay.Chart.Title.Text = "PID";
			_prevADRAutoDiagCode = ' ';
			_curveDiagnosticCode.Clear();
			_curveSetpoint.Clear();
			_curveFeedback.Clear();
			_curveError.Clear();
			_curveErrorSum.Clear();
			_curveDrive.Clear();
			_curveActuatorPosition.Clear();
			_curveKp.Clear();
			_curveKi.Clear();
			_mainForm.lblFSMState.Text = "- - -";
			_mainForm.lblSetpoint.Text = "0.0";
			_mainForm.lblFeedback.Text = "0.0";
			_mainForm.lblFeedbackError.Text = "0.0";
			_mainForm.lblFeedbackErrorSum.Text = "0.0";
			_mainForm.lblDemand.Text = "0.0";
			_mainForm.lblActuatorPosition.Text = "0.0";
			// Removes the diagnostic annotations, and any other graph objects, so SaveResults
			// cannot match stale markers.
			_resultsDisplay.Chart.GraphObjList.Clear();
			Redraw();
			_PIDTimebase = -1;
		}
		/// <summary>
		///  Display chart and set title
		/// </summary>

		public void Show() {
			_resultsDisplay.RemoveGraphCurves();
			_resultsDisplay.Chart.Title.Text = "PID";
			_resultsDisplay.Chart.XAxis.Title.Text = "Time (s)";
			// Only the lower bound of the left axis is fixed; its maximum keeps whatever scaling
			// the chart already has.
			_resultsDisplay.Chart.YAxis.Scale.Min = -25;
			_resultsDisplay.Chart.YAxis.Scale.MinAuto = false;
			_resultsDisplay.Chart.YAxis.Scale.MinorStepAuto = false;
			_resultsDisplay.Chart.YAxis.Scale.MajorStepAuto = false;
			_resultsDisplay.Chart.YAxis.Scale.MinorStepAuto = true;
			_resultsDisplay.Chart.YAxis.Scale.MajorStepAuto = true;
			_resultsDisplay.Chart.Y2Axis.Title.Text = "%";
			_resultsDisplay.Chart.Y2Axis.Title.FontSpec.Size = 10;
			_resultsDisplay.Chart.Y2Axis.Scale.FontSpec.Size = 10;
			_resultsDisplay.Chart.Y2Axis.MajorTic.IsOpposite = false;
			_resultsDisplay.Chart.Y2Axis.MinorTic.IsOpposite = false;
			_resultsDisplay.Chart.Y2Axis.MajorGrid.IsZeroLine = false;
			_resultsDisplay.Chart.Y2Axis.Scale.MaxAuto = true;
			_resultsDisplay.Chart.Y2Axis.IsVisible = true;
			_resultsDisplay.Chart.Legend.FontSpec.Size = 7.5f;
			// The right-hand axis carries the percentage curves (Drive%, Valve%, kp, ki) and the
			// markers, starting at zero.
			_resultsDisplay.Chart.Y2Axis.Scale.Min = 0;
			// Any curves still in the list after RemoveGraphCurves are made visible and emptied.
			foreach (ZedGraph.LineItem curve in _resultsDisplay.Chart.CurveList) {
				curve.IsVisible = true;
				curve.Clear();
			}
			Redraw();
		}
		public void Redraw() {
			_resultsDisplay.RefreshChart();
		}

		/// <summary>
		///  Update chart with new data
		/// </summary>

		public void Update(DeviceADRAuto.PIDStatus pidStatus, float interval, char ADRAutoDiagCode) {
			// The first sample after a reset sits at 0 and ignores its interval; for example,
			// intervals of 0.1 give times 0, 0.1, 0.2.
			if (_PIDTimebase == -1)
				_PIDTimebase = 0;
			else
				_PIDTimebase += interval;
			float elapsed = _PIDTimebase;
			// Only show the diagnostic code if it changes and we are not at time zero
			if (elapsed != 0 && ADRAutoDiagCode != _prevADRAutoDiagCode) {
				// Marker and text sit at y = 350 on the right-hand axis, because the marker curve
				// is on Y2 and the text uses AxisXY2Scale coordinates.
				_curveDiagnosticCode.AddPoint(elapsed, 350);
				ZedGraph.TextObj annotation = new ZedGraph.TextObj("" + ADRAutoDiagCode, elapsed, 350, ZedGraph.CoordType.AxisXY2Scale, ZedGraph.AlignH.Left, ZedGraph.AlignV.Bottom);
				annotation.FontSpec.FontColor = Color.Black;
				annotation.ZOrder = ZedGraph.ZOrder.A_InFront;
				annotation.FontSpec.Border.IsVisible = false;
				annotation.FontSpec.Fill.IsVisible = false;
				annotation.FontSpec.Size = 7;
				annotation.FontSpec.Angle = 0;
				// SaveResults finds this annotation by comparing the tag with each row's time
				// formatted as "0.00".
				annotation.Tag = elapsed.ToString("0.00");
				_resultsDisplay.Chart.GraphObjList.Add(annotation);
				_prevADRAutoDiagCode = ADRAutoDiagCode;
			}
			// Fill out graph with one line per item
			_curveSetpoint.AddPoint(elapsed, pidStatus.Setpoint);
			_curveFeedback.AddPoint(elapsed, pidStatus.Feedback);
			_curveError.AddPoint(elapsed, pidStatus.Error);
			_curveErrorSum.AddPoint(elapsed, pidStatus.ErrorSum);
			_curveDrive.AddPoint(elapsed, pidStatus.Drive);
			_curveActuatorPosition.AddPoint(elapsed, pidStatus.Position);
			_curveKp.AddPoint(elapsed, pidStatus.kp);
			_curveKi.AddPoint(elapsed, pidStatus.ki);
			// Redraw
			Redraw();
			// Non-graphical readouts, don't need to update as often as we do the PID readings
			if ((Environment.TickCount - _ticksUpdatePID) > 500)
			{
				_mainForm.lblFSMState.Text = DeviceADRAuto.GetFSMStateDescription(pidStatus.State);
				_mainForm.lblSetpoint.Text = pidStatus.Setpoint.ToString("0.0");
				_mainForm.lblFeedback.Text = pidStatus.Feedback.ToString("0.0");
				_mainForm.lblFeedbackError.Text = pidStatus.Error.ToString("0.0");
				_mainForm.lblFeedbackErrorSum.Text = pidStatus.ErrorSum.ToString("0.0");
				_mainForm.lblDemand.Text = pidStatus.Drive.ToString("0.0");
				_mainForm.lblActuatorPosition.Text = pidStatus.Position.ToString("0.0");
				_ticksUpdatePID = Environment.TickCount;
			}
		}


		public void CreateCurves() {
			// True puts a curve on the left axis and false puts it on the right one. Setpoint gets
			// a circle symbol, but CreatePIDCurve sizes it 0, so its points stay hidden until the
			// size changes.
			_curveSetpoint = CreatePIDCurve("Setpoint", Color.Red, true, ZedGraph.SymbolType.Circle);
			_curveFeedback = CreateCurve("Feedback", Color.Blue, true);
			_curveError = CreateCurve("Error", Color.Magenta, true);
			_curveErrorSum = CreateCurve("∑Error", Color.DarkGreen, true);
			_curveDrive = CreateCurve("Drive%", Color.Black, false);
			_curveActuatorPosition = CreateCurve("Valve%", Color.DarkCyan, false);
			_curveKp = CreateCurve("kp", Color.Brown, false);
			_curveKi = CreateCurve("ki", Color.DarkOrange, false);
			// The marker curve draws no line, only lime diamonds on the right-hand axis, one per
			// annotated code change.
			_curveDiagnosticCode = new ZedGraph.LineItem("Marker");
			_curveDiagnosticCode.Line.IsVisible = false;
			_curveDiagnosticCode.Symbol = new ZedGraph.Symbol(ZedGraph.SymbolType.Diamond, Color.Lime);
			_curveDiagnosticCode.Symbol.Size = 5;
			_curveDiagnosticCode.Symbol.Fill.IsVisible = true;
			_curveDiagnosticCode.Symbol.Border.IsVisible = true;
			_curveDiagnosticCode.Symbol.Border.Color = Color.Black;
			_curveDiagnosticCode.IsY2Axis = true;
		}

		public void AddCurves() {
			// Only add curves once!
			if (!_resultsDisplay.Chart.CurveList.Contains(_curveSetpoint)) {
				// The order matters to LoadResults. If the list was empty before this call, the
				// marker is index 0 and setpoint through ki are indexes 1 to 8, matching CSV
				// columns 1 to 8.
				_resultsDisplay.Chart.CurveList.Add(_curveDiagnosticCode);
				_resultsDisplay.Chart.CurveList.Add(_curveSetpoint);
				_resultsDisplay.Chart.CurveList.Add(_curveFeedback);
				_resultsDisplay.Chart.CurveList.Add(_curveError);
				_resultsDisplay.Chart.CurveList.Add(_curveErrorSum);
				_resultsDisplay.Chart.CurveList.Add(_curveDrive);
				_resultsDisplay.Chart.CurveList.Add(_curveActuatorPosition);
				_resultsDisplay.Chart.CurveList.Add(_curveKp);
				_resultsDisplay.Chart.CurveList.Add(_curveKi);
			}
		}

		/// <summary>
		/// Keys are display names that partly differ from the curve titles, such as "Set point" and
		/// "∑ Error". An unknown name changes nothing but still redraws.
		/// </summary>
		public void ShowCurve(string curveName, bool bVisible) {
			switch (curveName) {
				case "ki":
					_curveKi.IsVisible = bVisible;
					break;
				case "kp":
					_curveKp.IsVisible = bVisible;
					break;
				case "Drive":
					_curveDrive.IsVisible = bVisible;
					break;
				case "Actuator position":
					_curveActuatorPosition.IsVisible = bVisible;
					break;
				case "Set point":
					_curveSetpoint.IsVisible = bVisible;
					break;
				case "Error":
					_curveError.IsVisible = bVisible;
					break;
				case "∑ Error":
					_curveErrorSum.IsVisible = bVisible;
					break;
				case "Feedback":
					_curveFeedback.IsVisible = bVisible;
					break;
				case "Marker codes":
					_curveDiagnosticCode.IsVisible = bVisible;
					break;
			}
			Redraw();
		}
		/// <summary>
		/// Switches point markers between hidden (size 0) and size 3.
		/// </summary>
		private void ToggleCurvePoints(ZedGraph.LineItem curve) {
			if (curve.Symbol.Size == 0)
				curve.Symbol.Size = 3;
			else
				curve.Symbol.Size = 0;
			Redraw();
		}
		public void PromptResultsPath() {
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.SelectedPath = _mainForm.PIDResultsPath;
			folderBrowserDialog.Description = "Specify Folder for PID Results";
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK) {
				// The trailing backslash is needed because SaveResults appends the file name
				// straight onto this path. Cancelling leaves the path unchanged.
				_mainForm.PIDResultsPath = folderBrowserDialog.SelectedPath + "\\";
			}
			folderBrowserDialog.Dispose();
		}
		/// <summary>
		/// Writes the run on the chart as a CSV file in the PID results folder, in the layout
		/// LoadResults reads back: ';' header lines (firmware, valve offset scaler and timeout,
		/// the PID table), then time, one column per curve and the marker code where one was set.
		/// </summary>
		public void SaveResults(string pidTable) {
			// The name carries the time to the second, so two saves within one second open the
			// same file, and StreamWriter overwrites it.
			string fileName = _mainForm.PIDResultsPath + "PID_" + DateTime.Now.ToString("ddMMyy_HHmmss") + ".csv";
			try {
				using (StreamWriter csvfile = new StreamWriter(fileName)) {
					csvfile.WriteLine(";PID results");
					csvfile.WriteLine(";" + _mainForm.Machine.FirmwareVersionString);
					csvfile.WriteLine(";Valve offset scaler x pace rate: " + _mainForm.numValveOffsetScaler.Value.ToString() + " = " + _mainForm.lblValveOffset.Text);
					csvfile.WriteLine(";Valve offset timeout " + _mainForm.numValveOffsetTimeout.Value.ToString());
					csvfile.WriteLine(";");
					csvfile.WriteLine(";Load,kp,ki,kd");
					// The table is written verbatim, so it must end with a line break for the
					// column header to start on its own line.
					csvfile.Write(pidTable);
					csvfile.WriteLine(";Time (s),Setpoint,Feedback,Error,Error sum,Drive%,Valve%,kp,ki,Marker");
					// Same order as the header columns; rows are driven by the setpoint count,
					// since Update adds one point to each of these curves together.
					ZedGraph.LineItem[] curves = { _curveSetpoint, _curveFeedback, _curveError, _curveErrorSum, _curveDrive, _curveActuatorPosition, _curveKp, _curveKi };
					for (int i = 0; i < _curveSetpoint.Points.Count; i++) {
						double time = _curveSetpoint.Points[i].X;
						string line = time.ToString("0.00");
						foreach (ZedGraph.LineItem curve in curves)
							line += "," + curve.Points[i].Y.ToString();
						// Every annotation whose tag equals this row's two-decimal time is
						// appended as a trailing column, giving the tenth column LoadResults looks
						// for.
						foreach (ZedGraph.GraphObj obj in _resultsDisplay.Chart.GraphObjList) {
							if (obj is ZedGraph.TextObj && (string)obj.Tag == time.ToString("0.00"))
								line += "," + ((ZedGraph.TextObj)obj).Text;
						}
						csvfile.WriteLine(line);
					}
				}
			}
			catch (Exception ex) {
				// Failures are reported in a message box and not rethrown to the caller.
				MessageBox.Show("Error saving PID results file:\n" + ex.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		// Load a graph from a CSV file
		public void LoadResults() {
			// An empty name from the prompt means nothing is loaded and the chart is untouched.
			string fileName = Utility.PromptCSVPath(false, true, "");
			if (fileName != "") {
				try {
					using (StreamReader csvfile = new StreamReader(fileName))
					if (csvfile != null) {
						// Clears every curve in the list, including the marker curve, before
						// reading.
						foreach (ZedGraph.LineItem curve in _resultsDisplay.Chart.CurveList)
							curve.Clear();
						_resultsDisplay.Chart.GraphObjList.Clear();
						// Splitting on spaces as well as commas breaks header lines into words.
						// The scaler line ";Valve offset scaler x pace rate: 5 = text" becomes 9
						// items, with "scaler" at index 2 and the value "5" at index 6.
						char[] sep = { ',', ' ' };
						string firmware = "";
						string adrScaler = "";
						string adrTimeout = "";
						int samples = 0;
						for (; ; ) {
							string line = csvfile.ReadLine();
							if (line == null) break;
							if (line != "") {
								string[] items = line.Split(sep, StringSplitOptions.RemoveEmptyEntries);
								// RemoveEmptyEntries guarantees items[0] has at least one
								// character. Any line whose first item starts with ';' is treated
								// as a header.
								if (items.Length > 0 && items[0][0] == ';') {
									if (firmware == "" && items.Length == 4 && items[1][0] == 'V')
										firmware = items[1];
									else if ((adrScaler == "") && (items.Length == 9 && items[2] == "scaler"))
										adrScaler = items[6];
									else if (adrTimeout == "") {
										// The timeout line ";Valve offset timeout N" splits into 4
										// items with "timeout" at index 2. The ";Load,kp,ki,kd"
										// line also has 4 items but fails that test.
										if (items.Length == 4) {
											if (items[2] == "timeout")
												adrTimeout = items[3];
										}
									}
								}
								else if (items.Length >= 8) {
									try {
										// Convert (string-to-float for X axis )
										float xtick = Convert.ToSingle(items[0]);
										// Convert and plot curves. If there is a message for the current line, this is one of the newer 10 column files
										// In that case, the marker text is the last column. If not, just plot the columns
										// Find out how many curves we will look for, as some of the lines might be corrupt.
										// If so, we don't want to get an exception as we look at that element of the array.
										int maxCols = (items.Length == 10) ? items.Length - 1 : items.Length;
										// For 10 columns, maxCols is 9, so columns 1–8 are plotted
										// and column 9 is the marker text. For 9 columns, columns
										// 1–8 are plotted.
										for (int col = 1; col < maxCols; col++)
											_resultsDisplay.Chart.CurveList[col].AddPoint(xtick, Convert.ToSingle(items[col]));
										// A 10-item row recreates the marker and its tag, so
										// reloading and then saving writes the same marker column
										// again.
										if (items.Length == 10) {
											_curveDiagnosticCode.AddPoint(xtick, 350);
											ZedGraph.TextObj annotation = new ZedGraph.TextObj(items[9], xtick, 350, ZedGraph.CoordType.AxisXY2Scale, ZedGraph.AlignH.Left, ZedGraph.AlignV.Bottom);
											annotation.FontSpec.FontColor = Color.Black;
											annotation.ZOrder = ZedGraph.ZOrder.A_InFront;
											annotation.FontSpec.Border.IsVisible = false;
											annotation.FontSpec.Fill.IsVisible = false;
											annotation.FontSpec.Size = 7;
											annotation.FontSpec.Angle = 0;
											annotation.Tag = xtick.ToString("0.00");
											_resultsDisplay.Chart.GraphObjList.Add(annotation);
										}
										// A row that fails to convert is skipped silently, but
										// points already added for earlier columns of that row
										// remain on the chart.
										samples++;
									}
									catch {
									}
								}
							}
						}
						// A file with no usable data rows leaves an error title instead of the
						// file name and header values.
						if (samples > 0) {
							string tracename = Path.GetFileName(fileName); // That chops off the path and leaves only the CSV filename
							_resultsDisplay.Chart.Title.Text = String.Format("{0} [Firmware {1}, Valve offset/timeout: {2}/{3}]", tracename, firmware, adrScaler, adrTimeout);
						}
						else
							_resultsDisplay.Chart.Title.Text = "Error loading PID results";
						csvfile.Close();
						Redraw();
					}
					else {
						MessageBox.Show("Error opening PID results file for reading", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				catch (Exception ex) {
					MessageBox.Show("Error loading PID results file:\n" + ex.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}
		private ZedGraph.LineItem CreateCurve(string title, Color colour, bool loadAxis) {
			return CreatePIDCurve(title, colour, loadAxis, ZedGraph.SymbolType.None);
		}
		private ZedGraph.LineItem CreatePIDCurve(string title, Color colour, bool loadAxis, ZedGraph.SymbolType symbol) {
			ZedGraph.LineItem curve = new ZedGraph.LineItem(title);
			curve.Color = colour;
			curve.Symbol = new ZedGraph.Symbol(symbol, colour);
			// Shaped symbols start at size 0, so points are hidden and only the line shows.
			if (symbol != ZedGraph.SymbolType.None)
				curve.Symbol.Size = 0;
			// Curves not on the load axis go to the right-hand percentage axis.
			curve.IsY2Axis = !loadAxis;
			return curve;
		}
	}
}
