/*
 * Keeps the live state of one APRS station, keyed by its callsign, and turns received packet lines
 * into position, altitude and prediction data. ParseDataString rejects short or repeated lines,
 * then picks a decoder from the first payload character: NMEA, plain, timestamped, compressed,
 * Mic-E or object reports. Every decoder ends in UpdatePosition, which appends to the track
 * history, stores the current fix and, for balloons, checks for burst and feeds wind data to the
 * FlightPrediction instance. Altitudes found in packets also go into a fixed 20-slot history that
 * GetVerticalSpeedAverage reads. The stored altitude, course and speed stand in whenever a packet
 * leaves one out.
 */
namespace Balloon_Finder
{
    using System;
    using System.Collections;
    using System.Globalization;

    /// <summary>
    /// Per-station state; all parsing goes through ParseDataString, and every position change,
    /// parsed or set from outside, goes through UpdatePosition.
    /// </summary>
    internal class Station
    {
        /// <summary>
        /// Gets the raw text of every line parsed while the station is tracked or primary-tracked.
        /// </summary>
        private Log StationLog;

        private string strCallsign;
        private string _comment;

        /// <summary>
        /// A DateTime tick is 100 ns, so 10,000,000 ticks make one second; IsDuplicatePacket uses
        /// this to build its 480-second window.
        /// </summary>
        private static readonly long TICKS_PER_SECOND = 10000000L;

        /// <summary>
        /// One slot of the altitude history; an Altitude of 0 marks the slot as empty.
        /// </summary>
        struct AltHistory
        {
            public DateTime TimeStamp;
            public float Altitude;
        }

        /// <summary>
        /// A payload and the time it arrived, kept so that a repeat within 480 seconds can be
        /// dropped.
        /// </summary>
        struct PacketHistory
        {
            public DateTime TimeStamp;
            public string Packet;
        }

        /// <summary>
        /// One entry per UpdatePosition call. Burst is set only on the report that triggered burst
        /// detection, and Descending is set on that report and on every later one until
        /// PerceivedBurst is cleared.
        /// </summary>
        public struct LocationHistory
        {
            public DateTime TimeStamp;
            public double Lat;
            public double Lon;
            public float Alt;
            public float Course;
            public float Speed;
            public bool Burst;
            public bool Descending;
        }

        /// <summary>
        /// The current fix. The decoders also read these as fallbacks when a packet carries no
        /// altitude, course or speed.
        /// </summary>
        private double m_dbLatitude;
        private double m_dbLongitude;
        private float m_fAltitude;
        private float m_fCourse;
        private float m_fSpeed;
        private short m_iNumberSatellites;
        private bool m_bGPSLock;
        private int m_iSymbolID;
        private bool m_bIsTracked;
        private bool m_bIsPrimaryTracked;
        private bool m_bIsAdhocPrediction;
        private bool m_bShowPredictionOnMap;
        /// <summary>
        /// Set after every parse that gets past the header checks: true with the full line when
        /// that line came over RF, false with an empty string when it did not.
        /// </summary>
        private bool m_bIsIgateable;
        private string m_strIGateablePacket;
        private bool m_bIsBalloon;

        /// <summary>
        /// Boxed LocationHistory values, one per UpdatePosition call; nothing in this class removes
        /// entries.
        /// </summary>
        private ArrayList arlLocHistory = new ArrayList();
        /// <summary>
        /// Boxed PacketHistory values, trimmed by IsDuplicatePacket to the last 480 seconds.
        /// </summary>
        private ArrayList arlPacketHistory = new ArrayList();

        private DateTime dtLastPositionUpdate;
        private DateTime dtLastTelemetryUpdate;

        /// <summary>
        /// Holds the wind table and the predicted path; ResetValues sets its burst altitude, rates
        /// and ground altitude.
        /// </summary>
        private FlightPrediction Predict = new FlightPrediction();
        /// <summary>
        /// Burst state set once by UpdatePosition and cleared only through the PerceivedBurst
        /// setter.
        /// </summary>
        private bool m_bPerceivedBurst;
        private float m_fPerceivedBurstAltitude;
        private DateTime m_dtPerceivedBurstTime;
        private bool m_bBurstSoundSent;

        /// <summary>
        /// bUpdatedPosition is set on each update and cleared by callers through UpdatedPosition;
        /// bUpdatedTelemetry is cleared on its first read.
        /// </summary>
        private bool bUpdatedPosition;
        private bool bUpdatedTelemetry;

        /// <summary>
        /// Filled from index 0 with no gaps; once all 20 slots are used, AddToAltitudeHistory
        /// shifts out the oldest entry.
        /// </summary>
        private AltHistory[] m_aryAltitudes = new AltHistory[20];

        private string m_strMostRecentDataLine;

        /// <summary>
        /// ResetValues runs first because it clears the tracked flags and sets the defaults. The
        /// callsign is upper-cased and trimmed, so "n0call-11 " and "N0CALL-11" name the same
        /// station and the same log file.
        /// </summary>
        public Station(string Callsign)
        {
            this.ResetValues();
            this.strCallsign = Callsign.ToUpper().Trim();
            // Each station logs to a file named after its own callsign.
            this.StationLog = new Log(this.strCallsign + ".log", false, true);
        }

        public Station(string Callsign, bool IsTracked)
        {
            // The flag is assigned after ResetValues, which would otherwise set it back to false.
            this.ResetValues();
            this.strCallsign = Callsign.ToUpper().Trim();
            this.m_bIsTracked = IsTracked;
            this.StationLog = new Log(this.strCallsign + ".log", false, true);
        }

        public Station(string Callsign, bool IsTracked, bool isPrimaryTracked)
        {
            // Same order as the other constructors: reset first, then apply the caller's flags.
            this.ResetValues();
            this.strCallsign = Callsign.ToUpper().Trim();
            this.m_bIsTracked = IsTracked;
            this.m_bIsPrimaryTracked = isPrimaryTracked;
            this.StationLog = new Log(this.strCallsign + ".log", false, true);
        }

