/*
 * Declares P/Invoke entry points in user32 for finding a window by class or title, reparenting and
 * moving it, changing a window long, and posting a message. PostMessage only queues the message
 * and returns without waiting for the target to handle it.
 */
using System;
using System.Runtime.InteropServices;

namespace calvaLio.Contrals
{
    /// <summary>
    /// user32 窗口操作：查找、嵌入、移动外部程序窗口并向其发送消息
    /// </summary>
    public static class Win32API
    {
        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, uint Msg, uint wParam, uint lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern int SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        /// <summary>
        /// HandleRef keeps the managed wrapper from being collected while the native call uses its
        /// handle.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SetWindowLong(HandleRef hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        public static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);
    }
}
