namespace calvaLio
{
    partial class IndexFrm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("wqdwqdwq");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("fsfwfewfew");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("dwdqwdwq");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("swqszq");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("qwwqddd");
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("zwqs122121");
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("wqeqwe");
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("qdasd");
            System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem("sadas");
            System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem("sadsa");
            System.Windows.Forms.ListViewItem listViewItem11 = new System.Windows.Forms.ListViewItem("sadsad");
            System.Windows.Forms.ListViewItem listViewItem12 = new System.Windows.Forms.ListViewItem("sadasd");
            System.Windows.Forms.ListViewItem listViewItem13 = new System.Windows.Forms.ListViewItem("sad");
            System.Windows.Forms.ListViewItem listViewItem14 = new System.Windows.Forms.ListViewItem("asdsad");
            System.Windows.Forms.ListViewItem listViewItem15 = new System.Windows.Forms.ListViewItem("sads");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndexFrm));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.c_Panel1 = new CSFunction.UControl.C_Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.listView1 = new calvaLio.Contrals.DoubleBufferListView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c_Button1 = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.panel4 = new System.Windows.Forms.Panel();
            this.c_Button2 = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.c_Button3 = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.plBtn = new System.Windows.Forms.Panel();
            this.btnNewFolder = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.c_Panel1.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.plBtn.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(174, 91);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // c_Panel1
            // 
            this.c_Panel1.Controls.Add(this.panel6);
            this.c_Panel1.Controls.Add(this.panel1);
            this.c_Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_Panel1.Location = new System.Drawing.Point(0, 0);
            this.c_Panel1.Margin = new System.Windows.Forms.Padding(0);
            this.c_Panel1.Name = "c_Panel1";
            this.c_Panel1.Size = new System.Drawing.Size(1022, 616);
            this.c_Panel1.TabIndex = 0;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.White;
            this.panel6.Controls.Add(this.listView1);
            this.panel6.Controls.Add(this.panel5);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 77);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(1022, 539);
            this.panel6.TabIndex = 4;
            // 
            // listView1
            // 
            this.listView1.BackColor = System.Drawing.Color.White;
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView1.HideSelection = false;
            listViewItem1.StateImageIndex = 0;
            listViewItem2.StateImageIndex = 0;
            listViewItem3.StateImageIndex = 0;
            listViewItem4.StateImageIndex = 0;
            listViewItem5.StateImageIndex = 0;
            listViewItem6.StateImageIndex = 0;
            this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8,
            listViewItem9,
            listViewItem10,
            listViewItem11,
            listViewItem12,
            listViewItem13,
            listViewItem14,
            listViewItem15});
            this.listView1.LargeImageList = this.imageList1;
            this.listView1.Location = new System.Drawing.Point(19, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.ShowGroups = false;
            this.listView1.Size = new System.Drawing.Size(1003, 539);
            this.listView1.TabIndex = 2;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.White;
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(19, 539);
            this.panel5.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.c_Button1);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.plBtn);
            this.panel1.Controls.Add(this.panel7);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1022, 77);
            this.panel1.TabIndex = 1;
            // 
            // c_Button1
            // 
            this.c_Button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.c_Button1.canSelect = false;
            this.c_Button1.dPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button1.dPic")));
            this.c_Button1.Location = new System.Drawing.Point(861, 12);
            this.c_Button1.mPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button1.mPic")));
            this.c_Button1.Name = "c_Button1";
            this.c_Button1.selected = false;
            this.c_Button1.Size = new System.Drawing.Size(132, 40);
            this.c_Button1.sPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button1.sPic")));
            this.c_Button1.TabIndex = 1;
            this.c_Button1.Text = "c_Button1";
            this.c_Button1.UseVisualStyleBackColor = true;
            this.c_Button1.Click += new System.EventHandler(this.c_Button1_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.c_Button2);
            this.panel4.Controls.Add(this.c_Button3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(152, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(216, 66);
            this.panel4.TabIndex = 5;
            // 
            // c_Button2
            // 
            this.c_Button2.canSelect = false;
            this.c_Button2.dPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button2.dPic")));
            this.c_Button2.Location = new System.Drawing.Point(9, 12);
            this.c_Button2.mPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button2.mPic")));
            this.c_Button2.Name = "c_Button2";
            this.c_Button2.selected = false;
            this.c_Button2.Size = new System.Drawing.Size(107, 40);
            this.c_Button2.sPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button2.sPic")));
            this.c_Button2.TabIndex = 1;
            this.c_Button2.Text = "c_Button2";
            this.c_Button2.UseVisualStyleBackColor = true;
            this.c_Button2.Click += new System.EventHandler(this.c_Button2_Click);
            // 
            // c_Button3
            // 
            this.c_Button3.canSelect = false;
            this.c_Button3.dPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button3.dPic")));
            this.c_Button3.Location = new System.Drawing.Point(124, 12);
            this.c_Button3.mPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button3.mPic")));
            this.c_Button3.Name = "c_Button3";
            this.c_Button3.selected = false;
            this.c_Button3.Size = new System.Drawing.Size(82, 40);
            this.c_Button3.sPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button3.sPic")));
            this.c_Button3.TabIndex = 2;
            this.c_Button3.Text = "c_Button3";
            this.c_Button3.UseVisualStyleBackColor = true;
            this.c_Button3.Click += new System.EventHandler(this.c_Button3_Click);
            // 
            // plBtn
            // 
            this.plBtn.Controls.Add(this.btnNewFolder);
            this.plBtn.Dock = System.Windows.Forms.DockStyle.Left;
            this.plBtn.Location = new System.Drawing.Point(19, 0);
            this.plBtn.Name = "plBtn";
            this.plBtn.Size = new System.Drawing.Size(133, 66);
            this.plBtn.TabIndex = 4;
            // 
            // btnNewFolder
            // 
            this.btnNewFolder.canSelect = false;
            this.btnNewFolder.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnNewFolder.dPic")));
            this.btnNewFolder.Location = new System.Drawing.Point(9, 12);
            this.btnNewFolder.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnNewFolder.mPic")));
            this.btnNewFolder.Name = "btnNewFolder";
            this.btnNewFolder.selected = false;
            this.btnNewFolder.Size = new System.Drawing.Size(122, 40);
            this.btnNewFolder.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnNewFolder.sPic")));
            this.btnNewFolder.TabIndex = 0;
            this.btnNewFolder.Text = "c_Button1";
            this.btnNewFolder.UseVisualStyleBackColor = true;
            this.btnNewFolder.Click += new System.EventHandler(this.btnNewFolder_Click);
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.White;
            this.panel7.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(19, 66);
            this.panel7.TabIndex = 7;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 66);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1022, 1);
            this.panel2.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 67);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1022, 10);
            this.panel3.TabIndex = 6;
            // 
            // IndexFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1022, 616);
            this.Controls.Add(this.c_Panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "IndexFrm";
            this.Text = "WebBrowserFrm";
            this.Load += new System.EventHandler(this.IndexFrm_Load);
            this.c_Panel1.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.plBtn.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private CSFunction.UControl.C_Panel c_Panel1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panel1;
        private calvaLio.Contrals.V2ButtonControl btnNewFolder;
        private calvaLio.Contrals.V2ButtonControl c_Button2;
        private calvaLio.Contrals.V2ButtonControl c_Button3;
        private System.Windows.Forms.Panel panel2;
        private calvaLio.Contrals.DoubleBufferListView listView1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel plBtn;
        private System.Windows.Forms.Panel panel3;
        private calvaLio.Contrals.V2ButtonControl c_Button1;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel7;
    }
}
