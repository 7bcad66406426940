/*
 * Predicts a balloon's flight as a list of one-minute points from a launch or descent start
 * position to the ground, drifting each point with the stored wind at its altitude. Callers set
 * the ground altitude, burst altitude and rates, add wind layers with addWindData, then call
 * predictFlight. predictFlight climbs at a fixed rate to burst altitude, then falls at an
 * altitude-dependent rate until reaching ground altitude, recording burst, landing, timing and
 * peak-wind results in fields that the read-only properties expose. Wind lookup sorts the shared
 * wind list by altitude and picks the nearest layer. getPredictedPath converts the stored points
 * into Station.LocationHistory values.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace Balloon_Finder
{
    /// <summary>
    /// Holds the wind layers, which persist across predictions, and the flight points, which each
    /// predictFlight call rebuilds, along with the results of the most recent prediction.
    /// </summary>
    class FlightPrediction
    {
        /// <summary>
        /// Descent stops here: the last point is clamped to this value, so after a descent it also
        /// becomes the landing altitude.
        /// </summary>
        float m_fGroundAltitude;				// Ground Altitude
        float m_fBurstAlt;
        /// <summary>
        /// Added once per one-minute step, so it is altitude gained per minute; zero makes
        /// predictFlight return without a path.
        /// </summary>
        float m_fAscentRate;
        /// <summary>
        /// Only its magnitude matters, because getDescentRate squares it; zero also makes
        /// predictFlight return without a path.
        /// </summary>
        float m_fDescentRate;

        /// <summary>
        /// All three counts are in minutes, since each point after the first is one minute later
        /// than the one before.
        /// </summary>
        int miTimeToBurst;
        int miTimeToFall;
        int miTotalFlightTime;

        double mdbLandingLat;
        double mdbLandingLon;

        /// <summary>
        /// Stay zero when the prediction starts at or above burst altitude or starts descending.
        /// </summary>
        double mdbBurstLat;
        double mdbBurstLon;
        float m_fLandingAlt;

        /// <summary>
        /// Holds FlightPredictionWind entries; getWindAtAltitude reorders this list in place by
        /// altitude.
        /// </summary>
        private ArrayList m_alWinds = new ArrayList();
        private ArrayList m_alFlight = new ArrayList();

        public int getWindsCount()
        {
            return m_alWinds.Count;
        }

        public ArrayList getWindsArrayList()
        {
            // Returns the list field itself, so callers see and can change the same entries the
            // prediction uses.
            return m_alWinds;
        }

        // Major function:
        public void predictFlight(DateTime dtTime, double dbLat, double dbLon, float fAlt, bool bDescending)
        {
            // Overwritten by getWindAtAltitude at every step before use.
            int Dir = 0;
            float Spd = 0;

            // Cleared before the rate check, so an early return leaves an empty path while the
            // time, burst and landing results keep their values from the previous run.
            m_alFlight.Clear();

            // Check that ascent/descent rates are non-zero
            if ((m_fAscentRate == 0) || (m_fDescentRate == 0))
                return;

            // Add starting point
            m_alFlight.Add(new FlightPredictionTrack(dtTime, dbLat, dbLon, fAlt, 0, 0, bDescending));

            bool bBurstFound = false;

            // Step 1: Augment path until burst altitude
            // Only do while ascending; start on descent
            if(!bDescending)
                while (((FlightPredictionTrack)m_alFlight[m_alFlight.Count - 1]).Altitude < m_fBurstAlt)
                {
                    // Set only when the loop body runs at least once, that is when the start is
                    // below burst altitude.
                    bBurstFound = true;

                    FlightPredictionTrack pLastPoint = (FlightPredictionTrack)m_alFlight[m_alFlight.Count - 1];
                    // Create new point
                    FlightPredictionTrack pNew = new FlightPredictionTrack();

                    // Apply offsets
                    pNew.PlotTime = pLastPoint.PlotTime.AddMinutes(1.0);
                    // Example: start 0, ascent 300, burst 1000 gives altitudes 0, 300, 600, 900,
                    // 1000, so five points and a time to burst of four minutes.
                    pNew.Altitude = pLastPoint.Altitude + m_fAscentRate;
                    if (pNew.Altitude > m_fBurstAlt)
                        pNew.Altitude = m_fBurstAlt;

                    // Apply wind
                    getWindAtAltitude(ref Spd, ref Dir, pNew.Altitude);
                    pNew.Course = Dir;
                    pNew.Speed = Spd;
                    // The new position uses the previous point's position and the wind found at
                    // the new point's altitude.
                    pNew.Latitude = moveLat(pLastPoint.Latitude, Dir, Spd);
                    pNew.Longitude = moveLon(pLastPoint.Longitude, Dir, Spd);
                    pNew.IsDescending = false;

                    m_alFlight.Add(pNew);
                }

            // Burst coordinates come from the last ascent point, which the clamp above places
            // exactly at burst altitude.
            if (bBurstFound)
            {
                // Burst lat is current lat now...
                FlightPredictionTrack pLastPoint = (FlightPredictionTrack)m_alFlight[m_alFlight.Count - 1];
                mdbBurstLat = pLastPoint.Latitude;
                mdbBurstLon = pLastPoint.Longitude;
            }
            else
            {
                // No burst point...
                mdbBurstLat = 0;
                mdbBurstLon = 0;
            }

            // Set count marker for time to burst; the starting point is minute zero.
            miTimeToBurst = m_alFlight.Count - 1;

            // Step 2: Augment path until landing/ground altitude
            while (((FlightPredictionTrack)m_alFlight[m_alFlight.Count - 1]).Altitude > m_fGroundAltitude)
            {
                FlightPredictionTrack pLastPoint = (FlightPredictionTrack)m_alFlight[m_alFlight.Count - 1];
                // Create new point
                FlightPredictionTrack pNew = new FlightPredictionTrack();

                // Apply offsets
                pNew.PlotTime = pLastPoint.PlotTime.AddMinutes(1.0);
                // getDescentRate returns a negative whole number, so adding it lowers the
                // altitude; it grows in size with height above ground.
                pNew.Altitude = pLastPoint.Altitude + (this.getDescentRate(pLastPoint.Altitude, m_fGroundAltitude, m_fDescentRate));
                // Clamping makes the last point equal ground altitude, which fails the loop test
                // and ends the descent.
                if (pNew.Altitude < m_fGroundAltitude)
                    pNew.Altitude = m_fGroundAltitude;

                // Apply wind
                getWindAtAltitude(ref Spd, ref Dir, pNew.Altitude);
                pNew.Course = Dir;
                pNew.Speed = Spd;
                pNew.Latitude = moveLat(pLastPoint.Latitude, Dir, Spd);
                pNew.Longitude = moveLon(pLastPoint.Longitude, Dir, Spd);
                pNew.IsDescending = true;

                m_alFlight.Add(pNew);
            }

            // Set count marker for time to ground.
            miTimeToFall = m_alFlight.Count - 1 - miTimeToBurst;

            // Set Total flight time:
            miTotalFlightTime = m_alFlight.Count - 1;

            // Extract landing/burst coordinates: Current marker (not lesser!)
            mdbLandingLat = ((FlightPredictionTrack)m_alFlight[m_alFlight.Count - 1]).Latitude;
            // Read from the last point, so a start at or below ground altitude gives the starting
            // position as the landing point.
            mdbLandingLon = ((FlightPredictionTrack)m_alFlight[m_alFlight.Count - 1]).Longitude;
            m_fLandingAlt = ((FlightPredictionTrack)m_alFlight[m_alFlight.Count - 1]).Altitude;

            // Retrieve max speed and max speed alt:
            _maxSpeed = 0;
            _maxSpeedAlt = 0;
            // Only winds faster than zero are counted; on a tie the first entry in the current
            // list order wins.
            foreach (FlightPredictionWind pWind in m_alWinds)
            {
                if (pWind.Speed > _maxSpeed)
                {
                    _maxSpeed = pWind.Speed;
                    _maxSpeedAlt = pWind.Altitude;
                }
            }
        }

        /// <summary>
        /// Simplifies to -|TerminalDescentRate| * 10^(height above ground / 36000). Example: a rate
        /// of 5 gives -5 at ground level and -15.8, truncated to -15, at 18000 above ground.
        /// </summary>
        private int getDescentRate(double CurrentAltitude, double GroundAltitude, double TerminalDescentRate)
        {
            double fDescentModifier = 1.0;                          // Termianl velocity constant; decrease if landings are too fast, 
                                                                    // increase if landings are too slow/long-range
            double TerminalVelocity = TerminalDescentRate;

            // Heights below ground are treated as ground level, so the rate there is the base
            // rate.
            double HeightAboveGround = CurrentAltitude - GroundAltitude;
            if (HeightAboveGround < 0)
                HeightAboveGround = 0;

            // Scale descent rate by air density at height above ground
            double DragFactor = 1.2255 * TerminalVelocity * TerminalVelocity / 16.636997;
            // The 1.2255 and 16.636997 factors cancel, leaving the square root of the rate squared
            // times 10^(height / 18000), then negated.
            DragFactor = Math.Sqrt(16.636997 * DragFactor / (1.2255 * Math.Pow(10, HeightAboveGround / -18000.0))) * -1;

            // The cast truncates toward zero, so small results become zero.
            return (int)(DragFactor * fDescentModifier);
        }

        //  Course moving delta found after trial: Don't know why it works, must have to do with finding the bearing
        //  and differences between quadrants.

        // fSpeed assumed as M/s
        private double moveLat(double dbCurrentLat, int iCourse, float fSpeed)
        {
            // Scales the latitude change only; longitude uses its own factor.
            double modifier = 1.4;      // Added Wind Correction delta

            fSpeed = fSpeed * 0.06f;       // Froude #: Lighter than air object correction
            // 0.06 equals 60 seconds divided by 1000, so a speed of 10 becomes 0.6 per one-minute
            // step; dividing by GeoMath.EARTH_CIRCUM and multiplying by 360 turns that distance
            // into degrees of arc.
            double dbLatDelta = (Math.Sin(GeoMath.getRads(GeoMath.getMathAngle(iCourse))) * fSpeed) / GeoMath.EARTH_CIRCUM * 360;

            return dbCurrentLat - (dbLatDelta * modifier);
        }

        // fSpeed assumed as M/s
        private double moveLon(double dbCurrentLon, int iCourse, float fSpeed)
        {
            double modifier = 1.15;

            fSpeed = fSpeed * 0.06f;
            // Same conversion as moveLat, but longitude uses the cosine of the converted angle
            // where latitude uses the sine, and the change is subtracted from the current value.
            double dbLonDelta = (Math.Cos(GeoMath.getRads(GeoMath.getMathAngle(iCourse))) * fSpeed) / GeoMath.EARTH_CIRCUM * 360;

            return dbCurrentLon - (dbLonDelta * modifier);
        }
        /// <summary>
        /// Set only by predictFlight, from the wind list rather than from the flight points.
        /// </summary>
        private double _maxSpeed, _maxSpeedAlt;

        // This must take into account the asymptote wind definitions (i.e. average of the altitudes), and the fact that they 
        // may not be added in altitude order (eg user inputted)
        public void getWindAtAltitude(ref float Speed, ref int Direction, double Altitude)
        {
            // Returns the wind layer nearest to the given altitude: the lowest layer below the
            // data, the highest layer above it, and between two layers whichever is on the same
            // side of their midpoint.
            int i;
            double lastAlt, mid;
            float lastSpeed;
            int lastDir;

            // No data case:
            if (m_alWinds.Count == 0)
            {
                // With no wind data the balloon does not drift.
                Speed = Direction = 0;
                return;
            }

            // Simple 1 point case:
            if (m_alWinds.Count == 1)
            {
                // A single layer applies at every altitude, and no sort is needed.
                Direction = ((FlightPredictionWind)m_alWinds[0]).Direction;
                Speed = ((FlightPredictionWind)m_alWinds[0]).Speed;
                return;
            }

            // Sorts the shared list in place on every call, so the order seen by getWindsArrayList
            // and debugDumpWindsData changes after a lookup.
            m_alWinds.Sort(new FlightPredictionWindComparer());

            // -1 marks that no lower layer has been seen yet, which sends the first entry to the
            // below-the-data branch.
            lastAlt = -1;

            lastSpeed = 0;
            lastDir = 0;

            // Loop through winds:
            foreach (FlightPredictionWind thisWind in m_alWinds)
            {
                if (lastAlt >= 0)
                {
                    // have bracketed. Use mid-point between heights to decide which asymptote to use
                    if (Altitude >= lastAlt && Altitude < thisWind.Altitude)
                    {
                        // Example: layers at 1000 and 2000 give a midpoint of 1500; 1400 takes the
                        // 1000 layer, while 1500 and 1600 take the 2000 layer.
                        mid = (thisWind.Altitude + lastAlt) / 2.0;
                        if (Altitude < mid)
                        {
                            Speed = lastSpeed;
                            Direction = lastDir;
                            return;
                        }
                        else
                        {
                            Speed = thisWind.Speed;
                            Direction = thisWind.Direction;
                            return;
                        }
                    }
                }
                else
                {
                    // before first point - use first point data:
                    if (Altitude <= thisWind.Altitude)
                    {
                        // Altitudes at or below the lowest layer use that layer's wind.
                        Speed = thisWind.Speed;
                        Direction = thisWind.Direction;
                        return;
                    }
                }

                // Remembered so the next entry can test whether the altitude falls between the
                // two.
                lastAlt = thisWind.Altitude;
                lastSpeed = thisWind.Speed;
                lastDir = thisWind.Direction;
            }

            // after max height - return uppermost data if we drop past data:
            Speed = lastSpeed;
            // Reached only when the altitude is at or above the highest layer, which is then the
            // last one remembered.
            Direction = lastDir;
            return;
        }

        // For debugging
        public string debugDumpWindsData()
        {
            // Builds a tab-separated table in the list's current order, showing altitude,
            // direction and speed in two units each.
            string sOut = "Alt (m)\tAlt (ft)\tDegrees\tCardinal\tSpd (m/s)\tSpd (kts)\r\n";
            foreach(FlightPredictionWind wind in m_alWinds)
            {
                sOut += wind.Altitude.ToString("0") + "\t" + GeoMath.ConvertMetersToFeet(wind.Altitude).ToString("0")  + "\t" +
                    wind.Direction.ToString("000") + "\t" + GeoMath.getCardinalDirection(wind.Direction) + "\t" +
                    wind.Speed.ToString("0") + "\t" + GeoMath.ConvertMetersPerSecondToKnots(wind.Speed).ToString("0") + "\r\n";
            }

            return sOut;
        }

        /// <summary>
        /// Has no body and produces no output.
        /// </summary>
        private void debugDumpFlightTrack()
        {
        }

        public void addWindData(float fAltitude, float fSpeed, int iDirection, bool bIsForecast)
        {
            bool bRepeat = false;

            // Check for existing altitude - duplicates confuse physics calcs
            foreach (FlightPredictionWind pFWind in m_alWinds)
            {
                // Convert.ToInt32 rounds each altitude to the nearest whole number, so 1000.4 and
                // 1000.2 count as the same layer; a forecast and a non-forecast entry at one
                // altitude are both kept.
                if ((Convert.ToInt32(pFWind.Altitude) == Convert.ToInt32(fAltitude)) && pFWind.IsForecast == bIsForecast)
                    bRepeat = true;
            }

            // A duplicate is dropped without notice, so the first entry at an altitude wins.
            if (!bRepeat)
                m_alWinds.Add(new FlightPredictionWind(fAltitude, fSpeed, iDirection, bIsForecast));
        }

        #region Getters and Setters

        public float GroundAltitude
        {
            get
            {
                return m_fGroundAltitude;
            }
            set
            {
                m_fGroundAltitude = value;
            }
        }

        public float BurstAlt
        {
            get
            {
                return m_fBurstAlt;
            }
            set
            {
                m_fBurstAlt = value;
            }
        }

        public float AscentRate
        {
            get
            {
                return m_fAscentRate;
            }
            set
            {
                m_fAscentRate = value;
            }
        }

        public float DescentRate
        {
            get
            {
                return m_fDescentRate;
            }
            set
            {
                m_fDescentRate = value;
            }
        }
        /// <summary>
        /// Minutes from the first point to the burst point; zero when no ascent happened.
        /// </summary>
        public int TimeToBurst
        {
            get
            {
                return miTimeToBurst;
            }
        }

        public int TimeToFall
        {
            get
            {
                return miTimeToFall;
            }
        }
        /// <summary>
        /// Number of one-minute steps in the whole path, equal to the time to burst plus the time
        /// to fall.
        /// </summary>
        public int TotalFlightTime
        {
            get
            {
                return miTotalFlightTime;
            }
        }

        public double BurstLatitude
        {
            get
            {
                return mdbBurstLat;
            }
        }

        public double BurstLongitude
        {
            get
            {
                return mdbBurstLon;
            }
        }

        /// <summary>
        /// Uses the configured burst altitude, not a computed one, so with no burst found it pairs
        /// zero coordinates with that altitude.
        /// </summary>
        public LatLonPoint BurstPoint
        {
            get
            {
                return new LatLonPoint(mdbBurstLat, mdbBurstLon, m_fBurstAlt);
            }
        }

        public double LandingLatitude
        {
            get
            {
                return mdbLandingLat;
            }
        }

        public double LandingLongitude
        {
            get
            {
                return mdbLandingLon;
            }
        }
        public float LandingAltitude
        {
            get
            {
                return m_fLandingAlt;
            }
        }

        /// <summary>
        /// Builds a new point from the last prediction's landing fields on each read.
        /// </summary>
        public LatLonPoint LandingPoint
        {
            get
            {
                return new LatLonPoint(mdbLandingLat, mdbLandingLon, m_fLandingAlt);
            }
        }

        /// <summary>
        /// Speed of the fastest wind layer, with its altitude in MaxSpeedAltitude; both are zero
        /// until predictFlight runs or when no layer is faster than zero.
        /// </summary>
        public double MaxSpeed
        {
            get
            {
                return _maxSpeed;
            }
        }
        public double MaxSpeedAltitude
        {
            get
            {
                return _maxSpeedAlt;
            }
        }

        #endregion

        /// <summary>
        /// Returns a new list in flight order; plot times are not carried over.
        /// </summary>
        public System.Collections.ArrayList getPredictedPath()
        {

            System.Collections.ArrayList alPath = new System.Collections.ArrayList();

            foreach (FlightPredictionTrack PredictPoint in m_alFlight)
            {
                Station.LocationHistory locTrack;
                locTrack = default(Station.LocationHistory);
                locTrack.Lat = PredictPoint.Latitude;
                locTrack.Lon = PredictPoint.Longitude;
                locTrack.Alt = PredictPoint.Altitude;
                locTrack.Course = PredictPoint.Course;
                locTrack.Speed = PredictPoint.Speed;
                // Every converted point is marked as not burst, including the point at burst
                // altitude.
                locTrack.Burst = false;
                locTrack.Descending = PredictPoint.IsDescending;
                alPath.Add(locTrack);
            }

            return alPath;
        }

    }

    /// <summary>
    /// One point of the predicted path; Speed and Course hold the wind used to reach it, which is
    /// zero for the starting point.
    /// </summary>
    class FlightPredictionTrack
    {
        private DateTime m_dtPlotTime;
        private double m_dbLatitude;
        private double m_dbLongitude;
        private float m_fAltitude;
        private int m_iCourse;
        private float m_fSpeed;
        private bool m_bIsDescending;

        public FlightPredictionTrack()
        {
        }

        /// <summary>
        /// Used for the starting point; later points are built empty and filled through the
        /// properties.
        /// </summary>
        public FlightPredictionTrack(DateTime PlotTime, double Latitude, double Longitude, float Altitude, float Speed, int Course, bool IsDescending)
        {
            m_dtPlotTime = PlotTime;
            m_dbLatitude = Latitude;
            m_dbLongitude = Longitude;
            m_fAltitude = Altitude;
            m_fSpeed = Speed;
            m_iCourse = Course;
            m_bIsDescending = IsDescending;
        }
        public DateTime PlotTime
        {
            set
            {
                m_dtPlotTime = value;
            }
            get
            {
                return m_dtPlotTime;
            }
        }
        public double Latitude
        {
            set
            {
                m_dbLatitude = value;
            }
            get
            {
                return m_dbLatitude;
            }
        }
        public double Longitude
        {
            set
            {
                m_dbLongitude = value;
            }
            get
            {
                return m_dbLongitude;
            }
        }

        public float Altitude
        {
            set
            {
                m_fAltitude = value;
            }
            get
            {
                return m_fAltitude;
            }
        }

        public float Speed
        {
            set
            {
                m_fSpeed = value;
            }
            get
            {
                return m_fSpeed;
            }
        }
        public int Course
        {
            set
            {
                m_iCourse = value;
            }
            get
            {
                return m_iCourse;
            }
        }
        public bool IsDescending
        {
            set
            {
                m_bIsDescending = value;
            }
            get
            {
                return m_bIsDescending;
            }
        }
    }

    /// <summary>
    /// Orders flight points by PlotTime, earliest first; an argument that is not a
    /// FlightPredictionTrack throws on the cast.
    /// </summary>
    public class FlightPredictionTrackComparer : IComparer
    {
        #region IComparer Members

        int IComparer.Compare(object x, object y)
        {
            FlightPredictionTrack trackA = (FlightPredictionTrack)x;
            FlightPredictionTrack trackB = (FlightPredictionTrack)y;

            // Null entries sort before all non-null entries, and two nulls compare equal.
            if (trackA == null && trackB == null)
            {
                return 0;
            }
            else if (trackA == null && trackB != null)
            {
                return -1;
            }
            else if (trackA != null && trackB == null)
            {
                return 1;
            }

            return trackA.PlotTime.CompareTo(trackB.PlotTime);
        }

        #endregion
    }
    
    /// <summary>
    /// One wind layer: speed and direction at an altitude; IsForecast only matters when addWindData
    /// checks for duplicates.
    /// </summary>
    class FlightPredictionWind
    {
        private float m_fAltitude;
        private float m_fSpeed;
        private int m_iDirection;
        private bool m_bIsForecast;
        
        public FlightPredictionWind()
        {

        }

        public FlightPredictionWind(float Altitude, float Speed, int Direction, bool IsForecast)
        {
            m_fAltitude = Altitude;
            m_fSpeed = Speed;
            m_iDirection = Direction;
            m_bIsForecast = IsForecast;
        }

        public float Altitude
        {
            set
            {
                m_fAltitude = value;
            }
            get
            {
                return m_fAltitude;
            }
        }

        public float Speed
        {
            set
            {
                m_fSpeed = value;
            }
            get
            {
                return m_fSpeed;
            }
        }
        public int Direction
        {
            set
            {
                m_iDirection = value;
            }
            get
            {
                return m_iDirection;
            }
        }
        public bool IsForecast
        {
            get
            {
                return m_bIsForecast;
            }
            set
            {
                m_bIsForecast = value;
            }
        }
    }

    /// <summary>
    /// Orders wind layers by ascending altitude, which getWindAtAltitude relies on for its
    /// bracketing walk.
    /// </summary>
    public class FlightPredictionWindComparer : IComparer
    {
        #region IComparer Members

        int IComparer.Compare(object x, object y)
        {
            FlightPredictionWind windA = (FlightPredictionWind)x;
            FlightPredictionWind windB = (FlightPredictionWind)y;

            if (windA == null && windB == null)
            {
                return 0;
            }
            else if (windA == null && windB != null)
            {
                return -1;
            }
            else if (windA != null && windB == null)
            {
                return 1;
            }


            // Equal altitudes compare as zero, so their relative order after sorting is not fixed.
            return windA.Altitude.CompareTo(windB.Altitude);
        }

        #endregion
    }
}
