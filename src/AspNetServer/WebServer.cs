/*
 * Serves files over HTTP on the loopback address. Start opens the HttpListener and runs a
 * background thread that accepts requests and hands each one to the thread pool, where answer maps
 * the path through the SimpleHost and writes the file bytes. Stop closes the listener, which makes
 * the pending GetContext throw and ends the accept loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace AspNetServer
{
    /// <summary>
    /// 本地 Web 服务：在 127.0.0.1:port 上提供宿主目录下的文件
    /// </summary>
    public class WebServer
    {
        /// <summary>
        /// Extensions are matched case-insensitively, so ".PNG" also gives image/png; an extension
        /// not in the table falls back to application/octet-stream.
        /// </summary>
        private static readonly Dictionary<string, string> types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".html", "text/html; charset=utf-8" }, { ".htm", "text/html; charset=utf-8" }, { ".js", "application/javascript" },
            { ".css", "text/css" }, { ".xml", "text/xml" }, { ".json", "application/json" }, { ".txt", "text/plain; charset=utf-8" },
            { ".png", "image/png" }, { ".jpg", "image/jpeg" }, { ".jpeg", "image/jpeg" }, { ".gif", "image/gif" },
            { ".mp3", "audio/mpeg" }, { ".mp4", "video/mp4" }, { ".swf", "application/x-shockwave-flash" },
        };

        private SimpleHost host;
        private HttpListener listener = new HttpListener();

        public WebServer(SimpleHost host, int port, string dir)
        {
            this.host = host;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContext blocks until a request arrives; once the listener is closed it
                    // throws and the thread returns.
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    // context is declared inside the loop, so each queued callback captures its
                    // own request.
                    ThreadPool.QueueUserWorkItem(c => answer(context));
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                // The path is percent-decoded before mapping, so "/a%20b.png" looks up "a b.png".
                // A null mapping or a missing file gives 404.
                string file = host.MapPath(Uri.UnescapeDataString(context.Request.Url.AbsolutePath));
                if (file == null || !File.Exists(file))
                {
                    response.StatusCode = 404;
                    return;
                }
                string type;
                response.ContentType = types.TryGetValue(Path.GetExtension(file), out type) ? type : "application/octet-stream";
                byte[] data = File.ReadAllBytes(file);
                response.ContentLength64 = data.Length;
                response.OutputStream.Write(data, 0, data.Length);
            }
            catch (Exception) { }
            finally
            {
                // Closing in finally sends the response, including a bare 404 status; a failure
                // while closing is ignored.
                try { response.Close(); } catch (Exception) { }
            }
        }
    }
}
