/*
 * Main window after login, with a bar of navigation buttons and the user name above a content
 * panel. Only one child form is current at a time. Child forms are separate, owned, borderless
 * windows, and placeChild sets their screen bounds to the panel's area on every move and resize.
 * The constructor starts a local web server on a free loopback port and publishes its address in
 * AppConfig.LOCALHOST; closing the window stops it. Program.mainFrmResult ends true only when the
 * user logs out.
 */
using AspNetServer;
using CSFunction;
using CSFunction.UControl;
using calvaLio.VR;
using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace calvaLio
{
    /// <summary>
    /// 主窗体：登录后打开，顶部为导航，下方显示各功能窗体
    /// </summary>
    public partial class MainFrm : C_Form
    {
        /// <summary>
        /// Set by the constructor and cleared on close, so getInstance returns null before the
        /// first window exists and after it closes.
        /// </summary>
        private static MainFrm instance;

        private Panel plTop;
        private FlowLayoutPanel plNav;
        private Label lbUser;
        private Panel plContent;
        /// <summary>
        /// The child form currently placed over plContent; showChild hides the previous one when it
        /// switches.
        /// </summary>
        private Form current;
        private FormMain formMain;
        private IndexFrm indexFrm;
        private TempFrm tempFrm;
        private WebServer server;

        public static MainFrm getInstance()
        {
            return instance;
        }

        public MainFrm()
        {
            instance = this;
            Text = "Brasato";
            Size = new Size(1200, 760);
            StartPosition = FormStartPosition.CenterScreen;
            Font = new Font("微软雅黑", 9F);

            plTop = new Panel { Dock = DockStyle.Top, Height = 48, BackColor = Color.FromArgb(40, 44, 52) };
            plNav = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(8, 10, 0, 0) };
            lbUser = new Label { Dock = DockStyle.Right, Width = 200, ForeColor = Color.White, TextAlign = ContentAlignment.MiddleRight };
            plContent = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
            plTop.Controls.Add(plNav);
            // lbUser is added after plNav, so the right-docked label is laid out first and plNav
            // fills what remains of the bar.
            plTop.Controls.Add(lbUser);
            Controls.Add(plContent);
            // Added last, so plTop is docked first and the Fill panel takes the space below it.
            Controls.Add(plTop);

            indexFrm = new IndexFrm(this);
            tempFrm = new TempFrm();
            // With false, showOrHideCameraForm shows indexFrm, the local panorama list.
            addNav("本地全景", (s, e) => showOrHideCameraForm(false));
            addNav("临时全景", (s, e) => { tempFrm.reLoadData(); showChild(tempFrm); });
            addV2Nav();
            addNav("退出登录", (s, e) => logout());
            // The first child is placed only after the window is on screen, because placeChild
            // maps plContent to screen coordinates.
            Shown += (s, e) => showChild(indexFrm);
            startServer();
            FormClosed += (s, e) => { server.Stop(); indexFrm.Dispose(); tempFrm.Dispose(); };

            if (Loginer.user != null) lbUser.Text = Loginer.user.username + "  ";
            // Starts false; only logout sets it to true before closing.
            Program.mainFrmResult = false;
            Move += (s, e) => placeChild();
            Resize += (s, e) => placeChild();
            FormClosed += (s, e) => instance = null;
        }

        /// <summary>
        /// V2相机的导航（MainFrm.V2.cs）
        /// </summary>
        partial void addV2Nav();

        private Button addNav(string text, EventHandler click)
        {
            Button btn = new Button { Text = text, AutoSize = true, ForeColor = Color.White, FlatStyle = FlatStyle.Flat };
            btn.FlatAppearance.BorderSize = 0;
            btn.Click += click;
            plNav.Controls.Add(btn);
            return btn;
        }

        /// <summary>
        /// 在内容区显示功能窗体（为本窗体所拥有，以便其通过 Owner 回调）
        /// </summary>
        private void showChild(Form frm)
        {
            if (current != null && current != frm && !current.IsDisposed) current.Hide();
            current = frm;
            // A form this window already owns has been shown before and only needs to be made
            // visible again. A new one is made borderless, kept out of the taskbar and shown as
            // owned, so it stays above this window and can reach it through Owner.
            if (frm.Owner != this)
            {
                frm.FormBorderStyle = FormBorderStyle.None;
                frm.ShowInTaskbar = false;
                frm.StartPosition = FormStartPosition.Manual;
                frm.Show(this);
            }
            frm.Visible = true;
            placeChild();
        }

        private void placeChild()
        {
            // Nothing is placed while minimized, or when no live child exists.
            if (current == null || current.IsDisposed || WindowState == FormWindowState.Minimized) return;
            current.Bounds = plContent.RectangleToScreen(plContent.ClientRectangle);
        }

        /// <summary>
        /// 相机窗体与本地全景（IndexFrm）之间切换
        /// </summary>
        public void showOrHideCameraForm(bool isOpen)
        {
            if (isOpen)
            {
                if (formMain == null) formMain = new FormMain(this);
                showChild(formMain);
            }
            else showChild(indexFrm);
        }

        /// <summary>
        /// 本地服务：SysApi.docPath 下的文件经 AppConfig.LOCALHOST 提供（本地全景在 Data/SVRQJ/，同 APP.startServer）
        /// </summary>
        private void startServer()
        {
            // Binding port 0 makes the system choose a free loopback port, which is read and then
            // released for the web server to use.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            SimpleHost host = new SimpleHost();
            host.Config("/", SysApi.docPath);
            server = new WebServer(host, port, SysApi.docPath);
            server.Start();
            // Set only after the server has started, so the address points to a listening port.
            AppConfig.LOCALHOST = "http://127.0.0.1:" + port + "/";
        }

        /// <summary>
        /// 打开全景展示页
        /// </summary>
        public void doShow(string path)
        {
            new NewBrowserFrm(path).Show();
        }

        /// <summary>
        /// 打开全景设计页
        /// </summary>
        public void doDesign(string url)
        {
            new NewBrowserFrm(url).Show();
        }

        public void openUrl(string url)
        {
            new NewBrowserFrm(url).Show();
        }

        /// <summary>
        /// 退出登录，回到登录窗体
        /// </summary>
        private void logout()
        {
            // Set before Close, so the value is already true when the FormClosed handlers run.
            Program.mainFrmResult = true;
            Close();
        }
    }
}
