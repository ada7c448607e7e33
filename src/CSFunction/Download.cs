/*
 * Downloads one URL to a local path asynchronously through WebClient and raises
 * DownloadFileCompleted with this object as sender, so handlers can read url and path. The
 * WebClient is disposed inside its own completion handler. e.Error and e.Cancelled carry the
 * outcome.
 */
using System;
using System.ComponentModel;
using System.Net;

namespace CSFunction
{
    /// <summary>
    /// 后台下载一个文件；完成（或失败）时引发 DownloadFileCompleted
    /// </summary>
    public class Download
    {
        public string url { get; private set; }
        public string path { get; private set; }

        public event AsyncCompletedEventHandler DownloadFileCompleted;

        public Download(string url, string path)
        {
            this.url = url;
            this.path = path;
        }

        public void Start()
        {
            WebClient wc = new WebClient();
            wc.DownloadFileCompleted += (s, e) =>
            {
                wc.Dispose();
                if (DownloadFileCompleted != null) DownloadFileCompleted(this, e);
            };
            wc.DownloadFileAsync(new Uri(url), path);
        }
    }
}
