using log4net;
using log4net.Appender;
using log4net.Layout;
using System;
using System.IO;

namespace calvaLio.Tools
{
    /// <summary>
    /// 日志初始化（log4net）
    /// </summary>
    public static class V2Logger
    {
        public static void Init()
        {
            var layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
            layout.ActivateOptions();
            // The live file is always log/brasato.log beside the program. Rolled files get a date
            // suffix.
            var appender = new RollingFileAppender
            {
                File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "brasato.log"),
                AppendToFile = true,
                RollingStyle = RollingFileAppender.RollingMode.Date,
                StaticLogFileName = true,
                Layout = layout
            };
            // log4net components need ActivateOptions before use.
            appender.ActivateOptions();
            // Adds the appender to the root logger, so calling Init twice writes each line twice.
            log4net.Config.BasicConfigurator.Configure(appender);
        }
    }
}
