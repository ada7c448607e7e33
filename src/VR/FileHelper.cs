using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

namespace calvaLio.VR
{
    /// <summary>
    /// 文件操作
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// 文件（或文件夹）不存在，或文件为空
        /// </summary>
        public static bool empty(string path)
        {
            if (Directory.Exists(path)) return false;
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

        public static bool creat(string dir)
        {
            Directory.CreateDirectory(dir);
            return true;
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
            process.StartInfo.WorkingDirectory = dir.TrimEnd('\\');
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

        /// <summary>
        /// 读取文件，失败返回 ERROR:读取失败
        /// </summary>
        public static string fileGetContent(string path)
        {
            try
            {
                return File.ReadAllText(path);
            }
            catch
            {
                return "ERROR:读取失败";
            }
        }

        /// <summary>
        /// 追加写入文件，失败返回 ERROR:原因
        /// </summary>
        public static string filePutContet(string path, string text)
        {
            try
            {
                File.AppendAllText(path, text);
                return "OK";
            }
            catch (Exception e)
            {
                logE(e.Message);
                return "ERROR:" + e.Message;
            }
        }

        /// <summary>
        /// 在资源管理器中显示并选中文件
        /// </summary>
        public static void openFileInExplorer(string path)
        {
            System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + path + "\"");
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

        #region 文件与文件夹
        /// <summary>
        /// 子文件夹，路径为 path 加文件夹名
        /// </summary>
        public static string[] getDirList(string path)
        {
            return Directory.GetDirectories(path).Select(d => path + Path.GetFileName(d)).ToArray();
        }

        public static string getDirCreatTime(string path)
        {
            return Directory.GetCreationTime(path).ToString("yyyy-MM-dd HH:mm:ss");
        }

        public static string getFileLength(string path)
        {
            return new FileInfo(path).Length.ToString();
        }

        /// <summary>
        /// 压缩图片：缩小到 maxWidth*maxHeight 以内，按 quality 存为 JPEG
        /// </summary>
        public static bool CompressImage(string source, string target, int maxHeight, int maxWidth, int quality)
        {
            try
            {
                using (Image img = Image.FromStream(new MemoryStream(File.ReadAllBytes(source))))
                {
                    double scale = Math.Min(1.0, Math.Min((double)maxWidth / img.Width, (double)maxHeight / img.Height));
                    using (Bitmap bmp = new Bitmap(img, (int)(img.Width * scale), (int)(img.Height * scale)))
                    {
                        EncoderParameters ps = new EncoderParameters(1);
                        ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
                        bmp.Save(target, ImageCodecInfo.GetImageEncoders().First(c => c.MimeType == "image/jpeg"), ps);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                logE(e.Message);
                return false;
            }
        }
        #endregion
    }
}
