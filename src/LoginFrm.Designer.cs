using CSFunction;
using CSFunction.UControl;
using calvaLio.Contrals;

using System;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
namespace calvaLio

{
    public class LoginFrm : C_Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        struct COMBOBOXINFO
        {
            public int cbSize;
            public RECT rcItem;
            public RECT rcButton;
            public Int32 stateButton;
            public IntPtr hwndCombo;
            public IntPtr hwndItem;
            public IntPtr hwndList;
        }

        public class NativeCombo : NativeWindow
        {

            public event MouseEventHandler MouseDown;

            protected override void WndProc(ref Message m)
            {
                if (m.Msg == 513)
                {
                    int x = m.LParam.ToInt32() & 0xFF;
                    int y = m.LParam.ToInt32() >> 16;
                    if (MouseDown != null)
                        MouseDown(null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                }
                base.WndProc(ref m);
            }
        }

        [System.Runtime.InteropServices.DllImport("user32")]
        static extern int GetComboBoxInfo(IntPtr hwnd, out COMBOBOXINFO comboInfo);

        [System.Runtime.InteropServices.DllImport("user32")]
        static extern bool ReleaseCapture();

        [System.Runtime.InteropServices.DllImport("user32")]
        static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        ///  拖动窗体
        /// </summary>
        /// <param name="e"></param>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();     //释放窗体捕获 
            SendMessage(this.Handle, 0x112, 0xF012, 0);  //发送拖动窗体的消息 
            base.OnMouseMove(e);
        }
        private void refAvator()
        {
            try
            {
                string _url = string.Format("http://www.vrclient.example/upload/TopLogo/logo.jpg", 5,
                     123456);
                System.Net.WebRequest _req = System.Net.WebRequest.Create(_url);
                System.Net.WebResponse _res = _req.GetResponse();

                using (System.IO.Stream _stream = _res.GetResponseStream())
                {
                    // A copy: an image read from a stream needs that stream for as long as it is drawn
                    using (System.Drawing.Image _img = System.Drawing.Image.FromStream(_stream))
                        VR.AppConfig.IMG_HEADER = new System.Drawing.Bitmap(_img);
                }
            }
            catch { }
        }
        #region 变量
        private LoginFrm.NativeCombo nativeCombo = new LoginFrm.NativeCombo();

        private System.Collections.Generic.Dictionary<int, System.Drawing.Rectangle> closeIconRects
                               = new System.Collections.Generic.Dictionary<int, System.Drawing.Rectangle>();
        private SynchronizationContext _pUIThread;
        private DAL.User dal;
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public LoginFrm()
        {
            InitializeComponent();
            this.Padding = new Padding(1);
            //UI线程
            _pUIThread = SynchronizationContext.Current;
            if (!System.IO.File.Exists(SysApi.docPath + "\\SysInfo.dll"))
            {

                System.IO.File.Copy("SysInfo.dll", SysApi.docPath + "\\SysInfo.dll", true);
            }
            ASSQL.connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + SysApi.docPath + "\\SysInfo.dll;Jet OLEDB:Database Password=YOUR_DB_PASSWORD;";
            CheckForIllegalCrossThreadCalls = false;

            try
            {
                System.Threading.Thread thread = new System.Threading.Thread(getSystemInfo);
                thread.IsBackground = true;
                //启动线程
                thread.Start();
            }
            catch { }

            System.Threading.Thread thread1 = new System.Threading.Thread(refAvator);
            thread1.IsBackground = true;
            //启动线程
            thread1.Start();
        }

        public LoginFrm(bool flag)
        {
            InitializeComponent();
            this.Padding = new Padding(1);
            //UI线程
            _pUIThread = SynchronizationContext.Current;
            if (!System.IO.File.Exists(SysApi.docPath + "\\SysInfo.dll"))
            {

                System.IO.File.Copy("SysInfo.dll", SysApi.docPath + "\\SysInfo.dll", true);
            }
            ASSQL.connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + SysApi.docPath + "\\SysInfo.dll;Jet OLEDB:Database Password=YOUR_DB_PASSWORD;";
            CheckForIllegalCrossThreadCalls = false;

            try
            {
                System.Threading.Thread thread = new System.Threading.Thread(getSystemInfo);
                thread.IsBackground = true;
                //启动线程
                thread.Start();
            }
            catch { }

            System.Threading.Thread thread1 = new System.Threading.Thread(refAvator);
            thread1.IsBackground = true;
            //启动线程
            thread1.Start();
            isAuto = false;
        }

