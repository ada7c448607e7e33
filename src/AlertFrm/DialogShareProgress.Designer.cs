namespace calvaLio.AlertFrm
{
    partial class DialogShareProgress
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogShareProgress));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.c_Panel1 = new CSFunction.UControl.C_Panel();
            this.lbTitle = new System.Windows.Forms.Label();
            this.c_Panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(12, 58);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(390, 23);
            this.progressBar1.TabIndex = 0;
            // 
            // c_Panel1
            // 
            this.c_Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(64)))), ((int)(((byte)(89)))));
            this.c_Panel1.Controls.Add(this.lbTitle);
            this.c_Panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.c_Panel1.Location = new System.Drawing.Point(1, 1);
            this.c_Panel1.Margin = new System.Windows.Forms.Padding(0);
            this.c_Panel1.Name = "c_Panel1";
            this.c_Panel1.Size = new System.Drawing.Size(412, 38);
            this.c_Panel1.TabIndex = 81;
            // 
            // lbTitle
            // 
            this.lbTitle.AutoSize = true;
            this.lbTitle.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Location = new System.Drawing.Point(7, 8);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(51, 19);
            this.lbTitle.TabIndex = 6;
            this.lbTitle.Text = "请稍后";
            // 
            // DialogShareProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 106);
            this.Controls.Add(this.c_Panel1);
            this.Controls.Add(this.progressBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DialogShareProgress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "请稍候";
            this.Load += new System.EventHandler(this.DialogShareProgress_Load);
            this.c_Panel1.ResumeLayout(false);
            this.c_Panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBar1;
        private CSFunction.UControl.C_Panel c_Panel1;
        private System.Windows.Forms.Label lbTitle;
    }
}
