/*
 * Downloads a panorama zip into a folder named by its sid and unpacks it with the tool at
 * AppConfig.zipPath through AppConfig.doCmd. It then deletes the zip, adds the record to the local
 * database and raises DownloadFileCompleted with the DownFile as sender. On an error or a cancel
 * it logs, shows a message and returns, so no record is added.
 */
using System;
using System.Windows.Forms;
using CSFunction;
using calvaLio.Model;
using calvaLio.VR;

namespace calvaLio
{
    /// <summary>
    /// 全景下载：压缩包下载到 qjDocPath\&lt;q_id&gt;\ 并解压，记录写入本地库后引发 DownloadFileCompleted
    /// </summary>
    public static class Downloadlist
    {
        public static event EventHandler DownloadFileCompleted;

        public static void add(DownFile df)
        {
            string dir = SysApi.qjDocPath + "\\" + df.sid + "\\";
            FileHelper.creat(dir);
            df.dl = new Download(df.quanjing.archive, dir + df.sid + ".zip");
            df.dl.DownloadFileCompleted += (s, e) =>
            {
                if (e.Error != null || e.Cancelled)
                {
                    FileHelper.logE("下载全景失败 " + df.sid + " " + e.Error);
                    MessageBox.Show("下载失败：" + df.title, "提示");
                    return;
                }
                // x with -y extracts without prompting, and -o takes the target folder joined to
                // the switch without a space.
                AppConfig.doCmd("\"" + AppConfig.zipPath + "\" x -y \"" + df.dl.path + "\" -o\"" + dir + "\\\"");
                FileHelper.del(df.dl.path);
                new DAL.Quanjing().Add(df.quanjing);
                if (DownloadFileCompleted != null) DownloadFileCompleted(df, EventArgs.Empty);
            };
            df.dl.Start();
        }
    }
}
