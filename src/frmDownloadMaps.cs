/*
 * Lets the user pick a latitude/longitude box and a zoom level, then queues every map tile that
 * covers the box with the shared Program.oMapsDownloader. On load, named regions are read from
 * MapRegions.xml under the all-users profile folder, and choosing one fills the four corner boxes.
 * One button serves as both Download and Cancel. Pressing it queues the tiles, starts a one-second
 * timer that shows the downloader's percent complete, and changes the caption. Cancel, Close, or
 * reaching 100% on two ticks in a row clears the queue and resets the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Balloon_Finder
{
    public class frmDownloadMaps : Form
    {
        private XmlDocument m_docRegions;
        private XmlNodeList m_regionsList;
        private int m_iTotalCount;

        private IContainer components;
        private TextBox txtTopLat;
        private TextBox txtLeftLon;
        private TextBox txtBottomLat;
        private TextBox txtRightLon;
        private ProgressBar progressBar1;
        private Button btnDownloadCancel;
        private Button btnClose;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private NumericUpDown txtZoomLevel;
        private Label label8;
        private ComboBox cmboRegion;
        private Label label9;
        private CheckBox chkRedownload;
        private PictureBox picZoomSample;
        private Timer timerStatus;

        public frmDownloadMaps()
        {
            InitializeComponent();
        }

        private void label2_Click(System.Object sender, EventArgs e)
        {
        }

        private void btnDownloadCancel_Click(object sender, EventArgs e)
        {
            // The caption is the form's only state flag: "Download" means idle, and any other
            // caption means a batch is queued and the timer is polling.
            if (btnDownloadCancel.Text == "Download")
            {
                // The corners are read with a '.' decimal point, as the regions file and the
                // defaults write them. Text that is not such a number queues nothing.
                try
                {
                    downloadBatch(double.Parse(txtTopLat.Text, NumberStyles.Float, CultureInfo.InvariantCulture), double.Parse(txtLeftLon.Text, NumberStyles.Float, CultureInfo.InvariantCulture),
                        double.Parse(txtBottomLat.Text, NumberStyles.Float, CultureInfo.InvariantCulture), double.Parse(txtRightLon.Text, NumberStyles.Float, CultureInfo.InvariantCulture), Convert.ToInt16(txtZoomLevel.Value));
                }
                catch (FormatException)
                {
                    MessageBox.Show("The latitudes and longitudes must be numbers, such as 46.00.", "Balloon Finder", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                timerStatus.Enabled = true;
                btnDownloadCancel.Text = "Cancel";
            }
            else
            {
                timerStatus.Enabled = false;
                progressBar1.Value = 0;
                Program.oMapsDownloader.clearDownloadQueue();
                btnDownloadCancel.Text = "Download";
            }
        }

        /// <summary>
        /// The tile ranges include both ends. Worked example at zoom 2 with the default box: the x
        /// range is 0..1 and the y range is 1..1, so two tiles are queued. A corner beyond
        /// ±85.0511° latitude makes both of its indices -1.
        /// </summary>
        public void downloadBatch(double TopLat, double LeftLon, double BotLat, double RightLon, int iZoom)
        {
            int iLeftX = getTileXCoordinate(TopLat, LeftLon, iZoom);
            int iRightX = getTileXCoordinate(BotLat,  RightLon, iZoom);
            int iTopY = getTileYCoordinate(TopLat, LeftLon, iZoom);
            int iBottomY = getTileYCoordinate(BotLat, RightLon, iZoom);
            m_iTotalCount = ((iRightX - iLeftX) * (iBottomY - iTopY));

            for (int x = iLeftX; x <= iRightX; x++)
            {
                for (int y = iTopY; y <= iBottomY; y++)
                {
                    Program.oMapsDownloader.Add(x, y, iZoom, chkRedownload.Checked);
                }
            }
            return;
        }

        /// <summary>
        /// Maps longitude -180..180 linearly onto 0..2^zoom. For example, at zoom 2 with lon -84:
        /// dLonMerc is -0.4667, and 4*(0.5333/2) = 1.067, which floors to 1. Latitude is used here
        /// only for the range check.
        /// </summary>
        private static int getTileXCoordinate(double lat, double lon, int iZoom)
        {
            double dLonMerc;

            //Get x value
            if ((System.Math.Abs(lat) > 85.0511287798066))
            {
                return -1; //Can't get a valid Tile coordinate
            }
            dLonMerc = lon / 180;
            return System.Convert.ToInt32(System.Math.Floor(System.Math.Pow(2, iZoom) * ((dLonMerc + 1) / 2)));
        }

        private static int getTileYCoordinate(double lat, double lon, int iZoom)
        {
            double dLatMerc;
            double dSigma;

            //Get y value
            if ((System.Math.Abs(lat) > 85.0511287798066))
            {
                return -1; //Can't get a valid Tile coordinate
            }
            dLatMerc = lat * System.Math.PI / 180;
            // dSigma is atanh(sin φ)/π, which runs from +1 at the north limit to -1 at the south,
            // so y grows southward. For example, at zoom 2 with lat 46: dSigma is about 0.288, and
            // 4*(0.712/2) = 1.42, which floors to 1.
            dSigma = 0.5 * System.Math.Log((1 + System.Math.Sin(dLatMerc)) / (1 - System.Math.Sin(dLatMerc))) / System.Math.PI;
            return System.Convert.ToInt32(System.Math.Floor(System.Math.Pow(2, iZoom) * ((1 - dSigma) / 2)));
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Clearing the queue drops the tiles this dialog queued so they are not fetched after
            // it closes.
            timerStatus.Enabled = false;
            btnDownloadCancel.Text = "Download";
            Program.oMapsDownloader.clearDownloadQueue();
            this.Close();
        }

        private void txtTopLat_TextChanged(object sender, EventArgs e)
        {
        }

        private void label9_Click(object sender, EventArgs e)
        {
        }

        private void frmDownloadMaps_Load(object sender, EventArgs e)
        {
            //Get Public Document Directory
            string sPublicDocDirectory = "";
            try
            {
                // If the variable is unset, the null makes EndsWith throw. The catch then leaves
                // the path null, so MapRegions.xml is looked up by bare name in the current
                // directory.
                sPublicDocDirectory = Environment.GetEnvironmentVariable("AllUsersProfile");
                if (!sPublicDocDirectory.EndsWith("\\"))
                {
                    sPublicDocDirectory = sPublicDocDirectory + "\\";
                }
                sPublicDocDirectory = sPublicDocDirectory + "Balloon Finder" + "\\";
                if (!System.IO.Directory.Exists(sPublicDocDirectory))
                {
                    System.IO.Directory.CreateDirectory(sPublicDocDirectory);
                }
            }
            catch (Exception)
            {
                // To protect against permissions and I/O errors.
            }

            m_docRegions = new XmlDocument();
            m_docRegions.Load(sPublicDocDirectory + "MapRegions.xml");

            m_regionsList = m_docRegions.SelectNodes("regions/region");

            foreach (XmlNode thisNode in m_regionsList)
            {
                // Every region node needs a name attribute. The combo box keeps the nodes in
                // document order.
                cmboRegion.Items.Add(thisNode.Attributes["name"].Value.ToString());
            }

            // The designer's default zoom is 6, so setting 10 here fires ValueChanged and loads
            // the first sample picture.
            txtZoomLevel.Value = 10;
        }

        private void cmboRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (XmlNode thisNode in m_regionsList)
            {
                // The loop does not stop at a match, so when two regions share a name, the last
                // one's corners win.
                if (cmboRegion.Items[cmboRegion.SelectedIndex].ToString() == thisNode.Attributes["name"].Value.ToString())
                {
                    txtLeftLon.Text = thisNode.Attributes["lon1"].Value.ToString();
                    txtRightLon.Text = thisNode.Attributes["lon2"].Value.ToString();
                    txtTopLat.Text = thisNode.Attributes["lat1"].Value.ToString();
                    txtBottomLat.Text = thisNode.Attributes["lat2"].Value.ToString();
                }
            }
        }

        private void txtZoomLevel_ValueChanged(object sender, EventArgs e)
        {
            //Get Current Directory
            string appPath = System.IO.Directory.GetCurrentDirectory();
            // The path is built from the working directory, not the executable's folder. It
            // expects one PNG per zoom level from 1 to 14.
            string imageFilePath = appPath + "\\Media\\map_samples\\" + txtZoomLevel.Value.ToString() + ".png";
            // The old image is disposed only after the new one is shown. Image.FromFile keeps its
            // file open until the image is disposed.
            Image oldImage = picZoomSample.Image;
            picZoomSample.Image = Image.FromFile(imageFilePath);
            if (oldImage != null) oldImage.Dispose();
        }

        private void timerStatus_Tick(object sender, EventArgs e)
        {
            // Stopping needs 100 already shown from the previous tick and 100 again now, so the
            // full bar stays visible for about one second before the reset.
            int iVal = Program.oMapsDownloader.getPercentComplete();
            if (progressBar1.Value == 100 && iVal == 100)
            {
                timerStatus.Enabled = false;
                progressBar1.Value = 0;
                Program.oMapsDownloader.clearDownloadQueue();
                btnDownloadCancel.Text = "Download";
                return;
            }
            // A value of 0 is shown as 1 so the bar visibly moves as soon as a batch starts.
            if (iVal == 0)
                iVal = 1;
            progressBar1.Value = iVal;
        }

        protected override void Dispose(bool disposing)
        {
            // Only managed components such as the timer need disposal here; base.Dispose releases
            // the controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Zoom is limited to 1..14, matching the sample images. The timer ticks every 1000 ms and
        /// is enabled only while a batch runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmDownloadMaps));
            this.txtTopLat = new TextBox();
            this.txtLeftLon = new TextBox();
            this.txtBottomLat = new TextBox();
            this.txtRightLon = new TextBox();
            this.progressBar1 = new ProgressBar();
            this.btnDownloadCancel = new Button();
            this.btnClose = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.txtZoomLevel = new NumericUpDown();
            this.label8 = new Label();
            this.cmboRegion = new ComboBox();
            this.label9 = new Label();
            this.chkRedownload = new CheckBox();
            this.picZoomSample = new PictureBox();
            this.timerStatus = new Timer(this.components);
            ((ISupportInitialize)(this.txtZoomLevel)).BeginInit();
            ((ISupportInitialize)(this.picZoomSample)).BeginInit();
            this.SuspendLayout();
            // 
            // txtTopLat
            // 
            this.txtTopLat.Location = new Point(62, 162);
            this.txtTopLat.Name = "txtTopLat";
            this.txtTopLat.Size = new Size(100, 20);
            this.txtTopLat.TabIndex = 0;
            this.txtTopLat.Text = "46.00";
            this.txtTopLat.TextChanged += new EventHandler(this.txtTopLat_TextChanged);
            // 
            // txtLeftLon
            // 
            this.txtLeftLon.Location = new Point(233, 162);
            this.txtLeftLon.Name = "txtLeftLon";
            this.txtLeftLon.Size = new Size(100, 20);
            this.txtLeftLon.TabIndex = 1;
            this.txtLeftLon.Text = "-110.00";
            // 
            // txtBottomLat
            // 
            this.txtBottomLat.Location = new Point(62, 216);
            this.txtBottomLat.Name = "txtBottomLat";
            this.txtBottomLat.Size = new Size(100, 20);
            this.txtBottomLat.TabIndex = 2;
            this.txtBottomLat.Text = "34.00";
            // 
            // txtRightLon
            // 
            this.txtRightLon.Location = new Point(233, 216);
            this.txtRightLon.Name = "txtRightLon";
            this.txtRightLon.Size = new Size(100, 20);
            this.txtRightLon.TabIndex = 3;
            this.txtRightLon.Text = "-84.00";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(12, 291);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(524, 18);
            this.progressBar1.TabIndex = 4;
            // 
            // btnDownloadCancel
            // 
            this.btnDownloadCancel.Location = new Point(380, 330);
            this.btnDownloadCancel.Name = "btnDownloadCancel";
            this.btnDownloadCancel.Size = new Size(75, 23);
            this.btnDownloadCancel.TabIndex = 5;
            this.btnDownloadCancel.Text = "Download";
            this.btnDownloadCancel.UseVisualStyleBackColor = true;
            this.btnDownloadCancel.Click += new EventHandler(this.btnDownloadCancel_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(461, 330);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(341, 65);
            this.label1.TabIndex = 8;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(24, 146);
            this.label2.Name = "label2";
            this.label2.Size = new Size(92, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Upper-left Bounds";
            this.label2.Click += new EventHandler(this.label2_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(34, 165);
            this.label3.Name = "label3";
            this.label3.Size = new Size(22, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Lat";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(202, 165);
            this.label4.Name = "label4";
            this.label4.Size = new Size(25, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Lon";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(24, 200);
            this.label5.Name = "label5";
            this.label5.Size = new Size(98, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Lower-right Bounds";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(34, 219);
            this.label6.Name = "label6";
            this.label6.Size = new Size(22, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "Lat";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(202, 219);
            this.label7.Name = "label7";
            this.label7.Size = new Size(25, 13);
            this.label7.TabIndex = 14;
            this.label7.Text = "Lon";
            // 
            // txtZoomLevel
            // 
            this.txtZoomLevel.Location = new Point(474, 235);
            this.txtZoomLevel.Maximum = new decimal(new int[] { 14, 0, 0, 0 });
            this.txtZoomLevel.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.txtZoomLevel.Name = "txtZoomLevel";
            this.txtZoomLevel.Size = new Size(62, 20);
            this.txtZoomLevel.TabIndex = 15;
            this.txtZoomLevel.Value = new decimal(new int[] { 6, 0, 0, 0 });
            this.txtZoomLevel.ValueChanged += new EventHandler(this.txtZoomLevel_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(405, 237);
            this.label8.Name = "label8";
            this.label8.Size = new Size(63, 13);
            this.label8.TabIndex = 16;
            this.label8.Text = "Zoom Level";
            // 
            // cmboRegion
            // 
            this.cmboRegion.FormattingEnabled = true;
            this.cmboRegion.Location = new Point(104, 101);
            this.cmboRegion.Name = "cmboRegion";
            this.cmboRegion.Size = new Size(229, 21);
            this.cmboRegion.TabIndex = 17;
            this.cmboRegion.SelectedIndexChanged += new EventHandler(this.cmboRegion_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(21, 104);
            this.label9.Name = "label9";
            this.label9.Size = new Size(41, 13);
            this.label9.TabIndex = 18;
            this.label9.Text = "Region";
            this.label9.Click += new EventHandler(this.label9_Click);
            // 
            // chkRedownload
            // 
            this.chkRedownload.AutoSize = true;
            this.chkRedownload.Checked = true;
            this.chkRedownload.CheckState = CheckState.Checked;
            this.chkRedownload.Location = new Point(36, 257);
            this.chkRedownload.Name = "chkRedownload";
            this.chkRedownload.Size = new Size(263, 17);
            this.chkRedownload.TabIndex = 19;
            this.chkRedownload.Text = "Re-download existing map files (refresh the cache)";
            this.chkRedownload.UseVisualStyleBackColor = true;
            // 
            // picZoomSample
            // 
            this.picZoomSample.Location = new Point(408, 101);
            this.picZoomSample.Name = "picZoomSample";
            this.picZoomSample.Size = new Size(128, 128);
            this.picZoomSample.TabIndex = 20;
            this.picZoomSample.TabStop = false;
            // 
            // timerStatus
            // 
            this.timerStatus.Interval = 1000;
            this.timerStatus.Tick += new EventHandler(this.timerStatus_Tick);
            // 
            // frmDownloadMaps
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(551, 367);
            this.ControlBox = false;
            this.Controls.Add(this.picZoomSample);
            this.Controls.Add(this.chkRedownload);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.cmboRegion);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtZoomLevel);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDownloadCancel);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.txtRightLon);
            this.Controls.Add(this.txtBottomLat);
            this.Controls.Add(this.txtLeftLon);
            this.Controls.Add(this.txtTopLat);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDownloadMaps";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Maps Downloader";
            this.Load += new EventHandler(this.frmDownloadMaps_Load);
            ((ISupportInitialize)(this.txtZoomLevel)).EndInit();
            ((ISupportInitialize)(this.picZoomSample)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
