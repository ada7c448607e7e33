/*
 * Panel with double buffering turned on, which reduces flicker while repainting.
 */
using System.Windows.Forms;

namespace CSFunction.UControl
{
    /// <summary>
    /// 双缓冲面板
    /// </summary>
    public class C_Panel : Panel
    {
        public C_Panel()
        {
            this.DoubleBuffered = true;
        }
    }
}
