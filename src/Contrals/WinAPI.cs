/*
 * SendMessage waits until the target window has processed the message and returns its result.
 */
using System;
using System.Runtime.InteropServices;

namespace calvaLio.Contrals
{
    /// <summary>
    /// user32 消息（如 LVM_SETICONSPACING = 4149 设置列表图标间距）
    /// </summary>
    public static class WinAPI
    {
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
    }
}
