/*
 * Reads graphics and memory figures from a text report on every property access, and the file is
 * read again each time. field returns the rest of the first line that starts with "name:", and mb
 * takes the first run of digits from that text.
 */
using System.IO;
using System.Text.RegularExpressions;
using calvaLio.VR;

namespace calvaLio.Model.DscardDetect
{
    /// <summary>
    /// 显卡与内存信息，取自登录时生成的dxdiag报告（AppConfig.SYSTEM_INFO）；取不到时为0
    /// </summary>
    public static class Dscardinfo
    {
        private static string field(string name)
        {
            string txt = FileHelper.read(AppConfig.SYSTEM_INFO);
            if (txt == null) return "";
            // The anchored pattern allows only whitespace before the name, so "Memory" does not
            // match the "Display Memory" line.
            Match m = Regex.Match(txt, @"^\s*" + name + @":\s*(.*?)\s*$", RegexOptions.Multiline);
            return m.Success ? m.Groups[1].Value : "";
        }

        private static int mb(string name)
        {
            // For example, "Display Memory: 2048 MB" gives "2048 MB" and then 2048; a missing
            // file, line or number gives 0.
            Match m = Regex.Match(field(name), @"\d+");
            return m.Success ? int.Parse(m.Value) : 0;
        }

        public static string CardName { get { return field("Card name"); } }

        /// <summary>
        /// 显存（MB）
        /// </summary>
        public static int DisplayMemory { get { return mb("Display Memory"); } }

        /// <summary>
        /// 内存（MB）
        /// </summary>
        public static int OsMemory { get { return mb("Memory"); } }
    }
}