        /// <summary>
        /// Decodes one received line of the form "FROM&gt;TO,PATH:payload". The line is ignored
        /// when it has no ':', no '&gt;' at index 2 or later, fewer than ten characters after the
        /// payload ':', or a payload already seen in the last 480 seconds. Each decoder's errors
        /// are logged and do not escape this method. strPath holds the TO field, which the Mic-E
        /// decoder reads for latitude. bIsSourceRF decides whether the line is stored for igating.
        /// </summary>
        public void ParseDataString(string strData, bool bIsSourceRF)
        {
            double dbLat, dbLon;
            float fAlt = 0, fSpd = 0, fCrs = 0;

            int iPtr, iPtrA, iPtrB;
            string strLat, strLon;
            string strPath;
            bool Altitude_Found = false;

            // Stored before any check, so MostRecentDataLine also reflects lines that are rejected
            // later.
            m_strMostRecentDataLine = strData;

            //Find the position of the general components so that
            // proper parsing may take place using known string lengths
            iPtr = strData.IndexOf(">");
            iPtrA = strData.IndexOf(",");
            iPtrB = strData.IndexOf(":");
            // With no ':' there is no payload to decode.
            if (iPtrB < 0)
            {
                return;
            }

            // The TO field ends at the first ',' or at the ':', whichever comes first. In
            // "N0CALL>APRS:..." there is no comma, so the ':' is the end.
            if (iPtrA < 0 || iPtrB < iPtrA)
            {
                iPtrA = iPtrB;
            }

            //Get the path to the FROM station
            if (iPtrA > iPtr && iPtr > 1 && iPtrA > 1)
            {
                // For "N0CALL-11>APRS,WIDE1-1:!..." iPtr is 9 and iPtrA is 14, so this takes the 4
                // characters "APRS".
                strPath = strData.Substring(iPtr + 1, (iPtrA - iPtr) - 1);
                // A TO field longer than 7 characters is blanked. With a blank field, a Mic-E
                // packet fails on its first array access and is logged.
                if (strPath.Length > 7)
                {
                    strPath = "";
                }
            }
            else
            {
                return;
            }
            // The header offsets are reset; from here on iPtr tracks the payload.
            iPtrA = iPtrB = iPtr = 0;

            // find packet start after header
            iPtr = strData.IndexOf("<UI>:");
            // Some capture formats put "<UI>:" before the payload. Adding 4 leaves iPtr on that
            // ':', the same place the plain IndexOf(':') lands.
            if (iPtr > 0)
            {
                iPtr = iPtr + 4;
            }
            else
            {
                iPtr = strData.IndexOf(':');
            }
            if (iPtr < 0)
            {
                return;
            }
            // This needs at least 10 characters from the ':' onward, which also guards the
            // fixed-width reads below against very short payloads.
            if (strData.Length < iPtr + 10)
            {
                return;
            }

            // The duplicate check and the history both use the payload starting at its ':'. A
            // repeat is dropped, so it updates nothing and is not logged or marked igateable.
            if (IsDuplicatePacket(strData.Substring(iPtr)))
            {
                return;
            }
            this.AddPacketToHistory(strData.Substring(iPtr));

            // The payload ':' is skipped, so iPtr now points at the data type character.
            iPtr = iPtr + 1; //skip over the ":"

            //Get the type of packet
            string packetType = strData.Substring(iPtr, 1);
            // The first payload character picks the format. Several types are accepted but
            // ignored; anything else is logged as a warning. The common code after the switch runs
            // in every case.
            switch (packetType)
            {
                case "$":
                    iPtr = iPtr + 1;
                    //This is a raw NMEA packet, pull the NMEA ID

                    //Override the symbol ID to a car if sent by a mobile tracker
                    //  based on the SSID of the callsign
                    iPtrA = strCallsign.IndexOf('-');
                    // The NMEA branch has no APRS symbol, so the symbol comes from the SSID after
                    // '-'. "N0CALL-9" gives 9; with no '-' the SSID is 0, and GetSymbolIDbySSID
                    // maps 0 to symbol 1.
                    if (iPtrA < 0)
                    {
                        iPtrB = 0;
                    }
                    else
                    {
                        iPtrA = iPtrA + 1;
                        try
                        {
                            // A suffix that is not a number, or that does not fit in a short, is
                            // logged and treated as SSID 0.
                            iPtrB = Convert.ToInt16(strCallsign.Substring(iPtrA));
                        }
                        catch (Exception ie)
                        {
                            LogParsingException(strData, ie.Message);
                            iPtrB = 0;
                        }
                    }
                    this.m_iSymbolID = this.GetSymbolIDbySSID(iPtrB);

                    //We got one!
                    switch (strData.Substring(iPtr, 5))
                    {
                        case "GPRMC":
                            //We found a recommended minimum sentence, grab the values
                            try
                            {
                                // The 6 characters skipped are the sentence name and its comma.
                                // The first GetNextValue then takes the time, and the next one
                                // takes the status letter.
                                iPtr = iPtr + 6;
                                this.GetNextValue(strData, ref iPtr);
                                if (this.GetNextValue(strData, ref iPtr) == "A")
                                {
                                    // We have a good GPS fix
                                    this.m_bGPSLock = true;
                                }
                                else
                                {
                                    this.m_bGPSLock = false;
                                }
                                strLat = this.GetNextValue(strData, ref iPtr);
                                strLon = this.GetNextValue(strData, ref iPtr);
                                // NMEA latitude is ddmm.mm followed by the hemisphere field, so
                                // the first two characters are degrees. Longitude below uses three
                                // degree digits.
                                dbLat = GeoMath.ConvertLatLonString(strLat.Substring(0, 2), strLat.Substring(2), strLon);
                                strLat = this.GetNextValue(strData, ref iPtr);
                                strLon = this.GetNextValue(strData, ref iPtr);
                                dbLon = GeoMath.ConvertLatLonString(strLat.Substring(0, 3), strLat.Substring(3), strLon);
                                // Speed and course are read with the invariant culture, so '.' is
                                // the decimal mark whatever the machine's locale.
                                fSpd = Convert.ToSingle(this.GetNextValue(strData, ref iPtr), CultureInfo.InvariantCulture);
                                fCrs = Convert.ToSingle(this.GetNextValue(strData, ref iPtr), CultureInfo.InvariantCulture);
                                // Fields up to the next three commas are read and thrown away; if
                                // the line ends first, the read throws and the sentence is logged
                                // before UpdatePosition runs.
                                this.GetNextValue(strData, ref iPtr);
                                this.GetNextValue(strData, ref iPtr);
                                this.GetNextValue(strData, ref iPtr);

                                this.dtLastPositionUpdate = DateTime.Now;
                                this.bUpdatedPosition = true;
                                // RMC sentences carry no altitude, so the last known altitude is
                                // kept and Altitude_Found stays false.
                                fAlt = this.m_fAltitude;
                                this.UpdatePosition(dbLat, dbLon, fAlt, fCrs, fSpd);
                            }
                            catch (Exception ie)
                            {
                                LogParsingException(strData, ie.Message);
                            }
                            break;
                        case "GPGGA":
                            //We found a GPS fix information record, grab the values
                            try
                            {
                                iPtr = iPtr + 6;
                                this.GetNextValue(strData, ref iPtr); //Time
                                strLat = this.GetNextValue(strData, ref iPtr);
                                strLon = this.GetNextValue(strData, ref iPtr);
                                dbLat = GeoMath.ConvertLatLonString(strLat.Substring(0, 2), strLat.Substring(2), strLon);
                                strLat = this.GetNextValue(strData, ref iPtr);
                                strLon = this.GetNextValue(strData, ref iPtr);
                                dbLon = GeoMath.ConvertLatLonString(strLat.Substring(0, 3), strLat.Substring(3), strLon);
                                this.GetNextValue(strData, ref iPtr); //GPSQuality
                                // The satellite count is read without a culture and without
                                // checking for an empty field; an empty field throws and is
                                // logged.
                                this.m_iNumberSatellites = Convert.ToInt16(this.GetNextValue(strData, ref iPtr));
                                this.GetNextValue(strData, ref iPtr); //HDOP
                                // The GGA altitude field, which follows HDOP, is the one value
                                // here that is added to the altitude history.
                                fAlt = Convert.ToSingle(this.GetNextValue(strData, ref iPtr), CultureInfo.InvariantCulture);
                                Altitude_Found = true;

                                this.dtLastPositionUpdate = DateTime.Now;
                                this.bUpdatedPosition = true;
                                // GGA has no course or speed, so the stored values are passed
                                // through unchanged.
                                fCrs = this.m_fCourse;
                                fSpd = this.m_fSpeed;
                                this.UpdatePosition(dbLat, dbLon, fAlt, fCrs, fSpd);
                            }
                            catch (Exception ie)
                            {
                                LogParsingException(strData, ie.Message);
                            }
                            break;
                    }
                    break;

                case "/":
                    try
                    {
                        //Timestamped position report without APRS messaging. 
                        // Message Format :  /hhmmssh / latitude / symbol table ID / longitude / symbol code / speed(3 digits) / / direction(3 digits) / /A = altitude(6 digits)
                        iPtr = iPtr + 8;
                        // Adding 8 skips the '/' and the 7-character timestamp. Latitude is the 7
                        // characters "ddmm.mm" followed by one hemisphere letter; longitude below
                        // is 8 characters "dddmm.mm" plus its letter.
                        strLat = strData.Substring(iPtr, 7); iPtr = iPtr + 7;
                        strLon = strData.Substring(iPtr, 1);
                        dbLat = GeoMath.ConvertLatLonString(strLat.Substring(0, 2), strLat.Substring(2), strLon); iPtr = iPtr + 1;
                        char cSymbolTable = Convert.ToChar(strData.Substring(iPtr, 1)); iPtr = iPtr + 1;
                        strLat = strData.Substring(iPtr, 8); iPtr = iPtr + 8;
                        strLon = strData.Substring(iPtr, 1);
                        dbLon = GeoMath.ConvertLatLonString(strLat.Substring(0, 3), strLat.Substring(3), strLon); iPtr = iPtr + 1;
                        char cSymbol = Convert.ToChar(strData.Substring(iPtr, 1)); iPtr = iPtr + 1;
                        this.m_iSymbolID = this.GetSymbolID(cSymbol, cSymbolTable);
                        // Course is the first 3-digit field; 4 is added to skip it and the '/'
                        // before the 3-digit speed.
                        fCrs = Convert.ToSingle(strData.Substring(iPtr, 3));
                        iPtr = iPtr + 4;
                        fSpd = Convert.ToSingle(strData.Substring(iPtr, 3));
                        // "/A=" is looked for anywhere in the line, not only after the fields read
                        // so far.
                        iPtrA = strData.IndexOf("/A=");
                        if (iPtrA > 0)
                        {
                            // The altitude after "/A=" is 6 digits in feet and is stored in
                            // meters.
                            fAlt = Convert.ToSingle(strData.Substring(iPtrA + 3, 6));
                            fAlt = GeoMath.ConvertFeetToMeters(fAlt);
                            Altitude_Found = true;
                        }
                        else
                        {
                            // With no "/A=", the previous altitude is used and is not added to the
                            // altitude history.
                            fAlt = this.m_fAltitude;
                        }
                        this.UpdatePosition(dbLat, dbLon, fAlt, fCrs, fSpd);
                    }
                    catch (Exception ie)
                    {
                        LogParsingException(strData, ie.Message);
                    }
                    break;

                case "=":
                    // A symbol table character right after '=' marks the compressed format,
                    // which the '!' case decodes.
                    if (strData[iPtr + 1] == '/' || strData[iPtr + 1] == '\\')
                    {
                        // The jump reaches the '!' decoder with iPtr still on '=', so that
                        // decoder's +1 lands on the symbol table character just like it does for
                        // '!'.
                        goto case "!";
                    }
                    try
                    {
                        //Position report without timestamp
                        // Message Format :  =latitude / symbol table ID / longitude / symbol code / direction and speed as 3 digits
                        // This is Little Green Man format. =4332.99N/12201.57W_127/000
                        iPtr = iPtr + 1;
                        // Same fixed layout as the timestamped case, but with no timestamp, so
                        // only the type character is skipped.
                        strLat = strData.Substring(iPtr, 7); iPtr = iPtr + 7;
                        strLon = strData.Substring(iPtr, 1);
                        dbLat = GeoMath.ConvertLatLonString(strLat.Substring(0, 2), strLat.Substring(2), strLon); iPtr = iPtr + 1;
                        char cSymbolTable = Convert.ToChar(strData.Substring(iPtr, 1)); iPtr = iPtr + 1;
                        strLat = strData.Substring(iPtr, 8); iPtr = iPtr + 8;
                        strLon = strData.Substring(iPtr, 1);
                        dbLon = GeoMath.ConvertLatLonString(strLat.Substring(0, 3), strLat.Substring(3), strLon); iPtr = iPtr + 1;
                        char cSymbol = Convert.ToChar(strData.Substring(iPtr, 1)); iPtr = iPtr + 1;
                        this.m_iSymbolID = this.GetSymbolID(cSymbol, cSymbolTable);
                        // This format carries no course, speed or altitude here, so all three
                        // stored values are kept.
                        fAlt = this.m_fAltitude;
                        fCrs = this.m_fCourse;
                        fSpd = this.m_fSpeed;
                        this.UpdatePosition(dbLat, dbLon, fAlt, fCrs, fSpd);
                    }
                    catch (Exception ie)
                    {
                        LogParsingException(strData, ie.Message);
                    }
                    break;

                case "!":
                    try
                    {
                        //Realtime position report without timestamp and without messaging
                        // Message Format: !latitude / symbol table ID / longitude / symbol code / direction and speed encoded
                        // This is the Kenwood D-700(E) hand-help radio.

                        char cSymbolTable = '\0';
                        char cSymbol = '\0';

                        iPtr = iPtr + 1;
                        // A '/' or '\' right after '!' means compressed data: 4 base-91 latitude
                        // characters, 4 longitude characters, the symbol, then 3 extra bytes.
                        // Anything else is the uncompressed layout.
                        cSymbolTable = Convert.ToChar(strData.Substring(iPtr, 1));
                        if (cSymbolTable == '/' || cSymbolTable == '\\')
                        {
                            iPtr = iPtr + 1;
                            dbLat = this.DecompressLatitude(strData.Substring(iPtr, 4));
                            iPtr = iPtr + 4;
                            dbLon = this.DecompressLongitude(strData.Substring(iPtr, 4));
                            iPtr = iPtr + 4;
                            cSymbol = Convert.ToChar(strData.Substring(iPtr, 1));
                            iPtr = iPtr + 1;

                            // The 3 extra bytes are two value characters and the compression type
                            // byte. Only one type bit pattern is treated as altitude; otherwise
                            // the first character decides whether the pair is course and speed.
                            char[] aryExtra = strData.Substring(iPtr, 3).ToCharArray();

                            if ((aryExtra[2] & '\x18') == '\x10') // See APRS Spec, compression type byte
                            {
                                //We've got an altitude here
                                double d1, d2;
                                // The two characters form a base-91 exponent. For "!!" both are 0,
                                // so the altitude is 1.002^0 = 1 foot before conversion.
                                d1 = (aryExtra[0] - 33) * 91;
                                d2 = aryExtra[1] - 33;
                                fAlt = Convert.ToSingle(Math.Pow(1.002, d1 + d2));
                                fAlt = GeoMath.ConvertFeetToMeters(fAlt);
                                Altitude_Found = true;
                            }
                            else if (aryExtra[0] >= '!' && aryExtra[0] <= 'z')
                            {
                                //We've got course and speed here
                                fCrs = (aryExtra[0] - 33) * 4;
                                fSpd = Convert.ToSingle(Math.Pow(1.080, (aryExtra[1] - 33)) - 1);
                            }
                            else if (aryExtra[0] == '{')
                            {
                                //Likely a D-7 setting, Null extension
                            }
                            else if (aryExtra[0] == ' ')
                            {
                                //The NULL extension, XYZ
                            }

                        }
                        else
                        {
                            // Uncompressed form: the same fixed 7+1 / 1 / 8+1 / 1 layout as the
                            // '=' report.
                            strLat = strData.Substring(iPtr, 7); iPtr = iPtr + 7;
                            strLon = strData.Substring(iPtr, 1);
                            dbLat = GeoMath.ConvertLatLonString(strLat.Substring(0, 2), strLat.Substring(2), strLon); iPtr = iPtr + 1;
                            cSymbolTable = Convert.ToChar(strData.Substring(iPtr, 1)); iPtr = iPtr + 1;
                            strLat = strData.Substring(iPtr, 8); iPtr = iPtr + 8;
                            strLon = strData.Substring(iPtr, 1);
                            dbLon = GeoMath.ConvertLatLonString(strLat.Substring(0, 3), strLat.Substring(3), strLon); iPtr = iPtr + 1;
                            cSymbol = Convert.ToChar(strData.Substring(iPtr, 1)); iPtr = iPtr + 1;
                        }
                        // In the compressed branches that match none of the cases above, the
                        // symbol still comes from the symbol and table characters that were read.
                        this.m_iSymbolID = this.GetSymbolID(cSymbol, cSymbolTable);
                        // fAlt is still 0 unless the compressed altitude was decoded. In that case
                        // the line is searched for "/A=", and failing that the previous altitude
                        // is kept.
                        if (fAlt == 0)
                        {
                            iPtrA = strData.IndexOf("/A=");
                            if (iPtrA > 0)
                            {
                                fAlt = Convert.ToSingle(strData.Substring(iPtrA + 3, 6));
                                fAlt = GeoMath.ConvertFeetToMeters(fAlt);
                                Altitude_Found = true;
                            }
                            else
                            {
                                fAlt = this.m_fAltitude;
                            }
                        }

                        this.UpdatePosition(dbLat, dbLon, fAlt, fCrs, fSpd);
                    }
                    catch (Exception ie)
                    {
                        LogParsingException(strData, ie.Message);
                    }
                    break;

                case "@":
                    try
                    {
                        //Realtime position report without messaging
                        // Message Format: @hhmmssh/latitude / symboltableid / longitude / symbol code / direction/speed / A= altitude (feet)
                        // This is the VX-8GR radio

                        iPtr = iPtr + 8;
                        // Like '/', adding 8 skips the type character and the 7-character
                        // timestamp before the fixed latitude, table, longitude and symbol fields.
                        strLat = strData.Substring(iPtr, 7); iPtr = iPtr + 7;
                        strLon = strData.Substring(iPtr, 1);
                        dbLat = GeoMath.ConvertLatLonString(strLat.Substring(0, 2), strLat.Substring(2), strLon); iPtr = iPtr + 1;
                        char cSymbolTable = Convert.ToChar(strData.Substring(iPtr, 1)); iPtr = iPtr + 1;
                        strLat = strData.Substring(iPtr, 8); iPtr = iPtr + 8;
                        strLon = strData.Substring(iPtr, 1);
                        dbLon = GeoMath.ConvertLatLonString(strLat.Substring(0, 3), strLat.Substring(3), strLon); iPtr = iPtr + 1;
                        char cSymbol = Convert.ToChar(strData.Substring(iPtr, 1)); iPtr = iPtr + 1;
                        this.m_iSymbolID = this.GetSymbolID(cSymbol, cSymbolTable);
                        // A '/' three characters after the symbol means a "ccc/sss" course and
                        // speed block. Any other layout sets both to 0.
                        if (strData.Substring(iPtr + 3, 1) == "/")
                        {
                            //We have position formatted as 314/013
                            fCrs = Convert.ToSingle(strData.Substring(iPtr, 3));
                            iPtr = iPtr + 4;
                            fSpd = Convert.ToSingle(strData.Substring(iPtr, 3));
                        }
                        else
                        {
                            //We don't have position 
                            //314999/000
                            fCrs = 0;
                            fSpd = 0;
                        }

                        // Altitude handling matches the '/' case: "/A=" in feet anywhere in the
                        // line, or else the previous altitude.
                        iPtrA = strData.IndexOf("/A=");
                        if (iPtrA > 0)
                        {
                            fAlt = Convert.ToSingle(strData.Substring(iPtrA + 3, 6));
                            fAlt = GeoMath.ConvertFeetToMeters(fAlt);
                            Altitude_Found = true;
                        }
                        else
                        {
                            fAlt = this.m_fAltitude;
                        }
                        this.UpdatePosition(dbLat, dbLon, fAlt, fCrs, fSpd);
                    }
                    catch (Exception ie)
                    {
                        LogParsingException(strData, ie.Message);
                    }
                    break;

                case "'":
                case "`":
                    //From Mic-E Encoding Spec.
                    // The latitude and the N/S, longitude offset and E/W flags are carried in the destination path
                    int[] aryTypes = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0, 0, 0, 0, 0, 0, 0, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0, 0, 0, 0, 0, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0 };
                    try
                    {
                        // The TO field from the header carries latitude digits and flag bits. Each
                        // character is mapped through aryTypes after subtracting '0' (48). The
                        // first two characters are degrees, the next two are minutes and the last
                        // two are hundredths of a minute.
                        char[] aryLat = strPath.ToCharArray();

                        double dbMinutes, dbHundredths;
                        int iSpeedCourse;

                        dbLat = aryTypes[aryLat[0] - 48] * 10;
                        dbLat += aryTypes[aryLat[1] - 48];
                        dbMinutes = aryTypes[aryLat[2] - 48] * 10;
                        dbMinutes += aryTypes[aryLat[3] - 48];
                        dbHundredths = aryTypes[aryLat[4] - 48] * 10;
                        dbHundredths += aryTypes[aryLat[5] - 48];
                        dbHundredths /= 100.0;
                        dbMinutes += dbHundredths;
                        dbLat += dbMinutes / 60.0;
                        // When the fourth TO character is at or below 'L', the latitude is
                        // negated.
                        if (aryLat[3] <= 'L')
                        {
                            dbLat *= -1;
                        }

                        char[] aryInfo = strData.Substring(iPtr).ToCharArray();

                        // After the type character, the information field uses offsets of 28.
                        // Longitude degrees are byte 1 - 28, minutes are byte 2 - 28 (values of 60
                        // or more wrap down by 60), and hundredths are byte 3 - 28.
                        dbLon = aryInfo[1] - 28;
                        dbMinutes = aryInfo[2] - 28;
                        if (dbMinutes >= 60)
                        {
                            dbMinutes -= 60;
                        }
                        dbHundredths = aryInfo[3] - 28;
                        dbMinutes += dbHundredths / 100.0;
                        dbLon += dbMinutes / 60.0;
                        // The fifth TO character adds 100 degrees to the longitude when it is
                        // above 'L'. The sixth one negates the longitude when it is above 'L'.
                        if (aryLat[4] > 'L')
                        {
                            dbLon += 100;
                        }
                        if (aryLat[5] > 'L')
                        {
                            dbLon *= -1;
                        }

                        // Speed is (byte4 - 28) * 10 plus the tens part of byte5 - 28, and course
                        // is byte6 - 28 plus the units of byte5 - 28 times 100. For example, 2, 25
                        // and 10 give a speed of 20 + 2 = 22 and a course of 10 + 500 = 510, which
                        // wraps to 110.
                        fSpd = (aryInfo[4] - 28) * 10;
                        iSpeedCourse = aryInfo[5] - 28;
                        fSpd += iSpeedCourse / 10;
                        if (fSpd >= 800)
                        {
                            fSpd -= 800;
                        }
                        fCrs = aryInfo[6] - 28;
                        fCrs += iSpeedCourse % 10 * 100;
                        if (fCrs >= 400)
                        {
                            fCrs -= 400;
                        }

                        // Bytes 7 and 8 of the information field are passed as symbol and table.
                        this.m_iSymbolID = this.GetSymbolID(aryInfo[7], aryInfo[8]);
                        fAlt = this.m_fAltitude;
                        // An altitude is three base-91 characters followed by '}', with 10000
                        // subtracted. The block is checked at offsets 10 to 13, then 9 to 12. For
                        // the characters '"', '4', 'T' this gives 1*8281 + 19*91 + 51 - 10000 =
                        // 61.
                        if (aryInfo.Length >= 14 && aryInfo[13] == '}')
                        {
                            fAlt = (aryInfo[10] - 33) * 91 * 91;
                            fAlt += (aryInfo[11] - 33) * 91;
                            fAlt += aryInfo[12] - 33;
                            fAlt -= 10000;
                            Altitude_Found = true;
                        }
                        else if (aryInfo.Length >= 13 && aryInfo[12] == '}')
                        {
                            fAlt = (aryInfo[9] - 33) * 91 * 91;
                            fAlt += (aryInfo[10] - 33) * 91;
                            fAlt += aryInfo[11] - 33;
                            fAlt -= 10000;
                            Altitude_Found = true;
                        }
                        else
                        {
                            // With no altitude in a Mic-E report, the previous altitude is kept.
                            fAlt = this.m_fAltitude;
                        }
                        this.UpdatePosition(dbLat, dbLon, fAlt, fCrs, fSpd);
                    }
                    catch (Exception ie)
                    {
                        LogParsingException(strData, ie.Message);
                    }
                    break;
                    
                case ";":
                    try
                    {
                        //Option "Object" format
                        //Message Format :  ;objname(9 chars) live/killed flag timestamp(7 chars) latitude 7 chars / symbol table ID / longitude 8 chars symbol code / optional comment
                        iPtr = iPtr + 1;
                        // The 17 characters skipped are the 9-character object name, the
                        // live/killed flag and the 7-character timestamp. The fixed latitude,
                        // table, longitude and symbol fields follow.
                        iPtr = iPtr + 17; //skip the object name, live/killed flag and timestamp
                        strLat = strData.Substring(iPtr, 7); iPtr = iPtr + 7;
                        strLon = strData.Substring(iPtr, 1);
                        dbLat = GeoMath.ConvertLatLonString(strLat.Substring(0, 2), strLat.Substring(2), strLon); iPtr = iPtr + 1;
                        char cSymbolTable = Convert.ToChar(strData.Substring(iPtr, 1)); iPtr = iPtr + 1;
                        strLat = strData.Substring(iPtr, 8); iPtr = iPtr + 8;
                        strLon = strData.Substring(iPtr, 1);
                        dbLon = GeoMath.ConvertLatLonString(strLat.Substring(0, 3), strLat.Substring(3), strLon); iPtr = iPtr + 1;
                        char cSymbol = Convert.ToChar(strData.Substring(iPtr, 1)); iPtr = iPtr + 1;
                        this.m_iSymbolID = this.GetSymbolID(cSymbol, cSymbolTable);
                        // Everything after the symbol is kept as the comment.
                        this._comment = strData.Substring(iPtr);
                        // Object reports set altitude, course and speed to 0 rather than keeping
                        // the previous values.
                        fAlt = 0;
                        fCrs = 0;
                        fSpd = 0;
                        this.UpdatePosition(dbLat, dbLon, fAlt, fCrs, fSpd);
                    }
                    catch (Exception ie)
                    {
                        LogParsingException(strData, ie.Message);
                    }
                    break;

                // These types are accepted without decoding and without a warning. The common code
                // below still runs for them.
                case "#":
                    break;

                case "*":
                    break;

                case ":":
                    break;

                case "<":
                    break;
                case ">":
                    break;
                case "T":
                    break;
                case "_":
                    break;
                case "{":
                    break;

                default:
                    // Unknown types are logged as warnings, not as parse errors.
                    Program.ErrorLog.WriteWarning("Don't know how to parse :: " + strData);
                    break;
            }

