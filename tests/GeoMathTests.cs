/*
 * Checks GeoMath's static helpers: conversions between feet, metres, knots and metres per second,
 * parsing degree and minute strings signed by their hemisphere letter, formatting APRS position
 * fields, distance in statute miles, and turning compass bearings into point names and into math
 * angles.
 */
using Balloon_Finder;
using Xunit;

namespace BalloonFinder.Tests
{
    public class GeoMathTests
    {
        [Fact]
        public void UnitConversionsRoundTrip()
        {
            // 100000 ft × 0.3048 = 30480 m.
            Assert.Equal(30480f, GeoMath.ConvertFeetToMeters(100000f), 0);
            Assert.Equal(3280.84, GeoMath.ConvertMetersToFeet(1000.0), 2);
            // 10 knots × 0.5144 = 5.144 m/s; converting back must return 10.
            Assert.Equal(5.144f, GeoMath.ConvertKnotsToMetersPerSecond(10f), 3);
            Assert.Equal(10f, GeoMath.ConvertMetersPerSecondToKnots(GeoMath.ConvertKnotsToMetersPerSecond(10f)), 4);
        }

        [Fact]
        public void DegreesAndMinutesAreSignedByHemisphere()
        {
            // Minutes are divided by 60 and added to the degrees, 49.998 / 60 = 0.8333; S and W
            // make the result negative.
            Assert.Equal(39.8333, GeoMath.ConvertLatLonString("39", "49.998", "N"), 4);
            Assert.Equal(-98.5833, GeoMath.ConvertLatLonString("098", "34.998", "W"), 4);
            Assert.Equal(-33.5, GeoMath.ConvertLatLonString("33", "30.00", "S"), 4);
        }

        [Fact]
        public void AprsFieldsArePaddedAndCarryRoundedMinutes()
        {
            // Latitude takes two degree digits and longitude three, then minutes to two decimals
            // and the hemisphere letter; 0.8333333 × 60 gives 50.00.
            Assert.Equal("3950.00N", GeoMath.convertLatitudeToDegMinAPRS(39.8333333));
            Assert.Equal("09835.00W", GeoMath.convertLongitudeToDegMinAPRS(-98.5833333));
            // -5.5 becomes 05 degrees and 30.00 minutes, with S for the negative sign.
            Assert.Equal("0530.00S", GeoMath.convertLatitudeToDegMinAPRS(-5.5));
            // 59.9994 minutes round to the next degree rather than to "60.00".
            Assert.Equal("00200.00E", GeoMath.convertLongitudeToDegMinAPRS(1.99999));
            // The second argument sets the number of minute decimals.
            Assert.Equal("39\u00b0 50.0000' N", GeoMath.convertLatitudeToDegMin(39.8333333, 4, false));
        }

        [Fact]
        public void DistanceIsInMiles()
        {
            // One degree of latitude is about 69 statute miles.
            Assert.Equal(69.1, GeoMath.calcDistance(39, -98, 40, -98), 1);
            Assert.Equal(0, GeoMath.calcDistance(39, -98, 39, -98), 6);
        }

        [Fact]
        public void CompassPointsAndMathAngles()
        {
            // Sixteen points of 22.5 degrees each: 355 falls in the slice around north, 68 is
            // nearest ENE at 67.5, and 225 is exactly SW.
            Assert.Equal("N", GeoMath.getCardinalDirection(355));
            Assert.Equal("ENE", GeoMath.getCardinalDirection(68));
            Assert.Equal("SW", GeoMath.getCardinalDirection(225));
            // Math angles count counter-clockwise from east, so 90 minus the bearing, wrapped into
            // 0 to 360: 0 gives 90, 180 gives 270, 270 gives 180.
            Assert.Equal(90, GeoMath.getMathAngle(0));
            Assert.Equal(270, GeoMath.getMathAngle(180));
            Assert.Equal(180, GeoMath.getMathAngle(270));
        }
    }
}
