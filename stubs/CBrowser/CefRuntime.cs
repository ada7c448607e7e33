// Stand-in for the CEF browser engine runtime (a renamed CefGlue build, namespace CBrowser).
// The real engine is a native Chromium host that does not run here; these types only let the
// program's start-up code run: Load/Initialize/Shutdown do nothing and ExecuteProcess reports
// that this is the browser process (-1).
namespace CBrowser
{
    public abstract class CefApp
    {
    }

    public enum CefLogSeverity
    {
        Default = 0,
        Verbose = 1,
        Info = 2,
        Warning = 3,
        Error = 4,
        Disable = 99
    }

    public sealed class CefMainArgs
    {
        public CefMainArgs(string[] args)
        {
            Args = args;
        }

        public string[] Args { get; private set; }
    }

    public sealed class CefSettings
    {
        public bool SingleProcess { get; set; }
        public bool MultiThreadedMessageLoop { get; set; }
        public CefLogSeverity LogSeverity { get; set; }
        public string Locale { get; set; }
    }

    public static class CefRuntime
    {
        public static void Load()
        {
        }

        public static int ExecuteProcess(CefMainArgs args, CefApp application, System.IntPtr windowsSandboxInfo)
        {
            return -1;
        }

        public static void Initialize(CefMainArgs args, CefSettings settings, CefApp application, System.IntPtr windowsSandboxInfo)
        {
        }

        public static void Shutdown()
        {
        }
    }
}