            // Only altitudes that were actually decoded go into the vertical-speed history;
            // fallbacks to the stored altitude are left out.
            if (Altitude_Found)
            {
                AddToAltitudeHistory(fAlt);
            }
            // Raw logging happens for tracked stations even when the packet type was ignored or
            // its decoding failed.
            if (this.m_bIsTracked || this.m_bIsPrimaryTracked)
            {
                this.StationLog.Raw(strData);
            }
            // This is set after every line that passed the header and duplicate checks, including
            // types that are not decoded.
            this.bUpdatedPosition = true;
            if (bIsSourceRF)
            {
                this.m_bIsIgateable = true;
                this.m_strIGateablePacket = strData;
            }
            else
            {
                this.m_bIsIgateable = false;
                this.m_strIGateablePacket = "";
            }
        }

        /// <summary>
        /// Line breaks in the packet and in the message become spaces, so each error stays on one
        /// log line.
        /// </summary>
        private void LogParsingException(string packetLine, string exceptionMessage)
        {
            packetLine = packetLine.Replace("\r", " ");
            packetLine = packetLine.Replace("\n", " ");
            
            exceptionMessage = exceptionMessage.Replace("\r", " ");
            exceptionMessage = exceptionMessage.Replace("\n", " ");

            Program.ErrorLog.WriteError("Error Parsing :: " + packetLine);
            Program.ErrorLog.WriteInfo("    Exception :: " + exceptionMessage);
        }

