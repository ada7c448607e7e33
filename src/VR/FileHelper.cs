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

        public static void creat(string dir)
        {
            Directory.CreateDirectory(dir);
        }

        /// <summary>
        /// 删除目录及其内容，失败时抛出异常
        /// </summary>
        public static void delectDir(string dir)
        {
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        /// <summary>
        /// 把目录 from 中的文件与子目录复制到目录 to
        /// </summary>
        public static void CopyFolder(string from, string to)
        {
            creat(to);
            foreach (string f in Directory.GetFiles(from))
                File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
            foreach (string d in Directory.GetDirectories(from))
                CopyFolder(d, Path.Combine(to, Path.GetFileName(d)));
        }

        public static string fileGetContent(string path)
        {
            return File.ReadAllText(path);
        }

        public static void filePutContet(string path, string text)
        {
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// 在资源管理器中显示并选中文件
        /// </summary>
        public static void openFileInExplorer(string path)
        {
            System.Diagnostics.Process.Start("explorer.exe", "/select," + path);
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
