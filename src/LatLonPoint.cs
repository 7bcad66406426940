/*
 * Holds a latitude and longitude with optional altitude in meters, course in degrees and speed,
 * all as settable doubles.
 */
namespace Balloon_Finder
{
    /// <summary>
    /// A position with optional altitude (meters), course (degrees) and speed.
    /// </summary>
    class LatLonPoint
    {
        /// <summary>
        /// Both shorter constructors chain to the five-argument one and fill the missing values
        /// with 0, so no field is ever left unassigned.
        /// </summary>
        public LatLonPoint(double Latitude, double Longitude) : this(Latitude, Longitude, 0, 0, 0)
        {
        }

        public LatLonPoint(double Latitude, double Longitude, double Altitude) : this(Latitude, Longitude, Altitude, 0, 0)
        {
        }

        public LatLonPoint(double Latitude, double Longitude, double Altitude, double Course, double Speed)
        {
            this.Latitude = Latitude;
            this.Longitude = Longitude;
            this.Altitude = Altitude;
            this.Course = Course;
            this.Speed = Speed;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public double Course { get; set; }
        public double Speed { get; set; }
    }
}
