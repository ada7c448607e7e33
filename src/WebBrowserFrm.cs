/*
 * Hosts a browser control in a borderless form. The control loads the constructor's URL when the
 * form loads, and its events are turned into new windows, downloads, uploads or a loading strip.
 * Every event handler posts its work to the synchronization context captured in the constructor,
 * so the form must be constructed on the UI thread. F11 toggles full screen and Escape leaves it.
 * Entering full screen hides the taskbar window and widens the work area to the whole primary
 * screen, keeping the old work area in rectScreen so leaving can restore it.
 */
using CSFunction.UBrowser;
using System;
using System.Windows.Forms;
using calvaLio.VR;
using calvaLio.Model;

namespace calvaLio
{
    public partial class WebBrowserFrm : Form
    {
        /// <summary>
        /// Created in the Load handler, so reLoadUrl and LoadNewUrl need the form to have loaded
        /// first.
        /// </summary>
        private BsCtl bs;
        private string url;
        private string FastLogin;
        private readonly System.Threading.SynchronizationContext _pUIThread;

        #region 双击全屏模式

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int ShowWindow(int hwnd, int nCmdShow);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int SystemParametersInfo(int uAction, int uParam, ref System.Drawing.Rectangle lpvParam, int fuWinIni);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// rectScreen is filled with the work area on entering full screen and written back on
        /// leaving; it stays Empty until the first entry.
        /// </summary>
        bool m_IsFullScreen = false;
        System.Drawing.Rectangle rectScreen = System.Drawing.Rectangle.Empty;

        public const int SW_SHOW = 5;
        public const int SW_HIDE = 0;
        public const int SPIF_UPDATEINIFILE = 0x01;
        public const int SPI_SETWORKAREA = 47;
        public const int SPI_GETWORKAREA = 48;

        private void fullScreen()
        {
            // The assignment flips the flag and then tests its new value, so a false flag becomes
            // true and takes the entering branch.
            if (m_IsFullScreen = !m_IsFullScreen)
            {
                this.SuspendLayout();
                // On entry the work area is widened before maximizing, so the maximized form also
                // covers the taskbar strip; on exit the window state is restored first and the
                // work area last.
                SetFormFullScreen(m_IsFullScreen);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                this.Activate();
                this.ResumeLayout(false);
            }
            else
            {
                this.SuspendLayout();
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                SetFormFullScreen(m_IsFullScreen);
                this.Activate();
                this.ResumeLayout(false);
            }
        }

        /// <summary>
        /// 设置全屏播放
        /// </summary>
        /// <param name="fullscreen">是否全屏</param>
        public bool SetFormFullScreen(bool fullscreen)
        {
            int hDeskTop = 0;

            // 获取Sheel窗口句柄，Find hwd for shell
            hDeskTop = FindWindow("Shell_TrayWnd", null);
            // If the taskbar window is not found, nothing changes and false is returned; the
            // callers ignore the result, so the border and window state still change.
            if (hDeskTop == 0)
                return false;
            if (fullscreen)
            {
                ShowWindow(hDeskTop, SW_HIDE);
                // Saves the current work area before it is overwritten, so a later
                // SetFormFullScreen(false) can restore it.
                SystemParametersInfo(SPI_GETWORKAREA, 0, ref rectScreen, SPIF_UPDATEINIFILE);
                System.Drawing.Rectangle newRect = Screen.PrimaryScreen.Bounds;

                SystemParametersInfo(SPI_SETWORKAREA, 0, ref newRect, SPIF_UPDATEINIFILE);
            }
            else
            {
                ShowWindow(hDeskTop, SW_SHOW);
                SystemParametersInfo(SPI_SETWORKAREA, 0, ref rectScreen, SPIF_UPDATEINIFILE);
            }
            return true;
        }

