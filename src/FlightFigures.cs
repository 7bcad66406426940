using System;
using System.Windows.Forms;

namespace Balloon_Finder
{
    /// <summary>
    /// Formats a station's flight and prediction figures, in the units Settings.UseMetricUnits
    /// chooses, for Flight Statistics and the ad-hoc prediction's statistics.
    /// </summary>
    static class FlightFigures
    {
        public static string Altitude(double Meters)
        {
            if (Settings.UseMetricUnits) return Meters.ToString("#,##0") + " m";
            return GeoMath.ConvertMetersToFeet(Meters).ToString("#,##0") + " ft";
        }

        public static string VerticalSpeed(double MetersPerMinute)
        {
            if (Settings.UseMetricUnits) return MetersPerMinute.ToString("#,##0") + " m/min";
            return GeoMath.ConvertMetersToFeet(MetersPerMinute).ToString("#,##0") + " ft/min";
        }

        public static string WindSpeed(double MetersPerSecond)
        {
            if (Settings.UseMetricUnits) return MetersPerSecond.ToString("0.0") + " m/s";
            return GeoMath.ConvertMetersPerSecondToKnots((float)MetersPerSecond).ToString("0.0") + " kts";
        }

        public static string Point(double Latitude, double Longitude)
        {
            return Latitude.ToString("0.0000") + ", " + Longitude.ToString("0.0000");
        }

        public static void addRow(ListView List, string Name, string Value)
        {
            List.Items.Add(new ListViewItem(new string[] { Name, Value }));
        }

        /// <summary>
        /// The burst and landing the prediction found, and the fastest wind it knows.
        /// </summary>
        public static void addPredictionFigures(ListView List, Station S)
        {
            addRow(List, "Predicted burst altitude", Altitude(S.PredictedBurstAltitude));
            // The prediction leaves the burst point at 0, 0 once the balloon is descending.
            if (S.PredictedBurstLatitude == 0 && S.PredictedBurstLongitude == 0)
            {
                addRow(List, "Predicted burst point", "past burst");
            }
            else
            {
                addRow(List, "Predicted burst point", Point(S.PredictedBurstLatitude, S.PredictedBurstLongitude));
                addRow(List, "Minutes to burst", S.PredictedMinutesToBurst.ToString());
            }
            addRow(List, "Predicted landing point", Point(S.PredictedLandingLatitude, S.PredictedLandingLongitude));
            addRow(List, "Minutes to landing", S.PredictedMinutesToLanding.ToString());
            addRow(List, "Fastest wind", WindSpeed(S.PredictedMaxSpeed) + " at " + Altitude(S.PredictedMaxSpeedAltitude));
        }

        /// <summary>
        /// A two-column list of figures, as both statistics windows show them.
        /// </summary>
        public static ListView newFiguresList()
        {
            ListView List = new ListView();
            List.Columns.Add("Figure", 190);
            List.Columns.Add("Value", 260);
            List.Dock = DockStyle.Fill;
            List.FullRowSelect = true;
            List.HeaderStyle = ColumnHeaderStyle.None;
            List.Name = "lvFigures";
            List.View = View.Details;
            return List;
        }
    }
}
