/*
 * Starts the Windows Forms message loop with the main form and holds single shared instances of
 * the station list, the own station, the map downloader, the TNC and APRSIS objects, and the error
 * log.
 */
using System;
using System.Windows.Forms;

namespace Balloon_Finder
{
	internal static class Program
	{
		/// <summary>
		/// Version of Map Viewer.
		/// </summary>
		public static string mapViewerVersion;

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new frmMain());
		}

		public static Stations Stations = new Stations();
		public static MyStation MyStation = new MyStation();
		public static MapsDownloader oMapsDownloader = new MapsDownloader();
		public static TNC oTNC = new TNC();
		public static APRSIS oAPRSIS = new APRSIS();
		public static Log ErrorLog = new Log("Error.log", true, true);


	}
}
