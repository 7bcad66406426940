/*
 * Lists the primary tracked station's flight figures as label and value rows in a list that
 * FlightFigures builds, and rebuilds every row from the station each time. The constructor fills
 * the list once so it isn't empty at first. A one-second timer then repeats the rebuild for as
 * long as the form is open. With no primary station, only a hint row is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Balloon_Finder
{
	/// <summary>
	/// The primary tracked station's flight and prediction, kept current while open.
	/// </summary>
	public class FrmFlightStats : Form
	{
		private IContainer components;
		private ListView lvFigures;
		private Timer timerRefresh;

		public FrmFlightStats()
		{
			InitializeComponent();
			showFigures();
		}

		private void showFigures()
		{
			Station P = Program.Stations.getPrimaryTracked();
			// BeginUpdate and EndUpdate bracket the rebuild so the list repaints once rather than
			// once per row. The Clear is needed because addRow appends.
			lvFigures.BeginUpdate();
			lvFigures.Items.Clear();
			if (P == null)
			{
				FlightFigures.addRow(lvFigures, "Primary station", "None: choose one in Stations > Tracking");
			}
			else
			{
				FlightFigures.addRow(lvFigures, "Primary station", P.Callsign);
				FlightFigures.addRow(lvFigures, "Seconds since heard", P.SecondsSinceLastHeard.ToString());
				FlightFigures.addRow(lvFigures, "Position", FlightFigures.Point(P.Latitude, P.Longitude));
				FlightFigures.addRow(lvFigures, "Altitude", FlightFigures.Altitude(P.Altitude));
				FlightFigures.addRow(lvFigures, "Vertical speed", FlightFigures.VerticalSpeed(P.GetVerticalSpeedAverage()));
				// Speed is held in knots and converted only for display. Both forms are rounded to
				// whole units.
				string strSpeed = Settings.UseMetricUnits ? GeoMath.ConvertKnotsToMetersPerSecond(P.Speed).ToString("0") + " m/s" : P.Speed.ToString("0") + " kts";
				// The "000" format pads the course to three digits, so 7 shows as "007".
				FlightFigures.addRow(lvFigures, "Heading and speed", P.Course.ToString("000") + " (" + P.CourseCardinal + ") at " + strSpeed);
				if (P.PerceivedBurst)
				{
					FlightFigures.addRow(lvFigures, "Burst", "at " + FlightFigures.Altitude(P.PerceivedBurstAltitude) + ", " + P.PerceivedBurstTime.ToString("HH:mm:ss"));
				}
				else
				{
					FlightFigures.addRow(lvFigures, "Burst", "not yet");
				}
				FlightFigures.addPredictionFigures(lvFigures, P);
				FlightFigures.addRow(lvFigures, "Wind layers", P.WindsCount.ToString());
			}
			lvFigures.EndUpdate();
		}

		/// <summary>
		/// Fires every second (set in InitializeComponent). Each tick reads the current primary
		/// station again, so a change of primary station shows within a second.
		/// </summary>
		private void timerRefresh_Tick(object sender, EventArgs e)
		{
			showFigures();
		}

		protected override void Dispose(bool disposing)
		{
			// The timer is owned by components, so disposing them here also stops the refreshes.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.lvFigures = FlightFigures.newFiguresList();
			this.timerRefresh = new Timer(this.components);
			this.SuspendLayout();
			//
			// timerRefresh
			//
			this.timerRefresh.Enabled = true;
			this.timerRefresh.Interval = 1000;
			this.timerRefresh.Tick += new EventHandler(this.timerRefresh_Tick);
			//
			// FrmFlightStats
			//
			this.ClientSize = new Size(460, 330);
			this.Controls.Add(this.lvFigures);
			this.Name = "FrmFlightStats";
			this.Text = "Flight Statistics";
			this.ResumeLayout(false);
		}
	}
}
