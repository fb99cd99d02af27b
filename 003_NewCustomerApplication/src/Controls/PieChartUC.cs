using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using CustomerClasses.Domain;
using CustomerClasses.Domain.Temperatures;
using CustomerClasses.Domain.TimeVSTemp;

namespace NewCustomerApplication.Controls
{
	/// <summary>
	/// Pie of the hours the shown trip spent at each whole temperature (TimeVSTemp), coldest in
	/// blue to warmest in red. SetTrip fills it; the summary report exports chartControl1.
	/// </summary>
	public class PieChartUC : UserControl
	{
		public Xceed.Chart.Core.ChartControl chartControl1;

		private SortedList _hours = new SortedList();
		private string _unit = "°F";

		public PieChartUC()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.chartControl1 = new Xceed.Chart.Core.ChartControl();
			this.SuspendLayout();
			// 
			// chartControl1
			// 
			this.chartControl1.BackColor = System.Drawing.Color.White;
			this.chartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartControl1.Location = new System.Drawing.Point(0, 0);
			this.chartControl1.Name = "chartControl1";
			this.chartControl1.Size = new System.Drawing.Size(500, 400);
			this.chartControl1.TabIndex = 0;
			this.chartControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.chartControl1_Paint);
			// 
			// PieChartUC
			// 
			this.Controls.Add(this.chartControl1);
			this.Name = "PieChartUC";
			this.Size = new System.Drawing.Size(500, 400);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Shows the trip's hours per temperature in the current unit; null empties the pie.
		/// </summary>
		public void SetTrip(TripInfo trip)
		{
			_hours = trip == null ? new SortedList() : new TimeVSTemp(trip).GetTimeVSTemp();
			_unit = Temperature.state == TemperatureState.Celsius ? "°C" : "°F";
			chartControl1.Invalidate();
		}

		private void chartControl1_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle bounds = e.ClipRectangle;
			int total = 0;
			foreach (int hours in _hours.Values)
				total += hours;
			if (total == 0 || bounds.Width < 40 || bounds.Height < 40)
				return;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			// The pie on the left, the legend (one line per temperature) on the right.
			float lineHeight = Math.Min(18f, (bounds.Height - 10f) / _hours.Count);
			using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(5f, lineHeight - 4), GraphicsUnit.Pixel))
			{
				float diameter = Math.Min(bounds.Height - 20, bounds.Width * 0.6f - 20);
				RectangleF pie = new RectangleF(bounds.Left + 10, bounds.Top + (bounds.Height - diameter) / 2, diameter, diameter);
				float legendX = pie.Right + 20, legendY = bounds.Top + (bounds.Height - lineHeight * _hours.Count) / 2;
				float angle = -90;
				for (int i = 0; i < _hours.Count; i++)
				{
					int hours = (int)_hours.GetByIndex(i);
					float sweep = 360f * hours / total;
					using (Brush brush = new SolidBrush(GetColor(i, _hours.Count)))
					{
						g.FillPie(brush, pie.X, pie.Y, pie.Width, pie.Height, angle, sweep);
						g.FillRectangle(brush, legendX, legendY + i * lineHeight + 2, lineHeight - 4, lineHeight - 4);
					}
					g.DrawPie(Pens.White, pie.X, pie.Y, pie.Width, pie.Height, angle, sweep);
					g.DrawString(String.Format("{0} {1}: {2} h ({3:0}%)", _hours.GetKey(i), _unit, hours, 100f * hours / total),
						font, Brushes.Black, legendX + lineHeight, legendY + i * lineHeight);
					angle += sweep;
				}
			}
		}

		/// <summary>
		/// Blue for the first (coldest) temperature through green to red for the last.
		/// </summary>
		private static Color GetColor(int index, int count)
		{
			float f = count > 1 ? (float)index / (count - 1) : 0f;
			if (f < 0.5f)
				return Blend(Color.RoyalBlue, Color.LimeGreen, f * 2);
			return Blend(Color.LimeGreen, Color.OrangeRed, f * 2 - 1);
		}

		private static Color Blend(Color from, Color to, float f)
		{
			return Color.FromArgb((int)(from.R + (to.R - from.R) * f), (int)(from.G + (to.G - from.G) * f), (int)(from.B + (to.B - from.B) * f));
		}
	}
}