        //其他信息
        private void getSystemInfo()
        {
            VR.AppConfig.initializationPath();

            if (VR.FileHelper.empty(VR.AppConfig.SYSTEM_INFO))
            {
                VR.FileHelper.del(VR.AppConfig.SYSTEM_INFO);

                String cmd = "Dxdiag /t " + VR.AppConfig.SYSTEM_INFO;

                //启动一个新的进程
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = "cmd.exe";
                p.StartInfo.UseShellExecute = false; //不使用操作系统外壳程序启动进程
                p.StartInfo.RedirectStandardInput = true; //启用输入流的写入
                p.StartInfo.RedirectStandardOutput = true; //启用输出流的读取
                p.StartInfo.RedirectStandardError = true; //启用错误流的读取
                p.StartInfo.CreateNoWindow = true; //不显示窗口
                p.Start();

                //向cmd窗口发送输入信息
                p.StandardInput.WriteLine(cmd + "&exit");

                p.StandardInput.AutoFlush = true;
                p.StandardOutput.ReadToEnd();
                //等待程序执行完退出进程
                p.WaitForExit();
                p.Close();


            }

        }
        private void c_Button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        bool isPWDEdit = false, isAuto = true, isChangePwd = false;
        private void c_Button2_Click(object sender, EventArgs e)
        {
            if (!ckbAuto.Enabled) return;
            if (cbbUser.Text.Length == 0 || txtPwd.Text.Length == 0)
            {
                lbMsg.Text = "用户名或密码不能为空!";
            }
            else
            {

                Loginer.isOnLine = true;
                ckbAuto.Enabled = false;
                ckbSave.Enabled = false;

                lbMsg.Text = "正在登陆...";
                Model.User model = new Model.User();
                string user = cbbUser.Text;
                string pwd;

                if (cbbUser.SelectedIndex != -1 && Boolean.Parse((cbbUser.SelectedItem as DataRowView)["u_isSave"].ToString()) == true && !isPWDEdit)
                {
                    pwd = txtPwd.Text;
                    if (isChangePwd)
                    {
                        isChangePwd = false;
                        //加密密码
                        try
                        {
                            pwd = getMD5FromWeb(txtPwd.Text);
                            VR.NoSql.put("pass", pwd);
                        }
                        catch
                        {
                            pwd = CSFunction.Encrypt.Get32MD5(txtPwd.Text);
                            VR.NoSql.put("pass_local", pwd);
                        }
                    }
                }
                else
                {
                    isChangePwd = false;
                    //加密密码
                    try
                    {
                        pwd = getMD5FromWeb(txtPwd.Text);
                        VR.NoSql.put("pass", pwd);
                    }
                    catch
                    {
                        pwd = CSFunction.Encrypt.Get32MD5(txtPwd.Text);
                        VR.NoSql.put("pass_local", pwd);
                    }
                }
                VR.AppConfig.USER = user;
                VR.AppConfig.PASS = pwd;
                if (VR.AppConfig.isOnline())
                {
                    NetConnect connect = new NetConnect();
                    connect.OnRequest += (s, ex) =>
                    {
                        _pUIThread.Post(i =>
                        {
                            Console.WriteLine("user:" + user);
                            lbMsg.Text = "登陆成功!";
                        }, null);

                        model = Newtonsoft.Json.JsonConvert.DeserializeObject<Model.User>(s.ToString());
                        model.isSave = ckbSave.Checked;
                        model.isAuto = ckbAuto.Checked;
                        Newtonsoft.Json.Linq.JObject _json = (Newtonsoft.Json.Linq.JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(s.ToString());
                        VR.AppConfig.openid = _json["openid"].ToString();
                        VR.AppConfig.AVATAR = _json["avatar"].ToString();
                        VR.AppConfig.COMPANY = _json["company"].ToString();
                        try
                        {
                            VR.AppConfig.PID = Convert.ToInt32(_json["pid"].ToString());
                        }
                        catch { }
                        try
                        {
                            VR.AppConfig.UnPay = _json["groupid"].ToString() == "6" ? true : false;
                        }
                        catch { }
                        try
                        {
                            VR.AppConfig.ExpiredTime = new DateTime(1970, 1, 1).AddSeconds(Convert.ToInt32(_json["endtime"].ToString()));
                        }
                        catch { }
                        try
                        {
                            VR.AppConfig.IsSelectCpu = Convert.ToBoolean(HttpGet("http://www.vrclient.example/?c=clientApi&a=isSelectCpu"));
                        }
                        catch { }
                        Loginer.user = model;
                        Loginer.isOnLine = true;
                        DataTable db = cbbUser.DataSource as DataTable;
                        DAL.User dal = new DAL.User();

                        if (model.isAuto)
                        {
                            //改变其他用户自动登录状态
                            dal.UpdateAtuo();
                        }

                        if (db.Select("u_id='" + ("" + model.userid).Replace("'", "''") + "'").Length == 0)
                            dal.Add(model);
                        else
                            dal.Update(model);
                        this.DialogResult = DialogResult.OK;

                        if (!VR.AppConfig.UnPay && VR.AppConfig.isExpired)
                        {
                            if (MessageBox.Show("您的账号已过期，将无法操作部分付费功能，是否立即续费？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                            {
                                System.Diagnostics.Process.Start("http://i.vrclient.example/index.php?c=member&a=buy&user=" + VR.AppConfig.USER + "&pass=" + VR.AppConfig.PASS);
                            }
                        }
                    };
                    connect.OnFailure += (s, ex) =>
                    {

                        _pUIThread.Post(i =>
                        {
                            lbMsg.Text = s.ToString();
                            ckbAuto.Enabled = true;
                            ckbSave.Enabled = true;
                        }, null);
                    };
                    connect.login(user, pwd);
                }
                else
                {
                    DAL.User dal = new DAL.User();
                    model = dal.GetModel(user, pwd);
                    if (model != null)
                    {
                        model.isSave = ckbSave.Checked;
                        model.isAuto = ckbAuto.Checked;

                        Loginer.isOnLine = false;
                        Loginer.user = model;
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        lbMsg.Text = "用户名或密码错误！";
                        ckbAuto.Enabled = true;
                        ckbSave.Enabled = true;
                    }
                }
                Console.WriteLine("user:" + user);
            }
        }

        private void ckbAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbAuto.Checked)
                ckbSave.Checked = true;
        }

