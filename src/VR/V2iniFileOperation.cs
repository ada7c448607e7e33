using System;
using System.Runtime.InteropServices;

namespace calvaLio.VR
{
    /// <summary>
    /// INI 写入：文件不存在时由系统创建（setting.ini、config.ini 先删后写）
    /// </summary>
    public static class V2iniFileOperation
    {
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern Int32 WritePrivateProfileString(String section, String key, String val, String filePath);

        public static bool INIWriteValue(string file, string section, string key, string val)
        {
            return WritePrivateProfileString(section, key, val, file) != 0;
        }
    }
}
