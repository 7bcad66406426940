using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;


namespace Balloon_Finder
{
	class WindForecast
	{
		public static string NOAASiteInstructions
		{
			get
			{
				return "Winds aloft forecasts can be downloaded from the NOAA. When downloading, " +
					"select the Op40 or GFS 'Data Source'. Select the start time, and enter either a " +
					"'lat,lon' position, or an airport identifier in the 'Name'. Select Ascii text (GSL format) to import into Balloon Finder. Remember that " +
					"the times specified are in UTC time.";
			}
		}

		public static string NOAAPageURL
		{
			get
			{
				return "https://rucsoundings.noaa.gov/";
			}
		}

		public static string BuildDownloadURI(string ForecastSelected, LatLonPoint airportPoint) // For uri pointing to site.
		{
			string model = ForecastSelected.Split(' ')[0]; // Split at space and take first, should be 'Gfs' or 'Op40'.
			bool bLatest = ForecastSelected.Contains("Latest");
			DateTime forecastStart = DateTime.Now;
			if (!bLatest)
			{
				// The time after '@' in the list entry is parsed with the current culture, so the
				// list and the parse must use the same format.
				forecastStart = DateTime.Parse(ForecastSelected.Split('@')[1].Trim());
			}

			// Create URI for website.
			DateTime utcNow = DateTime.UtcNow;
			if (model.ToUpper().Contains("GFS"))
			{
				model = "GFS";
			}
			else
			{
				model = "Op40";
			}
			string uri = "https://rucsoundings.noaa.gov/get_soundings.cgi";
			uri += "?data_source=" + model;
			if (bLatest)
			{
				uri += "&latest=latest";
			}
			else
			{
				uri += "&start_year=" + forecastStart.Year;
				uri += "&start_month_name=" + forecastStart.ToString("MMM", CultureInfo.InvariantCulture);
				uri += "&start_mday=" + forecastStart.Day;
				uri += "&start_hour=" + forecastStart.Hour;
				uri += "&start_min=" + forecastStart.Minute;
			}

			// Put a window of only 1 hour.
			uri += "&n_hrs=1.0";
			uri += "&fcst_len=shortest";

			// The airport field takes "lat,lon" with the comma URL-encoded as %2C.
			uri += "&airport=" + airportPoint.Latitude.ToString(CultureInfo.InvariantCulture) + "%2C" + airportPoint.Longitude.ToString(CultureInfo.InvariantCulture);
			uri += "&text=Ascii"; // GSL format.

			// Times.
			if (bLatest)
			{
				uri += "&start=latest";
			}
			else
			{
				// The start time is handled as if it were already UTC when the epoch seconds are
				// worked out.
				TimeSpan t = forecastStart - new DateTime(1970, 1, 1);
				long secondsSinceEpoch = (long)t.TotalSeconds;
				uri += "&startSecs=" + secondsSinceEpoch;
				// The end time is start plus 3600 s, which matches n_hrs=1.0.
				secondsSinceEpoch += 60 * 60; // Add one hour of seconds for end time.
				uri += "&endSecs=" + secondsSinceEpoch;
			}

			return uri;
		}

		public static string[] getForecastTimes(string model)
		{
			return getForecastTimes(model, DateTime.UtcNow);
		}

		public static string[] getForecastTimes(string model, DateTime time)
		{
			// Gets list of forecast times given the model and time.

			List<string> forecasts = new List<string>();

			int m = time.Minute;
			int h = time.Hour;
			int d = time.Day;
			int mo = time.Month;
			int y = time.Year;

			if (model.ToUpper() == "GFS")
			{
				// Minutes here are irrelevant, get to next hour.
				if (m > 0)
				{
					++h;
					m = 0;

				}
				// Now round (up) hours to next multiple of 6.
				if (h % 6 != 0)
					h += 6 - (h % 6);
				// Check for rollover, next day.
				if (h >= 24)
				{
					++d;
					h = 0;
				}
				// Check for rollover, next month.
				if (d > DateTime.DaysInMonth(y, mo))
				{
					++mo;
					d = 1;
				}

				// Check for rollover, next year.
				if (mo >= 13)
				{
					++y;
					mo = 1;
				}

				time = new DateTime(y, mo, d, h, m, 0); // Good to go.
				forecasts.Add("Gfs (72 hour) @ Latest forecast");
				// 13 slots at 6 hours apart cover 72 hours.
				for (int p = 0; p < 13; ++p)
				{
					forecasts.Add("Gfs (72 hour) @ " + time.AddHours(p * 6).ToString("yyyy-MM-dd HH:mm"));
				}

			}
			else // OP40
			{
				// Rounds up to the next quarter hour; e.g. 10:47 becomes 11:00 and 10:31 becomes
				// 10:45.
				m = time.Minute;
				h = time.Hour;
				// Past the last quarter hour, get to next hour.
				if (m > 45)
				{
					++h;
					m = 0;

				}
				// Now round (up) minutes to next multiple of 15.
				if (m % 15 != 0)
					m += 15 - (m % 15);
				// Check for rollover, next day.
				if (h >= 24)
				{
					++d;
					h = 0;
				}
				// Check for rollover, next month.
				if (d > DateTime.DaysInMonth(y, mo))
				{
					++mo;
					d = 1;
				}

				// Check for rollover, next year.
				if (mo >= 13)
				{
					++y;
					mo = 1;
				}

				time = new DateTime(y, mo, d, h, m, 0); // Good to go.
				forecasts.Add("Op40 (18 hour) @ Latest forecast");
				// 71 slots at 15 minutes apart cover 17.5 hours.
				for (int p = 0; p < 71; ++p)
				{
					forecasts.Add("Op40 (18 hour) @ " + time.AddMinutes(p * 15).ToString("yyyy-MM-dd HH:mm"));
				}
			}
			return forecasts.ToArray();
		}
	}
}