        /// <summary>
        /// ESC 退出全屏 F11 切换全屏
        /// </summary>
        private void WebBrowserFrm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F11)
            {
                fullScreen();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Escape only acts in full screen; otherwise it is left unhandled. KeyPreview is
                // on, so the form sees keys before its child controls do.
                if (m_IsFullScreen)
                {
                    e.Handled = true;
                    // Clears the flag directly rather than calling fullScreen, which would toggle
                    // it back on.
                    m_IsFullScreen = false;
                    // 全屏还原
                    this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                    // 显示sheel
                    SetFormFullScreen(false);
                }
            }
        }

        private void c_Panel1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            fullScreen();
        }
        #endregion

        #region dll
        public void reLoadUrl()
        {
            bs.LoadUrl(url);
        }

        public void LoadNewUrl(string _url)
        {
            bs.LoadUrl(_url);
        }
        #endregion

        public WebBrowserFrm(string _url)
        {
            InitializeComponent();
            url = _url;
            _pUIThread = System.Threading.SynchronizationContext.Current;
        }

        private void WebBrowserFrm_Load(object sender, EventArgs e)
        {
            bs = new BsCtl(this, url);
            bs.OnShowNewForm += OnShowNewForm;
            bs.OnDownQJ += bs_OnDownQJ;
            bs.OnLoadingStateChanged += bs_OnLoadingStateChanged;

        }

        /// <summary>
        /// 截获下载全景
        /// </summary>
        void bs_OnDownQJ(object sender, EventArgs e)
        {
            // The control passes the target address as the sender's string form.
            _pUIThread.Post(new System.Threading.SendOrPostCallback(c =>
            {
                string msg = sender.ToString();
                if (msg.StartsWith("upload://"))
                {
                    upload(msg);
                }
                else
                {
                    // Usernames containing either listed substring only get a message and no
                    // download.
                    if (Loginer.user.username.Contains("测试") || Loginer.user.username.Contains("test"))
                    {
                        MessageBox.Show("测试账号暂时不提供下载。");
                    }
                    else
                    {
                        DownQJ.Down(msg);
                    }
                }
            }), null);
        }


        /// <summary>
        /// Created on first upload and then reused; its owner is the MainFrm instance and it gets
        /// the first target, while later calls pass their own target to uploadClick.
        /// </summary>
        FormUpload formUpload;

        void upload(string msg)
        {
            if (V2Upload.Check())
            {
                msg = msg.Replace("upload://", "");

                if (formUpload == null)
                    formUpload = new FormUpload(MainFrm.getInstance(), msg);

                if (formUpload.isUploading)
                {
                    MessageBox.Show("任务正在上传中.");  
                    // Hide followed by Show brings the running upload window forward without
                    // starting anything new.
                    formUpload.Hide();
                    formUpload.Show();
                }
                else
                {
                    OpenFileDialog dlg = new OpenFileDialog();
                    dlg.Multiselect = true;
                    string[] fileNames;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        fileNames = dlg.FileNames;
                    }
                    else
                    {
                        // Cancelling the dialog returns before the upload form's lists are
                        // touched.
                        return;
                    }

                    // names matches fileNames index for index but keeps only the file name, e.g.
                    // "C:\a\b.jpg" gives "b.jpg".
                    string[] names = new string[fileNames.Length];

                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        names[i] = System.IO.Path.GetFileName(fileNames[i]);
                    }

                    formUpload.listForName = names;
                    formUpload.listForPath = fileNames;

                    formUpload.Hide();
                    formUpload.Show();

                    if (formUpload.isUploading)
                    {
                        MessageBox.Show("任务正在上传中.");
                    }
                    else
                    {
                        // Restarts from the first file and refreshes the form before calling
                        // uploadClick with the target.
                        formUpload.nowIndex = 0;
                        formUpload.refForm();
                        formUpload.uploadClick(msg, "0", false);
                    }
                }
            }
        }

        void bs_OnLoadingStateChanged(object sender, EventArgs e)
        {
            _pUIThread.Post(new System.Threading.SendOrPostCallback(c =>
            {
                // The sender is a boxed bool: true while loading shows the strip, false hides it.
                pnlLoading.Visible = (bool)sender;
                
                // 如果载入完毕， 检查是否执行 快速登录
                if (!(bool)sender)
                {
                    // Once loading finishes, a pending FastLogin address is opened once in a new
                    // window and then cleared, so later loads do not reopen it.
                    if (!string.IsNullOrEmpty(FastLogin)) OnShowNewForm(FastLogin, EventArgs.Empty);
                    FastLogin = null;
                }
            }), null);
        }




        public void OnShowNewForm(object sender, EventArgs e)
        {
            _pUIThread.Post(new System.Threading.SendOrPostCallback(c =>
            {
                string msg = sender.ToString();
                // Each call opens its own independent window.
                NewBrowserFrm n = new NewBrowserFrm(msg);
                n.Show();
            }),null);
        }

        private void c_Panel1_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the form's size equal to the panel's.
            this.Size = c_Panel1.Size;
        }

    }
}
