using System.Windows.Forms;

namespace CSFunction.UControl
{
    /// <summary>
    /// 窗体基类
    /// </summary>
    public class C_Form : Form
    {
        /// <summary>
        /// 是否允许改变窗体大小
        /// </summary>
        public bool AllowResize { get; set; } = true;
    }
}
