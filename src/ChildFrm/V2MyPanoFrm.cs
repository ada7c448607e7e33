/*
 * A borderless dashboard form. Its left side hosts an embedded browser form, and its right column
 * stacks a WPF production list, a panel of small image buttons, a WPF camera disk status control
 * and a row of large image buttons. The live button shows a confirmation dialog and, only if it is
 * confirmed, a live dialog. The picture and video buttons each build a fresh management form of
 * the matching file type and fill this form with it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using calvaLio.Contrals;
using calvaLio.Contrals.WPF;
using calvaLio.Properties;

namespace calvaLio.ChildFrm
{
    public class V2MyPanoFrm : Form
    {

        /// <summary>
        /// Each video button click replaces this with a new instance, and the earlier instance is
        /// not closed here. The picture field below works the same way.
        /// </summary>
        public calvaLio.ChildFrm.V2FrmAll.V2BaseManageFrm ChildVideofrm;
        public calvaLio.ChildFrm.V2FrmAll.V2BaseManageFrm ChildPicturefrm;

        private TableLayoutPanel tableLayoutPanel1;
        private Panel panelUserProduction;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel3;
        private V2PictureBox v2PictureBoxLive;
        private V2PictureBox v2PictureBoxPanoPic;
        private V2PictureBox v2PictureBoxPanoVideo;
        private V2PictureBox v2PictureBox3;
        private ElementHost elementHost1;
        private V2CameraDiskStatus v2CameraDiskStatus1;
        private Panel panel1;
        private V2PictureBox v2PictureBoxHaveImported;
        private V2PictureBox v2PictureBoxNotUpload;
        private ElementHost elementHost2;
        private V2ProductionList v2ProductionList1;
        private V2PictureBox v2PictureBoxNotStitch;
        private V2PictureBox v2PictureBox1;
        private IContainer components = null;

        public V2MyPanoFrm()
        {
            // This must run before the browser form is added, because panelUserProduction is
            // created here.
            InitializeComponent();

            // EscapeDataString throws on null, so missing credentials become empty strings.
            // Escaping keeps characters such as & or = from splitting the query. Loginer.user
            // itself must already be set.
            WebBrowserFrm myweb = new WebBrowserFrm("http://i.brasato.example/index.php?c=Index&a=jump&target=company&user=" + Uri.EscapeDataString(calvaLio.Loginer.user.username ?? "") + "&pass=" + Uri.EscapeDataString(Loginer.user.password ?? ""));
            // WinForms refuses to add a top-level form to another control's Controls, so this must
            // precede the Add.
            myweb.TopLevel = false;
            panelUserProduction.Controls.Add(myweb);
            myweb.Show();
        }

        private void v2PictureBoxLive_Click(object sender, EventArgs e)
        {
            calvaLio.ChildFrm.V2Live.V2LiveMsg liveMsgFrm = new calvaLio.ChildFrm.V2Live.V2LiveMsg();
            // ShowDialog blocks until the dialog closes, so V2EnsureLive is read after the user
            // has chosen.
            liveMsgFrm.ShowDialog();

            
            if (liveMsgFrm.V2EnsureLive)
            {
                calvaLio.ChildFrm.V2Live.V2PanoLive child = new calvaLio.ChildFrm.V2Live.V2PanoLive();
                child.ShowDialog();
            }
        }


        /// <summary>
        /// Builds the form but does not show it; the caller calls Show. TopLevel is cleared before
        /// Parent is set, because a top-level form cannot take a parent. BringToFront lifts it
        /// above tableLayoutPanel1 so the fill-docked child covers the dashboard.
        /// </summary>
        private void ShowPictureChildFrm()
        {
            ChildPicturefrm = new V2FrmAll.V2BaseManageFrm(V2FrmAll.V2BaseManageFrm.FileType.picture);
            ChildPicturefrm.TopLevel = false;
            ChildPicturefrm.Parent = this;
            ChildPicturefrm.FormBorderStyle = FormBorderStyle.None;
            ChildPicturefrm.MinimizeBox = false;
            ChildPicturefrm.MinimizeBox = false;
            ChildPicturefrm.ShowIcon = false;
            ChildPicturefrm.BringToFront();
            ChildPicturefrm.Dock = DockStyle.Fill;
        }

        private void ShowVideoChildFrm()
        {
            ChildVideofrm = new V2FrmAll.V2BaseManageFrm(V2FrmAll.V2BaseManageFrm.FileType.video);
            ChildVideofrm.TopLevel = false;
            ChildVideofrm.Parent = this;
            ChildVideofrm.FormBorderStyle = FormBorderStyle.None;
            ChildVideofrm.MinimizeBox = false;
            ChildVideofrm.MinimizeBox = false;
            ChildVideofrm.ShowIcon = false;
            ChildVideofrm.BringToFront();
            ChildVideofrm.Dock = DockStyle.Fill;
        }
        private void v2PictureBoxPanoPic_Click(object sender, EventArgs e)
        {
            ShowPictureChildFrm();
            ChildPicturefrm.Show();
        }

        private void v2PictureBoxPanoVideo_Click(object sender, EventArgs e)
        {
            ShowVideoChildFrm();
            ChildVideofrm.Show();
        }

        private void v2PictureBoxNotImport_Click(object sender, EventArgs e)
        {

        }

        private void v2PictureBoxNotUpload_Click(object sender, EventArgs e)
        {

        }

        private void v2PictureBoxNotStitch_Click(object sender, EventArgs e)
        {

        }

        private void v2PictureBoxHaveImported_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // This disposes the image buttons that were constructed with this container.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The final ResumeLayout calls apply all queued layout at once, after every property has
        /// been set.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(V2MyPanoFrm));
            tableLayoutPanel1 = new TableLayoutPanel();
            panelUserProduction = new Panel();
            tableLayoutPanel2 = new TableLayoutPanel();
            tableLayoutPanel3 = new TableLayoutPanel();
            v2PictureBoxPanoPic = new V2PictureBox(components);
            v2PictureBoxLive = new V2PictureBox(components);
            v2PictureBoxPanoVideo = new V2PictureBox(components);
            elementHost1 = new ElementHost();
            v2CameraDiskStatus1 = new V2CameraDiskStatus();
            panel1 = new Panel();
            v2PictureBoxNotStitch = new V2PictureBox(components);
            v2PictureBoxHaveImported = new V2PictureBox(components);
            v2PictureBoxNotUpload = new V2PictureBox(components);
            elementHost2 = new ElementHost();
            v2ProductionList1 = new V2ProductionList();
            v2PictureBox3 = new V2PictureBox(components);
            v2PictureBox1 = new V2PictureBox(components);
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            ((ISupportInitialize)v2PictureBoxPanoPic).BeginInit();
            ((ISupportInitialize)v2PictureBoxLive).BeginInit();
            ((ISupportInitialize)v2PictureBoxPanoVideo).BeginInit();
            panel1.SuspendLayout();
            ((ISupportInitialize)v2PictureBoxNotStitch).BeginInit();
            ((ISupportInitialize)v2PictureBoxHaveImported).BeginInit();
            ((ISupportInitialize)v2PictureBoxNotUpload).BeginInit();
            ((ISupportInitialize)v2PictureBox3).BeginInit();
            ((ISupportInitialize)v2PictureBox1).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Controls.Add(panelUserProduction, 0, 0);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 1, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(1238, 616);
            tableLayoutPanel1.TabIndex = 2;
            // 
            // panelUserProduction
            // 
            panelUserProduction.Dock = DockStyle.Fill;
            panelUserProduction.Location = new Point(3, 3);
            panelUserProduction.Name = "panelUserProduction";
            panelUserProduction.Size = new Size(860, 610);
            panelUserProduction.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            tableLayoutPanel2.AutoSize = true;
            tableLayoutPanel2.ColumnCount = 1;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(tableLayoutPanel3, 0, 3);
            tableLayoutPanel2.Controls.Add(elementHost1, 0, 2);
            tableLayoutPanel2.Controls.Add(panel1, 0, 1);
            tableLayoutPanel2.Controls.Add(elementHost2, 0, 0);
            tableLayoutPanel2.Location = new Point(869, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 4;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 31.57895F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 36.84211F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 31.57895F));
            tableLayoutPanel2.Size = new Size(366, 610);
            tableLayoutPanel2.TabIndex = 2;
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.ColumnCount = 3;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            tableLayoutPanel3.Controls.Add(v2PictureBoxPanoPic, 0, 0);
            tableLayoutPanel3.Controls.Add(v2PictureBoxLive, 0, 0);
            tableLayoutPanel3.Controls.Add(v2PictureBoxPanoVideo, 1, 0);
            tableLayoutPanel3.Dock = DockStyle.Fill;
            tableLayoutPanel3.Location = new Point(0, 430);
            tableLayoutPanel3.Margin = new Padding(0);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 1;
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 180F));
            tableLayoutPanel3.Size = new Size(366, 180);
            tableLayoutPanel3.TabIndex = 0;
            // 
            // v2PictureBoxPanoPic
            // 
            v2PictureBoxPanoPic.BackgroundImage = (Image)resources.GetObject("v2PictureBoxPanoPic.BackgroundImage");
            v2PictureBoxPanoPic.BackgroundImageLayout = ImageLayout.Zoom;
            v2PictureBoxPanoPic.Dock = DockStyle.Fill;
            v2PictureBoxPanoPic.Location = new Point(132, 10);
            v2PictureBoxPanoPic.Margin = new Padding(10);
            v2PictureBoxPanoPic.Name = "v2PictureBoxPanoPic";
            v2PictureBoxPanoPic.PictureClick = (Image)resources.GetObject("v2PictureBoxPanoPic.PictureClick");
            v2PictureBoxPanoPic.PictureDefault = (Image)resources.GetObject("v2PictureBoxPanoPic.PictureDefault");
            v2PictureBoxPanoPic.PictureLayout = ImageLayout.Zoom;
            v2PictureBoxPanoPic.Size = new Size(102, 160);
            v2PictureBoxPanoPic.TabIndex = 2;
            v2PictureBoxPanoPic.TabStop = false;
            v2PictureBoxPanoPic.Click += new EventHandler(v2PictureBoxPanoPic_Click);
            // 
            // v2PictureBoxLive
            // 
            v2PictureBoxLive.BackgroundImage = (Image)resources.GetObject("v2PictureBoxLive.BackgroundImage");
            v2PictureBoxLive.BackgroundImageLayout = ImageLayout.Zoom;
            v2PictureBoxLive.Dock = DockStyle.Fill;
            v2PictureBoxLive.Location = new Point(10, 10);
            v2PictureBoxLive.Margin = new Padding(10);
            v2PictureBoxLive.Name = "v2PictureBoxLive";
            v2PictureBoxLive.PictureClick = (Image)resources.GetObject("v2PictureBoxLive.PictureClick");
            v2PictureBoxLive.PictureDefault = (Image)resources.GetObject("v2PictureBoxLive.PictureDefault");
            v2PictureBoxLive.PictureLayout = ImageLayout.Zoom;
            v2PictureBoxLive.Size = new Size(102, 160);
            v2PictureBoxLive.TabIndex = 0;
            v2PictureBoxLive.TabStop = false;
            v2PictureBoxLive.Click += new EventHandler(v2PictureBoxLive_Click);
            // 
            // v2PictureBoxPanoVideo
            // 
            v2PictureBoxPanoVideo.BackgroundImage = (Image)resources.GetObject("v2PictureBoxPanoVideo.BackgroundImage");
            v2PictureBoxPanoVideo.BackgroundImageLayout = ImageLayout.Zoom;
            v2PictureBoxPanoVideo.Dock = DockStyle.Fill;
            v2PictureBoxPanoVideo.Location = new Point(254, 10);
            v2PictureBoxPanoVideo.Margin = new Padding(10);
            v2PictureBoxPanoVideo.Name = "v2PictureBoxPanoVideo";
            v2PictureBoxPanoVideo.PictureClick = (Image)resources.GetObject("v2PictureBoxPanoVideo.PictureClick");
            v2PictureBoxPanoVideo.PictureDefault = (Image)resources.GetObject("v2PictureBoxPanoVideo.PictureDefault");
            v2PictureBoxPanoVideo.PictureLayout = ImageLayout.Zoom;
            v2PictureBoxPanoVideo.Size = new Size(102, 160);
            v2PictureBoxPanoVideo.TabIndex = 1;
            v2PictureBoxPanoVideo.TabStop = false;
            v2PictureBoxPanoVideo.Click += new EventHandler(v2PictureBoxPanoVideo_Click);
            // 
            // elementHost1
            // 
            elementHost1.Location = new Point(3, 393);
            elementHost1.Name = "elementHost1";
            elementHost1.Size = new Size(178, 34);
            elementHost1.TabIndex = 1;
            elementHost1.Text = "elementHost1";
            elementHost1.Child = v2CameraDiskStatus1;
            // 
            // panel1
            // 
            panel1.Controls.Add(v2PictureBox1);
            panel1.Controls.Add(v2PictureBoxNotStitch);
            panel1.Controls.Add(v2PictureBoxHaveImported);
            panel1.Controls.Add(v2PictureBoxNotUpload);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(3, 183);
            panel1.Name = "panel1";
            panel1.Size = new Size(360, 204);
            panel1.TabIndex = 2;
            // 
            // v2PictureBoxNotStitch
            // 
            v2PictureBoxNotStitch.BackgroundImageLayout = ImageLayout.None;
            v2PictureBoxNotStitch.Location = new Point(232, 36);
            v2PictureBoxNotStitch.Name = "v2PictureBoxNotStitch";
            v2PictureBoxNotStitch.PictureClick = null;
            v2PictureBoxNotStitch.PictureDefault = null;
            v2PictureBoxNotStitch.PictureLayout = ImageLayout.None;
            v2PictureBoxNotStitch.Size = new Size(100, 50);
            v2PictureBoxNotStitch.TabIndex = 6;
            v2PictureBoxNotStitch.TabStop = false;
            v2PictureBoxNotStitch.Click += new EventHandler(v2PictureBoxNotStitch_Click);
            // 
            // v2PictureBoxHaveImported
            // 
            v2PictureBoxHaveImported.BackgroundImageLayout = ImageLayout.None;
            v2PictureBoxHaveImported.Location = new Point(232, 121);
            v2PictureBoxHaveImported.Name = "v2PictureBoxHaveImported";
            v2PictureBoxHaveImported.PictureClick = null;
            v2PictureBoxHaveImported.PictureDefault = null;
            v2PictureBoxHaveImported.PictureLayout = ImageLayout.None;
            v2PictureBoxHaveImported.Size = new Size(100, 50);
            v2PictureBoxHaveImported.TabIndex = 4;
            v2PictureBoxHaveImported.TabStop = false;
            v2PictureBoxHaveImported.Click += new EventHandler(v2PictureBoxHaveImported_Click);
            // 
            // v2PictureBoxNotUpload
            // 
            v2PictureBoxNotUpload.BackgroundImageLayout = ImageLayout.None;
            v2PictureBoxNotUpload.Location = new Point(31, 121);
            v2PictureBoxNotUpload.Name = "v2PictureBoxNotUpload";
            v2PictureBoxNotUpload.PictureClick = null;
            v2PictureBoxNotUpload.PictureDefault = null;
            v2PictureBoxNotUpload.PictureLayout = ImageLayout.None;
            v2PictureBoxNotUpload.Size = new Size(100, 50);
            v2PictureBoxNotUpload.TabIndex = 1;
            v2PictureBoxNotUpload.TabStop = false;
            v2PictureBoxNotUpload.Click += new EventHandler(v2PictureBoxNotUpload_Click);
            // 
            // elementHost2
            // 
            elementHost2.Dock = DockStyle.Fill;
            elementHost2.Location = new Point(3, 3);
            elementHost2.Name = "elementHost2";
            elementHost2.Size = new Size(360, 174);
            elementHost2.TabIndex = 3;
            elementHost2.Text = "elementHost2";
            elementHost2.Child = v2ProductionList1;
            // 
            // v2PictureBox3
            // 
            v2PictureBox3.BackgroundImage = (Image)resources.GetObject("v2PictureBox3.BackgroundImage");
            v2PictureBox3.BackgroundImageLayout = ImageLayout.Zoom;
            v2PictureBox3.Location = new Point(247, 3);
            v2PictureBox3.Name = "v2PictureBox3";
            v2PictureBox3.PictureClick = (Image)resources.GetObject("v2PictureBox3.PictureClick");
            v2PictureBox3.PictureDefault = (Image)resources.GetObject("v2PictureBox3.PictureDefault");
            v2PictureBox3.PictureLayout = ImageLayout.Zoom;
            v2PictureBox3.Size = new Size(115, 181);
            v2PictureBox3.TabIndex = 2;
            v2PictureBox3.TabStop = false;
            // 
            // v2PictureBox1
            // 
            v2PictureBox1.BackgroundImageLayout = ImageLayout.None;
            v2PictureBox1.Location = new Point(31, 36);
            v2PictureBox1.Name = "v2PictureBox1";
            v2PictureBox1.PictureClick = null;
            v2PictureBox1.PictureDefault = null;
            v2PictureBox1.PictureLayout = ImageLayout.None;
            v2PictureBox1.Size = new Size(100, 50);
            v2PictureBox1.TabIndex = 7;
            v2PictureBox1.TabStop = false;
            // 
            // V2MyPanoFrm
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1238, 616);
            Controls.Add(tableLayoutPanel1);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            Name = "V2MyPanoFrm";
            Text = "V2MyPanoFrm";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            ((ISupportInitialize)v2PictureBoxPanoPic).EndInit();
            ((ISupportInitialize)v2PictureBoxLive).EndInit();
            ((ISupportInitialize)v2PictureBoxPanoVideo).EndInit();
            panel1.ResumeLayout(false);
            ((ISupportInitialize)v2PictureBoxNotStitch).EndInit();
            ((ISupportInitialize)v2PictureBoxHaveImported).EndInit();
            ((ISupportInitialize)v2PictureBoxNotUpload).EndInit();
            ((ISupportInitialize)v2PictureBox3).EndInit();
            ((ISupportInitialize)v2PictureBox1).EndInit();
            ResumeLayout(false);
        }
    }
}
