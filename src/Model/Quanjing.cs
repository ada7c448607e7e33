using System;

namespace calvaLio.Model
{
    /// <summary>
    /// One panorama record. Every field, including ids, version and date, is kept as a string, so
    /// no format or range is checked here.
    /// </summary>
    public class Quanjing
    {
        /// <summary>
        /// 全景ID
        /// </summary>
        public String sid { get; set; }
        /// <summary>
        /// 目录ID
        /// </summary>
        public string sortid { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        public string userid { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// 封面
        /// </summary>
        public string thumbnail { get; set; }
        /// <summary>
        /// 二维码
        /// </summary>
        public string qrcode { get; set; }
        /// <summary>
        /// 下载地址
        /// </summary>
        public string archive { get; set; }

        /// <summary>
        /// 分享标题
        /// </summary>
        public string sharetitle { get; set; }

        /// <summary>
        /// 分享简介
        /// </summary>
        public string intro { get; set; }

        /// <summary>
        /// 分享连接MOB
        /// </summary>
        public string mob { get; set; }
        /// <summary>
        /// 分享连接PC
        /// </summary>
        public string pc { get; set; }
        /// <summary>
        /// 分享图标
        /// </summary>
        public string icon { get; set; }
        /// <summary>
        /// 版本
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// 日期
        /// </summary>
        public string time { get; set; }
        /// <summary>
        /// 密钥
        /// </summary>
        public string k { get; set; }
    }
}
