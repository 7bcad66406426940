/*
 * Turns GPS NMEA text into the station's current position, keeps a short, time-spaced track of
 * past positions, and formats the position as an APRS position report. parseDataString reads
 * $GPRMC or $GPGGA sentences field by field with getNextValue, converts coordinates through
 * GeoMath, and passes the result to updatePosition, which the PointPosition setter also uses. RMC
 * supplies lock status, speed and course and keeps the previous altitude; GGA supplies altitude
 * and satellite count and keeps the previous course and speed. Each update sets bUpdatedPosition,
 * which a read of UpdatedPosition clears.
 */
using System;
using System.Collections;
using System.Globalization;

namespace Balloon_Finder
{
	internal class MyStation
	{
		string m_strCallsign;
		double m_dbLatitude = 0;
		double m_dbLongitude = 0;
		float m_fAltitude = 0;
		float m_fCourse = 0;
		float m_fSpeed = 0;
		Int16 iNumberSatellites = 0;
		int m_iSymbolNumber;

		bool bGPSLock = false;
		private DateTime dtLastPositionUpdate;
		private bool bUpdatedPosition = false;
	
		/// <summary>
		/// One recorded track point; LastUpdated is the time that updatePosition compares against
		/// to space entries out.
		/// </summary>
		public struct LocationHistory
		{
			public double Lat;
			public double Lon;
			public float Alt;
			public float Course;
			public float Speed;
			public DateTime LastUpdated;
		};

		ArrayList arlLocHistory = new ArrayList();
		private static int MAX_HISTORY_TO_KEEP = 20;

		public void parseDataString(string strData)
		{
			int iPtr = 0;
			string strName;
			double myLat = 0;
			double myLon = 0;
			float myAlt = 0;
			float myCrs = 0;
			float mySpd = 0;
			string myNS = "";
			string myWE = "";

			// Sentences shorter than 63 or longer than 80 characters are ignored without changing
			// any state.
			if (strData.Length < 63 || strData.Length > 80)
				return;

			if (strData.Substring(iPtr, 1) == "$")
			{
				iPtr++;
				strName = strData.Substring(iPtr, 5);

				if (strName == "GPRMC")
				{
					// Any empty or malformed field throws, and the empty catch drops the rest of
					// the sentence.
					try
					{
						// Skips the five-letter name and its comma so that iPtr points at the
						// first data field; the next call reads and discards the time field.
						iPtr += 6;
						getNextValue(strData, ref iPtr);
						// The lock flag is set before the coordinates are converted, so a 'V'
						// sentence with empty coordinate fields still clears the lock even though
						// Substring then throws and the position stays unchanged.
						if (getNextValue(strData, ref iPtr) == "A")
							bGPSLock = true;
						else
							bGPSLock = false;

						myNS = getNextValue(strData, ref iPtr);
						myWE = getNextValue(strData, ref iPtr);
						// Here myNS holds the numeric field and myWE the hemisphere letter;
						// latitude has two degree digits and longitude three, so "4807.038" splits
						// into "48" and "07.038".
						myLat = GeoMath.ConvertLatLonString(myNS.Substring(0,2), myNS.Substring(2), myWE);
						myNS = getNextValue(strData, ref iPtr);
						myWE = getNextValue(strData, ref iPtr);
						myLon = GeoMath.ConvertLatLonString(myNS.Substring(0,3), myNS.Substring(3), myWE);
						mySpd = Convert.ToSingle(getNextValue(strData, ref iPtr), CultureInfo.InvariantCulture);
						myCrs = Convert.ToSingle(getNextValue(strData, ref iPtr), CultureInfo.InvariantCulture);
						getNextValue(strData, ref iPtr);
						getNextValue(strData, ref iPtr);
						getNextValue(strData, ref iPtr);
						dtLastPositionUpdate = DateTime.Now;
						bUpdatedPosition = true;
						myAlt = this.m_fAltitude;
						updatePosition(myLat, myLon, myAlt, myCrs, mySpd);
					}
					catch (Exception)
					{
					}

				}
				else if (strName == "GPGGA")
				{
					try
					{
						iPtr += 6;
						getNextValue(strData, ref iPtr);
						myNS = getNextValue(strData, ref iPtr);
						myWE = getNextValue(strData, ref iPtr);
						myLat = GeoMath.ConvertLatLonString(myNS.Substring(0,2), myNS.Substring(2), myWE);
						myNS = getNextValue(strData, ref iPtr);
						myWE = getNextValue(strData, ref iPtr);
						myLon = GeoMath.ConvertLatLonString(myNS.Substring(0,3), myNS.Substring(3), myWE);
						// Skips fix quality, reads the satellite count and skips HDOP; the
						// altitude that follows is in meters, which buildAPRSPosition converts to
						// feet.
						getNextValue(strData, ref iPtr);
						iNumberSatellites = Convert.ToInt16(getNextValue(strData, ref iPtr));
						getNextValue(strData, ref iPtr);
						myAlt = Convert.ToSingle(getNextValue(strData, ref iPtr), CultureInfo.InvariantCulture);
						dtLastPositionUpdate = DateTime.Now;
						bUpdatedPosition = true;
						myCrs = this.m_fCourse;
						mySpd = this.m_fSpeed;
						updatePosition(myLat, myLon, myAlt, myCrs, mySpd);
					}
					catch (Exception)
					{
					}
				}
				else
					return;
			}
		}

