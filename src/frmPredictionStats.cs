/*
 * Shows the start point, start altitude and prediction figures of one station, read once when the
 * form opens.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Balloon_Finder
{
	/// <summary>
	/// The prediction of the station with the given callsign, as an ad-hoc prediction made it.
	/// </summary>
	public class frmPredictionStats : Form
	{
		private ListView lvFigures;

		public frmPredictionStats(string id)
		{
			InitializeComponent();
			this.Text = "Prediction: " + id;
			Station P = Program.Stations.getStation(id);
			// An unknown callsign gives a single explanatory row and no figures. The list is never
			// refreshed afterwards.
			if (P == null)
			{
				FlightFigures.addRow(lvFigures, "Station", id + " is not known");
				return;
			}
			FlightFigures.addRow(lvFigures, "Start point", FlightFigures.Point(P.Latitude, P.Longitude));
			FlightFigures.addRow(lvFigures, "Start altitude", FlightFigures.Altitude(P.Altitude));
			FlightFigures.addPredictionFigures(lvFigures, P);
		}

		private void InitializeComponent()
		{
			this.lvFigures = FlightFigures.newFiguresList();
			this.SuspendLayout();
			//
			// frmPredictionStats
			//
			this.ClientSize = new Size(460, 190);
			this.Controls.Add(this.lvFigures);
			this.Name = "frmPredictionStats";
			this.ResumeLayout(false);
		}
	}
}
