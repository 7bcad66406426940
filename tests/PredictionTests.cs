/*
 * Tests FlightPrediction, mostly through a Station fed with balloon reports. Climbing reports give
 * a burst point, a landing point and the fastest wind layer; a perceived burst leaves only descent
 * in the path; wind layers are kept sorted by altitude and read from the nearer layer of a
 * bracket; a repeated layer is dropped unless one of the pair is a forecast; a zero rate gives no
 * prediction. Expected longitudes are built from LON_PER_MINUTE, the eastward drift per minute of
 * a 20-knot wind.
 */
using System;
using System.Collections;
using Balloon_Finder;
using Xunit;

namespace BalloonFinder.Tests
{
    public class PredictionTests
    {
        // One minute of a 20-knot west wind moves the prediction this far east (moveLon's tuning).
        private static readonly double LON_PER_MINUTE = 20 * 0.5144f * 0.06f / GeoMath.EARTH_CIRCUM * 360 * 1.15;

        /// <summary>
        /// Builds a balloon station set for prediction: 300 m/min up and down, ground at 0 m and
        /// the given burst altitude; AdHocTests uses it as the primary balloon.
        /// </summary>
        internal static Station Balloon(float burst)
        {
            Station S = new Station("KD0BAL-11", true, true);
            S.PredictedAscentRate = 300;
            S.PredictedTerminalDescentRate = 300;
            S.PredictedBurstAltitude = burst;
            S.PredictedGroundAltitude = 0;
            return S;
        }

        [Fact]
        public void AClimbingBalloonsReportsGiveBurstLandingAndFastestWind()
        {
            Station S = Balloon(5000);
            // 3281 ft is 1000 m and 6562 ft is 2000 m; both reports move at course 090 and 20
            // knots, so the wind carries the balloon east.
            S.ParseDataString("KD0BAL-11>APRS:/153000h3950.00N/09835.00WO090/020/A=003281", false);
            S.ParseDataString("KD0BAL-11>APRS:/153100h3950.00N/09835.00WO090/020/A=006562", false);

            // From 2000 m at 300 m/min: ten minutes up to 5000 m.
            Assert.Equal(10, S.PredictedMinutesToBurst);
            Assert.Equal(S.Latitude, S.PredictedBurstLatitude, 6);
            // With no north or south movement the latitude stays put, while the longitude gains
            // ten minutes of drift.
            Assert.Equal(S.Longitude + 10 * LON_PER_MINUTE, S.PredictedBurstLongitude, 6);
            Assert.True(S.PredictedMinutesToLanding > S.PredictedMinutesToBurst + 5);
            Assert.Equal(S.Latitude, S.PredictedLandingLatitude, 6);
            Assert.Equal(S.Longitude + S.PredictedMinutesToLanding * LON_PER_MINUTE, S.PredictedLandingLongitude, 6);
            // Both layers blow at 20 knots, 10.288 m/s; the layer at 1000 m is the one reported,
            // not the equal one at 2000 m.
            Assert.Equal(20 * 0.5144, S.PredictedMaxSpeed, 3);
            Assert.Equal(1000, S.PredictedMaxSpeedAltitude, 0);
            Assert.Equal(2, S.WindsCount);
        }

        [Fact]
        public void TheClimbStopsAtBurstAltitudeAndAPerceivedBurstOnlyDescends()
        {
            Station S = Balloon(3600);
            // 10499 ft is about 3200 m; at 300 m/min the first step reaches 3500 m and the second
            // would pass 3600 m, so it stops there, making point 2 the burst and point 3 the first
            // descending one.
            S.ParseDataString("KD0BAL-11>APRS:!3950.00N/09835.00WO090/020/A=010499", false);

            ArrayList path = S.GetPredictionPath();
            Assert.Equal(2, S.PredictedMinutesToBurst);
            Assert.Equal(3600f, ((Station.LocationHistory)path[2]).Alt);
            Assert.True(((Station.LocationHistory)path[3]).Descending);

            // 9843 ft is 3000 m, lower than the 3200 m before, so the balloon is taken to have
            // burst.
            S.ParseDataString("KD0BAL-11>APRS:!3950.00N/09834.00WO090/020/A=009843", false);

            Assert.True(S.PerceivedBurst);
            Assert.Equal(0, S.PredictedMinutesToBurst);
            Assert.Equal(0, S.PredictedBurstLatitude);
            foreach (Station.LocationHistory point in S.GetPredictionPath())
            {
                // After a perceived burst every point descends and none lies above the current
                // altitude.
                Assert.True(point.Descending && point.Alt <= S.Altitude);
            }
        }

        [Fact]
        public void WindsAreSortedAndTheNearerLayerOfABracketIsUsed()
        {
            FlightPrediction P = new FlightPrediction();
            // Layers are added out of order; the list keeps them sorted by altitude, as the last
            // assertion shows.
            P.addWindData(3000, 30, 270, true);
            P.addWindData(1000, 10, 90, false);
            P.addWindData(2000, 20, 180, false);
            float speed = 0;
            int direction = 0;

            // Each case is altitude, expected speed and direction: below the lowest layer the
            // lowest is used, 1400 m is nearer 1000 than 2000, 1600 m nearer 2000, 2600 m nearer
            // 3000, and above the top layer the top is used.
            foreach (var c in new[] { Tuple.Create(500.0, 10f, 90), Tuple.Create(1400.0, 10f, 90), Tuple.Create(1600.0, 20f, 180), Tuple.Create(2600.0, 30f, 270), Tuple.Create(9000.0, 30f, 270) })
            {
                P.getWindAtAltitude(ref speed, ref direction, c.Item1);
                Assert.Equal(c.Item2, speed);
                Assert.Equal(c.Item3, direction);
            }
            Assert.Equal(1000f, ((FlightPredictionWind)P.getWindsArrayList()[0]).Altitude);
        }

        [Fact]
        public void ARepeatedLayerIsDroppedUnlessOneIsAForecast()
        {
            FlightPrediction P = new FlightPrediction();
            P.addWindData(1000, 10, 90, false);
            // 1000.4 m counts as the same altitude as 1000 m, so this second observed layer is not
            // added.
            P.addWindData(1000.4f, 50, 0, false);
            Assert.Equal(1, P.getWindsCount());

            // A forecast layer at the same altitude is kept beside the observed one.
            P.addWindData(1000, 15, 100, true);
            Assert.Equal(2, P.getWindsCount());
        }

        [Fact]
        public void AZeroRateMakesNoPrediction()
        {
            Station S = Balloon(5000);
            // With a zero ascent rate the path stays empty and the landing latitude stays zero.
            S.PredictedAscentRate = 0;
            S.ParseDataString("KD0BAL-11>APRS:!3950.00N/09835.00WO090/020/A=003281", false);

            Assert.Empty(S.GetPredictionPath());
            Assert.Equal(0, S.PredictedLandingLatitude);
        }
    }
}