		/// <summary>
		/// Returns the characters from iPtr up to the first one that is not a letter, digit, '-',
		/// '.' or '+', and consumes that delimiter, so iPtr ends at the next field; an empty field
		/// between two commas returns "" and still advances by one.
		/// </summary>
		private string getNextValue(string strData, ref int iPtr)
		{
			char currChar = (char)0;
			string strRet = "";

			do
			{
				// currChar starts at 0, so the first pass only reads; each later pass appends the
				// character read on the pass before.
				if (currChar != 0)
					strRet += Convert.ToString(currChar);
				currChar = strData.ToCharArray(iPtr, 1)[0];
				iPtr++;
			}
			while ((currChar >= 'a' && currChar <= 'z') || (currChar >= 'A' && currChar <= 'Z') ||
				(currChar >= '0' && currChar <= '9') || (currChar == '-') || (currChar == '.') || (currChar == '+'));

			return strRet;
		}

		private void updatePosition(double dbLat, double dbLon, float fAlt, float fCrs, float fSpd)
		{
			LocationHistory latestEntry;

			latestEntry = new LocationHistory();

			latestEntry.Lat = dbLat;
			latestEntry.Lon = dbLon;
			latestEntry.Alt = fAlt;
			latestEntry.Course = fCrs;
			latestEntry.Speed = fSpd;
			latestEntry.LastUpdated = DateTime.Now;

			m_dbLatitude = dbLat;
			m_dbLongitude = dbLon;
			m_fAltitude = fAlt;
			m_fCourse = fCrs;
			m_fSpeed = fSpd;
			dtLastPositionUpdate = DateTime.Now;
			bUpdatedPosition = true;

			// The current values are always replaced, but a history entry is added only when the
			// list is empty or its last entry is more than 15 whole seconds old; with an entry at
			// 12:00:00, an update at 12:00:15 is skipped and one at 12:00:16 is recorded.
			if (arlLocHistory.Count > 0)
			{
				LocationHistory lastEntry;

				lastEntry = (LocationHistory)arlLocHistory[arlLocHistory.Count - 1];
				DateTime dtNow = System.DateTime.Now;
				TimeSpan tsDif = dtNow.Subtract(lastEntry.LastUpdated);
				// Add to the history list only if the time difference is greater than 15 seconds, so we don't
				// get long lists of entries when moving at a slow speed.
				if (Math.Abs(tsDif.Hours * 3600 + tsDif.Minutes * 60 + tsDif.Seconds) > 15)
					arlLocHistory.Add(latestEntry);
			}
			else
				arlLocHistory.Add(latestEntry);

			while (arlLocHistory.Count > MAX_HISTORY_TO_KEEP)
			{
				arlLocHistory.Remove(arlLocHistory[0]);
			}
		}

		public void ResetValues()
		{
			m_dbLatitude = 0;
			m_dbLongitude = 0;
			m_fAltitude = 0;
			m_fCourse = 0;
			m_fSpeed = 0;
			iNumberSatellites = 0;
			bGPSLock = false;
			// Resets to the character code of 'I', 73, which is at most 95 and so uses the '/'
			// table.
			m_iSymbolNumber = (int)'I';
			dtLastPositionUpdate = DateTime.Now;
			bUpdatedPosition = false;
		}

