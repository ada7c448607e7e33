/*
 * Describes one camera file from its local path or URL and a time. The file name is whatever
 * follows the last slash or backslash, and timetamp is the whole number of seconds since the fixed
 * reference date in the constructor.
 */
using System;
using System.IO;

namespace calvaLio.Model
{
    /// <summary>
    /// 相机存储卡（或WIFI列表）中的一个文件
    /// </summary>
    public class V2FileInfo
    {
        /// <summary>
        /// 相机号 0..3
        /// </summary>
        public int diskIP;
        public string path;
        public string fileName;
        public DateTime creatTime;
        /// <summary>
        /// 拍摄时间（秒），用于按时间分组
        /// </summary>
        public int timetamp;
        /// <summary>
        /// 名为 Brasato..._编号_... 的文件按编号分组
        /// </summary>
        public bool isGroupByName;

        /// <summary>
        /// Takes the time from the file's last write time, so path must name a local file.
        /// </summary>
        public V2FileInfo(int diskIP, string path) : this(diskIP, path, File.GetLastWriteTime(path))
        {
        }

        public V2FileInfo(int diskIP, string url, DateTime creatTime)
        {
            this.diskIP = diskIP;
            this.path = url;
            this.fileName = url.Substring(url.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            this.creatTime = creatTime;
            this.timetamp = (int)(creatTime - new DateTime(2000, 1, 1)).TotalSeconds;
            // Split('_').Length >= 2 means at least one underscore: "Brasato_01.jpg" splits into
            // two parts and is grouped by name.
            this.isGroupByName = fileName.StartsWith("Brasato") && fileName.Split('_').Length >= 2;
        }
    }
}
