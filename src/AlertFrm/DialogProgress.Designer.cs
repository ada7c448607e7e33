namespace calvaLio.AlertFrm
{
    partial class DialogProgress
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogProgress));
            this.c_Panel1 = new CSFunction.UControl.C_Panel();
            this.c_Button7 = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.lbTitle = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.c_Panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_Panel1
            // 
            this.c_Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(64)))), ((int)(((byte)(89)))));
            this.c_Panel1.Controls.Add(this.c_Button7);
            this.c_Panel1.Controls.Add(this.lbTitle);
            this.c_Panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.c_Panel1.Location = new System.Drawing.Point(1, 1);
            this.c_Panel1.Margin = new System.Windows.Forms.Padding(0);
            this.c_Panel1.Name = "c_Panel1";
            this.c_Panel1.Size = new System.Drawing.Size(521, 38);
            this.c_Panel1.TabIndex = 85;
            // 
            // c_Button7
            // 
            this.c_Button7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.c_Button7.canSelect = false;
            this.c_Button7.dPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button7.dPic")));
            this.c_Button7.Location = new System.Drawing.Point(481, 0);
            this.c_Button7.mPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button7.mPic")));
            this.c_Button7.Name = "c_Button7";
            this.c_Button7.selected = false;
            this.c_Button7.Size = new System.Drawing.Size(37, 26);
            this.c_Button7.sPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button7.sPic")));
            this.c_Button7.TabIndex = 84;
            this.c_Button7.Text = "c_Button7";
            this.c_Button7.UseVisualStyleBackColor = true;
            this.c_Button7.Click += new System.EventHandler(this.c_Button7_Click);
            // 
            // lbTitle
            // 
            this.lbTitle.AutoSize = true;
            this.lbTitle.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Location = new System.Drawing.Point(7, 7);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(44, 19);
            this.lbTitle.TabIndex = 6;
            this.lbTitle.Text = "Title.";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(12, 52);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(499, 23);
            this.progressBar1.TabIndex = 84;
            // 
            // DialogProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(523, 89);
            this.Controls.Add(this.c_Panel1);
            this.Controls.Add(this.progressBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DialogProgress";
            this.Text = "正在导入";
            this.c_Panel1.ResumeLayout(false);
            this.c_Panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private CSFunction.UControl.C_Panel c_Panel1;
        private calvaLio.Contrals.V2ButtonControl c_Button7;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.ProgressBar progressBar1;
    }
}
