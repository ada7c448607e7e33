namespace calvaLio.ChildFrm.V2BaseFrm
{
    partial class UploadChoice
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UploadChoice));
            this.btnClose = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.c_Panel1 = new CSFunction.UControl.C_Panel();
            this.txtTitle = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.c_Panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.canSelect = false;
            this.btnClose.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnClose.dPic")));
            this.btnClose.Location = new System.Drawing.Point(194, 0);
            this.btnClose.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnClose.mPic")));
            this.btnClose.Name = "btnClose";
            this.btnClose.selected = false;
            this.btnClose.Size = new System.Drawing.Size(37, 26);
            this.btnClose.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnClose.sPic")));
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "c_Button7";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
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
            this.c_Panel1.Size = new System.Drawing.Size(234, 38);
            this.c_Panel1.TabIndex = 94;
            // 
            // txtTitle
            // 
            this.txtTitle.AutoSize = true;
            this.txtTitle.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtTitle.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtTitle.Location = new System.Drawing.Point(19, 10);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(56, 17);
            this.txtTitle.TabIndex = 73;
            this.txtTitle.Text = "上传选择";
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.SteelBlue;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(23, 56);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(190, 43);
            this.button1.TabIndex = 95;
            this.button1.Text = "上传未拼接的";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.SteelBlue;
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(23, 107);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(190, 43);
            this.button2.TabIndex = 95;
            this.button2.Text = "上传已拼接的";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.White;
            // 
            // UploadChoice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(236, 175);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.c_Panel1);
            this.Name = "UploadChoice";
            this.Text = "上传选择";
            this.c_Panel1.ResumeLayout(false);
            this.c_Panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private calvaLio.Contrals.V2ButtonControl btnClose;
        private CSFunction.UControl.C_Panel c_Panel1;
        private System.Windows.Forms.Label txtTitle;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
