/*
 * Maps request URL paths to files under the one physical directory set through Config, and returns
 * null for paths that resolve outside it.
 */
using System;
using System.IO;

namespace AspNetServer
{
    /// <summary>
    /// 站点宿主：虚拟目录与物理目录的对应
    /// </summary>
    public class SimpleHost : MarshalByRefObject
    {
        private string virtualDir = "/";
        private string physicalDir = "";

        public void Config(string virtualDir, string physicalDir)
        {
            this.virtualDir = virtualDir;
            this.physicalDir = physicalDir;
        }

        /// <summary>
        /// 请求路径对应的文件；不在站点目录下时返回 null
        /// </summary>
        public string MapPath(string urlPath)
        {
            if (!urlPath.StartsWith(virtualDir)) return null;
            char sep = Path.DirectorySeparatorChar;
            // Example on Windows: with virtualDir "/" and physicalDir "D:\site", "/img/a.png"
            // gives root "D:\site\" and file "D:\site\img\a.png". "/../x" resolves to "D:\x",
            // fails the prefix test below and returns null.
            string root = Path.GetFullPath(physicalDir.Replace('\\', sep).Replace('/', sep)).TrimEnd(sep) + sep;
            string file = Path.GetFullPath(root + urlPath.Substring(virtualDir.Length).Replace('\\', sep).Replace('/', sep));
            return file.StartsWith(root) ? file : null;
        }
    }
}
