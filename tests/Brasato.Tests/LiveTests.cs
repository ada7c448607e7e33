/*
 * Tests the V2PanoLive window against a camera process that each test starts on a free port, and
 * against the site. Open sets the credentials, starts the camera, writes Config.ini to point at
 * it, tells the site where the MAC pages are, waits until the camera answers, and only then shows
 * the window. Assertions read private controls and call private handlers through UI, and check the
 * streamer's setting.ini. The constructor points the app and stitch paths at the test folder;
 * Dispose kills the window's processes and the camera and restores the four saved AppConfig
 * statics.
 */
using calvaLio.ChildFrm.V2Live;
using calvaLio.Contrals.V2LivePanel;
using calvaLio.VR;
using CSFunction;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace Brasato.Tests
{
    /// <summary>
    /// The live window over the camera stand-in (stubs/camera: its control port pointed at by
    /// Config.ini, its MAC pages passed on by the site) and the streamer stand-in.
    /// </summary>
    public class LiveTests : IDisposable
    {
        private Process camera;
        private int cameraPort;
        private V2PanoLive live;
        /// <summary>
        /// Field initialisers run before the constructor body changes these statics, so the
        /// originals can be restored in Dispose for later tests.
        /// </summary>
        private readonly string appFile = AppConfig.PHTH_APP_FILE, stitchExe = AppConfig.PHTH_CALLED_STITCH_EXE, user = AppConfig.USER, pass = AppConfig.PASS;

        public LiveTests()
        {
            Site.Start();
            AppConfig.initializationPath();
            AppConfig.PHTH_APP_FILE = Path.GetDirectoryName(typeof(LiveTests).Assembly.Location) + "/";
            AppConfig.PHTH_CALLED_STITCH_EXE = AppConfig.PHTH_APP_FILE + "Plugins/Stitch/";
            // Without a saved LiveSetting.ini the window uses its defaults, such as the bit rate
            // of 8000 checked later.
            File.Delete(AppConfig.PHTH_APP_DATA + "LiveSetting.ini");
        }

        public void Dispose()
        {
            if (live != null)
            {
                // The window's own kill runs before Dispose, so tests that end mid-stream leave no
                // processes behind.
                UI.Call(live, "kill");
                live.Dispose();
            }
            if (camera != null) camera.Kill();
            AppConfig.PHTH_APP_FILE = appFile;
            AppConfig.PHTH_CALLED_STITCH_EXE = stitchExe;
            AppConfig.USER = user;
            AppConfig.PASS = pass;
        }

        private void Open(string user, string pwd, string cameraArgs = "", int pages = 0)
        {
            AppConfig.USER = user;
            AppConfig.PASS = Encrypt.Get32MD5(pwd);
            // Binding to port 0 makes the system pick a free port, which is then released for the
            // camera. Another process could take it in between.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            cameraPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            camera = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Site.Root, "stubs", "camera", "link.py") + "\" --port " + cameraPort + " " + cameraArgs) { UseShellExecute = false, RedirectStandardOutput = true });
            // Both entries point at the one camera process.
            File.WriteAllText(AppConfig.PHTH_APP_FILE + "Config.ini", "[Camera]\r\n7979=127.0.0.1:" + cameraPort + "\r\n7878=127.0.0.1:" + cameraPort + "\r\n");
            // With pages at 0 the camera serves its own MAC pages. Otherwise the site sends them
            // to the given port, as in MacPageWithoutTheMacGivesAConfigError.
            Site.TestCall("/__test/camera", "{\"address\":\"127.0.0.1:" + (pages == 0 ? cameraPort : pages) + "\"}");
            // Null means the camera is not listening yet, so the window is not shown until it is.
            Assert.True(UI.WaitFor(() => Session() != null));
            live = new V2PanoLive();
            live.Show();
        }

        /// <summary>
        /// Another device's connection to the camera: its answer to START_SESSION.
        /// </summary>
        private string Session(TcpClient keep = null)
        {
            try
            {
                // With keep, the caller's connection is used and left open, so the session stays
                // held. Otherwise a short-lived connection is opened and closed.
                var c = keep ?? new TcpClient("127.0.0.1", cameraPort);
                var s = new StreamWriter(c.GetStream()) { AutoFlush = true, NewLine = "\n" };
                s.WriteLine("START_SESSION");
                // Tests expect "OK" when the camera is free and "ERR busy" while the window holds
                // it.
                string reply = new StreamReader(c.GetStream()).ReadLine();
                if (keep == null) c.Close();
                return reply;
            }
            catch (SocketException) { return null; }
        }

        private static JToken Room(string user, string pwd)
        {
            // The password goes to the site as its MD5, the same form Open puts in AppConfig.PASS.
            string who = "&user=" + user + "&pass=" + Encrypt.Get32MD5(pwd);
            using (var wc = new WebClient { Encoding = System.Text.Encoding.UTF8 })
            {
                // Registering first means getLiveInfo returns a room, whose results carry
                // stream_address and qrcode.
                wc.DownloadString("http://www.vrclient.example/?c=liveApi&a=register&confirm=1" + who);
                return JObject.Parse(wc.DownloadString("http://www.vrclient.example/?c=liveApi&a=getLiveInfo" + who))["results"];
            }
        }

        /// <summary>
        /// Runs act on the next open form of the given type (a modal dialog) from a timer.
        /// </summary>
        private static Timer OnDialog<T>(Action<T> act, string type = null) where T : Form
        {
            // type allows matching by class name, for forms such as MessageBoxForm that are
            // handled only as Form. The timer is returned so callers can stop it when the dialog
            // may never appear.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == (type ?? typeof(T).Name) && f.Visible) { timer.Stop(); act((T)f); return; }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Read again on each use, so it follows whichever window live refers to.
        /// </summary>
        private V2LivePanelView view { get { return UI.Field<V2LivePanelView>(live, "v2LivePanelView1"); } }

        private string label(string name) { return UI.Field<Label>(live, name).Text; }

        private static string Ini(string section, string key)
        {
            // Reads the streamer's setting.ini in the stitch folder, giving "" if the key is
            // missing.
            return calvaLio.Tools.INITool.ReadIniData(AppConfig.PHTH_CALLED_STITCH_EXE + "setting.ini", section, key, "");
        }

        private bool Streaming()
        {
            // Streaming is ready once the stream button is visible and the status timer is
            // running.
            return UI.WaitFor(() => view.buttonStream.Visible && UI.Field<Timer>(live, "timerUpdateButtonStatus").Enabled, 20);
        }

        private IntPtr handle { get { return (IntPtr)live.GetType().GetProperty("handle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(live); } }

        private static Process[] Streamers() { return Process.GetProcessesByName("BRASATO_STREAMER"); }

        [Fact]
        public void LiveButtonAsksFirstThenOpensTheLiveWindow()
        {
            // The port is released at once, so nothing listens on it and the camera connection
            // fails.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int closed = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            File.WriteAllText(AppConfig.PHTH_APP_FILE + "Config.ini", "[Camera]\r\n7979=127.0.0.1:" + closed + "\r\n7878=127.0.0.1:" + closed + "\r\n");
            var v2 = new calvaLio.ChildFrm.V2Frm();
            bool opened = false;
            // Answers the failure message, then confirms V2LiveMsg, then closes the live window as
            // soon as it shows.
            Timer box = OnDialog<Form>(f => f.DialogResult = DialogResult.OK, "MessageBoxForm");
            OnDialog<V2LiveMsg>(f => UI.Call(f, "buttonOK_Click", null, EventArgs.Empty));
            OnDialog<V2PanoLive>(f => { opened = true; UI.Call(f, "kill"); f.Close(); });
            UI.Call(v2, "v2Button_live_UserControlButtonClicked", null, EventArgs.Empty);
            // Stopped here because the message box may never appear.
            box.Stop();
            Assert.True(opened);
            Assert.Equal(calvaLio.ChildFrm.V2Frm.file_type.live, v2.input_file);
        }

        [Fact]
        public void OpenConnectsTheCameraWithDefaultSettings()
        {
            Open("demo", "demo123");
            Assert.True(Streaming(), view.ConnectErrorInfo);
            // While the window holds the camera, a second session is refused.
            Assert.Equal("ERR busy", Session());
            Assert.Equal("8000", V2LiveParameters.GetBitRate());
            Assert.StartsWith("录制空间剩余：", label("labelStoreSpace"));
        }

        [Fact]
        public void BusyCameraOffersReinitAndReinitConnects()
        {
            Open("demo", "demo123");
            // Holding this session keeps the camera busy while a new window tries to start.
            var other = new TcpClient("127.0.0.1", cameraPort);
            Assert.Equal("OK", Session(other));
            live.Close();
            live.Dispose();
            live = new V2PanoLive();
            live.Show();
            Assert.True(UI.WaitFor(() => view.buttonReinit.Visible));
            Assert.Equal("相机初始化失败", view.ConnectErrorStatus);
            // Releasing the session lets the reinit button connect.
            other.Close();
            view.buttonReinit.PerformClick();
            Assert.True(Streaming());
        }

        [Fact]
        public void MacPageWithoutTheMacGivesAConfigError()
        {
            // Answers every request with a body of "error", so the MAC page has no MAC in it.
            var pages = new TcpListener(IPAddress.Loopback, 0);
            pages.Start();
            new System.Threading.Thread(() =>
            {
                try
                {
                    while (true)
                        using (TcpClient c = pages.AcceptTcpClient())
                        {
                            c.GetStream().Read(new byte[4096], 0, 4096);
                            byte[] reply = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 5\r\n\r\nerror");
                            c.GetStream().Write(reply, 0, reply.Length);
                        }
                }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
            try
            {
                // the message boxes that follow are answered, their texts kept
                var shown = new List<string>();
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f.GetType().Name == "MessageBoxForm" && f.Visible) { shown.Add((string)f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f)); f.DialogResult = DialogResult.OK; return; }
                };
                timer.Start();
                Open("demo", "demo123", "", ((IPEndPoint)pages.LocalEndpoint).Port);
                Assert.True(UI.WaitFor(() => shown.Contains("载入配置文件出错."), 20), string.Join("|", shown));
                // the start goes on, and may ask again, until its thread ends
                var start = (System.Threading.Thread)live.GetType().GetProperty("ThreadStartLive", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(live);
                Assert.True(UI.WaitFor(() => !start.IsAlive, 20), string.Join("|", shown));
                timer.Stop();
            }
            finally { pages.Stop(); }
        }

        [Fact]
        public void OfflineLensIsNamed()
        {
            // The camera is started with a lens option, and the window reports lens 3 as
            // unreachable.
            Open("demo", "demo123", "--lens 1101");
            Assert.True(UI.WaitFor(() => view.ConnectErrorStatus == "相机连接失败"));
            Assert.StartsWith("3号 相机无法成功连接", view.ConnectErrorInfo);
            Assert.Equal(Color.Red, view.CameraS3.BackColor);
            Assert.Equal(Color.LimeGreen, view.CameraS4.BackColor);
            // With a lens down, streaming is not offered.
            Assert.False(view.buttonStream.Visible);
        }

        [Fact]
        public void StreamerStartsWithTheRoomsAddressAndTheCamerasConfig()
        {
            JToken room = Room("demo", "demo123");
            Open("demo", "demo123");
            Assert.True(Streaming());
            // The streamer gets the room's address, the full resolution and the recording folder
            // with '/' separators.
            Assert.Equal((string)room["stream_address"], Ini("network", "address"));
            Assert.Equal("@Size(3840 1920)", Ini("encoder", "res"));
            Assert.Equal(V2LiveParameters.GetLocalPathSave().Replace("\\", "/"), Ini("Video_Save", "save_path"));
            // config.dat names the camera's template video.
            Assert.Contains("TemplatesV2/001a2b3c4d5e/001a2b3c4d5e.mp4", File.ReadAllText(AppConfig.PHTH_CALLED_STITCH_EXE + "config.dat"));
            // Exactly one streamer process runs for the window.
            Assert.Single(Streamers());
            Assert.True(UI.Field<LinkLabel>(live, "linkLabelShare").Visible);
        }

        [Fact]
        public void StartAndStopPushRecordTheStream()
        {
            JToken room = Room("demo", "demo123");
            // The recording folder is emptied, so exactly one file appears once the stream starts.
            foreach (string f in Directory.GetFiles(V2LiveParameters.GetLocalPathSave())) File.Delete(f);
            Open("demo", "demo123");
            Assert.True(Streaming());
            view.buttonStream.PerformClick();
            Assert.True(UI.WaitFor(() => view.buttonStop.Visible && !view.buttonStream.Visible));
            string[] records = null;
            Assert.True(UI.WaitFor(() => (records = Directory.GetFiles(V2LiveParameters.GetLocalPathSave())).Length == 1 && new FileInfo(records[0]).Length > 0));
            // The recording contains the room's stream address, so it is the pushed stream.
            Assert.Contains((string)room["stream_address"], File.ReadAllText(records[0]));
            view.buttonStop.PerformClick();
            Assert.True(UI.WaitFor(() => view.buttonStream.Visible));
            // After stopping, the file size stays the same over a pause, so recording has ended.
            System.Threading.Thread.Sleep(500);
            long size = new FileInfo(records[0]).Length;
            UI.WaitFor(() => false, 2);
            Assert.Equal(size, new FileInfo(records[0]).Length);
        }

        [Fact]
        public void UnregisteredAccountIsOfferedTheRegistrationPage()
        {
            Open("tester", "test456");
            Assert.True(Streaming());
            // An unregistered account gets no share link.
            Assert.False(UI.Field<LinkLabel>(live, "linkLabelShare").Visible);
            string url = null;
            // Saying Yes to the prompt opens the registration page, whose url is captured and then
            // closed.
            var shown = UI.Answer(DialogResult.Yes);
            OnDialog<calvaLio.NewBrowserFrm>(f => { url = UI.Field<string>(f, "url"); f.Close(); });
            view.buttonStream.PerformClick();
            Assert.Equal(AppConfig.API_LIVE_REGISTER + "&user=tester&pass=" + Encrypt.Get32MD5("test456"), url);
            Assert.Contains("Yes", shown);
            // Streaming does not start, so the stream button stays.
            Assert.True(view.buttonStream.Visible);
        }

        [Fact]
        public void SetupRestartsTheStreamerWithTheUsersStreamer()
        {
            Open("demo", "demo123");
            Assert.True(Streaming());
            // Its pid is kept to show that the streamer is replaced, not just added to.
            int first = Streamers()[0].Id;
            OnDialog<V2LiveSetup>(f =>
            {
                UI.Field<ComboBox>(f, "comboBoxResolution").SelectedItem = "1920*960";
                UI.Field<CheckBox>(f, "checkBoxUserStreamer").Checked = true;
                UI.Field<TextBox>(f, "textBoxAddress").Text = "rtmp://127.0.0.1/mine";
                UI.Call(f, "buttonOK_Click", null, EventArgs.Empty);
            });
            view.buttonSetup.PerformClick();
            // One streamer with a new pid and a non-zero handle means the restart finished.
            Assert.True(UI.WaitFor(() => Streamers().Length == 1 && Streamers()[0].Id != first && handle != IntPtr.Zero));
            Assert.Equal("rtmp://127.0.0.1/mine", Ini("network", "address"));
            Assert.Equal("@Size(1920 960)", Ini("encoder", "res"));
        }

        [Fact]
        public void ShareShowsTheRoomsLink()
        {
            JToken room = Room("demo", "demo123");
            Open("demo", "demo123");
            Assert.True(Streaming());
            string link = null;
            OnDialog<V2Share>(f => { link = UI.Field<TextBox>(f, "textBoxShareLink").Text; f.Close(); });
            // The handler is called with null arguments; only the dialog it opens is checked.
            UI.Call(live, "linkLabelShare_LinkClicked", null, null);
            Assert.Equal((string)room["qrcode"], link);
        }

        [Fact]
        public void HistoryOpensTheRecordingFolder()
        {
            // an Explorer that notes what it was asked to show
            string bin = Path.Combine(Path.GetTempPath(), "explorer-asked"), asked = Path.Combine(bin, "asked.txt");
            Directory.CreateDirectory(bin);
            File.Delete(asked);
            File.WriteAllText(Path.Combine(bin, "Explorer.exe"), "#!/bin/sh\nprintf '%s' \"$*\" > '" + asked + "'\n");
            Process.Start("chmod", "+x " + Path.Combine(bin, "Explorer.exe")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                live = new V2PanoLive();
                bool failed = false;
                // Any message box counts as failure.
                Timer box = OnDialog<Form>(f => { failed = true; f.Close(); }, "MessageBoxForm");
                UI.Call(live, "linkLabelHistoryLive_LinkClicked", null, null);
                box.Stop();
                Assert.False(failed);
                Assert.True(UI.WaitFor(() => File.Exists(asked) && File.ReadAllText(asked).Length > 0));
                Assert.Equal("/e," + V2LiveParameters.GetLocalPathSave(), File.ReadAllText(asked));
            }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
        }

        [Fact]
        public void StatusShowsTheSettingsAndAStoppedStreamerClosesTheWindow()
        {
            Open("demo", "demo123");
            Assert.True(Streaming());
            // The live time label counts up to two seconds.
            Assert.True(UI.WaitFor(() => label("labelLiveTime") == "直播时间：00:00:02"));
            Assert.Equal("码率：8000", label("labelBitRate"));
            Assert.Equal("帧率：30", label("labelFrameRate"));
            Assert.Equal("分辨率：3840*1920", label("labelResolution"));
            Assert.EndsWith("K/s", label("labelUploadTolerate"));
            var shown = UI.Answer(DialogResult.OK);
            // Killing the streamers makes the window show a message, close itself and free the
            // camera.
            foreach (Process p in Streamers()) p.Kill();
            Assert.True(UI.WaitFor(() => live.IsDisposed));
            Assert.Contains("OK", shown);
            Assert.True(UI.WaitFor(() => Session() == "OK"));
        }

        [Fact]
        public void CloseStopsTheStreamerAndFreesTheCamera()
        {
            Open("demo", "demo123");
            Assert.True(Streaming());
            var shown = UI.Answer(DialogResult.OK);
            // Closing asks for confirmation, disposes the window at once, stops the streamer and
            // frees the camera.
            UI.Call(live, "btnClose_Click", null, null);
            Assert.Contains("OK", shown);
            Assert.True(live.IsDisposed);
            Assert.True(UI.WaitFor(() => Streamers().Length == 0 && Session() == "OK"));
        }
    }
}
