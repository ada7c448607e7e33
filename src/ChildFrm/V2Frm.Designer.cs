namespace calvaLio.ChildFrm
{
    partial class V2Frm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(V2Frm));
            this.btn_live = new System.Windows.Forms.Button();
            this.btn_local = new System.Windows.Forms.Button();
            this.black3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ScenceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.action2 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btnPtgui = new System.Windows.Forms.DataGridViewButtonColumn();
            this.action3 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.action1 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HDR = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.creatTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.project_filename = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.checkBox = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewScene = new System.Windows.Forms.DataGridView();
            this.flowLayoutPanel_fileView = new System.Windows.Forms.FlowLayoutPanel();
            this.v2Button_video = new calvaLio.Contrals.V2Button();
            this.v2Button_picture = new calvaLio.Contrals.V2Button();
            this.v2Button_live = new calvaLio.Contrals.V2Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewScene)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_live
            // 
            this.btn_live.Location = new System.Drawing.Point(151, 215);
            this.btn_live.Name = "btn_live";
            this.btn_live.Size = new System.Drawing.Size(75, 23);
            this.btn_live.TabIndex = 2;
            this.btn_live.Text = "我要直播";
            this.btn_live.UseVisualStyleBackColor = true;
            this.btn_live.Visible = false;
            this.btn_live.Click += new System.EventHandler(this.btn_live_Click);
            // 
            // btn_local
            // 
            this.btn_local.Location = new System.Drawing.Point(151, 147);
            this.btn_local.Name = "btn_local";
            this.btn_local.Size = new System.Drawing.Size(75, 23);
            this.btn_local.TabIndex = 1;
            this.btn_local.Text = "本地管理";
            this.btn_local.UseVisualStyleBackColor = true;
            this.btn_local.Visible = false;
            this.btn_local.Click += new System.EventHandler(this.btn_local_Click);
            // 
            // black3
            // 
            this.black3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.black3.HeaderText = " ";
            this.black3.Name = "black3";
            this.black3.ReadOnly = true;
            this.black3.Width = 25;
            // 
            // ScenceID
            // 
            this.ScenceID.FillWeight = 159.316F;
            this.ScenceID.HeaderText = "编号";
            this.ScenceID.Name = "ScenceID";
            this.ScenceID.Width = 212;
            // 
            // action2
            // 
            this.action2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.action2.FillWeight = 40F;
            this.action2.HeaderText = " ";
            this.action2.MinimumWidth = 11;
            this.action2.Name = "action2";
            this.action2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.action2.Width = 50;
            // 
            // btnPtgui
            // 
            this.btnPtgui.HeaderText = "";
            this.btnPtgui.Name = "btnPtgui";
            this.btnPtgui.ReadOnly = true;
            // 
            // action3
            // 
            this.action3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.action3.FillWeight = 90F;
            this.action3.HeaderText = "   ";
            this.action3.MinimumWidth = 21;
            this.action3.Name = "action3";
            this.action3.Width = 90;
            // 
            // action1
            // 
            this.action1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.action1.FillWeight = 40F;
            this.action1.HeaderText = "   ";
            this.action1.MinimumWidth = 11;
            this.action1.Name = "action1";
            this.action1.Width = 50;
            // 
            // status
            // 
            this.status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.status.FillWeight = 74.26357F;
            this.status.HeaderText = "拼接状态";
            this.status.MinimumWidth = 15;
            this.status.Name = "status";
            this.status.ReadOnly = true;
            this.status.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // HDR
            // 
            this.HDR.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.HDR.FillWeight = 58.38279F;
            this.HDR.HeaderText = "HDR";
            this.HDR.Name = "HDR";
            this.HDR.ReadOnly = true;
            this.HDR.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.HDR.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.HDR.Width = 66;
            // 
            // creatTime
            // 
            this.creatTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.creatTime.FillWeight = 150F;
            this.creatTime.HeaderText = "采集时间";
            this.creatTime.MinimumWidth = 25;
            this.creatTime.Name = "creatTime";
            this.creatTime.ReadOnly = true;
            this.creatTime.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.creatTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.creatTime.Width = 150;
            // 
            // project_filename
            // 
            this.project_filename.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.project_filename.FillWeight = 196.0747F;
            this.project_filename.HeaderText = "场景名称";
            this.project_filename.Name = "project_filename";
            this.project_filename.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.project_filename.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // type
            // 
            this.type.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.type.FillWeight = 50F;
            this.type.HeaderText = "类型";
            this.type.Name = "type";
            this.type.ReadOnly = true;
            this.type.Width = 50;
            // 
            // checkBox
            // 
            this.checkBox.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.checkBox.FillWeight = 58.5817F;
            this.checkBox.HeaderText = "   ";
            this.checkBox.MinimumWidth = 14;
            this.checkBox.Name = "checkBox";
            this.checkBox.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.checkBox.Width = 66;
            // 
            // dataGridViewScene
            // 
            this.dataGridViewScene.AllowUserToAddRows = false;
            this.dataGridViewScene.AllowUserToDeleteRows = false;
            this.dataGridViewScene.AllowUserToResizeColumns = false;
            this.dataGridViewScene.AllowUserToResizeRows = false;
            this.dataGridViewScene.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewScene.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridViewScene.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewScene.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewScene.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewScene.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewScene.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewScene.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.checkBox,
            this.type,
            this.project_filename,
            this.creatTime,
            this.HDR,
            this.status,
            this.action1,
            this.action3,
            this.btnPtgui,
            this.action2,
            this.ScenceID,
            this.black3});
            this.dataGridViewScene.Location = new System.Drawing.Point(12, 12);
            this.dataGridViewScene.MultiSelect = false;
            this.dataGridViewScene.Name = "dataGridViewScene";
            this.dataGridViewScene.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridViewScene.RowHeadersVisible = false;
            this.dataGridViewScene.RowTemplate.Height = 23;
            this.dataGridViewScene.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewScene.Size = new System.Drawing.Size(1329, 592);
            this.dataGridViewScene.TabIndex = 69;
            this.dataGridViewScene.Visible = false;
            // 
            // flowLayoutPanel_fileView
            // 
            this.flowLayoutPanel_fileView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel_fileView.AutoScroll = true;
            this.flowLayoutPanel_fileView.Location = new System.Drawing.Point(10, 10);
            this.flowLayoutPanel_fileView.Margin = new System.Windows.Forms.Padding(1);
            this.flowLayoutPanel_fileView.Name = "flowLayoutPanel_fileView";
            this.flowLayoutPanel_fileView.Size = new System.Drawing.Size(1331, 594);
            this.flowLayoutPanel_fileView.TabIndex = 75;
            // 
            // v2Button_video
            // 
            this.v2Button_video.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.v2Button_video.Location = new System.Drawing.Point(875, 191);
            this.v2Button_video.Name = "v2Button_video";
            this.v2Button_video.PictureClick = ((System.Drawing.Image)(resources.GetObject("v2Button_video.PictureClick")));
            this.v2Button_video.PictureDefault = ((System.Drawing.Image)(resources.GetObject("v2Button_video.PictureDefault")));
            this.v2Button_video.PictureDisable = null;
            this.v2Button_video.PictureSelect = ((System.Drawing.Image)(resources.GetObject("v2Button_video.PictureSelect")));
            this.v2Button_video.setPicLayout = System.Windows.Forms.ImageLayout.None;
            this.v2Button_video.setText = null;
            this.v2Button_video.Size = new System.Drawing.Size(200, 245);
            this.v2Button_video.TabIndex = 78;
            this.v2Button_video.UserControlButtonClicked += new calvaLio.Contrals.V2Button.BtnClickHandle(this.v2Button_video_UserControlButtonClicked);
            // 
            // v2Button_picture
            // 
            this.v2Button_picture.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.v2Button_picture.Location = new System.Drawing.Point(593, 191);
            this.v2Button_picture.Name = "v2Button_picture";
            this.v2Button_picture.PictureClick = ((System.Drawing.Image)(resources.GetObject("v2Button_picture.PictureClick")));
            this.v2Button_picture.PictureDefault = ((System.Drawing.Image)(resources.GetObject("v2Button_picture.PictureDefault")));
            this.v2Button_picture.PictureDisable = null;
            this.v2Button_picture.PictureSelect = ((System.Drawing.Image)(resources.GetObject("v2Button_picture.PictureSelect")));
            this.v2Button_picture.setPicLayout = System.Windows.Forms.ImageLayout.None;
            this.v2Button_picture.setText = null;
            this.v2Button_picture.Size = new System.Drawing.Size(200, 245);
            this.v2Button_picture.TabIndex = 76;
            this.v2Button_picture.UserControlButtonClicked += new calvaLio.Contrals.V2Button.BtnClickHandle(this.v2Button_picture_UserControlButtonClicked);
            // 
            // v2Button_live
            // 
            this.v2Button_live.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.v2Button_live.Location = new System.Drawing.Point(307, 191);
            this.v2Button_live.Name = "v2Button_live";
            this.v2Button_live.PictureClick = ((System.Drawing.Image)(resources.GetObject("v2Button_live.PictureClick")));
            this.v2Button_live.PictureDefault = ((System.Drawing.Image)(resources.GetObject("v2Button_live.PictureDefault")));
            this.v2Button_live.PictureDisable = null;
            this.v2Button_live.PictureSelect = ((System.Drawing.Image)(resources.GetObject("v2Button_live.PictureSelect")));
            this.v2Button_live.setPicLayout = System.Windows.Forms.ImageLayout.None;
            this.v2Button_live.setText = null;
            this.v2Button_live.Size = new System.Drawing.Size(200, 245);
            this.v2Button_live.TabIndex = 77;
            this.v2Button_live.UserControlButtonClicked += new calvaLio.Contrals.V2Button.BtnClickHandle(this.v2Button_live_UserControlButtonClicked);
            // 
            // V2Frm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(1350, 616);
            this.Controls.Add(this.v2Button_video);
            this.Controls.Add(this.v2Button_picture);
            this.Controls.Add(this.v2Button_live);
            this.Controls.Add(this.btn_live);
            this.Controls.Add(this.btn_local);
            this.Controls.Add(this.flowLayoutPanel_fileView);
            this.Controls.Add(this.dataGridViewScene);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "V2Frm";
            this.Text = "V2Frm";
            this.Load += new System.EventHandler(this.V2Frm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewScene)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btn_live;
        private System.Windows.Forms.Button btn_local;
        private calvaLio.Contrals.V2Button v2Button_picture;
        private calvaLio.Contrals.V2Button v2Button_live;
        private calvaLio.Contrals.V2Button v2Button_video;
        private System.Windows.Forms.DataGridViewTextBoxColumn black3;
        private System.Windows.Forms.DataGridViewTextBoxColumn ScenceID;
        private System.Windows.Forms.DataGridViewButtonColumn action2;
        private System.Windows.Forms.DataGridViewButtonColumn btnPtgui;
        private System.Windows.Forms.DataGridViewButtonColumn action3;
        private System.Windows.Forms.DataGridViewButtonColumn action1;
        private System.Windows.Forms.DataGridViewTextBoxColumn status;
        private System.Windows.Forms.DataGridViewTextBoxColumn HDR;
        private System.Windows.Forms.DataGridViewTextBoxColumn creatTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn project_filename;
        private System.Windows.Forms.DataGridViewTextBoxColumn type;
        private System.Windows.Forms.DataGridViewCheckBoxColumn checkBox;
        private System.Windows.Forms.DataGridView dataGridViewScene;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_fileView;
    }
}
