using CSFunction.UControl;
using System;
using System.Drawing;
using System.Windows.Forms;
using calvaLio.VR;

namespace calvaLio
{
    /// <summary>
    /// 主窗体：登录后打开，顶部为导航，下方显示各功能窗体
    /// </summary>
    public class MainFrm : C_Form
    {
        private static MainFrm instance;

        private Panel plTop;
        private FlowLayoutPanel plNav;
        private Label lbUser;
        private Panel plContent;
        private Form current;
        private FormMain formMain;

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
            plTop.Controls.Add(lbUser);
            Controls.Add(plContent);
            Controls.Add(plTop);

            addNav("退出登录", (s, e) => logout());

            if (Loginer.user != null) lbUser.Text = Loginer.user.username + "  ";
            Program.mainFrmResult = false;
            Move += (s, e) => placeChild();
            Resize += (s, e) => placeChild();
            FormClosed += (s, e) => instance = null;
        }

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
            Program.mainFrmResult = true;
            Close();
        }
    }
}
