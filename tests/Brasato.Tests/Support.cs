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
                string dir = Path.GetDirectoryName(typeof(Site).Assembly.Location);
                while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        public static int Port { get; private set; }

        public static void Start()
        {
            if (process != null) return;
            // Mono's X11 driver may paint a double-buffered control whose window has just gone
            // (XplatUIX11.BlitFromOffscreen throws); without a handler Mono then ends every
            // message loop and disposes all forms. Any other exception still reaches the test.
            System.Windows.Forms.Application.ThreadException += (s, e) =>
            {
                if (!e.Exception.StackTrace.Contains("XplatUIX11.BlitFromOffscreen"))
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.Exception).Throw();
            };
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

    /// <summary>
    /// Test helpers for forms: private controls and handlers, pumping messages, answering modal boxes.
    /// </summary>
    public static class UI
    {
        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>
        /// Pumps messages until the condition holds or the time is up; returns the condition.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            bool met;
            // the last answer is returned: a condition may change what it checks (a camera session)
            while (!(met = condition()) && DateTime.Now < end)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return met;
        }

        /// <summary>
        /// Answers the next message box (from any thread) with the given result; the texts it
        /// showed (buttons, caption, message) are collected in the returned list.
        /// </summary>
        public static System.Collections.Generic.List<string> Answer(System.Windows.Forms.DialogResult result)
        {
            var seen = new System.Collections.Generic.List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms)
                {
                    if (f.GetType().Name != "MessageBoxForm") continue;
                    foreach (System.Windows.Forms.Control c in f.Controls) seen.Add(c.Text);
                    seen.Add(f.Text);
                    seen.Add((string)f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f));
                    f.DialogResult = result;
                    timer.Stop();
                    return;
                }
            };
            timer.Start();
            return seen;
        }
    }
}
