namespace calvaLio
{
    partial class WebBrowserFrm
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
            this.pnlLoading = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.c_Panel1 = new CSFunction.UControl.C_Panel();
            this.pnlLoading.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlLoading
            // 
            this.pnlLoading.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlLoading.BackColor = System.Drawing.Color.Transparent;
            this.pnlLoading.Controls.Add(this.label1);
            this.pnlLoading.Location = new System.Drawing.Point(0, 593);
            this.pnlLoading.Name = "pnlLoading";
            this.pnlLoading.Size = new System.Drawing.Size(1022, 25);
            this.pnlLoading.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(1022, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "数据加载中...";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // c_Panel1
            // 
            this.c_Panel1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.c_Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_Panel1.Location = new System.Drawing.Point(0, 0);
            this.c_Panel1.Margin = new System.Windows.Forms.Padding(0);
            this.c_Panel1.Name = "c_Panel1";
            this.c_Panel1.Size = new System.Drawing.Size(1022, 616);
            this.c_Panel1.TabIndex = 0;
            this.c_Panel1.Visible = false;
            // 
            // WebBrowserFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1022, 616);
            this.Controls.Add(this.pnlLoading);
            this.Controls.Add(this.c_Panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "WebBrowserFrm";
            this.Text = "WebBrowserFrm";
            this.Load += new System.EventHandler(this.WebBrowserFrm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WebBrowserFrm_KeyDown);
            this.pnlLoading.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlLoading;
        private System.Windows.Forms.Label label1;
        private CSFunction.UControl.C_Panel c_Panel1;
    }
}
