/*
 * A bar control that draws a signed value as a blue bar from a black centre mark: to the right for
 * positive values, to the left for negative ones. Full scale FSD reaches either edge.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRAMEDEX {
	public class Pacebar : UserControl {
		private float _value;
		private System.ComponentModel.IContainer components;
		private float _fsd = 20.0F;

		public Pacebar() {
			InitializeComponent();
		}

		public float Value {
			get { return _value; }
			set {
				// Repaints only when the value actually changes.
				if (_value != value) {
					_value = value;
					Refresh();
				}
			}
		}
		public float FSD {
			get { return _fsd; }
			set { _fsd = value; }
		}
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			Rectangle rect = this.ClientRectangle;
			Graphics gx = e.Graphics;
			rect.Inflate(-1, -1);
			gx.FillRectangle(Brushes.Gainsboro, rect);
			// Half the inner width represents FSD. For example, Value 10, FSD 20 and an inner
			// width of 200 give 10/20*200/2 = 50 pixels from the middle at 100; a negative value
			// gives a negative result, negated below.
			int marker = (int)Math.Round((Value / _fsd) * rect.Width / 2);
			int middle = rect.Width / 2;
			if (Value < 0) {
				marker = -marker;
				Rectangle valuerect = new Rectangle(middle - marker, rect.Y, marker, rect.Height);
				gx.FillRectangle(Brushes.Blue, valuerect);
			}
			else if (Value > 0) {
				Rectangle valuerect = new Rectangle(middle, rect.Y, marker, rect.Height);
				gx.FillRectangle(Brushes.Blue, valuerect);
			}
			Rectangle zeromark = new Rectangle(middle, rect.Y, 1, rect.Height);
			gx.FillRectangle(Brushes.Black, zeromark);
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.DoubleBuffered = true;
			this.Name = "Pacebar";
			this.Size = new Size(228, 21);
			this.ResumeLayout(false);
		}
	}
}
