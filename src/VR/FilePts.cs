using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace calvaLio.VR
{
    /// <summary>
    /// PTGui项目文件（.pts）：读入文本，替换图像路径、设定输出文件后写出
    /// </summary>
    public class FilePts
    {
        public string ptsStr { get; set; }

        public string Read(string path)
        {
            ptsStr = File.ReadAllText(path, Encoding.UTF8);
            return ptsStr;
        }

        public string[] ReadAllLines(string path)
        {
            return File.ReadAllLines(path, Encoding.UTF8);
        }

        public void replace(string oldValue, string newValue)
        {
            ptsStr = ptsStr.Replace(oldValue, newValue);
        }

        /// <summary>
        /// 去掉模板自带的、仍指向占位图像SVn.jpg的图像块（#-imgfile行至#-imgcrop的下一行）
        /// </summary>
        public void ClearPrePath()
        {
            string[] lines = ptsStr.Replace("\r\n", "\n").Split('\n');
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Contains("#-imgfile") && Regex.IsMatch(lines[i], "\"SV\\d\\.jpg\"", RegexOptions.IgnoreCase))
                {
                    while (i < lines.Length && !lines[i].Contains("#-imgcrop")) i++;
                    i++;
                    continue;
                }
                sb.Append(lines[i]).Append("\r\n");
            }
            ptsStr = sb.ToString();
        }

        /// <summary>
        /// 设定输出文件（#-outputfile行，没有则添加）
        /// </summary>
        public void OutputName(string file)
        {
            string line = "#-outputfile " + file;
            if (Regex.IsMatch(ptsStr, "^#-outputfile .*$", RegexOptions.Multiline))
                ptsStr = Regex.Replace(ptsStr, "^#-outputfile .*?(?=\r?$)", line.Replace("$", "$$"), RegexOptions.Multiline);
            else
                ptsStr = ptsStr.TrimEnd('\r', '\n') + "\r\n" + line + "\r\n";
        }

        public void Write(string path)
        {
            File.WriteAllText(path, ptsStr, Encoding.UTF8);
        }

        public void Write(string path, string str)
        {
            ptsStr = str;
            Write(path);
        }

        /// <summary>
        /// 在文件末尾加一行
        /// </summary>
        public void Insert(string file, string line)
        {
            File.AppendAllText(file, "\r\n" + line + "\r\n", Encoding.UTF8);
        }
    }
}