        /// <summary>
        /// Symbols are numbered from '!' (33): the primary table gives 0 to 95, and the alternate
        /// table '\' adds 96. For example 'O' (79) gives 46, or 142 with '\'. A character outside
        /// '!' to '`' becomes 1 before the table offset is added.
        /// </summary>
        private int GetSymbolID(char cSymbol, char cTable)
        {
            int iSymbolID = cSymbol - 33;
            if (iSymbolID < 0 || iSymbolID > 95)
            {
                iSymbolID = 1;
            }
            if (cTable == '\\')
            {
                iSymbolID = iSymbolID + 96;
            }
            return iSymbolID;
        }
        /// <summary>
        /// Picks a symbol number for NMEA reports from the callsign SSID.
        /// </summary>
        private int GetSymbolIDbySSID(int iSSID)
        {
            switch (iSSID)
            {
                // These are described on the APRS.fi website.  The styles can be edited
                //    in the Appearance Tab
                case 1: //Your Position         - /<
                    return 64;
                case 2: //Another APRS Station    /$
                    return 52;
                case 3: //A Positioning Device    /W
                    return 69;
                case 4: //Handheld device         /[
                    return 65;
                case 5: //Another Tracker         /b
                    return 56;
                case 6: //An Info Feed            /P
                    return 55;
                case 7: //Car                     />
                    return 6;
                case 8: //Small Plane             \^
                    return 82;
                case 9: //Mobile APRS Device      /j
                    return 29;
                case 10: //Your Position           /k
                    return 27;
                case 11: //Balloon                 /O
                    return 46;
                case 12:
                    return 73;
                case 13:
                    return 49;
                case 14:
                    return 74;
                case 15: //Dust                    \U
                    return 85;
            }
            // SSID 0 and any value not listed fall back to 1, the same default GetSymbolID uses.
            return 1;
        }

