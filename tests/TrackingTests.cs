/*
 * Tests the tracked-station list stored in Settings and loaded back into a Stations collection,
 * the setting of the primary tracked station, and how TrackingRowsComparer orders rows for the
 * tracking table. A TrackedStation holds rates and altitudes that reloading copies onto the
 * matching Station; reloading also adds tracked stations not yet heard and untracks those left
 * out. The first test writes to Settings, which other code reads too.
 */
using System.Collections;
using Balloon_Finder;
using Xunit;

namespace BalloonFinder.Tests
{
    public class TrackingTests
    {
        [Fact]
        public void TheStoredTrackedListComesBackIntoTheStations()
        {
            TrackedStation balloon = new TrackedStation("KD0BAL-11", true, true, 300, 350, 400, 30000);
            TrackedStation car = new TrackedStation("KD0CAR-9");
            // Set in feet, the values are stored converted: 1000 ft/min is 304.8 m/min and 90000
            // ft is 27432 m.
            car.AscentRateFPM = 1000;
            car.BurstAltitudeFeet = 90000;
            Settings.setTrackedStations(new ArrayList { balloon, car });
            Settings.PrimaryTracked = "KD0BAL-11";

            Stations stations = StationsTests.Hear("KD0CAR-9>APRS:!3951.00N/09833.00W>car", "KD0HOM>APRS:=3948.00N/09837.20W-home");
            // KD0BAL-11 has not been heard, so reloading adds it as a new tracked station.
            stations.ReloadTrackedList(Settings.getTrackedStations());
            // The primary is set after reloading, so it falls on the station just added.
            stations.setPrimaryTracked(Settings.PrimaryTracked);

            Station s = StationsTests.Find(stations, "KD0BAL-11");
            Assert.True(s.IsTracked && s.IsPrimaryTracked && s.IsBalloon);
            Assert.Equal(300, s.PredictedAscentRate);
            Assert.Equal(350, s.PredictedTerminalDescentRate);
            Assert.Equal(400, s.PredictedGroundAltitude);
            Assert.Equal(30000, s.PredictedBurstAltitude);
            s = StationsTests.Find(stations, "KD0CAR-9");
            Assert.True(s.IsTracked);
            Assert.False(s.IsPrimaryTracked || s.IsBalloon);
            Assert.Equal(304.8f, s.PredictedAscentRate, 1);
            Assert.Equal(27432f, s.PredictedBurstAltitude, 0);
            Assert.False(StationsTests.Find(stations, "KD0HOM").IsTracked);

            // Storing a shorter list forgets the stations left out.
            Settings.setTrackedStations(new ArrayList { balloon });
            Assert.Single(Settings.getTrackedStations());
        }

        [Fact]
        public void ReloadUntracksStationsLeftOutAndSkipsBadCallsigns()
        {
            Stations stations = new Stations();
            stations.Add("KD0OLD", true);

            // AB1 is too short and KD0LONGCALL too long, so neither is added; KD0OLD stays but
            // untracked, leaving two stations.
            stations.ReloadTrackedList(new ArrayList { new TrackedStation("AB1"), new TrackedStation("KD0LONGCALL"), new TrackedStation("KD0NEW") });

            Assert.False(StationsTests.Find(stations, "KD0OLD").IsTracked);
            Assert.True(StationsTests.Find(stations, "KD0NEW").IsTracked);
            Assert.Equal(2, stations.Count);
        }

        [Fact]
        public void SettingAnUnknownPrimaryAddsItAndClearsTheOldOne()
        {
            Stations stations = new Stations();
            stations.Add("KD0OLD", true, true);

            // An unknown primary is added and marked tracked as well.
            stations.setPrimaryTracked("KD0NEW-11");

            Assert.False(StationsTests.Find(stations, "KD0OLD").IsPrimaryTracked);
            Station s = StationsTests.Find(stations, "KD0NEW-11");
            Assert.True(s.IsPrimaryTracked && s.IsTracked);

            // An empty callsign clears the primary without removing the station.
            stations.setPrimaryTracked("");
            Assert.False(s.IsPrimaryTracked);
            Assert.Equal(2, stations.Count);

            // A callsign in lower case is the same station.
            stations.setPrimaryTracked("kd0new-11");
            Assert.True(s.IsPrimaryTracked);
            Assert.Equal(2, stations.Count);
        }

        [Fact]
        public void RowsSortEitherWayWithNullRowsAtTheStart()
        {
            // The last argument is the seconds since last heard and the sixth the altitude, as the
            // sorts below rely on.
            TrackingRow low = new TrackingRow(false, false, "KD0AAA", 0, 0, 100, 0, 0, 50);
            TrackingRow high = new TrackingRow(true, true, "KD0BBB", 0, 0, 200, 0, 0, 5);
            ArrayList rows = new ArrayList { high, null, low };

            rows.Sort(new TrackingRowsComparer(SortField.Callsign));
            // Sorting ascending by callsign puts the null row first.
            Assert.Equal(new object[] { null, low, high }, rows.ToArray());

            rows.Sort(new TrackingRowsComparer(SortField.SecondsSinceLastHeard, SortDirection.Desc));
            // Descending, the larger 50 seconds comes before 5 and the null row moves to the end.
            Assert.Equal(new object[] { low, high, null }, rows.ToArray());

            rows.Sort(new TrackingRowsComparer(SortField.Tracked, SortDirection.Asc));
            // Untracked rows sort before tracked ones, with the null row ahead of both.
            Assert.Equal(new object[] { null, low, high }, rows.ToArray());
        }

        [Fact]
        public void AltitudeSortsByHeightNotByText()
        {
            TrackingRow low = new TrackingRow(false, false, "KD0AAA", 0, 0, 915, 0, 0, 0);
            TrackingRow mid = new TrackingRow(false, false, "KD0BBB", 0, 0, 3000, 0, 0, 0);
            TrackingRow high = new TrackingRow(false, false, "KD0CCC", 0, 0, 4000, 0, 0, 0);
            ArrayList rows = new ArrayList { high, low, mid };

            rows.Sort(new TrackingRowsComparer(SortField.Altitude));
            // As text, 915 would sort after 3000 and 4000; sorted by number it comes first.
            Assert.Equal(new object[] { low, mid, high }, rows.ToArray());

            rows.Sort(new TrackingRowsComparer(SortField.Altitude, SortDirection.Desc));
            Assert.Equal(new object[] { high, mid, low }, rows.ToArray());
        }
    }
}