		public string buildAPRSPosition(bool bIncludeCallAndRoute)
		{
			string data = "";			
			if (bIncludeCallAndRoute)
			{
				data = data + m_strCallsign + ">" + Settings.BeaconPath;
				data = data + ":";			// SEP
			}

			data = data + "!";				// Data Type ID
			data = data + GeoMath.convertLatitudeToDegMinAPRS(m_dbLatitude);
			data = data + getSymbolHalfChar(m_iSymbolNumber);
			data = data + GeoMath.convertLongitudeToDegMinAPRS(m_dbLongitude);
			data = data + getSymbolChar(m_iSymbolNumber);
			// Convert.ToInt16 rounds course, speed and altitude in feet to whole numbers before
			// zero-padding, so course 45.6 and speed 7 give "046/007".
			data = data + String.Format("{0:000}/{1:000}/A={2:000000}", Convert.ToInt16(m_fCourse), Convert.ToInt16(m_fSpeed), Convert.ToInt16(GeoMath.ConvertMetersToFeet(m_fAltitude)));
			data = data + " {" + Settings.BeaconComment + "}";

			return data;

		}

		private string getSymbolChar(int SymbolID)
		{
			// IDs above 95 wrap into the second table, and then 33 is added to give a printable
			// character; 100 becomes 4 and then 37 ('%'), paired with the '\' table.
			if (SymbolID > 95)
				SymbolID -= 96;
			SymbolID += 33;

			return Convert.ToString(Convert.ToChar(SymbolID));
		}

		private string getSymbolHalfChar(int SymbolID)
		{
			if (SymbolID > 95)
				return "\\";
			else
				return "/";
			
		}

		#region Public Methods

		public string Callsign
		{
			get
			{
				return m_strCallsign;
			}
			set
			{
				m_strCallsign = value;
				// Changing the callsign clears position, lock and symbol.
				this.ResetValues();
			}
		}

		public LatLonPoint PointPosition
		{
			get
			{
				return new LatLonPoint(this.m_dbLatitude, this.m_dbLongitude, this.m_fAltitude, this.m_fCourse, this.m_fSpeed);
			}
			set
			{
				updatePosition(value.Latitude, value.Longitude, (float)value.Altitude, (float)value.Course, (float)value.Speed);
			}
		}

		public double Latitude
		{
			get
			{
				return m_dbLatitude;
			}
			set
			{
				// Setting a single coordinate raises the update flag but adds no history entry.
				bUpdatedPosition = true;
				m_dbLatitude = value;
			}
		}

		public double Longitude
		{
			get
			{
				return m_dbLongitude;
			}
			set
			{
				bUpdatedPosition = true;
				m_dbLongitude = value;
			}
		}

		public float Altitude
		{
			get
			{
				return m_fAltitude;
			}
			set
			{
				bUpdatedPosition = true;
				m_fAltitude = value;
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

		public ArrayList getTrackHistory()
		{
			// Returns a copy of the list, so callers can add or remove entries without changing
			// the stored track.
			return (ArrayList)arlLocHistory.Clone();
		}

		public bool UpdatedPosition
		{
			get
			{
				// Reading clears the flag, so only the first read after an update returns true.
				if (bUpdatedPosition)
				{
					bUpdatedPosition = false;
					return true;
				}
				return false;
			}
		}

		public bool GPSLock
		{
			get
			{
				return bGPSLock;
			}
		}

		public int SecondsSinceLastPositionUpdate
		{
			get
			{
				TimeSpan tsDif = dtLastPositionUpdate.Subtract(System.DateTime.Now);
				// Adds up the hours, minutes and seconds parts of the difference, so 1 minute 5
				// seconds gives 65.
				return Math.Abs(tsDif.Seconds) + Math.Abs(tsDif.Minutes * 60) + Math.Abs(tsDif.Hours * 3600);
			}
		}

		public int SymbolNumber
		{
			get
			{
				return m_iSymbolNumber;
			}
			set
			{
				this.m_iSymbolNumber = value;
			}
		}
		#endregion
	}
}
