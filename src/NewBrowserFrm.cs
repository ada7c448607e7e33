/*
 * Window hosting a BsCtl browser for one url, with a loading label at the bottom. Both browser
 * events are posted to the SynchronizationContext captured in the constructor. A loading-state
 * change shows or hides the label, and a new-window request opens another NewBrowserFrm for the
 * given url. reLoadUrl loads the stored url again; LoadNewUrl navigates without changing it.
 */
using CSFunction.UBrowser;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace calvaLio
{
    /// <summary>
    /// 新窗口中打开网页：全景展示、设计页、网页弹出的窗口
    /// </summary>
    public class NewBrowserFrm : Form
    {
        private BsCtl bs;
        private string url;
        private Label lbLoading;
        private readonly SynchronizationContext _pUIThread;

        public NewBrowserFrm(string _url)
        {
            url = _url;
            // Captured at construction, so the form has to be created on the UI thread for Post to
            // run the handlers there.
            _pUIThread = SynchronizationContext.Current;
            Text = "Brasato";
            Size = new Size(1100, 720);
            StartPosition = FormStartPosition.CenterScreen;
            Font = new Font("微软雅黑", 9F);
            lbLoading = new Label { Dock = DockStyle.Bottom, Height = 25, Text = "数据加载中...", TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.DimGray };
            Controls.Add(lbLoading);
            bs = new BsCtl(this, url);
            bs.OnLoadingStateChanged += (s, e) => _pUIThread.Post(c => lbLoading.Visible = (bool)s, null);
            bs.OnShowNewForm += (s, e) => _pUIThread.Post(c => new NewBrowserFrm(s.ToString()).Show(), null);
        }

        public void reLoadUrl()
        {
            bs.LoadUrl(url);
        }

        public void LoadNewUrl(string _url)
        {
            bs.LoadUrl(_url);
        }
    }
}
