using CSFunction;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace calvaLio.VR
{
    /// <summary>
    /// 全局配置：路径、账号信息与站点接口
    /// </summary>
    public static class AppConfig
    {
        #region 账号
        public static string USER = "";
        public static string PASS = "";
        public static string openid = "";
        public static string AVATAR = "";
        public static string COMPANY = "";
        public static int PID;
        public static Image IMG_HEADER;
        /// <summary>
        /// groupid 为 6 的账号
        /// </summary>
        public static bool UnPay;
        public static DateTime ExpiredTime = DateTime.MinValue;
        public static bool IsSelectCpu;
        public static bool IsBeta;

        /// <summary>
        /// 账号是否已过期
        /// </summary>
        public static bool isExpired
        {
            get { return ExpiredTime < DateTime.Now; }
        }
        #endregion

        #region 路径
        /// <summary>
        /// 程序目录
        /// </summary>
        public static string PHTH_APP_FILE = Application.StartupPath + "\\";
        /// <summary>
        /// 用户数据目录
        /// </summary>
        public static string PHTH_APP_DATA = "";
        /// <summary>
        /// 系统信息（dxdiag）文件
        /// </summary>
        public static string SYSTEM_INFO = "";

        #region V2
        /// <summary>
        /// V2 场景目录（每个场景一个编号子目录）
        /// </summary>
        public static string PHTH_APP_SCENE_V2 = "";
        /// <summary>
        /// 按相机 mac 存放的 V2 模板目录
        /// </summary>
        public static string PATH_TEMPLATES_V2 = "";
        /// <summary>
        /// 拼接模板目录（*.pts）
        /// </summary>
        public static string PATH_TEMPLATES = "";
        /// <summary>
        /// 拼接程序目录（config.dat、log.txt 所在）；也是所启动程序的工作目录，故用本机路径分隔符
        /// </summary>
        public static string PHTH_CALLED_STITCH_EXE = Path.Combine(Application.StartupPath, "Plugins", "Stitch") + Path.DirectorySeparatorChar;
        /// <summary>
        /// 64 位图片编辑与视频拼接工具
        /// </summary>
        public static string BrasatoTool64_PATH = PHTH_APP_FILE + "Plugins\\BrasatoTool64\\";
        public static string NAME_PIC_MODIFY_EXE = "BRASATO_PICTURE.exe";
        /// <summary>
        /// 场景目录中的文件名
        /// </summary>
        public static string CREAT_TIME = "CREAT_TIME";
        public static string NAME_PROJECT = "NAME_PROJECT";
        public static string HDR = "HDR";
        public static string MAC = "MAC";
        /// <summary>
        /// 相机存储卡根目录中的 mac 文件（内容为 mac + SPLITV2 + 相机号 2..5）
        /// </summary>
        public static string MAC_2 = "MAC_V2";
        public static string SPLITV2 = "_";
        #endregion

        /// <summary>
        /// 7-Zip 命令行程序（由 cmd.exe 在其目录与 PATH 中查找）
        /// </summary>
        public static string zipPath = "7z.exe";
        /// <summary>
        /// 打包分享组件：内含 share\ 目录的压缩包
        /// </summary>
        public static string SHARE_ZIP = PHTH_APP_FILE + "share.zip";

        /// <summary>
        /// 初始化数据目录
        /// </summary>
        public static void initializationPath()
        {
            PHTH_APP_DATA = SysApi.docPath + "\\";
            SYSTEM_INFO = PHTH_APP_DATA + "SystemInfo.txt";
            PHTH_APP_SCENE_V2 = PHTH_APP_DATA + "SceneV2\\";
            PATH_TEMPLATES_V2 = PHTH_APP_DATA + "TemplatesV2\\";
            PATH_TEMPLATES = PHTH_APP_DATA + "Templates\\";
            Directory.CreateDirectory(PHTH_APP_SCENE_V2);
            Directory.CreateDirectory(PATH_TEMPLATES_V2);
            Directory.CreateDirectory(PATH_TEMPLATES);
            PHTH_APP_PROJECT = PHTH_APP_DATA + "Project\\";
            PHTH_APP_SCENE = PHTH_APP_DATA + "Scene\\";
            PHTH_APP_TMP = PHTH_APP_DATA + "Tmp\\";
            foreach (string path in new[] { PHTH_APP_PROJECT, PHTH_APP_SCENE, PHTH_APP_TMP })
                Directory.CreateDirectory(path);
        }
        #endregion

        #region 系统
        /// <summary>
        /// Windows XP（NT 5.x）
        /// </summary>
        public static bool isXP
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 5; }
        }

        /// <summary>
        /// 是否显示相机窗体
        /// </summary>
        public static bool isOpenCamearForm { get; set; }

        /// <summary>
        /// 经 cmd.exe 执行一条命令，等待其结束
        /// </summary>
        public static void doCmd(string cmd)
        {
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            p.StandardInput.WriteLine(cmd + "&exit");
            p.StandardInput.AutoFlush = true;
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            p.Close();
        }
        #endregion

        #region 网络
        /// <summary>
        /// 本地服务地址（以 / 结尾），由 MainFrm 启动本地服务时设置
        /// </summary>
        public static string LOCALHOST = "";

        /// <summary>
        /// 站点是否可以访问
        /// </summary>
        public static bool isOnline()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://www.vrclient.example/");
                request.Timeout = 5000;
                using (request.GetResponse()) { }
                return true;
            }
            catch (WebException e)
            {
                return e.Response != null;
            }
        }

        public static string HttpGet(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }
        #endregion

        #region 上传接口
        public static string API_URL = "http://i.panotour.example/index.php?c=clientApi";
        public static string API_GET_PANOLIST = "&a=getpanolist";
        public static string API_CREAT = "&a=creatpano";
        public static string API_UPLOAD = "&a=upload";
        /// <summary>
        /// 设计页，后接项目编号
        /// </summary>
        public static string API_LOGIN_URL = "http://i.panotour.example/index.php?c=member&a=design&extend=show&quanjingid=";
        /// <summary>
        /// 上传凭证：{0} 项目编号 {1} 文件名 {2} 用户 {3} 密码
        /// </summary>
        public static string API_OSS_KEY = "http://i.panotour.example/index.php?c=clientApi&a=getosskey&quanjingid={0}&filename={1}&user={2}&pass={3}";
        public static string API_OSS_UPLOAD = "http://panotour-oss.example/";

        /// <summary>
        /// 去掉名称中不能用的字符
        /// </summary>
        public static string strReplace(string str)
        {
            foreach (char c in "\\/:*?\"<>|'\r\n\t") str = str.Replace(c.ToString(), "");
            return str.Trim();
        }

        public static string UrlEncode(string str)
        {
            return System.Web.HttpUtility.UrlEncode(str, Encoding.UTF8);
        }

        /// <summary>
        /// Unix 时间戳（秒，UTC）转时间
        /// </summary>
        public static DateTime StampToDateTime(string stamp)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(long.Parse(stamp));
        }
        #endregion

        #region VR 相机：项目、场景、导入与拼接
        public static string PHTH_APP_PROJECT = "";
        public static string PHTH_APP_SCENE = "";
        public static string PHTH_APP_TMP = "";

        public const string SCENE_IDINFO = "SCENE_IDINFO";
        public const string IMAGE_INFO = "IMAGE_INFO";
        public const string PIC = "PIC";
        public const string PICTMP = "PICTMP";
        /// <summary>
        /// SCENE_IDINFO 每行：场景名 SPLIT 场景编号
        /// </summary>
        public const string SPLIT = "|#|";
        public const string NoSQL_KEY_NAME_PROJECT_NUM = "project_num";
        public const string NoSQL_KEY_NAME_SCENE_NUM = "scene_num";

        /// <summary>
        /// 相机存储卡（或 _bak 备份文件夹）根目录
        /// </summary>
        public static string PHTH_CAMERA_DISK { get; set; }
        public const string PHTH_CAMERA_DCIM = "DCIM\\";
        public const string PHTH_CAMERA_INFO = "LOG\\image.log";
        public static bool is64Bit = Environment.Is64BitOperatingSystem;

        /// <summary>
        /// 拼接模板来源：WEB 站点与本地模板，FILE 插件模板目录，其它为 ScenceTemplate
        /// </summary>
        public const string PTS_READ_MODE = "WEB";
        public static string[] ScenceTemplate = { "标准拼接", "标准拼接_HDR" };
        /// <summary>
        /// 已下载的模板，键为 mac/模板名
        /// </summary>
        public static Dictionary<string, string> PTS_OBJ_LIST = new Dictionary<string, string>();
        public static string PTS_URL = "http://www.vendor.example/iclient/pts/";

        /// <summary>
        /// 相机日志，读不到为空
        /// </summary>
        public static string getCameraLog()
        {
            string log = FileHelper.fileGetContent(PHTH_CAMERA_DISK + PHTH_CAMERA_INFO);
            return log.StartsWith("ERROR:") ? "" : log;
        }

        /// <summary>
        /// 存储卡中相机的 mac，失败返回 ERROR:
        /// </summary>
        public static string getMacFromDisk(string disk)
        {
            string mac = FileHelper.fileGetContent(disk + ":\\" + MAC);
            if (mac.StartsWith("ERROR:") || mac.Trim().Length == 0) return "ERROR:mac读取失败";
            return mac.Trim();
        }

        /// <summary>
        /// 按模板名、HDR 与相机 mac 从站点取拼接模板，没有返回 ERROR
        /// </summary>
        public static string getPtsStr(string template, string hdr, string mac)
        {
            string name = hdr == HDR ? template + "_HDR" : template;
            string key = mac + "/" + name;
            if (PTS_OBJ_LIST.ContainsKey(key)) return PTS_OBJ_LIST[key];
            try
            {
                string str = HttpGet(PTS_URL + UrlEncode(name) + ".pts?mac=" + UrlEncode(mac));
                PTS_OBJ_LIST[key] = str;
                return str;
            }
            catch (WebException)
            {
                return "ERROR";
            }
        }

        /// <summary>
        /// 重力传感器读数（度）
        /// </summary>
        public static string printNum(short num)
        {
            return num.ToString();
        }

        /// <summary>
        /// 显卡名称（dxdiag 报告中的 Card name）
        /// </summary>
        public static string getGPUinfo()
        {
            foreach (string line in File.ReadAllLines(SYSTEM_INFO))
                if (line.Trim().StartsWith("Card name:")) return line.Substring(line.IndexOf(':') + 1).Trim();
            return "";
        }

        /// <summary>
        /// PTStitcherNG 的程序名后缀：GPU 加速为 _cuda
        /// </summary>
        public static string getGPUExe(bool useGPU)
        {
            return useGPU ? "_cuda" : "";
        }

        /// <summary>
        /// 未安装 PTStitcherNG 时用 PTGui 拼接
        /// </summary>
        public static bool isUsePtgui()
        {
            return !File.Exists(PHTH_APP_FILE + "Plugins\\PTStitcherNG\\PTStitcherNG.exe");
        }

        /// <summary>
        /// 拼接程序的进程名
        /// </summary>
        public static string getPTName()
        {
            return isUsePtgui() ? "ptguiSVR_MAIN" : "PTStitcherNG";
        }

        /// <summary>
        /// 预览全景图
        /// </summary>
        public static void viewPanoV2(string path)
        {
            Form frm = new Form { Text = "预览 - " + Path.GetFileName(path), Size = new Size(1000, 560), StartPosition = FormStartPosition.CenterScreen };
            frm.Controls.Add(new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(path))) });
            frm.Show();
        }
        #endregion

        #region 直播
        /// <summary>
        /// 推流程序（进程名 BRASATO_STREAMER）
        /// </summary>
        public static string NAME_VIDEO_LIVE = "BRASATO_STREAMER.exe";
        /// <summary>
        /// 直播录制目录，位于用户数据目录下
        /// </summary>
        public static string PHTH_LOCAL_LIVE_SAVE = "LiveVideo";
        /// <summary>
        /// 录制所在磁盘（取首字母为盘符）
        /// </summary>
        public static string PHTH_DISK { get { return PHTH_APP_DATA; } }
        /// <summary>
        /// 直播接口
        /// </summary>
        public static string API_LIVE = "http://www.vrclient.example/?c=liveApi";
        /// <summary>
        /// 直播认证页，后接 V2LiveWebAPI.erroe_url
        /// </summary>
        public static string API_LIVE_REGISTER = API_LIVE + "&a=register";
        /// <summary>
        /// 相机地址；Config.ini [Camera] 下 端口=主机:端口 可改指向
        /// </summary>
        public static string CAMERA_IP = "192.168.16.1";
        #endregion
    }
}
