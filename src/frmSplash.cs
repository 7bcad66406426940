/*
 * Borderless, screen-centred splash window that shows a fixed title over one status line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Balloon_Finder
{
	/// <summary>
	/// Shown while the main window starts; setStatus tells what it is doing.
	/// </summary>
	public class frmSplash : Form
	{
		private Label lblTitle;
		private Label lblStatus;

		public frmSplash()
		{
			InitializeComponent();
		}

		public void setStatus(string Status)
		{
			lblStatus.Text = Status;
			// Repaints at once, so the new status shows even while the message loop is busy.
			Refresh();
		}

		private void InitializeComponent()
		{
			this.lblTitle = new Label();
			this.lblStatus = new Label();
			this.SuspendLayout();
			//
			// lblTitle
			//
			this.lblTitle.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblTitle.Location = new Point(12, 30);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new Size(376, 40);
			this.lblTitle.Text = "Balloon Finder";
			this.lblTitle.TextAlign = ContentAlignment.MiddleCenter;
			//
			// lblStatus
			//
			this.lblStatus.Location = new Point(12, 100);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new Size(376, 23);
			this.lblStatus.TextAlign = ContentAlignment.MiddleCenter;
			//
			// frmSplash
			//
			this.ClientSize = new Size(400, 150);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.lblTitle);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "frmSplash";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Balloon Finder";
			this.ResumeLayout(false);
		}
	}
}