        /// <summary>
        /// Returns true when the same payload text arrived less than 480 seconds (8 minutes) ago.
        /// Older entries are deleted along the way, so they never count as duplicates.
        /// </summary>
        private bool IsDuplicatePacket(string Packet)
        {
            ArrayList arlPurge = new ArrayList();
            bool bResult = false;
            foreach (PacketHistory PH in arlPacketHistory)
            {
                // Entries older than 480 seconds are only collected here and removed after the
                // loop, because removing from an ArrayList while enumerating it makes the
                // enumerator throw.
                if ((DateTime.Now.Ticks - PH.TimeStamp.Ticks) > 480 * TICKS_PER_SECOND)
                {
                    arlPurge.Add(PH);
                }
                else if (PH.Packet == Packet)
                {
                    bResult = true;
                }
            }
            foreach (PacketHistory PH in arlPurge)
            {
                arlPacketHistory.Remove(PH);
            }
            return bResult;
        }

        /// <summary>
        /// Called only after IsDuplicatePacket said no, so each payload appears in the history at
        /// most once inside the window.
        /// </summary>
        private void AddPacketToHistory(string Packet)
        {
            PacketHistory PH;
            PH.TimeStamp = DateTime.Now;
            PH.Packet = Packet;
            arlPacketHistory.Add(PH);
        }

