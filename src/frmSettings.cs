/*
 * Edits the application's stored Settings through a five-tab modal dialog, and on OK also copies
 * the station position into Program.MyStation. On Load, frmSettings_Load fills both serial port
 * lists with COM1 to COM50, tagging ports that exist with a WMI device description. It then calls
 * loadSettings, which copies the stored values into the controls and clears _formChanged. Most
 * controls' change events set _formChanged, which the closing handler uses to ask before edits are
 * discarded. btnOK_Click checks the position fields, then saveSettings maps control state back
 * into Settings, turning combo text into numeric codes and feet into meters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Balloon_Finder
{
	public class frmSettings : Form
	{
		// true if anything was changed on the form (used for form closing)
		private bool _formChanged;
		/// <summary>
		/// Server hosts loaded by loadSettings, added to the server combo in the same order, so a
		/// combo index picks the matching host and its port.
		/// </summary>
		private SAPRSISServers.APRSISHost[] _APRSISList;
		private System.ComponentModel.IContainer components;
		private TabControl tabPages;
		private TabPage tabPage1;
		private TabPage tabPage2;
		private TabPage tabPage4;
		private Button btnOK;
		private Button btnCancel;
		private TextBox txtAPRSTelnetPort;
		private Label label2;
		private Label label1;
		private TextBox txtAPRSTelnetPassword;
		private TextBox txtAPRSTelnetCallsign;
		private Label label4;
		private Label label3;
		private Label label6;
		private Label label5;
		private ComboBox cmboTNCFlowControl;
		private ComboBox cmboTNCBaud;
		private ComboBox cmboTNCCommPort;
		private Label label7;
		private Label label8;
		private ComboBox cmboTNCType;
		private Label label9;
		private TextBox txtAPRSFilterText;
		private GroupBox groupBox2;
		private Label label11;
		private Label label10;
		private ComboBox cmboGPSBaudRate;
		private ComboBox cmboGPSCommPort;
		private GroupBox groupBox1;
		private TextBox txtMyStationAltitude;
		private Label label15;
		private Label label14;
		private Label label13;
		private TextBox txtMyStationLongitude;
		private TextBox txtMyStationLatitude;
		private Label label17;
		private ComboBox cmboMySymbolGPS;
		private TabPage tabPage3;
		private CheckBox chkGenAutoTelnet;
		private CheckBox chkGenAutoTNC;
		private CheckBox chkGenAutoGPS;
		private CheckBox chkGenPlotNontracked;
		private ComboBox cmboAPRSTelnetServer;
		private Label label12;
		private TextBox txtMyCallsign;
		private Label label16;
		private Label label19;
		private TextBox txtPlotRadius;
		private Label label18;
		private Label label20;
		private Label label21;
		private TabPage tabPage5;
		private Label label23;
		private Label label22;
		private TextBox txtBeaconComment;
		private NumericUpDown txtBeaconFrequency;
		private CheckBox chkBeaconToTelnet;
		private CheckBox chkBeaconToRF;
		private Label label24;
		private CheckBox chkUseMetricUnits;
		private NumericUpDown txtMinutesBetweenAnnunciation;
		private CheckBox chkVoiceAnnunciate;
		private Label label25;
		private LinkLabel linkLabel1;
		private GroupBox groupBox3;
		private RadioButton radIgateAll;
		private RadioButton radIgateTracked;
		private RadioButton radIGateNone;
		private CheckBox chkGenPlotIgnoreNoise;

		public frmSettings()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Closing runs frmSettings_FormClosing, which may ask before edits are discarded.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Nothing is saved until the position reads as numbers, latitude and longitude with a
			// '.' decimal point, so the dialog stays open.
			double dbValue;
			// TryParse also fails on empty text, so a blank position field blocks saving.
			if (!double.TryParse(txtMyStationLatitude.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out dbValue) ||
				!double.TryParse(txtMyStationLongitude.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out dbValue) || !double.TryParse(txtMyStationAltitude.Text, out dbValue)) {
				MessageBox.Show("My Station's latitude and longitude must be numbers such as 39.8333, and its altitude a number.", "Balloon Finder", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			saveSettings();
			Close();
		}

		/// <summary>Save settings entered from the form</summary>
		private void saveSettings()
		{
			// General tab
			if (chkVoiceAnnunciate.Checked) {
				// this also serves as our global indicator of whether or not we're doing voice annunciation
				Settings.MinutesBetweenAnnunciate = Convert.ToInt16(txtMinutesBetweenAnnunciation.Value);
			}
			else {
				// Zero is how an unchecked voice option is stored, and loadSettings reads 0 back
				// as unchecked.
				Settings.MinutesBetweenAnnunciate = 0;
			}
			Settings.CommGPSAutoStart = chkGenAutoGPS.Checked;
			Settings.CommTNCAutoStart = chkGenAutoTNC.Checked;
			Settings.APRSTelnetAutoStart = chkGenAutoTelnet.Checked;
			Settings.PlotNontrackedStations = chkGenPlotNontracked.Checked;
			// Falls back to 250 when the text is not an integer, e.g. "abc" or "" gives 250.
			Settings.PlotRadius = getIntFromText(txtPlotRadius.Text, 250);
			Settings.PlotIgnoreNoise = chkGenPlotIgnoreNoise.Checked;
			Settings.UseMetricUnits = chkUseMetricUnits.Checked;

			// APRS-IS Configuration
			Settings.APRSTelnetServer = cmboAPRSTelnetServer.Text;
			int prt = getIntFromText(txtAPRSTelnetPort.Text, 23);
			// Writes the parsed port back so the box shows what was stored, e.g. "23x" becomes
			// "23".
			txtAPRSTelnetPort.Text = prt.ToString();
			Settings.APRSTelnetPort = prt;

			Settings.APRSTelnetCallsign = txtAPRSTelnetCallsign.Text;
			Settings.APRSTelnetPassword = txtAPRSTelnetPassword.Text;
			Settings.APRSTelnetFilter = txtAPRSFilterText.Text;
			// Modes are 0 none, 1 tracked, 2 all; if no radio button is checked, none of the three
			// branches runs and iGateMode keeps its previous value.
			if (radIGateNone.Checked) {
				Settings.iGateMode = 0;
			}
			if (radIgateTracked.Checked) {
				Settings.iGateMode = 1;
			}
			if (radIgateAll.Checked) {
				Settings.iGateMode = 2;
			}

			// TNC Communications
			Settings.MyStationCallsign = txtMyCallsign.Text;
			// Items read like "COM3 - USB Serial Device" or just "COM7", so the text before the
			// first space is the port name, here "COM3".
			Settings.commTNCPortName = cmboTNCCommPort.SelectedItem.ToString().Split(' ')[0];
			Settings.commTNCBaudRate = Convert.ToInt32(cmboTNCBaud.SelectedItem);
			// Combo text maps to TNC type codes 1, 2, 11 and 12; any other text saves as 1, and
			// loadSettings maps the codes back to entries.
			switch (cmboTNCType.SelectedItem.ToString()) {
				case "Generic Terminal Mode TNC":
					Settings.commTNCType = 1;
					break;
				case "Generic KISS TNC":
					Settings.commTNCType = 2;
					break;
				case "KPC-3 (Terminal Mode)":
					Settings.commTNCType = 11;
					break;
				case "KPC-3 (KISS)":
					Settings.commTNCType = 12;
					break;
				default:
					Settings.commTNCType = 1;
					break;
			}
			// Flow control codes run 0 to 3; "No Flow Control" falls to the default and saves as
			// 0.
			switch (cmboTNCFlowControl.SelectedItem.ToString()) {
				case "Xon/Xoff":
					Settings.commTNCHandShake = 1;
					break;
				case "RTS":
					Settings.commTNCHandShake = 2;
					break;
				case "RTS and Xon/Xoff":
					Settings.commTNCHandShake = 3;
					break;
				default:
					Settings.commTNCHandShake = 0;
					break;
			}

			// My Station
			Settings.MyStationSymbolGPS = cmboMySymbolGPS.SelectedItem.ToString().Substring(0, 2);

			// GPS
			Settings.commGPSPortName = cmboGPSCommPort.SelectedItem.ToString().Split(' ')[0];
			Settings.commGPSBaudRate = Convert.ToInt32(cmboGPSBaudRate.SelectedItem.ToString());
			Settings.MyStationLatitude = txtMyStationLatitude.Text;
			Settings.MyStationLongitude = txtMyStationLongitude.Text;
			// The box holds feet but Settings stores whole meters; Convert.ToInt32 rounds the
			// converted float to the nearest integer.
			Settings.MyStationAltitude = Convert.ToInt32(GeoMath.ConvertFeetToMeters(Convert.ToSingle(txtMyStationAltitude.Text)));

			// Load the values to their live variables
			Program.MyStation.SymbolNumber = Convert.ToInt16(Settings.MyStationSymbolGPS, 16);
			// Invariant culture matches the check in btnOK_Click, so "39.8333" parses the same
			// under any regional number format.
			Program.MyStation.Latitude = Convert.ToDouble(Settings.MyStationLatitude, CultureInfo.InvariantCulture);
			Program.MyStation.Longitude = Convert.ToDouble(Settings.MyStationLongitude, CultureInfo.InvariantCulture);
			Program.MyStation.Altitude = Settings.MyStationAltitude;

			// Beacon
			Settings.BeaconRFEnabled = chkBeaconToRF.Checked;
			Settings.BeaconTelnetEnabled = chkBeaconToTelnet.Checked;
			Settings.BeaconDelayMinutes = (int)txtBeaconFrequency.Value;
			Settings.BeaconComment = txtBeaconComment.Text;
		}

		/// <summary>Convert a text value to an integer, or return default if not possible</summary>
		/// <param name="TextValue">Value to convert</param>
		/// <param name="Default">Default value if conversion isn't possible</param>
		/// <returns>Converted integer</returns>
		private int getIntFromText(string TextValue, int Default)
		{
			// Convert.ToInt32 throws on non-numeric or out-of-range text, and the empty catch then
			// leaves Default in place; a null TextValue converts to 0 rather than Default.
			int retVal = Default;
			try {
				retVal = Convert.ToInt32(TextValue);
			}
			catch (Exception) {
			}
			return retVal;
		}

		/// <summary>Load settings into the form</summary>
		private void loadSettings()
		{
			// General tab
			if (Settings.MinutesBetweenAnnunciate != 0) {
				// presence of a value indicates that we are doing voice annunciation...so set it to true
				chkVoiceAnnunciate.Checked = true;
				// Setting Checked above has already run chkVoiceAnnunciate_CheckedChanged, which
				// forced Value to 5, so the saved value is assigned afterwards to win; Minimum
				// goes first because a NumericUpDown rejects a Value below its Minimum.
				txtMinutesBetweenAnnunciation.Minimum = 1;
				txtMinutesBetweenAnnunciation.Value = Settings.MinutesBetweenAnnunciate;
				txtMinutesBetweenAnnunciation.Enabled = true;
			}
			else {
				chkVoiceAnnunciate.Checked = false;
				txtMinutesBetweenAnnunciation.Enabled = false;
				// Minimum drops to 0 before Value is set to 0, otherwise the control would reject
				// the value.
				txtMinutesBetweenAnnunciation.Minimum = 0;
				txtMinutesBetweenAnnunciation.Value = 0;
			}
			chkGenAutoGPS.Checked = Settings.CommGPSAutoStart;
			chkGenAutoTNC.Checked = Settings.CommTNCAutoStart;
			chkGenAutoTelnet.Checked = Settings.APRSTelnetAutoStart;
			chkGenPlotNontracked.Checked = Settings.PlotNontrackedStations;
			txtPlotRadius.Text = Settings.PlotRadius.ToString();
			chkGenPlotIgnoreNoise.Checked = Settings.PlotIgnoreNoise;

			chkUseMetricUnits.Checked = Settings.UseMetricUnits;

			// APRS-IS Configuration
			SAPRSISServers serverList = SAPRSISServers.Deserialize();
			// HostList can be null; then the combo gets no items and the server is taken only as
			// typed text.
			_APRSISList = serverList.HostList;
			if (_APRSISList != null) {
				for (int i = 0; i < _APRSISList.Length; i++) {
					cmboAPRSTelnetServer.Items.Add(_APRSISList[i].Hostname);
				}
			}

			// Set before the port, since a server name matching an item can select it and that
			// handler overwrites the port box; the stored port assigned next takes precedence.
			cmboAPRSTelnetServer.Text = Settings.APRSTelnetServer;
			txtAPRSTelnetPort.Text = Settings.APRSTelnetPort.ToString();
			txtAPRSTelnetCallsign.Text = Settings.APRSTelnetCallsign;
			txtAPRSTelnetPassword.Text = Settings.APRSTelnetPassword;
			txtAPRSFilterText.Text = Settings.APRSTelnetFilter;
			// Unknown modes fall to None, so after loading one of the three radio buttons is
			// checked.
			switch (Settings.iGateMode) {
				case 1:
					radIgateTracked.Checked = true;
					break;
				case 2:
					radIgateAll.Checked = true;
					break;
				default:
					radIGateNone.Checked = true;
					break;
			}

			// TNC Communications
			txtMyCallsign.Text = Settings.MyStationCallsign;
			// Prefix match against the "COMn - description" items, stopping at the first hit; as
			// items run from COM1 upward, "COM1" matches its own entry before "COM10", and an
			// empty stored name matches the first item.
			foreach (string item in cmboTNCCommPort.Items) {
				if (item.StartsWith(Settings.commTNCPortName)) {
					cmboTNCCommPort.SelectedIndex = cmboTNCCommPort.Items.IndexOf(item);
					break;
				}
			}
			// IndexOf returns -1 when the stored rate is not in the list, which leaves the combo
			// with no selection.
			cmboTNCBaud.SelectedIndex = cmboTNCBaud.Items.IndexOf(Settings.commTNCBaudRate.ToString());
			switch (Settings.commTNCType) {
				case 1:
					cmboTNCType.SelectedIndex = cmboTNCType.Items.IndexOf("Generic Terminal Mode TNC");
					break;
				case 2:
					cmboTNCType.SelectedIndex = cmboTNCType.Items.IndexOf("Generic KISS TNC");
					break;
				case 11:
					cmboTNCType.SelectedIndex = cmboTNCType.Items.IndexOf("KPC-3 (Terminal Mode)");
					break;
				case 12:
					cmboTNCType.SelectedIndex = cmboTNCType.Items.IndexOf("KPC-3 (KISS)");
					break;
				// Unknown type codes select the Generic KISS entry, while saveSettings turns
				// unknown text into code 1.
				default:
					cmboTNCType.SelectedIndex = cmboTNCType.Items.IndexOf("Generic KISS TNC");
					break;
			}
			switch (Settings.commTNCHandShake) {
				case 1:
					cmboTNCFlowControl.SelectedIndex = cmboTNCFlowControl.Items.IndexOf("Xon/Xoff");
					break;
				case 2:
					cmboTNCFlowControl.SelectedIndex = cmboTNCFlowControl.Items.IndexOf("RTS");
					break;
				case 3:
					cmboTNCFlowControl.SelectedIndex = cmboTNCFlowControl.Items.IndexOf("RTS and Xon/Xoff");
					break;
				default:
					cmboTNCFlowControl.SelectedIndex = cmboTNCFlowControl.Items.IndexOf("No Flow Control");
					break;
			}

			// My Station
			txtMyStationLatitude.Text = Settings.MyStationLatitude;
			txtMyStationLongitude.Text = Settings.MyStationLongitude;
			// Meters from Settings are shown as whole feet, matching the feet that saveSettings
			// expects.
			txtMyStationAltitude.Text = GeoMath.ConvertMetersToFeet(Settings.MyStationAltitude).ToString("0");
			// Defaults to the first symbol when nothing matches; the loop has no break, so the
			// last matching entry wins.
			int idx = 0;
			string symbol = Settings.MyStationSymbolGPS;
			foreach (string entry in cmboMySymbolGPS.Items) {
				if (entry.Substring(0, 2) == symbol) {
					idx = cmboMySymbolGPS.Items.IndexOf(entry);
				}
			}
			cmboMySymbolGPS.SelectedIndex = idx;

			// GPS
			foreach (string item in cmboGPSCommPort.Items) {
				if (item.StartsWith(Settings.commGPSPortName)) {
					cmboGPSCommPort.SelectedIndex = cmboGPSCommPort.Items.IndexOf(item);
					break;
				}
			}
			// Same rule as the TNC baud rate: a stored rate not in the list gives index -1 and no
			// selection.
			cmboGPSBaudRate.SelectedIndex = cmboGPSBaudRate.Items.IndexOf(Settings.commGPSBaudRate.ToString());

			// Beacon
			chkBeaconToRF.Checked = Settings.BeaconRFEnabled;
			chkBeaconToTelnet.Checked = Settings.BeaconTelnetEnabled;
			// NumericUpDown throws if the stored delay lies outside the designer range of 1 to 300
			// minutes.
			txtBeaconFrequency.Value = Settings.BeaconDelayMinutes;
			txtBeaconComment.Text = Settings.BeaconComment;

			// Closing the form after loading the settings doesn't count as a change...so we need to do this last
			_formChanged = false;
		}

		/// <summary>
		/// Looks up a port's device description through WMI; Plug and Play device names end with
		/// the port in parentheses, so a LIKE pattern on "(COM3)" finds COM3. Backslashes and
		/// single quotes are escaped for the WQL string literal. The first match's Description is
		/// returned, any exception gives "Unknown Port Description", and no match gives "No
		/// Description Found".
		/// </summary>
		private string GetPortDescriptions(string PortName)
		{
			try {
				string safePortName = PortName.Replace("\\", "\\\\").Replace("'", "\\'");
				using (System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Name LIKE '%(" + safePortName + ")%'")) {
					using (System.Management.ManagementObjectCollection collection = searcher.Get()) {
						foreach (System.Management.ManagementObject device in collection) {
							return device["Description"].ToString();
						}
					}
				}
			}
			catch (Exception) {
				return "Unknown Port Description";
			}
			return "No Description Found";
		}

		private void frmSettings_Load(object sender, EventArgs e)
		{
			// Lists COM1 through COM50 whether present or not, appending " - description" only for
			// ports the system reports; both combos get identical items, which loadSettings then
			// matches saved port names against, so it must run after this loop.
			string[] Ports = System.IO.Ports.SerialPort.GetPortNames();
			for (int port = 1; port <= 50; port++) {
				string portStr = "COM" + port.ToString();
				bool portFound = false;
				foreach (string value in Ports) {
					if (value == portStr) {
						portFound = true;
						break;
					}
				}
				if (portFound) {
					portStr = portStr + " - " + GetPortDescriptions(portStr);
				}
				cmboTNCCommPort.Items.Add(portStr);
				cmboGPSCommPort.Items.Add(portStr);
			}

			// Load the values from the settings file into the form
			loadSettings();
		}

		private void cmboMySymbolGPS_SelectedIndexChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void textBox5_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void frmSettings_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The prompt only happens when CloseReason is None; for any other reason the handler
			// leaves e.Cancel untouched. Answering No cancels the close and keeps the dialog open
			// with its edits.
			if (e.CloseReason == CloseReason.None) {
				if (_formChanged) {
					if (MessageBox.Show("Are you sure you want to cancel and lose all changes?", "Balloon Finder", MessageBoxButtons.YesNo) == DialogResult.Yes) {
						e.Cancel = false;
					}
					else {
						e.Cancel = true;
					}
				}
				else {
					e.Cancel = false;
				}
			}
		}

		private void chkGenPlotNontracked_CheckedChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void txtGenPrimaryTracked_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void txtGenTrackedStations_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void chkGenAutoGPS_CheckedChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void chkGenAutoTNC_CheckedChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void chkGenAutoTelnet_CheckedChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void txtAPRSTelnetServer_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void txtAPRSTelnetPort_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void txtAPRSTelnetCallsign_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void txtAPRSTelnetPassword_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void txtAPRSFilterText_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void cmboTNCCommPort_SelectedIndexChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void cmboTNCBaud_SelectedIndexChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void cmboTNCFlowControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void cmboTNCType_SelectedIndexChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void txtMyCallsign_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void radMyGPSEnabled1_CheckedChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void radMyGPSEnabled2_CheckedChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void txtMyLatDeg_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void txtMyLatMin_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void txtMyLonDeg_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void txtMyLonMin_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void cmboGPSCommPort_SelectedIndexChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void cmboGPSBaudRate_SelectedIndexChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void chkIgateTrackedStations_CheckedChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void cmboAPRSTelnetServer_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Copies the chosen host's port into the port box by index, relying on the combo's
			// items being in _APRSISList order.
			txtAPRSTelnetPort.Text = _APRSISList[cmboAPRSTelnetServer.SelectedIndex].Port.ToString();
			_formChanged = true;
		}

		private void txtMyStationLatitude_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void txtMyStationLongitude_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void txtMyStationAltitude_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void txtPlotRadius_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void txtBeaconComment_TextChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void txtBeaconFrequency_ValueChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void chkBeaconToRF_CheckedChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void chkBeaconToTelnet_CheckedChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void chkUseMetricUnits_CheckedChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void chkVoiceAnnunciate_CheckedChanged(object sender, EventArgs e)
		{
			_formChanged = true;
			// Checking enables the box and resets the interval to 5 minutes with a floor of 1;
			// unchecking only disables it, and saveSettings then stores 0.
			if (chkVoiceAnnunciate.Checked) {
				txtMinutesBetweenAnnunciation.Enabled = true;
				txtMinutesBetweenAnnunciation.Value = 5;
				txtMinutesBetweenAnnunciation.Minimum = 1;
			}
			else {
				txtMinutesBetweenAnnunciation.Enabled = false;
			}
		}

		private void txtMinutesBetweenAnnunciation_ValueChanged(object sender, EventArgs e)
		{
			_formChanged = true;
		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Opens the APRS-IS passcode lookup page through the shell's default handler.
			System.Diagnostics.Process.Start("http://apps.magicbug.co.uk/passcode/");
		}

		protected override void Dispose(bool disposing)
		{
			// The container is only disposed on an explicit Dispose call and when it was created.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the five tabs and their controls and wires most change events to the _formChanged
		/// handlers. Cancel is also the form's CancelButton with DialogResult Cancel, so Escape
		/// triggers it, and ControlBox is off, leaving no title-bar close button.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSettings));
			this.tabPages = new TabControl();
			this.tabPage3 = new TabPage();
			this.chkGenPlotIgnoreNoise = new CheckBox();
			this.label25 = new Label();
			this.txtMinutesBetweenAnnunciation = new NumericUpDown();
			this.chkVoiceAnnunciate = new CheckBox();
			this.chkUseMetricUnits = new CheckBox();
			this.label19 = new Label();
			this.txtPlotRadius = new TextBox();
			this.label18 = new Label();
			this.chkGenPlotNontracked = new CheckBox();
			this.chkGenAutoTelnet = new CheckBox();
			this.chkGenAutoTNC = new CheckBox();
			this.chkGenAutoGPS = new CheckBox();
			this.tabPage1 = new TabPage();
			this.groupBox3 = new GroupBox();
			this.radIgateAll = new RadioButton();
			this.radIgateTracked = new RadioButton();
			this.radIGateNone = new RadioButton();
			this.linkLabel1 = new LinkLabel();
			this.label21 = new Label();
			this.label20 = new Label();
			this.cmboAPRSTelnetServer = new ComboBox();
			this.label9 = new Label();
			this.txtAPRSFilterText = new TextBox();
			this.label4 = new Label();
			this.label3 = new Label();
			this.label2 = new Label();
			this.label1 = new Label();
			this.txtAPRSTelnetPassword = new TextBox();
			this.txtAPRSTelnetCallsign = new TextBox();
			this.txtAPRSTelnetPort = new TextBox();
			this.tabPage2 = new TabPage();
			this.label12 = new Label();
			this.txtMyCallsign = new TextBox();
			this.label8 = new Label();
			this.cmboTNCType = new ComboBox();
			this.label7 = new Label();
			this.label6 = new Label();
			this.label5 = new Label();
			this.cmboTNCFlowControl = new ComboBox();
			this.cmboTNCBaud = new ComboBox();
			this.cmboTNCCommPort = new ComboBox();
			this.tabPage4 = new TabPage();
			this.groupBox2 = new GroupBox();
			this.label11 = new Label();
			this.label10 = new Label();
			this.cmboGPSBaudRate = new ComboBox();
			this.cmboGPSCommPort = new ComboBox();
			this.groupBox1 = new GroupBox();
			this.label17 = new Label();
			this.label16 = new Label();
			this.cmboMySymbolGPS = new ComboBox();
			this.txtMyStationAltitude = new TextBox();
			this.label15 = new Label();
			this.label14 = new Label();
			this.label13 = new Label();
			this.txtMyStationLongitude = new TextBox();
			this.txtMyStationLatitude = new TextBox();
			this.tabPage5 = new TabPage();
			this.label24 = new Label();
			this.label23 = new Label();
			this.label22 = new Label();
			this.txtBeaconComment = new TextBox();
			this.txtBeaconFrequency = new NumericUpDown();
			this.chkBeaconToTelnet = new CheckBox();
			this.chkBeaconToRF = new CheckBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.tabPages.SuspendLayout();
			this.tabPage3.SuspendLayout();
			((ISupportInitialize)(this.txtMinutesBetweenAnnunciation)).BeginInit();
			this.tabPage1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPage5.SuspendLayout();
			((ISupportInitialize)(this.txtBeaconFrequency)).BeginInit();
			this.SuspendLayout();
			//
			// tabPages
			//
			this.tabPages.Controls.Add(this.tabPage3);
			this.tabPages.Controls.Add(this.tabPage1);
			this.tabPages.Controls.Add(this.tabPage2);
			this.tabPages.Controls.Add(this.tabPage4);
			this.tabPages.Controls.Add(this.tabPage5);
			this.tabPages.Location = new Point(12, 12);
			this.tabPages.Name = "tabPages";
			this.tabPages.SelectedIndex = 0;
			this.tabPages.Size = new Size(571, 493);
			this.tabPages.TabIndex = 0;
			//
			// tabPage3
			//
			this.tabPage3.Controls.Add(this.chkGenPlotIgnoreNoise);
			this.tabPage3.Controls.Add(this.label25);
			this.tabPage3.Controls.Add(this.txtMinutesBetweenAnnunciation);
			this.tabPage3.Controls.Add(this.chkVoiceAnnunciate);
			this.tabPage3.Controls.Add(this.chkUseMetricUnits);
			this.tabPage3.Controls.Add(this.label19);
			this.tabPage3.Controls.Add(this.txtPlotRadius);
			this.tabPage3.Controls.Add(this.label18);
			this.tabPage3.Controls.Add(this.chkGenPlotNontracked);
			this.tabPage3.Controls.Add(this.chkGenAutoTelnet);
			this.tabPage3.Controls.Add(this.chkGenAutoTNC);
			this.tabPage3.Controls.Add(this.chkGenAutoGPS);
			this.tabPage3.Location = new Point(4, 27);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new Padding(3);
			this.tabPage3.Size = new Size(563, 462);
			this.tabPage3.TabIndex = 4;
			this.tabPage3.Text = "General";
			this.tabPage3.UseVisualStyleBackColor = true;
			//
			// chkGenPlotIgnoreNoise
			//
			this.chkGenPlotIgnoreNoise.AutoSize = true;
			this.chkGenPlotIgnoreNoise.Location = new Point(42, 259);
			this.chkGenPlotIgnoreNoise.Name = "chkGenPlotIgnoreNoise";
			this.chkGenPlotIgnoreNoise.Size = new Size(348, 22);
			this.chkGenPlotIgnoreNoise.TabIndex = 12;
			this.chkGenPlotIgnoreNoise.Text = "Ignore noise such as digi's, iGates, and Weather.";
			this.chkGenPlotIgnoreNoise.UseVisualStyleBackColor = true;
			//
			// label25
			//
			this.label25.AutoSize = true;
			this.label25.Location = new Point(105, 55);
			this.label25.Name = "label25";
			this.label25.Size = new Size(218, 18);
			this.label25.TabIndex = 11;
			this.label25.Text = "Minutes between voice updates.";
			//
			// txtMinutesBetweenAnnunciation
			//
			this.txtMinutesBetweenAnnunciation.Location = new Point(42, 53);
			this.txtMinutesBetweenAnnunciation.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.txtMinutesBetweenAnnunciation.Name = "txtMinutesBetweenAnnunciation";
			this.txtMinutesBetweenAnnunciation.Size = new Size(57, 24);
			this.txtMinutesBetweenAnnunciation.TabIndex = 10;
			this.txtMinutesBetweenAnnunciation.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.txtMinutesBetweenAnnunciation.ValueChanged += new EventHandler(this.txtMinutesBetweenAnnunciation_ValueChanged);
			//
			// chkVoiceAnnunciate
			//
			this.chkVoiceAnnunciate.AutoSize = true;
			this.chkVoiceAnnunciate.Location = new Point(23, 25);
			this.chkVoiceAnnunciate.Name = "chkVoiceAnnunciate";
			this.chkVoiceAnnunciate.Size = new Size(343, 22);
			this.chkVoiceAnnunciate.TabIndex = 9;
			this.chkVoiceAnnunciate.Text = "Use voice annunciation for the Primary Tracked.";
			this.chkVoiceAnnunciate.UseVisualStyleBackColor = true;
			this.chkVoiceAnnunciate.CheckedChanged += new EventHandler(this.chkVoiceAnnunciate_CheckedChanged);
			//
			// chkUseMetricUnits
			//
			this.chkUseMetricUnits.AutoSize = true;
			this.chkUseMetricUnits.Location = new Point(23, 287);
			this.chkUseMetricUnits.Name = "chkUseMetricUnits";
			this.chkUseMetricUnits.Size = new Size(137, 22);
			this.chkUseMetricUnits.TabIndex = 8;
			this.chkUseMetricUnits.Text = "Use Metric Units";
			this.chkUseMetricUnits.UseVisualStyleBackColor = true;
			this.chkUseMetricUnits.CheckedChanged += new EventHandler(this.chkUseMetricUnits_CheckedChanged);
			//
			// label19
			//
			this.label19.AutoSize = true;
			this.label19.Location = new Point(270, 232);
			this.label19.Name = "label19";
			this.label19.Size = new Size(43, 18);
			this.label19.TabIndex = 7;
			this.label19.Text = "miles";
			//
			// txtPlotRadius
			//
			this.txtPlotRadius.Location = new Point(193, 229);
			this.txtPlotRadius.Name = "txtPlotRadius";
			this.txtPlotRadius.Size = new Size(71, 24);
			this.txtPlotRadius.TabIndex = 6;
			this.txtPlotRadius.TextChanged += new EventHandler(this.txtPlotRadius_TextChanged);
			//
			// label18
			//
			this.label18.AutoSize = true;
			this.label18.Location = new Point(39, 232);
			this.label18.Name = "label18";
			this.label18.Size = new Size(137, 18);
			this.label18.TabIndex = 5;
			this.label18.Text = "Plot Stations within:";
			//
			// chkGenPlotNontracked
			//
			this.chkGenPlotNontracked.AutoSize = true;
			this.chkGenPlotNontracked.Location = new Point(23, 207);
			this.chkGenPlotNontracked.Name = "chkGenPlotNontracked";
			this.chkGenPlotNontracked.Size = new Size(197, 22);
			this.chkGenPlotNontracked.TabIndex = 4;
			this.chkGenPlotNontracked.Text = "Plot Non-tracked Stations";
			this.chkGenPlotNontracked.UseVisualStyleBackColor = true;
			this.chkGenPlotNontracked.CheckedChanged += new EventHandler(this.chkGenPlotNontracked_CheckedChanged);
			//
			// chkGenAutoTelnet
			//
			this.chkGenAutoTelnet.AutoSize = true;
			this.chkGenAutoTelnet.Location = new Point(23, 139);
			this.chkGenAutoTelnet.Name = "chkGenAutoTelnet";
			this.chkGenAutoTelnet.Size = new Size(290, 22);
			this.chkGenAutoTelnet.TabIndex = 3;
			this.chkGenAutoTelnet.Text = "Auto Login to APRS-IS Server at Startup";
			this.chkGenAutoTelnet.UseVisualStyleBackColor = true;
			this.chkGenAutoTelnet.CheckedChanged += new EventHandler(this.chkGenAutoTelnet_CheckedChanged);
			//
			// chkGenAutoTNC
			//
			this.chkGenAutoTNC.AutoSize = true;
			this.chkGenAutoTNC.Location = new Point(23, 111);
			this.chkGenAutoTNC.Name = "chkGenAutoTNC";
			this.chkGenAutoTNC.Size = new Size(194, 22);
			this.chkGenAutoTNC.TabIndex = 2;
			this.chkGenAutoTNC.Text = "Auto Start TNC at Startup";
			this.chkGenAutoTNC.UseVisualStyleBackColor = true;
			this.chkGenAutoTNC.CheckedChanged += new EventHandler(this.chkGenAutoTNC_CheckedChanged);
			//
			// chkGenAutoGPS
			//
			this.chkGenAutoGPS.AutoSize = true;
			this.chkGenAutoGPS.Location = new Point(23, 83);
			this.chkGenAutoGPS.Name = "chkGenAutoGPS";
			this.chkGenAutoGPS.Size = new Size(195, 22);
			this.chkGenAutoGPS.TabIndex = 1;
			this.chkGenAutoGPS.Text = "Auto Start GPS at Startup";
			this.chkGenAutoGPS.UseVisualStyleBackColor = true;
			this.chkGenAutoGPS.CheckedChanged += new EventHandler(this.chkGenAutoGPS_CheckedChanged);
			//
			// tabPage1
			//
			this.tabPage1.Controls.Add(this.groupBox3);
			this.tabPage1.Controls.Add(this.linkLabel1);
			this.tabPage1.Controls.Add(this.label21);
			this.tabPage1.Controls.Add(this.label20);
			this.tabPage1.Controls.Add(this.cmboAPRSTelnetServer);
			this.tabPage1.Controls.Add(this.label9);
			this.tabPage1.Controls.Add(this.txtAPRSFilterText);
			this.tabPage1.Controls.Add(this.label4);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.txtAPRSTelnetPassword);
			this.tabPage1.Controls.Add(this.txtAPRSTelnetCallsign);
			this.tabPage1.Controls.Add(this.txtAPRSTelnetPort);
			this.tabPage1.Location = new Point(4, 27);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new Padding(3);
			this.tabPage1.Size = new Size(563, 462);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "APRS-IS";
			this.tabPage1.UseVisualStyleBackColor = true;
			//
			// groupBox3
			//
			this.groupBox3.Controls.Add(this.radIgateAll);
			this.groupBox3.Controls.Add(this.radIgateTracked);
			this.groupBox3.Controls.Add(this.radIGateNone);
			this.groupBox3.Location = new Point(41, 203);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new Size(410, 127);
			this.groupBox3.TabIndex = 14;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "iGating";
			//
			// radIgateAll
			//
			this.radIgateAll.AutoSize = true;
			this.radIgateAll.Location = new Point(26, 82);
			this.radIgateAll.Name = "radIgateAll";
			this.radIgateAll.Size = new Size(255, 22);
			this.radIgateAll.TabIndex = 2;
			this.radIgateAll.TabStop = true;
			this.radIgateAll.Text = "iGate all stations received via TNC.";
			this.radIgateAll.UseVisualStyleBackColor = true;
			//
			// radIgateTracked
			//
			this.radIgateTracked.AutoSize = true;
			this.radIgateTracked.Location = new Point(26, 54);
			this.radIgateTracked.Name = "radIgateTracked";
			this.radIgateTracked.Size = new Size(205, 22);
			this.radIgateTracked.TabIndex = 1;
			this.radIgateTracked.TabStop = true;
			this.radIgateTracked.Text = "iGate tracked stations only.";
			this.radIgateTracked.UseVisualStyleBackColor = true;
			//
			// radIGateNone
			//
			this.radIGateNone.AutoSize = true;
			this.radIGateNone.Location = new Point(26, 26);
			this.radIGateNone.Name = "radIGateNone";
			this.radIGateNone.Size = new Size(173, 22);
			this.radIGateNone.TabIndex = 0;
			this.radIGateNone.TabStop = true;
			this.radIGateNone.Text = "No iGating of stations.";
			this.radIGateNone.UseVisualStyleBackColor = true;
			//
			// linkLabel1
			//
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new Point(345, 121);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new Size(153, 18);
			this.linkLabel1.TabIndex = 13;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Need your password?";
			this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			//
			// label21
			//
			this.label21.AutoSize = true;
			this.label21.Location = new Point(345, 151);
			this.label21.Name = "label21";
			this.label21.Size = new Size(151, 18);
			this.label21.TabIndex = 12;
			this.label21.Text = "Example: r/38/-97/500";
			//
			// label20
			//
			this.label20.Location = new Point(6, 361);
			this.label20.Name = "label20";
			this.label20.Size = new Size(551, 98);
			this.label20.TabIndex = 11;
			this.label20.Text = resources.GetString("label20.Text");
			//
			// cmboAPRSTelnetServer
			//
			this.cmboAPRSTelnetServer.FormattingEnabled = true;
			this.cmboAPRSTelnetServer.Location = new Point(227, 26);
			this.cmboAPRSTelnetServer.Name = "cmboAPRSTelnetServer";
			this.cmboAPRSTelnetServer.Size = new Size(194, 26);
			this.cmboAPRSTelnetServer.TabIndex = 1;
			this.cmboAPRSTelnetServer.SelectedIndexChanged += new EventHandler(this.cmboAPRSTelnetServer_SelectedIndexChanged);
			//
			// label9
			//
			this.label9.AutoSize = true;
			this.label9.Location = new Point(23, 151);
			this.label9.Name = "label9";
			this.label9.Size = new Size(149, 18);
			this.label9.TabIndex = 10;
			this.label9.Text = "APRS-IS Server Filter";
			//
			// txtAPRSFilterText
			//
			this.txtAPRSFilterText.Location = new Point(227, 148);
			this.txtAPRSFilterText.Name = "txtAPRSFilterText";
			this.txtAPRSFilterText.Size = new Size(106, 24);
			this.txtAPRSFilterText.TabIndex = 5;
			this.txtAPRSFilterText.TextChanged += new EventHandler(this.txtAPRSFilterText_TextChanged);
			//
			// label4
			//
			this.label4.AutoSize = true;
			this.label4.Location = new Point(23, 121);
			this.label4.Name = "label4";
			this.label4.Size = new Size(184, 18);
			this.label4.TabIndex = 7;
			this.label4.Text = "APRS-IS Server Password";
			//
			// label3
			//
			this.label3.AutoSize = true;
			this.label3.Location = new Point(23, 91);
			this.label3.Name = "label3";
			this.label3.Size = new Size(106, 18);
			this.label3.TabIndex = 6;
			this.label3.Text = "Logon Callsign";
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new Point(23, 58);
			this.label2.Name = "label2";
			this.label2.Size = new Size(145, 18);
			this.label2.TabIndex = 5;
			this.label2.Text = "APRS-IS Server Port";
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point(23, 29);
			this.label1.Name = "label1";
			this.label1.Size = new Size(113, 18);
			this.label1.TabIndex = 4;
			this.label1.Text = "APRS-IS Server";
			//
			// txtAPRSTelnetPassword
			//
			this.txtAPRSTelnetPassword.Location = new Point(227, 118);
			this.txtAPRSTelnetPassword.Name = "txtAPRSTelnetPassword";
			this.txtAPRSTelnetPassword.Size = new Size(106, 24);
			this.txtAPRSTelnetPassword.TabIndex = 4;
			this.txtAPRSTelnetPassword.TextChanged += new EventHandler(this.txtAPRSTelnetPassword_TextChanged);
			//
			// txtAPRSTelnetCallsign
			//
			this.txtAPRSTelnetCallsign.Location = new Point(227, 88);
			this.txtAPRSTelnetCallsign.Name = "txtAPRSTelnetCallsign";
			this.txtAPRSTelnetCallsign.Size = new Size(106, 24);
			this.txtAPRSTelnetCallsign.TabIndex = 3;
			this.txtAPRSTelnetCallsign.TextChanged += new EventHandler(this.txtAPRSTelnetCallsign_TextChanged);
			//
			// txtAPRSTelnetPort
			//
			this.txtAPRSTelnetPort.Location = new Point(227, 58);
			this.txtAPRSTelnetPort.Name = "txtAPRSTelnetPort";
			this.txtAPRSTelnetPort.Size = new Size(82, 24);
			this.txtAPRSTelnetPort.TabIndex = 2;
			this.txtAPRSTelnetPort.TextChanged += new EventHandler(this.txtAPRSTelnetPort_TextChanged);
			//
			// tabPage2
			//
			this.tabPage2.Controls.Add(this.label12);
			this.tabPage2.Controls.Add(this.txtMyCallsign);
			this.tabPage2.Controls.Add(this.label8);
			this.tabPage2.Controls.Add(this.cmboTNCType);
			this.tabPage2.Controls.Add(this.label7);
			this.tabPage2.Controls.Add(this.label6);
			this.tabPage2.Controls.Add(this.label5);
			this.tabPage2.Controls.Add(this.cmboTNCFlowControl);
			this.tabPage2.Controls.Add(this.cmboTNCBaud);
			this.tabPage2.Controls.Add(this.cmboTNCCommPort);
			this.tabPage2.Location = new Point(4, 27);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new Padding(3);
			this.tabPage2.Size = new Size(563, 462);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "TNC Comm Settings";
			this.tabPage2.UseVisualStyleBackColor = true;
			//
			// label12
			//
			this.label12.AutoSize = true;
			this.label12.Location = new Point(19, 49);
			this.label12.Name = "label12";
			this.label12.Size = new Size(84, 18);
			this.label12.TabIndex = 9;
			this.label12.Text = "My Callsign";
			//
			// txtMyCallsign
			//
			this.txtMyCallsign.Location = new Point(130, 46);
			this.txtMyCallsign.Name = "txtMyCallsign";
			this.txtMyCallsign.Size = new Size(106, 24);
			this.txtMyCallsign.TabIndex = 8;
			//
			// label8
			//
			this.label8.AutoSize = true;
			this.label8.Location = new Point(19, 175);
			this.label8.Name = "label8";
			this.label8.Size = new Size(75, 18);
			this.label8.TabIndex = 7;
			this.label8.Text = "TNC Type";
			//
			// cmboTNCType
			//
			this.cmboTNCType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmboTNCType.FormattingEnabled = true;
			this.cmboTNCType.Items.AddRange(new object[] {
				"Generic Terminal Mode TNC",
				"Generic KISS TNC",
				"KPC-3 (Terminal Mode)",
				"KPC-3 (KISS)"});
			this.cmboTNCType.Location = new Point(130, 172);
			this.cmboTNCType.Name = "cmboTNCType";
			this.cmboTNCType.Size = new Size(410, 26);
			this.cmboTNCType.TabIndex = 6;
			this.cmboTNCType.SelectedIndexChanged += new EventHandler(this.cmboTNCType_SelectedIndexChanged);
			//
			// label7
			//
			this.label7.AutoSize = true;
			this.label7.Location = new Point(19, 143);
			this.label7.Name = "label7";
			this.label7.Size = new Size(93, 18);
			this.label7.TabIndex = 5;
			this.label7.Text = "Flow Control";
			//
			// label6
			//
			this.label6.AutoSize = true;
			this.label6.Location = new Point(19, 111);
			this.label6.Name = "label6";
			this.label6.Size = new Size(77, 18);
			this.label6.TabIndex = 4;
			this.label6.Text = "Baud Rate";
			//
			// label5
			//
			this.label5.AutoSize = true;
			this.label5.Location = new Point(19, 79);
			this.label5.Name = "label5";
			this.label5.Size = new Size(86, 18);
			this.label5.TabIndex = 3;
			this.label5.Text = "Comm Port";
			//
			// cmboTNCFlowControl
			//
			this.cmboTNCFlowControl.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmboTNCFlowControl.FormattingEnabled = true;
			this.cmboTNCFlowControl.Items.AddRange(new object[] {
				"No Flow Control",
				"Xon/Xoff",
				"RTS",
				"RTS and Xon/Xoff"});
			this.cmboTNCFlowControl.Location = new Point(130, 140);
			this.cmboTNCFlowControl.Name = "cmboTNCFlowControl";
			this.cmboTNCFlowControl.Size = new Size(410, 26);
			this.cmboTNCFlowControl.TabIndex = 2;
			this.cmboTNCFlowControl.SelectedIndexChanged += new EventHandler(this.cmboTNCFlowControl_SelectedIndexChanged);
			//
			// cmboTNCBaud
			//
			this.cmboTNCBaud.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmboTNCBaud.FormattingEnabled = true;
			this.cmboTNCBaud.Items.AddRange(new object[] {
				"1200",
				"2400",
				"4800",
				"9600",
				"19200",
				"57600",
				"119200"});
			this.cmboTNCBaud.Location = new Point(130, 108);
			this.cmboTNCBaud.Name = "cmboTNCBaud";
			this.cmboTNCBaud.Size = new Size(410, 26);
			this.cmboTNCBaud.TabIndex = 1;
			this.cmboTNCBaud.SelectedIndexChanged += new EventHandler(this.cmboTNCBaud_SelectedIndexChanged);
			//
			// cmboTNCCommPort
			//
			this.cmboTNCCommPort.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmboTNCCommPort.FormattingEnabled = true;
			this.cmboTNCCommPort.Location = new Point(130, 76);
			this.cmboTNCCommPort.Name = "cmboTNCCommPort";
			this.cmboTNCCommPort.Size = new Size(410, 26);
			this.cmboTNCCommPort.TabIndex = 0;
			this.cmboTNCCommPort.SelectedIndexChanged += new EventHandler(this.cmboTNCCommPort_SelectedIndexChanged);
			//
			// tabPage4
			//
			this.tabPage4.Controls.Add(this.groupBox2);
			this.tabPage4.Controls.Add(this.groupBox1);
			this.tabPage4.Location = new Point(4, 27);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new Size(563, 462);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "My Station";
			this.tabPage4.UseVisualStyleBackColor = true;
			//
			// groupBox2
			//
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.cmboGPSBaudRate);
			this.groupBox2.Controls.Add(this.cmboGPSCommPort);
			this.groupBox2.Location = new Point(19, 259);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(525, 107);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "GPS Positioning";
			//
			// label11
			//
			this.label11.AutoSize = true;
			this.label11.Location = new Point(7, 64);
			this.label11.Name = "label11";
			this.label11.Size = new Size(77, 18);
			this.label11.TabIndex = 7;
			this.label11.Text = "Baud Rate";
			//
			// label10
			//
			this.label10.AutoSize = true;
			this.label10.Location = new Point(7, 32);
			this.label10.Name = "label10";
			this.label10.Size = new Size(86, 18);
			this.label10.TabIndex = 6;
			this.label10.Text = "Comm Port";
			//
			// cmboGPSBaudRate
			//
			this.cmboGPSBaudRate.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmboGPSBaudRate.FormattingEnabled = true;
			this.cmboGPSBaudRate.Items.AddRange(new object[] {
				"1200",
				"2400",
				"4800",
				"9600",
				"19200",
				"57600",
				"119200"});
			this.cmboGPSBaudRate.Location = new Point(110, 61);
			this.cmboGPSBaudRate.Name = "cmboGPSBaudRate";
			this.cmboGPSBaudRate.Size = new Size(395, 26);
			this.cmboGPSBaudRate.TabIndex = 5;
			this.cmboGPSBaudRate.SelectedIndexChanged += new EventHandler(this.cmboGPSBaudRate_SelectedIndexChanged);
			//
			// cmboGPSCommPort
			//
			this.cmboGPSCommPort.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmboGPSCommPort.FormattingEnabled = true;
			this.cmboGPSCommPort.Location = new Point(110, 29);
			this.cmboGPSCommPort.Name = "cmboGPSCommPort";
			this.cmboGPSCommPort.Size = new Size(395, 26);
			this.cmboGPSCommPort.TabIndex = 4;
			this.cmboGPSCommPort.SelectedIndexChanged += new EventHandler(this.cmboGPSCommPort_SelectedIndexChanged);
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.label17);
			this.groupBox1.Controls.Add(this.label16);
			this.groupBox1.Controls.Add(this.cmboMySymbolGPS);
			this.groupBox1.Controls.Add(this.txtMyStationAltitude);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.label14);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.txtMyStationLongitude);
			this.groupBox1.Controls.Add(this.txtMyStationLatitude);
			this.groupBox1.Location = new Point(19, 19);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(525, 219);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Stationary";
			//
			// label17
			//
			this.label17.AutoSize = true;
			this.label17.Location = new Point(25, 116);
			this.label17.Name = "label17";
			this.label17.Size = new Size(58, 18);
			this.label17.TabIndex = 9;
			this.label17.Text = "Symbol";
			//
			// label16
			//
			this.label16.Location = new Point(6, 147);
			this.label16.Name = "label16";
			this.label16.Size = new Size(513, 69);
			this.label16.TabIndex = 8;
			this.label16.Text = "Stationary lat/lon settings are used to depict \"Me\" in Balloon Finder unless the GPS port is opened up and a valid GPS signal is received.  Then the GPS position information overrides these settings.";
			//
			// cmboMySymbolGPS
			//
			this.cmboMySymbolGPS.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmboMySymbolGPS.FormattingEnabled = true;
			this.cmboMySymbolGPS.Items.AddRange(new object[] {
				"07 - Red Car with Antenna",
				"09 - Snow Mobile",
				"0c - House",
				"1b - Motorcycle",
				"1c - Train",
				"1d - Red Car",
				"22 - Canoe",
				"25 - Tractor",
				"2e - Balloon",
				"2f - Blue Car",
				"34 - School Bus",
				"36 - Helicopter",
				"38 - Sail Boat",
				"3a - Runner",
				"3d - Jet Airplane",
				"40 - Ambulance",
				"41 - Bicycle",
				"45 - Fire Truck",
				"46 - Hang Glider",
				"49 - Green Jeep",
				"4a - Red Truck",
				"4e - EOC",
				"52 - Boat",
				"54 - Blue Semi-Truck",
				"55 - Blue Van",
				"66 - Airplane Crash Site",
				"6c - House with Beam Antenna",
				"8e - Space Shuttle",
				"aa - Red Bus",
				"b4 - Red Truck"});
			this.cmboMySymbolGPS.Location = new Point(183, 113);
			this.cmboMySymbolGPS.Name = "cmboMySymbolGPS";
			this.cmboMySymbolGPS.Size = new Size(221, 26);
			this.cmboMySymbolGPS.TabIndex = 8;
			this.cmboMySymbolGPS.SelectedIndexChanged += new EventHandler(this.cmboMySymbolGPS_SelectedIndexChanged);
			//
			// txtMyStationAltitude
			//
			this.txtMyStationAltitude.Location = new Point(183, 83);
			this.txtMyStationAltitude.Name = "txtMyStationAltitude";
			this.txtMyStationAltitude.Size = new Size(129, 24);
			this.txtMyStationAltitude.TabIndex = 7;
			this.txtMyStationAltitude.TextChanged += new EventHandler(this.txtMyStationAltitude_TextChanged);
			//
			// label15
			//
			this.label15.AutoSize = true;
			this.label15.Location = new Point(25, 86);
			this.label15.Name = "label15";
			this.label15.Size = new Size(93, 18);
			this.label15.TabIndex = 6;
			this.label15.Text = "Altitude (feet)";
			//
			// label14
			//
			this.label14.AutoSize = true;
			this.label14.Location = new Point(25, 56);
			this.label14.Name = "label14";
			this.label14.Size = new Size(72, 18);
			this.label14.TabIndex = 5;
			this.label14.Text = "Longitude";
			//
			// label13
			//
			this.label13.AutoSize = true;
			this.label13.Location = new Point(25, 26);
			this.label13.Name = "label13";
			this.label13.Size = new Size(59, 18);
			this.label13.TabIndex = 4;
			this.label13.Text = "Latitude";
			//
			// txtMyStationLongitude
			//
			this.txtMyStationLongitude.Location = new Point(183, 53);
			this.txtMyStationLongitude.Name = "txtMyStationLongitude";
			this.txtMyStationLongitude.Size = new Size(129, 24);
			this.txtMyStationLongitude.TabIndex = 3;
			this.txtMyStationLongitude.TextChanged += new EventHandler(this.txtMyStationLongitude_TextChanged);
			//
			// txtMyStationLatitude
			//
			this.txtMyStationLatitude.Location = new Point(183, 23);
			this.txtMyStationLatitude.Name = "txtMyStationLatitude";
			this.txtMyStationLatitude.Size = new Size(129, 24);
			this.txtMyStationLatitude.TabIndex = 2;
			this.txtMyStationLatitude.TextChanged += new EventHandler(this.txtMyStationLatitude_TextChanged);
			//
			// tabPage5
			//
			this.tabPage5.Controls.Add(this.label24);
			this.tabPage5.Controls.Add(this.label23);
			this.tabPage5.Controls.Add(this.label22);
			this.tabPage5.Controls.Add(this.txtBeaconComment);
			this.tabPage5.Controls.Add(this.txtBeaconFrequency);
			this.tabPage5.Controls.Add(this.chkBeaconToTelnet);
			this.tabPage5.Controls.Add(this.chkBeaconToRF);
			this.tabPage5.Location = new Point(4, 27);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Padding = new Padding(3);
			this.tabPage5.Size = new Size(563, 462);
			this.tabPage5.TabIndex = 5;
			this.tabPage5.Text = "Beaconing";
			this.tabPage5.UseVisualStyleBackColor = true;
			//
			// label24
			//
			this.label24.AutoSize = true;
			this.label24.Location = new Point(34, 149);
			this.label24.Name = "label24";
			this.label24.Size = new Size(170, 18);
			this.label24.TabIndex = 6;
			this.label24.Text = "Beacon Status Message";
			//
			// label23
			//
			this.label23.AutoSize = true;
			this.label23.Location = new Point(254, 99);
			this.label23.Name = "label23";
			this.label23.Size = new Size(60, 18);
			this.label23.TabIndex = 5;
			this.label23.Text = "minutes";
			//
			// label22
			//
			this.label22.AutoSize = true;
			this.label22.Location = new Point(34, 99);
			this.label22.Name = "label22";
			this.label22.Size = new Size(132, 18);
			this.label22.TabIndex = 4;
			this.label22.Text = "Beacon Frequency";
			//
			// txtBeaconComment
			//
			this.txtBeaconComment.Location = new Point(60, 170);
			this.txtBeaconComment.MaxLength = 40;
			this.txtBeaconComment.Name = "txtBeaconComment";
			this.txtBeaconComment.Size = new Size(454, 24);
			this.txtBeaconComment.TabIndex = 3;
			this.txtBeaconComment.TextChanged += new EventHandler(this.txtBeaconComment_TextChanged);
			//
			// txtBeaconFrequency
			//
			this.txtBeaconFrequency.Location = new Point(185, 97);
			this.txtBeaconFrequency.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
			this.txtBeaconFrequency.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.txtBeaconFrequency.Name = "txtBeaconFrequency";
			this.txtBeaconFrequency.Size = new Size(63, 24);
			this.txtBeaconFrequency.TabIndex = 2;
			this.txtBeaconFrequency.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.txtBeaconFrequency.ValueChanged += new EventHandler(this.txtBeaconFrequency_ValueChanged);
			//
			// chkBeaconToTelnet
			//
			this.chkBeaconToTelnet.AutoSize = true;
			this.chkBeaconToTelnet.Location = new Point(37, 69);
			this.chkBeaconToTelnet.Name = "chkBeaconToTelnet";
			this.chkBeaconToTelnet.Size = new Size(395, 22);
			this.chkBeaconToTelnet.TabIndex = 1;
			this.chkBeaconToTelnet.Text = "Beacon position to Internet via the APRS-IS Connection.";
			this.chkBeaconToTelnet.UseVisualStyleBackColor = true;
			this.chkBeaconToTelnet.CheckedChanged += new EventHandler(this.chkBeaconToTelnet_CheckedChanged);
			//
			// chkBeaconToRF
			//
			this.chkBeaconToRF.AutoSize = true;
			this.chkBeaconToRF.Location = new Point(37, 41);
			this.chkBeaconToRF.Name = "chkBeaconToRF";
			this.chkBeaconToRF.Size = new Size(340, 22);
			this.chkBeaconToRF.TabIndex = 0;
			this.chkBeaconToRF.Text = "Beacon position to RF via the TNC Connection.";
			this.chkBeaconToRF.UseVisualStyleBackColor = true;
			this.chkBeaconToRF.CheckedChanged += new EventHandler(this.chkBeaconToRF_CheckedChanged);
			//
			// btnOK
			//
			this.btnOK.Location = new Point(473, 511);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(110, 35);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(357, 511);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(110, 35);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			//
			// frmSettings
			//
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoSize = true;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(587, 550);
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tabPages);
			this.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSettings";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Configuration";
			this.TopMost = true;
			this.FormClosing += new FormClosingEventHandler(this.frmSettings_FormClosing);
			this.Load += new EventHandler(this.frmSettings_Load);
			this.tabPages.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			((ISupportInitialize)(this.txtMinutesBetweenAnnunciation)).EndInit();
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabPage4.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabPage5.ResumeLayout(false);
			this.tabPage5.PerformLayout();
			((ISupportInitialize)(this.txtBeaconFrequency)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
