/*
 * Helps fetch a winds-aloft sounding and load it into the stations. Choosing a model fills the
 * list of forecast times. Browse opens the chosen time's page, or the general page, so the user
 * can download the sounding. The text is then pasted or read from a file into the box. Import
 * parses that text with importSounding and reports how many levels and stations were used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Balloon_Finder
{
	/// <summary>
	/// Imports a NOAA winds-aloft sounding (ASCII text, GSL format) as forecast wind layers of the
	/// tracked stations and the ad-hoc prediction.
	/// </summary>
	public class frmPredictions : Form
	{
		private Label lblInstructions;
		private Label lblModel;
		private ComboBox cmboModel;
		private ListBox lstTimes;
		private Button btnBrowse;
		private Label lblSounding;
		private TextBox txtSounding;
		private Button btnOpenFile;
		private Button btnImport;
		private Button btnClose;
		private OpenFileDialog dlgOpenFile;

		public frmPredictions()
		{
			InitializeComponent();
			lblInstructions.Text = WindForecast.NOAASiteInstructions;
			// Selecting the first model raises SelectedIndexChanged, which fills the list of
			// forecast times.
			cmboModel.SelectedIndex = 0;
		}

		/// <summary>
		/// Adds every level of the sounding's data lines (line types 4 to 9: type, pressure, height
		/// in meters, temperature, dew point, wind direction, wind speed in knots; 99999 is
		/// missing) to the tracked stations and the ad-hoc station. Returns the number of levels;
		/// with none, nothing is added.
		/// </summary>
		internal static int importSounding(string Sounding, out int Stations)
		{
			List<int[]> levels = new List<int[]>();
			foreach (string strLine in Sounding.Split('\n'))
			{
				// Splitting on whitespace with RemoveEmptyEntries drops the runs of spaces between
				// columns as well as the '\r' of Windows line ends.
				string[] fields = strLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				int iType, iHeight, iDirection, iSpeed;
				// Lines with fewer than seven columns, or whose first column is not a type from 4
				// to 9, are skipped as headers or other records.
				if (fields.Length < 7 || !int.TryParse(fields[0], out iType) || iType < 4 || iType > 9) continue;
				if (!int.TryParse(fields[2], out iHeight) || !int.TryParse(fields[5], out iDirection) || !int.TryParse(fields[6], out iSpeed)) continue;
				// A level with any needed value missing is dropped rather than stored as 99999.
				if (iHeight == 99999 || iDirection == 99999 || iSpeed == 99999) continue;
				// A line of type 4 with height 1530, direction 270 and speed 25 is stored as
				// {1530, 270, 25}.
				levels.Add(new int[] { iHeight, iDirection, iSpeed });
			}
			Stations = 0;
			// All parsing finishes before any station is touched, so text with no usable levels
			// leaves every station as it was.
			if (levels.Count == 0) return 0;
			foreach (Station S in Program.Stations)
			{
				if (!S.IsTracked && !S.IsAdhocPrediction) continue;
				foreach (int[] level in levels)
				{
					// Each level is stored as height, direction, speed, but AddForecastWindData
					// takes height, then speed in m/s, then direction.
					S.AddForecastWindData(level[0], GeoMath.ConvertKnotsToMetersPerSecond(level[2]), level[1]);
				}
				// Only stations that received the levels are counted.
				Stations++;
			}
			return levels.Count;
		}

		private void cmboModel_SelectedIndexChanged(object sender, EventArgs e)
		{
			lstTimes.Items.Clear();
			lstTimes.Items.AddRange(WindForecast.getForecastTimes(cmboModel.SelectedItem.ToString()));
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			string strURL = WindForecast.NOAAPageURL;
			if (lstTimes.SelectedItem != null)
			{
				// With a time chosen, the address is built for that time and for my station's
				// position. Otherwise the general page opens.
				strURL = WindForecast.BuildDownloadURI(lstTimes.SelectedItem.ToString(), Program.MyStation.PointPosition);
			}
			Program.ErrorLog.WriteInfo("Opening the winds aloft page: " + strURL);
			try
			{
				// Process.Start on an address opens the default browser. If that fails, the
				// address is shown so it can be copied.
				System.Diagnostics.Process.Start(strURL);
			}
			catch (Exception ex)
			{
				MessageBox.Show("The browser could not be opened (" + ex.Message + "). Open this address yourself:\r\n" + strURL, "Import Winds Aloft");
			}
		}

		private void btnOpenFile_Click(object sender, EventArgs e)
		{
			if (dlgOpenFile.ShowDialog() == DialogResult.OK)
			{
				// The file is only loaded into the box; Import then reads the box, so pasted text
				// and file text go through the same path.
				txtSounding.Text = File.ReadAllText(dlgOpenFile.FileName);
			}
		}

		private void btnImport_Click(object sender, EventArgs e)
		{
			int iStations;
			int iLevels = importSounding(txtSounding.Text, out iStations);
			if (iLevels == 0)
			{
				MessageBox.Show("There is no sounding to import: paste the downloaded text (GSL format) or open its file.", "Import Winds Aloft");
				return;
			}
			MessageBox.Show(iLevels + " wind levels were imported into " + iStations + " stations.", "Import Winds Aloft");
		}

		private void InitializeComponent()
		{
			this.lblInstructions = new Label();
			this.lblModel = new Label();
			this.cmboModel = new ComboBox();
			this.lstTimes = new ListBox();
			this.btnBrowse = new Button();
			this.lblSounding = new Label();
			this.txtSounding = new TextBox();
			this.btnOpenFile = new Button();
			this.btnImport = new Button();
			this.btnClose = new Button();
			this.dlgOpenFile = new OpenFileDialog();
			this.SuspendLayout();
			//
			// lblInstructions
			//
			this.lblInstructions.Location = new Point(12, 9);
			this.lblInstructions.Name = "lblInstructions";
			this.lblInstructions.Size = new Size(600, 70);
			//
			// lblModel
			//
			this.lblModel.AutoSize = true;
			this.lblModel.Location = new Point(12, 88);
			this.lblModel.Name = "lblModel";
			this.lblModel.Text = "Forecast model:";
			//
			// cmboModel
			//
			this.cmboModel.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmboModel.Items.AddRange(new object[] { "GFS", "Op40" });
			this.cmboModel.Location = new Point(120, 85);
			this.cmboModel.Name = "cmboModel";
			this.cmboModel.Size = new Size(100, 21);
			this.cmboModel.TabIndex = 0;
			this.cmboModel.SelectedIndexChanged += new EventHandler(this.cmboModel_SelectedIndexChanged);
			//
			// lstTimes
			//
			this.lstTimes.Location = new Point(12, 114);
			this.lstTimes.Name = "lstTimes";
			this.lstTimes.Size = new Size(260, 160);
			this.lstTimes.TabIndex = 1;
			//
			// btnBrowse
			//
			this.btnBrowse.Location = new Point(12, 282);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new Size(260, 25);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "Open the forecast in the browser";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
			//
			// lblSounding
			//
			this.lblSounding.AutoSize = true;
			this.lblSounding.Location = new Point(290, 88);
			this.lblSounding.Name = "lblSounding";
			this.lblSounding.Text = "Paste the downloaded sounding here:";
			//
			// txtSounding
			//
			this.txtSounding.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.txtSounding.Location = new Point(290, 114);
			this.txtSounding.Multiline = true;
			this.txtSounding.Name = "txtSounding";
			this.txtSounding.ScrollBars = ScrollBars.Both;
			this.txtSounding.Size = new Size(322, 160);
			this.txtSounding.TabIndex = 3;
			this.txtSounding.WordWrap = false;
			//
			// btnOpenFile
			//
			this.btnOpenFile.Location = new Point(290, 282);
			this.btnOpenFile.Name = "btnOpenFile";
			this.btnOpenFile.Size = new Size(100, 25);
			this.btnOpenFile.TabIndex = 4;
			this.btnOpenFile.Text = "Open File...";
			this.btnOpenFile.UseVisualStyleBackColor = true;
			this.btnOpenFile.Click += new EventHandler(this.btnOpenFile_Click);
			//
			// btnImport
			//
			this.btnImport.Location = new Point(396, 282);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new Size(100, 25);
			this.btnImport.TabIndex = 5;
			this.btnImport.Text = "Import";
			this.btnImport.UseVisualStyleBackColor = true;
			this.btnImport.Click += new EventHandler(this.btnImport_Click);
			//
			// btnClose
			//
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(537, 322);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(75, 25);
			this.btnClose.TabIndex = 6;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			//
			// dlgOpenFile
			//
			this.dlgOpenFile.Filter = "Soundings (*.txt)|*.txt|All files (*.*)|*.*";
			//
			// frmPredictions
			//
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(624, 359);
			this.Controls.Add(this.lblInstructions);
			this.Controls.Add(this.lblModel);
			this.Controls.Add(this.cmboModel);
			this.Controls.Add(this.lstTimes);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.lblSounding);
			this.Controls.Add(this.txtSounding);
			this.Controls.Add(this.btnOpenFile);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPredictions";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Import Winds Aloft";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