        /// <summary>
        /// The single point where the current fix changes. It builds the history entry, runs
        /// balloon burst detection and prediction, then overwrites the stored values. The order
        /// matters: the burst test compares the new altitude with m_fAltitude before that field is
        /// replaced.
        /// </summary>
        private void UpdatePosition(double dbLat, double dbLon, float fAlt, float fCrs, float fSpd)
        {
            LocationHistory LH = new LocationHistory();
            LH.TimeStamp = DateTime.Now;
            LH.Lat = dbLat;
            LH.Lon = dbLon;
            LH.Alt = fAlt;
            LH.Course = fCrs;
            LH.Speed = fSpd;

            //Establish values for predictions
            if (m_bIsBalloon)
            {

                // A burst is declared once, at the first descent from above 3000. For example, a
                // stored 3200 followed by a new 3150 records a burst at 3200 and clears the
                // altitude history, so the vertical speed restarts from descent data only. A
                // descent below 3000 never counts.
                if (!m_bPerceivedBurst & m_fAltitude > fAlt & m_fAltitude > 3000f)
                {
                    //Clear out the altitude history for the ascending descending detection routine
                    LH.Burst = true;
                    m_bPerceivedBurst = true;
                    m_fPerceivedBurstAltitude = m_fAltitude;
                    m_dtPerceivedBurstTime = DateTime.Now;
                    ResetAltitudes();
                }
                // Every entry after the burst is marked descending until PerceivedBurst is
                // cleared.
                LH.Descending = m_bPerceivedBurst;

                // The reported course is where the balloon is heading, so 180 degrees is added or
                // removed to get where the wind comes from. For example, 90 becomes 270 and 270
                // becomes 90; exactly 180 becomes 360.
                int ReverseCrs = Convert.ToInt16(fCrs);
                if (ReverseCrs > 180)
                {
                    ReverseCrs = ReverseCrs - 180;
                }
                else
                {
                    ReverseCrs = ReverseCrs + 180;
                }

                //Populate the current winds for the prediction
                //typical reporting :  "Wind Direction 200 Speed 46 knots"
                //converted knots to meters/sec :  mps = kts/1.944
                //
                //"Speed" = Balloon's horizontal speed
                //"Wind" is where the wind is coming from, not where it is going to
                //    a "From" of South, Balloon heads North.
                // Knots * 0.5144 = meters per second
                // Use Station.Course + 180 for the Direction to convert to Degrees True
                Predict.addWindData(fAlt, (float)(fSpd * 0.5144), ReverseCrs, false);

                //Make predictions based on COURSE and SPEED of the vehicle
                Predict.predictFlight(DateTime.Now, dbLat, dbLon, fAlt, m_bPerceivedBurst);

            }
            else
            {
                LH.Burst = false;
                LH.Descending = false;
            }

            // The entry is recorded whether or not the balloon logic ran, and whether the position
            // came from a packet or from SetPosition or PointPosition.
            arlLocHistory.Add(LH);
            m_dbLatitude = dbLat;
            m_dbLongitude = dbLon;
            m_fAltitude = fAlt;
            m_fCourse = fCrs;
            m_fSpeed = fSpd;
            this.dtLastPositionUpdate = DateTime.Now;
            this.bUpdatedPosition = true;
        }

        /// <summary>
        /// Zero altitudes mark every slot as empty, which the scans in GetVerticalSpeedAverage and
        /// AddToAltitudeHistory depend on.
        /// </summary>
        private void ResetAltitudes()
        {
            for (int i = 0; i < m_aryAltitudes.GetLength(0); i++)
            {
                m_aryAltitudes[i].TimeStamp = new DateTime(1900, 1, 1);
                m_aryAltitudes[i].Altitude = 0;
            }
        }

        /// <summary>
        /// Returns the change in altitude per minute between the first and last filled slots. For
        /// example, 1000 at t and 1500 at t + 100 s give 500 / 100 * 60 = 300. At least three
        /// filled slots are needed, otherwise the result is 0.
        /// </summary>
        public float GetVerticalSpeedAverage()
        {
            // -2 means no empty slot was found, -1 means slot 0 is empty, and any other value is
            // the index of the last filled slot.
            int endoflist = -2;
            float fresult = 0;
            for (int i = 0; i < m_aryAltitudes.GetLength(0); i++)
            {
                if (m_aryAltitudes[i].Altitude == 0)
                {
                    if (i > 0)
                    {
                        endoflist = i - 1;
                        break;
                    }
                    else
                    {
                        endoflist = -1;
                        break;
                    }
                }
            }
            if (endoflist == -2)
            {
                //No empty fields, We're full, use the whole 20
                endoflist = 19;
            }

            fresult = 0;
            if (endoflist > 1)
            {
                TimeSpan ts = m_aryAltitudes[endoflist].TimeStamp.Subtract(m_aryAltitudes[0].TimeStamp);
                // Only hours, minutes and seconds are summed, so the days part of the span is not
                // counted.
                int iSeconds = (ts.Hours * 3600) + (ts.Minutes * 60) + ts.Seconds;
                float fAlt = m_aryAltitudes[endoflist].Altitude - m_aryAltitudes[0].Altitude;

                // Two readings in the same second would divide by zero, so the result is 0 in that
                // case.
                if (iSeconds == 0)
                {
                    fresult = 0;
                }
                else
                {
                    fresult = fAlt / iSeconds * 60; //seconds average to minutes average
                }
            }
            return fresult;
        }

        /// <summary>
        /// Appends an altitude to the first empty slot. When all 20 are full, everything shifts
        /// down one place and the oldest value is lost. An Altitude of 0 reads as an empty slot, so
        /// the next value is written over it.
        /// </summary>
        private void AddToAltitudeHistory(float Altitude)
        {
            int endoflist = -2;
            for (int i = 0; i < m_aryAltitudes.GetLength(0); i++)
            {
                if (m_aryAltitudes[i].Altitude == 0)
                {
                    if (i > 0)
                    {
                        endoflist = i - 1;
                        break;
                    }
                    else
                    {
                        endoflist = -1;
                        break;
                    }
                }
            }
            // The full-buffer case copies slots 1 to 19 into 0 to 18 of a new array and puts the
            // new reading in slot 19.
            if (endoflist == -2)
            {
                //No empty fields, We're full
                AltHistory[] tmp = new AltHistory[20];

                for (int i = 1; i < tmp.GetLength(0); i++)
                {
                    tmp[i - 1].TimeStamp = m_aryAltitudes[i].TimeStamp;
                    tmp[i - 1].Altitude = m_aryAltitudes[i].Altitude;
                }
                tmp[tmp.GetLength(0) - 1].TimeStamp = DateTime.Now;
                tmp[tmp.GetLength(0) - 1].Altitude = Altitude;
                m_aryAltitudes = tmp;
            }
            else
            {
                // endoflist is the last filled index, or -1, so +1 gives the first empty slot.
                endoflist = endoflist + 1;
                m_aryAltitudes[endoflist].TimeStamp = DateTime.Now;
                m_aryAltitudes[endoflist].Altitude = Altitude;
            }
        }

