/*
 * Runs a live panoramic streaming window that connects to a multi-lens camera, starts an external
 * streamer program and embeds that program's window inside the form. Load reads the saved live
 * parameters, creates the presenter and starts a worker thread that connects to the camera. On
 * success, a second worker sets up the camera and calls StartLivePresetting. That method fetches
 * the stream address, writes config.dat and setting.ini, launches the streamer on one thread, and
 * on another waits for its window and reparents it into appContainerLiveWindow. After embedding, a
 * one-second timer refreshes the status labels and watches that the streamer is still alive. Start
 * and stop clicks post window messages to the shared handle, and closing goes through
 * ThreadEscape, which ends the threads, the streamer processes and the camera session.
 */
namespace calvaLio.ChildFrm.V2Live
{
    #region using directives
    using System;
    using System.IO;
    using System.Text;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.Drawing.Imaging;
    using System.Diagnostics;

    using CSFunction;
    using Newtonsoft.Json;

    using calvaLio.VR;
    using calvaLio.Model;
    using calvaLio.DAL;
    using calvaLio.Contrals;
    using calvaLio.Contrals.V2LivePanel;

    using CSFunction.UControl;

    using Newtonsoft.Json.Linq;

    
    #endregion

    public partial class V2PanoLive : CSFunction.UControl.C_Form
    {
        
        /// <summary>
        /// InitializeComponent must run first because the handlers and controls it creates are used
        /// by everything after it.
        /// </summary>
        public V2PanoLive()//构造函数
        {
            InitializeComponent();
            InitializeUserSetting();
        }

        /// <summary>
        /// Only creates the two threads; neither is started here. Load starts
        /// ThreadCameraOperation, and the close button or the timer starts ThreadEscape. A Thread
        /// object can be started only once, which is why OnClickReinit builds a new
        /// ThreadCameraOperation before restarting it, while ThreadEscape is created only here.
        /// </summary>
        private void InitializeUserSetting()
        {
            ThreadCameraOperation = new Thread(new ThreadStart(CameraOperationCallbcak));
            ThreadEscape = new Thread(new ThreadStart(ThreadEscapeCallback));
        }

        /// <summary>
        /// Parameterless delegate used to pass lambdas to Invoke, so worker threads can update
        /// controls on the UI thread.
        /// </summary>
        private delegate void InvokeHandler();

        #region 全局变量
        /// <summary>
        /// 使用的是否是新硬件版相机
        /// </summary>
        private bool IsNewPort { get; set; }

        /// <summary>
        /// 启动直播状态
        /// </summary>
        private bool start_live { get; set; }

        /// <summary>
        /// 用户推流地址
        /// </summary>
        private string URL_STREAMER { get; set; }

        /// <summary>
        /// 后台验证地址
        /// </summary>
        private string URL_KEYGEN { get; set; }

        /// <summary>
        /// 后台唯一标识
        /// </summary>
        private string URL_STREAMID { get; set; }

        /// <summary>
        /// 取得URL-QRCode
        /// </summary>
        private string URL_QRCODE { get; set; }

        /// <summary>
        /// 相机MAC地址
        /// </summary>
        private string mac = null;

        /// <summary>
        /// 直播时长
        /// </summary>
        private int LiveTime = 0;

        /// <summary>
        /// 直播界面嵌入窗口句柄
        /// </summary>
        private IntPtr handle { get; set; }

        /// <summary>
        /// 网页共享接口，用于用户分享直播链接
        /// </summary>
        private V2LiveWebAPI LiveWedParam = new V2LiveWebAPI();

        /// <summary>
        /// 相机对象
        /// </summary>
        V2CameraInitialize Camera { get; set; }

        /// <summary>
        /// 相机初始化等待线程锁
        /// </summary>
        private object CameraStartLock = new object();

        /// <summary>
        /// 函数回调线程
        /// </summary>
        Thread ThreadStartLive { get; set; }//用于直播相应动作
        /// <summary>
        /// Checked and aborted by StartLive and kill, but never assigned in this class.
        /// </summary>
        Thread ThreadStopLive { get; set; }//用于停止直播相应操作
        Thread ThreadCameraOperation { get; set; }//用于相机操作
        /// <summary>
        /// Runs ThreadEscapeCallback to tear down the live session while the form closes.
        /// </summary>
        Thread ThreadEscape { get; set; }
        /// <summary>
        /// Runs ThreadContainWindowCallback, which waits for the streamer window and embeds it.
        /// While it is alive, isRunning reports the live session as running.
        /// </summary>
        Thread ThreadContainWindow { get; set; }
        /// <summary>
        /// Runs ThreadCallProcessCallback. It is started with the archive path as its argument, so
        /// it uses the parameterized thread start.
        /// </summary>
        private Thread ThreadCallProcess;

        /// <summary>
        /// 网速显示
        /// </summary>
        private V2NetworkStatus NetworkStatus = new V2NetworkStatus();
        
        /// <summary>
        /// 直播操作界面
        /// </summary>
        private V2LivePanelPresenter presenter { get; set; }

        /// <summary>
        /// CPU性能监视器
        /// </summary>
        PerformanceCounter cpuCounter;
        
        /// <summary>
        /// 内存使用情况
        /// </summary>
        PerformanceCounter ramCounter;
        
        /// <summary>
        /// 网络监控
        /// </summary>
        private static PerformanceCounter networkMonitor;

        /// <summary>
        /// 直播参数记录
        /// </summary>
        V2LiveParameters Parameters = new V2LiveParameters();
        
        /// <summary>
        /// 直播参数设置界面
        /// </summary>
        V2LiveSetup LiveSetup = new V2LiveSetup();
        
        /// <summary>
        /// 直播界面嵌入窗口样式类名
        /// </summary>
        string WindowClass = "CombinePicture";
        
        /// <summary>
        /// 直播界面嵌入窗口样式名
        /// </summary>
        string WindowName = "CombinePicture";
        
        /// <summary>
        /// 推流程序名
        /// </summary>
        string StreamerProcessName = "BRASATO_STREAMER";//串流处理器

        /// <summary>
        /// 当前路径
        /// </summary>
        string CurrentPath = AppConfig.PHTH_CALLED_STITCH_EXE;

        /// <summary>
        /// 相机1RTSP流地址
        /// </summary>
        string CameraRTSP1 = "rtsp://192.168.16.2/live";

