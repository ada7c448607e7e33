/*
 * Sends a form-encoded POST on a background thread and reports the outcome through events.
 * OnLoaded fires synchronously before the thread starts. Then either OnRequestData fires with the
 * response text as sender, or OnPostException fires with the exception as sender. Those two are
 * raised on the worker thread, so handlers that touch controls need to marshal to the UI thread.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace CSFunction.NetConnect
{
    /// <summary>
    /// 异步 HTTP POST：OnRequestData 的 sender 为返回文本
    /// </summary>
    public class HttpPost
    {
        public event EventHandler OnRequestData;
        public event EventHandler OnPostException;
        public event EventHandler OnLoaded;

        public void PostParam(string url, string param)
        {
            if (OnLoaded != null) OnLoaded(this, EventArgs.Empty);
            Thread thread = new Thread(() =>
            {
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";
                    // param is sent as given, UTF-8 encoded. ContentLength is the byte count, so
                    // "a=中" is 5 bytes, not 3 characters.
                    byte[] data = Encoding.UTF8.GetBytes(param);
                    request.ContentLength = data.Length;
                    using (Stream stream = request.GetRequestStream())
                        stream.Write(data, 0, data.Length);
                    string text;
                    using (WebResponse response = request.GetResponse())
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                        text = reader.ReadToEnd();
                    if (OnRequestData != null) OnRequestData(text, EventArgs.Empty);
                }
                catch (Exception ex)
                {
                    // Any failure from creating the request to reading the reply ends here,
                    // including the WebException that GetResponse throws for error status codes.
                    if (OnPostException != null) OnPostException(ex, EventArgs.Empty);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