        /// <summary>
        /// Restores defaults for position, flags, burst state and prediction settings. The track,
        /// packet and altitude-history lists keep their entries except the altitude slots, which
        /// are zeroed.
        /// </summary>
        public void ResetValues()
        {
            //Reset the values contained in the class
            m_dbLatitude = 0;
            m_dbLongitude = 0;
            m_fAltitude = 0;
            m_fCourse = 0;
            m_fSpeed = 0;
            m_iNumberSatellites = 0;
            m_bGPSLock = false;
            m_iSymbolID = 1;
            // These flags are cleared here, so the constructors set tracked state only after
            // calling this.
            m_bIsTracked = false;
            m_bIsPrimaryTracked = false;
            m_bShowPredictionOnMap = false;
            m_bIsAdhocPrediction = false;
            // Every station starts as a balloon, so burst detection and prediction run until
            // IsBalloon is set to false.
            m_bIsBalloon = true;
            Predict.BurstAlt = 30500;
            Predict.AscentRate = 335;
            Predict.DescentRate = 350;
            Predict.GroundAltitude = 450;
            dtLastPositionUpdate = DateTime.Now;
            dtLastTelemetryUpdate = DateTime.Now;

            m_bPerceivedBurst = false;
            m_fPerceivedBurstAltitude = 0;
            m_dtPerceivedBurstTime = new DateTime(1900, 1, 1);
            m_bBurstSoundSent = false;

            bUpdatedPosition = false;
            bUpdatedTelemetry = false;
            ResetAltitudes();
        }

        /// <summary>
        /// Decodes 4 base-91 characters, each minus 33, weighted 91^3, 91^2, 91 and 1, and then
        /// scaled into degrees with 90 as the start. Any input that is not exactly 4 characters, or
        /// a result outside ±90, gives 0.
        /// </summary>
        private double DecompressLatitude(string latitude)
        {
            if (latitude.Length != 4)
            {
                return 0;
            }
            char[] aryLat = latitude.ToCharArray();
            double dTemp = (aryLat[0] - 33) * 753571;
            double dTemp2 = (aryLat[1] - 33) * 8281;
            double dTemp3 = (aryLat[2] - 33) * 91;
            double dTemp4 = (aryLat[3] - 33);
            // The sum is subtracted from 90, so a zero value is 90 and larger values go south.
            double dResult = 90 - ((dTemp + dTemp2 + dTemp3 + dTemp4) / 380926);
            if (dResult > 90 || dResult < -90)
            {
                dResult = 0;
            }
            return dResult;
        }

        /// <summary>
        /// Same base-91 decoding as the latitude, counted east from -180 with a scale twice as
        /// fine. Wrong length, or a result outside ±180, gives 0.
        /// </summary>
        private double DecompressLongitude(string longitude)
        {
            if (longitude.Length != 4)
            {
                return 0;
            }
            char[] aryLon = longitude.ToCharArray();
            double dTemp = (aryLon[0] - 33) * 753571;
            double dTemp2 = (aryLon[1] - 33) * 8281;
            double dTemp3 = (aryLon[2] - 33) * 91;
            double dTemp4 = (aryLon[3] - 33);
            double dResult = -180 + ((dTemp + dTemp2 + dTemp3 + dTemp4) / 190463);
            if (dResult > 180 || dResult < -180)
            {
                dResult = 0;
            }
            return dResult;
        }

        /// <summary>
        /// Reads characters from iPtr while they are letters, digits, '-', '.' or '+', and returns
        /// them. The first other character, usually a comma, is consumed but left out, so repeated
        /// calls walk through NMEA fields. For ",12.5," starting at the comma, the first call
        /// returns "" and the second returns "12.5".
        /// </summary>
        private string GetNextValue(string strData, ref int iPtr)
        {
            string strResult = "";
            char cTemp = '\0';

            do
            {
                if (cTemp != '\0')
                {
                    strResult = strResult + Convert.ToString(cTemp);
                }
                // Running off the end of the string throws here; the NMEA callers catch this and
                // log it.
                cTemp = strData.ToCharArray(iPtr, 1)[0];
                iPtr = iPtr + 1;
            }
            while (((cTemp >= 'a' & cTemp <= 'z') | (cTemp >= 'A' & cTemp <= 'Z') | (cTemp >= '0' & cTemp <= '9') | (cTemp == '-') | (cTemp == '.') | (cTemp == '+')));
            return strResult;
        }

        public string Callsign
        {
            get { return strCallsign; }
        }

        /// <summary>
        /// Course and speed are set to 0. The call goes through UpdatePosition, so it also adds
        /// history and, for balloons, runs burst detection and prediction.
        /// </summary>
        public void SetPosition(double Latitude, double Longitude, float Altitude)
        {
            this.UpdatePosition(Latitude, Longitude, Altitude, 0, 0);
        }

        /// <summary>
        /// The getter builds a new point from the stored fields on each read.
        /// </summary>
        public LatLonPoint PointPosition
        {
            get
            {
                return new LatLonPoint(m_dbLatitude, m_dbLongitude, m_fAltitude, m_fCourse, m_fSpeed);
            }
            set
            {
                // The point's values are narrowed to float and sent through UpdatePosition, with
                // the same side effects as a parsed packet.
                this.UpdatePosition(value.Latitude, value.Longitude, (float)value.Altitude, (float)value.Course, (float)value.Speed);
            }
        }

        public double Latitude
        {
            get { return m_dbLatitude; }
        }

        public double Longitude
        {
            get { return m_dbLongitude; }
        }

        public float Altitude
        {
            get { return m_fAltitude; }
        }

        public float Course
        {
            get { return m_fCourse; }
        }

        /// <summary>
        /// The eight sectors are not equal: N, E, S and W are 60 degrees wide and the diagonals 30.
        /// For example, 30 is N, 45 is NE and 60 is E. The empty string is returned only when no
        /// comparison holds, as for NaN.
        /// </summary>
        public string CourseCardinal
        {
            get
            {
                if (m_fCourse <= 30 | m_fCourse >= 330)
                {
                    return "N";
                }
                else if (m_fCourse > 30 && m_fCourse < 60)
                {
                    return "NE";
                }
                else if (m_fCourse >= 60 && m_fCourse <= 120)
                {
                    return "E";
                }
                else if (m_fCourse > 120 && m_fCourse < 150)
                {
                    return "SE";
                }
                else if (m_fCourse >= 150 && m_fCourse <= 210)
                {
                    return "S";
                }
                else if (m_fCourse > 210 && m_fCourse < 240)
                {
                    return "SW";
                }
                else if (m_fCourse >= 240 && m_fCourse <= 300)
                {
                    return "W";
                }
                else if (m_fCourse > 300 && m_fCourse < 330)
                {
                    return "NW";
                }
                return "";
            }
        }

        public float Speed
        {
            get { return m_fSpeed; }
        }