        private void ckbSave_CheckedChanged(object sender, EventArgs e)
        {
            if (!ckbSave.Checked)
                ckbAuto.Checked = false;
        }

        private void cbbUser_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbbUser.SelectedIndex != -1)
            {
                DataRowView dr = (DataRowView)cbbUser.SelectedItem;
                ckbSave.Checked = Boolean.Parse(dr["u_isSave"].ToString());
                ckbAuto.Checked = Boolean.Parse(dr["u_isAuto"].ToString());
                if (ckbSave.Checked)
                {
                    txtPwd.Text = cbbUser.SelectedValue.ToString();
                    isPWDEdit = false;
                }
                else
                    txtPwd.Text = "";
            }
            else
                txtPwd.Text = "";
        }

        private void LoginFrm_Load(object sender, EventArgs e)
        {

            COMBOBOXINFO pcbi = new COMBOBOXINFO();
            pcbi.cbSize = System.Runtime.InteropServices.Marshal.SizeOf(pcbi);
            GetComboBoxInfo(this.cbbUser.Handle, out pcbi);
            hwnd = pcbi.hwndList;

            nativeCombo.MouseDown += new MouseEventHandler(
                this.comboListMouseDown);

            nativeCombo.AssignHandle(hwnd);

            dal = new DAL.User();
            cbbUser.DisplayMember = "u_username";
            cbbUser.ValueMember = "u_pwd";
            cbbUser.DataSource = dal.GetList("");

        }

        private void cbbUser_TextChanged(object sender, EventArgs e)
        {
            if (cbbUser.SelectedIndex == -1)
                txtPwd.Text = "";
        }

        private void txtPwd_Enter(object sender, EventArgs e)
        {
            isPWDEdit = true;
            txtPwd.Text = "";
        }

        private void LoginFrm_Shown(object sender, EventArgs e)
        {
            if (!isAuto) return;
            if (ckbAuto.Checked && Loginer.user == null)
            {
                int time = Environment.TickCount;
                while (Environment.TickCount - time < 100)
                {
                    Application.DoEvents();
                }
                c_Button2_Click(null, EventArgs.Empty);
            }
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://i.vrclient.example/index.php?c=Index&a=jump&target=findpass");
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://i.vrclient.example/index.php?c=Index&a=jump&target=register");
        }

        string lastPwd = null;
        IntPtr hwnd = IntPtr.Zero;
        private void txtPwd_Leave(object sender, EventArgs e)
        {
            if (lastPwd != null && lastPwd != txtPwd.Text.ToString())
            {
                isChangePwd = true;
            }
        }

        private void txtPwd_MouseDown(object sender, MouseEventArgs e)
        {
            if (txtPwd != null)
            {
                lastPwd = txtPwd.Text.ToString();
            }
        }



        private void txtPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                c_Button2_Click(null, null);
            }
        }

        private string getMD5FromWeb(string str)
        {
            string url = "http://www.vrclient.example/?c=PcClientApi&a=getMD5&str=" + Uri.EscapeDataString(str);
            return HttpGet(url);
        }

        public string HttpGet(string Url)
        {
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Url);
            request.Method = "GET";
            request.ContentType = "text/html;charset=UTF-8";

            System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
            System.IO.Stream myResponseStream = response.GetResponseStream();
            System.IO.StreamReader myStreamReader = new System.IO.StreamReader(myResponseStream, System.Text.Encoding.GetEncoding("utf-8"));
            string retString = myStreamReader.ReadToEnd();
            myStreamReader.Close();
            myResponseStream.Close();

            return retString;
        }

        void comboListMouseDown(object sender, MouseEventArgs e)
        {
            foreach (var item in closeIconRects)
            {
                if (item.Value.Contains(e.Location))
                {
                    DataRow row = (cbbUser.Items[item.Key] as DataRowView).Row;
                    if (MessageBox.Show("确定要删除 " + row["u_username"] + " 的登陆信息?", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        dal.Delete(row["u_id"].ToString());
                        (cbbUser.DataSource as DataTable).Rows.Remove(row);
                    }
                    break;
                }
            }
        }

        private void cbbUser_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0) return; // no item to draw
            var combo = sender as ComboBox;
            if ((e.State & DrawItemState.Selected) != 0)
            {
                var br1 = new SolidBrush(Color.LightSkyBlue);
                var rec = new Rectangle(0, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                e.Graphics.FillRectangle(br1, rec);
            }
            else
            {
                var br1 = new SolidBrush(Color.White);
                e.Graphics.FillRectangle(br1, e.Bounds);
            }
            var close = Properties.Resources.close;
            var rec1 = new Rectangle(e.Bounds.Width - 14, e.Bounds.Y + 4, 10, 10);
            closeIconRects[e.Index] = rec1;
            if (close != null && (e.State & DrawItemState.Selected) != 0)
            {
                e.Graphics.DrawImage(close, rec1);
            }
            var text = ((DataRowView)combo.Items[e.Index])[combo.DisplayMember].ToString();
            var rec2 = new Rectangle(2, rec1.Y, rec1.X - 6,
                ((e.Bounds.Height) - (e.Bounds.Height - (int)e.Graphics.MeasureString(text, e.Font).Height) / 2));
            e.Graphics.DrawString(text, e.Font, Brushes.Black, rec2, StringFormat.GenericDefault);
        }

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
        /// 设计器支持所需的初始化方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginFrm));
            this.c_Panel1 = new CSFunction.UControl.C_Panel();
            this.c_Button1 = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.c_Panel2 = new CSFunction.UControl.C_Panel();
            this.lbMsg = new System.Windows.Forms.Label();
            this.cbbUser = new System.Windows.Forms.ComboBox();
            this.ckbAuto = new System.Windows.Forms.CheckBox();
            this.ckbSave = new System.Windows.Forms.CheckBox();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.c_Button2 = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.c_Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.c_Panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_Panel1
            // 
            this.c_Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(64)))), ((int)(((byte)(89)))));
            this.c_Panel1.Controls.Add(this.c_Button1);
            this.c_Panel1.Controls.Add(this.pictureBox1);
            this.c_Panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.c_Panel1.Location = new System.Drawing.Point(0, 0);
            this.c_Panel1.Margin = new System.Windows.Forms.Padding(0);
            this.c_Panel1.Name = "c_Panel1";
            this.c_Panel1.Size = new System.Drawing.Size(376, 88);
            this.c_Panel1.TabIndex = 10;
            // 
            // c_Button1
            // 
            this.c_Button1.canSelect = false;
            this.c_Button1.dPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button1.dPic")));
            this.c_Button1.Location = new System.Drawing.Point(333, 0);
            this.c_Button1.mPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button1.mPic")));
            this.c_Button1.Name = "c_Button1";
            this.c_Button1.selected = false;
            this.c_Button1.Size = new System.Drawing.Size(37, 26);
            this.c_Button1.sPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button1.sPic")));
            this.c_Button1.TabIndex = 7;
            this.c_Button1.Text = "c_Button1";
            this.c_Button1.UseVisualStyleBackColor = true;
            this.c_Button1.Click += new System.EventHandler(this.c_Button1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(335, 88);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            // 
            // c_Panel2
            // 
            this.c_Panel2.Controls.Add(this.lbMsg);
            this.c_Panel2.Controls.Add(this.cbbUser);
            this.c_Panel2.Controls.Add(this.ckbAuto);
            this.c_Panel2.Controls.Add(this.ckbSave);
            this.c_Panel2.Controls.Add(this.linkLabel2);
            this.c_Panel2.Controls.Add(this.linkLabel1);
            this.c_Panel2.Controls.Add(this.txtPwd);
            this.c_Panel2.Controls.Add(this.label2);
            this.c_Panel2.Controls.Add(this.label1);
            this.c_Panel2.Controls.Add(this.c_Button2);
            this.c_Panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_Panel2.Location = new System.Drawing.Point(0, 88);
            this.c_Panel2.Margin = new System.Windows.Forms.Padding(0);
            this.c_Panel2.Name = "c_Panel2";
            this.c_Panel2.Size = new System.Drawing.Size(376, 202);
            this.c_Panel2.TabIndex = 26;
            // 
            // lbMsg
            // 
            this.lbMsg.AutoSize = true;
            this.lbMsg.ForeColor = System.Drawing.Color.Red;
            this.lbMsg.Location = new System.Drawing.Point(66, 151);
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.Size = new System.Drawing.Size(0, 12);
            this.lbMsg.TabIndex = 35;
            // 
            // cbbUser
            // 
            this.cbbUser.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbbUser.FormattingEnabled = true;
            this.cbbUser.ItemHeight = 18;
            this.cbbUser.Location = new System.Drawing.Point(68, 27);
            this.cbbUser.Name = "cbbUser";
            this.cbbUser.Size = new System.Drawing.Size(221, 24);
            this.cbbUser.TabIndex = 26;
            this.cbbUser.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbbUser_DrawItem);
            this.cbbUser.SelectedIndexChanged += new System.EventHandler(this.cbbUser_SelectedIndexChanged);
            // 
            // ckbAuto
            // 
            this.ckbAuto.AutoSize = true;
            this.ckbAuto.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckbAuto.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ckbAuto.Location = new System.Drawing.Point(217, 104);
            this.ckbAuto.Name = "ckbAuto";
            this.ckbAuto.Size = new System.Drawing.Size(75, 21);
            this.ckbAuto.TabIndex = 29;
            this.ckbAuto.Text = "自动登陆";
            this.ckbAuto.UseVisualStyleBackColor = true;
            this.ckbAuto.CheckedChanged += new System.EventHandler(this.ckbAuto_CheckedChanged);
            // 
            // ckbSave
            // 
            this.ckbSave.AutoSize = true;
            this.ckbSave.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckbSave.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ckbSave.Location = new System.Drawing.Point(68, 104);
            this.ckbSave.Name = "ckbSave";
            this.ckbSave.Size = new System.Drawing.Size(75, 21);
            this.ckbSave.TabIndex = 28;
            this.ckbSave.Text = "记住密码";
            this.ckbSave.UseVisualStyleBackColor = true;
            this.ckbSave.CheckedChanged += new System.EventHandler(this.ckbSave_CheckedChanged);
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linkLabel2.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel2.LinkColor = System.Drawing.Color.SteelBlue;
            this.linkLabel2.Location = new System.Drawing.Point(295, 71);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(56, 17);
            this.linkLabel2.TabIndex = 32;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "找回密码";
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel1.LinkColor = System.Drawing.Color.SteelBlue;
            this.linkLabel1.Location = new System.Drawing.Point(295, 30);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(56, 17);
            this.linkLabel1.TabIndex = 31;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "注册用户";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new System.Drawing.Point(68, 68);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new System.Drawing.Size(221, 21);
            this.txtPwd.TabIndex = 27;
            this.txtPwd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPwd_KeyDown);
            this.txtPwd.Enter += new System.EventHandler(this.txtPwd_Enter);
            this.txtPwd.Leave += new System.EventHandler(this.txtPwd_Leave);
            this.txtPwd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtPwd_MouseDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label2.Location = new System.Drawing.Point(24, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 17);
            this.label2.TabIndex = 34;
            this.label2.Text = "密码:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label1.Location = new System.Drawing.Point(24, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 17);
            this.label1.TabIndex = 33;
            this.label1.Text = "用户:";
            // 
            // c_Button2
            // 
            this.c_Button2.canSelect = false;
            this.c_Button2.dPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button2.dPic")));
            this.c_Button2.Location = new System.Drawing.Point(252, 140);
            this.c_Button2.mPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button2.mPic")));
            this.c_Button2.Name = "c_Button2";
            this.c_Button2.selected = false;
            this.c_Button2.Size = new System.Drawing.Size(100, 35);
            this.c_Button2.sPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button2.sPic")));
            this.c_Button2.TabIndex = 30;
            this.c_Button2.Text = "c_Button2";
            this.c_Button2.UseVisualStyleBackColor = true;
            this.c_Button2.Click += new System.EventHandler(this.c_Button2_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // LoginFrm
            // 
            this.AllowResize = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(376, 290);
            this.Controls.Add(this.c_Panel2);
            this.Controls.Add(this.c_Panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LoginFrm";
            this.Padding = new System.Windows.Forms.Padding(0);
            this.Text = "用户登陆";
            this.Load += new System.EventHandler(this.LoginFrm_Load);
            this.Shown += new System.EventHandler(this.LoginFrm_Shown);
            this.c_Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.c_Panel2.ResumeLayout(false);
            this.c_Panel2.PerformLayout();
            this.ResumeLayout(false);

        }


        #endregion


        #region Control Windows
        private C_Panel c_Panel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private V2ButtonControl c_Button1;
        private C_Panel c_Panel2;
        private System.Windows.Forms.Label lbMsg;
        private System.Windows.Forms.ComboBox cbbUser;
        private V2ButtonControl c_Button2;
        private System.Windows.Forms.CheckBox ckbAuto;
        private System.Windows.Forms.CheckBox ckbSave;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.TextBox txtPwd;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        #endregion
    }
}
