/*
 * Tests the Stations collection. Lines queued with AddNewLine become Station entries only when
 * parseLines runs, and each report format must give a position, an altitude in metres, a symbol
 * and where present course and speed. Further tests cover dropping repeated reports, refusing the
 * own callsign and malformed senders, ignoring new noise stations, spotting a balloon's burst and
 * averaging vertical speed. Hear, Find and UnderCommaCulture are also used by the other test
 * classes.
 */
using System;
using System.Globalization;
using System.Threading;
using Balloon_Finder;
using Xunit;

namespace BalloonFinder.Tests
{
    public class StationsTests
    {
        /// <summary>
        /// Hands the lines over the way frmMain.OnRecievedData does, then parses them as its map
        /// timer does.
        /// </summary>
        internal static Stations Hear(params string[] lines)
        {
            // A fresh collection each time keeps tests from sharing stations, unlike the shared
            // Program.Stations.
            Stations stations = new Stations();
            foreach (string line in lines)
            {
                stations.AddNewLine(line, false);
            }
            stations.parseLines();
            return stations;
        }

        internal static Station Find(Stations stations, string callsign)
        {
            return stations.getStation(callsign);
        }

        /// <summary>
        /// Runs the action under a culture that writes decimals with a comma.
        /// </summary>
        internal static void UnderCommaCulture(Action action)
        {
            // The culture is restored in finally, so a failing action still leaves the thread as
            // it was.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                action();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        private static void AssertPosition(Station s, double lat, double lon, double altMeters, int symbol)
        {
            Assert.NotNull(s);
            Assert.Equal(lat, s.Latitude, 4);
            Assert.Equal(lon, s.Longitude, 4);
            // Altitude is compared in metres to one decimal.
            Assert.Equal(altMeters, s.Altitude, 1);
            Assert.Equal(symbol, s.SymbolNumber);
        }

        [Fact]
        public void EveryReportFormatBecomesAStationWithPositionAltitudeAndSymbol()
        {
            Stations stations = Hear(
                "KD0GPS-7>GPSLK:$GPRMC,153000,A,3948.600,N,09836.000,W,020,045,141226,,*00",
                "KD0GPS-7>GPSLK:$GPGGA,153001,3948.700,N,09836.100,W,1,08,0.9,1234.5,M,,,*00",
                "KD0BAL-11>APRS,WIDE2-1:/153000h3950.70N/09833.00WO090/020/A=003280 balloon",
                "KD0HOM>APRS,TCPIP*:=3948.00N/09837.20W-Home station",
                "KD0CMP>APRS,TCPIP*:=/:?z15WNN>7P[ compressed",
                "KD0CAR-9>APRS,WIDE1-1:!3951.00N/09833.00W>090/035/A=001520 chase car",
                "KD0WX>APRS:@121530z3946.80N/09831.20W_270/010g015t045/A=001450",
                "KD0MIC-9>395P0P,WIDE1-1:`~?&n vO/>\"DC}Mic-E tracker",
                "KD0OBJ>APRS:;LAUNCH   *121500z3949.80N/09834.80WOLaunch site");

            // Nine lines make eight stations: the two GPS sentences share one sender, and the
            // object is filed as LAUNCH with no station for KD0OBJ.
            Assert.Equal(8, stations.Count);
            Station gps = Find(stations, "KD0GPS-7");
            // Position and altitude come from the GGA sentence, 48.7 / 60 = 0.811667, while course
            // and speed come from the RMC one.
            AssertPosition(gps, 39.811667, -98.601667, 1234.5, 6);
            Assert.Equal(45, gps.Course);
            Assert.Equal(20, gps.Speed);
            Station balloon = Find(stations, "KD0BAL-11");
            // 3280 ft × 0.3048 = 999.7 m; 3950.70 N gives 39.845 and 09833.00 W gives -98.55.
            AssertPosition(balloon, 39.845, -98.55, 999.7, 46);
            Assert.Equal(90, balloon.Course);
            Assert.Equal(20, balloon.Speed);
            Assert.False(balloon.UpdatedTelemetry);
            // A report with no A= field leaves the altitude at 0.
            AssertPosition(Find(stations, "KD0HOM"), 39.8, -98.62, 0, 12);
            AssertPosition(Find(stations, "KD0CMP"), 39.87, -98.5, 0, 29);
            // 1520 ft is 463.3 m.
            AssertPosition(Find(stations, "KD0CAR-9"), 39.85, -98.55, 463.3, 29);
            Station wx = Find(stations, "KD0WX");
            // 1450 ft is 442.0 m; the course is taken from the report's 270 direction field.
            AssertPosition(wx, 39.78, -98.52, 442.0, 62);
            Assert.Equal(270, wx.Course);
            Station micE = Find(stations, "KD0MIC-9");
            AssertPosition(micE, 39.833333, -98.585, 1500, 46);
            Assert.Equal(90, micE.Course);
            Assert.Equal(20, micE.Speed);
            // An object is filed under its own name, not under the station that sent it.
            AssertPosition(Find(stations, "LAUNCH"), 39.83, -98.58, 0, 46);

            // NMEA decimals have a point whatever the culture.
            UnderCommaCulture(() => AssertPosition(Find(Hear("KD0GPS-7>GPSLK:$GPGGA,153001,3948.700,N,09836.100,W,1,08,0.9,1234.5,M,,,*00"), "KD0GPS-7"), 39.811667, -98.601667, 1234.5, 6));
        }

        [Fact]
        public void ARepeatedReportWithinEightMinutesIsDropped()
        {
            Stations stations = Hear("KD0CAR-9>APRS,WIDE1-1:!3951.00N/09833.00W>chase car");
            Station car = stations[0];
            // Cleared so the next line shows whether it counts as an update.
            car.UpdatedPosition = false;

            // Same position and comment through a different path is treated as a repeat.
            stations.AddNewLine("KD0CAR-9>APRS,WIDE2-1,KD0DIG*:!3951.00N/09833.00W>chase car", false);
            stations.parseLines();

            Assert.False(car.UpdatedPosition);
            Assert.Single(car.GetTrackHistory());
        }

        [Fact]
        public void OwnCallsignAndMalformedSendersMakeNoStation()
        {
            Stations stations = Hear(
                Settings.MyStationCallsign + ">APRS:!3951.00N/09833.00W>me",
                "AB>APRS:!3951.00N/09833.00W>too short a callsign",
                "KD0XYZ APRS:!3951.00N/09833.00W>no separator",
                "KD0XYZ>A",
                "KD0DIG*>APRS:!3951.00N/09833.00W>heard directly");

            // Only the last line makes a station, its callsign stored without the asterisk.
            Assert.Equal(1, stations.Count);
            Assert.Equal("KD0DIG", stations[0].Callsign);
        }

        [Fact]
        public void IgnoreNoiseDropsOnlyNewNoiseStations()
        {
            Stations stations = Hear("KD0CAR-9>APRS:!3951.00N/09833.00W>car");
            // Turned on after the car is known, so only stations first heard from now on are
            // filtered.
            stations.IgnoreNoise = true;

            stations.AddNewLine("KD0DIG>APRS:!3952.00N/09833.00W#digipeater", false);
            stations.AddNewLine("KD0CAR-9>APRS:!3953.00N/09833.00W#now a digipeater", false);
            stations.parseLines();

            Assert.Equal(1, stations.Count);
            // The known car still moves, to 3953.00 N, which gives 39.883333.
            Assert.Equal(39.883333, stations[0].Latitude, 4);
        }

        [Fact]
        public void ABalloonFallingFromAbove3000MetersHasBurst()
        {
            // KD0BAL-11 climbs from 2000 m to 3500 m; KD0LOW-11 falls from 2500 m to 2000 m.
            Stations stations = Hear(
                "KD0BAL-11>APRS:!3950.00N/09833.00WO/A=006562",
                "KD0BAL-11>APRS:!3950.10N/09833.00WO/A=011483",
                "KD0LOW-11>APRS:!3950.00N/09833.00WO/A=008202",
                "KD0LOW-11>APRS:!3950.10N/09833.00WO/A=006562",
                "KD0MIC-11>395P0P:`~?&n vO/>\"ZA}balloon",
                "KD0MIC-11>395P0P:`~?&n vO/>balloon without altitude");
            Station balloon = Find(stations, "KD0BAL-11");
            Assert.False(balloon.PerceivedBurst);

            // 11155 ft is 3400 m, below the 3500 m peak that lay above 3000 m.
            stations.AddNewLine("KD0BAL-11>APRS:!3950.20N/09833.00WO/A=011155", false);
            stations.parseLines();

            Assert.True(balloon.PerceivedBurst);
            // The burst altitude recorded is the peak before the fall.
            Assert.Equal(3500, balloon.PerceivedBurstAltitude, 0);
            // The other balloon fell too, but never from above 3000 m.
            Assert.False(Find(stations, "KD0LOW-11").PerceivedBurst);
            // A Mic-E report without altitude keeps the one before.
            Assert.Equal(3500, Find(stations, "KD0MIC-11").Altitude);
            Assert.False(Find(stations, "KD0MIC-11").PerceivedBurst);
        }

        [Fact]
        public void VerticalSpeedIsAveragedOverReportsWithAltitude()
        {
            // The second balloon sends compressed reports, whose altitude is 1.002^n feet.
            Stations stations = Hear("KD0BAL-11>APRS:!3950.00N/09833.00WO/A=003281", "KD0CMP-11>APRS:!/:?z15WNNOMQS");
            Station balloon = stations[0];
            // One report alone gives an average of zero.
            Assert.Equal(0, balloon.GetVerticalSpeedAverage());

            // Sleeping spaces the reports in time, so the average has an interval to divide by.
            Thread.Sleep(1100);
            stations.AddNewLine("KD0BAL-11>APRS:!3950.10N/09833.00WO/A=003445", false);
            stations.AddNewLine("KD0CMP-11>APRS:!/:?z15WNNOMiS", false);
            // A report without altitude takes no part in the average.
            stations.AddNewLine("KD0BAL-11>APRS:!3950.20N/09833.00WO no altitude", false);
            stations.parseLines();
            Thread.Sleep(1100);
            stations.AddNewLine("KD0BAL-11>APRS:!3950.30N/09833.00WO/A=003609", false);
            stations.AddNewLine("KD0CMP-11>APRS:!/:?z15WNNON&S", false);
            stations.parseLines();

            // 1000 m to 1100 m over 2 s is 3000 m a minute.
            Assert.InRange(balloon.GetVerticalSpeedAverage(), 2990, 3010);
            // The upper bound is wider because compressed altitudes come only in steps of 0.2
            // percent.
            Assert.InRange(stations[1].GetVerticalSpeedAverage(), 2990, 3030);
        }
    }
}
