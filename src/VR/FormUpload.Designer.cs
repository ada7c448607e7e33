namespace calvaLio.VR
{
    partial class FormUpload
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUpload));
            this.txtUploadProgress = new System.Windows.Forms.Label();
            this.txtSpeed = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.dataGridViewUploadList = new System.Windows.Forms.DataGridView();
            this.设计 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btnUpload = new System.Windows.Forms.DataGridViewButtonColumn();
            this.count = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addtime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.title = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewList = new System.Windows.Forms.DataGridView();
            this.textBoxCreatName = new System.Windows.Forms.TextBox();
            this.txtTitle = new System.Windows.Forms.Label();
            this.btnCreat = new System.Windows.Forms.Button();
            this.btnLogin = new System.Windows.Forms.Button();
            this.txtPass = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.Label();
            this.textBoxPass = new System.Windows.Forms.TextBox();
            this.textBoxUser = new System.Windows.Forms.TextBox();
            this.btnClose = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.c_Panel1 = new CSFunction.UControl.C_Panel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewUploadList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewList)).BeginInit();
            this.c_Panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtUploadProgress
            // 
            this.txtUploadProgress.AutoSize = true;
            this.txtUploadProgress.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.txtUploadProgress.Location = new System.Drawing.Point(20, 334);
            this.txtUploadProgress.Name = "txtUploadProgress";
            this.txtUploadProgress.Size = new System.Drawing.Size(89, 12);
            this.txtUploadProgress.TabIndex = 78;
            this.txtUploadProgress.Text = "请登录您的帐号";
            // 
            // txtSpeed
            // 
            this.txtSpeed.AutoSize = true;
            this.txtSpeed.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.txtSpeed.Location = new System.Drawing.Point(14, 319);
            this.txtSpeed.Name = "txtSpeed";
            this.txtSpeed.Size = new System.Drawing.Size(89, 12);
            this.txtSpeed.TabIndex = 77;
            this.txtSpeed.Text = "请登录您的帐号";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(22, 349);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(566, 10);
            this.progressBar.TabIndex = 76;
            // 
            // dataGridViewUploadList
            // 
            this.dataGridViewUploadList.AllowUserToAddRows = false;
            this.dataGridViewUploadList.AllowUserToDeleteRows = false;
            this.dataGridViewUploadList.AllowUserToOrderColumns = true;
            this.dataGridViewUploadList.AllowUserToResizeColumns = false;
            this.dataGridViewUploadList.AllowUserToResizeRows = false;
            this.dataGridViewUploadList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewUploadList.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.dataGridViewUploadList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewUploadList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewUploadList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
            this.dataGridViewUploadList.Location = new System.Drawing.Point(20, 44);
            this.dataGridViewUploadList.MultiSelect = false;
            this.dataGridViewUploadList.Name = "dataGridViewUploadList";
            this.dataGridViewUploadList.ReadOnly = true;
            this.dataGridViewUploadList.RowTemplate.Height = 23;
            this.dataGridViewUploadList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewUploadList.Size = new System.Drawing.Size(568, 270);
            this.dataGridViewUploadList.TabIndex = 79;
            // 
            // 设计
            // 
            this.设计.FillWeight = 46.46468F;
            this.设计.HeaderText = "  ";
            this.设计.Name = "设计";
            this.设计.ReadOnly = true;
            // 
            // btnUpload
            // 
            this.btnUpload.FillWeight = 52.33313F;
            this.btnUpload.HeaderText = " ";
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.ReadOnly = true;
            // 
            // count
            // 
            this.count.FillWeight = 115.5095F;
            this.count.HeaderText = "场景数量";
            this.count.Name = "count";
            this.count.ReadOnly = true;
            // 
            // addtime
            // 
            this.addtime.FillWeight = 155.6426F;
            this.addtime.HeaderText = "创建时间";
            this.addtime.Name = "addtime";
            this.addtime.ReadOnly = true;
            // 
            // title
            // 
            this.title.FillWeight = 184.3648F;
            this.title.HeaderText = "项目";
            this.title.Name = "title";
            this.title.ReadOnly = true;
            // 
            // id
            // 
            this.id.FillWeight = 45.68528F;
            this.id.HeaderText = "编号";
            this.id.Name = "id";
            this.id.ReadOnly = true;
            // 
            // dataGridViewList
            // 
            this.dataGridViewList.AllowUserToAddRows = false;
            this.dataGridViewList.AllowUserToDeleteRows = false;
            this.dataGridViewList.AllowUserToOrderColumns = true;
            this.dataGridViewList.AllowUserToResizeColumns = false;
            this.dataGridViewList.AllowUserToResizeRows = false;
            this.dataGridViewList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewList.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.dataGridViewList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.id,
            this.title,
            this.addtime,
            this.count,
            this.btnUpload,
            this.设计});
            this.dataGridViewList.Location = new System.Drawing.Point(20, 44);
            this.dataGridViewList.MultiSelect = false;
            this.dataGridViewList.Name = "dataGridViewList";
            this.dataGridViewList.ReadOnly = true;
            this.dataGridViewList.RowTemplate.Height = 23;
            this.dataGridViewList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewList.Size = new System.Drawing.Size(568, 270);
            this.dataGridViewList.TabIndex = 75;
            this.dataGridViewList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewList_CellClick);
            // 
            // textBoxCreatName
            // 
            this.textBoxCreatName.Location = new System.Drawing.Point(87, 328);
            this.textBoxCreatName.Name = "textBoxCreatName";
            this.textBoxCreatName.Size = new System.Drawing.Size(325, 21);
            this.textBoxCreatName.TabIndex = 74;
            // 
            // txtTitle
            // 
            this.txtTitle.AutoSize = true;
            this.txtTitle.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtTitle.Location = new System.Drawing.Point(20, 14);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(89, 12);
            this.txtTitle.TabIndex = 73;
            this.txtTitle.Text = "请登录您的帐号";
            // 
            // btnCreat
            // 
            this.btnCreat.BackColor = System.Drawing.Color.SteelBlue;
            this.btnCreat.FlatAppearance.BorderSize = 0;
            this.btnCreat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCreat.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.btnCreat.Location = new System.Drawing.Point(441, 328);
            this.btnCreat.Name = "btnCreat";
            this.btnCreat.Size = new System.Drawing.Size(80, 21);
            this.btnCreat.TabIndex = 72;
            this.btnCreat.Text = "创建";
            this.btnCreat.UseVisualStyleBackColor = false;
            this.btnCreat.Click += new System.EventHandler(this.btnCreat_Click);
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(259, 223);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(75, 23);
            this.btnLogin.TabIndex = 71;
            this.btnLogin.Text = "登录";
            this.btnLogin.UseVisualStyleBackColor = true;
            // 
            // txtPass
            // 
            this.txtPass.AutoSize = true;
            this.txtPass.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtPass.Location = new System.Drawing.Point(185, 161);
            this.txtPass.Name = "txtPass";
            this.txtPass.Size = new System.Drawing.Size(29, 12);
            this.txtPass.TabIndex = 70;
            this.txtPass.Text = "密码";
            // 
            // txtUser
            // 
            this.txtUser.AutoSize = true;
            this.txtUser.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtUser.Location = new System.Drawing.Point(185, 119);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(29, 12);
            this.txtUser.TabIndex = 69;
            this.txtUser.Text = "帐号";
            // 
            // textBoxPass
            // 
            this.textBoxPass.Location = new System.Drawing.Point(232, 158);
            this.textBoxPass.Name = "textBoxPass";
            this.textBoxPass.Size = new System.Drawing.Size(180, 21);
            this.textBoxPass.TabIndex = 68;
            // 
            // textBoxUser
            // 
            this.textBoxUser.Location = new System.Drawing.Point(232, 116);
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxUser.Size = new System.Drawing.Size(180, 21);
            this.textBoxUser.TabIndex = 67;
            // 
            // btnClose
            // 
            this.btnClose.canSelect = false;
            this.btnClose.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnClose.dPic")));
            this.btnClose.Location = new System.Drawing.Point(568, 1);
            this.btnClose.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnClose.mPic")));
            this.btnClose.Name = "btnClose";
            this.btnClose.selected = false;
            this.btnClose.Size = new System.Drawing.Size(37, 26);
            this.btnClose.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnClose.sPic")));
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "c_Button7";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click_1);
            // 
            // c_Panel1
            // 
            this.c_Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(64)))), ((int)(((byte)(89)))));
            this.c_Panel1.Controls.Add(this.txtTitle);
            this.c_Panel1.Controls.Add(this.btnClose);
            this.c_Panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.c_Panel1.Location = new System.Drawing.Point(1, 1);
            this.c_Panel1.Margin = new System.Windows.Forms.Padding(0);
            this.c_Panel1.Name = "c_Panel1";
            this.c_Panel1.Size = new System.Drawing.Size(611, 38);
            this.c_Panel1.TabIndex = 80;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.FillWeight = 50F;
            this.dataGridViewTextBoxColumn1.HeaderText = "文件";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "状态";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // FormUpload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(613, 369);
            this.Controls.Add(this.c_Panel1);
            this.Controls.Add(this.txtUploadProgress);
            this.Controls.Add(this.txtSpeed);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.textBoxCreatName);
            this.Controls.Add(this.btnCreat);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.txtPass);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.textBoxPass);
            this.Controls.Add(this.textBoxUser);
            this.Controls.Add(this.dataGridViewUploadList);
            this.Controls.Add(this.dataGridViewList);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormUpload";
            this.Text = "FormUpload";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormUpload_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewUploadList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewList)).EndInit();
            this.c_Panel1.ResumeLayout(false);
            this.c_Panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label txtUploadProgress;
        private System.Windows.Forms.Label txtSpeed;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.DataGridView dataGridViewUploadList;
        private System.Windows.Forms.TextBox textBoxCreatName;
        private System.Windows.Forms.Label txtTitle;
        private System.Windows.Forms.Button btnCreat;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Label txtPass;
        private System.Windows.Forms.Label txtUser;
        private System.Windows.Forms.TextBox textBoxPass;
        private System.Windows.Forms.TextBox textBoxUser;
        private calvaLio.Contrals.V2ButtonControl btnClose;
        private CSFunction.UControl.C_Panel c_Panel1;
        private System.Windows.Forms.DataGridView dataGridViewList;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewButtonColumn 设计;
        private System.Windows.Forms.DataGridViewButtonColumn btnUpload;
        private System.Windows.Forms.DataGridViewTextBoxColumn count;
        private System.Windows.Forms.DataGridViewTextBoxColumn addtime;
        private System.Windows.Forms.DataGridViewTextBoxColumn title;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
    }
}
