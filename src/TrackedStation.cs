/*
 * Stores one tracked callsign with its primary and balloon flags and its predicted ascent rate,
 * terminal descent rate, ground altitude and burst altitude. Stations.getTrackedList builds these
 * from stations, and Stations.ReloadTrackedList applies them back. Values are held in meters. The
 * feet-based properties convert on every get and set through GeoMath, so both views read and write
 * the same stored field.
 */
using ZedGraph;

namespace Balloon_Finder
{
    class TrackedStation
    {
        private string m_strCallsign;
        private bool m_bIsBalloon;
        private bool m_bIsPrimary;
        private float m_fAscentRate;
        private float m_fTerminalDescentRate;
        private float m_fGroundAlt;
        private float m_fBurstAlt;

        /// <summary>
        /// Only the callsign is set. Both flags start false and all four predicted values start at
        /// 0.
        /// </summary>
        public TrackedStation(string Callsign)
        {
            m_strCallsign = Callsign;
            m_bIsPrimary = false;
            m_bIsBalloon = false;
            m_fAscentRate = 0;
            m_fTerminalDescentRate = 0;
            m_fGroundAlt = 0;
            m_fBurstAlt = 0;
        }
        /// <summary>
        /// Arguments are stored as given. Stations.getTrackedList passes the station's predicted
        /// values, which ReloadTrackedList later copies back.
        /// </summary>
        public TrackedStation(string Callsign, bool IsPrimary, bool IsBalloon, float AscentRate, float TerminalDescentRate, float GroundAltitude, float BurstAltitude)
        {
            m_strCallsign = Callsign;
            m_bIsPrimary = IsPrimary;
            m_bIsBalloon = IsBalloon;
            m_fAscentRate = AscentRate;
            m_fTerminalDescentRate = TerminalDescentRate;
            m_fGroundAlt = GroundAltitude;
            m_fBurstAlt = BurstAltitude;
        }

        public string Callsign
        {
            get 
            {
                return m_strCallsign; 
            }
            set
            {
                m_strCallsign = value;
            }
        }

        
        public bool IsPrimary
        {
            get 
            { 
                return m_bIsPrimary; 
            }
            set
            {
                m_bIsPrimary = value;
            }
        }

        public bool IsBalloon
        {
            get { return m_bIsBalloon; }
            set
            {
                m_bIsBalloon = value;
            }

        }

        public float AscentRate           {
            get { return m_fAscentRate; }
            set
            {
                m_fAscentRate = value;
            }
        }

        /// <summary>
        /// Reads the meter value converted to feet. Writing converts the feet value to meters, so
        /// AscentRate changes too.
        /// </summary>
        public float AscentRateFPM
        {
            get { return GeoMath.ConvertMetersToFeet(m_fAscentRate); }
            set
            {
                m_fAscentRate = GeoMath.ConvertFeetToMeters(value);
            }
        }


        public float TerminalDescentRate
        {
            get { return m_fTerminalDescentRate; }
            set
            {
                m_fTerminalDescentRate = value;
            }
        }


        /// <summary>
        /// Same feet view as AscentRateFPM, applied to the stored terminal descent rate.
        /// </summary>
        public float TerminalDescentRateFPM
        {
            get { return GeoMath.ConvertMetersToFeet(m_fTerminalDescentRate); }
            set
            {
                m_fTerminalDescentRate = GeoMath.ConvertFeetToMeters(value);
            }
        }

        public float BurstAltitude
        {
            get { return m_fBurstAlt; }
            set
            {
                m_fBurstAlt = value;
            }
        }


        /// <summary>
        /// Reads and writes the stored burst altitude through a feet conversion. BurstAltitude
        /// always holds the meter value.
        /// </summary>
        public float BurstAltitudeFeet
        {
            get { return GeoMath.ConvertMetersToFeet(m_fBurstAlt); }
            set
            {
                m_fBurstAlt = GeoMath.ConvertFeetToMeters(value);
            }
        }

        public float GroundAltitude
        {
            get { return m_fGroundAlt; }
            set
            {
                m_fGroundAlt = value;
            }
        }
        /// <summary>
        /// Reads and writes the stored ground altitude through a feet conversion.
        /// </summary>
        public float GroundAltitudeFeet
        {
            get { return GeoMath.ConvertMetersToFeet(m_fGroundAlt); }
            set
            {
                m_fGroundAlt = GeoMath.ConvertFeetToMeters(value);
            }
        }




    }
}
