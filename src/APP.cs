/*
 * Starts a local ASP.NET host and web server over the parent of the working directory, then shows
 * its start page in a Chromium-embedded browser window. loginProgram sets up the CEF runtime, then
 * loops: startServer picks a port and copies the running executable into the site's bin folder
 * before hosting, and the browser form opens the page named in info.txt. The fields dir, LOCALHOST
 * and server carry state from startServer to the loop.
 */
using AspNetServer;
using System;
using CSFunction.UBrowser;
using CBrowser;
using CSFunction;
using System.Windows.Forms;
using calvaLio.VR;
using System.IO;
using System.Reflection;
using System.Web.Hosting;
using Newtonsoft.Json;
using System.Net;
using System.Net.NetworkInformation;

namespace calvaLio
{
    class APP
    {

        private static String dir = "";
        public String LOCALHOST = "";
        private void startServer(String[] args)
        {
            OperatingSystem osInfo = System.Environment.OSVersion;
            // Only OS major version 6 passes; any other version shows a message and returns before
            // server is set.
            if (osInfo.Version.Major !=6)
            {
                MessageBox.Show("不支持 XP 系统的离线浏览.");
                return;
            }
            dir = Directory.GetCurrentDirectory();
            int port;
            // A numeric first argument is used as given; otherwise scanning starts at 4567 and
            // steps past each listening port, e.g. 4567 and 4568 taken gives 4569.
            if (args.Length == 0 || !int.TryParse(args[0], out port))
            {
                port  = 4567;
                while (PortInUse(port))
                {
                    port++;
                }
            }
            this.LOCALHOST = "http://127.0.0.1:" + port + "/";
            try
            {
                // Drops the last path segment, e.g. C:\app\bin becomes C:\app; with no backslash
                // LastIndexOf gives -1, Substring throws and startup stops.
                dir = dir.Substring(0, dir.LastIndexOf("\\"));
            }
            catch (Exception)
            {
                MessageBox.Show("获取当前路径失败.");
                return;
            }
            // The executable must be in bin before CreateApplicationHost, which loads SimpleHost
            // into the new domain from there.
            InitHostFile(dir);
            SimpleHost host = (SimpleHost)ApplicationHost.CreateApplicationHost(typeof(AspNetServer.SimpleHost), "/", dir);
            Console.WriteLine("dir " + dir);
            host.Config("/", dir);
            this.server = new WebServer(host, port, dir);
            this.server.Start();
        }


        private void InitHostFile(String dir)
        {
            String webDir = dir + "\\bin";
            if (!Directory.Exists(webDir))
                Directory.CreateDirectory(webDir);
            String sourceFile = Assembly.GetExecutingAssembly().Location;
            Console.WriteLine("source " + sourceFile);
            String destFile = webDir + "/" + Assembly.GetExecutingAssembly().GetName().Name + ".exe";
            // File.Copy without overwrite throws on an existing destination, so the old copy is
            // removed first.
            if (File.Exists(destFile))
                File.Delete(destFile);
            File.Copy(sourceFile, destFile);
        }

        /// <summary>
        /// Checks only active TCP listeners, not other connections on the port.
        /// </summary>
        public bool PortInUse(int port)
        {
            bool inUse = false;

            IPGlobalProperties ipProperties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] ipEndPoints = ipProperties.GetActiveTcpListeners();

            foreach (IPEndPoint endPoint in ipEndPoints)
            {
                if (endPoint.Port == port)
                {
                    inUse = true;
                    break;
                }
            }

            return inUse;
        }


        private void loginProgram(String[] args)
        {
            CefRuntime.Load();
            BsApp app = new BsApp();
            CefMainArgs mainArgs = new CefMainArgs(new string[] { });
            // In a CEF subprocess ExecuteProcess returns its exit code after doing its work; -1
            // means this is the browser process, which continues.
            int exitCode = CefRuntime.ExecuteProcess(mainArgs, app, IntPtr.Zero);
            if (exitCode != -1) return;
            var settings = new CefSettings()
            {
                SingleProcess = false,
                MultiThreadedMessageLoop = true,
                LogSeverity = CefLogSeverity.Disable,
                Locale = "zh-CN"
            };
            CefRuntime.Initialize(mainArgs, settings, app, IntPtr.Zero);
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            do
            {
                this.startServer(args);
                // startServer has shown why it started no server
                if (this.server == null) break;
                // info.txt in the site root holds the start page path, appended to the base URL.
                String index = this.LOCALHOST + FileHelper.fileGetContent(dir + "\\info.txt");

                System.Windows.Forms.Application.Run(new NewBrowserFrm(index));
            } while (mainFrmResult);
            // Stops the last server started, before CEF shuts down.
            if (server != null) server.Stop();
            CefRuntime.Shutdown();
        }
        /// <summary>
        /// Read after each browser form closes; true repeats server startup and reopens the
        /// browser.
        /// </summary>
        public bool mainFrmResult;
        public WebServer server;
    }
}