        /// <summary>
        /// 相机2RTSP流地址
        /// </summary>
        string CameraRTSP2 = "rtsp://192.168.16.3/live";

        /// <summary>
        /// 相机3RTSP流地址
        /// </summary>
        string CameraRTSP3 = "rtsp://192.168.16.4/live";

        /// <summary>
        /// 相机4RTSP流地址
        /// </summary>
        string CameraRTSP4 = "rtsp://192.168.16.5/live";

        /// <summary>
        /// 配置文件
        /// </summary>
        string ConfigFile = "config.dat";
        
        /// <summary>
        /// ini设置文件'
        /// </summary>
        string SetttingFile = "setting.ini";

        /// <summary>
        /// 相机初始化重试次数
        /// </summary>
        private int ReconnectTimes = 3;

        /// <summary>
        /// 注册事件状态
        /// </summary>
        bool register_event { get; set; }

        /// <summary>
        /// 监控推流程序状态
        /// </summary>
        bool check_streamer_running { get; set; }
        #endregion
        
        #region UI事件
        /// <summary>
        /// Runs once when the form loads. The order matters: the presenter must exist before
        /// ThreadCameraOperation starts, because the failure callbacks queued by that thread call
        /// into it.
        /// </summary>
        private void V2PanoLive_Load(object sender, EventArgs e)
        {
            ///初始化直播参数
            if (!Parameters.GetAllParametersFromLocalFile())
            {
                // When the local parameter file cannot be read, the defaults are also saved, so
                // the next load finds a readable file.
                Parameters.SetDefaultParameters();
                Parameters.SaveToLocalFile();
            }
            // Any failure while reading the disk or its free space is swallowed, and the storage
            // label keeps its designer text.
            try
            {
                //设置窗口存储
                SetStoreSpace();
            }
            catch { }
            // The presenter wraps the live panel view. From here on, the connect hints, error
            // texts and button handlers are set through it.
            presenter = new V2LivePanelPresenter(v2LivePanelView1, new V2LivePanelModel());

            presenter.setConnectHint("连接中.");
            presenter.reflashView();

            this.pictureBoxWaitingFlag.Hide();
            // A zero handle tells StartLivePresetting that no streamer window is embedded yet, so
            // it launches the streamer.
            this.handle = IntPtr.Zero;
            this.register_event = false;
            // Lets the timer check whether the streamer is running. The flag is cleared after the
            // first time the streamer is found missing.
            this.check_streamer_running = true;
            //初始化相机操作
            ThreadCameraOperation.Start();
        }
        /// <summary>
        /// Writes setting.ini in the streamer folder. It must run after GetLiveParameter, because
        /// the network address is built from URL_STREAMER followed by URL_KEYGEN. Sending is
        /// written as disabled and saving as enabled.
        /// </summary>
        private void SetIniFile()
        {
            //设置INI文件
            V2iniFileOperation.INIWriteValue(CurrentPath + SetttingFile, "network", "address", URL_STREAMER + URL_KEYGEN);

            //设置音频格式
            V2iniFileOperation.INIWriteValue(CurrentPath + SetttingFile, "audio", "format", Parameters.aduio_format);

            //设置采样率
            V2iniFileOperation.INIWriteValue(CurrentPath + SetttingFile, "audio", "sample_rate", Parameters.aduio_samplesrate);

            //设置比特率
            V2iniFileOperation.INIWriteValue(CurrentPath + SetttingFile, "audio", "bitrate", Parameters.aduio_bitrate);

            //设置生成的virtual 360 video 分辨率
            string[] resolution = Parameters.resolution.Split('*');
            // The resolution is stored as "width*height" and rewritten in the INI size form. For
            // example, "3840*1920" becomes "@Size(3840 1920)". A value without '*' makes resolution[1]
            // throw.
            V2iniFileOperation.INIWriteValue(CurrentPath + SetttingFile, "encoder", "res", "@Size(" + resolution[0] + " " + resolution[1] + ")");

            //设置生成的virtual 360 video 帧率
            V2iniFileOperation.INIWriteValue(CurrentPath + SetttingFile, "encoder", "fps", Parameters.frame_rate);

            //设置生成的virtual 360 video 码率
            V2iniFileOperation.INIWriteValue(CurrentPath + SetttingFile, "encoder", "bitrate", Parameters.bit_rate);

            //关闭发送
            V2iniFileOperation.INIWriteValue(CurrentPath + SetttingFile, "Video_Send", "send_enabled", "false");

            //设置存储
            string poSavePath = AppConfig.PHTH_APP_DATA + AppConfig.PHTH_LOCAL_LIVE_SAVE;
            // The save path is written with forward slashes, for example a path with backslashes
            // between folders becomes the same path with '/' between them.
            V2iniFileOperation.INIWriteValue(CurrentPath + SetttingFile, "Video_Save", "save_path", poSavePath.Replace("\\", "/"));
            V2iniFileOperation.INIWriteValue(CurrentPath + SetttingFile, "Video_Save", "save_enabled", "true");
        }
        /// <summary>
        /// 1.向后台申请获得URL
        /// </summary>
        private void GetLiveParameter()
        {
            // A custom address is used when either the saved check value is the string "true" or
            // the setup dialog's flag is set. A non-empty key is appended after a slash, so
            // address "A" with key "K" gives "A/K".
            if (Parameters.user_streamer_check == "true" || LiveSetup.UseUserStreamer)
            {
                if (Parameters.stream_keygen != "")
                {
                    URL_STREAMER = Parameters.stream_address + "/" + Parameters.stream_keygen;
                }
                else
                {
                    URL_STREAMER = Parameters.stream_address;
                }
            }
            else
            {
                // Without a custom address, the address comes from the web API. The value "ERROR"
                // from there is what OnStremClick tests before it starts a stream.
                URL_STREAMER = LiveWedParam.GetStreamAddress();
            }
            //去除空格和回车
            URL_STREAMER = URL_STREAMER.Replace(" ", "").Replace("\n", "");
            
            // The stream id and QR code are always taken from the web API, even when a custom
            // stream address is used.
            URL_STREAMID = LiveWedParam.GetStreamid();
            URL_QRCODE = LiveWedParam.GetQrcode();
            // Logs both the API address and the address actually in use, which differ when a
            // custom address is configured.
            Console.WriteLine("Now Our Stream Address:" + LiveWedParam.GetStreamAddress().ToString());
            Console.WriteLine("Now UserDefine Stream Address:" + URL_STREAMER.ToString());
            Console.WriteLine("Now Stream ID:" + URL_STREAMID.ToString());
            Console.WriteLine("Now Stream qrCode:" + URL_QRCODE.ToString());
        }
        /// <summary>
        /// Aborts each worker thread that is still alive and kills every process with the
        /// streamer's name. ThreadEscape is not in the list, and that matters: ThreadEscapeCallback
        /// calls this method from that very thread.
        /// </summary>
        private void kill()
        {
            if (ThreadStartLive != null && ThreadStartLive.IsAlive)
            {
                ThreadStartLive.Abort();
            }

            if (ThreadStopLive != null && ThreadStopLive.IsAlive)
            {
                ThreadStopLive.Abort();
            }
            if (ThreadCameraOperation != null && ThreadCameraOperation.IsAlive)
            {
                ThreadCameraOperation.Abort();
            }
            if (ThreadCallProcess != null && ThreadCallProcess.IsAlive)
            {
                ThreadCallProcess.Abort();
            }
            if (ThreadContainWindow != null && ThreadContainWindow.IsAlive)
            {
                ThreadContainWindow.Abort();
            }
            // GetProcessesByName returns an empty array when nothing matches, so the loop simply
            // does nothing.
            Process[] proc = Process.GetProcessesByName(StreamerProcessName);
            if (proc != null && proc.Length > 0)
            {
                foreach (Process p in proc)
                    p.Kill();
            }
        }
        #endregion
        

