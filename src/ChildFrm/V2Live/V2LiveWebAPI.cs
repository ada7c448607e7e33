/*
 * Queries the live service through CheckUserRegister and caches the returned results object. The
 * getters then read stream_address, stream_id and qrcode from it, or return "ERROR" while nothing
 * is cached. Each call to CheckUserRegister clears the cache first, so a failed check also drops
 * values from an earlier success. error_code is "" after success, the server's code on a rejected
 * request and "ERROR" after an exception.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using calvaLio.VR;
using Newtonsoft.Json.Linq;

namespace calvaLio.ChildFrm.V2Live
{
    /// <summary>
    /// 直播后台接口：认证状态、推流地址、流ID与分享链接；未认证时各项为 "ERROR"
    /// </summary>
    public class V2LiveWebAPI : V2LiveWebInterface
    {
        public string room_name { set; get; }
        public string error_message { set; get; }
        public string erroe_url { set; get; }

        private string error_code = "ERROR";

        /// <summary>
        /// 最近一次认证查询的直播间信息，未认证时为 null
        /// </summary>
        private JToken results;

        /// <summary>
        /// 查询当前账号的直播认证，并取回直播间信息
        /// </summary>
        public bool CheckUserRegister()
        {
            results = null;
            try
            {
                // On a network failure HttpGet returns an empty string, which JObject.Parse
                // rejects, so that case ends in the catch below with error_code "ERROR".
                JObject json = JObject.Parse(HttpGet(AppConfig.API_LIVE + "&a=getLiveInfo&user=" + Uri.EscapeDataString(AppConfig.USER) + "&pass=" + AppConfig.PASS));
                error_message = (string)json["info"];
                // A status of 1 means success; any other status keeps results null and records the
                // server's error_code and error_url.
                if ((int)json["status"] == 1)
                {
                    results = json["results"];
                    room_name = (string)results["room_name"];
                    error_code = "";
                    return true;
                }
                error_code = (string)json["error_code"];
                erroe_url = (string)json["error_url"];
            }
            catch (Exception e)
            {
                error_code = "ERROR";
                error_message = e.Message;
            }
            return false;
        }

        public string HttpGet(string Url)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
                request.Method = "GET";
                // Timeout is 10000 ms. Errors are written to the console and turned into an empty
                // string instead of being thrown.
                request.Timeout = 10000;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    return reader.ReadToEnd();
            }
            catch (Exception e)
            {
                Console.WriteLine("V2LiveWebAPI.HttpGet:" + e.Message);
                return "";
            }
        }

        public string GetStreamAddress()
        {
            return Result("stream_address");
        }

        public string GetStreamid()
        {
            return Result("stream_id");
        }

        public string GetQrcode()
        {
            return Result("qrcode");
        }

        public string GetErrorCode()
        {
            return error_code;
        }

        public string GetRegisterStatus()
        {
            return results == null ? "ERROR" : "OK";
        }

        private string Result(string key)
        {
            return results == null ? "ERROR" : (string)results[key];
        }
    }
}
