/*
 * Checks how an ASCII wind sounding becomes forecast wind layers on the tracked and ad-hoc
 * stations in the shared Program.Stations list, and how those layers shift a predicted landing.
 * Also checks how GFS and Op40 forecast times are listed and rounded, and how a chosen time
 * becomes a sounding download request. Each test that uses the shared station list clears it
 * first.
 */
using System;
using System.Linq;
using Balloon_Finder;
using Xunit;

namespace BalloonFinder.Tests
{
    public class WindsAloftTests
    {
        /// <summary>
        /// Rows whose first column is 4, 5 or 9 hold wind data, with height in the third column,
        /// direction in the sixth and speed in knots in the seventh; the row with direction 99999
        /// carries no wind.
        /// </summary>
        private const string SOUNDING =
            "GFS analysis valid for grid point 3.2 nm / 247 deg from 38.5,-97.5:\n" +
            "GFS         12     14      Dec    2026\n" +
            "    254     12     14      Dec    2026\n" +
            "      1  23062  99999  38.50 -97.50  99999  99999\n" +
            "      2  99999  99999  99999     37  99999  99999\n" +
            "      3           38.5,-97.5         12     kt\n" +
            "      9   9630    450    118     63    270     10\n" +
            "      4   8500   1500     40    -50    270     50\n" +
            "      5   7000   3000    -80   -150  99999  99999\n" +
            "      4   5000   5800   -200   -300    270     80\n";

        [Fact]
        public void ASoundingGivesTheTrackedStationsForecastLayersAndMovesTheLanding()
        {
            // Program.Stations is static and shared, so earlier tests' stations and winds must not
            // leak in.
            Program.Stations.Clear();
            Station withForecast = PredictionTests.Balloon(8000);
            // This station is never added to Program.Stations, so it gets no layers and serves as
            // the no-wind baseline for the landing.
            Station without = new Station("KD0OLD-11", true);
            without.PredictedAscentRate = without.PredictedTerminalDescentRate = 300;
            without.PredictedBurstAltitude = 8000;
            without.PredictedGroundAltitude = 0;
            Station untracked = new Station("KD0CAR-9");
            Program.Stations.Add(withForecast);
            Program.Stations.Add(untracked);
            Program.Stations.Add("Ad-Hoc");
            Program.Stations[2].IsAdhocPrediction = true;

            int stations;
            // CRLF endings must parse the same as LF, and the result is the layer count: three,
            // because the 7000 row is skipped.
            Assert.Equal(3, frmPredictions.importSounding(SOUNDING.Replace("\n", "\r\n"), out stations));

            // Two stations receive the layers: the ad-hoc entry and withForecast, while the
            // untracked KD0CAR-9 gets none.
            Assert.Equal(2, stations);
            Assert.Equal(0, untracked.WindsCount);
            FlightPredictionWind[] layers = withForecast.GetWindsArrayList().Cast<FlightPredictionWind>().OrderBy(w => w.Altitude).ToArray();
            Assert.Equal(new[] { 450f, 1500f, 5800f }, layers.Select(w => w.Altitude));
            // Speeds are stored in metres per second, so 50 kt becomes 50 / 1.9438445, about
            // 25.72.
            Assert.Equal(50 / 1.9438445, layers[1].Speed, 3);
            Assert.True(layers.All(w => w.IsForecast && w.Direction == 270));

            string report = "KD0BAL-11>APRS:!3830.00N/09730.00WO/A=000000";
            withForecast.ParseDataString(report, false);
            without.ParseDataString(report.Replace("KD0BAL", "KD0OLD"), false);
            // With no winds, the landing stays at the launch longitude of 09730.00W, which is
            // -97.5.
            Assert.Equal(-97.5, without.PredictedLandingLongitude, 6);
            // Winds from 270 degrees blow toward the east, so the landing moves east by more than
            // half a degree.
            Assert.True(withForecast.PredictedLandingLongitude > -97.5 + 0.5);
        }