        public short Satellites
        {
            get { return m_iNumberSatellites; }
        }

        public bool GPSLock
        {
            get { return m_bGPSLock; }
        }

        public DateTime LastPositionUpdate
        {
            get { return this.dtLastPositionUpdate; }
        }

        /// <summary>
        /// Set by parsing and by UpdatePosition. Callers clear it once they have handled the
        /// change.
        /// </summary>
        public bool UpdatedPosition
        {
            get { return this.bUpdatedPosition; }
            set { this.bUpdatedPosition = value; }
        }

        public bool IsUpdateIgateable
        {
            get
            {
                return m_bIsIgateable;
            }
            set
            {
                m_bIsIgateable = value;
            }
        }

        public string IgateablePacket
        {
            get
            {
                return m_strIGateablePacket;
            }
        }

        public bool IsTracked
        {
            get { return m_bIsTracked; }
            set { m_bIsTracked = value; }
        }

        public bool IsPrimaryTracked
        {
            get { return m_bIsPrimaryTracked; }
            set { m_bIsPrimaryTracked = value; }
        }

        public bool ShowPredictionOnMap
        {
            get { return m_bShowPredictionOnMap; }
            set { m_bShowPredictionOnMap = value; }
        }

        public bool IsAdhocPrediction
        {
            get { return m_bIsAdhocPrediction; }
            set { m_bIsAdhocPrediction = value; }
        }

        public bool IsBalloon
        {
            get { return m_bIsBalloon; }
            set { m_bIsBalloon = value; }
        }

        public int SymbolNumber
        {
            get { return m_iSymbolID; }
        }

        /// <summary>
        /// Returns a shallow copy of the list, so callers can add or remove entries without
        /// changing the station's track. The entries are boxed structs.
        /// </summary>
        public ArrayList GetTrackHistory()
        {
            return (ArrayList)arlLocHistory.Clone();
        }

        /// <summary>
        /// The span is negative, since the past is minus now, so each part is made positive before
        /// the parts are summed. 1 h 2 min 5 s gives 3725. The days part is not counted.
        /// </summary>
        public int SecondsSinceLastPositionUpdate
        {
            get
            {
                TimeSpan ts = dtLastPositionUpdate.Subtract(System.DateTime.Now);
                return Math.Abs(ts.Seconds) + Math.Abs(ts.Minutes * 60) + Math.Abs(ts.Hours * 3600);
            }
        }

        public int SecondsSinceLastTelemetryUpdate
        {
            get
            {
                TimeSpan ts = this.dtLastTelemetryUpdate.Subtract(System.DateTime.Now);
                return Math.Abs(ts.Seconds) + Math.Abs(ts.Minutes * 60) + Math.Abs(ts.Hours * 3600);
            }
        }

        /// <summary>
        /// Returns the smaller of the position and telemetry ages, meaning the age of whichever
        /// update was more recent.
        /// </summary>
        public int SecondsSinceLastHeard
        {
            get
            {
                int p = SecondsSinceLastPositionUpdate;
                int t = SecondsSinceLastTelemetryUpdate;

                if (p > t)
                {
                    return t;
                }
                else
                {
                    return p;
                }
            }
        }

        public DateTime LastTelemetryUpdate
        {
            get { return dtLastTelemetryUpdate; }
        }

        /// <summary>
        /// Reading this clears the flag, so only the first read after a telemetry update returns
        /// true.
        /// </summary>
        public bool UpdatedTelemetry
        {
            get
            {
                if (this.bUpdatedTelemetry)
                {
                    this.bUpdatedTelemetry = false;
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Forecast winds go into the same table as the measured winds from UpdatePosition, with
        /// the forecast flag set.
        /// </summary>
        public void AddForecastWindData(float Altitude, float Speed, int WindDir)
        {
            Predict.addWindData(Altitude, Speed, WindDir, true);
        }

        /// <summary>
        /// Only false has an effect: it clears the burst time, altitude and sound flag so a new
        /// burst can be detected. Setting true does nothing.
        /// </summary>
        public bool PerceivedBurst
        {
            get { return m_bPerceivedBurst; }
            set
            {
                if (value == false)
                {
                    m_bBurstSoundSent = false;
                    m_fPerceivedBurstAltitude = 0;
                    m_dtPerceivedBurstTime = new DateTime(1900, 1, 1);
                    m_bPerceivedBurst = false;
                }
            }
        }

        public float PerceivedBurstAltitude
        {
            get { return m_fPerceivedBurstAltitude; }
        }

        public DateTime PerceivedBurstTime
        {
            get { return m_dtPerceivedBurstTime; }
        }

        public bool BurstSoundSent
        {
            get { return m_bBurstSoundSent; }
            set { m_bBurstSoundSent = value; }
        }

        public string MostRecentDataLine
        {
            get { return this.m_strMostRecentDataLine; }
        }

        public LatLonPoint PredictedLandingPoint
        {
            get { return this.Predict.LandingPoint; }
        }

        public double PredictedLandingLatitude
        {
            get { return this.Predict.LandingLatitude; }
        }

        public double PredictedLandingLongitude
        {
            get { return this.Predict.LandingLongitude; }
        }

        public double PredictedBurstLatitude
        {
            get { return this.Predict.BurstLatitude; }
        }

        public double PredictedBurstLongitude
        {
            get { return this.Predict.BurstLongitude; }
        }

        public float PredictedBurstAltitude
        {
            get { return this.Predict.BurstAlt; }
            set { this.Predict.BurstAlt = value; }
        }

        public LatLonPoint PredictedBurstPoint
        {
            get { return this.Predict.BurstPoint; }
        }

        public float PredictedAscentRate
        {
            get { return this.Predict.AscentRate; }
            set { this.Predict.AscentRate = value; }
        }

        public float PredictedTerminalDescentRate
        {
            get { return this.Predict.DescentRate; }
            set { this.Predict.DescentRate = value; }
        }

        public float PredictedGroundAltitude
        {
            get { return this.Predict.GroundAltitude; }
            set { this.Predict.GroundAltitude = value; }
        }

        public int PredictedMinutesToBurst
        {
            get { return this.Predict.TimeToBurst; }
        }

        public int PredictedMinutesToLanding
        {
            get { return this.Predict.TotalFlightTime; }
        }

        public double PredictedMaxSpeed
        {
            get
            {
                return Predict.MaxSpeed;
            }
        }

        public double PredictedMaxSpeedAltitude
        {
            get
            {
                return Predict.MaxSpeedAltitude;
            }
        }

        /// <summary>
        /// Returns a shallow copy of the prediction's path list.
        /// </summary>
        public ArrayList GetPredictionPath()
        {
            return (ArrayList)this.Predict.getPredictedPath().Clone();
        }

        public int WindsCount
        {
            get
            {
                return this.Predict.getWindsCount();
            }
        }

        public ArrayList GetWindsArrayList()
        {
            return (ArrayList)this.Predict.getWindsArrayList().Clone();
        }

        /// <summary>
        /// Each element must be a FlightPredictionWind, or the foreach cast throws. Every wind
        /// keeps its own forecast flag.
        /// </summary>
        public void ImportWindsArrayList(ArrayList alWinds)
        {
            foreach (FlightPredictionWind Wind in alWinds)
            {
                this.Predict.addWindData(Wind.Altitude, Wind.Speed, Wind.Direction, Wind.IsForecast);
            }
        }

        public string debugDumpWindsData()
        {
            return this.Predict.debugDumpWindsData();
        }
    }
}
