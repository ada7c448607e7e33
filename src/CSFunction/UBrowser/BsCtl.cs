using CBrowser;
using System;
using System.Windows.Forms;

namespace CSFunction.UBrowser
{
    /// <summary>
    /// 浏览器控件：在窗体中打开网页，转发新窗口、下载全景（含 upload:// 等非 http 链接）与加载状态
    /// </summary>
    public class BsCtl
    {
        private CefWebBrowser browser;

        /// <summary>
        /// 页面要求打开新窗口，sender 为网址
        /// </summary>
        public event EventHandler OnShowNewForm;
        /// <summary>
        /// 页面要求下载全景，sender 为地址
        /// </summary>
        public event EventHandler OnDownQJ;
        /// <summary>
        /// 加载状态，sender 为 bool：true 表示加载中
        /// </summary>
        public event EventHandler OnLoadingStateChanged;

        public BsCtl(Form form, string url)
        {
            browser = new CefWebBrowser();
            browser.StartUrl = url;
            browser.Dock = DockStyle.Fill;
            // sender is the boxed bool from e.IsLoading.
            browser.LoadingStateChange += (s, e) => { if (OnLoadingStateChanged != null) OnLoadingStateChanged(e.IsLoading, EventArgs.Empty); };
            browser.BeforePopup += (s, e) =>
            {
                // Popups never open a browser window. The URL goes to OnShowNewForm instead.
                e.Cancel = true;
                if (OnShowNewForm != null) OnShowNewForm(e.Url, EventArgs.Empty);
            };
            browser.BeforeBrowse += (s, e) =>
            {
                Uri uri;
                if (!Uri.TryCreate(e.Url, UriKind.Absolute, out uri) || uri.IsFile || uri.Scheme.StartsWith("http")) return;
                e.Cancel = true;
                if (OnDownQJ != null) OnDownQJ(e.Url, EventArgs.Empty);
            };
            // Ordinary downloads are reported through the same OnDownQJ event.
            browser.BeforeDownload += (s, e) => { if (OnDownQJ != null) OnDownQJ(e.Url, EventArgs.Empty); };
            form.Controls.Add(browser);
        }

        public void LoadUrl(string url)
        {
            browser.LoadUrl(url);
        }
    }
}
