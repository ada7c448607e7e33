using System.Diagnostics;
using System.Windows.Forms;

namespace calvaLio.Contrals
{
    /// <summary>
    /// 嵌入外部程序窗口的容器面板
    /// </summary>
    public class AppContainer : Panel
    {
        /// <summary>
        /// 嵌入的程序文件
        /// </summary>
        public string AppFilename { get; set; }

        /// <summary>
        /// 嵌入的程序进程
        /// </summary>
        public Process AppProcess { get; set; }

        /// <summary>
        /// 是否提示嵌入结果
        /// </summary>
        public bool ShowEmbedResult { get; set; }
    }
}
