using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace calvaLio.VR
{
    /// <summary>
    /// 文件操作
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// 文件不存在或为空；目录不存在或其中没有任何文件、子目录
        /// </summary>
        public static bool empty(string path)
        {
            if (Directory.Exists(path)) return Directory.GetFileSystemEntries(path).Length == 0;
            return !File.Exists(path) || new FileInfo(path).Length == 0;
        }

        /// <summary>
        /// 读取文本文件（系统默认编码），文件不存在时为 null
        /// </summary>
        public static string read(string path)
        {
            if (!File.Exists(path)) return null;
            return File.ReadAllText(path, Encoding.Default);
        }

        public static string readUtf8(string path)
        {
            if (!File.Exists(path)) return null;
            return File.ReadAllText(path, Encoding.UTF8);
        }

        public static void creat(string dir)
        {
            Directory.CreateDirectory(dir);
        }

        /// <summary>
        /// 移动文件（目标已存在时覆盖）
        /// </summary>
        public static void cut(string src, string dest)
        {
            if (File.Exists(dest)) File.Delete(dest);
            File.Move(src, dest);
        }

        /// <summary>
        /// 启动 dir 目录中的程序 exe，参数以空格相连；hide 为 true 时不显示窗口
        /// </summary>
        public static Process CallProcessLocalEXE(string dir, string exe, string[] args, bool hide)
        {
            Process process = new Process();
            process.StartInfo.FileName = dir + exe;
            process.StartInfo.WorkingDirectory = dir;
            process.StartInfo.Arguments = string.Join(" ", args);
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = hide;
            process.Start();
            return process;
        }

        /// <summary>
        /// 是否有名为 name（可带 .exe）的进程在运行
        /// </summary>
        public static bool checkProcess(string name)
        {
            return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(name)).Length > 0;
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
