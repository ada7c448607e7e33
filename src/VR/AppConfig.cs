using CSFunction;
using System;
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
        /// 拼接程序目录（config.dat、log.txt 所在）
        /// </summary>
        public static string PHTH_CALLED_STITCH_EXE = PHTH_APP_FILE + "Plugins\\Stitch\\";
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
    }
}
