/*
 * Turns on optimized double buffering with all painting done in WM_PAINT, and UpdateStyles applies
 * the changed style bits to the control.
 */
using System.Windows.Forms;

namespace calvaLio.Contrals
{
    /// <summary>
    /// 双缓冲列表（大图标列表刷新不闪烁）
    /// </summary>
    public class DoubleBufferListView : ListView
    {
        public DoubleBufferListView()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            UpdateStyles();
        }
    }
}
