/*
 * Holds a display snapshot of one station: its tracking flags, callsign, position, altitude,
 * course, speed and seconds since last heard. Values are copied when the row is built and do not
 * follow later changes to the Station. Latitude and longitude are returned as text from GeoMath.
 * Altitude is offered both as formatted text and as a raw meter value, which TrackingRowsComparer
 * sorts by.
 */
using System;

namespace Balloon_Finder
{
   class TrackingRow
    {
        private bool m_bTracked;
        private bool m_bPrimaryTracked;
        private string m_strCallsign;
        private double m_dbLatitude;
        private double m_dbLongitude;
        private float m_fAltitude;
        private float m_fCourse;
        private float m_fSpeed;
        private int m_iSecondsSinceHeard;


        /// <summary>
        /// Leaves every field at its default: false flags, a null callsign and zero numbers.
        /// </summary>
        public TrackingRow()
        {
        }

        public TrackingRow(bool Tracked, bool PrimaryTracked, String Callsign, double Latitude, double Longitude, float Altitude, float Course, float Speed, int SecondsSinceHeard)
           {
               this.m_bTracked = Tracked;
               this.m_bPrimaryTracked = PrimaryTracked;
               this.m_strCallsign = Callsign;
               this.m_dbLatitude = Latitude;
               this.m_dbLongitude = Longitude;
               this.m_fAltitude = Altitude;
               this.m_fCourse = Course;
               this.m_fSpeed = Speed;
               this.m_iSecondsSinceHeard = SecondsSinceHeard;


           }

        /// <summary>
        /// Copies the station's current values once. Later updates to that Station do not reach
        /// this row.
        /// </summary>
        public TrackingRow(Station oStation)
            {
            this.m_bTracked = oStation.IsTracked;
            this.m_bPrimaryTracked = oStation.IsPrimaryTracked;
            this.m_strCallsign = oStation.Callsign;
            this.m_dbLatitude = oStation.Latitude;
            this.m_dbLongitude = oStation.Longitude;
            this.m_fAltitude = oStation.Altitude;
            this.m_fCourse = oStation.Course;
            this.m_fSpeed = oStation.Speed;
            this.m_iSecondsSinceHeard = oStation.SecondsSinceLastHeard;
            }
        
        /// <summary>
        /// Settable, unlike the other columns except PrimaryTracked, so the row copy can change on
        /// its own. The Station is not affected.
        /// </summary>
        public bool Tracked
        {
            get
            {
                return m_bTracked;
            }
            set
            {
                m_bTracked = value;
            }
        }

        public bool PrimaryTracked
        {
            get
            {
                return m_bPrimaryTracked;
            }
            set
            {
                m_bPrimaryTracked = value;
            }
        }

        public string Callsign
        {
            get
            {
                return m_strCallsign;
            }
        }

        /// <summary>
        /// Formatted on every read by GeoMath.convertLatitudeToDegMin with 4 and false.
        /// </summary>
        public String Latitude
        {
            get
            {
                return GeoMath.convertLatitudeToDegMin(m_dbLatitude, 4, false);
            }
        }

        /// <summary>
        /// Formatted on every read by GeoMath.convertLongitudeToDegMin with 4 and false.
        /// </summary>
        public String Longitude
        {
            get
            {
                return GeoMath.convertLongitudeToDegMin(m_dbLongitude, 4, false);
            }
        }

        /// <summary>
        /// Altitude is stored in meters and shown in feet with thousands separators; rows sort by
        /// AltitudeMeters.
        /// </summary>
        public String Altitude
        {
            get
            {
                // The "#,##0" format rounds to a whole number and groups thousands, so 12345.6
                // feet reads "12,346".
                return GeoMath.ConvertMetersToFeet(m_fAltitude).ToString("#,##0");
            }

        }

        public float AltitudeMeters
        {
            get
            {
                return m_fAltitude;
            }

        }

        public float Course
        {
            get
            {
                return m_fCourse;
            }

        }

        public float Speed
        {
            get
            {
                return m_fSpeed;
            }

        }

        public int SecondsSinceHeard
        {
            get
            {
                return m_iSecondsSinceHeard;
            }

        }

    }
}
