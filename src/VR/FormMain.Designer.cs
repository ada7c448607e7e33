namespace calvaLio.VR
{
    partial class FormMain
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.checkBoxSelectAll = new System.Windows.Forms.CheckBox();
            this.dataGridViewImport = new System.Windows.Forms.DataGridView();
            this.dataGridViewProject = new System.Windows.Forms.DataGridView();
            this.black1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.black2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewScene = new System.Windows.Forms.DataGridView();
            this.checkBox = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.project_filename = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.creatTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HDR = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.action1 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.action3 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btnPtgui = new System.Windows.Forms.DataGridViewButtonColumn();
            this.action2 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.ScenceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.black3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtActionHeader = new System.Windows.Forms.Label();
            this.c_Button1 = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.btnUpload = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.btnCreatProject = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.btnBack = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.btnImportStart = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.btnDelect = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.btnImportClean = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.btnMoveFromCamera = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.btnImportCancel = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.btnStart = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.btnCancelCreatPic = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.c_ButtonHelp = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.checkBoxIsUseGPU = new System.Windows.Forms.CheckBox();
            this.checkBoxGxyz = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewScene)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.HeaderText = "编号";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.FillWeight = 123.0728F;
            this.dataGridViewTextBoxColumn4.HeaderText = "信息";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.FillWeight = 123.0728F;
            this.dataGridViewTextBoxColumn3.HeaderText = "HDR";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.FillWeight = 123.0728F;
            this.dataGridViewTextBoxColumn2.HeaderText = "采集时间";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.FillWeight = 123.0728F;
            this.dataGridViewTextBoxColumn1.HeaderText = "场景名称";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.FillWeight = 60.86019F;
            this.dataGridViewCheckBoxColumn1.HeaderText = "选择";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(12, 513);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(985, 12);
            this.progressBar1.TabIndex = 73;
            // 
            // checkBoxSelectAll
            // 
            this.checkBoxSelectAll.AutoSize = true;
            this.checkBoxSelectAll.BackColor = System.Drawing.Color.White;
            this.checkBoxSelectAll.Location = new System.Drawing.Point(16, 75);
            this.checkBoxSelectAll.Name = "checkBoxSelectAll";
            this.checkBoxSelectAll.Size = new System.Drawing.Size(48, 16);
            this.checkBoxSelectAll.TabIndex = 70;
            this.checkBoxSelectAll.Text = "全选";
            this.checkBoxSelectAll.UseVisualStyleBackColor = false;
            this.checkBoxSelectAll.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // dataGridViewImport
            // 
            this.dataGridViewImport.AllowUserToAddRows = false;
            this.dataGridViewImport.AllowUserToDeleteRows = false;
            this.dataGridViewImport.AllowUserToResizeColumns = false;
            this.dataGridViewImport.AllowUserToResizeRows = false;
            this.dataGridViewImport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewImport.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewImport.BackgroundColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewImport.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewImport.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewImport.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn1,
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn5});
            this.dataGridViewImport.GridColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridViewImport.Location = new System.Drawing.Point(12, 134);
            this.dataGridViewImport.MultiSelect = false;
            this.dataGridViewImport.Name = "dataGridViewImport";
            this.dataGridViewImport.RowTemplate.Height = 23;
            this.dataGridViewImport.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewImport.Size = new System.Drawing.Size(985, 391);
            this.dataGridViewImport.TabIndex = 74;
            this.dataGridViewImport.DoubleClick += new System.EventHandler(this.dataGridViewProject_DoubleClick);
            // 
            // dataGridViewProject
            // 
            this.dataGridViewProject.AllowUserToAddRows = false;
            this.dataGridViewProject.AllowUserToDeleteRows = false;
            this.dataGridViewProject.AllowUserToResizeColumns = false;
            this.dataGridViewProject.AllowUserToResizeRows = false;
            this.dataGridViewProject.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewProject.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewProject.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridViewProject.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewProject.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewProject.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewProject.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewProject.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewProject.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.black1,
            this.name,
            this.time,
            this.id,
            this.black2});
            this.dataGridViewProject.Location = new System.Drawing.Point(-4, 73);
            this.dataGridViewProject.MultiSelect = false;
            this.dataGridViewProject.Name = "dataGridViewProject";
            this.dataGridViewProject.RowHeadersVisible = false;
            this.dataGridViewProject.RowTemplate.Height = 23;
            this.dataGridViewProject.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewProject.Size = new System.Drawing.Size(1018, 452);
            this.dataGridViewProject.TabIndex = 65;
            this.dataGridViewProject.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewProject_CellMouseClick);
            this.dataGridViewProject.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewProject_CellValueChanged);
            this.dataGridViewProject.DoubleClick += new System.EventHandler(this.dataGridViewProject_DoubleClick);
            // 
            // black1
            // 
            this.black1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.black1.HeaderText = "";
            this.black1.Name = "black1";
            this.black1.ReadOnly = true;
            this.black1.Width = 50;
            // 
            // name
            // 
            this.name.HeaderText = "项目名";
            this.name.Name = "name";
            this.name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // time
            // 
            this.time.HeaderText = "创建时间";
            this.time.Name = "time";
            this.time.ReadOnly = true;
            this.time.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // id
            // 
            this.id.HeaderText = "编号";
            this.id.Name = "id";
            // 
            // black2
            // 
            this.black2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.black2.HeaderText = "  ";
            this.black2.Name = "black2";
            this.black2.ReadOnly = true;
            this.black2.Width = 50;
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
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewScene.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewScene.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewScene.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.checkBox,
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
            this.dataGridViewScene.Location = new System.Drawing.Point(-4, 74);
            this.dataGridViewScene.MultiSelect = false;
            this.dataGridViewScene.Name = "dataGridViewScene";
            this.dataGridViewScene.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridViewScene.RowHeadersVisible = false;
            this.dataGridViewScene.RowTemplate.Height = 23;
            this.dataGridViewScene.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewScene.Size = new System.Drawing.Size(1018, 451);
            this.dataGridViewScene.TabIndex = 68;
            this.dataGridViewScene.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewScene_CellClick);
            this.dataGridViewScene.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewScene_CellMouseClick);
            this.dataGridViewScene.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewScene_CellValueChanged);
            this.dataGridViewScene.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewScene_DataError);
            this.dataGridViewScene.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewScene_EditingControlShowing);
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
            // project_filename
            // 
            this.project_filename.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.project_filename.FillWeight = 196.0747F;
            this.project_filename.HeaderText = "场景名称";
            this.project_filename.Name = "project_filename";
            this.project_filename.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.project_filename.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // creatTime
            // 
            this.creatTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.creatTime.FillWeight = 111.2851F;
            this.creatTime.HeaderText = "采集时间";
            this.creatTime.MinimumWidth = 25;
            this.creatTime.Name = "creatTime";
            this.creatTime.ReadOnly = true;
            this.creatTime.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.creatTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.creatTime.Width = 150;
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
            // action1
            // 
            this.action1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.action1.FillWeight = 40F;
            this.action1.HeaderText = "   ";
            this.action1.MinimumWidth = 11;
            this.action1.Name = "action1";
            this.action1.Width = 50;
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
            // btnPtgui
            // 
            this.btnPtgui.HeaderText = "";
            this.btnPtgui.Name = "btnPtgui";
            this.btnPtgui.ReadOnly = true;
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
            // ScenceID
            // 
            this.ScenceID.FillWeight = 159.316F;
            this.ScenceID.HeaderText = "编号";
            this.ScenceID.Name = "ScenceID";
            this.ScenceID.Width = 212;
            // 
            // black3
            // 
            this.black3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.black3.HeaderText = " ";
            this.black3.Name = "black3";
            this.black3.ReadOnly = true;
            this.black3.Width = 25;
            // 
            // txtActionHeader
            // 
            this.txtActionHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtActionHeader.AutoSize = true;
            this.txtActionHeader.BackColor = System.Drawing.Color.White;
            this.txtActionHeader.Location = new System.Drawing.Point(838, 76);
            this.txtActionHeader.Name = "txtActionHeader";
            this.txtActionHeader.Size = new System.Drawing.Size(29, 12);
            this.txtActionHeader.TabIndex = 71;
            this.txtActionHeader.Text = "操作";
            // 
            // c_Button1
            // 
            this.c_Button1.canSelect = false;
            this.c_Button1.dPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button1.dPic")));
            this.c_Button1.Location = new System.Drawing.Point(29, 12);
            this.c_Button1.mPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button1.mPic")));
            this.c_Button1.Name = "c_Button1";
            this.c_Button1.selected = false;
            this.c_Button1.Size = new System.Drawing.Size(132, 40);
            this.c_Button1.sPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button1.sPic")));
            this.c_Button1.TabIndex = 78;
            this.c_Button1.Text = "c_Button1";
            this.c_Button1.UseVisualStyleBackColor = true;
            this.c_Button1.Click += new System.EventHandler(this.c_Button1_Click);
            // 
            // btnUpload
            // 
            this.btnUpload.canSelect = false;
            this.btnUpload.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnUpload.dPic")));
            this.btnUpload.Location = new System.Drawing.Point(396, 12);
            this.btnUpload.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnUpload.mPic")));
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.selected = false;
            this.btnUpload.Size = new System.Drawing.Size(123, 40);
            this.btnUpload.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnUpload.sPic")));
            this.btnUpload.TabIndex = 79;
            this.btnUpload.Text = "c_Button2";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnCreatProject
            // 
            this.btnCreatProject.canSelect = false;
            this.btnCreatProject.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnCreatProject.dPic")));
            this.btnCreatProject.Location = new System.Drawing.Point(167, 12);
            this.btnCreatProject.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnCreatProject.mPic")));
            this.btnCreatProject.Name = "btnCreatProject";
            this.btnCreatProject.selected = false;
            this.btnCreatProject.Size = new System.Drawing.Size(108, 40);
            this.btnCreatProject.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnCreatProject.sPic")));
            this.btnCreatProject.TabIndex = 80;
            this.btnCreatProject.Text = "c_Button2";
            this.btnCreatProject.UseVisualStyleBackColor = true;
            this.btnCreatProject.Click += new System.EventHandler(this.btnCreatProject_Click);
            // 
            // btnBack
            // 
            this.btnBack.canSelect = false;
            this.btnBack.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnBack.dPic")));
            this.btnBack.Location = new System.Drawing.Point(29, 12);
            this.btnBack.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnBack.mPic")));
            this.btnBack.Name = "btnBack";
            this.btnBack.selected = false;
            this.btnBack.Size = new System.Drawing.Size(108, 40);
            this.btnBack.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnBack.sPic")));
            this.btnBack.TabIndex = 81;
            this.btnBack.Text = "c_Button2";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnImportStart
            // 
            this.btnImportStart.canSelect = false;
            this.btnImportStart.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnImportStart.dPic")));
            this.btnImportStart.Location = new System.Drawing.Point(113, 185);
            this.btnImportStart.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnImportStart.mPic")));
            this.btnImportStart.Name = "btnImportStart";
            this.btnImportStart.selected = false;
            this.btnImportStart.Size = new System.Drawing.Size(100, 40);
            this.btnImportStart.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnImportStart.sPic")));
            this.btnImportStart.TabIndex = 82;
            this.btnImportStart.Text = "c_Button2";
            this.btnImportStart.UseVisualStyleBackColor = true;
            this.btnImportStart.Click += new System.EventHandler(this.btnImportStart_Click);
            // 
            // btnDelect
            // 
            this.btnDelect.canSelect = false;
            this.btnDelect.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnDelect.dPic")));
            this.btnDelect.Location = new System.Drawing.Point(281, 12);
            this.btnDelect.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnDelect.mPic")));
            this.btnDelect.Name = "btnDelect";
            this.btnDelect.selected = false;
            this.btnDelect.Size = new System.Drawing.Size(81, 40);
            this.btnDelect.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnDelect.sPic")));
            this.btnDelect.TabIndex = 83;
            this.btnDelect.Text = "c_Button2";
            this.btnDelect.UseVisualStyleBackColor = true;
            this.btnDelect.Click += new System.EventHandler(this.btnDelect_Click);
            // 
            // btnImportClean
            // 
            this.btnImportClean.canSelect = false;
            this.btnImportClean.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnImportClean.dPic")));
            this.btnImportClean.Location = new System.Drawing.Point(219, 185);
            this.btnImportClean.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnImportClean.mPic")));
            this.btnImportClean.Name = "btnImportClean";
            this.btnImportClean.selected = false;
            this.btnImportClean.Size = new System.Drawing.Size(133, 40);
            this.btnImportClean.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnImportClean.sPic")));
            this.btnImportClean.TabIndex = 84;
            this.btnImportClean.Text = "c_Button2";
            this.btnImportClean.UseVisualStyleBackColor = true;
            this.btnImportClean.Click += new System.EventHandler(this.btnImportClean_Click);
            // 
            // btnMoveFromCamera
            // 
            this.btnMoveFromCamera.canSelect = false;
            this.btnMoveFromCamera.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnMoveFromCamera.dPic")));
            this.btnMoveFromCamera.Location = new System.Drawing.Point(144, 12);
            this.btnMoveFromCamera.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnMoveFromCamera.mPic")));
            this.btnMoveFromCamera.Name = "btnMoveFromCamera";
            this.btnMoveFromCamera.selected = false;
            this.btnMoveFromCamera.Size = new System.Drawing.Size(132, 40);
            this.btnMoveFromCamera.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnMoveFromCamera.sPic")));
            this.btnMoveFromCamera.TabIndex = 85;
            this.btnMoveFromCamera.Text = "c_Button2";
            this.btnMoveFromCamera.UseVisualStyleBackColor = true;
            this.btnMoveFromCamera.Click += new System.EventHandler(this.btnMoveFromCamera_Click);
            // 
            // btnImportCancel
            // 
            this.btnImportCancel.canSelect = false;
            this.btnImportCancel.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnImportCancel.dPic")));
            this.btnImportCancel.Location = new System.Drawing.Point(358, 185);
            this.btnImportCancel.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnImportCancel.mPic")));
            this.btnImportCancel.Name = "btnImportCancel";
            this.btnImportCancel.selected = false;
            this.btnImportCancel.Size = new System.Drawing.Size(115, 40);
            this.btnImportCancel.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnImportCancel.sPic")));
            this.btnImportCancel.TabIndex = 86;
            this.btnImportCancel.Text = "c_Button2";
            this.btnImportCancel.UseVisualStyleBackColor = true;
            this.btnImportCancel.Click += new System.EventHandler(this.btnImportCancel_Click);
            // 
            // btnStart
            // 
            this.btnStart.canSelect = false;
            this.btnStart.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnStart.dPic")));
            this.btnStart.Location = new System.Drawing.Point(282, 12);
            this.btnStart.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnStart.mPic")));
            this.btnStart.Name = "btnStart";
            this.btnStart.selected = false;
            this.btnStart.Size = new System.Drawing.Size(108, 40);
            this.btnStart.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnStart.sPic")));
            this.btnStart.TabIndex = 87;
            this.btnStart.Text = "c_Button2";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnCancelCreatPic
            // 
            this.btnCancelCreatPic.canSelect = false;
            this.btnCancelCreatPic.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnCancelCreatPic.dPic")));
            this.btnCancelCreatPic.Location = new System.Drawing.Point(29, 12);
            this.btnCancelCreatPic.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnCancelCreatPic.mPic")));
            this.btnCancelCreatPic.Name = "btnCancelCreatPic";
            this.btnCancelCreatPic.selected = false;
            this.btnCancelCreatPic.Size = new System.Drawing.Size(82, 40);
            this.btnCancelCreatPic.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnCancelCreatPic.sPic")));
            this.btnCancelCreatPic.TabIndex = 88;
            this.btnCancelCreatPic.Text = "取消拼接";
            this.btnCancelCreatPic.UseVisualStyleBackColor = true;
            this.btnCancelCreatPic.Click += new System.EventHandler(this.btnCancelCreatPic_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.LightGray;
            this.pictureBox1.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.InitialImage")));
            this.pictureBox1.Location = new System.Drawing.Point(-4, 66);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1018, 1);
            this.pictureBox1.TabIndex = 89;
            this.pictureBox1.TabStop = false;
            // 
            // c_ButtonHelp
            // 
            this.c_ButtonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.c_ButtonHelp.canSelect = false;
            this.c_ButtonHelp.dPic = ((System.Drawing.Bitmap)(resources.GetObject("c_ButtonHelp.dPic")));
            this.c_ButtonHelp.Location = new System.Drawing.Point(898, 12);
            this.c_ButtonHelp.mPic = ((System.Drawing.Bitmap)(resources.GetObject("c_ButtonHelp.mPic")));
            this.c_ButtonHelp.Name = "c_ButtonHelp";
            this.c_ButtonHelp.selected = false;
            this.c_ButtonHelp.Size = new System.Drawing.Size(82, 40);
            this.c_ButtonHelp.sPic = ((System.Drawing.Bitmap)(resources.GetObject("c_ButtonHelp.sPic")));
            this.c_ButtonHelp.TabIndex = 90;
            this.c_ButtonHelp.Text = "c_Button2";
            this.c_ButtonHelp.UseVisualStyleBackColor = true;
            this.c_ButtonHelp.Click += new System.EventHandler(this.c_ButtonHelp_Click);
            // 
            // checkBoxIsUseGPU
            // 
            this.checkBoxIsUseGPU.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxIsUseGPU.AutoSize = true;
            this.checkBoxIsUseGPU.Location = new System.Drawing.Point(826, 25);
            this.checkBoxIsUseGPU.Name = "checkBoxIsUseGPU";
            this.checkBoxIsUseGPU.Size = new System.Drawing.Size(66, 16);
            this.checkBoxIsUseGPU.TabIndex = 91;
            this.checkBoxIsUseGPU.Text = "GPU加速";
            this.checkBoxIsUseGPU.UseVisualStyleBackColor = true;
            // 
            // checkBoxGxyz
            // 
            this.checkBoxGxyz.AutoSize = true;
            this.checkBoxGxyz.Location = new System.Drawing.Point(525, 25);
            this.checkBoxGxyz.Name = "checkBoxGxyz";
            this.checkBoxGxyz.Size = new System.Drawing.Size(72, 16);
            this.checkBoxGxyz.TabIndex = 92;
            this.checkBoxGxyz.Text = "倾斜校正";
            this.checkBoxGxyz.UseVisualStyleBackColor = true;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(1009, 537);
            this.Controls.Add(this.checkBoxGxyz);
            this.Controls.Add(this.checkBoxIsUseGPU);
            this.Controls.Add(this.c_ButtonHelp);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnCancelCreatPic);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnImportCancel);
            this.Controls.Add(this.btnMoveFromCamera);
            this.Controls.Add(this.btnImportClean);
            this.Controls.Add(this.btnDelect);
            this.Controls.Add(this.btnImportStart);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnCreatProject);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.c_Button1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.checkBoxSelectAll);
            this.Controls.Add(this.dataGridViewImport);
            this.Controls.Add(this.txtActionHeader);
            this.Controls.Add(this.dataGridViewProject);
            this.Controls.Add(this.dataGridViewScene);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormMain";
            this.Load += new System.EventHandler(this.FormMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewScene)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.CheckBox checkBoxSelectAll;
        private System.Windows.Forms.DataGridView dataGridViewImport;
        private System.Windows.Forms.DataGridView dataGridViewProject;
        private System.Windows.Forms.DataGridView dataGridViewScene;
        private System.Windows.Forms.Label txtActionHeader;
        private calvaLio.Contrals.V2ButtonControl c_Button1;
        private calvaLio.Contrals.V2ButtonControl btnUpload;
        private calvaLio.Contrals.V2ButtonControl btnCreatProject;
        private calvaLio.Contrals.V2ButtonControl btnBack;
        private calvaLio.Contrals.V2ButtonControl btnImportStart;
        private calvaLio.Contrals.V2ButtonControl btnDelect;
        private calvaLio.Contrals.V2ButtonControl btnImportClean;
        private calvaLio.Contrals.V2ButtonControl btnMoveFromCamera;
        private calvaLio.Contrals.V2ButtonControl btnImportCancel;
        private calvaLio.Contrals.V2ButtonControl btnStart;
        private calvaLio.Contrals.V2ButtonControl btnCancelCreatPic;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.DataGridViewTextBoxColumn black1;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.DataGridViewTextBoxColumn time;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.DataGridViewTextBoxColumn black2;
        private calvaLio.Contrals.V2ButtonControl c_ButtonHelp;
        private System.Windows.Forms.CheckBox checkBoxIsUseGPU;
        private System.Windows.Forms.CheckBox checkBoxGxyz;
        private System.Windows.Forms.DataGridViewCheckBoxColumn checkBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn project_filename;
        private System.Windows.Forms.DataGridViewTextBoxColumn creatTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn HDR;
        private System.Windows.Forms.DataGridViewTextBoxColumn status;
        private System.Windows.Forms.DataGridViewButtonColumn action1;
        private System.Windows.Forms.DataGridViewButtonColumn action3;
        private System.Windows.Forms.DataGridViewButtonColumn btnPtgui;
        private System.Windows.Forms.DataGridViewButtonColumn action2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ScenceID;
        private System.Windows.Forms.DataGridViewTextBoxColumn black3;
    }
}
