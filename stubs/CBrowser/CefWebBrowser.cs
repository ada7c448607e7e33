// Stand-in for the CEF browser view (the engine control that CSFunction.UBrowser.BsCtl wraps).
// The real engine renders pages with Chromium; this one fetches the page (http through the
// default proxy, i.e. http_proxy under Mono; file paths and file: addresses from disk, without
// their query), shows its address, its text and its links. Clicking a link navigates:
// BeforeBrowse sees every navigation (and may cancel it, e.g. for a non-http link such as
// upload://), a target="_blank" link raises BeforePopup, and an http reply sent as an
// attachment (or not text) raises BeforeDownload instead of being shown.
// Events are raised on a worker thread, as the engine does.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace CBrowser
{
    public class CefUrlEventArgs : EventArgs
    {
        public CefUrlEventArgs(string url) { Url = url; }
        public string Url { get; private set; }
        public bool Cancel { get; set; }
    }

    public class CefLoadingStateEventArgs : EventArgs
    {
        public CefLoadingStateEventArgs(bool isLoading) { IsLoading = isLoading; }
        public bool IsLoading { get; private set; }
    }

    public class CefWebBrowser : Control
    {
        private readonly TextBox address = new TextBox { Dock = DockStyle.Top, ReadOnly = true };
        private readonly RichTextBox page = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };
        private readonly FlowLayoutPanel links = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 60, AutoScroll = true };

        public event EventHandler<CefLoadingStateEventArgs> LoadingStateChange;
        public event EventHandler<CefUrlEventArgs> BeforeBrowse;
        public event EventHandler<CefUrlEventArgs> BeforePopup;
        public event EventHandler<CefUrlEventArgs> BeforeDownload;

        public string StartUrl { get; set; }
        public string Address { get; private set; }
        public string PageText { get { return page.Text; } }

        public CefWebBrowser()
        {
            Controls.Add(page);
            Controls.Add(links);
            Controls.Add(address);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // the first page loads once the host has hooked its events
            if (StartUrl != null) BeginInvoke(new Action(() => LoadUrl(StartUrl)));
        }

        public void LoadUrl(string url)
        {
            new Thread(() => Navigate(url)) { IsBackground = true }.Start();
        }

        private void Navigate(string url)
        {
            var browse = new CefUrlEventArgs(url);
            if (BeforeBrowse != null) BeforeBrowse(this, browse);
            if (browse.Cancel) return;
            if (LoadingStateChange != null) LoadingStateChange(this, new CefLoadingStateEventArgs(true));
            string text, html = "";
            try
            {
                if (!url.Contains("://") || url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                {
                    // a page on disk: its query (e.g. a tour's ?k=) is for the page, not the file name
                    string file = url.Split('?')[0];
                    html = File.ReadAllText(file.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(file).LocalPath : file, Encoding.UTF8);
                }
                else
                {
                    WebRequest request = WebRequest.Create(url);
                    using (WebResponse response = request.GetResponse())
                    {
                        string disposition = response.Headers["Content-Disposition"] ?? "";
                        string type = response.ContentType ?? "";
                        if (disposition.StartsWith("attachment") || (type.Length > 0 && !type.StartsWith("text/")))
                        {
                            if (BeforeDownload != null) BeforeDownload(this, new CefUrlEventArgs(url));
                            if (LoadingStateChange != null) LoadingStateChange(this, new CefLoadingStateEventArgs(false));
                            return;
                        }
                        using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                            html = reader.ReadToEnd();
                    }
                }
                text = Regex.Replace(html, "<(script|style)[^>]*>.*?</\\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                text = Regex.Replace(text, "<br\\s*/?>|</(p|div|li|tr|h\\d|title)>", "\r\n", RegexOptions.IgnoreCase);
                text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
            }
            catch (Exception e)
            {
                text = "无法打开页面: " + e.Message;
            }
            Uri baseUri;
            Uri.TryCreate(url, UriKind.Absolute, out baseUri);
            try { BeginInvoke(new Action(() => ShowPage(url, text, html, baseUri))); }
            catch (InvalidOperationException) { } // closed meanwhile
            if (LoadingStateChange != null) LoadingStateChange(this, new CefLoadingStateEventArgs(false));
        }

        private void ShowPage(string url, string text, string html, Uri baseUri)
        {
            Address = url;
            address.Text = url;
            page.Text = text.Trim();
            links.Controls.Clear();
            foreach (Match m in Regex.Matches(html, "<a\\s([^>]*)>(.*?)</a>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                Match href = Regex.Match(m.Groups[1].Value, "href\\s*=\\s*[\"']([^\"']*)[\"']");
                if (!href.Success) continue;
                Uri target;
                string link = Uri.TryCreate(baseUri, WebUtility.HtmlDecode(href.Groups[1].Value), out target) ? target.OriginalString : href.Groups[1].Value;
                bool popup = Regex.IsMatch(m.Groups[1].Value, "target\\s*=\\s*[\"']_blank[\"']");
                var label = new LinkLabel { Text = WebUtility.HtmlDecode(Regex.Replace(m.Groups[2].Value, "<[^>]*>", "")), AutoSize = true };
                label.LinkClicked += (s, e) => Follow(link, popup);
                links.Controls.Add(label);
            }
        }

        /// <summary>
        /// What a click on a link of the page does.
        /// </summary>
        public void Follow(string url, bool popup)
        {
            if (popup)
            {
                var args = new CefUrlEventArgs(url);
                if (BeforePopup != null) BeforePopup(this, args);
                if (args.Cancel) return;
            }
            LoadUrl(url);
        }
    }
}
