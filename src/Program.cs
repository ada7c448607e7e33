/*
 * Starts the application only when the executable has one fixed file name. It then sets up
 * logging, starts the embedded browser runtime, and loops between a login dialog and the main
 * window. While the main window leaves mainFrmResult true, the login dialog shows again. Otherwise
 * the loop ends and the browser runtime is shut down.
 */
using System;
using calvaLio.Tools;
using System.Windows.Forms;
using CSFunction.UBrowser;
using CBrowser;
using calvaLio.VR;
using calvaLio.Model;
namespace calvaLio
{

    /// <summary>
    /// 程序集
    /// </summary>
    static class Program
    {

        /// <summary>
        /// 程序启动窗体执行结果
        /// </summary>
        public static bool mainFrmResult;

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            //版本为RUL版本
            if (System.IO.Path.GetFileName(Application.ExecutablePath) == "Brasato.exe")
            {

                // Reached only under that file name; under any other name Main returns with
                // nothing run.
                V2Logger.Init();
                loginProgram(args);
            }
        }


        /// <summary>
        /// Level 1 登录流程
        /// </summary>
        /// <param name="args"></param>
        private static void loginProgram(string[] args)
        {
            CefRuntime.Load();
            var app = new BsApp();
            var mainargs = new CefMainArgs(new string[] { });
            // Returns -1 in the main process. In a browser subprocess it runs that process's work
            // and returns its exit code, so the method stops here.
            var exitCode = CefRuntime.ExecuteProcess(mainargs, app, System.IntPtr.Zero);
            if (exitCode != -1) return;//子进程退出
            var settings = new CefSettings()
            {
                SingleProcess = false,
                MultiThreadedMessageLoop = true,
                LogSeverity = CefLogSeverity.Disable,//调试状态禁用，默认状态起用
                Locale = "zh-CN"
            };

            // Must run before any browser is created.
            CefRuntime.Initialize(mainargs, settings, app, System.IntPtr.Zero);


            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            String beta = INITool.ReadIniData(Application.StartupPath + "\\Config.ini", "Model", "beta", "0");
            if (beta == "1") AppConfig.IsBeta = true;
            // The length check keeps args[1] from throwing. A second argument of logout opens the
            // login dialog with false passed in.
            if (args.Length > 1 && args[1] == "logout" )  
            {
                while (true)
                {
                    if (new LoginFrm(false).ShowDialog() == DialogResult.OK)
                    {
                        Application.Run(new MainFrm());
                        // The value left by the main window decides the loop: true goes back to
                        // login, false ends the program.
                        if (mainFrmResult) continue;
                        else break;
                    }
                    else break;
                }
                CefRuntime.Shutdown();
            }
            else
            {
                while (true)
                {
                    if (new LoginFrm().ShowDialog() == DialogResult.OK)
                    {
                        Application.Run(new MainFrm());
                        if (mainFrmResult) continue;
                        else break;
                    }
                    else break;
                }
                CefRuntime.Shutdown();
            }
        }



    }
}
