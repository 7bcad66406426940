using System;
using System.Globalization;

namespace Balloon_Finder
{
    /// <summary>
    /// Unit conversions and position formatting shared by the stations, the prediction and the
    /// forms. Altitudes are kept in meters and speeds in knots unless a name says otherwise.
    /// </summary>
    static class GeoMath
    {
        public const double FEET_PER_METER = 3.2808399;
        public const double KNOTS_PER_METER_PER_SECOND = 1.9438445;
        public const double EARTH_RADIUS_MILES = 3958.8;
        /// <summary>
        /// Circumference of the earth in km; FlightPrediction moves km per minute over it.
        /// </summary>
        public const double EARTH_CIRCUM = 40075.0;

        public static float ConvertFeetToMeters(float Feet)
        {
            return (float)ConvertFeetToMeters((double)Feet);
        }

        public static double ConvertFeetToMeters(double Feet)
        {
            return Feet / FEET_PER_METER;
        }

        public static float ConvertMetersToFeet(float Meters)
        {
            return (float)ConvertMetersToFeet((double)Meters);
        }

        public static double ConvertMetersToFeet(double Meters)
        {
            return Meters * FEET_PER_METER;
        }

        public static float ConvertKnotsToMetersPerSecond(float Knots)
        {
            return (float)(Knots / KNOTS_PER_METER_PER_SECOND);
        }

        public static float ConvertMetersPerSecondToKnots(float MetersPerSecond)
        {
            return (float)(MetersPerSecond * KNOTS_PER_METER_PER_SECOND);
        }

        /// <summary>
        /// Degrees and decimal minutes as text, with a hemisphere letter; S and W give a negative
        /// result. For example "39", "50.00", "N" gives 39.8333.
        /// </summary>
        public static double ConvertLatLonString(string Degrees, string Minutes, string Hemisphere)
        {
            double dbResult = Convert.ToDouble(Degrees, CultureInfo.InvariantCulture) + Convert.ToDouble(Minutes, CultureInfo.InvariantCulture) / 60.0;
            string strHemisphere = Hemisphere.Trim().ToUpper();
            if (strHemisphere == "S" || strHemisphere == "W")
            {
                dbResult = -dbResult;
            }
            return dbResult;
        }

        /// <summary>
        /// Great-circle distance in statute miles.
        /// </summary>
        public static double calcDistance(double Lat1, double Lon1, double Lat2, double Lon2)
        {
            double dLat = getRads(Lat2 - Lat1);
            double dLon = getRads(Lon2 - Lon1);
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                Math.Cos(getRads(Lat1)) * Math.Cos(getRads(Lat2)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return EARTH_RADIUS_MILES * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        /// <summary>
        /// The APRS latitude field "ddmm.mmN".
        /// </summary>
        public static string convertLatitudeToDegMinAPRS(double Latitude)
        {
            return convertLatitudeToDegMin(Latitude, 2, true);
        }

        /// <summary>
        /// The APRS longitude field "dddmm.mmW".
        /// </summary>
        public static string convertLongitudeToDegMinAPRS(double Longitude)
        {
            return convertLongitudeToDegMin(Longitude, 2, true);
        }

        /// <summary>
        /// With APRSFormat the degrees and whole minutes are zero-padded and nothing separates
        /// them ("3950.00N"); otherwise the text is for reading ("39° 50.0000' N").
        /// </summary>
        public static string convertLatitudeToDegMin(double Latitude, int Decimals, bool APRSFormat)
        {
            return convertToDegMin(Latitude, Decimals, APRSFormat, 2, Latitude < 0 ? "S" : "N");
        }

        public static string convertLongitudeToDegMin(double Longitude, int Decimals, bool APRSFormat)
        {
            return convertToDegMin(Longitude, Decimals, APRSFormat, 3, Longitude < 0 ? "W" : "E");
        }

        private static string convertToDegMin(double Value, int Decimals, bool APRSFormat, int DegreeDigits, string Hemisphere)
        {
            // Rounded once in units of the last minute decimal, so 59.999 minutes carries into
            // the next degree instead of showing as 60.
            double dbUnit = Math.Pow(10, Decimals);
            long lTotal = (long)Math.Round(Math.Abs(Value) * 60 * dbUnit);
            long lDegrees = lTotal / (long)(60 * dbUnit);
            double dbMinutes = (lTotal - lDegrees * (long)(60 * dbUnit)) / dbUnit;
            string strMinutes = dbMinutes.ToString("00." + new string('0', Decimals), CultureInfo.InvariantCulture);
            if (APRSFormat)
            {
                return lDegrees.ToString(new string('0', DegreeDigits)) + strMinutes + Hemisphere;
            }
            return lDegrees.ToString() + "\u00b0 " + strMinutes + "' " + Hemisphere;
        }

        /// <summary>
        /// The 16-point compass name of a course, "N" to "NNW".
        /// </summary>
        public static string getCardinalDirection(double Course)
        {
            string[] aryPoints = { "N", "NNE", "NE", "ENE", "E", "ESE", "SE", "SSE", "S", "SSW", "SW", "WSW", "W", "WNW", "NW", "NNW" };
            double dbCourse = ((Course % 360) + 360) % 360;
            return aryPoints[(int)Math.Floor((dbCourse + 11.25) / 22.5) % 16];
        }

        /// <summary>
        /// Turns a compass course (0 north, clockwise) into a math angle (0 east, counter-clockwise).
        /// </summary>
        public static double getMathAngle(double Course)
        {
            return ((90 - Course) % 360 + 360) % 360;
        }

        public static double getRads(double Degrees)
        {
            return Degrees * Math.PI / 180.0;
        }
    }
}
