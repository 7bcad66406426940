/*
 * Checks frmAdHocPredict.predict, which creates or reuses one ad-hoc station in the shared
 * Program.Stations list and runs a flight prediction for it from a launch point, altitudes, rates
 * and a choice of units. Each test clears Program.Stations first, because predict looks there for
 * a station of the same callsign and for a primary balloon whose reported winds shape the landing
 * point. A last test checks that copying a station's wind list keeps both forecast and observed
 * layers.
 */
using System.Linq;
using Balloon_Finder;
using Xunit;

namespace BalloonFinder.Tests
{
    public class AdHocTests
    {
        [Fact]
        public void BothPhasesPredictBurstLandingAndTimes()
        {
            // With the shared list empty, the station predict returns is the only entry, so it
            // sits at index 0.
            Program.Stations.Clear();

            // Arguments are name, latitude, longitude, current altitude, ground altitude, whether
            // it has already burst, ascent rate, descent rate, burst altitude and whether the
            // figures are in English units; here they are metres and metres per minute.
            Station S = frmAdHocPredict.predict("Ad-Hoc", 38, -97, 450, 450, false, 300, 300, 3450, false);

            Assert.Same(S, Program.Stations[0]);
            Assert.True(S.IsAdhocPrediction);
            // The name is stored upper-cased as the callsign.
            Assert.Equal("AD-HOC", S.Callsign);
            // Ten minutes up from 450 m to 3450 m; without wind it lands where it started.
            Assert.Equal(10, S.PredictedMinutesToBurst);
            Assert.Equal(38, S.PredictedBurstLatitude, 6);
            Assert.True(S.PredictedMinutesToLanding > S.PredictedMinutesToBurst + 5);
            Assert.Equal(-97, S.PredictedLandingLongitude, 6);
            // Kept to compare with the second run, which starts at the first run's burst altitude.
            int ascendingMinutes = S.PredictedMinutesToLanding;

            // Same name in lower case with the burst flag set: the station is reused, the burst
            // altitude becomes the starting 3450 m and the 30000 given is not used.
            S = frmAdHocPredict.predict("ad-hoc", 38, -97, 3450, 450, true, 300, 300, 30000, false);

            Assert.Single(Program.Stations);
            Assert.Equal(3450, S.PredictedBurstAltitude);
            Assert.Equal(0, S.PredictedMinutesToBurst);
            // With no climb left there is no burst point, so its latitude stays at zero.
            Assert.Equal(0, S.PredictedBurstLatitude);
            // Only the descent remains, so the total drops by the ten minutes of climb.
            Assert.Equal(ascendingMinutes - 10, S.PredictedMinutesToLanding);
        }

        [Fact]
        public void WithThePrimarysWindsTheLandingLiesDownwind()
        {
            Program.Stations.Clear();
            Station primary = PredictionTests.Balloon(30000);
            Program.Stations.Add(primary);
            // Two reports a minute apart climb from 1000 m to 3000 m while moving east at course
            // 090 and 40 knots, giving the primary balloon observed wind layers.
            primary.ParseDataString("KD0BAL-11>APRS:/153000h3950.00N/09835.00WO090/040/A=003281", false);
            primary.ParseDataString("KD0BAL-11>APRS:/153100h3950.00N/09834.00WO090/040/A=009843", false);

            Station S = frmAdHocPredict.predict("Ad-Hoc", 38, -97, 450, 450, false, 300, 300, 5000, false);

            Assert.Equal(3, S.WindsCount);
            Assert.Equal(38, S.PredictedLandingLatitude, 6);
            // More than 0.1 degrees east of launch shows the eastward winds were applied.
            Assert.True(S.PredictedLandingLongitude > -97 + 0.1);
            double landingLongitude = S.PredictedLandingLongitude;

            // Run again under the same name, from higher and then from the ground: the last run
            // predicts as the first did, with no burst or winds left from the runs before it.
            frmAdHocPredict.predict("ad-hoc", 38, -97, 3500, 450, false, 300, 300, 5000, false);
            S = frmAdHocPredict.predict("Ad-Hoc", 38, -97, 450, 450, false, 300, 300, 5000, false);

            // Three runs under differently cased names still leave a single AD-HOC station.
            Assert.Single(Program.Stations.Cast<Station>(), s => s.Callsign == "AD-HOC");
            Assert.False(S.PerceivedBurst);
            Assert.Equal(3, S.WindsCount);
            Assert.Equal(landingLongitude, S.PredictedLandingLongitude, 6);
        }

        [Fact]
        public void EnglishUnitsAreFeetAndFeetPerMinute()
        {
            Program.Stations.Clear();
            Station S = frmAdHocPredict.predict("Ad-Hoc", 38, -97, 1476.4f, 1476.4f, false, 984.25f, 1148.3f, 98425.2f, true);

            Assert.Equal(450, S.Altitude, 0);
            Assert.Equal(450, S.PredictedGroundAltitude, 0);
            Assert.Equal(300, S.PredictedAscentRate, 0);
            Assert.Equal(350, S.PredictedTerminalDescentRate, 0);
            Assert.Equal(30000, S.PredictedBurstAltitude, 0);
        }

        [Fact]
        public void ImportedWindsKeepForecastAndObservedLayers()
        {
            Station source = new Station("KD0SRC");
            source.AddForecastWindData(1000, 12, 270);
            source.SetPosition(38, -97, 1000);
            Station copy = new Station("KD0CPY");

            // The source holds one forecast layer and one that is not a forecast; the copy must
            // get both.
            copy.ImportWindsArrayList(source.GetWindsArrayList());

            Assert.Equal(2, copy.WindsCount);
            // Sorting the flags makes the check independent of the order the layers come back in.
            Assert.Equal(new[] { false, true }, copy.GetWindsArrayList().Cast<FlightPredictionWind>().Select(w => w.IsForecast).OrderBy(f => f).ToArray());
        }
    }
}
