/*
 * Runs the main window of a balloon-tracking station: a GMap.NET map with four marker overlays,
 * plus three links to an APRS-IS TCP socket, a TNC serial port and a GPS serial port. Bytes from
 * the socket and the GPS are reduced to printable ASCII, split into newline-ended lines and passed
 * to Program.Stations or Program.MyStation, while TNC bytes go raw to Program.oTNC. A 500 ms map
 * timer drives most of the work: it parses pending station lines, redraws stations whose
 * UpdatedPosition flag is set, purges stale or distant ones, retries the APRS-IS logon, gates
 * packets to APRS-IS and drops an idle socket. A separate one-minute timer counts down to the next
 * position beacon over RF and/or APRS-IS. Receive callbacks run off the UI thread and share
 * m_bTelnetOpen, the receive buffers and _lastTelnetReceived with the timer code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.IO.Ports;
using System.Windows.Forms;
using System.Diagnostics;

namespace Balloon_Finder
{
	/// <summary>
	/// Form that owns the map, the serial ports, the socket and all menu handlers; the other forms
	/// it opens are shown from here and read Settings and Program state themselves.
	/// </summary>
	public class frmMain
	: System.Windows.Forms.Form
	{
		/// <summary>
		/// Gates every send in DispatchMessage. It is set as soon as a connect is started and
		/// cleared on disconnect, on a failed send or when the next receive cannot be armed.
		/// </summary>
		private bool m_bTelnetOpen = false;
		/// <summary>
		/// Built from the first address DNS returns and the configured port.
		/// </summary>
		private IPEndPoint iep;
		private AsyncCallback callbackProc;
		private Socket m_sockTelnet;
		private ArrayList m_ListOptions = new ArrayList();
		/// <summary>
		/// Receive buffer reused by every BeginReceive. Only one receive is outstanding at a time,
		/// because the next one is armed only after the previous bytes have been copied out.
		/// </summary>
		private byte[] m_byBuff = new byte[32767];
		/// <summary>
		/// Holds APRS-IS text not yet ended by a newline, so a line split across two receives is
		/// joined before it is parsed.
		/// </summary>
		private string m_strOutputBuffer = "";
		/// <summary>
		/// Starts a day in the past; it is refreshed at connect and on every receive callback, and
		/// the map timer drops the link once it is more than 120 s old.
		/// </summary>
		private DateTime _lastTelnetReceived = DateTime.Today.AddDays(-1);
		/// <summary>
		/// Same carry-over buffer as m_strOutputBuffer, but for GPS sentences.
		/// </summary>
		private string m_strGPSInputBuffer = "";
		/// <summary>
		/// Time of the last ping or burst sound; the constructor sets it to a fixed past date so
		/// the first update after start is not throttled.
		/// </summary>
		private DateTime m_dtLastUpdateSound;
		/// <summary>
		/// Time of the last spoken position, used with Settings.MinutesBetweenAnnunciate; it also
		/// starts at a fixed past date.
		/// </summary>
		private DateTime _LastAnnunciate;
		/// <summary>
		/// Remaining logon attempts. ConnectToTelnet sets 5, each map tick tries once, success sets
		/// 0 and a failure subtracts one; reaching 0 disconnects.
		/// </summary>
		private int _SendTelnetLogon=0;
		/// <summary>
		/// Map ticks left until the next cleanup pass. It counts down once per tick and the pass
		/// runs at zero or below, so a value of 10 gives a pass on every 11th tick.
		/// </summary>
		private int m_cleanupMapCounter = 0;
		/// <summary>
		/// Minutes left until the next beacon. Starting at 0 makes the first send-position tick,
		/// one minute after start, beacon at once.
		/// </summary>
		private int _MinsUntilBeacon = 0;
		private LatLonPoint _CurrentMapMouseOverPoint = new LatLonPoint(0.0,0.0);
		/// <summary>
		/// Created in frmMain_Load, so audio calls made before Load has run would find it null.
		/// </summary>
		private Voice _Voice;
		/// <summary>
		/// Shown in the constructor and closed at the end of frmMain_Load; status text is pushed to
		/// it while ports open.
		/// </summary>
		private frmSplash fSplash;

        private System.IO.Ports.SerialPort commTNC;
        private StatusStrip statusStrip1;
        private System.Windows.Forms.Timer timerSendPosition;
        private System.IO.Ports.SerialPort commGPS;
        private ToolStripStatusLabel statusLatLon;
        private ToolStripStatusLabel statusGPS;
        private ToolStripStatusLabel statusTNC;
        private ToolStripStatusLabel statusTelnet;
        private OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Timer timerMapUpdate;
        /// <summary>
        /// Sprite sheet loaded from Media\symbols.png; GetAPRSIcon cuts 64x64 cells out of it. It
        /// stays null if loading fails.
        /// </summary>
        private Bitmap m_Sprites;
        /// <summary>
        /// Each group of markers has its own overlay, so one group can be cleared and redrawn
        /// without touching the others; all four are added to gMap1 in frmMain_Load.
        /// </summary>
        private GMap.NET.WindowsForms.GMapOverlay m_OverlayMe = new GMap.NET.WindowsForms.GMapOverlay("me");
        private GMap.NET.WindowsForms.GMapOverlay m_OverlayPrediction = new GMap.NET.WindowsForms.GMapOverlay("prediction");
        private GMap.NET.WindowsForms.GMapOverlay m_OverlayStations = new GMap.NET.WindowsForms.GMapOverlay("stations");
        private GMap.NET.WindowsForms.GMapOverlay m_OverlayPrimary = new GMap.NET.WindowsForms.GMapOverlay("primary");
        private ToolStripStatusLabel statusPrimaryTrackedCallsign;
        private ToolStripStatusLabel statusPrimaryTrackedAltitude;
        private ToolStripStatusLabel statusPrimaryTrackedCourseSpeed;
        private ToolStripStatusLabel statusPrimaryTrackedVerticalSpeed;
        private ToolStripStatusLabel statusSpacer1;
        private ToolStripStatusLabel statusZoomLevel;
        private ToolStripStatusLabel statusSecSinceLastHeard;
        private GMap.NET.WindowsForms.GMapControl gMap1;
        private MenuStrip menuStrip2;
        private ToolStripMenuItem zoomInToolStripMenuItem;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem mnuFile;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem mnuFileExit;
        private ToolStripMenuItem mnuView;
        private ToolStripMenuItem mnuViewErrorLog;
        private ToolStripMenuItem mnuViewTrackedBalloonLog;
        private ToolStripMenuItem mnuViewSeeAllLogs;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem mnuStations;
        private ToolStripMenuItem mnuStationsTracking;
        private ToolStripMenuItem mnuMaps;
        private ToolStripMenuItem mnuMapsDownloadMaps;
        private ToolStripMenuItem mnuPredictions;
        private ToolStripMenuItem mnuPredictionsImportWindsAloft;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem mnuPredictionsAdHocPrediction;
        private ToolStripMenuItem mnuTools;
        private ToolStripMenuItem mnuToolsOpenGPSPort;
        private ToolStripMenuItem mnuToolsOpenTNCPort;
        private ToolStripMenuItem mnuToolsOpenAPRSISPort;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem mnuToolsResetTNC;
        private ToolStripMenuItem mnuToolsResetHasBurst;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem mnuToolsOptions;
        private ToolStripMenuItem mnuDebug;
        private ToolStripMenuItem mnuHelp;
        private ToolStripMenuItem mnuHelpContents;
        private ToolStripMenuItem mnuHelpAbout;
        private ToolStripMenuItem zoomOutToolStripMenuItem;
        private ToolStripMenuItem panToToolStripMenuItem;
        private ToolStripMenuItem panToMeToolStripMenuItem;
        private ToolStripMenuItem panToBalloonToolStripMenuItem;
        private ToolStripMenuItem panToLandingPredictionToolStripMenuItem;
        private ToolStripMenuItem communicationsToolStripMenuItem;
        private ToolStripMenuItem communicationsTNCToolStripMenuItem1;
        private ToolStripMenuItem communicationsGPSToolStripMenuItem;
        private ToolStripMenuItem communicationsAPRSISToolStripMenuItem;
        private ToolStripMenuItem trackingToolStripMenuItem1;
        private ToolStripMenuItem consolesToolStripMenuItem;
        private ToolStripMenuItem flightTrackingToolStripMenuItem2;
        private ToolStripMenuItem flightInformationToolStripMenuItem;
        private ToolStripMenuItem consoleTNCToolStripMenuItem;
        private ToolStripMenuItem consoleAPRSISToolStripMenuItem;
        private ToolStripMenuItem mnuDebugDebugWindow;
        private ToolStripMenuItem mnuViewTNCConsole;
        private ToolStripMenuItem mnuViewAPRSISConsole;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem mnuViewFlightStatistics;
        private ToolStripMenuItem mnuAnnunciate;
        private ToolStripMenuItem tESTToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem keepComputerAwakeToolStripMenuItem;
        private ToolStripMenuItem windsToolStripMenuItem;
        private ToolStripMenuItem configurationToolStripMenuItem;
        private ToolStripMenuItem adHocToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem mnuStationsMyStationSendPositionNow;
        private ToolStripMenuItem visualizeWindsAloftToolStripMenuItem;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent runs first, so the map settings below override the designer values
        /// (its MinZoom and MaxZoom of 2 and Zoom of 0).
        /// </summary>
        public frmMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//more initializes
			m_dtLastUpdateSound = new DateTime(2009, 1, 1);
			_LastAnnunciate = new DateTime(2009, 1, 1);

			//new GMaps API, we are not using the viewer control - below lines resolve errors. The viewer control version is not using the new API.
			Program.mapViewerVersion = "GMap.net";
			
			// GMap.NET settings
            gMap1.MapProvider = GMap.NET.MapProviders.GMapProviders.OpenStreetMap;
            // Map tiles are cached under the all-users profile folder, shared by every user of the
            // machine.
            gMap1.CacheLocation = Environment.GetEnvironmentVariable("AllUsersProfile") + "\\Balloon Finder\\Cache\\";
 			// Map start position; frmMain_Load pans to my station's stored position afterwards.
 			// Zoom is allowed from 0 to 18 and starts at 9.
 			gMap1.Position = new GMap.NET.PointLatLng(38, -97);
			gMap1.MinZoom = 0;
			gMap1.MaxZoom = 18;
			gMap1.Zoom = 9;
  			
			//start up error logging, log is trimmed to 90 days.
			Program.ErrorLog.WriteInfo("Balloon Finder Version " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + " started.");
			Program.ErrorLog.CleanOlderThan(90);
			Program.ErrorLog.WriteInfo("Cleaned log files older than 90 days.");
			
			//show the opening splash
			fSplash = new frmSplash();
			fSplash.Show();
			fSplash.Refresh();
			fSplash.setStatus("Verifying maps installed.");
			
			//set the map cleanup to happen on the first runloop
			m_cleanupMapCounter = Settings.MapPurgeFrequency;
			
			//Load the icons
			string symbolsFile = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "Media", "symbols.png");
			// The existence test only logs. Image.FromFile still runs and throws on a missing
			// file, so that case ends in the catch as well, logging twice and showing the message
			// box; m_Sprites is left null.
			try
			{
				if (!System.IO.File.Exists(symbolsFile))
				{
					Program.ErrorLog.WriteError("The file " + symbolsFile + " was not found.  Please make sure it is present and try again.");
				}
				m_Sprites = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(symbolsFile);
			}
			catch
			{
				Program.ErrorLog.WriteError("The file " + symbolsFile + " caused an exception while loading.  Please make sure it is present and try again.");
				MessageBox.Show("The file " + symbolsFile + " caused an exception while loading.  Please make sure it is present and try again.", "Missing File");
			}

            //check if maps exist
            if (Program.oMapsDownloader.checkBaseMapsExist())
            {
                // The launch text and the two-second pause happen only when checkBaseMapsExist
                // returns true; otherwise the constructor ends without the pause.
                fSplash.setStatus("Launching Balloon Finder...");
                Program.ErrorLog.WriteInfo("Launching Balloon Finder.");
                // Blocks the UI thread for 2000 ms while the splash stays on screen.
                System.Threading.Thread.Sleep(2000);
            }
		}

		/// <summary>
		/// Plays the audio cues for the primary tracked station; the map timer calls it right after
		/// that station is redrawn. Pings are throttled by Settings.MinSecondsBetweenSounds, spoken
		/// positions by Settings.MinutesBetweenAnnunciate, and a pending burst sound skips the ping
		/// throttle. For example, with a 10 s gap and the last sound 7 s ago, nothing plays unless
		/// a burst is pending.
		/// </summary>
		private void DoAudioUpdateForPrimary(Station S)
		{
			// All three conditions must hold, so turning SoundOnUpdate off silences the pings and
			// the spoken positions together.
			if ((Settings.SoundOnUpdate == true) && (S.IsPrimaryTracked == true) && (S.UpdatedPosition == true))
			{
				bool bPingStation = false;
				bool bAnnunciate = false;
				
				DateTime dtCurrent = System.DateTime.Now;
				TimeSpan tsUpdate = dtCurrent.Subtract(m_dtLastUpdateSound);
				TimeSpan tsAnnunciate = dtCurrent.Subtract(_LastAnnunciate);
				// The whole span counts, days included, so the first update after start pings.
				if (Math.Abs(tsUpdate.TotalSeconds) > Settings.MinSecondsBetweenSounds)
				{
					bPingStation = true;
				}
				// The setting is in minutes and is compared in seconds: 5 becomes 300 s. A value
				// of 0 turns automatic announcements off entirely.
				if (Settings.MinutesBetweenAnnunciate != 0 && Math.Abs(tsAnnunciate.TotalSeconds) > Settings.MinutesBetweenAnnunciate*60)
				{
					bAnnunciate = true;
				}

				// IsBalloon only decides whether the throttle is skipped; once a ping is due, the
				// branch below picks the burst sound from the two burst flags alone.
				if ((S.IsBalloon == true) && (S.BurstSoundSent == false) && (S.PerceivedBurst == true))
				{
					//burst sounds are immediate
					bPingStation = true;
				}
				
				if (bPingStation)
				{
					if ((S.BurstSoundSent == false) && (S.PerceivedBurst == true))
					{
						_Voice.sayBurst();
						// Marking the burst as said makes every later ping for this station an
						// ordinary ping.
						S.BurstSoundSent = true;
					}
					else
					{
						_Voice.sayPing();
					}					
					// The time is refreshed after a burst sound as well, so the next ordinary ping
					// waits the full gap.
					m_dtLastUpdateSound = System.DateTime.Now;
				}
				
				if (bAnnunciate)
				{
					// Speed is cut to a whole number before it is spoken; altitude is passed as
					// stored.
					_Voice.sayPosition(S.Altitude,S.CourseCardinal,(int)S.Speed,Settings.UseMetricUnits);
					_LastAnnunciate = System.DateTime.Now;
				}				
			}
		}

		/// <summary>
		/// Runs every 500 ms on the UI thread. The order is: parse pending lines, redraw my
		/// station, run the cleanup pass when due, redraw flagged stations and gate their packets,
		/// remove collected stations, retry the logon, downgrade the GPS status and drop an idle
		/// APRS-IS link. Any exception is rethrown to the caller.
		/// </summary>
		private void timerMapUpdate_Tick(object sender, System.EventArgs e)
		{
			// Stations to drop are collected here and removed only after both loops over
			// Program.Stations have finished.
			ArrayList StationsToRemove = new ArrayList();

			//parse in new lines recieved from Telnet
			Program.Stations.parseLines();

			try
			{
				
				//if we have a position update in MyStation then upate it on the map
				if (Program.MyStation.UpdatedPosition)
				{
					// PlotMyStation clears and rebuilds the whole "me" overlay each time it is
					// called.
					PlotMyStation();
				}

				// Cleanup pass. It marks every non-primary, non-ad-hoc station for redraw because
				// the stations overlay is cleared at the end of the pass. The logged count is
				// taken before StationsToRemove is applied, so it still includes expired stations.
				if (m_cleanupMapCounter <= 0)
				{
					//do a cleanup run

					//start off with a closer look at all the stations
					//remove those that have expired
					DateTime dtNow;
					TimeSpan tsResult;
					dtNow = System.DateTime.Now;

					foreach (Station LocalStation in Program.Stations)
					{

						// Age of the last position report, compared with
						// Settings.PurgeStationAfterSeconds below.
						tsResult = dtNow.Subtract(LocalStation.LastPositionUpdate);

						// Only stations that are not primary, not ad-hoc and not tracked can
						// expire. With a 600 s limit, a station last heard 601 s ago is queued for
						// removal, and one heard 599 s ago is flagged for redraw.
						if (LocalStation.IsPrimaryTracked == false && LocalStation.IsAdhocPrediction == false && LocalStation.IsTracked == false)
						{
							if (tsResult.TotalSeconds > Settings.PurgeStationAfterSeconds)
							{
								System.Console.WriteLine("Deleting station: " + LocalStation.Callsign);
								StationsToRemove.Add(LocalStation);
							}
							else
							{
								// The flag makes the plot loop below put this station back on the
								// overlay that is cleared at the end of this pass.
								LocalStation.UpdatedPosition = true;
							}
						}
						else if (LocalStation.IsPrimaryTracked == false && LocalStation.IsAdhocPrediction == false)
						{
							// Tracked stations are drawn on m_OverlayStations too, so they are
							// redrawn as well.
							LocalStation.UpdatedPosition = true;
						}
					}
					//reset
					m_cleanupMapCounter = Settings.MapPurgeFrequency;

					//log
					Program.ErrorLog.WriteInfo("Stations tracked before cleanup: " + Program.Stations.Count);

					//redo the stations on the map
					m_OverlayStations.Clear();					
				}
				else
				{
					// Not a cleanup tick; count down toward the next pass.
					m_cleanupMapCounter--;
				}
				//rest of the mapping takes place in this loop.
				foreach (Station LocalStation in Program.Stations)
				{
					// Runs on every tick for the primary station, whether or not it moved. Over
					// 180 s the label turns red, over 75 s yellow, otherwise green; for example,
					// 100 s gives yellow. If more than one station were primary, the last one seen
					// would set the label.
					if (LocalStation.IsPrimaryTracked) {statusSecSinceLastHeard.Text = "Last Heard: " + LocalStation.SecondsSinceLastHeard.ToString("0") + " secs";
													   if (LocalStation.SecondsSinceLastHeard > 180) {statusSecSinceLastHeard.BackColor = Color.FromArgb(75, 255, 0, 0); }
													   else if (LocalStation.SecondsSinceLastHeard > 75) {statusSecSinceLastHeard.BackColor = Color.FromArgb(80, 255, 225, 122); }
													   else {statusSecSinceLastHeard.BackColor = Color.FromArgb(40, 0, 255, 0);} }
					// Only stations with a new position, or ones flagged by the cleanup pass, are
					// drawn.
					if (LocalStation.UpdatedPosition)
					{
						if (LocalStation.IsPrimaryTracked)
						{
							// The primary overlay holds only this station, so it is cleared and
							// rebuilt with track history and landing prediction.
							m_OverlayPrimary.Clear();
							PlotStation(LocalStation, ref m_OverlayPrimary, true, true, false);
							UpdateStatusBar(LocalStation);
							DoAudioUpdateForPrimary(LocalStation);
						}
						else if (LocalStation.IsAdhocPrediction)
						{
							// The ad-hoc prediction is drawn with its predicted path as well, on
							// its own overlay.
							m_OverlayPrediction.Clear();
							PlotStation(LocalStation, ref m_OverlayPrediction, false, true, true);
						} 
						else if (Settings.PlotNontrackedStations)
						{
							// This branch handles every other station, tracked or not. When
							// Settings.PlotNontrackedStations is off, none of them is drawn or
							// removed here. Within Settings.PlotRadius of my station a marker is
							// added or moved; the stations overlay is not cleared here, so
							// PlotStationOnMap finds and moves an existing marker by its ID.
							if (GeoMath.calcDistance(LocalStation.Latitude, LocalStation.Longitude, Program.MyStation.Latitude, Program.MyStation.Longitude) <= Settings.PlotRadius)
							{
								PlotStation(LocalStation, ref m_OverlayStations, false, false, false);
							}
							else
							{
								// Untracked stations beyond PlotRadius of my station are dropped
								// from the collection, not just hidden. Tracked ones are kept.
								if (LocalStation.IsTracked == false) StationsToRemove.Add(LocalStation);
							}
						}

						// Gating depends on the station's IsUpdateIgateable flag, which is cleared
						// below after one pass, and on a non-empty packet.
						string igateString = LocalStation.IgateablePacket;
						// A packet is gated once; a redraw of the same report sends nothing.
						if (igateString != "" && LocalStation.IsUpdateIgateable)
						{
							// iGateMode 1 forwards tracked stations only, 2 forwards every
							// station, and any other value forwards nothing.
							if ((Settings.iGateMode == 1 && LocalStation.IsTracked == true) || Settings.iGateMode == 2)
							{
								// A failed send marks the link closed, so DispatchMessage refuses
								// later sends until the next connect.
								if (DispatchMessage(igateString + "\r\n") == false)
								{
									m_bTelnetOpen = false;
								}
							}
						}
						// Clearing the flags stops the same position from being replotted,
						// announced and forwarded on every tick.
						LocalStation.UpdatedPosition = false;
						LocalStation.IsUpdateIgateable = false;
					}
				}

				//clean up the stations that have expired or are too far away
				foreach (Station LocalStation in StationsToRemove)
				{
					// Stations are removed here, after the enumeration is finished. Removing
					// inside the foreach over Program.Stations would invalidate the enumerator. A
					// station can be listed twice in StationsToRemove, once for expiry and once
					// for distance.
					Program.Stations.Remove(LocalStation);
				}

				//send telnet logon
				if (_SendTelnetLogon > 0)
				{
					// Builds the APRS-IS logon line with a leading and a trailing CR LF, as "user
					// CALL pass PASS" followed by " filter F" only when a filter is set.
					String strLogon = "\r\nuser " + Settings.APRSTelnetCallsign + " pass " + Settings.APRSTelnetPassword;
					if (Settings.APRSTelnetFilter != "")
					{
						strLogon += " filter " + Settings.APRSTelnetFilter;
					}

					strLogon += "\r\n";

					// Each tick makes one attempt, so the 5 attempts set at connect span about 2.5
					// s. DispatchMessage fails at once while m_bTelnetOpen is false, so a closed
					// link uses up the attempts quickly and then disconnects.
					if (DispatchMessage(strLogon))
					{
						_SendTelnetLogon = 0;
					}
					else
					{
						System.Console.WriteLine("Failed to log on... trying again...");
						_SendTelnetLogon--;

						if (_SendTelnetLogon == 0)
						{
							DisconnectFromTelnet();
						}
					}
				}

				//reduce the GPS fix level if appropriate
				if (Program.MyStation.SecondsSinceLastPositionUpdate > 30)
				{
					// Only a green GPS status drops to yellow after 30 s without a fix; red stays
					// red.
					if (statusGPS.BackColor == Color.Green)
					{
						statusGPS.BackColor = Color.Yellow;
					}
				}

				//recycle Telnet connection
				TimeSpan tsDisconnect = _lastTelnetReceived.Subtract(System.DateTime.Now);
				// The gap is negative because the last receive lies in the past, so each part is
				// made positive before summing. The Days part is not in the sum. For example, 2
				// min 5 s gives 5 + 120 = 125, which is over 120 and disconnects.
				if (Math.Abs(tsDisconnect.Seconds) + Math.Abs((tsDisconnect.Minutes * 60)) + Math.Abs((tsDisconnect.Hours * 3600)) > 120)
				{
					// The idle link is only closed here; nothing in this tick reconnects it.
					if (m_bTelnetOpen)
					{
						DisconnectFromTelnet();
					}
				}
			}
			catch
			{
				//this will be a problem when collections change while we are iterating
				//give it another shot on the next pass by bubbling up the exception
				throw;
			}
		}

		/// <summary>
		/// Finishes start-up after the form is built: creates the voice, adds the overlays, loads
		/// my station from Settings, reloads tracked stations, opens autostart links, applies the
		/// keep-awake setting and scales the side menu to the screen DPI.
		/// </summary>
		private void frmMain_Load(object sender, System.EventArgs e)
		{
            _Voice = new Voice();

            // All three link lamps start red and turn green only when their open succeeds.
            statusTNC.BackColor = Color.Red;
            statusGPS.BackColor = Color.Red;
            statusTelnet.BackColor = Color.Red;

            if (Settings.ShowDebugOptions == false)
            {
                mnuDebug.Visible = false;
                mnuDebugDebugWindow.Visible = false;
            }
            // The Maps menu is hidden whatever the settings say.
            mnuMaps.Visible = false;

            //add new GMaps.NET overlays
            gMap1.Overlays.Add(m_OverlayMe);
            gMap1.Overlays.Add(m_OverlayPrimary);
            gMap1.Overlays.Add(m_OverlayStations);
            gMap1.Overlays.Add(m_OverlayPrediction);

            //this needs to come after we have a map Control to reference so that the popupfunction will bind correctly
            fSplash.setStatus("Populating Station Information.");
			//grab settings for mystation
			Program.MyStation.Callsign = Settings.MyStationCallsign;
			// These conversions throw on text that doesn't parse; the position is stored with a
			// '.' decimal point. Altitude must fit in a 16-bit signed value.
			Program.MyStation.Latitude = Convert.ToDouble(Settings.MyStationLatitude, CultureInfo.InvariantCulture);
			Program.MyStation.Longitude = Convert.ToDouble(Settings.MyStationLongitude, CultureInfo.InvariantCulture);
			Program.MyStation.Altitude = Convert.ToInt16(Settings.MyStationAltitude);

			//grab setting for GPS pin
			Program.MyStation.SymbolNumber = Convert.ToInt16(Settings.MyStationSymbolGPS,16);

			//tell station collection not to plot noise packets
			Program.Stations.IgnoreNoise = Settings.PlotIgnoreNoise;
						
			//relaod the tracked stations
			if (Settings.TrackedStationsReloadOnStart == true)
			{
				// Tracked stations come from Settings first, then the primary is marked among
				// them.
				Program.Stations.ReloadTrackedList(Settings.getTrackedStations());
				Program.Stations.setPrimaryTracked(Settings.PrimaryTracked);
			}

			//start up any interfaces in autostart
			if (Settings.APRSTelnetAutoStart == true)
			{fSplash.setStatus("Connecting to iGate."); ConnectToTelnet();
			}
			
			if (Settings.CommTNCAutoStart == true)
			{fSplash.setStatus("Connecting to TNC."); openCloseTNC(true);}
			if (Settings.CommGPSAutoStart == true)
			{fSplash.setStatus("Connecting to GPS."); OpenCloseGPS();}

			// close the splash
			fSplash.Hide();
			fSplash.Close();

			//set up automatic computer sleeping
			if (Settings.KeepComputerAwake == true)
			{
				Program.ErrorLog.WriteInfo("Setting computer to stay awake.");
				PowerManagement.PreventSleep();
				keepComputerAwakeToolStripMenuItem.Checked = true;
			}
			else
			{
				PowerManagement.AllowSleep();
				keepComputerAwakeToolStripMenuItem.Checked = false;
			}

			//update the zoom controls
			statusZoomLevel.Text = "Z: " + gMap1.Zoom.ToString();

            // Left-drag pans the map; the centre cross is hidden and the map does not take focus
            // on hover.
            gMap1.DragButton = MouseButtons.Left;
            gMap1.ShowCenter = false;
            gMap1.DisableFocusOnMouseEnter = true;

            // Get the scaled font sizes
            float normalizedFontSize16 = GetNormalizedFontSize(16);
            // The 96-DPI sizes are scaled by GetNormalizedFontSize and truncated: at 144 DPI, 204
            // becomes 306 and 40 becomes 60.
            int normalizedFontSize204 = (int)GetNormalizedFontSize(204);
            int normalizedFontSize40 = (int)GetNormalizedFontSize(40);

            // Map Controls
            zoomInToolStripMenuItem.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            // The designer's 11.25-point font is replaced with a pixel-sized one scaled by DPI,
            // for example 16 px at 96 DPI and 20 px at 120 DPI.
            zoomInToolStripMenuItem.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            
            zoomOutToolStripMenuItem.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            zoomOutToolStripMenuItem.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            
            panToToolStripMenuItem.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            panToToolStripMenuItem.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            
            windsToolStripMenuItem.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            windsToolStripMenuItem.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            
            trackingToolStripMenuItem1.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            trackingToolStripMenuItem1.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            
            mnuAnnunciate.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            mnuAnnunciate.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);

            adHocToolStripMenuItem.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            adHocToolStripMenuItem.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            
            communicationsToolStripMenuItem.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            communicationsToolStripMenuItem.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            
            consolesToolStripMenuItem.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            consolesToolStripMenuItem.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            
            configurationToolStripMenuItem.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            configurationToolStripMenuItem.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);

            panToMeToolStripMenuItem.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            panToMeToolStripMenuItem.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);

            panToBalloonToolStripMenuItem.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            panToBalloonToolStripMenuItem.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            
            panToLandingPredictionToolStripMenuItem.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            panToLandingPredictionToolStripMenuItem.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            
            flightTrackingToolStripMenuItem2.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            flightTrackingToolStripMenuItem2.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            
            flightInformationToolStripMenuItem.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            flightInformationToolStripMenuItem.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            
            communicationsTNCToolStripMenuItem1.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            communicationsTNCToolStripMenuItem1.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            
            communicationsGPSToolStripMenuItem.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            communicationsGPSToolStripMenuItem.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            
            communicationsAPRSISToolStripMenuItem.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            communicationsAPRSISToolStripMenuItem.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            
            consoleTNCToolStripMenuItem.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            consoleTNCToolStripMenuItem.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            
            consoleAPRSISToolStripMenuItem.Size = new Size(normalizedFontSize204, normalizedFontSize40);
            consoleAPRSISToolStripMenuItem.Font = new Font("Segoe UI Semibold", normalizedFontSize16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            
            // Set the width of the controls menu strip
            menuStrip2.Width = normalizedFontSize204;

            // Centres on my station's stored position from Settings, since no GPS fix has been
            // parsed yet.
            panMapTo((int)CenterOn.Me);
        }
        /// <summary>
        /// Scales a size given for 96 DPI by the form's horizontal DPI: at 120 DPI, 16 becomes 16 *
        /// 1.25 = 20. The Graphics object is disposed after reading the DPI.
        /// </summary>
        public float GetNormalizedFontSize(float defaultFontSize)
        {
            using (Graphics graphics = CreateGraphics())
            {
                return defaultFontSize * (graphics.DpiX / 96f);
            }
        }
        /// <summary>
        /// Starts an APRS-IS connection: resolves the host, creates a non-blocking IPv4 TCP socket
        /// to the first resolved address and begins an asynchronous connect. ConnectCallback then
        /// arms the first receive, and OnRecievedData keeps re-arming it. The logon itself is sent
        /// later by the map timer.
        /// </summary>
        private void ConnectToTelnet()
		{
			Program.ErrorLog.WriteInfo("Attempting to connect to APRS-IS.");

			//get the IP from the host name provided in settings
			System.Net.IPAddress[] addresslist;
			System.Net.IPHostEntry hst; 
			try
			{
				// A failed lookup shows a message and returns before any link state changes.
				hst = System.Net.Dns.GetHostEntry(Settings.APRSTelnetServer);
				addresslist = hst.AddressList;
			}
			catch (Exception e)
			{
				Program.ErrorLog.WriteWarning("There was an error resolving the IP address for host " + Settings.APRSTelnetServer + ".\r\n\r\n" + e.Message);
				MessageBox.Show("There was an error resolving the IP address for host " + Settings.APRSTelnetServer + ".\r\n\r\n" + e.Message, "Couldn't connect to host");
				return;
			}

			//create a new socket
			try
			{
				m_sockTelnet = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				iep = new IPEndPoint(addresslist[0], Settings.APRSTelnetPort);
				m_sockTelnet.Blocking = false;
				callbackProc = new AsyncCallback(ConnectCallback);
				// BeginConnect returns at once; the result arrives in ConnectCallback on a
				// thread-pool thread.
				m_sockTelnet.BeginConnect(iep, callbackProc, m_sockTelnet);
				System.Console.WriteLine("Done Trying to connect");
			}
			catch (Exception e2)
			{
				// Socket errors here are only logged and leave the link marked closed.
				Program.ErrorLog.WriteError("Problem connecting to APRS-IS. " + e2.Message);
				return;
			}

			// These flags are set as soon as the connect is started, not when it completes. The
			// logon retries on the map timer run against this state, and the idle time counts
			// from now.
			_lastTelnetReceived = System.DateTime.Now;
			m_bTelnetOpen = true;
			statusTelnet.BackColor = Color.Green;
			mnuToolsOpenAPRSISPort.Checked = true;
			communicationsAPRSISToolStripMenuItem.Checked = true;

			// This runs before the asynchronous connect has finished, so the log entry marks the
			// start of the attempt, not a completed connection.
			Program.ErrorLog.WriteInfo("Connected to APRS-IS.");
			// Gives the map timer five logon attempts.
			_SendTelnetLogon = 5; //send logon
		}

		/// <summary>
		/// Closes the APRS-IS link and resets the link flag, lamp and both menu checks. Any
		/// exception from the socket is swallowed, so the state is reset even when no socket
		/// exists.
		/// </summary>
		private void DisconnectFromTelnet()
		{
			Program.ErrorLog.WriteInfo("Disconnecting from APRS-IS.");
			try
			{
				m_sockTelnet.Disconnect(true);
			}
			catch (Exception){}

			m_bTelnetOpen = false;
			statusTelnet.BackColor = Color.Red;
			mnuToolsOpenAPRSISPort.Checked = false;
			communicationsAPRSISToolStripMenuItem.Checked = false;
		}

		/// <summary>
		/// Runs on a thread-pool thread when the connect finishes. If the socket did not connect,
		/// nothing is armed and the link stays marked open; the map timer's 120 s idle check then
		/// closes it.
		/// </summary>
		public void ConnectCallback(IAsyncResult ar)
		{
			try
			{
				System.Net.Sockets.Socket b = (System.Net.Sockets.Socket) ar.AsyncState;
				if (b.Connected)
				{
					AsyncCallback recieveData = new AsyncCallback(OnRecievedData);
					b.BeginReceive(m_byBuff, 0, m_byBuff.Length, SocketFlags.None, recieveData, b);
				}
			}
			catch (Exception se)
			{
				MessageBox.Show(se.Message,"Balloon Finder APRS-IS Connection - ConnectCallback");
			}
		}
		
		/// <summary>
		/// Runs on a thread-pool thread for each completed receive. If EndReceive throws, the byte
		/// count stays 0 and the code takes the close path below. The idle timestamp is refreshed
		/// even for a zero-byte or failed read.
		/// </summary>
		public void OnRecievedData(IAsyncResult ar)
		{
			System.Net.Sockets.Socket sock=null;
			int nBytesRec=0;
			try
			{
				sock = (Socket) ar.AsyncState;
				nBytesRec = sock.EndReceive(ar);

			}
			catch (Exception e2)
			{
				System.Console.WriteLine("OnReceivedData: " + e2.Message);
			}

			//record that we received a packet
			_lastTelnetReceived = System.DateTime.Now;
			
			if (nBytesRec > 0)
			{
				string strInput = "";

				// CR is dropped, LF is kept and other bytes outside space to tilde are removed:
				// the bytes "AB", CR, LF, "C", 0x01 become "AB\nC".
				for (int i=0;i<nBytesRec;i++)
				{
					char chr = System.Convert.ToChar(m_byBuff[i]);

					//save off the input
					if (chr == '\r') { continue;}
					else if (chr == '\n') {strInput +="\n"; continue;}

					if (chr >= ' ' && chr <= '~')
					{
						strInput += System.Convert.ToString(chr);
					}
				}
		
				try
				{
					if (strInput != "")
					{
						m_strOutputBuffer += strInput;
						bool bProcessLines = true;
						while (bProcessLines == true)
						{
							// Splits complete lines off the buffer. A newline past position 0
							// yields one packet, a newline at position 0 is an empty line and is
							// discarded, and no newline leaves the rest for the next receive. For
							// example, "A>B:x\n\nZ" gives the packet "A>B:x", drops the second
							// newline and keeps "Z".
							int nLineEnd = m_strOutputBuffer.IndexOf("\n");

							//check position 0 to make sure we can parse the string
							if (nLineEnd > 0)
							{
								string strPacketReceived = m_strOutputBuffer.Substring(0,nLineEnd);
								if (m_strOutputBuffer.Length > nLineEnd + 1)
								{
									m_strOutputBuffer = m_strOutputBuffer.Substring(nLineEnd + 1);
								}
								else
								{
									m_strOutputBuffer = "";
								}

								//parse application packets
								Program.Stations.AddNewLine(strPacketReceived, false);

                                Program.oAPRSIS.pushFIFO(strPacketReceived);
							}
							else
							{
								if (nLineEnd == 0)
								{
									if (m_strOutputBuffer.Length == 1)
									{
										m_strOutputBuffer = "";
									}
									else
									{
										m_strOutputBuffer = m_strOutputBuffer.Substring(1,m_strOutputBuffer.Length-1);
									}
								}
								else
								{
									bProcessLines = false;
								}
							}
						}
					}
				}
				catch (Exception e2)
				{
					System.Console.WriteLine("onreceiveData(b) " + e2.Message);
				}
				//start it off again since it won't continue!
				try
				{
					// The receive is re-armed into the same buffer; if that fails the link is
					// marked closed and no more data is read.
					AsyncCallback recieveData = new AsyncCallback(this.OnRecievedData);
					sock.BeginReceive(m_byBuff, 0, m_byBuff.Length, SocketFlags.None, recieveData, sock);
				}
				catch (Exception e3)
				{
					System.Console.WriteLine("Trying to set up to Rx next packet error: " + e3.Message);
					m_bTelnetOpen = false;
				}
			}
			else
			{
				// If no data was recieved then the connection is probably dead
				try
				{
					// A zero-byte read ends the link: the socket is shut down and then closed.
					sock.Shutdown(SocketShutdown.Both);
				}
				catch (Exception e2)
				{
					Console.WriteLine("Error while closing socket: {0}", e2.Message);
				}
				//this is happening on an interrupt, so we need to do some FromMarshaling
				if (!(this.menuStrip1.InvokeRequired))
				{
					mnuToolsOpenAPRSISPort.Checked = false;
				}
				else
				{
					// On the form's thread, the current link, if still marked open, is marked
					// closed.
					this.BeginInvoke(new MethodInvoker(delegate
					{
						if (sock == m_sockTelnet && mnuToolsOpenAPRSISPort.Checked) DisconnectFromTelnet();
					}));
				}

				// Runs after the UI update has been queued; the queued delegate only compares
				// references, so closing first does not disturb it.
				sock.Close();
			}
		}

		/// <summary>
		/// Sends text to APRS-IS and reports success. It returns false when the link is marked
		/// closed, when the text is null or when any exception occurs. Each char becomes one byte,
		/// and Convert.ToByte throws for chars above 255, which also returns false. EndSend right
		/// after BeginSend makes the call wait for the send to finish.
		/// </summary>
		private bool DispatchMessage(string strText)
		{
			if (m_bTelnetOpen == false) {return false;}
			if (strText == null) {return false;}

			try
			{
				System.Console.WriteLine("Dispatching Message: " + strText);

				byte[] byData = new Byte[strText.Length];
				for (int i=0;i<strText.Length;i++)
				{
					byte byte2add =  System.Convert.ToByte(strText[i]);
					byData[i] = byte2add;
				}


				// Send the data through the socket.
				System.IAsyncResult asyncSend = m_sockTelnet.BeginSend(byData,0,byData.Length,SocketFlags.None, null, m_sockTelnet);
				m_sockTelnet.EndSend(asyncSend);
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Fires once a minute. After a beacon the counter is set to BeaconDelayMinutes - 1 and
		/// must count down to 0 again. With 10 that is 9, 8, ... 0, so a beacon goes out every 10
		/// ticks, or 10 minutes; with 1 or 0 it goes out every tick.
		/// </summary>
		private void timerSendPosition_Tick(object sender, System.EventArgs e)
		{
			if (_MinsUntilBeacon <= 0)
			{
				if (Settings.BeaconRFEnabled == true) {SendPositionUpdateRF();}
				if (Settings.BeaconTelnetEnabled == true) {sendPositionUpdateTelnet();}

				//reset
				_MinsUntilBeacon = Settings.BeaconDelayMinutes - 1;
			}
			else
			{
				_MinsUntilBeacon = _MinsUntilBeacon - 1;
			}
		}

		/// <summary>
		/// Sends my position to APRS-IS when the APRS-IS menu item is checked; a failed send marks
		/// the link closed.
		/// </summary>
		private void sendPositionUpdateTelnet()
		{
			string sendPacket = Program.MyStation.buildAPRSPosition(true);
			if (mnuToolsOpenAPRSISPort.Checked == true)
			{
				//dispatch to the telnet server
				if (DispatchMessage(sendPacket + "\r\n") == false)
				{
					m_bTelnetOpen = false;
				}
			}
		}

		/// <summary>
		/// Sends my position through the TNC when its port is open. Program.oTNC may split it into
		/// several frames; null entries are skipped and a 100 ms pause follows each frame sent,
		/// blocking the calling thread.
		/// </summary>
		private void SendPositionUpdateRF()
		{
			string sendPacket = Program.MyStation.buildAPRSPosition(false);


			if (commTNC.IsOpen == true)
			{
				System.Collections.Generic.List<byte>[] aryPackets = Program.oTNC.packageSendPacket(Settings.MyStationCallsign, Settings.MyStationPath, sendPacket);
				for (int i = 0; i < aryPackets.Length; i++)
				{
					if (aryPackets[i] != null)
					{
						byte[] transmitPacket = aryPackets[i].ToArray(); //convert List to byte[]
						TransmitToTNC(transmitPacket);
						System.Threading.Thread.Sleep(100);
					}
				}
			}
		}

		/// <summary>
		/// Writes bytes to the TNC if its port is open. On a write timeout it calls openCloseTNC,
		/// which closes the port because it is open; other write errors are ignored.
		/// </summary>
		private void TransmitToTNC(byte[] byTransmit)
		{
			if (commTNC.IsOpen == false) {return;}
			
			try
			{
				commTNC.Write(byTransmit,0,byTransmit.Length);
			}
			catch(Exception e)
			{
				if (e is System.TimeoutException)
				{
					openCloseTNC();
				}
			}
		}

		/// <summary>
		/// The tracking dialog is modal; once it closes, tracked stations and the primary are
		/// reloaded from Settings so the collection matches what was saved.
		/// </summary>
		private void ShowTrackingForm()
		{
			frmTracking M = new frmTracking();
			M.ShowDialog();
			Program.Stations.ReloadTrackedList(Settings.getTrackedStations());
			Program.Stations.setPrimaryTracked(Settings.PrimaryTracked);
		}

		/// <summary>
		/// Returns a 32x32 icon for a symbol number. The sheet is read as rows of 16 cells of 64x64
		/// pixels: symbol 35 sits in row 35 / 16 = 2 (y = 128) and column 35 % 16 = 3 (x = 192).
		/// The sheet must contain that cell, and m_Sprites must have loaded.
		/// </summary>
		private Bitmap GetAPRSIcon(int symbolNumber)
		{
			int dimension = 32;
			//16 symbols per row, 64px each
			int row = (symbolNumber/16)*64;
			int col = (symbolNumber % 16)*64;

			Bitmap B = new Bitmap(dimension,dimension);
			using (System.Drawing.Graphics G = System.Drawing.Graphics.FromImage(B))
			using (Bitmap sprite = m_Sprites.Clone(new Rectangle(col,row,64,64), m_Sprites.PixelFormat))
			{
				G.DrawImage(sprite, 0, 0, dimension, dimension);
			}

			return B;
		}

		/// <summary>
		/// Rebuilds the whole "me" overlay from Program.MyStation: one marker with a tooltip, then
		/// one marker per track-history point. The metric tooltip shows stored altitude and speed
		/// passed through ConvertKnotsToMetersPerSecond; the other branch shows altitude through
		/// ConvertMetersToFeet and speed as stored, in knots.
		/// </summary>
		private void PlotMyStation()
		{
			string strToolTip = "";
			m_OverlayMe.Clear();


			string ID = "Me (" + Program.MyStation.Callsign + ")";

			strToolTip += "Lat/Lon: " + Program.MyStation.Latitude.ToString("0.0000") + ", " + Program.MyStation.Longitude.ToString("0.0000") + "\r\n";
			if (Settings.UseMetricUnits == true)
			{
				strToolTip += "Alt: " + Program.MyStation.Altitude.ToString("#,##0") + "m\r\n";
				strToolTip += "Crs: " + Program.MyStation.Course.ToString("000") + " (" + GeoMath.getCardinalDirection(Program.MyStation.Course) + ")\r\n";
				strToolTip += "Spd: " + GeoMath.ConvertKnotsToMetersPerSecond(Program.MyStation.Speed).ToString("0") + "m/s\r\n";
			}
			else
			{
				strToolTip += "Alt: " + GeoMath.ConvertMetersToFeet(Program.MyStation.Altitude).ToString("#,##0") + "'\r\n";
				strToolTip += "Crs: " + Program.MyStation.Course.ToString("000") + " (" + GeoMath.getCardinalDirection(Program.MyStation.Course) + ")\r\n";
				strToolTip += "Spd: " + Program.MyStation.Speed.ToString("0") + " kts\r\n";
			}

			PlotStationOnMap(ref m_OverlayMe, new GMap.NET.PointLatLng(Program.MyStation.Latitude, Program.MyStation.Longitude), ID, strToolTip, Program.MyStation.SymbolNumber);

			//deal with Track History
			int count = 1;
			// Track points are numbered "#1", "#2" and so on, with no tooltip text, and all use
			// the same symbol.
			foreach (MyStation.LocationHistory T in Program.MyStation.getTrackHistory())
			{
				// Each track point needs its own ID, or PlotStationOnMap would move one marker.
				PlotStationOnMap(ref m_OverlayMe, new GMap.NET.PointLatLng(T.Lat, T.Lon), "#" + count++, "", 289);
			}
		}

		/// <summary>
		/// Draws one station onto the given overlay: optional track history, the station marker
		/// with its tooltip, and optionally the predicted landing marker and the path to it. Track
		/// and path points pick one of two symbols by their Descending flag. The primary and ad-hoc
		/// callers clear their overlay first, so point IDs such as "#3 Alt: 500" only need to be
		/// unique within one station.
		/// </summary>
		private void PlotStation(Station S, ref GMap.NET.WindowsForms.GMapOverlay overlay, bool showTrack, bool showPrediction, bool showPathToPrediction)
		{
			string strToolTip;

			//deal with Track History
			if (showTrack)
			{
				ArrayList Track = S.GetTrackHistory();
				int count = 1;
				foreach (Station.LocationHistory T in Track)
				{
					// History points at the station's current position are skipped so they do not
					// stack under the station marker.
					if ((S.Latitude != T.Lat) || (S.Longitude != T.Lon))
					{
						PlotStationOnMap(ref overlay, new GMap.NET.PointLatLng(T.Lat, T.Lon), "#" + count + " Alt: " + T.Alt, "", ((T.Descending) ? 290 : 294));
						count++;
					}
				}
			}

			//display the balloon
			strToolTip = "Lat/Lon: " + S.Latitude.ToString("0.0000") + ", " + S.Longitude.ToString("0.0000") + "\r\n";
			if (Settings.UseMetricUnits == true)
			{
				strToolTip += "Alt: " + S.Altitude.ToString("#,##0") + "m\r\n";
				strToolTip += "Crs: " + S.Course.ToString("000") + " (" + S.CourseCardinal + ")\r\n";
				strToolTip += "Spd: " + GeoMath.ConvertKnotsToMetersPerSecond(S.Speed).ToString("0") + "m/s\r\n";
			}
			else
			{
				strToolTip += "Alt: " + GeoMath.ConvertMetersToFeet(S.Altitude).ToString("#,##0") + "'\r\n";
				strToolTip += "Crs: " + S.Course.ToString("000") + " (" + S.CourseCardinal + ")\r\n";
				strToolTip += "Spd: " + S.Speed.ToString("0") + " kts\r\n";
			}

			//primary tracked balloon gets special treatment
			if (S.IsPrimaryTracked || S.IsTracked)
			{
				if (Settings.UseMetricUnits == true)
				{
					strToolTip += "Vert: " + S.GetVerticalSpeedAverage().ToString("#,##0") + "m/min\r\n";
				}
				else
				{
					strToolTip += "Vert: " + GeoMath.ConvertMetersToFeet(S.GetVerticalSpeedAverage()).ToString("#,##0") + "'/min\r\n";
				}
			}

			//standout items are saved for the balloon
			strToolTip += "Heard At: " + S.LastPositionUpdate.ToString("HH:mm:ss") + "\r\n";

			//place station.
			PlotStationOnMap(ref overlay, new GMap.NET.PointLatLng(S.Latitude, S.Longitude), S.Callsign, strToolTip, S.SymbolNumber);

			//only draw the landing prediction and path if we actually calculated one
			if (showPrediction)
			{
				strToolTip = "Predicted Landing Site:\r\n";
				strToolTip += "Lat/Lon: " + S.PredictedLandingLatitude.ToString("0.0000") + ", " + S.PredictedLandingLongitude.ToString("0.0000") + "\r\n";
				strToolTip += "Time to Landing: " + S.PredictedMinutesToLanding.ToString() + "mins";
				
				// The landing marker gets its own ID, the callsign plus "-LANDING", so it does not
				// match the station's own marker.
				PlotStationOnMap(ref overlay, new GMap.NET.PointLatLng(S.PredictedLandingLatitude, S.PredictedLandingLongitude), S.Callsign + "-LANDING", strToolTip, 304);	


				//check if we should draw the path to landing
				if (showPathToPrediction)
				{
					int countPath = 1;
					foreach (Station.LocationHistory T in S.GetPredictionPath())
					{
						// Path points at the current position or at the landing site are skipped,
						// as those already have markers.
						if ((S.Latitude != T.Lat) || (S.Longitude != T.Lon))
						{
							if ((S.PredictedLandingLatitude != T.Lat) || (S.PredictedLandingLongitude != T.Lon))
							{
								PlotStationOnMap(ref overlay, new GMap.NET.PointLatLng(T.Lat, T.Lon), "#" + countPath + " Alt: " + T.Alt, "", ((T.Descending) ? 290 : 294));
								countPath++;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds a marker or moves existing ones. Markers are found by tooltip prefix "ID:", and
		/// every match is moved; an existing marker keeps its icon and tooltip, only its position
		/// changes. The colon stops "#1" from matching "#10:". A new marker's tooltip is "ID:" plus
		/// a CR LF and the tooltip when one is given, and the -16,-16 offset centres the 32x32 icon
		/// on the point.
		/// </summary>
		private void PlotStationOnMap(ref GMap.NET.WindowsForms.GMapOverlay overlay, GMap.NET.PointLatLng latlon, string stationID, string toolTip, int symbolNumber)
		{
			bool bFoundMarker = false;
			
			//update markers
			foreach (GMap.NET.WindowsForms.GMapMarker marker in overlay.Markers)
			{
				if (marker.ToolTipText.StartsWith(stationID+":"))
				{
					marker.Position = latlon;
					bFoundMarker = true;
				}
			}

			if (bFoundMarker == false)
			{
				GMap.NET.WindowsForms.GMapMarker marker = new GMap.NET.WindowsForms.Markers.GMarkerGoogle(latlon,GetAPRSIcon(symbolNumber));
				marker.Offset = new System.Drawing.Point(-16,-16);

				stationID = stationID + ":";
				if (toolTip.Length > 0) {stationID = stationID + "\r\n" + toolTip;}
				marker.ToolTipText = stationID;
				overlay.Markers.Add(marker);
			}
		}

		/// <summary>
		/// Toggles the APRS-IS link based on the menu check mark rather than m_bTelnetOpen.
		/// </summary>
		private void openCloseTelnet()
		{
			if (mnuToolsOpenAPRSISPort.Checked)
			{
				DisconnectFromTelnet();
			}
			else
			{
				ConnectToTelnet();
			}
		}

		/// <summary>
		/// Toggles the TNC port. When closed, it maps Settings.commTNCType (1, 2, 11, 12; anything
		/// else acts as 1) to a modem type, applies the port settings, opens the port and sends the
		/// init commands. ignoreErrorOpening only suppresses the message box; the error is still
		/// logged and the lamp set red.
		/// </summary>
		private void openCloseTNC(bool ignoreErrorOpening = false)
		{
			if (commTNC.IsOpen == false)
			{
				switch (Settings.commTNCType)
				{
					case 1:
						Program.oTNC.ModemType = TNC.TNCType.GenericTerm;
						Program.ErrorLog.WriteInfo("Opening TNC Port as Generic Term");
						break;
					case 2:
						Program.oTNC.ModemType = TNC.TNCType.GenericKISS;
						Program.ErrorLog.WriteInfo("Opening TNC Port as Generic KISS");
						break;
					case 11:
						Program.oTNC.ModemType = TNC.TNCType.KPC3Term;
						Program.ErrorLog.WriteInfo("Opening TNC Port as KPC3 Term");
						break;
					case 12:
						Program.oTNC.ModemType = TNC.TNCType.KPC3KISS;
						Program.ErrorLog.WriteInfo("Opening TNC Port as KPC3 KISS");
						break;
					default:
						Program.oTNC.ModemType = TNC.TNCType.GenericTerm;
						Program.ErrorLog.WriteInfo("Opening TNC Port as Generic Term");
						break;
				}

				commTNC.PortName = Settings.commTNCPortName;
				commTNC.BaudRate = Settings.commTNCBaudRate;
				// The stored integer is cast straight to the Handshake enum.
				commTNC.Handshake = (Handshake)Settings.commTNCHandShake;
				commTNC.ReadTimeout = Settings.commTNCReadTimeout;
				commTNC.WriteTimeout = Settings.commTNCWriteTimeout;

				try
				{
					commTNC.Open();
				}
				catch (Exception e)
				{
					Program.ErrorLog.WriteError("There was an error opening the TNC Comm Port. " + e.Message);
					if (ignoreErrorOpening == false) MessageBox.Show("There was an error opening the TNC Comm Port:\r\n" + e.Message);
					statusTNC.BackColor = Color.Red;
				}

				if (commTNC.IsOpen)
				{
					mnuToolsOpenTNCPort.Checked = true;
					communicationsTNCToolStripMenuItem1.Checked = true;
					statusTNC.BackColor = Color.Green;
					Program.ErrorLog.WriteInfo("TNC Port Opened Successfully.");
				}
				else
				{
					statusTNC.BackColor = Color.Red;
				}

				//do the TNC setup
				InitTNC();
			}
			else
			{
				try
				{
					Program.ErrorLog.WriteInfo("Closing TNC Port.");
					if (commTNC.IsOpen) {commTNC.Close();}
				}
				catch (Exception)
				{}
				
				mnuToolsOpenTNCPort.Checked = false;
				communicationsTNCToolStripMenuItem1.Checked = false;
				statusTNC.BackColor = Color.Red;
			}
		}

		/// <summary>
		/// Runs on the serial port's event thread. It reads the bytes available at that moment,
		/// copies exactly that many into a new array and hands them raw to Program.oTNC, which does
		/// its own framing.
		/// </summary>
		private void commTNC_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
		{
			int bytesToRead = commTNC.BytesToRead;
			byte[] readBuffer = new byte[32767];
			commTNC.Read(readBuffer,0,bytesToRead);
			byte[] baDecoded = new byte[bytesToRead];
			System.Buffer.BlockCopy(readBuffer, 0, baDecoded, 0, bytesToRead);

			Program.oTNC.collectSerialData(baDecoded);
		}

		/// <summary>
		/// Sends each init command from Program.oTNC to the TNC, skipping nulls and pausing 100 ms
		/// after each one on the calling thread.
		/// </summary>
		private void InitTNC()
		{
			Program.ErrorLog.WriteInfo("Initializing TNC.");
			if (commTNC.IsOpen)
			{
				List<byte>[] aryCommands = Program.oTNC.initTNC();
				for (int i = 0; i < aryCommands.Length; i++)
				{
					if (aryCommands[i] != null)
					{
						byte[] transmitPacket = aryCommands[i].ToArray(); //convert List to byte[]
						TransmitToTNC(transmitPacket);
						System.Threading.Thread.Sleep(100);
					}
				}
			}
		}

		/// <summary>
		/// Toggles the GPS port based on the menu check mark. Opening applies port name, baud and
		/// handshake from Settings; failures are only logged, and the lamp shows the result.
		/// </summary>
		private void OpenCloseGPS()
		{
			if (mnuToolsOpenGPSPort.Checked == false)
			{
				commGPS.PortName = Settings.commGPSPortName;
				commGPS.BaudRate = Settings.commGPSBaudRate;
				commGPS.Handshake = (Handshake)Settings.commGPSHandShake;

				try
				{
					Program.ErrorLog.WriteInfo("Opening GPS Port.");
					commGPS.Open();
				}
				catch (Exception)
				{
					Program.ErrorLog.WriteError("There was an error opening the GPS Comm Port.");
				}

				if (commGPS.IsOpen)
				{
					mnuToolsOpenGPSPort.Checked = true;
					statusGPS.BackColor = Color.Green;
					Program.ErrorLog.WriteInfo("GPS Port Opened Successfully.");
				}
				else
				{
					statusGPS.BackColor = Color.Red;
				}
			}
			else
			{
				try
				{
					Program.ErrorLog.WriteInfo("Closing GPS Port.");
					if (commGPS.IsOpen) {commGPS.Close();}
				}
				catch (Exception)
				{}
			
				mnuToolsOpenGPSPort.Checked = false;
				statusGPS.BackColor = Color.Red;
			}
		}

		/// <summary>
		/// Runs on the serial port's event thread. Both CR and LF become '\n', so a CR LF ending
		/// gives "\n\n"; the second newline is dropped by the position-0 case below. For example,
		/// "$GPGGA,...\r\n" yields one sentence and an empty buffer. Each complete line goes to
		/// Program.MyStation.parseDataString.
		/// </summary>
		private void commGPS_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
		{
			int bytesToRead = commGPS.BytesToRead;
			string actValue = "";
			byte[] readBuffer = new byte[32767];
			commGPS.Read(readBuffer,0,bytesToRead);
				
			for (int i=0;i<bytesToRead;i++)
			{
				char chr = System.Convert.ToChar(readBuffer[i]);

				if (chr == '\r') {actValue += "\n";continue;}
				else if (chr == '\n') {actValue +="\n"; continue;}

				if (chr >= ' ' && chr <= '~')
				{
					actValue += System.Convert.ToString(chr);
				}
			}

			try
			{
				if (actValue != "")
				{
					m_strGPSInputBuffer += actValue;
					bool bProcessGPS = true;
					while (bProcessGPS == true)
					{
						int nGPSLineEnd = m_strGPSInputBuffer.IndexOf("\n");
						// A newline past position 0 ends a sentence; one at position 0 is
						// discarded; none leaves the partial sentence for the next event.
						if (nGPSLineEnd >= 1)
						{
							string strGPSPacketReceived = m_strGPSInputBuffer.Substring(0,nGPSLineEnd);
							if (m_strGPSInputBuffer.Length > nGPSLineEnd + 1)
							{
								m_strGPSInputBuffer = m_strGPSInputBuffer.Substring(nGPSLineEnd + 1);
							}
							else
							{
								m_strGPSInputBuffer = "";
							}
								
							Program.MyStation.parseDataString(strGPSPacketReceived);
						}
						else
						{
							if (nGPSLineEnd == 0)
							{
								if (m_strGPSInputBuffer.Length == 1)
								{
									m_strGPSInputBuffer = "";
								}
								else
								{
									m_strGPSInputBuffer = m_strGPSInputBuffer.Substring(1,m_strGPSInputBuffer.Length-1);
								}
							}
							else
							{
								bProcessGPS = false;
							}
						}
					}
				}
			}
			catch (Exception e2)
			{
				System.Console.WriteLine("Error receiving GPS data: " + e2.Message);
			}
		}

		/// <summary>
		/// Shows the modal settings dialog and applies what changed. Open ports are closed and
		/// reopened with a one-second pause on the UI thread: the TNC when its port, baud, type or
		/// handshake changed, the GPS when only its port or baud changed. The noise setting is
		/// pushed to the station collection.
		/// </summary>
		private void ShowSettings()
		{
			//store the current settings to see what needs to be changed after
			int oldBeaconInterval = Settings.BeaconDelayMinutes;
			string oldTNCPort = Settings.commTNCPortName;
			int oldTNCBaud = Settings.commTNCBaudRate;
			int oldTNCType = Settings.commTNCType;
			int oldTNCHandshake = Settings.commTNCHandShake;
			string oldGPSPort = Settings.commGPSPortName;
			int oldGPSBaud = Settings.commGPSBaudRate;

			frmSettings S = new frmSettings();
			S.ShowDialog();

			//make the new settings happen
			if (commTNC.IsOpen == true)
			{
				//if we have changed the port name or the TNC type we need to close and reopen the port
				if ((Settings.commTNCPortName != oldTNCPort) || (Settings.commTNCBaudRate != oldTNCBaud) ||
					(Settings.commTNCType != oldTNCType) || (Settings.commTNCHandShake != oldTNCHandshake))
				{
					//close and reopen
					openCloseTNC();
					System.Threading.Thread.Sleep(1000);
					openCloseTNC();
				}
			}

			if (commGPS.IsOpen == true)
			{
				if ((Settings.commGPSPortName != oldGPSPort) || (Settings.commGPSBaudRate != oldGPSBaud))
				{
					//close and reopen
					OpenCloseGPS();
					System.Threading.Thread.Sleep(1000);
					OpenCloseGPS();
				}
			}

			//reset mins until beacon if beaconing interval has changed... we don't want to stop the beacon, else we might not send
			if (oldBeaconInterval != Settings.BeaconDelayMinutes)
			{
				// Uses the full interval, not the interval minus one as the timer does, so with 5
				// the next beacon comes on the sixth tick, about six minutes later.
				_MinsUntilBeacon = Settings.BeaconDelayMinutes;
			}

			//update station collection
			Program.Stations.IgnoreNoise = Settings.PlotIgnoreNoise;
		}

		/// <summary>
		/// Fills the primary-station labels in metric or imperial units, using the same conversions
		/// as the map tooltips.
		/// </summary>
		private void UpdateStatusBar(Station oPrimary)
		{
			statusPrimaryTrackedCallsign.Text = "Tracking: " + oPrimary.Callsign;
			if (Settings.UseMetricUnits == true)
			{
				statusPrimaryTrackedAltitude.Text = "Alt: " + oPrimary.Altitude.ToString("#,##0") + "m";
				statusPrimaryTrackedCourseSpeed.Text = "Hdg: " + oPrimary.CourseCardinal + " at " + GeoMath.ConvertKnotsToMetersPerSecond(oPrimary.Speed).ToString("0") + "m/s";
				statusPrimaryTrackedVerticalSpeed.Text = "Vert: " + oPrimary.GetVerticalSpeedAverage().ToString("#,##0") + "m/min";
			}
			else
			{
				statusPrimaryTrackedAltitude.Text = "Alt: " + GeoMath.ConvertMetersToFeet(oPrimary.Altitude).ToString("#,##0") + "'";
				statusPrimaryTrackedCourseSpeed.Text = "Hdg: " + oPrimary.CourseCardinal + " at " + oPrimary.Speed.ToString("0") + "kts";
				statusPrimaryTrackedVerticalSpeed.Text = "Vert: " + GeoMath.ConvertMetersToFeet(oPrimary.GetVerticalSpeedAverage()).ToString("#,##0") + "'/min";
			}
		}

		private void importWindsAloftToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			frmPredictions M = new frmPredictions();
			M.ShowDialog();
		}

		private void showDownloadMaps()
		{
			frmDownloadMaps M = new frmDownloadMaps();
			M.ShowDialog();
		}

		/// <summary>
		/// ShowPredictForm returns an ID, or an empty string when no prediction was made; only a
		/// non-empty ID opens the statistics window, owned by this form.
		/// </summary>
		private void showAdHocPredictions()
		{
			frmAdHocPredict F = new frmAdHocPredict();
			string id = F.ShowPredictForm();
			if (id != "")
			{
				frmPredictionStats S = new frmPredictionStats(id);
				S.Show(this);
			}
		}

		private enum CenterOn : int { Me = 1, PrimaryTracked = 2, LandingSite = 3}

		/// <summary>
		/// Centres the map on a CenterOn target passed as an int. With no primary station the map
		/// does not move; with several, the last one found wins.
		/// </summary>
		private void panMapTo(int centerOn)
		{
			switch (centerOn)
			{
				case (int)CenterOn.Me:
					gMap1.Position = new GMap.NET.PointLatLng(Program.MyStation.Latitude, Program.MyStation.Longitude);
					break;
				case (int)CenterOn.PrimaryTracked:
					foreach (Station S in Program.Stations)
					{
						if (S.IsPrimaryTracked)
						{
                            gMap1.Position = new GMap.NET.PointLatLng(S.Latitude, S.Longitude);
                        }
					}
					break;
				case (int)CenterOn.LandingSite:
					foreach (Station S in Program.Stations)
					{
						if (S.IsPrimaryTracked)
						{
                            gMap1.Position = new GMap.NET.PointLatLng(S.PredictedLandingLatitude, S.PredictedLandingLongitude);
                        }
					}
					break;
			}
		}

		private void LaunchHelp()
		{
			// The help file name is relative, so it is looked up from the process's current
			// directory.
			Help.ShowHelp(this,"balloon finder.chm");
		}

		/// <summary>
		/// Opens the primary station's log in Notepad. The path is %APPDATA%\Balloon Finder\Logs\
		/// plus the callsign and ".log", wrapped in quotes so the space in the folder name
		/// survives. The folder is created if missing, and any launch error is swallowed.
		/// </summary>
		private void trackedBalloonLogToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string primary = "";

			foreach (Station S in Program.Stations)
			{
				if (S.IsPrimaryTracked)
				{
					primary = S.Callsign;
				}
			}

			if (primary != "")
			{
				string path = Environment.GetEnvironmentVariable("APPDATA");
				if (path.EndsWith(@"\") == false) path = path + @"\";
				path = path + @"Balloon Finder\Logs\";
				if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
				path = "\"" + path + primary + ".log\"";
				string procName = "C:\\windows\\notepad.exe";
				try
				{
					Process pro = new Process();
					pro.StartInfo.Arguments = path;
					pro.StartInfo.UseShellExecute = true;
					pro.StartInfo.FileName = procName;
					pro.StartInfo.Verb = "OPEN";
					pro.Start();
				}
				catch (Exception)
				{
				}
			}
			else
			{
				MessageBox.Show("The Primary Station to track has not been configured.  Selected a Primary Track in the Stations -> Tracking window.");
			}
		}

		private void seeAllLogsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string path = Environment.GetEnvironmentVariable("APPDATA");
			if (path.EndsWith(@"\") == false) path = path + @"\";
			path = path + @"Balloon Finder\Logs\";
			if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
			// The logs folder is opened through the shell, which shows it in a file window; it is
			// created first so the call does not fail on a new install.
			Process.Start(path);
		}

		/// <summary>
		/// Speaks the primary station's position on demand, ignoring the sound settings, and resets
		/// _LastAnnunciate so the automatic announcement waits a full interval afterwards.
		/// </summary>
		private void audioAnnunciatePrimaryTracked()
		{
			//force the announcement when manually sent - doesn't need to match value in settings
			foreach (Station S in Program.Stations)
			{
				if (S.IsPrimaryTracked)
				{
                    _Voice.sayPosition((int)S.Altitude, S.CourseCardinal, (int)S.Speed, Settings.UseMetricUnits);
                    _LastAnnunciate = System.DateTime.Now;
				}
			}

		}

		#region Events

		private void tbTransmitPosition_Click(object sender, System.EventArgs e)
		{
			// Sends RF first, then APRS-IS; each send checks its own link and does nothing when
			// that link is not open.
			SendPositionUpdateRF();
			sendPositionUpdateTelnet();
		}

		private void mnuToolsOpenGPSPort_Click(object sender, EventArgs e)
		{
			OpenCloseGPS();
		}

		private void zoomInToolStripMenuItem_Click(object sender, EventArgs e)
		{
			gMap1.Zoom++;
		
			// The label reads the Zoom value back from the map after the change.
			statusZoomLevel.Text = "Z: " + gMap1.Zoom.ToString();
		}

		private void zoomOutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			gMap1.Zoom--;
			statusZoomLevel.Text = "Z: " + gMap1.Zoom.ToString();
		}

		private void panToMeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			panMapTo((int)CenterOn.Me);
		}

		private void panToBalloonToolStripMenuItem_Click(object sender, EventArgs e)
		{
			panMapTo((int)CenterOn.PrimaryTracked);
		}

		private void panToLandingPredictionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			panMapTo((int)CenterOn.LandingSite);
		}

		private void flightInformationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			showFlightInformation();
		}

		/// <summary>
		/// Keeps one statistics window: an open form titled "Flight Statistics" is brought to the
		/// front instead of a second being created, so this depends on the title that
		/// FrmFlightStats sets.
		/// </summary>
		private void showFlightInformation()
		{
			foreach (Form F in Application.OpenForms)
			{
				if (F.Text == "Flight Statistics") {F.BringToFront();return;}
			}

			FrmFlightStats FF = new FrmFlightStats();
			FF.Show();
		}

		private void flightTrackingToolStripMenuItem2_Click(object sender, EventArgs e)
		{
			ShowTrackingForm();
		}

		private void consoleTNCToolStripMenuItem_Click(object sender, EventArgs e)
		{
			showConsole(frmConsole.ConsoleType.TNC);
		}

		private void consoleAPRSISToolStripMenuItem_Click(object sender, EventArgs e)
		{
			showConsole(frmConsole.ConsoleType.Telnet);
		}

		/// <summary>
		/// The title is used both to name a new console and to find an already open one, so each
		/// console type appears once. A value outside TNC and Telnet leaves the title empty.
		/// </summary>
		private void showConsole(frmConsole.ConsoleType consoleType)
		{
			string consoleTitle = "";

			switch (consoleType)
			{
				case frmConsole.ConsoleType.TNC:
					consoleTitle = "TNC Console";
					break;
				case frmConsole.ConsoleType.Telnet:
					consoleTitle = "APRS-IS Console";
					break;
			}

			foreach (Form F in Application.OpenForms)
			{
				if (F.Text == consoleTitle) {F.BringToFront();return;}
			}

			frmConsole C = new frmConsole(consoleType, consoleTitle, 250);
			C.Show();
		}

		private void communicationsAPRSISToolStripMenuItem_Click(object sender, EventArgs e)
		{
			openCloseTelnet();
		}

		private void debugWindowToolStripMenuItem_Click(object sender, EventArgs e)
		{
			frmDebug F = new frmDebug();
			F.Show();
		}

		private void mnuToolsOpenAPRSISPort_Click(object sender, EventArgs e)
		{
			openCloseTelnet();
		}

		private void communicationsGPSToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OpenCloseGPS();
		}

		private void communicationsTNCToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			openCloseTNC();
		}

		private void mnuToolsOpenTNCPort_Click(object sender, EventArgs e)
		{
			openCloseTNC();
		}

		private void mnuToolsResetTNC_Click(object sender, EventArgs e)
		{
			InitTNC();
		}

		private void mnuToolsOptions_Click(object sender, EventArgs e)
		{
			ShowSettings();
		}

		/// <summary>
		/// Clears PerceivedBurst on every station. BurstSoundSent is left as it is, so a station
		/// that already played its burst sound plays ordinary pings if a burst is flagged again.
		/// </summary>
		private void mnuToolsResetHasBurst_Click(object sender, EventArgs e)
		{
			foreach (Station S in Program.Stations)
			{
				if (S.PerceivedBurst == true)
				{
					S.PerceivedBurst = false;
				}
			}
		}

		private void mnuHelpAbout_Click(object sender, EventArgs e)
		{
			frmAbout M = new frmAbout();
			M.ShowDialog();
		}

		private void mnuHelpContents_Click(object sender, EventArgs e)
		{
			LaunchHelp();
		}

		private void mnuStationsMyStationSendPositionNow_Click(object sender, EventArgs e)
		{
			SendPositionUpdateRF();
			sendPositionUpdateTelnet();
		}

		private void mnuPredictionsAdHocPrediction_Click(object sender, EventArgs e)
		{
			showAdHocPredictions();
		}

		private void mnuPredictionsImportWindsAloft_Click(object sender, EventArgs e)
		{
			frmPredictions M = new frmPredictions();
			M.ShowDialog();
		}

		private void mnuFileExit_Click(object sender, EventArgs e)
		{
			// Uses the WPF message box; only a Yes answer logs the exit and ends the application.
			if(System.Windows.MessageBox.Show("Are you sure to exit Balloon Finder?", "Exit Balloon Finder", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
			{
				Program.ErrorLog.WriteInfo("Balloon Finder is exiting normally.");
				System.Windows.Forms.Application.Exit();
			}			
		}

		private void mnuViewErrorLog_Click(object sender, EventArgs e)
		{
			// The error log path is passed to Notepad as given; any launch error is swallowed.
			string procName = "C:\\windows\\notepad.exe";
			try
			{
				Process pro = new Process();
				pro.StartInfo.Arguments = Program.ErrorLog.PathFilename;
				pro.StartInfo.UseShellExecute = true;
				pro.StartInfo.FileName = procName;
				pro.StartInfo.Verb = "OPEN";
				pro.Start();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Same behaviour as trackedBalloonLogToolStripMenuItem_Click: opens the primary station's
		/// log in Notepad or says that no primary is set.
		/// </summary>
		private void mnuViewTrackedBalloonLog_Click(object sender, EventArgs e)
		{
			string primary = "";

			foreach (Station S in Program.Stations)
			{
				if (S.IsPrimaryTracked)
				{
					primary = S.Callsign;
				}
			}

			if (primary != "")
			{
				string path = Environment.GetEnvironmentVariable("APPDATA");
				if (path.EndsWith(@"\") == false) path = path + @"\";
				path = path + @"Balloon Finder\Logs\";
				if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
				path = "\"" + path + primary + ".log\"";
				string procName = "C:\\windows\\notepad.exe";
				try
				{
					Process pro = new Process();
					pro.StartInfo.Arguments = path;
					pro.StartInfo.UseShellExecute = true;
					pro.StartInfo.FileName = procName;
					pro.StartInfo.Verb = "OPEN";
					pro.Start();
				}
				catch (Exception)
				{
				}
			}
			else
			{
				MessageBox.Show("The Primary Station to track has not been configured.  Selected a Primary Track in the Stations -> Tracking window.");
			}
		}

		private void mnuViewSeeAllLogs_Click(object sender, EventArgs e)
		{
			string path = Environment.GetEnvironmentVariable("APPDATA");
			if (path.EndsWith(@"\") == false) path = path + @"\";
			path = path + @"Balloon Finder\Logs\";
			if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
			Process.Start(path);
		}

		private void mnuStationsTracking_Click(object sender, EventArgs e)
		{
			ShowTrackingForm();
		}

		private void mnuViewTNCConsole_Click(object sender, EventArgs e)
		{
			showConsole(frmConsole.ConsoleType.TNC);
		}

		private void mnuViewAPRSISConsole_Click(object sender, EventArgs e)
		{
			showConsole(frmConsole.ConsoleType.Telnet);
		}

		private void mnuViewFlightStatistics_Click(object sender, EventArgs e)
		{
			showFlightInformation();
		}

		private void gMap1_MouseMove(object sender, MouseEventArgs e)
		{

			// Converts the mouse's pixel position to latitude and longitude for the status bar,
			// shown to four decimals.
			double lat = gMap1.FromLocalToLatLng(e.X, e.Y).Lat;
			double lon = gMap1.FromLocalToLatLng(e.X, e.Y).Lng;

			statusLatLon.Text = String.Format("{0:0.0000}, {1:0.0000}", lat, lon);
		}

		private void statusStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{

		}

		private void mnuAnnunciate_Click(object sender, EventArgs e)
		{
			audioAnnunciatePrimaryTracked();
		}

		private void mnuMapsDownloadMaps_Click(object sender, EventArgs e)
		{

		}

		private void gMap1_Load(object sender, EventArgs e)
		{

		}

		private void keepComputerAwakeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The new state is taken from Settings rather than from the menu check mark, then
			// applied, shown and saved back.
			bool value = Settings.KeepComputerAwake;
			value = !value;
			if (value == true)
			{
				Program.ErrorLog.WriteInfo("Setting computer to stay awake.");
				PowerManagement.PreventSleep();
			}
			else
			{
				Program.ErrorLog.WriteInfo("Disabling the keep awake function.");
				PowerManagement.AllowSleep();
			}
			keepComputerAwakeToolStripMenuItem.Checked = value;
			Settings.KeepComputerAwake = value;
		}

        private void configurationToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            ShowSettings();
        }

        private void adHocToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showAdHocPredictions();
        }

        private void windsToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            frmPredictions M = new frmPredictions();
            M.ShowDialog();
        }

        private void statusSecSinceLastHeard_Click(object sender, EventArgs e)
        {

        }

        private void visualizeWindsAloftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmVisualizeWinds fVisualizeWinds = new frmVisualizeWinds();
            // Opened without a dialog, so the map keeps updating while it is open.
            fVisualizeWinds.Show();
        }

		#endregion Events

        /// <summary>
        /// The timers and both serial ports were created with the components container, so
        /// disposing it releases them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Besides building the menus and status bar, it enables the 500 ms map
        /// timer and the 60000 ms send-position timer, hooks both serial DataReceived events and
        /// gives the TNC a default handshake and 1000 ms timeouts, which openCloseTNC replaces from
        /// Settings.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            timerMapUpdate = new System.Windows.Forms.Timer(components);
            commTNC = new System.IO.Ports.SerialPort(components);
            statusStrip1 = new StatusStrip();
            statusLatLon = new ToolStripStatusLabel();
            statusZoomLevel = new ToolStripStatusLabel();
            statusGPS = new ToolStripStatusLabel();
            statusTNC = new ToolStripStatusLabel();
            statusTelnet = new ToolStripStatusLabel();
            statusSpacer1 = new ToolStripStatusLabel();
            statusPrimaryTrackedCallsign = new ToolStripStatusLabel();
            statusPrimaryTrackedAltitude = new ToolStripStatusLabel();
            statusPrimaryTrackedCourseSpeed = new ToolStripStatusLabel();
            statusPrimaryTrackedVerticalSpeed = new ToolStripStatusLabel();
            statusSecSinceLastHeard = new ToolStripStatusLabel();
            timerSendPosition = new System.Windows.Forms.Timer(components);
            commGPS = new System.IO.Ports.SerialPort(components);
            openFileDialog1 = new OpenFileDialog();
            gMap1 = new GMap.NET.WindowsForms.GMapControl();
            menuStrip2 = new MenuStrip();
            zoomInToolStripMenuItem = new ToolStripMenuItem();
            zoomOutToolStripMenuItem = new ToolStripMenuItem();
            panToToolStripMenuItem = new ToolStripMenuItem();
            panToMeToolStripMenuItem = new ToolStripMenuItem();
            panToBalloonToolStripMenuItem = new ToolStripMenuItem();
            panToLandingPredictionToolStripMenuItem = new ToolStripMenuItem();
            windsToolStripMenuItem = new ToolStripMenuItem();
            trackingToolStripMenuItem1 = new ToolStripMenuItem();
            flightTrackingToolStripMenuItem2 = new ToolStripMenuItem();
            flightInformationToolStripMenuItem = new ToolStripMenuItem();
            mnuAnnunciate = new ToolStripMenuItem();
            adHocToolStripMenuItem = new ToolStripMenuItem();
            communicationsToolStripMenuItem = new ToolStripMenuItem();
            communicationsTNCToolStripMenuItem1 = new ToolStripMenuItem();
            communicationsGPSToolStripMenuItem = new ToolStripMenuItem();
            communicationsAPRSISToolStripMenuItem = new ToolStripMenuItem();
            consolesToolStripMenuItem = new ToolStripMenuItem();
            consoleTNCToolStripMenuItem = new ToolStripMenuItem();
            consoleAPRSISToolStripMenuItem = new ToolStripMenuItem();
            configurationToolStripMenuItem = new ToolStripMenuItem();
            menuStrip1 = new MenuStrip();
            mnuFile = new ToolStripMenuItem();
            toolStripSeparator11 = new ToolStripSeparator();
            mnuFileExit = new ToolStripMenuItem();
            mnuView = new ToolStripMenuItem();
            mnuViewErrorLog = new ToolStripMenuItem();
            mnuViewTrackedBalloonLog = new ToolStripMenuItem();
            mnuViewSeeAllLogs = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            mnuViewFlightStatistics = new ToolStripMenuItem();
            toolStripSeparator7 = new ToolStripSeparator();
            mnuViewTNCConsole = new ToolStripMenuItem();
            mnuViewAPRSISConsole = new ToolStripMenuItem();
            mnuStations = new ToolStripMenuItem();
            mnuStationsTracking = new ToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripSeparator();
            mnuStationsMyStationSendPositionNow = new ToolStripMenuItem();
            mnuMaps = new ToolStripMenuItem();
            mnuMapsDownloadMaps = new ToolStripMenuItem();
            tESTToolStripMenuItem = new ToolStripMenuItem();
            mnuPredictions = new ToolStripMenuItem();
            mnuPredictionsImportWindsAloft = new ToolStripMenuItem();
            toolStripSeparator9 = new ToolStripSeparator();
            mnuPredictionsAdHocPrediction = new ToolStripMenuItem();
            mnuTools = new ToolStripMenuItem();
            mnuToolsOpenGPSPort = new ToolStripMenuItem();
            mnuToolsOpenTNCPort = new ToolStripMenuItem();
            mnuToolsOpenAPRSISPort = new ToolStripMenuItem();
            toolStripSeparator10 = new ToolStripSeparator();
            mnuToolsResetTNC = new ToolStripMenuItem();
            mnuToolsResetHasBurst = new ToolStripMenuItem();
            toolStripSeparator12 = new ToolStripSeparator();
            mnuToolsOptions = new ToolStripMenuItem();
            toolStripMenuItem1 = new ToolStripSeparator();
            keepComputerAwakeToolStripMenuItem = new ToolStripMenuItem();
            mnuDebug = new ToolStripMenuItem();
            mnuDebugDebugWindow = new ToolStripMenuItem();
            visualizeWindsAloftToolStripMenuItem = new ToolStripMenuItem();
            mnuHelp = new ToolStripMenuItem();
            mnuHelpContents = new ToolStripMenuItem();
            mnuHelpAbout = new ToolStripMenuItem();
            statusStrip1.SuspendLayout();
            menuStrip2.SuspendLayout();
            menuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // timerMapUpdate
            // 
            timerMapUpdate.Enabled = true;
            timerMapUpdate.Interval = 500;
            timerMapUpdate.Tick += new EventHandler(timerMapUpdate_Tick);
            // 
            // commTNC
            // 
            commTNC.Handshake = Handshake.RequestToSendXOnXOff;
            commTNC.ReadTimeout = 1000;
            commTNC.WriteTimeout = 1000;
            commTNC.DataReceived += new SerialDataReceivedEventHandler(commTNC_DataReceived);
            // 
            // statusStrip1
            // 
            statusStrip1.ImageScalingSize = new Size(20, 20);
            statusStrip1.Items.AddRange(new ToolStripItem[] {
                statusLatLon,
                statusZoomLevel,
                statusGPS,
                statusTNC,
                statusTelnet,
                statusSpacer1,
                statusPrimaryTrackedCallsign,
                statusPrimaryTrackedAltitude,
                statusPrimaryTrackedCourseSpeed,
                statusPrimaryTrackedVerticalSpeed,
                statusSecSinceLastHeard});
            statusStrip1.Location = new Point(220, 639);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Padding = new Padding(1, 0, 15, 0);
            statusStrip1.Size = new Size(1066, 30);
            statusStrip1.TabIndex = 7;
            statusStrip1.Text = "statusStrip1";
            statusStrip1.ItemClicked += new ToolStripItemClickedEventHandler(statusStrip1_ItemClicked);
            // 
            // statusLatLon
            // 
            statusLatLon.AutoSize = false;
            statusLatLon.BorderStyle = Border3DStyle.Etched;
            statusLatLon.Name = "statusLatLon";
            statusLatLon.Size = new Size(120, 25);
            statusLatLon.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // statusZoomLevel
            // 
            statusZoomLevel.AutoSize = false;
            statusZoomLevel.Name = "statusZoomLevel";
            statusZoomLevel.Size = new Size(45, 25);
            statusZoomLevel.Text = "Z: ";
            // 
            // statusGPS
            // 
            statusGPS.AutoSize = false;
            statusGPS.BorderSides = ToolStripStatusLabelBorderSides.Left | ToolStripStatusLabelBorderSides.Right;
            statusGPS.BorderStyle = Border3DStyle.Etched;
            statusGPS.Name = "statusGPS";
            statusGPS.Size = new Size(50, 25);
            statusGPS.Text = "GPS";
            // 
            // statusTNC
            // 
            statusTNC.AutoSize = false;
            statusTNC.BorderSides = ToolStripStatusLabelBorderSides.Right;
            statusTNC.BorderStyle = Border3DStyle.Etched;
            statusTNC.Name = "statusTNC";
            statusTNC.Size = new Size(50, 25);
            statusTNC.Text = "TNC";
            // 
            // statusTelnet
            // 
            statusTelnet.AutoSize = false;
            statusTelnet.BorderSides = ToolStripStatusLabelBorderSides.Right;
            statusTelnet.BorderStyle = Border3DStyle.Etched;
            statusTelnet.Name = "statusTelnet";
            statusTelnet.Size = new Size(50, 25);
            statusTelnet.Text = "APRS-IS";
            // 
            // statusSpacer1
            // 
            statusSpacer1.AutoSize = false;
            statusSpacer1.Name = "statusSpacer1";
            statusSpacer1.Size = new Size(40, 25);
            // 
            // statusPrimaryTrackedCallsign
            // 
            statusPrimaryTrackedCallsign.AutoSize = false;
            statusPrimaryTrackedCallsign.Name = "statusPrimaryTrackedCallsign";
            statusPrimaryTrackedCallsign.Size = new Size(125, 25);
            statusPrimaryTrackedCallsign.Text = "Tracking: NONE";
            statusPrimaryTrackedCallsign.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // statusPrimaryTrackedAltitude
            // 
            statusPrimaryTrackedAltitude.AutoSize = false;
            statusPrimaryTrackedAltitude.Name = "statusPrimaryTrackedAltitude";
            statusPrimaryTrackedAltitude.Size = new Size(100, 25);
            statusPrimaryTrackedAltitude.Text = "Alt: 0'";
            statusPrimaryTrackedAltitude.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // statusPrimaryTrackedCourseSpeed
            // 
            statusPrimaryTrackedCourseSpeed.AutoSize = false;
            statusPrimaryTrackedCourseSpeed.Name = "statusPrimaryTrackedCourseSpeed";
            statusPrimaryTrackedCourseSpeed.Size = new Size(125, 25);
            statusPrimaryTrackedCourseSpeed.Text = "Hdg: N at 0kts";
            // 
            // statusPrimaryTrackedVerticalSpeed
            // 
            statusPrimaryTrackedVerticalSpeed.AutoSize = false;
            statusPrimaryTrackedVerticalSpeed.Name = "statusPrimaryTrackedVerticalSpeed";
            statusPrimaryTrackedVerticalSpeed.Size = new Size(100, 25);
            statusPrimaryTrackedVerticalSpeed.Text = "Vert: 0'/min";
            // 
            // statusSecSinceLastHeard
            // 
            statusSecSinceLastHeard.Name = "statusSecSinceLastHeard";
            statusSecSinceLastHeard.Size = new Size(28, 25);
            statusSecSinceLastHeard.Text = "Sec:";
            statusSecSinceLastHeard.TextAlign = ContentAlignment.MiddleRight;
            statusSecSinceLastHeard.Click += new EventHandler(statusSecSinceLastHeard_Click);
            // 
            // timerSendPosition
            // 
            timerSendPosition.Enabled = true;
            timerSendPosition.Interval = 60000;
            timerSendPosition.Tick += new EventHandler(timerSendPosition_Tick);
            // 
            // commGPS
            // 
            commGPS.DataReceived += new SerialDataReceivedEventHandler(commGPS_DataReceived);
            // 
            // openFileDialog1
            // 
            openFileDialog1.FileName = "openFileDialog1";
            // 
            // gMap1
            // 
            gMap1.Bearing = 0F;
            gMap1.CanDragMap = true;
            gMap1.Dock = DockStyle.Fill;
            gMap1.EmptyTileColor = Color.Navy;
            gMap1.GrayScaleMode = false;
            gMap1.HelperLineOption = GMap.NET.WindowsForms.HelperLineOptions.DontShow;
            gMap1.LevelsKeepInMemory = 5;
            gMap1.Location = new Point(220, 24);
            gMap1.MarkersEnabled = true;
            gMap1.MaxZoom = 2;
            gMap1.MinZoom = 2;
            gMap1.MouseWheelZoomEnabled = true;
            gMap1.MouseWheelZoomType = GMap.NET.MouseWheelZoomType.MousePositionAndCenter;
            gMap1.Name = "gMap1";
            gMap1.NegativeMode = false;
            gMap1.PolygonsEnabled = true;
            gMap1.RetryLoadTile = 0;
            gMap1.RoutesEnabled = true;
            gMap1.ScaleMode = GMap.NET.WindowsForms.ScaleModes.Integer;
            gMap1.SelectedAreaFillColor = Color.FromArgb(33, 65, 105, 225);
            gMap1.ShowTileGridLines = false;
            gMap1.Size = new Size(1066, 615);
            gMap1.TabIndex = 10;
            gMap1.Zoom = 0D;
            gMap1.Load += new EventHandler(gMap1_Load);
            gMap1.MouseMove += new MouseEventHandler(gMap1_MouseMove);
            // 
            // menuStrip2
            // 
            menuStrip2.AutoSize = false;
            menuStrip2.BackColor = SystemColors.ControlDarkDark;
            menuStrip2.Dock = DockStyle.Left;
            menuStrip2.ImageScalingSize = new Size(20, 20);
            menuStrip2.Items.AddRange(new ToolStripItem[] {
                zoomInToolStripMenuItem,
                zoomOutToolStripMenuItem,
                panToToolStripMenuItem,
                windsToolStripMenuItem,
                trackingToolStripMenuItem1,
                mnuAnnunciate,
                adHocToolStripMenuItem,
                communicationsToolStripMenuItem,
                consolesToolStripMenuItem,
                configurationToolStripMenuItem});
            menuStrip2.Location = new Point(0, 24);
            menuStrip2.Name = "menuStrip2";
            menuStrip2.Padding = new Padding(5, 2, 0, 2);
            menuStrip2.Size = new Size(220, 645);
            menuStrip2.TabIndex = 11;
            menuStrip2.Text = "menuStrip2";
            // 
            // zoomInToolStripMenuItem
            // 
            zoomInToolStripMenuItem.AutoSize = false;
            zoomInToolStripMenuItem.BackgroundImage = Balloon_Finder.Properties.Resources.zoom_in1;
            zoomInToolStripMenuItem.BackgroundImageLayout = ImageLayout.Stretch;
            zoomInToolStripMenuItem.Font = new Font("Segoe UI Semibold", 11.25F, FontStyle.Bold);
            zoomInToolStripMenuItem.ForeColor = SystemColors.ControlLight;
            zoomInToolStripMenuItem.ImageAlign = ContentAlignment.MiddleLeft;
            zoomInToolStripMenuItem.Name = "zoomInToolStripMenuItem";
            zoomInToolStripMenuItem.Size = new Size(204, 40);
            zoomInToolStripMenuItem.Text = "Zoom In";
            zoomInToolStripMenuItem.Click += new EventHandler(zoomInToolStripMenuItem_Click);
            // 
            // zoomOutToolStripMenuItem
            // 
            zoomOutToolStripMenuItem.AutoSize = false;
            zoomOutToolStripMenuItem.BackgroundImage = Balloon_Finder.Properties.Resources.zoom_out1;
            zoomOutToolStripMenuItem.BackgroundImageLayout = ImageLayout.Stretch;
            zoomOutToolStripMenuItem.Font = new Font("Segoe UI Semibold", 11.25F, FontStyle.Bold);
            zoomOutToolStripMenuItem.ForeColor = SystemColors.ControlLight;
            zoomOutToolStripMenuItem.Name = "zoomOutToolStripMenuItem";
            zoomOutToolStripMenuItem.Size = new Size(204, 40);
            zoomOutToolStripMenuItem.Text = "Zoom Out";
            zoomOutToolStripMenuItem.Click += new EventHandler(zoomOutToolStripMenuItem_Click);
            // 
            // panToToolStripMenuItem
            // 
            panToToolStripMenuItem.AutoSize = false;
            panToToolStripMenuItem.BackgroundImage = Balloon_Finder.Properties.Resources.pan_to1;
            panToToolStripMenuItem.BackgroundImageLayout = ImageLayout.Stretch;
            panToToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                panToMeToolStripMenuItem,
                panToBalloonToolStripMenuItem,
                panToLandingPredictionToolStripMenuItem});
            panToToolStripMenuItem.Font = new Font("Segoe UI Semibold", 11.25F, FontStyle.Bold);
            panToToolStripMenuItem.ForeColor = SystemColors.ControlLight;
            panToToolStripMenuItem.Name = "panToToolStripMenuItem";
            panToToolStripMenuItem.Size = new Size(204, 22);
            panToToolStripMenuItem.Text = "Pan to...";
            // 
            // panToMeToolStripMenuItem
            // 
            panToMeToolStripMenuItem.AutoSize = false;
            panToMeToolStripMenuItem.BackColor = SystemColors.ControlDarkDark;
            panToMeToolStripMenuItem.BackgroundImageLayout = ImageLayout.Stretch;
            panToMeToolStripMenuItem.ForeColor = SystemColors.ControlLight;
            panToMeToolStripMenuItem.Name = "panToMeToolStripMenuItem";
            panToMeToolStripMenuItem.Size = new Size(204, 40);
            panToMeToolStripMenuItem.Text = "Me";
            panToMeToolStripMenuItem.Click += new EventHandler(panToMeToolStripMenuItem_Click);
            // 
            // panToBalloonToolStripMenuItem
            // 
            panToBalloonToolStripMenuItem.AutoSize = false;
            panToBalloonToolStripMenuItem.BackColor = SystemColors.ControlDarkDark;
            panToBalloonToolStripMenuItem.BackgroundImageLayout = ImageLayout.Stretch;
            panToBalloonToolStripMenuItem.ForeColor = SystemColors.ControlLight;
            panToBalloonToolStripMenuItem.Name = "panToBalloonToolStripMenuItem";
            panToBalloonToolStripMenuItem.Size = new Size(204, 40);
            panToBalloonToolStripMenuItem.Text = "Balloon";
            panToBalloonToolStripMenuItem.Click += new EventHandler(panToBalloonToolStripMenuItem_Click);
            // 
            // panToLandingPredictionToolStripMenuItem
            // 
            panToLandingPredictionToolStripMenuItem.AutoSize = false;
            panToLandingPredictionToolStripMenuItem.BackColor = SystemColors.ControlDarkDark;
            panToLandingPredictionToolStripMenuItem.BackgroundImageLayout = ImageLayout.Stretch;
            panToLandingPredictionToolStripMenuItem.ForeColor = SystemColors.ControlLight;
            panToLandingPredictionToolStripMenuItem.Name = "panToLandingPredictionToolStripMenuItem";
            panToLandingPredictionToolStripMenuItem.Size = new Size(204, 40);
            panToLandingPredictionToolStripMenuItem.Text = "Landing Prediction";
            panToLandingPredictionToolStripMenuItem.Click += new EventHandler(panToLandingPredictionToolStripMenuItem_Click);
            // 
            // windsToolStripMenuItem
            // 
            windsToolStripMenuItem.AutoSize = false;
            windsToolStripMenuItem.BackColor = SystemColors.ControlDarkDark;
            windsToolStripMenuItem.BackgroundImage = Balloon_Finder.Properties.Resources.gfs2;
            windsToolStripMenuItem.BackgroundImageLayout = ImageLayout.Stretch;
            windsToolStripMenuItem.Font = new Font("Segoe UI Semibold", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            windsToolStripMenuItem.ForeColor = SystemColors.ControlLight;
            windsToolStripMenuItem.Name = "windsToolStripMenuItem";
            windsToolStripMenuItem.Size = new Size(204, 40);
            windsToolStripMenuItem.Text = "Winds";
            windsToolStripMenuItem.Click += new EventHandler(windsToolStripMenuItem_Click_1);
            // 
            // trackingToolStripMenuItem1
            // 
            trackingToolStripMenuItem1.AutoSize = false;
            trackingToolStripMenuItem1.BackgroundImage = Balloon_Finder.Properties.Resources.flight_stats;
            trackingToolStripMenuItem1.BackgroundImageLayout = ImageLayout.Stretch;
            trackingToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
                flightTrackingToolStripMenuItem2,
                flightInformationToolStripMenuItem});
            trackingToolStripMenuItem1.Font = new Font("Segoe UI Semibold", 11.25F, FontStyle.Bold);
            trackingToolStripMenuItem1.ForeColor = SystemColors.ControlLight;
            trackingToolStripMenuItem1.Name = "trackingToolStripMenuItem1";
            trackingToolStripMenuItem1.Size = new Size(204, 40);
            trackingToolStripMenuItem1.Text = "Flight";
            // 
            // flightTrackingToolStripMenuItem2
            // 
            flightTrackingToolStripMenuItem2.AutoSize = false;
            flightTrackingToolStripMenuItem2.BackColor = SystemColors.ControlDarkDark;
            flightTrackingToolStripMenuItem2.ForeColor = SystemColors.ControlLight;
            flightTrackingToolStripMenuItem2.Name = "flightTrackingToolStripMenuItem2";
            flightTrackingToolStripMenuItem2.Size = new Size(204, 40);
            flightTrackingToolStripMenuItem2.Text = "Tracking";
            flightTrackingToolStripMenuItem2.Click += new EventHandler(flightTrackingToolStripMenuItem2_Click);
            // 
            // flightInformationToolStripMenuItem
            // 
            flightInformationToolStripMenuItem.AutoSize = false;
            flightInformationToolStripMenuItem.BackColor = SystemColors.ControlDarkDark;
            flightInformationToolStripMenuItem.ForeColor = SystemColors.ControlLight;
            flightInformationToolStripMenuItem.Name = "flightInformationToolStripMenuItem";
            flightInformationToolStripMenuItem.Size = new Size(204, 40);
            flightInformationToolStripMenuItem.Text = "Flight Statistics";
            flightInformationToolStripMenuItem.Click += new EventHandler(flightInformationToolStripMenuItem_Click);
            // 
            // mnuAnnunciate
            // 
            mnuAnnunciate.AutoSize = false;
            mnuAnnunciate.BackgroundImage = Balloon_Finder.Properties.Resources.annunciate1;
            mnuAnnunciate.BackgroundImageLayout = ImageLayout.Stretch;
            mnuAnnunciate.Font = new Font("Segoe UI Semibold", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            mnuAnnunciate.ForeColor = SystemColors.ControlLight;
            mnuAnnunciate.Name = "mnuAnnunciate";
            mnuAnnunciate.Size = new Size(204, 40);
            mnuAnnunciate.Text = "Annunciate";
            mnuAnnunciate.Click += new EventHandler(mnuAnnunciate_Click);
            // 
            // adHocToolStripMenuItem
            // 
            adHocToolStripMenuItem.AutoSize = false;
            adHocToolStripMenuItem.BackColor = SystemColors.ControlDarkDark;
            adHocToolStripMenuItem.BackgroundImage = Balloon_Finder.Properties.Resources.adhoc;
            adHocToolStripMenuItem.BackgroundImageLayout = ImageLayout.Stretch;
            adHocToolStripMenuItem.Font = new Font("Segoe UI Semibold", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            adHocToolStripMenuItem.ForeColor = SystemColors.ControlLight;
            adHocToolStripMenuItem.Name = "adHocToolStripMenuItem";
            adHocToolStripMenuItem.Size = new Size(204, 40);
            adHocToolStripMenuItem.Text = "AdHoc";
            adHocToolStripMenuItem.Click += new EventHandler(adHocToolStripMenuItem_Click);
            // 
            // communicationsToolStripMenuItem
            // 
            communicationsToolStripMenuItem.AutoSize = false;
            communicationsToolStripMenuItem.BackgroundImage = Balloon_Finder.Properties.Resources.communications;
            communicationsToolStripMenuItem.BackgroundImageLayout = ImageLayout.Stretch;
            communicationsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                communicationsTNCToolStripMenuItem1,
                communicationsGPSToolStripMenuItem,
                communicationsAPRSISToolStripMenuItem});
            communicationsToolStripMenuItem.Font = new Font("Segoe UI Semibold", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            communicationsToolStripMenuItem.ForeColor = SystemColors.ControlLight;
            communicationsToolStripMenuItem.Name = "communicationsToolStripMenuItem";
            communicationsToolStripMenuItem.Size = new Size(204, 40);
            communicationsToolStripMenuItem.Text = "Comms";
            // 
            // communicationsTNCToolStripMenuItem1
            // 
            communicationsTNCToolStripMenuItem1.AutoSize = false;
            communicationsTNCToolStripMenuItem1.BackColor = SystemColors.ControlDarkDark;
            communicationsTNCToolStripMenuItem1.BackgroundImageLayout = ImageLayout.Stretch;
            communicationsTNCToolStripMenuItem1.ForeColor = SystemColors.ControlLight;
            communicationsTNCToolStripMenuItem1.Name = "communicationsTNCToolStripMenuItem1";
            communicationsTNCToolStripMenuItem1.Size = new Size(204, 40);
            communicationsTNCToolStripMenuItem1.Text = "Open TNC Port";
            communicationsTNCToolStripMenuItem1.Click += new EventHandler(communicationsTNCToolStripMenuItem1_Click);
            // 
            // communicationsGPSToolStripMenuItem
            // 
            communicationsGPSToolStripMenuItem.AutoSize = false;
            communicationsGPSToolStripMenuItem.BackColor = SystemColors.ControlDarkDark;
            communicationsGPSToolStripMenuItem.BackgroundImageLayout = ImageLayout.Stretch;
            communicationsGPSToolStripMenuItem.ForeColor = SystemColors.ControlLight;
            communicationsGPSToolStripMenuItem.Name = "communicationsGPSToolStripMenuItem";
            communicationsGPSToolStripMenuItem.Size = new Size(204, 40);
            communicationsGPSToolStripMenuItem.Text = "Open GPS Port";
            communicationsGPSToolStripMenuItem.Click += new EventHandler(communicationsGPSToolStripMenuItem_Click);
            // 
            // communicationsAPRSISToolStripMenuItem
            // 
            communicationsAPRSISToolStripMenuItem.AutoSize = false;
            communicationsAPRSISToolStripMenuItem.BackColor = SystemColors.ControlDarkDark;
            communicationsAPRSISToolStripMenuItem.BackgroundImageLayout = ImageLayout.Stretch;
            communicationsAPRSISToolStripMenuItem.ForeColor = SystemColors.ControlLight;
            communicationsAPRSISToolStripMenuItem.Name = "communicationsAPRSISToolStripMenuItem";
            communicationsAPRSISToolStripMenuItem.Size = new Size(204, 40);
            communicationsAPRSISToolStripMenuItem.Text = "Open APRS-IS Port";
            communicationsAPRSISToolStripMenuItem.Click += new EventHandler(communicationsAPRSISToolStripMenuItem_Click);
            // 
            // consolesToolStripMenuItem
            // 
            consolesToolStripMenuItem.AutoSize = false;
            consolesToolStripMenuItem.BackgroundImage = Balloon_Finder.Properties.Resources.console1;
            consolesToolStripMenuItem.BackgroundImageLayout = ImageLayout.Stretch;
            consolesToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                consoleTNCToolStripMenuItem,
                consoleAPRSISToolStripMenuItem});
            consolesToolStripMenuItem.Font = new Font("Segoe UI Semibold", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            consolesToolStripMenuItem.ForeColor = SystemColors.ControlLight;
            consolesToolStripMenuItem.Name = "consolesToolStripMenuItem";
            consolesToolStripMenuItem.Size = new Size(204, 22);
            consolesToolStripMenuItem.Text = "Consoles";
            // 
            // consoleTNCToolStripMenuItem
            // 
            consoleTNCToolStripMenuItem.AutoSize = false;
            consoleTNCToolStripMenuItem.BackColor = SystemColors.ControlDarkDark;
            consoleTNCToolStripMenuItem.BackgroundImageLayout = ImageLayout.Stretch;
            consoleTNCToolStripMenuItem.ForeColor = SystemColors.ControlLight;
            consoleTNCToolStripMenuItem.Name = "consoleTNCToolStripMenuItem";
            consoleTNCToolStripMenuItem.Size = new Size(204, 40);
            consoleTNCToolStripMenuItem.Text = "TNC Console";
            consoleTNCToolStripMenuItem.Click += new EventHandler(consoleTNCToolStripMenuItem_Click);
            // 
            // consoleAPRSISToolStripMenuItem
            // 
            consoleAPRSISToolStripMenuItem.AutoSize = false;
            consoleAPRSISToolStripMenuItem.BackColor = SystemColors.ControlDarkDark;
            consoleAPRSISToolStripMenuItem.BackgroundImageLayout = ImageLayout.Stretch;
            consoleAPRSISToolStripMenuItem.ForeColor = SystemColors.ControlLight;
            consoleAPRSISToolStripMenuItem.Name = "consoleAPRSISToolStripMenuItem";
            consoleAPRSISToolStripMenuItem.Size = new Size(204, 40);
            consoleAPRSISToolStripMenuItem.Text = "APRS-IS Console";
            consoleAPRSISToolStripMenuItem.Click += new EventHandler(consoleAPRSISToolStripMenuItem_Click);
            // 
            // configurationToolStripMenuItem
            // 
            configurationToolStripMenuItem.AutoSize = false;
            configurationToolStripMenuItem.BackgroundImage = Balloon_Finder.Properties.Resources.configuration1;
            configurationToolStripMenuItem.BackgroundImageLayout = ImageLayout.Stretch;
            configurationToolStripMenuItem.Font = new Font("Segoe UI Semibold", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            configurationToolStripMenuItem.ForeColor = SystemColors.ControlLight;
            configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            configurationToolStripMenuItem.Size = new Size(204, 40);
            configurationToolStripMenuItem.Text = "Config";
            configurationToolStripMenuItem.Click += new EventHandler(configurationToolStripMenuItem_Click_1);
            // 
            // menuStrip1
            // 
            menuStrip1.ImageScalingSize = new Size(20, 20);
            menuStrip1.Items.AddRange(new ToolStripItem[] {
                mnuFile,
                mnuView,
                mnuStations,
                mnuMaps,
                mnuPredictions,
                mnuTools,
                mnuDebug,
                mnuHelp});
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Padding = new Padding(5, 2, 0, 2);
            menuStrip1.Size = new Size(1286, 24);
            menuStrip1.TabIndex = 12;
            menuStrip1.Text = "menuStrip3";
            // 
            // mnuFile
            // 
            mnuFile.DropDownItems.AddRange(new ToolStripItem[] {
                toolStripSeparator11,
                mnuFileExit});
            mnuFile.Name = "mnuFile";
            mnuFile.Size = new Size(37, 20);
            mnuFile.Text = "File";
            // 
            // toolStripSeparator11
            // 
            toolStripSeparator11.Name = "toolStripSeparator11";
            toolStripSeparator11.Size = new Size(90, 6);
            // 
            // mnuFileExit
            // 
            mnuFileExit.Name = "mnuFileExit";
            mnuFileExit.Size = new Size(93, 22);
            mnuFileExit.Text = "Exit";
            mnuFileExit.Click += new EventHandler(mnuFileExit_Click);
            // 
            // mnuView
            // 
            mnuView.DropDownItems.AddRange(new ToolStripItem[] {
                mnuViewErrorLog,
                mnuViewTrackedBalloonLog,
                mnuViewSeeAllLogs,
                toolStripSeparator1,
                mnuViewFlightStatistics,
                toolStripSeparator7,
                mnuViewTNCConsole,
                mnuViewAPRSISConsole});
            mnuView.Name = "mnuView";
            mnuView.Size = new Size(44, 20);
            mnuView.Text = "View";
            // 
            // mnuViewErrorLog
            // 
            mnuViewErrorLog.Name = "mnuViewErrorLog";
            mnuViewErrorLog.Size = new Size(234, 22);
            mnuViewErrorLog.Text = "Error Log";
            mnuViewErrorLog.Click += new EventHandler(mnuViewErrorLog_Click);
            // 
            // mnuViewTrackedBalloonLog
            // 
            mnuViewTrackedBalloonLog.Name = "mnuViewTrackedBalloonLog";
            mnuViewTrackedBalloonLog.Size = new Size(234, 22);
            mnuViewTrackedBalloonLog.Text = "Tracked Balloon Log";
            mnuViewTrackedBalloonLog.Click += new EventHandler(mnuViewTrackedBalloonLog_Click);
            // 
            // mnuViewSeeAllLogs
            // 
            mnuViewSeeAllLogs.Name = "mnuViewSeeAllLogs";
            mnuViewSeeAllLogs.Size = new Size(234, 22);
            mnuViewSeeAllLogs.Text = "See All Logs";
            mnuViewSeeAllLogs.Click += new EventHandler(mnuViewSeeAllLogs_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(231, 6);
            // 
            // mnuViewFlightStatistics
            // 
            mnuViewFlightStatistics.Name = "mnuViewFlightStatistics";
            mnuViewFlightStatistics.Size = new Size(234, 22);
            mnuViewFlightStatistics.Text = "Flight Statistics";
            mnuViewFlightStatistics.Click += new EventHandler(mnuViewFlightStatistics_Click);
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Size = new Size(231, 6);
            // 
            // mnuViewTNCConsole
            // 
            mnuViewTNCConsole.Name = "mnuViewTNCConsole";
            mnuViewTNCConsole.ShortcutKeys = Keys.Control | Keys.Shift | Keys.D2;
            mnuViewTNCConsole.Size = new Size(234, 22);
            mnuViewTNCConsole.Text = "TNC Console";
            mnuViewTNCConsole.Click += new EventHandler(mnuViewTNCConsole_Click);
            // 
            // mnuViewAPRSISConsole
            // 
            mnuViewAPRSISConsole.Name = "mnuViewAPRSISConsole";
            mnuViewAPRSISConsole.ShortcutKeys = Keys.Control | Keys.Shift | Keys.D3;
            mnuViewAPRSISConsole.Size = new Size(234, 22);
            mnuViewAPRSISConsole.Text = "APRS-IS Console";
            mnuViewAPRSISConsole.Click += new EventHandler(mnuViewAPRSISConsole_Click);
            // 
            // mnuStations
            // 
            mnuStations.DropDownItems.AddRange(new ToolStripItem[] {
                mnuStationsTracking,
                toolStripMenuItem2,
                mnuStationsMyStationSendPositionNow});
            mnuStations.Name = "mnuStations";
            mnuStations.Size = new Size(61, 20);
            mnuStations.Text = "Stations";
            // 
            // mnuStationsTracking
            // 
            mnuStationsTracking.Name = "mnuStationsTracking";
            mnuStationsTracking.ShortcutKeys = Keys.Control | Keys.T;
            mnuStationsTracking.Size = new Size(185, 22);
            mnuStationsTracking.Text = "Tracking";
            mnuStationsTracking.Click += new EventHandler(mnuStationsTracking_Click);
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new Size(182, 6);
            // 
            // mnuStationsMyStationSendPositionNow
            // 
            mnuStationsMyStationSendPositionNow.Name = "mnuStationsMyStationSendPositionNow";
            mnuStationsMyStationSendPositionNow.ShortcutKeyDisplayString = "";
            mnuStationsMyStationSendPositionNow.ShortcutKeys = Keys.F9;
            mnuStationsMyStationSendPositionNow.Size = new Size(185, 22);
            mnuStationsMyStationSendPositionNow.Text = "Send My Position";
            mnuStationsMyStationSendPositionNow.Click += new EventHandler(mnuStationsMyStationSendPositionNow_Click);
            // 
            // mnuMaps
            // 
            mnuMaps.DropDownItems.AddRange(new ToolStripItem[] {
                mnuMapsDownloadMaps,
                tESTToolStripMenuItem});
            mnuMaps.Name = "mnuMaps";
            mnuMaps.Size = new Size(48, 20);
            mnuMaps.Text = "Maps";
            // 
            // mnuMapsDownloadMaps
            // 
            mnuMapsDownloadMaps.Enabled = false;
            mnuMapsDownloadMaps.Name = "mnuMapsDownloadMaps";
            mnuMapsDownloadMaps.Size = new Size(160, 22);
            mnuMapsDownloadMaps.Text = "Download Maps";
            mnuMapsDownloadMaps.Click += new EventHandler(mnuMapsDownloadMaps_Click);
            // 
            // tESTToolStripMenuItem
            // 
            tESTToolStripMenuItem.Name = "tESTToolStripMenuItem";
            tESTToolStripMenuItem.Size = new Size(160, 22);
            // 
            // mnuPredictions
            // 
            mnuPredictions.DropDownItems.AddRange(new ToolStripItem[] {
                mnuPredictionsImportWindsAloft,
                toolStripSeparator9,
                mnuPredictionsAdHocPrediction});
            mnuPredictions.Name = "mnuPredictions";
            mnuPredictions.Size = new Size(78, 20);
            mnuPredictions.Text = "Predictions";
            // 
            // mnuPredictionsImportWindsAloft
            // 
            mnuPredictionsImportWindsAloft.Name = "mnuPredictionsImportWindsAloft";
            mnuPredictionsImportWindsAloft.ShortcutKeys = Keys.Control | Keys.W;
            mnuPredictionsImportWindsAloft.Size = new Size(220, 22);
            mnuPredictionsImportWindsAloft.Text = "Import Winds Aloft";
            mnuPredictionsImportWindsAloft.Click += new EventHandler(mnuPredictionsImportWindsAloft_Click);
            // 
            // toolStripSeparator9
            // 
            toolStripSeparator9.Name = "toolStripSeparator9";
            toolStripSeparator9.Size = new Size(217, 6);
            // 
            // mnuPredictionsAdHocPrediction
            // 
            mnuPredictionsAdHocPrediction.Name = "mnuPredictionsAdHocPrediction";
            mnuPredictionsAdHocPrediction.Size = new Size(220, 22);
            mnuPredictionsAdHocPrediction.Text = "Ad-Hoc Prediction";
            mnuPredictionsAdHocPrediction.Click += new EventHandler(mnuPredictionsAdHocPrediction_Click);
            // 
            // mnuTools
            // 
            mnuTools.DropDownItems.AddRange(new ToolStripItem[] {
                mnuToolsOpenGPSPort,
                mnuToolsOpenTNCPort,
                mnuToolsOpenAPRSISPort,
                toolStripSeparator10,
                mnuToolsResetTNC,
                mnuToolsResetHasBurst,
                toolStripSeparator12,
                mnuToolsOptions,
                toolStripMenuItem1,
                keepComputerAwakeToolStripMenuItem});
            mnuTools.Name = "mnuTools";
            mnuTools.Size = new Size(46, 20);
            mnuTools.Text = "Tools";
            // 
            // mnuToolsOpenGPSPort
            // 
            mnuToolsOpenGPSPort.Name = "mnuToolsOpenGPSPort";
            mnuToolsOpenGPSPort.ShortcutKeys = Keys.Control | Keys.D1;
            mnuToolsOpenGPSPort.Size = new Size(213, 22);
            mnuToolsOpenGPSPort.Text = "Open GPS Port";
            mnuToolsOpenGPSPort.Click += new EventHandler(mnuToolsOpenGPSPort_Click);
            // 
            // mnuToolsOpenTNCPort
            // 
            mnuToolsOpenTNCPort.Name = "mnuToolsOpenTNCPort";
            mnuToolsOpenTNCPort.ShortcutKeys = Keys.Control | Keys.D2;
            mnuToolsOpenTNCPort.Size = new Size(213, 22);
            mnuToolsOpenTNCPort.Text = "Open TNC Port";
            mnuToolsOpenTNCPort.Click += new EventHandler(mnuToolsOpenTNCPort_Click);
            // 
            // mnuToolsOpenAPRSISPort
            // 
            mnuToolsOpenAPRSISPort.Name = "mnuToolsOpenAPRSISPort";
            mnuToolsOpenAPRSISPort.ShortcutKeys = Keys.Control | Keys.D3;
            mnuToolsOpenAPRSISPort.Size = new Size(213, 22);
            mnuToolsOpenAPRSISPort.Text = "Open APRS-IS Port";
            mnuToolsOpenAPRSISPort.Click += new EventHandler(mnuToolsOpenAPRSISPort_Click);
            // 
            // toolStripSeparator10
            // 
            toolStripSeparator10.Name = "toolStripSeparator10";
            toolStripSeparator10.Size = new Size(210, 6);
            // 
            // mnuToolsResetTNC
            // 
            mnuToolsResetTNC.Name = "mnuToolsResetTNC";
            mnuToolsResetTNC.Size = new Size(213, 22);
            mnuToolsResetTNC.Text = "Reset TNC";
            mnuToolsResetTNC.Click += new EventHandler(mnuToolsResetTNC_Click);
            // 
            // mnuToolsResetHasBurst
            // 
            mnuToolsResetHasBurst.Name = "mnuToolsResetHasBurst";
            mnuToolsResetHasBurst.Size = new Size(213, 22);
            mnuToolsResetHasBurst.Text = "Reset Has-Burst";
            mnuToolsResetHasBurst.Click += new EventHandler(mnuToolsResetHasBurst_Click);
            // 
            // toolStripSeparator12
            // 
            toolStripSeparator12.Name = "toolStripSeparator12";
            toolStripSeparator12.Size = new Size(210, 6);
            // 
            // mnuToolsOptions
            // 
            mnuToolsOptions.Name = "mnuToolsOptions";
            mnuToolsOptions.Size = new Size(213, 22);
            mnuToolsOptions.Text = "Configuration";
            mnuToolsOptions.Click += new EventHandler(mnuToolsOptions_Click);
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new Size(210, 6);
            // 
            // keepComputerAwakeToolStripMenuItem
            // 
            keepComputerAwakeToolStripMenuItem.Name = "keepComputerAwakeToolStripMenuItem";
            keepComputerAwakeToolStripMenuItem.Size = new Size(213, 22);
            keepComputerAwakeToolStripMenuItem.Text = "Keep Computer Awake";
            keepComputerAwakeToolStripMenuItem.Click += new EventHandler(keepComputerAwakeToolStripMenuItem_Click);
            // 
            // mnuDebug
            // 
            mnuDebug.DropDownItems.AddRange(new ToolStripItem[] {
                mnuDebugDebugWindow,
                visualizeWindsAloftToolStripMenuItem});
            mnuDebug.Name = "mnuDebug";
            mnuDebug.Size = new Size(54, 20);
            mnuDebug.Text = "Debug";
            // 
            // mnuDebugDebugWindow
            // 
            mnuDebugDebugWindow.Name = "mnuDebugDebugWindow";
            mnuDebugDebugWindow.Size = new Size(184, 22);
            mnuDebugDebugWindow.Text = "Debug Window";
            mnuDebugDebugWindow.Click += new EventHandler(debugWindowToolStripMenuItem_Click);
            // 
            // visualizeWindsAloftToolStripMenuItem
            // 
            visualizeWindsAloftToolStripMenuItem.Name = "visualizeWindsAloftToolStripMenuItem";
            visualizeWindsAloftToolStripMenuItem.Size = new Size(184, 22);
            visualizeWindsAloftToolStripMenuItem.Text = "Visualize Winds Aloft";
            visualizeWindsAloftToolStripMenuItem.Click += new EventHandler(visualizeWindsAloftToolStripMenuItem_Click);
            // 
            // mnuHelp
            // 
            mnuHelp.DropDownItems.AddRange(new ToolStripItem[] {
                mnuHelpContents,
                mnuHelpAbout});
            mnuHelp.Name = "mnuHelp";
            mnuHelp.Size = new Size(44, 20);
            mnuHelp.Text = "Help";
            // 
            // mnuHelpContents
            // 
            mnuHelpContents.Name = "mnuHelpContents";
            mnuHelpContents.Size = new Size(122, 22);
            mnuHelpContents.Text = "Contents";
            mnuHelpContents.Click += new EventHandler(mnuHelpContents_Click);
            // 
            // mnuHelpAbout
            // 
            mnuHelpAbout.Name = "mnuHelpAbout";
            mnuHelpAbout.Size = new Size(122, 22);
            mnuHelpAbout.Text = "About";
            mnuHelpAbout.Click += new EventHandler(mnuHelpAbout_Click);
            // 
            // frmMain
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(1286, 669);
            Controls.Add(gMap1);
            Controls.Add(statusStrip1);
            Controls.Add(menuStrip2);
            Controls.Add(menuStrip1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MinimumSize = new Size(958, 708);
            Name = "frmMain";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Balloon Finder";
            Load += new EventHandler(frmMain_Load);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            menuStrip2.ResumeLayout(false);
            menuStrip2.PerformLayout();
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
