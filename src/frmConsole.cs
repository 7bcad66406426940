/*
 * Shows the text history of either the TNC or the APRS-IS link in a read-only monospaced box. The
 * view is kept scrolled to the end, and the box is reloaded on a timer whose interval the caller
 * chooses.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Balloon_Finder
{
	/// <summary>
	/// Shows the lines received over the TNC or the APRS-IS link, refreshed on a timer when new
	/// lines have arrived.
	/// </summary>
	public class frmConsole : Form
	{
		/// <summary>
		/// Chooses which shared line history the console reads.
		/// </summary>
		public enum ConsoleType
		{
			TNC,
			Telnet
		}

		private LineHistory m_oHistory;
		private IContainer components;
		private TextBox txtConsole;
		private Timer timerRefresh;

		public frmConsole(ConsoleType consoleType, string title, int refreshInterval)
		{
			InitializeComponent();
			this.Text = title;
			if (consoleType == ConsoleType.TNC)
			{
				// The console only reads this history object; the TNC and APRS-IS links it comes
				// from fill it.
				m_oHistory = Program.oTNC;
			}
			else
			{
				m_oHistory = Program.oAPRSIS;
			}
			// The interval is set and the history shown before the timer is enabled, so the form
			// opens filled and the first tick uses the caller's interval.
			timerRefresh.Interval = refreshInterval;
			showHistory();
			timerRefresh.Enabled = true;
		}

		private void showHistory()
		{
			txtConsole.Text = m_oHistory.getHistory();
			// Moving the caret to the end and scrolling to it keeps the newest line in view.
			txtConsole.SelectionStart = txtConsole.TextLength;
			txtConsole.ScrollToCaret();
		}

		private void timerRefresh_Tick(object sender, EventArgs e)
		{
			// The box is reloaded only when new lines have arrived, so an idle console keeps the
			// user's scroll position and selection.
			if (m_oHistory.NewHistory)
			{
				showHistory();
			}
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
			this.txtConsole = new TextBox();
			this.timerRefresh = new Timer(this.components);
			this.SuspendLayout();
			//
			// txtConsole
			//
			this.txtConsole.Dock = DockStyle.Fill;
			this.txtConsole.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.txtConsole.Multiline = true;
			this.txtConsole.Name = "txtConsole";
			this.txtConsole.ReadOnly = true;
			this.txtConsole.ScrollBars = ScrollBars.Both;
			this.txtConsole.WordWrap = false;
			//
			// timerRefresh
			//
			this.timerRefresh.Tick += new EventHandler(this.timerRefresh_Tick);
			//
			// frmConsole
			//
			this.ClientSize = new Size(700, 400);
			this.Controls.Add(this.txtConsole);
			this.Name = "frmConsole";
			this.ResumeLayout(false);
		}
	}
}
