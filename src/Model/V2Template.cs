/*
 * Client for a template web API, reached through a lazily created shared instance. getTemplatePath
 * fills a per-mac folder under AppConfig.PATH_TEMPLATES_V2 with the pts, mp4 and zip template
 * files. It downloads only the files that FileHelper.empty reports, and it returns the mp4 path.
 * enCodeV2 posts mac and text to the enCode action and returns the server's token. enCode and
 * download_encry then fetch the encoded result with that token, as text or into a file. Caught
 * network errors are logged, not thrown.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using calvaLio.VR;

namespace calvaLio.Model
{
    /// <summary>
    /// V2相机模板：按相机mac从服务器取得拼接模板（PATH_TEMPLATES_V2\mac\mac.pts|mp4|zip），
    /// 由服务器把拼接配置编码成拼接程序读取的加密配置
    /// </summary>
    public class V2Template
    {
        /// <summary>
        /// Each request appends an action after a=, for example API + "enCode", or
        /// "template&amp;mac=…&amp;ext=…".
        /// </summary>
        private const string API = "http://www.vrclient.example/?c=V2Template&a=";
        private static V2Template instance;

        public static V2Template getInstance()
        {
            if (instance == null)
            {
                instance = new V2Template();
            }
            return instance;
        }

        /// <summary>
        /// 场景所属相机的模板
        /// </summary>
        public string getTemplatePath(V2Scene scene)
        {
            return getTemplatePath(scene.mac);
        }

        /// <summary>
        /// 本地没有的模板文件从服务器下载，返回视频模板（mac.mp4）路径
        /// </summary>
        public string getTemplatePath(string mac)
        {
            string dir = AppConfig.PATH_TEMPLATES_V2 + mac + "\\";
            FileHelper.creat(dir);
            foreach (string ext in new string[] { "pts", "mp4", "zip" })
            {
                string file = dir + mac + "." + ext;
                // Only files that FileHelper.empty reports are fetched, so templates already on
                // disk are not downloaded again.
                if (!FileHelper.empty(file)) continue;
                try
                {
                    using (WebClient wc = new WebClient())
                        wc.DownloadFile(API + "template&mac=" + Uri.EscapeDataString(mac) + "&ext=" + ext, file);
                }
                catch (Exception e)
                {
                    // A failed download can leave a partial file; deleting it lets the next call
                    // try again.
                    FileHelper.del(file);
                    FileHelper.logE("getTemplatePath : " + file + " : " + e.Message);
                }
            }
            // The mp4 path is returned whether or not that download succeeded.
            return dir + mac + ".mp4";
        }

        /// <summary>
        /// 把配置文本交给服务器编码，返回下载凭据；连不上服务器为"noWeb"，服务器拒绝为null
        /// </summary>
        public string enCodeV2(string mac, string txt)
        {
            try
            {
                NameValueCollection form = new NameValueCollection();
                form["mac"] = mac;
                form["txt"] = txt;
                using (WebClient wc = new WebClient())
                {
                    string res = Encoding.UTF8.GetString(wc.UploadValues(API + "enCode", form));
                    // An empty response body is treated as a refusal and gives null.
                    return res.Length == 0 ? null : res;
                }
            }
            catch (WebException e)
            {
                // With no Response, no HTTP reply arrived, for example when the connection failed,
                // so "noWeb" is returned; an HTTP error status carries a Response and gives null.
                if (e.Response == null) return "noWeb";
                FileHelper.logE("enCodeV2 : " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// 编码后的配置文本（写入config.txt）
        /// </summary>
        public string enCode(string mac, string txt)
        {
            string data = enCodeV2(mac, txt);
            // Both failure results of enCodeV2 end here as null, so callers of enCode cannot tell
            // them apart.
            if (data == null || data == "noWeb") return null;
            try
            {
                using (WebClient wc = new WebClient())
                    return Encoding.UTF8.GetString(wc.DownloadData(API + "download&mac=" + Uri.EscapeDataString(mac) + "&data=" + Uri.EscapeDataString(data)));
            }
            catch (WebException e)
            {
                FileHelper.logE("enCode : " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// 按凭据下载加密配置到file
        /// </summary>
        public void download_encry(string data, string mac, string file)
        {
            try
            {
                using (WebClient wc = new WebClient())
                    wc.DownloadFile(API + "download&mac=" + Uri.EscapeDataString(mac) + "&data=" + Uri.EscapeDataString(data ?? ""), file);
            }
            catch (WebException e)
            {
                FileHelper.logE("download_encry : " + file + " : " + e.Message);
            }
        }
    }
}
