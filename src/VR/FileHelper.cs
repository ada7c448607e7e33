using System;
using System.IO;

namespace calvaLio.VR
{
    /// <summary>
    /// 文件操作
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// 文件不存在或为空
        /// </summary>
        public static bool empty(string path)
        {
            return !File.Exists(path) || new FileInfo(path).Length == 0;
        }

        public static void del(string path)
        {
            try
            {
                if (File.Exists(path)) File.Delete(path);
            }
            catch (Exception e)
            {
                logE(e.Message);
            }
        }

        /// <summary>
        /// 错误日志
        /// </summary>
        public static void logE(string msg)
        {
            log4net.LogManager.GetLogger(typeof(FileHelper)).Error(msg);
        }
    }
}
