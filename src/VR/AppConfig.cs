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

        /// <summary>
        /// 初始化数据目录
        /// </summary>
        public static void initializationPath()
        {
            PHTH_APP_DATA = SysApi.docPath + "\\";
            SYSTEM_INFO = PHTH_APP_DATA + "SystemInfo.txt";
        }
        #endregion

        #region 网络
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

        #region 直播
        /// <summary>
        /// 拼接与推流程序所在目录，config.dat、setting.ini 写在这里
        /// </summary>
        public static string PHTH_CALLED_STITCH_EXE = PHTH_APP_FILE;
        /// <summary>
        /// 推流程序（进程名 BRASATO_STREAMER）
        /// </summary>
        public static string NAME_VIDEO_LIVE = "BRASATO_STREAMER.exe";
        /// <summary>
        /// 直播录制目录，位于用户数据目录下
        /// </summary>
        public static string PHTH_LOCAL_LIVE_SAVE = "LiveVideo\\";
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
