/*
 * Shows the program's name, the running assembly's version and a short description, closed by OK
 * or Escape.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Balloon_Finder
{
	public class frmAbout : Form
	{
		private Label lblTitle;
		private Label lblVersion;
		private Label lblDescription;
		private Button btnOK;

		public frmAbout()
		{
			InitializeComponent();
			lblVersion.Text = "Version " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		private void InitializeComponent()
		{
			this.lblTitle = new Label();
			this.lblVersion = new Label();
			this.lblDescription = new Label();
			this.btnOK = new Button();
			this.SuspendLayout();
			//
			// lblTitle
			//
			this.lblTitle.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblTitle.Location = new Point(12, 12);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new Size(360, 30);
			this.lblTitle.Text = "Balloon Finder";
			//
			// lblVersion
			//
			this.lblVersion.Location = new Point(12, 48);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new Size(360, 20);
			//
			// lblDescription
			//
			this.lblDescription.Location = new Point(12, 76);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new Size(360, 50);
			this.lblDescription.Text = "Chases high-altitude balloons over APRS: hears stations through APRS-IS, a TNC and a GPS, tracks the balloon and predicts its landing.";
			//
			// btnOK
			//
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(297, 135);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 25);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			//
			// frmAbout
			//
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnOK;
			this.ClientSize = new Size(384, 172);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblTitle);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About Balloon Finder";
			this.ResumeLayout(false);
		}
	}
}
