/*
 * Lets the user choose a station by callsign and shows its latest received line and its wind-layer
 * dump. The view is refreshed every two seconds and whenever the choice changes. The station list
 * is rebuilt each time the drop-down opens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Balloon_Finder
{
	/// <summary>
	/// Shows a chosen station's most recent raw line and its wind layers.
	/// </summary>
	public class frmDebug : Form
	{
		private IContainer components;
		private Label label1;
		private ComboBox cmboStation;
		private TextBox txtDebug;
		private Timer timerRefresh;

		public frmDebug()
		{
			InitializeComponent();
			fillStations();
		}

		private void fillStations()
		{
			// The chosen callsign is saved and restored around the rebuild so that opening the
			// list keeps the current choice.
			string strSelected = cmboStation.Text;
			cmboStation.Items.Clear();
			foreach (Station S in Program.Stations)
			{
				cmboStation.Items.Add(S.Callsign);
			}
			cmboStation.Text = strSelected;
		}

		private void showStation()
		{
			// A linear search by callsign is used. When no station matches, because none is chosen
			// or it has gone, the box is cleared.
			foreach (Station S in Program.Stations)
			{
				if (S.Callsign == cmboStation.Text)
				{
					txtDebug.Text = "Most recent line:" + Environment.NewLine + S.MostRecentDataLine + Environment.NewLine + Environment.NewLine +
						"Wind layers:" + Environment.NewLine + S.debugDumpWindsData();
					return;
				}
			}
			txtDebug.Text = "";
		}

		/// <summary>
		/// Rebuilding on each opening lets stations heard since the last opening appear.
		/// </summary>
		private void cmboStation_DropDown(object sender, EventArgs e)
		{
			fillStations();
		}

		private void cmboStation_SelectedIndexChanged(object sender, EventArgs e)
		{
			showStation();
		}

		private void timerRefresh_Tick(object sender, EventArgs e)
		{
			showStation();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.label1 = new Label();
			this.cmboStation = new ComboBox();
			this.txtDebug = new TextBox();
			this.timerRefresh = new Timer(this.components);
			this.SuspendLayout();
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Text = "Station:";
			//
			// cmboStation
			//
			this.cmboStation.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmboStation.Location = new Point(70, 12);
			this.cmboStation.Name = "cmboStation";
			this.cmboStation.Size = new Size(160, 21);
			this.cmboStation.TabIndex = 0;
			this.cmboStation.DropDown += new EventHandler(this.cmboStation_DropDown);
			this.cmboStation.SelectedIndexChanged += new EventHandler(this.cmboStation_SelectedIndexChanged);
			//
			// txtDebug
			//
			this.txtDebug.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.txtDebug.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.txtDebug.Location = new Point(12, 42);
			this.txtDebug.Multiline = true;
			this.txtDebug.Name = "txtDebug";
			this.txtDebug.ReadOnly = true;
			this.txtDebug.ScrollBars = ScrollBars.Both;
			this.txtDebug.Size = new Size(660, 400);
			this.txtDebug.WordWrap = false;
			//
			// timerRefresh
			//
			this.timerRefresh.Enabled = true;
			this.timerRefresh.Interval = 2000;
			this.timerRefresh.Tick += new EventHandler(this.timerRefresh_Tick);
			//
			// frmDebug
			//
			this.ClientSize = new Size(684, 454);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cmboStation);
			this.Controls.Add(this.txtDebug);
			this.Name = "frmDebug";
			this.Text = "Debug Window";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
