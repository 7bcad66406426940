/*
 * Plots the primary tracked station's wind layers in two side-by-side ZedGraph panes, speed and
 * direction, each against altitude, with observed and forecast layers as separate point series.
 * The constructor draws once, and a two-second timer calls showWinds again. Units follow
 * Settings.UseMetricUnits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace Balloon_Finder
{
	/// <summary>
	/// Graphs the primary tracked station's wind layers, speed and direction against altitude,
	/// with the observed and the forecast layers told apart.
	/// </summary>
	public class frmVisualizeWinds : Form
	{
		private IContainer components;
		private ZedGraphControl zgWinds;
		private Timer timerRefresh;
		/// <summary>
		/// Starts at -1, which matches no real count, so the first call always draws.
		/// </summary>
		private int m_iLastCount = -1;

		public frmVisualizeWinds()
		{
			InitializeComponent();
			showWinds();
		}

		private void showWinds()
		{
			Station P = Program.Stations.getPrimaryTracked();
			int iCount = (P == null) ? 0 : P.WindsCount;
			// Returns early when the count equals the last drawn one and panes exist, so each
			// timer tick rebuilds the graph only after the count changes.
			if (iCount == m_iLastCount && zgWinds.MasterPane.PaneList.Count > 0) return;
			m_iLastCount = iCount;

			string strAltitude = Settings.UseMetricUnits ? "Altitude (m)" : "Altitude (ft)";
			string strSpeed = Settings.UseMetricUnits ? "Speed (m/s)" : "Speed (kts)";
			MasterPane master = zgWinds.MasterPane;
			master.PaneList.Clear();
			master.Title.Text = (P == null) ? "No primary tracked station: choose one in Stations > Tracking" : "Winds aloft for " + P.Callsign;
			master.Title.IsVisible = true;
			GraphPane paneSpeed = new GraphPane(new RectangleF(), "Wind speed", strSpeed, strAltitude);
			GraphPane paneDirection = new GraphPane(new RectangleF(), "Wind direction (from)", "Direction (degrees)", strAltitude);
			// The direction axis is fixed at 0 to 360, with major ticks every 90 degrees.
			paneDirection.XAxis.Scale.Min = 0;
			paneDirection.XAxis.Scale.Max = 360;
			paneDirection.XAxis.Scale.MajorStep = 90;

			PointPairList observedSpeed = new PointPairList(), forecastSpeed = new PointPairList();
			PointPairList observedDirection = new PointPairList(), forecastDirection = new PointPairList();
			if (P != null)
			{
				foreach (FlightPredictionWind W in P.GetWindsArrayList())
				{
					// Altitude and speed are converted to feet and knots unless metric units are
					// chosen; direction is plotted unchanged.
					double dbAltitude = Settings.UseMetricUnits ? W.Altitude : GeoMath.ConvertMetersToFeet((double)W.Altitude);
					double dbSpeed = Settings.UseMetricUnits ? W.Speed : GeoMath.ConvertMetersPerSecondToKnots(W.Speed);
					(W.IsForecast ? forecastSpeed : observedSpeed).Add(dbSpeed, dbAltitude);
					(W.IsForecast ? forecastDirection : observedDirection).Add(W.Direction, dbAltitude);
				}
			}
			addLayers(paneSpeed, observedSpeed, forecastSpeed);
			addLayers(paneDirection, observedDirection, forecastDirection);
			master.Add(paneSpeed);
			master.Add(paneDirection);
			// SetLayout needs a Graphics to measure the titles before it places both panes in one
			// row.
			using (Graphics g = zgWinds.CreateGraphics())
			{
				master.SetLayout(g, PaneLayout.SingleRow);
			}
			// AxisChange recomputes the automatic scales for the new points before the repaint.
			zgWinds.AxisChange();
			zgWinds.Invalidate();
		}

		private static void addLayers(GraphPane pane, PointPairList observed, PointPairList forecast)
		{
			LineItem curve = pane.AddCurve("Observed", observed, Color.Blue, SymbolType.Circle);
			// Points only, so layers at different altitudes are not joined by lines.
			curve.Line.IsVisible = false;
			curve = pane.AddCurve("Forecast", forecast, Color.Red, SymbolType.Triangle);
			curve.Line.IsVisible = false;
		}

		private void timerRefresh_Tick(object sender, EventArgs e)
		{
			showWinds();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.zgWinds = new ZedGraphControl();
			this.timerRefresh = new Timer(this.components);
			this.SuspendLayout();
			//
			// zgWinds
			//
			this.zgWinds.Dock = DockStyle.Fill;
			this.zgWinds.Name = "zgWinds";
			//
			// timerRefresh
			//
			this.timerRefresh.Enabled = true;
			this.timerRefresh.Interval = 2000;
			this.timerRefresh.Tick += new EventHandler(this.timerRefresh_Tick);
			//
			// frmVisualizeWinds
			//
			this.ClientSize = new Size(800, 450);
			this.Controls.Add(this.zgWinds);
			this.Name = "frmVisualizeWinds";
			this.Text = "Visualize Winds Aloft";
			this.ResumeLayout(false);
		}
	}
}