        #region 设置参数
        /// <summary>
        /// Sends a synchronous GET and reads the whole body as UTF-8. Any exception shows a message
        /// box about the camera MAC lookup, which is what both callers use it for, and returns "".
        /// Callers treat "" as no reply.
        /// </summary>
        public string HttpGet(string Url)//Http 下载
        {
           
            try
            {
                System.Net.HttpWebRequest request =
                (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Url);
                request.Method = "GET";
                request.ContentType = "text/html;charset=UTF-8";
                System.Net.HttpWebResponse response =
                (System.Net.HttpWebResponse)request.GetResponse();
                Stream myResponseStream = response.GetResponseStream();
                StreamReader myStreamReader = new StreamReader(myResponseStream,
                Encoding.GetEncoding("utf-8"));
                string retString = myStreamReader.ReadToEnd();
                myStreamReader.Close();
                myResponseStream.Close();

                return retString;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.StackTrace + "\r\n试图获取相机mac地址失败");
                return "";
            }
        }
        /// <summary>
        /// Gets the MAC on new-port hardware from a plain-text reply that is split on single
        /// spaces.
        /// </summary>
        private string GetCameraMacV2()
        {
            string resString = "";
            string reply = "";
            reply = this.HttpGet("http://192.168.16.1:8091/cgi-bin/GetMac.cgi");
            string[] tmp_split = reply.Split(' ');
            int i = 0;
            // i is incremented before the test, so after the break it points one past the matching
            // token. The MAC is taken to be the word that follows the first word containing
            // "Point". A reply without such a word, or with nothing after it, gives no MAC (""),
            // as a failed request does.
            foreach (string s in tmp_split)
            {
                i++;
                if (s.Contains("Point"))
                    break;
            }
            if (i >= tmp_split.Length) return "";
            // For the reply "Access Point aa:bb:cc:dd:ee:ff", the loop stops with i at 2, so the
            // token is "aa:bb:cc:dd:ee:ff", and it becomes "aabbccddeeff" after the colons are
            // removed and the text is lowercased.
            resString = tmp_split[i];
            System.Console.WriteLine("current mac is" + resString);
            resString = GetRealMac(resString);
            resString = resString.ToLower();
            System.Console.WriteLine("after mac is" + resString);
            return resString;
        }
        /// <summary>
        /// Gets the MAC on old-port hardware from the "wan_mac" field of a JSON reply. A failed
        /// request returns "", while a reply that does not parse returns the literal "false".
        /// </summary>
        private string GetCameraMac()
        {
            string resString = "";
            string reply = "";
            reply = this.HttpGet("http://192.168.16.1:8090/goform/http_getwaninfo");
            if (reply != "")
            {
                JObject jsonResult;
                try
                {
                    jsonResult = JObject.Parse(reply);

                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message);
                    // The text "false" is non-empty, so callers cannot tell it from a MAC by
                    // emptiness alone.
                    return "false";
                }
                resString = (string)jsonResult["wan_mac"];
                System.Console.WriteLine("current mac is" + resString);
                resString = GetRealMac(resString);
                resString = resString.ToLower();
                System.Console.WriteLine("after mac is" + resString);
            }
            return resString;
        }
        /// <summary>
        /// Removes only the colons, so "AA:BB:CC" becomes "AABBCC". Lowercasing is left to the
        /// callers.
        /// </summary>
        private string GetRealMac(string mac)
        {
            return mac.Replace(":", "");
        }
        /// <summary>
        /// Each call makes a fresh HTTP request to the camera, with the method chosen by IsNewPort.
        /// That flag is set by CameraOperationCallbcak, so this method must run after the camera
        /// thread has detected the port. The MAC is stored in this.mac, because the config encoding
        /// that follows uses it as well.
        /// </summary>
        private string GetTemplate()
        {
            string templatePath = "";
            if (IsNewPort)
            {
                this.mac = GetCameraMacV2();
            }
            else
            {
                this.mac = GetCameraMac();
            }
            if (this.mac != null)
            {
                templatePath = V2Template.getInstance().getTemplatePath(mac);

            }
            return templatePath;

        }
        #region
        /// <summary>
        /// Builds the config text from the four RTSP stream paths and the template path, each in
        /// quotes, plus an empty output value and empty width and height. Backslashes become '/'
        /// and each CRLF becomes ';'. The result looks like
        /// path="…";path="…";path="…";path="…";template="…";output="";videowidth=;videoheight=;. It
        /// is then encoded with the camera MAC and written to config.dat through V2Template.
        /// </summary>
        private void SetConfigFileV2()
        {

            string templatePath = GetTemplate();
            string proFile = CurrentPath + ConfigFile;
            // The old config.dat is deleted before the encoded file is written again.
            FileHelper.del(proFile);
            string pro4 = "path={0}\r\npath={1}\r\npath={2}\r\npath={3}\r\ntemplate={4}\r\n";
            string pro2 = "output={0}\r\nvideowidth={1}\r\nvideoheight={2}\r\n";
            pro4 = string.Format(pro4,
                "\"" + this.CameraRTSP1 + "\"",
                "\"" + this.CameraRTSP2 + "\"",
                "\"" + this.CameraRTSP3 + "\"",
                "\"" + this.CameraRTSP4 + "\"",
                "\"" + templatePath + "\"");
        
            pro2 = string.Format(pro2,
                "\"\"",
                "",
                ""
                );
            string pro_text = pro4.Replace("\\", "/").Replace("\r\n", ";") + pro2.Replace("\\", "/").Replace("\r\n", ";");


            string res = V2Template.getInstance().enCodeV2(this.mac, pro_text);

            // A null encoding result only shows a message. The null is still passed on to
            // download_encry.
            if (res == null)
            {
                MessageBox.Show("载入配置文件出错.");
            }
            V2Template.getInstance().download_encry(res, this.mac, proFile);
        }
        #endregion
        /// <summary>
        /// An older variant that writes the encoded text straight into config.dat with a
        /// StreamWriter instead of downloading it. It uses enCode instead of enCodeV2.
        /// </summary>
        private void SetConfigFile()//产生配置文件
        {

            string templatePath = GetTemplate();
            string proFile = CurrentPath + ConfigFile;
            FileHelper.del(proFile);//文件删除
            string pro4 = "path={0}\r\npath={1}\r\npath={2}\r\npath={3}\r\ntemplate={4}\r\n";
            string pro2 = "output={0}\r\nvideowidth={1}\r\nvideoheight={2}\r\n";
            pro4 = string.Format(pro4,
                "\"" + this.CameraRTSP1 + "\"",
                "\"" + this.CameraRTSP2 + "\"",
                "\"" + this.CameraRTSP3 + "\"",
                "\"" + this.CameraRTSP4 + "\"",
                "\"" + templatePath + "\"");
            pro2 = string.Format(pro2,
                "\"\"",
                "",
                ""
                );
            // FileMode.Create truncates or creates the file, so a null result writes nothing and
            // leaves config.dat empty.
            using (FileStream fs = new FileStream(proFile, FileMode.Create))
            {
                StreamWriter sw = new StreamWriter(fs);
                fs.SetLength(0);
                string pro_text = pro4.Replace("\\", "/").Replace("\r\n", ";") + pro2.Replace("\\", "/").Replace("\r\n", ";");
                string res = V2Template.getInstance().enCode(this.mac, pro_text.Replace("\r\n", ";"));
                if (res == null)
                {
                    MessageBox.Show("载入配置文件出错.");
                }
                sw.Write(res);
                sw.Close();
            }
        }
        #endregion

        #region 关闭Child_Form

        /// <summary>
        /// Teardown that runs on ThreadEscape. It posts WM_CLOSE to the embedded streamer window,
        /// aborts the workers and kills the streamer processes, stops the timer, sets the camera
        /// back to its maximum resolution mode, and ends the camera session and connection.
        /// </summary>
        private void ThreadEscapeCallback()
        {
            const uint WM_CLOSE = 0x0010;
            Win32API.PostMessage(this.handle, WM_CLOSE, 0, 0);
            kill();
            this.timerUpdateButtonStatus.Enabled = false;
            Camera.CameraSetSolution(V2CameraParameter.VIDEO_RESOLUTION_MAX);
            Camera.CameraStopSession();
            Camera.DisConnect();
        }
        #region 启动直播
        /// <summary>
        /// Camera connection worker. It is started from Load, and again by OnClickReinit on a new
        /// Thread.
        /// </summary>
        private void CameraOperationCallbcak()
        {
            bool connecting = true;
            // The running port tells the two hardware kinds apart. IsNewPort later chooses how
            // GetTemplate reads the MAC.
            int port = V2CameraInitialize.GetRunningPort();
            if (port == V2CameraInitialize.NEW_PORT)
            {
                //新硬件版的相机
                this.IsNewPort = true;
            }
            else
            {
                //老的银色版相机
                this.IsNewPort = false;
            }
            System.Threading.Thread.Sleep(10);
            // The lock serializes camera creation, so a reinit thread cannot build a second camera
            // while an earlier attempt is still inside this block.
            lock (CameraStartLock)//线程锁
            {
                this.Camera = new V2CameraInitialize(port);//相机实例化创建
                this.Camera.RegistReceiveEvent();
                // The retry counter is shared by both failure kinds. With ReconnectTimes at 3, the
                // tests compare 0, 1, 2 and 3 against 3 without giving up, and the fifth failure
                // compares 4 and ends the loop. Attempts follow one another with no delay in
                // between.
                int times = 0;
                while (connecting)
                {
                    if (this.IsHandleCreated)
                    {
                        // Invoke blocks this worker until the UI thread has shown the waiting
                        // indicator.
                        this.Invoke(new InvokeHandler(() =>
                        {
                            this.pictureBoxWaitingFlag.Show();
                            this.labelWaitingFlag.Text = "初始化相机...";
                        }));
                    }
                    switch (Camera.CheckConnect())//相机连接
                    {
                        case V2CameraInitialize.Result.CameraIsAllSuccessful:
                            {
                                if (this.IsHandleCreated)
                                {
                                    // The UI reset is queued with BeginInvoke while this worker
                                    // goes on into StartLive. Without a window handle the loop
                                    // ends and no live session starts.
                                    this.BeginInvoke(new Action(() => CameraInitSuccess()));
                                    StartLive();
                                }
                                connecting = false;
                                break;
                            }
                        case V2CameraInitialize.Result.CameraIsInitializingFail:
                            {
                                if (times++ > ReconnectTimes)
                                {
                                    if (this.IsHandleCreated)
                                    {
                                        this.BeginInvoke(new Action(() => CameraInitFailed()));
                                    }
                                    connecting = false;
                                }
                                break;
                            }
                        case V2CameraInitialize.Result.CameraIsOffline:
                            {
                                if (times++ > ReconnectTimes)
                                {
                                    if (this.IsHandleCreated)
                                    {
                                        this.BeginInvoke(new Action(() => CameraConnectFailed()));
                                    }
                                    connecting = false;
                                }
                                break;
                            }
                    }
                }
            }
        }
        /// <summary>
        /// Runs on the UI thread after a successful connection and clears the waiting indicator.
        /// </summary>
        private void CameraInitSuccess()
        {
            this.pictureBoxWaitingFlag.Hide();
            this.labelWaitingFlag.Text = "";
        }
        /// <summary>
        /// Runs on the UI thread when initialization keeps failing. It shows the error texts and
        /// gives the presenter OnClickReinit as the handler for its reinit action.
        /// </summary>
        private void CameraInitFailed()
        {
            this.pictureBoxWaitingFlag.Hide();
            this.labelWaitingFlag.Text = "";
            this.presenter.setErrorTitle("相机初始化失败");
            this.presenter.setErrorInfo("相机初始化失败，请断开其他设备与相机的Wi-Fi连接，是否重新初始化？");
            this.presenter.setConnectHint("");
            this.presenter.startReinit(OnClickReinit);
        }
        /// <summary>
        /// Starts a fresh connection attempt only when the previous camera thread has finished. A
        /// new Thread is needed because a finished thread cannot be started again. The half-second
        /// sleep blocks whichever thread raised the click.
        /// </summary>
        private void OnClickReinit(object sender, EventArgs e)
        {
            presenter.hideAll();
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(new Action(() => { this.presenter.setErrorTitle("相机初始化失败"); this.presenter.setErrorInfo("相机初始化失败，请断开其他设备与相机的Wi-Fi连接，是否重新初始化？"); this.presenter.setConnectHint(""); }));
            }
            if (ThreadCameraOperation == null || ThreadCameraOperation.IsAlive == false)
            {
                Thread.Sleep(500);
                ThreadCameraOperation = new Thread(CameraOperationCallbcak);
                ThreadCameraOperation.Start();
            }
        }
        /// <summary>
        /// Runs on the UI thread through BeginInvoke, so the 500 ms sleep freezes the window for
        /// that time. It marks each of the four lenses whose TCP link is down and lists them
        /// one-based. If lenses 0 and 2 are offline, the list is "1号 3号 ".
        /// </summary>
        private void CameraConnectFailed()
        {
            Thread.Sleep(500);

            this.presenter.setErrorTitle("相机连接失败");
            string offlineLenses = "";
            for (int i = 0; i < 4; i++)
            {
                this.presenter.setErrorCameraSx(i, !Camera.camera[i].TCP.connected);
                if (!Camera.camera[i].TCP.connected)
                    offlineLenses = offlineLenses + (i + 1).ToString() + "号 ";
            }
            this.pictureBoxWaitingFlag.Hide();
            this.labelWaitingFlag.Text = "";
            this.presenter.setConnectHint("");
            this.presenter.setErrorInfo(offlineLenses + "相机无法成功连接，请确保网线或Wi-Fi正确连接(相机底部绿灯亮则表示网线正常连接)或者重启相机后重试(可长按开机键15秒或者按底部reset重启相机)");
        }
        /// <summary>
        /// Reports true while the start or embed thread is alive, so the timer does not flag the
        /// streamer as gone while it is still being launched. Otherwise any process with the
        /// streamer's name counts as running.
        /// </summary>
        private bool isRunning()
        {
            if ((ThreadStartLive != null && ThreadStartLive.IsAlive) || (ThreadContainWindow != null && ThreadContainWindow.IsAlive))
                return true;
            else
            {
                Process[] proc = Process.GetProcessesByName(StreamerProcessName);
                if (proc != null && proc.Length > 0)
                {
                    return true;
                }
                else
                    return false;
            }
        }
        /// <summary>
        /// 启动直播
        /// </summary>
        private void StartLive()
        {
            
            // Called from the camera worker, so Invoke waits for the UI update before the threads
            // are handled.
            if (this.IsHandleCreated)
            {
                this.Invoke((InvokeHandler)delegate()
                {
                    this.pictureBoxWaitingFlag.Show();
                    this.labelWaitingFlag.Text = "正在载入...";
                });
            }
            if (ThreadStopLive != null && ThreadStopLive.IsAlive)
            {
                ThreadStopLive.Abort();
            }
            // A start already in progress is left alone, so calling twice does not launch the
            // streamer twice.
            if (ThreadStartLive == null || ThreadStartLive.IsAlive == false)
            {
                ThreadStartLive = new Thread(new ThreadStart(StartLiveCallback));
                ThreadStartLive.Start();
            }
        }
        #region callback
        /// <summary>
        /// 使用调用方式启动推流程序来启动直播
        /// </summary>
        /// <param name="path"></param>
        private void ThreadCallProcessCallback(Object path)
        {
            // Receives the .zip path built in StartLivePresetting. If FileHelper.empty reports the
            // file as empty, it shows a message and launches nothing.
            string filePath = (string)path;
            if (FileHelper.empty(filePath))
            {
                MessageBox.Show("本地文件不完整");
                return;
            }
            this.appContainerLiveWindow.Visible = false;
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = CurrentPath + AppConfig.NAME_VIDEO_LIVE;
            // The archive path is passed quoted as the only argument. The working directory is
            // the streamer folder so it finds config.dat and setting.ini there.
            startInfo.Arguments = "\"" + filePath + "\"";
            startInfo.UseShellExecute = false;
            startInfo.WorkingDirectory = CurrentPath;
            startInfo.CreateNoWindow = true;

            // The returned Process is not kept. Later checks and kill find the streamer by its
            // process name instead.
            Process.Start(startInfo);
        }
        /// <summary>
        /// 嵌入Window对象
        /// </summary>
        private void ThreadContainWindowCallback()
        {
            // Shows the waiting indicator and hides the container until the streamer window
            // exists.
            if (this.IsHandleCreated)
            {
                this.Invoke((InvokeHandler)delegate()
                {
                    this.appContainerLiveWindow.Visible = false;
                    this.pictureBoxWaitingFlag.Show();
                });
            }
            this.appContainerLiveWindow.Visible = false;
            this.handle = IntPtr.Zero;
            // FindWindow is polled with no delay or limit until a window with that class and title
            // appears. If it never appears, the thread spins until kill or OnSetupClick aborts it.
            while ((int)this.handle == 0)
            {
                this.handle = Win32API.FindWindow(this.WindowClass, this.WindowName);
            }
            const int GWL_STYLE = -16;
            const int WS_VISIBLE = 0x10000000;
            // Reparents the streamer window into the container, replaces its style (GWL_STYLE)
            // with only WS_VISIBLE so it loses its frame, and sizes it to fill the container.
            Win32API.SetParent(handle, this.appContainerLiveWindow.Handle);
            Win32API.SetWindowLong(new HandleRef(this.appContainerLiveWindow, this.handle), GWL_STYLE, WS_VISIBLE);
            Win32API.MoveWindow(this.handle, 0, 0, this.appContainerLiveWindow.Width, this.appContainerLiveWindow.Height, true);
            // Back on the UI thread it marks the session live, shows the container and starts the
            // one-second timer. The register_event flag hands the presenter the start, stop and
            // setup handlers only once, so embedding again after setup adds no duplicates.
            if (this.IsHandleCreated)
            {
                this.Invoke((InvokeHandler)delegate()
                    {
                        start_live = true;
                        this.pictureBoxWaitingFlag.Hide();
                        this.appContainerLiveWindow.Show();
                        this.timerUpdateButtonStatus.Enabled = true;
                        this.labelWaitingFlag.Text = "";
                        checkUserRegsiter();

                        if (!register_event)
                        {
                            register_event = true;
                            presenter.startStreaming(OnStremClick);
                            presenter.stopStreaming(OnStopClick);
                            presenter.startSetup(OnSetupClick);
                        }
                    });
            }
            
        }
        /// <summary>
        /// The web API answers "ERROR" for an unregistered user, and in that case the share link
        /// stays hidden.
        /// </summary>
        private void checkUserRegsiter()
        {
            if (this.LiveWedParam.GetRegisterStatus() == "ERROR")
            {
                this.linkLabelShare.Visible = false;
            }
            else
            {
                this.linkLabelShare.Visible = true;
            }
        }
        /// <summary>
        /// Opens the share dialog for the current web session, and any exception is ignored.
        /// </summary>
        private void OnShaerClick(object sender, EventArgs e)
        {
            try
            {
                V2Share f = new V2Share(this.LiveWedParam);
                f.ShowDialog();
            }
            catch { }
        }
        /// <summary>
        /// Swaps the stream and stop buttons on the view's thread and posts window message 0x0802
        /// to the embedded streamer window. That value is the counterpart of the 0x0801 that
        /// OnStremClick sends.
        /// </summary>
        private void OnStopClick(object sender, EventArgs e)
        {
            if (this.v2LivePanelView1.IsHandleCreated)
            {
                this.v2LivePanelView1.BeginInvoke(new Action(() => { this.v2LivePanelView1.buttonStream.Visible = true; this.v2LivePanelView1.buttonStop.Visible = false; }));
            }
            Win32API.PostMessage(handle, 0x0802, 0, 0);

            Thread.Sleep(10);
        }
        /// <summary>
        /// When the web API gave "ERROR" as the address, it offers to open the registration page in
        /// a browser form and sends nothing. Otherwise it swaps the buttons and posts window
        /// message 0x0801 to the embedded window.
        /// </summary>
        private void OnStremClick(object sender, EventArgs e)
        {
            if (URL_STREAMER.Equals("ERROR"))
            {
                if (DialogResult.Yes == MessageBox.Show("无法推送直播流，请在设置中勾选“自定义推流”并填写正确的流地址，或者进行星览直播认证，是否去认证？",
                    "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    NewBrowserFrm f = new NewBrowserFrm(AppConfig.API_LIVE_REGISTER + LiveWedParam.erroe_url);
                    Console.WriteLine(AppConfig.API_LIVE_REGISTER + LiveWedParam.erroe_url);
                    f.ShowDialog();
                }
            }
            else
            {
                if (this.v2LivePanelView1.IsHandleCreated)
                {
                    this.v2LivePanelView1.BeginInvoke(new Action(() => { this.v2LivePanelView1.buttonStream.Visible = false; this.v2LivePanelView1.buttonStop.Visible = true; }));
                }
                Win32API.PostMessage(handle, 0x0801, 0, 0);

                Thread.Sleep(10);
            }
        }
        /// <summary>
        /// After the setup dialog is confirmed, the launcher and embed threads are aborted and the
        /// embedded window is closed, and then the whole presetting runs again on the UI thread.
        /// </summary>
        private void OnSetupClick(object sender, EventArgs e)
        {
            if (LiveSetup.ShowDialog() == DialogResult.OK)
            {
                if (ThreadCallProcess != null || ThreadCallProcess.IsAlive)
                {
                    ThreadCallProcess.Abort();
                }
                if (ThreadContainWindow != null || ThreadContainWindow.IsAlive)
                {
                    ThreadContainWindow.Abort();
                }
                // Clearing the handle is what makes StartLivePresetting take its launch branch
                // again. The streamer gets only WM_CLOSE here; it is not killed.
                if (this.handle != IntPtr.Zero)
                {
                    const uint WM_CLOSE = 0x0010;
                    Win32API.PostMessage(this.handle, WM_CLOSE, 0, 0);
                    this.handle = IntPtr.Zero;
                }
                StartLivePresetting();
            }
        }
        private void ReloadProgram()//重启后台程序
        {
        }
        /// <summary>
        /// 启动直播
        /// </summary>
        private void StartLiveCallback()
        {
            try
            {
                Camera.CameraSetSolution(V2CameraParameter.VIDEO_RESOLUTION_MAX);//拍摄模式设置为最高分辨率
                // CameraGetPWM is queried twice, and the disable command is sent only when the
                // camera reports the enable value.
                if (Camera.CameraGetPWM() != null && Camera.CameraGetPWM().Equals(V2CameraParameter.PWM_CMD_ENABLE))
                {
                    Camera.CameraSetPWM(V2CameraParameter.PWM_CMD_DISABLE);
                }

                PerformanceCounterInit();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return;
            }
            //正向开始直播流程
            StartLivePresetting();
        }
        /// <summary>
        /// Called both from StartLiveCallback and from OnSetupClick on the UI thread. The order
        /// matters: the parameters are reloaded to pick up the setup changes, GetLiveParameter sets
        /// URL_STREAMER before SetIniFile writes it, and config.dat is written before the streamer
        /// starts and reads it.
        /// </summary>
        private void StartLivePresetting()
        {
            this.check_streamer_running = true;
            Parameters.GetAllParametersFromLocalFile();
            //检查用户是否被销户
            LiveWedParam.CheckUserRegister();
            //从服务器获取流地址以及 Streamid 以及 QRCode地址
            GetLiveParameter();

            SetConfigFileV2();
            SetIniFile();

            String filePath = "";
            // GetTemplate repeats the MAC request. Its path must point to an existing, non-empty
            // file, or no launch happens.
            filePath = GetTemplate();//直播模板
            if (FileHelper.empty(filePath))
            {
                MessageBox.Show("无法获取相机直播模版!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            #region 通过调用方式启动
            // The last four characters, the extension, are replaced, so "D:\t\a.dat" becomes
            // "D:\t\a.zip". That archive is what the streamer receives as its argument.
            filePath = filePath.Substring(0, filePath.Length - 4);
            filePath += ".zip";
            if (this.IsHandleCreated)
            {
                this.Invoke(new InvokeHandler(() =>
                {
                    this.pictureBoxWaitingFlag.Show();
                    this.labelWaitingFlag.Text = "正在载入...";
                }));
            }
            // When a window is already embedded, nothing is launched and the files written above
            // take no effect until the next launch.
            if (handle == IntPtr.Zero)
            {
                appContainerLiveWindow.BringToFront();
                try
                {
                    if (ThreadCallProcess == null || !ThreadCallProcess.IsAlive)
                    {
                        ThreadCallProcess = new Thread(ThreadCallProcessCallback);
                        ThreadCallProcess.Start(filePath);
                    }
                    if (ThreadContainWindow == null || !ThreadContainWindow.IsAlive)
                    {
                        ThreadContainWindow = new Thread(ThreadContainWindowCallback);
                        ThreadContainWindow.Start();
                    }
                }
                catch (Exception ex)
                {
                    const uint WM_CLOSE = 0x0010;
                    Win32API.PostMessage(handle, WM_CLOSE, 0, 0);
                    Console.Write(ex.ToString());
                    this.Close();
                }
            }
            else
            {

            }
            #endregion

        }

        #region 系统监测

        /// <summary>
        /// CPU and available-memory counters are created, and network monitoring starts, so
        /// getUploadSpeed has data when the timer begins ticking.
        /// </summary>
        private void PerformanceCounterInit()
        {
            this.cpuCounter = new PerformanceCounter();

            this.cpuCounter.CategoryName = "Processor";
            this.cpuCounter.CounterName = "% Processor Time";
            this.cpuCounter.InstanceName = "_Total";

            this.ramCounter = new PerformanceCounter("Memory", "Available MBytes");

            //启动网络监测
            NetworkStatus.StartAdapter();
        }
        /// <summary>
        /// 获得上传速度
        /// </summary>
        /// <returns></returns>
        public String getUploadSpeed()
        {
            // Two decimals, so 123.456 is shown as "123.46".
            return NetworkStatus.getUploadRate().ToString("0.00");
        }

        /// <summary>
        /// 获得CPU占用，单位%
        /// </summary>
        /// <returns></returns>
        public String getCurrentCpuUsage()
        {
            // For a rate counter such as "% Processor Time", the first NextValue returns 0, and
            // later calls give the average since the call before.
            return cpuCounter.NextValue() + "";
        }

        /// <summary>
        /// 获得剩余内存大小，单位MB
        /// </summary>
        /// <returns></returns>
        public String getAvailableRAM()
        {
            return ramCounter.NextValue() + "";
        }

        /// <summary>
        /// 设置CPU占用
        /// </summary>
        private void SetCpuStatus()
        {
        }
        /// <summary>
        /// 设置码率
        /// </summary>
        private void SetBitRate()
        {
            // The values come from V2LiveParameters' static getters, not from the Parameters
            // instance.
            labelBitRate.Text = "码率：" + V2LiveParameters.GetBitRate();
        }
        /// <summary>
        /// 设置当前的上传带宽
        /// </summary>
        private void SetUploadWidth()
        {
        }
        /// <summary>
        /// 设置帧率
        /// </summary>
        private void SetFrameRate()
        {
            this.labelFrameRate.Text = "帧率：" + V2LiveParameters.GetFrameRate();
        }
        /// <summary>
        /// 设置分辨率
        /// </summary>
        private void SetResolution()
        {
            this.labelResolution.Text = "分辨率：" + V2LiveParameters.GetResolution();
        }
        /// <summary>
        /// 设置直播时长
        /// </summary>
        private void SetLiveTime()
        {
            // LiveTime counts timer ticks, about one per second, so it is not wall-clock time. It
            // is shown by adding the count to midnight: 3725 gives 01:02:05, and the display wraps
            // to 00:00:00 after 86400.
            LiveTime++;
            DateTime time = DateTime.Now;
            time = time.Date;
            time = time.AddSeconds(LiveTime);
            this.labelLiveTime.Text = "直播时间：" + time.ToString("HH:mm:ss");
        }
        private void SetUploadRate()
        {
            // Upload rate in K/s, formatted by getUploadSpeed. The text starts with a space,
            // unlike the other labels.
            this.labelUploadTolerate.Text = " 上传带宽：" + getUploadSpeed() + "K/s";
        }
        /// <summary>
        /// 获取存储空间
        /// </summary>
        /// <param name="str_HardDiskName">盘符</param>
        /// <returns>返回剩余空间(单位MB)</returns>
        private double GetStoreSpace(string str_HardDiskName)
        {
            // Takes a drive letter and compares it with drive names such as "C:\". The integer
            // division gives whole megabytes, so 53687091200 free bytes gives 51200. A letter with
            // no matching drive returns 0.
            double store_HardDiskSpace = 0;
            str_HardDiskName = str_HardDiskName + ":\\";
            DriveInfo[] allDrives = System.IO.DriveInfo.GetDrives();

            foreach (DriveInfo d in allDrives)
            {
                if (d.Name == str_HardDiskName)
                {
                    store_HardDiskSpace = d.TotalFreeSpace / (1024 * 1024);
                }
            }
            return store_HardDiskSpace;
        }
        private void SetStoreSpace()
        {
            double store_HardDiskSpace = 0;
            // Only the first character of the configured disk path is used as the drive letter.
            store_HardDiskSpace = GetStoreSpace(AppConfig.PHTH_DISK.Substring(0, 1));
            // Megabytes to gigabytes, so 51200 becomes 50 and is shown as "50.00GB".
            store_HardDiskSpace /= 1024;

            this.labelStoreSpace.Text = "录制空间剩余：" + store_HardDiskSpace.ToString("0.00") + "GB";

        }
        private void SetLossPacket()
        {
            // Always shows 0%. No loss figure is measured.
            this.labelLossPacket.Text = "丢包率：0%";
        }
        #endregion
        #region UI change

        /// <summary>
        /// Runs on the UI thread once per second after the streamer window is embedded.
        /// </summary>
        private void timerUpdateButtonStatus_Tick(object sender, EventArgs e)
        {
            SetBitRate();//设置码率
            SetFrameRate();//设置帧率
            SetResolution();//设置分辨率
            SetLiveTime();
            SetStoreSpace();//设置剩余空间
            SetCpuStatus();
            SetLossPacket();
            SetUploadRate();//设置上传速度
            if (check_streamer_running)
            {
                if (isRunning())
                {

                }
                else
                {
                    // The flag is cleared before the modal box appears, so ticks that still fire
                    // while it is open do not stack more boxes. After Cancel, no further checks
                    // run until StartLivePresetting sets the flag again.
                    check_streamer_running = false;
                    if (DialogResult.OK == MessageBox.Show("直播程序可能已经退出，请重新运行程序并进行推流，是否退出?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
                    {
                        // On OK the same teardown runs as for the close button: ThreadEscape
                        // starts, the UI thread pauses 100 ms and the form closes.
                        ThreadEscape.Start();
                        System.Threading.Thread.Sleep(100);
                        System.GC.Collect();
                        this.Close();
                    }
                }
            }                  
        }
        #endregion
        #endregion
        #endregion
        #endregion

        private void v2ButtonDownQRCode_UserControlButtonClicked(object sender, EventArgs e)
        {
            
        }

        private void textBoxShareLink_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            
        }

        /// <summary>
        /// While live, it asks for confirmation, and Cancel keeps the form open. Otherwise
        /// ThreadEscape is started and the form closes after a 100 ms pause. The camera teardown
        /// carries on in that thread and may still be running when the form closes.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (this.start_live)
            {
                if (MessageBox.Show("正在直播，是否退出？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    ThreadEscape.Start();
                    System.Threading.Thread.Sleep(100);
                    System.GC.Collect();
                }
                else
                {
                    return;
                }
            }
            else
            {
                ThreadEscape.Start();
                System.Threading.Thread.Sleep(100);
            }
            this.Close();
        }

        /// <summary>
        /// Toggles between maximized and normal. The designer hides this button and fixes the
        /// form's minimum and maximum size.
        /// </summary>
        private void btnMax_Click(object sender, EventArgs e)
        {
            if (!(this.WindowState == FormWindowState.Maximized))
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
            }

        }

        private void btnMin_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }
        #region v2live UI操作

        /// <summary>
        /// Opens the share dialog, the same as the share link, and ignores any exception.
        /// </summary>
        private void v2Button1_UserControlButtonClicked(object sender, EventArgs e)
        {
            try
            {
                V2Share f = new V2Share(this.LiveWedParam);
                f.ShowDialog();
            }
            catch { }
        }

        /// <summary>
        /// Refreshes the stream address and rewrites setting.ini before showing the setup dialog.
        /// The streamer is not restarted here.
        /// </summary>
        private void v2Button2_UserControlButtonClicked(object sender, EventArgs e)
        {
            //检查用户是否被销户
            LiveWedParam.CheckUserRegister();
            //从服务器获取流地址以及 Streamid 以及 QRCode地址
            GetLiveParameter();
            SetIniFile();
            LiveSetup.ShowDialog();
        }
        /// <summary>
        /// Opens the local recording folder reported by V2LiveParameters.
        /// </summary>
        private void linkLabelHistoryLive_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Console.WriteLine(V2LiveParameters.GetLocalPathSave());
            SearchFile(V2LiveParameters.GetLocalPathSave());
        }
        /// <summary>
        /// 打开文件夹
        /// </summary>
        /// <param name="path"></param>
        private void SearchFile(string path)
        {
            try
            {
                ProcessStartInfo startinfo = new ProcessStartInfo("Explorer.exe");
                // The "/e," switch makes Explorer open the quoted folder in explorer view.
                startinfo.Arguments = "/e,\"" + path + "\"";//打开指定路径  
                Process.Start(startinfo);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Keeps the embedded streamer window filling the container whenever the container's size
        /// changes.
        /// </summary>
        private void appContainerLiveWindow_SizeChanged(object sender, EventArgs e)
        {
            Win32API.MoveWindow(this.handle, 0, 0, this.appContainerLiveWindow.Width, this.appContainerLiveWindow.Height, true);
        }




        private void appContainerLiveWindow_Resize(object sender, EventArgs e)
        {
            // Centers the waiting picture using the container's size: width 1023 with a 20 px
            // picture gives Left 501.
            this.pictureBoxWaitingFlag.Left = (this.appContainerLiveWindow.Width - this.pictureBoxWaitingFlag.Width) / 2;
            this.pictureBoxWaitingFlag.Top = (this.appContainerLiveWindow.Height - this.pictureBoxWaitingFlag.Height) / 2;
        }

        private void linkLabelShare_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                V2Share f = new V2Share(this.LiveWedParam);
                f.ShowDialog();
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Lists the active network adapters through a new V2NetworkStatus; nothing is shown.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            V2NetworkStatus netw = new V2NetworkStatus();
            netw.getActiveAdapters();
        }

        private void linkLabel1_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            V2NetworkStatus netw = new V2NetworkStatus();
            netw.StartAdapter();
            // The five-second sleep blocks the calling thread, so the adapter has time to collect
            // data before the upload rate is printed.
            System.Threading.Thread.Sleep(5000);//等待5秒钟后获取网速
            System.Console.WriteLine("upload is:"+netw.getUploadRate().ToString());
        }

    }
}
