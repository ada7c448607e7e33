/*
 * Returns the user data folder under My Documents and its Data\SVRQJ subfolder. Each getter
 * creates its directory if it is missing, so a returned path exists. This costs a file system call
 * on every read.
 */
using System;
using System.IO;

namespace CSFunction
{
    /// <summary>
    /// 系统路径
    /// </summary>
    public static class SysApi
    {
        /// <summary>
        /// 用户数据目录（我的文档\Brasato）
        /// </summary>
        public static string docPath
        {
            get
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\Brasato";
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// 本地全景目录，本地服务以 Data/SVRQJ/ 提供
        /// </summary>
        public static string qjDocPath
        {
            get
            {
                // Reading docPath here also creates the parent folder.
                string path = docPath + "\\Data\\SVRQJ";
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
