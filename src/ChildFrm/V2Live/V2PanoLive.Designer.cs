namespace calvaLio.ChildFrm.V2Live {
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows.Forms;
    using System.Drawing.Imaging;
    using System.Net.Sockets;
    
    using CSFunction;
    using CSFunction.UControl;
    
    using calvaLio.VR;
    
    using calvaLio.Model;
    using calvaLio.DAL;
    using calvaLio.Contrals;

    
    //直播界面方法
    public partial class V2PanoLive : CSFunction.UControl.C_Form {
        
        private System.ComponentModel.IContainer components = null;
        
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        // 窗体界面控件
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(V2PanoLive));
            this.c_PanelHead = new CSFunction.UControl.C_Panel();
            this.labelWaitingFlag = new System.Windows.Forms.Label();
            this.pictureBoxWaitingFlag = new System.Windows.Forms.PictureBox();
            this.c_PanelFunction = new CSFunction.UControl.C_Panel();
            this.btnClose = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.btnMin = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.btnMax = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.lbTitle = new System.Windows.Forms.Label();
            this.labelCPU = new System.Windows.Forms.Label();
            this.labelFrameRate = new System.Windows.Forms.Label();
            this.labelLossPacket = new System.Windows.Forms.Label();
            this.labelBitRate = new System.Windows.Forms.Label();
            this.labelResolution = new System.Windows.Forms.Label();
            this.labelUploadTolerate = new System.Windows.Forms.Label();
            this.labelLiveTime = new System.Windows.Forms.Label();
            this.c_Panel9 = new CSFunction.UControl.C_Panel();
            this.labelLogo = new System.Windows.Forms.Label();
            this.labelStoreSpace = new System.Windows.Forms.Label();
            this.c_PanelButton = new CSFunction.UControl.C_Panel();
            this.linkLabelShare = new System.Windows.Forms.LinkLabel();
            this.linkLabelHistoryLive = new System.Windows.Forms.LinkLabel();
            this.timerUpdateButtonStatus = new System.Windows.Forms.Timer(this.components);
            this.toolTipNotice = new System.Windows.Forms.ToolTip(this.components);
            this.v2LivePanelView1 = new calvaLio.Contrals.V2LivePanel.V2LivePanelView();
            this.appContainerLiveWindow = new calvaLio.Contrals.AppContainer();
            this.c_PanelHead.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaitingFlag)).BeginInit();
            this.c_PanelFunction.SuspendLayout();
            this.c_PanelButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_PanelHead
            // 
            this.c_PanelHead.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c_PanelHead.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(64)))), ((int)(((byte)(89)))));
            this.c_PanelHead.Controls.Add(this.labelWaitingFlag);
            this.c_PanelHead.Controls.Add(this.pictureBoxWaitingFlag);
            this.c_PanelHead.Controls.Add(this.c_PanelFunction);
            this.c_PanelHead.Controls.Add(this.lbTitle);
            this.c_PanelHead.Location = new System.Drawing.Point(1, 1);
            this.c_PanelHead.Margin = new System.Windows.Forms.Padding(0);
            this.c_PanelHead.Name = "c_PanelHead";
            this.c_PanelHead.Size = new System.Drawing.Size(1030, 40);
            this.c_PanelHead.TabIndex = 40;
            // 
            // labelWaitingFlag
            // 
            this.labelWaitingFlag.AutoSize = true;
            this.labelWaitingFlag.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelWaitingFlag.ForeColor = System.Drawing.Color.White;
            this.labelWaitingFlag.Location = new System.Drawing.Point(108, 7);
            this.labelWaitingFlag.Name = "labelWaitingFlag";
            this.labelWaitingFlag.Size = new System.Drawing.Size(0, 19);
            this.labelWaitingFlag.TabIndex = 8;
            // 
            // pictureBoxWaitingFlag
            // 
            this.pictureBoxWaitingFlag.Image = global::calvaLio.Properties.Resources.program5;
            this.pictureBoxWaitingFlag.Location = new System.Drawing.Point(82, 9);
            this.pictureBoxWaitingFlag.Name = "pictureBoxWaitingFlag";
            this.pictureBoxWaitingFlag.Size = new System.Drawing.Size(20, 18);
            this.pictureBoxWaitingFlag.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxWaitingFlag.TabIndex = 2;
            this.pictureBoxWaitingFlag.TabStop = false;
            // 
            // c_PanelFunction
            // 
            this.c_PanelFunction.Controls.Add(this.btnClose);
            this.c_PanelFunction.Controls.Add(this.btnMin);
            this.c_PanelFunction.Controls.Add(this.btnMax);
            this.c_PanelFunction.Dock = System.Windows.Forms.DockStyle.Right;
            this.c_PanelFunction.Location = new System.Drawing.Point(910, 0);
            this.c_PanelFunction.Margin = new System.Windows.Forms.Padding(0);
            this.c_PanelFunction.Name = "c_PanelFunction";
            this.c_PanelFunction.Size = new System.Drawing.Size(120, 40);
            this.c_PanelFunction.TabIndex = 7;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.canSelect = false;
            this.btnClose.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnClose.dPic")));
            this.btnClose.Location = new System.Drawing.Point(80, 0);
            this.btnClose.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnClose.mPic")));
            this.btnClose.Name = "btnClose";
            this.btnClose.selected = false;
            this.btnClose.Size = new System.Drawing.Size(37, 26);
            this.btnClose.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnClose.sPic")));
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "c_Button7";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnMin
            // 
            this.btnMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMin.canSelect = false;
            this.btnMin.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnMin.dPic")));
            this.btnMin.Location = new System.Drawing.Point(44, 0);
            this.btnMin.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnMin.mPic")));
            this.btnMin.Name = "btnMin";
            this.btnMin.selected = false;
            this.btnMin.Size = new System.Drawing.Size(36, 26);
            this.btnMin.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnMin.sPic")));
            this.btnMin.TabIndex = 9;
            this.btnMin.Text = "c_Button9";
            this.btnMin.UseVisualStyleBackColor = true;
            this.btnMin.Click += new System.EventHandler(this.btnMin_Click);
            // 
            // btnMax
            // 
            this.btnMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMax.canSelect = false;
            this.btnMax.dPic = global::calvaLio.Properties.Resources.max3;
            this.btnMax.Location = new System.Drawing.Point(8, 0);
            this.btnMax.mPic = global::calvaLio.Properties.Resources.max2;
            this.btnMax.Name = "btnMax";
            this.btnMax.selected = false;
            this.btnMax.Size = new System.Drawing.Size(36, 26);
            this.btnMax.sPic = global::calvaLio.Properties.Resources.max1;
            this.btnMax.TabIndex = 8;
            this.btnMax.Text = "c_Button8";
            this.btnMax.UseVisualStyleBackColor = true;
            this.btnMax.Visible = false;
            this.btnMax.Click += new System.EventHandler(this.btnMax_Click);
            // 
            // lbTitle
            // 
            this.lbTitle.AutoSize = true;
            this.lbTitle.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Location = new System.Drawing.Point(11, 7);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(65, 19);
            this.lbTitle.TabIndex = 6;
            this.lbTitle.Text = "星览直播";
            // 
            // labelCPU
            // 
            this.labelCPU.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelCPU.AutoSize = true;
            this.labelCPU.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelCPU.Location = new System.Drawing.Point(762, 5);
            this.labelCPU.Name = "labelCPU";
            this.labelCPU.Size = new System.Drawing.Size(68, 17);
            this.labelCPU.TabIndex = 7;
            this.labelCPU.Text = "CPU占用：";
            this.labelCPU.Visible = false;
            // 
            // labelFrameRate
            // 
            this.labelFrameRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelFrameRate.AutoSize = true;
            this.labelFrameRate.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelFrameRate.Location = new System.Drawing.Point(89, 5);
            this.labelFrameRate.Name = "labelFrameRate";
            this.labelFrameRate.Size = new System.Drawing.Size(51, 17);
            this.labelFrameRate.TabIndex = 9;
            this.labelFrameRate.Text = "帧率：0";
            // 
            // labelLossPacket
            // 
            this.labelLossPacket.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelLossPacket.AutoSize = true;
            this.labelLossPacket.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelLossPacket.Location = new System.Drawing.Point(160, 5);
            this.labelLossPacket.Name = "labelLossPacket";
            this.labelLossPacket.Size = new System.Drawing.Size(74, 17);
            this.labelLossPacket.TabIndex = 8;
            this.labelLossPacket.Text = "丢包率：0%";
            // 
            // labelBitRate
            // 
            this.labelBitRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelBitRate.AutoSize = true;
            this.labelBitRate.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelBitRate.Location = new System.Drawing.Point(12, 5);
            this.labelBitRate.Name = "labelBitRate";
            this.labelBitRate.Size = new System.Drawing.Size(51, 17);
            this.labelBitRate.TabIndex = 6;
            this.labelBitRate.Text = "码率：0";
            // 
            // labelResolution
            // 
            this.labelResolution.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelResolution.AutoSize = true;
            this.labelResolution.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelResolution.Location = new System.Drawing.Point(251, 5);
            this.labelResolution.Name = "labelResolution";
            this.labelResolution.Size = new System.Drawing.Size(63, 17);
            this.labelResolution.TabIndex = 5;
            this.labelResolution.Text = "分辨率：0";
            // 
            // labelUploadTolerate
            // 
            this.labelUploadTolerate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelUploadTolerate.AutoSize = true;
            this.labelUploadTolerate.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelUploadTolerate.Location = new System.Drawing.Point(652, 5);
            this.labelUploadTolerate.Name = "labelUploadTolerate";
            this.labelUploadTolerate.Size = new System.Drawing.Size(94, 17);
            this.labelUploadTolerate.TabIndex = 2;
            this.labelUploadTolerate.Text = "上传带宽：0K/s";
            // 
            // labelLiveTime
            // 
            this.labelLiveTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelLiveTime.AutoSize = true;
            this.labelLiveTime.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelLiveTime.Location = new System.Drawing.Point(374, 5);
            this.labelLiveTime.Name = "labelLiveTime";
            this.labelLiveTime.Size = new System.Drawing.Size(116, 17);
            this.labelLiveTime.TabIndex = 21;
            this.labelLiveTime.Text = "直播时间：00:00:00";
            // 
            // c_Panel9
            // 
            this.c_Panel9.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.c_Panel9.Dock = System.Windows.Forms.DockStyle.Top;
            this.c_Panel9.Location = new System.Drawing.Point(0, 0);
            this.c_Panel9.Margin = new System.Windows.Forms.Padding(0);
            this.c_Panel9.Name = "c_Panel9";
            this.c_Panel9.Size = new System.Drawing.Size(1030, 1);
            this.c_Panel9.TabIndex = 0;
            // 
            // labelLogo
            // 
            this.labelLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLogo.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelLogo.Location = new System.Drawing.Point(932, 1);
            this.labelLogo.Name = "labelLogo";
            this.labelLogo.Size = new System.Drawing.Size(98, 26);
            this.labelLogo.TabIndex = 1;
            this.labelLogo.Text = "星览云 ";
            this.labelLogo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelStoreSpace
            // 
            this.labelStoreSpace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelStoreSpace.AutoSize = true;
            this.labelStoreSpace.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelStoreSpace.Location = new System.Drawing.Point(506, 5);
            this.labelStoreSpace.Name = "labelStoreSpace";
            this.labelStoreSpace.Size = new System.Drawing.Size(92, 17);
            this.labelStoreSpace.TabIndex = 42;
            this.labelStoreSpace.Text = "录制空间剩余：";
            // 
            // c_PanelButton
            // 
            this.c_PanelButton.BackColor = System.Drawing.Color.WhiteSmoke;
            this.c_PanelButton.Controls.Add(this.linkLabelShare);
            this.c_PanelButton.Controls.Add(this.labelStoreSpace);
            this.c_PanelButton.Controls.Add(this.labelLogo);
            this.c_PanelButton.Controls.Add(this.labelBitRate);
            this.c_PanelButton.Controls.Add(this.linkLabelHistoryLive);
            this.c_PanelButton.Controls.Add(this.c_Panel9);
            this.c_PanelButton.Controls.Add(this.labelLiveTime);
            this.c_PanelButton.Controls.Add(this.labelUploadTolerate);
            this.c_PanelButton.Controls.Add(this.labelResolution);
            this.c_PanelButton.Controls.Add(this.labelLossPacket);
            this.c_PanelButton.Controls.Add(this.labelFrameRate);
            this.c_PanelButton.Controls.Add(this.labelCPU);
            this.c_PanelButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.c_PanelButton.Location = new System.Drawing.Point(1, 624);
            this.c_PanelButton.Margin = new System.Windows.Forms.Padding(0);
            this.c_PanelButton.Name = "c_PanelButton";
            this.c_PanelButton.Size = new System.Drawing.Size(1030, 27);
            this.c_PanelButton.TabIndex = 44;
            // 
            // linkLabelShare
            // 
            this.linkLabelShare.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabelShare.AutoSize = true;
            this.linkLabelShare.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linkLabelShare.Location = new System.Drawing.Point(836, 5);
            this.linkLabelShare.Name = "linkLabelShare";
            this.linkLabelShare.Size = new System.Drawing.Size(32, 17);
            this.linkLabelShare.TabIndex = 52;
            this.linkLabelShare.TabStop = true;
            this.linkLabelShare.Text = "分享";
            this.linkLabelShare.Visible = false;
            this.linkLabelShare.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelShare_LinkClicked);
            // 
            // linkLabelHistoryLive
            // 
            this.linkLabelHistoryLive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabelHistoryLive.AutoSize = true;
            this.linkLabelHistoryLive.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linkLabelHistoryLive.Location = new System.Drawing.Point(874, 5);
            this.linkLabelHistoryLive.Name = "linkLabelHistoryLive";
            this.linkLabelHistoryLive.Size = new System.Drawing.Size(56, 17);
            this.linkLabelHistoryLive.TabIndex = 51;
            this.linkLabelHistoryLive.TabStop = true;
            this.linkLabelHistoryLive.Text = "历史直播";
            this.linkLabelHistoryLive.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelHistoryLive_LinkClicked);
            // 
            // timerUpdateButtonStatus
            // 
            this.timerUpdateButtonStatus.Interval = 1000;
            this.timerUpdateButtonStatus.Tick += new System.EventHandler(this.timerUpdateButtonStatus_Tick);
            // 
            // v2LivePanelView1
            // 
            this.v2LivePanelView1.AutoSize = true;
            this.v2LivePanelView1.ConnectErrorInfo = "";
            this.v2LivePanelView1.ConnectErrorStatus = "初始化失败";
            this.v2LivePanelView1.ConnectStatusHint = "连接中...";
            this.v2LivePanelView1.Location = new System.Drawing.Point(4, 44);
            this.v2LivePanelView1.Name = "v2LivePanelView1";
            this.v2LivePanelView1.Size = new System.Drawing.Size(1025, 579);
            this.v2LivePanelView1.TabIndex = 51;
            // 
            // appContainerLiveWindow
            // 
            this.appContainerLiveWindow.AppFilename = "";
            this.appContainerLiveWindow.AppProcess = null;
            this.appContainerLiveWindow.Location = new System.Drawing.Point(4, 44);
            this.appContainerLiveWindow.Name = "appContainerLiveWindow";
            this.appContainerLiveWindow.ShowEmbedResult = false;
            this.appContainerLiveWindow.Size = new System.Drawing.Size(1023, 518);
            this.appContainerLiveWindow.TabIndex = 52;
            this.appContainerLiveWindow.SizeChanged += new System.EventHandler(this.appContainerLiveWindow_SizeChanged);
            this.appContainerLiveWindow.Resize += new System.EventHandler(this.appContainerLiveWindow_Resize);
            // 
            // V2PanoLive
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(1032, 652);
            this.Controls.Add(this.v2LivePanelView1);
            this.Controls.Add(this.c_PanelHead);
            this.Controls.Add(this.c_PanelButton);
            this.Controls.Add(this.appContainerLiveWindow);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(1032, 652);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1032, 652);
            this.Name = "V2PanoLive";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "星览直播";
            this.Load += new System.EventHandler(this.V2PanoLive_Load);
            this.c_PanelHead.ResumeLayout(false);
            this.c_PanelHead.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaitingFlag)).EndInit();
            this.c_PanelFunction.ResumeLayout(false);
            this.c_PanelButton.ResumeLayout(false);
            this.c_PanelButton.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private CSFunction.UControl.C_Panel c_PanelHead;
        private CSFunction.UControl.C_Panel c_PanelFunction;
        private calvaLio.Contrals.V2ButtonControl btnMin;
        private calvaLio.Contrals.V2ButtonControl btnMax;
        private calvaLio.Contrals.V2ButtonControl btnClose;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Label labelCPU;
        private System.Windows.Forms.Label labelFrameRate;
        private System.Windows.Forms.Label labelLossPacket;
        private System.Windows.Forms.Label labelBitRate;
        private System.Windows.Forms.Label labelResolution;
        private System.Windows.Forms.Label labelUploadTolerate;
        private System.Windows.Forms.Label labelLiveTime;
        private CSFunction.UControl.C_Panel c_Panel9;
        private System.Windows.Forms.Label labelLogo;
        private System.Windows.Forms.Label labelStoreSpace;
        private CSFunction.UControl.C_Panel c_PanelButton;
        private System.Windows.Forms.Timer timerUpdateButtonStatus;
        private System.Windows.Forms.LinkLabel linkLabelHistoryLive;
        private System.Windows.Forms.PictureBox pictureBoxWaitingFlag;
        private System.Windows.Forms.Label labelWaitingFlag;
        private calvaLio.Contrals.V2CameraConnectStatusPanel v2CameraConnectStatusPanel1;
        private System.Windows.Forms.ToolTip toolTipNotice;
        private calvaLio.Contrals.AppContainer appContainerLiveWindow;
        private calvaLio.Contrals.V2LivePanel.V2LivePanelView v2LivePanelView1;
        private System.Windows.Forms.LinkLabel linkLabelShare;
    }
}
