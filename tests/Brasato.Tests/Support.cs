using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brasato.Tests
{
    /// <summary>
    /// Test helpers: the site stand-in (stubs/site) on a free local port, reached through the
    /// default proxy as the program reaches it through http_proxy.
    /// </summary>
    public static class Site
    {
        private static Process process;

        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        public static int Port { get; private set; }

        public static void Start()
        {
            if (process != null) return;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            process = Process.Start(new ProcessStartInfo("python3",
                "\"" + Path.Combine(Root, "stubs", "site", "site.py") + "\" --port " + Port + " --data \"" + Path.Combine(Root, "stubs", "site", "data") + "\"")
            { UseShellExecute = false, RedirectStandardError = true });
            process.ErrorDataReceived += (s, e) => { };
            process.BeginErrorReadLine();
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { process.Kill(); } catch { } };
            var proxy = new WebProxy("http://127.0.0.1:" + Port);
            WebRequest.DefaultWebProxy = proxy;
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", Port)) return; }
                catch (SocketException) { System.Threading.Thread.Sleep(100); }
            }
        }

        /// <summary>
        /// POSTs JSON to one of the stand-in's /__test/ calls.
        /// </summary>
        public static string TestCall(string path, string json)
        {
            Start();
            using (var wc = new WebClient())
            {
                wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                return wc.UploadString("http://127.0.0.1:" + Port + path, json);
            }
        }
    }
}
