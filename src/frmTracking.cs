/*
 * Lets the user pick the tracked stations, at most one primary, and each tracked station's
 * prediction settings, and writes them to Settings only when OK is pressed. The constructor builds
 * one TrackingRow per known station in m_alRows and a callsign-keyed TrackedStation dictionary.
 * The grid is always rebuilt from m_alRows in list order, so a grid row index is also a list
 * index. Check-box clicks and Add go through setTracking, which keeps the tracked and primary
 * rules and creates dictionary entries. m_bLoading is raised while code fills controls, so the
 * change handlers don't take that for user edits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Balloon_Finder
{
	/// <summary>
	/// Chooses the tracked stations and the primary balloon, with each tracked station's
	/// prediction settings. OK stores them in Settings; frmMain then reloads Program.Stations.
	/// </summary>
	public class frmTracking : Form
	{
		private ArrayList m_alRows = new ArrayList();
		/// <summary>
		/// Nothing removes entries, so a row that is untracked and tracked again keeps the settings
		/// edited for it.
		/// </summary>
		private Dictionary<string, TrackedStation> m_dicTracked = new Dictionary<string, TrackedStation>();
		private SortField m_sortField = SortField.Callsign;
		private SortDirection m_sortDirection = SortDirection.Asc;
		private bool m_bLoading;

		private DataGridView grdStations;
		private DataGridViewCheckBoxColumn colTracked;
		private DataGridViewCheckBoxColumn colPrimary;
		private DataGridViewTextBoxColumn colCallsign;
		private DataGridViewTextBoxColumn colLatitude;
		private DataGridViewTextBoxColumn colLongitude;
		private DataGridViewTextBoxColumn colAltitude;
		private DataGridViewTextBoxColumn colCourse;
		private DataGridViewTextBoxColumn colSpeed;
		private DataGridViewTextBoxColumn colSeconds;
		private Label label1;
		private TextBox txtAddCallsign;
		private Button btnAdd;
		private GroupBox grpPrediction;
		private CheckBox chkIsBalloon;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private NumericUpDown numAscentRate;
		private NumericUpDown numDescentRate;
		private NumericUpDown numBurstAltitude;
		private NumericUpDown numGroundAltitude;
		private Button btnOK;
		private Button btnCancel;

		public frmTracking()
		{
			InitializeComponent();
			// The rows are sorted here with TrackingRowsComparer, not by the grid.
			foreach (DataGridViewColumn C in grdStations.Columns)
			{
				C.SortMode = DataGridViewColumnSortMode.Programmatic;
			}
			foreach (Station S in Program.Stations)
			{
				m_alRows.Add(new TrackingRow(S));
			}
			foreach (TrackedStation T in Program.Stations.getTrackedList())
			{
				m_dicTracked[T.Callsign] = T;
			}
			fillGrid();
		}

		/// <summary>
		/// The prediction settings of a station that becomes tracked: its own current values, or
		/// the defaults a new Station starts with.
		/// </summary>
		private static TrackedStation newTrackedStation(string strCallsign)
		{
			Station S = Program.Stations.getStation(strCallsign);
			if (S == null) S = new Station(strCallsign);
			return new TrackedStation(S.Callsign, false, S.IsBalloon, S.PredictedAscentRate, S.PredictedTerminalDescentRate, S.PredictedGroundAltitude, S.PredictedBurstAltitude);
		}

		private void fillGrid()
		{
			// Clearing and adding rows fires SelectionChanged, and the flag holds that handler off
			// until the single showPrediction call at the end.
			m_bLoading = true;
			// The backing list is sorted rather than the grid, which keeps list and grid indexes
			// in step for selectedRow and the click handler.
			m_alRows.Sort(new TrackingRowsComparer(m_sortField, m_sortDirection));
			grdStations.Rows.Clear();
			foreach (TrackingRow R in m_alRows)
			{
				// Course is padded to three digits (5 becomes "005") and speed is rounded to a
				// whole number (12.6 becomes "13").
				grdStations.Rows.Add(R.Tracked, R.PrimaryTracked, R.Callsign, R.Latitude, R.Longitude, R.Altitude, R.Course.ToString("000"), R.Speed.ToString("0"), R.SecondsSinceHeard);
			}
			foreach (DataGridViewColumn C in grdStations.Columns)
			{
				C.HeaderCell.SortGlyphDirection = SortOrder.None;
			}
			grdStations.Columns[sortColumn(m_sortField)].HeaderCell.SortGlyphDirection = (m_sortDirection == SortDirection.Asc) ? SortOrder.Ascending : SortOrder.Descending;
			m_bLoading = false;
			showPrediction();
		}

		private TrackingRow selectedRow()
		{
			if (grdStations.CurrentRow == null) return null;
			return (TrackingRow)m_alRows[grdStations.CurrentRow.Index];
		}

		/// <summary>
		/// Shows the selected station's prediction settings; they can be changed only while it is
		/// tracked.
		/// </summary>
		private void showPrediction()
		{
			TrackingRow R = selectedRow();
			grpPrediction.Enabled = (R != null && R.Tracked);
			if (!grpPrediction.Enabled) return;
			// Expects an entry for every tracked row: setTracking adds one when a row becomes
			// tracked, and rows tracked at load rely on the constructor's getTrackedList entries.
			TrackedStation T = m_dicTracked[R.Callsign];
			// Each assignment below fires prediction_ValueChanged; without the flag, setting the
			// check box would copy the old numeric values back into T.
			m_bLoading = true;
			grpPrediction.Text = "Prediction for " + R.Callsign;
			chkIsBalloon.Checked = T.IsBalloon;
			setValue(numAscentRate, T.AscentRateFPM);
			setValue(numDescentRate, T.TerminalDescentRateFPM);
			setValue(numBurstAltitude, T.BurstAltitudeFeet);
			setValue(numGroundAltitude, T.GroundAltitudeFeet);
			m_bLoading = false;
		}

		private static void setValue(NumericUpDown num, float fValue)
		{
			// Rounds, then clamps to the control's range, because NumericUpDown throws on a Value
			// outside it: a burst altitude of 250000.4 shows as 200000, and a ground altitude of
			// -2000 shows as -1500.
			num.Value = Math.Max(num.Minimum, Math.Min(num.Maximum, (decimal)Math.Round(fValue)));
		}

		private void prediction_ValueChanged(object sender, EventArgs e)
		{
			TrackingRow R = selectedRow();
			if (m_bLoading || R == null || !R.Tracked) return;
			TrackedStation T = m_dicTracked[R.Callsign];
			T.IsBalloon = chkIsBalloon.Checked;
			T.AscentRateFPM = (float)numAscentRate.Value;
			T.TerminalDescentRateFPM = (float)numDescentRate.Value;
			T.BurstAltitudeFeet = (float)numBurstAltitude.Value;
			T.GroundAltitudeFeet = (float)numGroundAltitude.Value;
		}

		/// <summary>
		/// Primary implies tracked, untracking drops primary, and only one row stays primary.
		/// </summary>
		private void setTracking(TrackingRow R, bool bTracked, bool bPrimary)
		{
			// Example: making an untracked row primary clears every other row's primary flag and
			// tracks it; untracking with bPrimary false leaves both flags false.
			if (bPrimary)
			{
				foreach (TrackingRow Other in m_alRows) Other.PrimaryTracked = false;
				bTracked = true;
			}
			R.Tracked = bTracked;
			R.PrimaryTracked = bPrimary && bTracked;
			if (bTracked && !m_dicTracked.ContainsKey(R.Callsign))
			{
				m_dicTracked[R.Callsign] = newTrackedStation(R.Callsign);
			}
		}

		private void grdStations_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || (e.ColumnIndex != colTracked.Index && e.ColumnIndex != colPrimary.Index)) return;
			TrackingRow R = (TrackingRow)m_alRows[e.RowIndex];
			if (e.ColumnIndex == colTracked.Index)
			{
				// bPrimary is false in every case here, because an untracked row is never primary,
				// so ticking Tracked never makes a row primary and unticking it drops primary.
				setTracking(R, !R.Tracked, R.PrimaryTracked && !R.Tracked);
			}
			else
			{
				// Ticking Primary on an untracked row also tracks it.
				setTracking(R, R.Tracked, !R.PrimaryTracked);
			}
			// Commits the clicked cell's edit, then every check cell is rewritten from the rows,
			// since setTracking may have changed other rows too.
			grdStations.EndEdit();
			m_bLoading = true;
			for (int i = 0; i < m_alRows.Count; i++)
			{
				grdStations.Rows[i].Cells[colTracked.Index].Value = ((TrackingRow)m_alRows[i]).Tracked;
				grdStations.Rows[i].Cells[colPrimary.Index].Value = ((TrackingRow)m_alRows[i]).PrimaryTracked;
			}
			m_bLoading = false;
			showPrediction();
		}

		private void grdStations_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			SortField field = SortField.Tracked;
			// Walks SortField upward from Tracked to the first value whose column was clicked.
			// Headers with no field (latitude, longitude, course, speed) reach
			// SecondsSinceLastHeard without a match and leave the order unchanged.
			while (sortColumn(field) != e.ColumnIndex)
			{
				if (field == SortField.SecondsSinceLastHeard) return;
				field++;
			}
			// A second click on the same column reverses the order.
			if (field == m_sortField)
			{
				m_sortDirection = (m_sortDirection == SortDirection.Asc) ? SortDirection.Desc : SortDirection.Asc;
			}
			else
			{
				m_sortField = field;
				m_sortDirection = SortDirection.Asc;
			}
			fillGrid();
		}

		/// <summary>
		/// The grid column of each field the rows can be sorted by.
		/// </summary>
		private int sortColumn(SortField field)
		{
			switch (field)
			{
				case SortField.Tracked: return colTracked.Index;
				case SortField.PrimaryTracked: return colPrimary.Index;
				case SortField.Callsign: return colCallsign.Index;
				case SortField.Altitude: return colAltitude.Index;
				default: return colSeconds.Index;
			}
		}

		private void grdStations_SelectionChanged(object sender, EventArgs e)
		{
			// Skipped while controls are being filled; fillGrid ends with its own showPrediction
			// call.
			if (!m_bLoading) showPrediction();
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			// Trimmed and upper-cased, so differences of case or spacing never make a second row
			// for a listed callsign; blank input does nothing.
			string strCallsign = txtAddCallsign.Text.Trim().ToUpper();
			if (strCallsign == "") return;
			TrackingRow R = null;
			foreach (TrackingRow Row in m_alRows)
			{
				if (Row.Callsign == strCallsign) R = Row;
			}
			if (R == null)
			{
				// An unlisted callsign gets a new row with zero numbers, and setTracking below
				// marks it tracked either way.
				R = new TrackingRow(true, false, strCallsign, 0, 0, 0, 0, 0, 0);
				m_alRows.Add(R);
			}
			setTracking(R, true, R.PrimaryTracked);
			txtAddCallsign.Text = "";
			fillGrid();
			// Sorting may have moved the row, so its index is looked up again. Selecting it also
			// shows its prediction panel.
			grdStations.CurrentCell = grdStations.Rows[m_alRows.IndexOf(R)].Cells[colCallsign.Index];
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			ArrayList alTracked = new ArrayList();
			string strPrimary = "";
			foreach (TrackingRow R in m_alRows)
			{
				// Only tracked rows are saved, in display order, and strPrimary stays empty when
				// none is primary. Cancel closes through its DialogResult and writes nothing.
				if (R.Tracked)
				{
					TrackedStation T = m_dicTracked[R.Callsign];
					T.IsPrimary = R.PrimaryTracked;
					if (T.IsPrimary) strPrimary = T.Callsign;
					alTracked.Add(T);
				}
			}
			Settings.setTrackedStations(alTracked);
			Settings.PrimaryTracked = strPrimary;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			this.grdStations = new DataGridView();
			this.colTracked = new DataGridViewCheckBoxColumn();
			this.colPrimary = new DataGridViewCheckBoxColumn();
			this.colCallsign = new DataGridViewTextBoxColumn();
			this.colLatitude = new DataGridViewTextBoxColumn();
			this.colLongitude = new DataGridViewTextBoxColumn();
			this.colAltitude = new DataGridViewTextBoxColumn();
			this.colCourse = new DataGridViewTextBoxColumn();
			this.colSpeed = new DataGridViewTextBoxColumn();
			this.colSeconds = new DataGridViewTextBoxColumn();
			this.label1 = new Label();
			this.txtAddCallsign = new TextBox();
			this.btnAdd = new Button();
			this.grpPrediction = new GroupBox();
			this.chkIsBalloon = new CheckBox();
			this.label2 = new Label();
			this.label3 = new Label();
			this.label4 = new Label();
			this.label5 = new Label();
			this.numAscentRate = new NumericUpDown();
			this.numDescentRate = new NumericUpDown();
			this.numBurstAltitude = new NumericUpDown();
			this.numGroundAltitude = new NumericUpDown();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			((ISupportInitialize)(this.grdStations)).BeginInit();
			this.grpPrediction.SuspendLayout();
			((ISupportInitialize)(this.numAscentRate)).BeginInit();
			((ISupportInitialize)(this.numDescentRate)).BeginInit();
			((ISupportInitialize)(this.numBurstAltitude)).BeginInit();
			((ISupportInitialize)(this.numGroundAltitude)).BeginInit();
			this.SuspendLayout();
			//
			// grdStations
			//
			this.grdStations.AllowUserToAddRows = false;
			this.grdStations.AllowUserToDeleteRows = false;
			this.grdStations.AllowUserToResizeRows = false;
			this.grdStations.Columns.AddRange(new DataGridViewColumn[] {
				this.colTracked, this.colPrimary, this.colCallsign, this.colLatitude, this.colLongitude,
				this.colAltitude, this.colCourse, this.colSpeed, this.colSeconds});
			this.grdStations.Location = new Point(12, 12);
			this.grdStations.MultiSelect = false;
			this.grdStations.Name = "grdStations";
			this.grdStations.RowHeadersVisible = false;
			this.grdStations.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.grdStations.Size = new Size(760, 300);
			this.grdStations.TabIndex = 0;
			this.grdStations.CellContentClick += new DataGridViewCellEventHandler(this.grdStations_CellContentClick);
			this.grdStations.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.grdStations_ColumnHeaderMouseClick);
			this.grdStations.SelectionChanged += new EventHandler(this.grdStations_SelectionChanged);
			//
			// columns
			//
			this.colTracked.HeaderText = "Tracked";
			this.colTracked.Name = "colTracked";
			this.colTracked.Width = 60;
			this.colPrimary.HeaderText = "Primary";
			this.colPrimary.Name = "colPrimary";
			this.colPrimary.Width = 60;
			this.colCallsign.HeaderText = "Callsign";
			this.colCallsign.Name = "colCallsign";
			this.colCallsign.ReadOnly = true;
			this.colLatitude.HeaderText = "Latitude";
			this.colLatitude.Name = "colLatitude";
			this.colLatitude.ReadOnly = true;
			this.colLatitude.Width = 110;
			this.colLongitude.HeaderText = "Longitude";
			this.colLongitude.Name = "colLongitude";
			this.colLongitude.ReadOnly = true;
			this.colLongitude.Width = 110;
			this.colAltitude.HeaderText = "Altitude (ft)";
			this.colAltitude.Name = "colAltitude";
			this.colAltitude.ReadOnly = true;
			this.colAltitude.Width = 80;
			this.colCourse.HeaderText = "Course";
			this.colCourse.Name = "colCourse";
			this.colCourse.ReadOnly = true;
			this.colCourse.Width = 60;
			this.colSpeed.HeaderText = "Speed";
			this.colSpeed.Name = "colSpeed";
			this.colSpeed.ReadOnly = true;
			this.colSpeed.Width = 60;
			this.colSeconds.HeaderText = "Secs Since Heard";
			this.colSeconds.Name = "colSeconds";
			this.colSeconds.ReadOnly = true;
			this.colSeconds.Width = 110;
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 325);
			this.label1.Name = "label1";
			this.label1.Text = "Track a callsign not yet heard:";
			//
			// txtAddCallsign
			//
			this.txtAddCallsign.CharacterCasing = CharacterCasing.Upper;
			this.txtAddCallsign.Location = new Point(12, 345);
			this.txtAddCallsign.Name = "txtAddCallsign";
			this.txtAddCallsign.Size = new Size(120, 20);
			this.txtAddCallsign.TabIndex = 1;
			//
			// btnAdd
			//
			this.btnAdd.Location = new Point(140, 343);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new Size(75, 24);
			this.btnAdd.TabIndex = 2;
			this.btnAdd.Text = "Add";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
			//
			// grpPrediction
			//
			this.grpPrediction.Controls.Add(this.chkIsBalloon);
			this.grpPrediction.Controls.Add(this.label2);
			this.grpPrediction.Controls.Add(this.numAscentRate);
			this.grpPrediction.Controls.Add(this.label3);
			this.grpPrediction.Controls.Add(this.numDescentRate);
			this.grpPrediction.Controls.Add(this.label4);
			this.grpPrediction.Controls.Add(this.numBurstAltitude);
			this.grpPrediction.Controls.Add(this.label5);
			this.grpPrediction.Controls.Add(this.numGroundAltitude);
			this.grpPrediction.Location = new Point(300, 320);
			this.grpPrediction.Name = "grpPrediction";
			this.grpPrediction.Size = new Size(472, 120);
			this.grpPrediction.TabIndex = 3;
			this.grpPrediction.TabStop = false;
			this.grpPrediction.Text = "Prediction";
			//
			// chkIsBalloon
			//
			this.chkIsBalloon.AutoSize = true;
			this.chkIsBalloon.Location = new Point(12, 22);
			this.chkIsBalloon.Name = "chkIsBalloon";
			this.chkIsBalloon.Text = "Is Balloon";
			this.chkIsBalloon.CheckedChanged += new EventHandler(this.prediction_ValueChanged);
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new Point(12, 52);
			this.label2.Name = "label2";
			this.label2.Text = "Ascent rate (ft/min)";
			//
			// numAscentRate
			//
			this.numAscentRate.Location = new Point(140, 50);
			this.numAscentRate.Maximum = new decimal(5000);
			this.numAscentRate.Name = "numAscentRate";
			this.numAscentRate.Size = new Size(80, 20);
			this.numAscentRate.ValueChanged += new EventHandler(this.prediction_ValueChanged);
			//
			// label3
			//
			this.label3.AutoSize = true;
			this.label3.Location = new Point(12, 84);
			this.label3.Name = "label3";
			this.label3.Text = "Descent rate (ft/min)";
			//
			// numDescentRate
			//
			this.numDescentRate.Location = new Point(140, 82);
			this.numDescentRate.Maximum = new decimal(10000);
			this.numDescentRate.Name = "numDescentRate";
			this.numDescentRate.Size = new Size(80, 20);
			this.numDescentRate.ValueChanged += new EventHandler(this.prediction_ValueChanged);
			//
			// label4
			//
			this.label4.AutoSize = true;
			this.label4.Location = new Point(236, 52);
			this.label4.Name = "label4";
			this.label4.Text = "Burst altitude (ft)";
			//
			// numBurstAltitude
			//
			this.numBurstAltitude.Increment = new decimal(1000);
			this.numBurstAltitude.Location = new Point(370, 50);
			this.numBurstAltitude.Maximum = new decimal(200000);
			this.numBurstAltitude.Name = "numBurstAltitude";
			this.numBurstAltitude.Size = new Size(90, 20);
			this.numBurstAltitude.ValueChanged += new EventHandler(this.prediction_ValueChanged);
			//
			// label5
			//
			this.label5.AutoSize = true;
			this.label5.Location = new Point(236, 84);
			this.label5.Name = "label5";
			this.label5.Text = "Ground altitude (ft)";
			//
			// numGroundAltitude
			//
			this.numGroundAltitude.Increment = new decimal(100);
			this.numGroundAltitude.Location = new Point(370, 82);
			this.numGroundAltitude.Maximum = new decimal(30000);
			this.numGroundAltitude.Minimum = new decimal(-1500);
			this.numGroundAltitude.Name = "numGroundAltitude";
			this.numGroundAltitude.Size = new Size(90, 20);
			this.numGroundAltitude.ValueChanged += new EventHandler(this.prediction_ValueChanged);
			//
			// btnOK
			//
			this.btnOK.Location = new Point(616, 450);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 25);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(697, 450);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 25);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			//
			// frmTracking
			//
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(784, 487);
			this.Controls.Add(this.grdStations);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtAddCallsign);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.grpPrediction);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTracking";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Tracking";
			((ISupportInitialize)(this.grdStations)).EndInit();
			this.grpPrediction.ResumeLayout(false);
			this.grpPrediction.PerformLayout();
			((ISupportInitialize)(this.numAscentRate)).EndInit();
			((ISupportInitialize)(this.numDescentRate)).EndInit();
			((ISupportInitialize)(this.numBurstAltitude)).EndInit();
			((ISupportInitialize)(this.numGroundAltitude)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
