/*
 * Downloads a panorama named by a web message. The id after the last slash is sent to
 * NetConnect.updata, and the JSON it returns becomes a Quanjing owned by the logged-in user. An
 * existing local record is removed and DeleteQJHandler raised, with the sid as sender, before
 * Downloadlist.add queues the download. Failures appear in a message box.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using calvaLio.Model;

namespace calvaLio
{
    /// <summary>
    /// 下载网页上的全景：取全景信息（NetConnect.updata）后交给 Downloadlist
    /// </summary>
    public static class DownQJ
    {
        /// <summary>
        /// 本地全景记录被删除
        /// </summary>
        public static event EventHandler DeleteQJHandler;

        /// <summary>
        /// msg 为网页的下载消息，最后一段为全景 id
        /// </summary>
        public static void Down(string msg)
        {
            // With no slash in msg, LastIndexOf gives -1, so the whole message is used as the id.
            string sid = msg.Substring(msg.LastIndexOf('/') + 1);
            NetConnect nc = new NetConnect();
            nc.OnRequest += (s, e) =>
            {
                Model.Quanjing qj = ((JToken)s).ToObject<Model.Quanjing>();
                qj.userid = Loginer.user.userid;
                DAL.Quanjing dal = new DAL.Quanjing();
                // 重新下载：先删去本账号的旧记录，下载完成后再加入
                if (dal.Exists(qj.sid))
                {
                    dal.Delete(qj.sid, qj.userid);
                    if (DeleteQJHandler != null) DeleteQJHandler(qj.sid, EventArgs.Empty);
                }
                Downloadlist.add(new DownFile { quanjing = qj, sid = qj.sid, title = qj.title });
            };
            nc.OnFailure += (s, e) => MessageBox.Show(s.ToString(), "提示");
            nc.updata(sid);
        }
    }
}
