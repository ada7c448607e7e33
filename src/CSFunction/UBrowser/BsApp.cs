using CBrowser;

namespace CSFunction.UBrowser
{
    /// <summary>
    /// 浏览器进程的 CefApp
    /// </summary>
    public class BsApp : CefApp
    {
    }
}
