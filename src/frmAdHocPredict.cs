/*
 * Collects a launch point, start altitude, phase, rates and burst altitude, checks that each is a
 * number, and stores the entries as the next defaults. It then runs predict, which builds a fresh
 * ad-hoc station from them. The constructor loads the stored entries, and showUnits labels the
 * fields in feet or meters to match the checkbox. ShowPredictForm shows the dialog modally and
 * returns the callsign that btnOK_Click recorded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Balloon_Finder
{
	/// <summary>
	/// Predicts a flight from a launch point. OK places the ad-hoc station, which frmMain draws on
	/// the prediction overlay with its path and landing site.
	/// </summary>
	public class frmAdHocPredict : Form
	{
		/// <summary>
		/// Stays "" unless OK succeeds, so Cancel or closing the window makes ShowPredictForm
		/// return "".
		/// </summary>
		private string m_strCallsign = "";

		private Label lblName;
		private Label lblLatitude;
		private Label lblLongitude;
		private Label lblLaunch;
		private Label lblAltitude;
		private Label lblGroundAltitude;
		private Label lblPhase;
		private Label lblAscentRate;
		private Label lblDescentRate;
		private Label lblBurstAltitude;
		private TextBox txtName;
		private TextBox txtLatitude;
		private TextBox txtLongitude;
		private DateTimePicker dtpLaunch;
		private TextBox txtAltitude;
		private TextBox txtGroundAltitude;
		private ComboBox cmboPhase;
		private TextBox txtAscentRate;
		private TextBox txtDescentRate;
		private TextBox txtBurstAltitude;
		private CheckBox chkEnglishUnits;
		private Button btnOK;
		private Button btnCancel;

		public frmAdHocPredict()
		{
			InitializeComponent();
			txtName.Text = Settings.AdHocPredictName;
			txtLatitude.Text = Settings.AdHocPredictLatitude;
			txtLongitude.Text = Settings.AdHocPredictLongitude;
			dtpLaunch.Value = Settings.AdHocPredictLaunchDateTime;
			txtAltitude.Text = Settings.AdHocPredictAltitude;
			txtGroundAltitude.Text = Settings.AdHocPredictGroundAltitude;
			// Any stored phase other than "Descending" shows as Ascending. This way the list
			// always has a selection, which btnOK_Click reads with SelectedItem.ToString().
			cmboPhase.SelectedItem = (Settings.AdHocPredictPhase == "Descending") ? "Descending" : "Ascending";
			txtAscentRate.Text = Settings.AdHocPredictAscentRate;
			txtDescentRate.Text = Settings.AdHocPredictDescentRate;
			txtBurstAltitude.Text = Settings.AdHocPredictBurstAltitude;
			chkEnglishUnits.Checked = Settings.AdHocUseEnglishUnits;
			// The unit labels get their text only here. Setting Checked to false raises no
			// CheckedChanged event, so the call is needed to label the fields.
			showUnits();
		}

		/// <summary>
		/// Shows the form; returns the callsign of the station OK predicted, or "" on Cancel.
		/// </summary>
		public string ShowPredictForm()
		{
			return (ShowDialog() == DialogResult.OK) ? m_strCallsign : "";
		}

		/// <summary>
		/// Replaces any station of that name with a new one, marks it as the ad-hoc prediction,
		/// gives it the primary tracked station's winds and the rates and altitudes (feet and ft/min
		/// with EnglishUnits, else meters and m/min), and places it, which runs the prediction. A
		/// descending flight bursts where it starts, so only the descent is predicted.
		/// </summary>
		internal static Station predict(string Name, double Latitude, double Longitude, float Altitude, float GroundAltitude, bool Descending,
			float AscentRate, float DescentRate, float BurstAltitude, bool EnglishUnits)
		{
			// The rates go through the same feet-to-meters conversion as the altitudes, because
			// ft/min to m/min uses the same factor.
			if (EnglishUnits)
			{
				Altitude = GeoMath.ConvertFeetToMeters(Altitude);
				GroundAltitude = GeoMath.ConvertFeetToMeters(GroundAltitude);
				AscentRate = GeoMath.ConvertFeetToMeters(AscentRate);
				DescentRate = GeoMath.ConvertFeetToMeters(DescentRate);
				BurstAltitude = GeoMath.ConvertFeetToMeters(BurstAltitude);
			}
			Station S = Program.Stations.getStation(Name);
			// The primary station is looked up before the old station of this name is removed and
			// the new one is added.
			Station Primary = Program.Stations.getPrimaryTracked();
			// Each prediction starts from a new station, so an earlier run's altitude, burst and
			// winds do not carry over.
			if (S != null)
			{
				Program.Stations.Remove(S);
			}
			Program.Stations.Add(Name);
			// Add takes only the name, so the new station object is fetched back by that name.
			S = Program.Stations.getStation(Name);
			// importSounding in frmPredictions checks this flag, so later imported winds reach
			// this station even though it is not tracked.
			S.IsAdhocPrediction = true;
			if (Primary != null)
			{
				// With no primary tracked station, the prediction starts with no wind layers
				// copied.
				S.ImportWindsArrayList(Primary.GetWindsArrayList());
			}
			S.PredictedAscentRate = AscentRate;
			S.PredictedTerminalDescentRate = DescentRate;
			// Starting descending at 20000 m sets the burst altitude to 20000, so there is no
			// ascent left to predict.
			S.PredictedBurstAltitude = Descending ? Altitude : BurstAltitude;
			S.PredictedGroundAltitude = GroundAltitude;
			// Placing the station runs the prediction, so every rate and altitude above must be
			// set before this call.
			S.SetPosition(Latitude, Longitude, Altitude);
			return S;
		}

		private void showUnits()
		{
			string strUnit = chkEnglishUnits.Checked ? "ft" : "m";
			lblAltitude.Text = "Altitude (" + strUnit + ")";
			lblGroundAltitude.Text = "Ground altitude (" + strUnit + ")";
			lblAscentRate.Text = "Ascent rate (" + strUnit + "/min)";
			lblDescentRate.Text = "Descent rate (" + strUnit + "/min)";
			lblBurstAltitude.Text = "Burst altitude (" + strUnit + ")";
		}

		private void chkEnglishUnits_CheckedChanged(object sender, EventArgs e)
		{
			showUnits();
		}

		/// <summary>
		/// Reports a field that is not a number with a '.' decimal point, as the stored defaults
		/// are written, and leaves the form open.
		/// </summary>
		private bool parse(TextBox Field, Label Caption, out double Value)
		{
			// The invariant culture accepts "45.5" whatever the regional settings are, and rejects
			// "45,5".
			if (double.TryParse(Field.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out Value)) return true;
			MessageBox.Show(Caption.Text + " must be a number: \"" + Field.Text + "\".", "Ad-Hoc Prediction");
			// Focus moves to the bad field so it can be corrected straight away.
			Field.Focus();
			return false;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			double dbLatitude, dbLongitude, dbAltitude, dbGround, dbAscent, dbDescent, dbBurst;
			if (txtName.Text.Trim() == "")
			{
				MessageBox.Show("The prediction needs a name.", "Ad-Hoc Prediction");
				return;
			}
			// The || chain stops at the first field that fails, so only one message shows per
			// click.
			if (!parse(txtLatitude, lblLatitude, out dbLatitude) || !parse(txtLongitude, lblLongitude, out dbLongitude) ||
				!parse(txtAltitude, lblAltitude, out dbAltitude) || !parse(txtGroundAltitude, lblGroundAltitude, out dbGround) ||
				!parse(txtAscentRate, lblAscentRate, out dbAscent) || !parse(txtDescentRate, lblDescentRate, out dbDescent) ||
				!parse(txtBurstAltitude, lblBurstAltitude, out dbBurst))
			{
				return;
			}
			// The settings are written only after every field has parsed, so bad input never
			// replaces the stored defaults.
			Settings.AdHocPredictName = txtName.Text.Trim();
			Settings.AdHocPredictLatitude = txtLatitude.Text;
			Settings.AdHocPredictLongitude = txtLongitude.Text;
			Settings.AdHocPredictLaunchDateTime = dtpLaunch.Value;
			Settings.AdHocPredictAltitude = txtAltitude.Text;
			Settings.AdHocPredictGroundAltitude = txtGroundAltitude.Text;
			Settings.AdHocPredictPhase = cmboPhase.SelectedItem.ToString();
			Settings.AdHocPredictAscentRate = txtAscentRate.Text;
			Settings.AdHocPredictDescentRate = txtDescentRate.Text;
			Settings.AdHocPredictBurstAltitude = txtBurstAltitude.Text;
			Settings.AdHocUseEnglishUnits = chkEnglishUnits.Checked;

			Station S = predict(txtName.Text, dbLatitude, dbLongitude, (float)dbAltitude, (float)dbGround, cmboPhase.SelectedItem.ToString() == "Descending",
				(float)dbAscent, (float)dbDescent, (float)dbBurst, chkEnglishUnits.Checked);
			m_strCallsign = S.Callsign;
			// btnOK has no DialogResult of its own, so only a successful prediction ends
			// ShowDialog with OK.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Places a caption and its field on a row 28 pixels tall; row 3 puts the caption at y 99
		/// and the field at y 96. The caption sits 3 pixels lower to line up with the field's text.
		/// TabIndex is set to the row number, so Tab moves down the rows.
		/// </summary>
		private void addField(Label Caption, Control Field, int Row)
		{
			Caption.AutoSize = true;
			Caption.Location = new Point(12, 15 + Row * 28);
			Field.Location = new Point(160, 12 + Row * 28);
			Field.Size = new Size(180, 20);
			Field.TabIndex = Row;
			this.Controls.Add(Caption);
			this.Controls.Add(Field);
		}

		private void InitializeComponent()
		{
			this.lblName = new Label();
			this.lblLatitude = new Label();
			this.lblLongitude = new Label();
			this.lblLaunch = new Label();
			this.lblAltitude = new Label();
			this.lblGroundAltitude = new Label();
			this.lblPhase = new Label();
			this.lblAscentRate = new Label();
			this.lblDescentRate = new Label();
			this.lblBurstAltitude = new Label();
			this.txtName = new TextBox();
			this.txtLatitude = new TextBox();
			this.txtLongitude = new TextBox();
			this.dtpLaunch = new DateTimePicker();
			this.txtAltitude = new TextBox();
			this.txtGroundAltitude = new TextBox();
			this.cmboPhase = new ComboBox();
			this.txtAscentRate = new TextBox();
			this.txtDescentRate = new TextBox();
			this.txtBurstAltitude = new TextBox();
			this.chkEnglishUnits = new CheckBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			//
			// fields
			//
			this.lblName.Text = "Name";
			this.lblLatitude.Text = "Launch latitude";
			this.lblLongitude.Text = "Launch longitude";
			this.lblLaunch.Text = "Launch date and time";
			this.lblPhase.Text = "Phase";
			this.dtpLaunch.CustomFormat = "yyyy-MM-dd HH:mm";
			this.dtpLaunch.Format = DateTimePickerFormat.Custom;
			this.cmboPhase.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmboPhase.Items.AddRange(new object[] { "Ascending", "Descending" });
			addField(this.lblName, this.txtName, 0);
			addField(this.lblLatitude, this.txtLatitude, 1);
			addField(this.lblLongitude, this.txtLongitude, 2);
			addField(this.lblLaunch, this.dtpLaunch, 3);
			addField(this.lblAltitude, this.txtAltitude, 4);
			addField(this.lblGroundAltitude, this.txtGroundAltitude, 5);
			addField(this.lblPhase, this.cmboPhase, 6);
			addField(this.lblAscentRate, this.txtAscentRate, 7);
			addField(this.lblDescentRate, this.txtDescentRate, 8);
			addField(this.lblBurstAltitude, this.txtBurstAltitude, 9);
			//
			// chkEnglishUnits
			//
			this.chkEnglishUnits.AutoSize = true;
			this.chkEnglishUnits.Location = new Point(160, 296);
			this.chkEnglishUnits.Name = "chkEnglishUnits";
			this.chkEnglishUnits.TabIndex = 10;
			this.chkEnglishUnits.Text = "Feet and ft/min";
			this.chkEnglishUnits.CheckedChanged += new EventHandler(this.chkEnglishUnits_CheckedChanged);
			//
			// btnOK
			//
			this.btnOK.Location = new Point(184, 330);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 25);
			this.btnOK.TabIndex = 11;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(265, 330);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 25);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			//
			// frmAdHocPredict
			//
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(354, 367);
			this.Controls.Add(this.chkEnglishUnits);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAdHocPredict";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Ad-Hoc Prediction";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
