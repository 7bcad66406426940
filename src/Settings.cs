/*
 * Keeps the program's user settings as named values under one per-user registry key, with a static
 * property for each setting whose getter reads the value and whose setter writes it. All values
 * are stored as text: integers as decimal strings and booleans as "1" or "0". The overloaded
 * getHKCU and setHKCU helpers at the end of the class do the conversions. Reading a value that is
 * not yet stored writes its default back, so the first read of any property leaves the default
 * persisted. Tracked stations are kept apart, one subkey per callsign under a "Tracked" subkey,
 * and the primary station's callsign is held in its own setting.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Balloon_Finder
{
    /// <summary>
    /// Holds no state of its own apart from the registry: every property access opens, uses and
    /// closes its own key. A value written by one part of the program is therefore seen by the next
    /// read anywhere else, with no cache to refresh.
    /// </summary>
    internal static class Settings
    {
        #region APRST Settings

        /// <summary>
        /// The getter reads the value and stores the default shown if it is missing; the setter
        /// overwrites it. The string properties below follow the same pattern.
        /// </summary>
        public static string APRSTelnetCallsign
        {
            get
            {
                return getHKCU("APRS Server Callsign", "N0NE");
            }
            set
            {
                setHKCU("APRS Server Callsign", value);
            }
        }
        public static string APRSTelnetPassword
        {
            get
            {
                return getHKCU("APRS Server Password", "12345");
            }
            set
            {
                setHKCU("APRS Server Password", value);
            }
        }
        public static string APRSTelnetServer
        {
            get
            {
                return getHKCU("APRS Server Hostname", "rotate.aprs.net");
            }
            set
            {
                setHKCU("APRS Server Hostname", value);
            }
        }
        /// <summary>
        /// Stored as the text "10152" on first read and converted back through the integer getHKCU
        /// overload. A stored value that is not a whole number throws from this getter.
        /// </summary>
        public static int APRSTelnetPort
        {
            get
            {
                return getHKCU("APRS Server Port", 10152);
            }
            set
            {
                setHKCU("APRS Server Port", value);
            }
        }
        /// <summary>
        /// The empty default is stored as an empty string, which is not null. Later reads return it
        /// directly instead of writing the default again.
        /// </summary>
        public static string APRSTelnetFilter
        {
            get
            {
                return getHKCU("APRS Server Filter", "");
            }
            set
            {
                setHKCU("APRS Server Filter", value);
            }
        }

        public static int iGateMode
        {
            get
            {
                return getHKCU("iGate Mode", 0);
            }
            set
            {
                setHKCU("iGate Mode", value);
            }
        }

        #endregion

        #region Communications - TNC Settings
        /// <summary>
        /// Value names such as "commTNC PortName" are the storage keys. Renaming one in a getter or
        /// setter makes reads miss the stored value and fall back to the default.
        /// </summary>
        public static string commTNCPortName
        {
            get
            {
                return getHKCU("commTNC PortName", "COM1");
            }
            set
            {
                setHKCU("commTNC PortName", value);

            }
        }
        public static int commTNCBaudRate
        {
            get
            {
                return getHKCU("commTNC BaudRate", 9600);
            }
            set
            {
                setHKCU("commTNC BaudRate", value);
            }
        }
        /// <summary>
        /// Returns a fixed 0 and has no setter, so nothing is read from or written to the registry
        /// for this value. The other getter-only serial properties below do the same.
        /// </summary>
        public static int commTNCDataBits
        {
            get
            {
                return 0;
            }
        }
        public static int commTNCHandShake
        {
            get
            {
                return getHKCU("commTNC Handshake", 0);
            }
            set
            {
                setHKCU("commTNC Handshake", value);

            }
        }
        public static int commTNCParity
        {
            get
            {
                return 0;
            }
        }
        public static int commTNCReadBufferSize
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Read and write timeouts both default to 1000 and are stored independently of each other.
        /// </summary>
        public static int commTNCReadTimeout
        {
            get
            {
                return getHKCU("commTNC Read Timeout", 1000);
            }
            set
            {
                setHKCU("commTNC Read Timeout", value);

            }
        }
        public static int commTNCReceivedByteThreshold
        {
            get
            {
                return 0;
            }
        }
        public static int commTNCStopBits
        {
            get
            {
                return 0;
            }
        }
        public static int commTNCWriteBufferSize
        {
            get
            {
                return 0;
            }
        }
        public static int commTNCWriteTimeout
        {
            get
            {
                return getHKCU("commTNC Write Timeout", 1000);
            }
            set
            {
                setHKCU("commTNC Write Timeout", value);

            }
        }
        public static int commTNCType
        {
            get
            {
                return getHKCU("commTNC Type", 1);
            }
            set
            {
                setHKCU("commTNC Type", value);

            }
        }
        #endregion

        #region Communications - GPS Settings
        /// <summary>
        /// The GPS port uses its own value names and defaults, COM2 at 4800, separate from the TNC
        /// port's COM1 at 9600.
        /// </summary>
        public static string commGPSPortName
        {
            get
            {
                return getHKCU("commGPS PortName", "COM2");
            }
            set
            {
                setHKCU("commGPS PortName", value);
            }
        }

        public static int commGPSBaudRate
        {
            get
            {
                return getHKCU("commGPS BaudRate", 4800);
            }
            set
            {
                setHKCU("commGPS BaudRate", value);
            }
        }
        public static int commGPSDataBits
        {
            get
            {
                return 0;
            }
        }

        public static int commGPSHandShake
        {
            get
            {
                return getHKCU("commGPS Handshake", 0);
            }
            set
            {
                setHKCU("commGPS Handshake", value);
            }
        }
        #endregion

        #region Main Form
        /// <summary>
        /// The default of 1800 seconds is 30 minutes.
        /// </summary>
        public static int PurgeStationAfterSeconds
        {
            get
            {
                return getHKCU("Purge Stations from Collection", 1800);
            }
            set
            {
                setHKCU("Purge Stations from Collection", value);
            }
        }
        public static int MapPurgeFrequency
        {
            get
            {
                return getHKCU("Purge Map Freq", 240);
            }
            set
            {
                setHKCU("Purge Map Freq", value);
            }
        }
        /// <summary>
        /// Booleans go through the bool overloads: false is stored as "0" and true as "1".
        /// </summary>
        public static bool UseMetricUnits
        {
            get
            {
                return getHKCU("Use Metric Units", false);
            }
            set
            {
                setHKCU("Use Metric Units", value);
            }
        }

        public static int BeaconDelayMinutes
        {
            // Range is 1 - 300; We default to 10 minutes.
            get
            {
                return getHKCU("Beacon Delay Minutes", 10);
            }
            set
            {
                // Out-of-range values are replaced by the default rather than moved to the nearest
                // end: 0 and 301 both store 10, while 1 and 300 are kept. The getter does no such
                // check, so a value placed in the registry some other way comes back unchanged.
                if (value < 1 || value > 300) value = 10;
                setHKCU("Beacon Delay Minutes", value);
            }
        }

        public static bool BeaconRFEnabled
        {
            get
            {
                return getHKCU("Beacon RF Enabled", true);
            }
            set
            {
                setHKCU("Beacon RF Enabled", value);
            }
        }

        public static bool BeaconTelnetEnabled
        {
            get
            {
                return getHKCU("Beacon Telnet Enabled", true);
            }
            set
            {
                setHKCU("Beacon Telnet Enabled", value);
            }
        }

        public static string BeaconComment
        {
            get
            {
                return getHKCU("Beacon Comment", "Balloon Finder by FENVAVEL, LLC");
            }
            set
            {
                // Stores only the first 40 characters: a 45-character comment keeps characters 0
                // through 39, and shorter text is stored unchanged.
                if (value.Length > 40) value = value.Substring(0, 40);
                setHKCU("Beacon Comment", value);
            }
        }

        public static string BeaconPath
        {
            get
            {
                return getHKCU("Beacon Path", "APRS");
            }
            set
            {
                setHKCU("Beacon Path", value);
            }
        }
        #endregion

        #region Designing and Debug Options

        public static bool ShowDebugOptions
        {
            get
            {
                return getHKCU("Show Debug Options", false);
            }
            set
            {
                setHKCU("Show Debug Options", value);
            }
        }



        #endregion

        #region Auto-Start Settings
        /// <summary>
        /// Each auto-start flag defaults to false, so nothing starts on its own until the user
        /// turns it on.
        /// </summary>
        public static bool APRSTelnetAutoStart
        {
            get
            {
                return getHKCU("APRS Server Auto Start", false);

            }
            set
            {
                setHKCU("APRS Server Auto Start", value);
            }
        }

        public static bool CommTNCAutoStart
        {
            get
            {
                return getHKCU("commTNC Auto Start", false);
            }
            set
            {
                setHKCU("commTNC Auto Start", value);
            }
        }
        public static bool CommGPSAutoStart
        {
            get
            {
                return getHKCU("commGPS Auto Start", false);
            }
            set
            {
                setHKCU("commGPS Auto Start", value);
            }
        }
        #endregion

        #region Window Settings
        public static bool AskBeforeExiting
        {
            get
            {
                return getHKCU("Ask Before Exiting", true);
            }
            set
            {
                setHKCU("Ask Before Exiting", value);

            }
        }

        public static bool SoundOnUpdate
        {
            get
            {
                return getHKCU("Sound on Update", true);
            }
            set
            {
                setHKCU("Sound on Update", value);
            }
        }

        public static int MinSecondsBetweenSounds
        {
            get
            {
                return getHKCU("Min Seconds Between Sounds", 25);
            }
            set
            {
                setHKCU("Min Seconds Between Sounds", value);
            }
        }

        public static int MinutesBetweenAnnunciate
        {
            get
            {
                // The value name is spelled "Annunicate" in both getter and setter, and both must
                // match the stored name exactly. Changing the spelling in only one place would
                // split reads and writes across two different values.
                return getHKCU("Minutes Between Annunicate", 5);
            }
            set
            {
                setHKCU("Minutes Between Annunicate", value);
            }
        }

        public static bool SoundOnBurst
        {
            get
            {
                return getHKCU("Sound on Burst", true);
            }
            set
            {
                setHKCU("Sound on Burst", value);
            }
        }

        public static bool PlotNontrackedStations
        {
            get
            {
                return getHKCU("Plot Nontracked Stations", true);
            }
            set
            {
                setHKCU("Plot Nontracked Stations", value);
            }
        }

        public static int PlotRadius
        {
            get
            {
                return getHKCU("Plot Radius", 250);
            }
            set
            {
                setHKCU("Plot Radius", value);
            }
        }

        public static bool PlotIgnoreNoise
        {
            get
            {
                return getHKCU("Plot Ignore Noise", true);
            }
            set
            {
                setHKCU("Plot Ignore Noise", value);
            }
        }
        #endregion

        #region Tracked Stations Collection
        public static bool TrackedStationsReloadOnStart
        {
            get
            {
                return getHKCU("Tracked Stations Reload On Start", true);
            }
            set
            {
                setHKCU("Tracked Stations Reload On Start", value);

            }
        }
        /// <summary>
        /// Replaces the whole stored set of stations with the given list. Every existing callsign
        /// subkey is deleted first, then one subkey per station is written, so stations missing
        /// from the list are removed. Every element must be a TrackedStation, because the foreach
        /// casts each one.
        /// </summary>
        public static void setTrackedStations(ArrayList alTracked)
        {
            // Opened read-only because this key is only used to list its subkey names. The
            // deletions and creations go through Registry.CurrentUser with full paths.
            RegistryKey k = Registry.CurrentUser.OpenSubKey(REG_BASE_PATH + "Tracked", false);

            if (k == null) k = Registry.CurrentUser.CreateSubKey(REG_BASE_PATH + "Tracked");

            // Deleting every child first makes the stored set match the list exactly, and an empty
            // list leaves no stations at all.
            foreach (string strCallsign in k.GetSubKeyNames())
                Registry.CurrentUser.DeleteSubKeyTree(REG_BASE_PATH + "Tracked\\" + strCallsign);

            foreach (TrackedStation oTrackedStation in alTracked)
            {

                // Create Callsign
                RegistryKey tsk;
                tsk = Registry.CurrentUser.CreateSubKey(REG_BASE_PATH + "Tracked\\" + oTrackedStation.Callsign);
                // PrimaryTracked is written only for a station marked primary. If several are
                // marked, the last one in the list wins; if none is, the previously stored value
                // is left as it was.
                if (oTrackedStation.IsPrimary) PrimaryTracked = oTrackedStation.Callsign;
                // getTrackedStations reads these fields back as strings and converts them with
                // Convert.ToSingle, so the stored text must convert that way.
                tsk.SetValue("Ascent Rate", oTrackedStation.AscentRate);
                tsk.SetValue("Burst Altitude", oTrackedStation.BurstAltitude);
                tsk.SetValue("Ground Altitude", oTrackedStation.GroundAltitude);
                // Stored as "1" or "0", the same convention setHKCU uses for booleans. It is read
                // back as true for any text other than "0".
                tsk.SetValue("Is Balloon", oTrackedStation.IsBalloon ? "1" : "0");
                tsk.SetValue("Terminal Descent Rate", oTrackedStation.TerminalDescentRate);
                // Each station subkey is closed right after its values are written, so no handles
                // build up across a long list.
                tsk.Close();
                // End Create Callsign

            }
            k.Close();
        }
        /// <summary>
        /// Builds a new list with one TrackedStation per subkey under Tracked. When that subkey
        /// does not exist, it is created and an empty list is returned, so callers get an empty
        /// list rather than null.
        /// </summary>
        public static ArrayList getTrackedStations()
        {
            string strCallsign;
            TrackedStation oTrackedStation;
            ArrayList arryTrackedStations = new ArrayList();

            RegistryKey k = Registry.CurrentUser.OpenSubKey(REG_BASE_PATH + "Tracked", false);

            if (k == null)
            {
                k = Registry.CurrentUser.CreateSubKey(REG_BASE_PATH + "Tracked");
                k.Close();
                return arryTrackedStations;
            }

            foreach (string strCS in k.GetSubKeyNames())
            {
                // Callsigns are upper case throughout, but Mono's registry gives key names back
                // in lower case.
                strCallsign = strCS.ToUpper();
                oTrackedStation = new TrackedStation(strCallsign);
                // PrimaryTracked is read from the registry on every pass and compared with the
                // upper-cased name. A primary callsign stored in upper case therefore matches
                // whatever case the key name comes back in.
                oTrackedStation.IsPrimary = (strCallsign == PrimaryTracked);
                // Lookups use the key name as listed, strCS, not the upper-cased callsign, so the
                // path matches the subkey that exists. A missing value is written as "0" and
                // converts to 0.
                oTrackedStation.AscentRate = Convert.ToSingle(getHKCUSubPath("Tracked\\" + strCS, "Ascent Rate", "0"));
                oTrackedStation.BurstAltitude = Convert.ToSingle(getHKCUSubPath("Tracked\\" + strCS, "Burst Altitude", "0"));
                oTrackedStation.GroundAltitude = Convert.ToSingle(getHKCUSubPath("Tracked\\" + strCS, "Ground Altitude", "0"));
                // Any stored text other than "0" marks the station as a balloon.
                oTrackedStation.IsBalloon = (getHKCUSubPath("Tracked\\" + strCS, "Is Balloon", "0") != "0");
                oTrackedStation.TerminalDescentRate = Convert.ToSingle(getHKCUSubPath("Tracked\\" + strCS, "Terminal Descent Rate", "0"));
                arryTrackedStations.Add(oTrackedStation);
            }
            k.Close();

            return arryTrackedStations;
        }

        /// <summary>
        /// The callsign of the primary tracked station. The empty default matches no station, so
        /// getTrackedStations marks none as primary.
        /// </summary>
        public static string PrimaryTracked
        {
            get
            {
                return getHKCU("Tracked Primary", "");
            }
            set
            {
                setHKCU("Tracked Primary", value);

            }
        }
        #endregion

        #region Miscellaneous Settings
        public static bool KeepComputerAwake
        {
            get
            {
                return getHKCU("Keep Computer Awake", false);
            }
            set
            {
                setHKCU("Keep Computer Awake", value);

            }
        }
        #endregion

        #region MyStation Settings
        public static string MyStationCallsign
        {
            get
            {
                return getHKCU("MyStation Callsign", "N0NE");
            }
            set
            {
                setHKCU("MyStation Callsign", value);

            }
        }

        public static string MyStationPath
        {
            get
            {
                return getHKCU("MyStation Path", "WIDE2-1");
            }
            set
            {
                setHKCU("MyStation Path", value);

            }
        }
        public static bool MyStationIsStationary
        {
            get
            {
                return getHKCU("MyStation Is Stationary", true);
            }
            set
            {
                setHKCU("MyStation Is Stationary", value);

            }
        }
        /// <summary>
        /// Latitude and longitude are kept as text and are not parsed or range-checked here;
        /// callers must convert them.
        /// </summary>
        public static string MyStationLatitude
        {
            get
            {
                return getHKCU("MyStation Latitude", "39.8333");
            }
            set
            {
                setHKCU("MyStation Latitude", value);
            }
        }
        public static string MyStationLongitude
        {
            get
            {
                return getHKCU("MyStation Longitude", "-98.5833");
            }
            set
            {
                setHKCU("MyStation Longitude", value);
            }
        }
        public static int MyStationAltitude
        {
            get
            {
                return getHKCU("MyStation Altitude", 457);
            }
            set
            {
                setHKCU("MyStation Altitude", value);
            }
        }

        /// <summary>
        /// Symbol values are stored and returned as plain text, and nothing here checks them.
        /// </summary>
        public static string MyStationSymbolStationary
        {
            get
            {
                return getHKCU("MyStation Symbol Stationary", "6c");
            }
            set
            {
                setHKCU("MyStation Symbol Stationary", value);
            }
        }

        public static string MyStationSymbolGPS
        {
            get
            {
                return getHKCU("MyStation Symbol GPS", "49");
            }
            set
            {
                setHKCU("MyStation Symbol GPS", value);
            }
        }
        #endregion

        #region Prediction Settings stored in the registry (deprecated)

        // AdHoc Predictions are used to execute quick adhoc predictions from the main window
        // without needing to have a tracked predictions.  
        public static string AdHocPredictName
        {
            get
            {
                return getHKCU("AdHoc Prediction Name", "Ad-Hoc");
            }
            set
            {
                setHKCU("AdHoc Prediction Name", value);
            }
        }

        public static string AdHocPredictLatitude
        {
            get
            {
                return getHKCU("AdHoc Prediction Latitude", "38.00");
            }
            set
            {
                setHKCU("AdHoc Prediction Latitude", value);
            }
        }

        public static string AdHocPredictLongitude
        {
            get
            {
                return getHKCU("AdHoc Prediction Longitude", "-97.00");
            }
            set
            {
                setHKCU("AdHoc Prediction Longitude", value);
            }
        }

        /// <summary>
        /// Reads the text and parses it with Convert.ToDateTime, falling back to the current local
        /// time if parsing fails. The default passed in is the text of DateTime.Now, and getHKCU
        /// stores a missing default, so the first read saves that moment. Later reads return the
        /// saved time, not a fresh now.
        /// </summary>
        public static DateTime AdHocPredictLaunchDateTime
        {
            get
            {
                DateTime dt = DateTime.Now;
                try
                {
                    dt = Convert.ToDateTime(getHKCU("AdHoc Prediction Launch DateTime", DateTime.Now.ToString()));
                }
                catch (Exception)
                {
                    // Some sort of problem with settings, so just set it to Now, local time.
                    dt = DateTime.Now;
                }
                return dt;
            }
            set
            {
                // Written with DateTime.ToString, which follows the current culture and drops
                // fractions of a second. For example, 10:15:30.750 comes back as 10:15:30.
                setHKCU("AdHoc Prediction Launch DateTime", value.ToString());
            }
        }
        /// <summary>
        /// The ad-hoc numeric settings are kept as text, and the caller does any parsing.
        /// </summary>
        public static string AdHocPredictAltitude
        {
            get
            {
                return getHKCU("AdHoc Prediction Altitude", "450");
            }
            set
            {
                setHKCU("AdHoc Prediction Altitude", value);
            }
        }
        public static string AdHocPredictGroundAltitude
        {
            get
            {
                return getHKCU("AdHoc Prediction Ground Altitude", "450");
            }
            set
            {
                setHKCU("AdHoc Prediction Ground Altitude", value);
            }
        }

        public static string AdHocPredictPhase
        {
            get
            {
                return getHKCU("AdHoc Prediction Phase", "Ascending");
            }
            set
            {
                setHKCU("AdHoc Prediction Phase", value);
            }
        }
        public static string AdHocPredictAscentRate
        {
            get
            {
                return getHKCU("AdHoc Prediction Ascent Rate", "400");
            }
            set
            {
                setHKCU("AdHoc Prediction Ascent Rate", value);
            }
        }
        public static string AdHocPredictDescentRate
        {
            get
            {
                return getHKCU("AdHoc Prediction Descent Rate", "420");
            }
            set
            {
                setHKCU("AdHoc Prediction Descent Rate", value);
            }
        }
        public static string AdHocPredictBurstAltitude
        {
            get
            {
                return getHKCU("AdHoc Prediction Burst Altitude", "33000");
            }
            set
            {
                setHKCU("AdHoc Prediction Burst Altitude", value);
            }
        }
        public static bool AdHocUseEnglishUnits
        {
            get
            {
                return getHKCU("AdHoc Prediction Use English Units", false);
            }
            set
            {
                setHKCU("AdHoc Prediction Use English Units", value);
            }
        }
        #endregion

        #region Registry Reading and Writing

        /// <summary>
        /// Ends with a backslash so that subkey names such as "Tracked" or "Tracked\\CALL" can be
        /// appended directly.
        /// </summary>
        private static string REG_BASE_PATH = "SOFTWARE\\Custom Digital Services\\Balloon Finder\\";

        /// <summary>
        /// Opens the base key writable, creating it if it is absent, stores the value as a string
        /// and closes the key. Every setter ends up here, either directly or through the int and
        /// bool overloads.
        /// </summary>
        private static void setHKCU(string strName, string strValue)
        {
            RegistryKey k = Registry.CurrentUser.OpenSubKey(REG_BASE_PATH, true);
            if (k == null) k = Registry.CurrentUser.CreateSubKey(REG_BASE_PATH);
            k.SetValue(strName, strValue);
            k.Close();
        }
        private static void setHKCU(string strName, int iValue)
        {
            // The integer is stored as decimal text, so 9600 becomes "9600".
            setHKCU(strName, iValue.ToString());
        }
        private static void setHKCU(string strName, bool bValue)
        {
            // True is stored as "1" and false as "0", which is the form the bool getHKCU overload
            // expects.
            if (bValue)
                setHKCU(strName, "1");
            else
                setHKCU(strName, "0");
        }

        /// <summary>
        /// Uses the same read-or-store-default logic as getHKCU(string, string), but under
        /// REG_BASE_PATH plus the given subpath, which serves the per-station values under Tracked.
        /// A missing value is written back as the default before it is returned.
        /// </summary>
        private static string getHKCUSubPath(string strSubPath, string strName, string strDefaultValue)
        {

            string strValue = null;

            RegistryKey k = Registry.CurrentUser.OpenSubKey(REG_BASE_PATH + strSubPath, false);

            if (k == null)
            {
                try
                {
                    k = Registry.CurrentUser.CreateSubKey(REG_BASE_PATH + strSubPath);
                }
                catch (Exception)
                {
                    MessageBox.Show("Can't create registry key: " + strSubPath, "Balloon Finder", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            try
            {
                // The cast expects a string value, and the tracked-station reader relies on its
                // values being stored as text.
                strValue = (string)k.GetValue(strName);
                k.Close();
            }
            catch (Exception)
            {
                MessageBox.Show("Can't read registry key: " + REG_BASE_PATH + strSubPath + strName, "Balloon Finder", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // A stored value is returned as it is; only a missing one goes on to have the default
            // written.
            if (strValue != null) return strValue;

            // The key is reopened writable because the one above was opened read-only and then
            // closed.
            k = Registry.CurrentUser.OpenSubKey(REG_BASE_PATH + strSubPath, true);
            k.SetValue(strName, strDefaultValue);
            k.Close();

            return strDefaultValue;
        }

        /// <summary>
        /// The base reader that every property getter uses. It opens the base key read-only and
        /// creates it if absent. It returns the stored string if there is one; otherwise it stores
        /// the default and returns it.
        /// </summary>
        private static string getHKCU(string strName, string strDefaultValue)
        {

            string strValue = null;

            RegistryKey k = Registry.CurrentUser.OpenSubKey(REG_BASE_PATH, false);

            if (k == null)
            {
                try
                {
                    k = Registry.CurrentUser.CreateSubKey(REG_BASE_PATH);
                }
                catch (Exception)
                {
                    MessageBox.Show("Can't create registry key: " + REG_BASE_PATH + strName, "Balloon Finder", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            try
            {
                strValue = (string)k.GetValue(strName);
                k.Close();
            }
            catch (Exception)
            {
                MessageBox.Show("Can't read registry key: " + REG_BASE_PATH + strName, "Balloon Finder", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Returning early keeps stored values, including empty strings, from being overwritten
            // by the default.
            if (strValue != null) return strValue;

            // The key is reopened writable to store the default, since the earlier handle was
            // read-only and is already closed.
            k = Registry.CurrentUser.OpenSubKey(REG_BASE_PATH, true);
            k.SetValue(strName, strDefaultValue);
            k.Close();

            return strDefaultValue;
        }
        /// <summary>
        /// Integer settings are stored as decimal text and read back through Convert.ToInt32. A
        /// stored value must parse as a whole number, or the conversion throws to the caller. For
        /// example, "57600" reads back as 57600, while "12.5" throws.
        /// </summary>
        private static int getHKCU(string strName, int iDefaultValue)
        {
            return Convert.ToInt32(getHKCU(strName, iDefaultValue.ToString()));
        }
        /// <summary>
        /// The default becomes "1" for true or "0" for false before the string reader is called. So
        /// a missing value is stored in the same form that setHKCU writes.
        /// </summary>
        private static bool getHKCU(string strName, bool bDefaultValue)
        {
            string strDefaultValue = "0";
            if (bDefaultValue) strDefaultValue = "1";
            // Only the exact text "0" reads as false; "1" or any other stored text reads as true.
            return getHKCU(strName, strDefaultValue) != "0";
        }

        #endregion



    }
}