        [Fact]
        public void TextWithoutDataLinesAddsNothing()
        {
            Program.Stations.Clear();
            Program.Stations.Add("KD0BAL-11", true);
            int stations;

            Assert.Equal(0, frmPredictions.importSounding("", out stations));
            // The six header lines plus a row whose direction is 99999 leave no usable layer.
            Assert.Equal(0, frmPredictions.importSounding(string.Join("\n", SOUNDING.Split('\n').Take(6)) + "\n      5   7000   3000    -80   -150  99999  99999", out stations));

            Assert.Equal(0, stations);
            Assert.Equal(0, Program.Stations[0].WindsCount);
        }

        [Fact]
        public void GfsTimesRoundUpToTheNextSixHoursAcrossTheYearEnd()
        {
            string[] times = WindForecast.getForecastTimes("GFS", new DateTime(2026, 12, 31, 21, 30, 0));

            // The list holds the latest-forecast entry plus 13 six-hour steps, 00:00 through 72
            // hours later.
            Assert.Equal(14, times.Length);
            Assert.Equal("Gfs (72 hour) @ Latest forecast", times[0]);
            Assert.Equal("Gfs (72 hour) @ 2027-01-01 00:00", times[1]);
            Assert.Equal("Gfs (72 hour) @ 2027-01-04 00:00", times[13]);
            // A time already on a six-hour mark is kept, and the model name is matched regardless
            // of case.
            Assert.Equal("Gfs (72 hour) @ 2026-02-28 18:00", WindForecast.getForecastTimes("gfs", new DateTime(2026, 2, 28, 18, 0, 0))[1]);
            // 06:01 is past a mark, so it rounds up to 12:00.
            Assert.Equal("Gfs (72 hour) @ 2026-02-28 12:00", WindForecast.getForecastTimes("GFS", new DateTime(2026, 2, 28, 6, 1, 0))[1]);
        }

        [Fact]
        public void Op40TimesRoundUpToTheNextQuarterHourAcrossTheMonthEnd()
        {
            Assert.Equal("Op40 (18 hour) @ 2026-04-30 10:45", WindForecast.getForecastTimes("Op40", new DateTime(2026, 4, 30, 10, 31, 0))[1]);
            Assert.Equal("Op40 (18 hour) @ 2026-04-30 11:00", WindForecast.getForecastTimes("Op40", new DateTime(2026, 4, 30, 10, 47, 0))[1]);
            string[] times = WindForecast.getForecastTimes("Op40", new DateTime(2026, 4, 30, 23, 50, 0));
            // Besides the latest entry, there are 71 quarter-hour steps: 00:00 plus 70 × 15
            // minutes reaches 17:30.
            Assert.Equal(72, times.Length);
            Assert.Equal("Op40 (18 hour) @ 2026-05-01 00:00", times[1]);
            Assert.Equal("Op40 (18 hour) @ 2026-05-01 17:30", times[71]);
        }

        [Fact]
        public void DownloadAddressesForTheLatestAndATimedForecast()
        {
            LatLonPoint point = new LatLonPoint(38.5, -97.25);

            string latest = WindForecast.BuildDownloadURI("Gfs (72 hour) @ Latest forecast", point);
            Assert.Equal("https://rucsoundings.noaa.gov/get_soundings.cgi?data_source=GFS&latest=latest&n_hrs=1.0&fcst_len=shortest" +
                "&airport=38.5%2C-97.25&text=Ascii&start=latest", latest);

            string timed = WindForecast.BuildDownloadURI("Op40 (18 hour) @ 2026-12-14 10:45", point);
            // startSecs counts seconds since 1970-01-01, and endSecs is one hour later, matching
            // n_hrs=1.0.
            long start = (long)(new DateTime(2026, 12, 14, 10, 45, 0) - new DateTime(1970, 1, 1)).TotalSeconds;
            Assert.Equal("https://rucsoundings.noaa.gov/get_soundings.cgi?data_source=Op40&start_year=2026&start_month_name=Dec&start_mday=14" +
                "&start_hour=10&start_min=45&n_hrs=1.0&fcst_len=shortest&airport=38.5%2C-97.25&text=Ascii&startSecs=" + start + "&endSecs=" + (start + 3600), timed);
            // The month's name and the position are the same whatever the culture.
            StationsTests.UnderCommaCulture(() => Assert.Equal(timed, WindForecast.BuildDownloadURI("Op40 (18 hour) @ 2026-12-14 10:45", point)));
        }
    }
}
