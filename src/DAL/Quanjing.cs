/*
 * Reads and writes the local quanjing table through ASSQL, with values bound by position to @p0,
 * @p1 and so on. Each row belongs to one account through u_id and may sit in a folder through
 * s_id. The listing methods filter by the logged-in account, and Add, Update and Delete work on
 * single rows. Exists and UpdateTime match q_id across every account.
 */
using CSFunction;
using System;
using System.Data;

namespace calvaLio.DAL
{
    /// <summary>
    /// 本地全景（quanjing 表）。同一全景可由本机的多个账号各下载一条记录，文件只存一份。
    /// </summary>
    public class Quanjing
    {
        /// <summary>
        /// Shared column list, so every listing returns the same columns in the same order.
        /// </summary>
        private const string FIELDS = "select q_id,q_title,q_thumbnail,q_archive,q_icon,q_intro,q_mob,q_pc,q_qrcode,q_sharetitle,q_version,q_k,u_id,s_id,q_time from quanjing";

        private static string userid
        {
            // Falls back to an empty id when nobody is logged in or the user has no id, so the
            // listings then match rows by u_id = '' and u_id <> ''.
            get { return Loginer.user == null ? "" : Loginer.user.userid ?? ""; }
        }

        /// <summary>
        /// 当前账号不在文件夹中的全景
        /// </summary>
        public DataTable GetRootList()
        {
            // ifnull treats a null folder and an empty folder the same; Add stores a null sortid
            // as "", so both mean the root.
            return ASSQL.Query(FIELDS + " where u_id=@p0 and ifnull(s_id,'')='' order by q_time desc", userid).Tables[0];
        }

        public DataTable GetListBySort(string sortid)
        {
            return ASSQL.Query(FIELDS + " where s_id=@p0 order by q_time desc", sortid).Tables[0];
        }

        /// <summary>
        /// 临时全景：本机其他账号下载的全景
        /// </summary>
        public DataTable GetTempList()
        {
            return ASSQL.Query(FIELDS + " where u_id<>@p0 order by q_time desc", userid).Tables[0];
        }

        /// <summary>
        /// 加入（或替换）一条全景记录
        /// </summary>
        public void Add(Model.Quanjing m)
        {
            // replace into overwrites a row that collides on a unique key, and q_time is reset to
            // now, so re-adding a panorama moves it to the top of the lists ordered by q_time
            // desc.
            ASSQL.ExecuteSql("replace into quanjing(q_id,q_title,q_thumbnail,q_archive,q_icon,q_intro,q_mob,q_pc,q_qrcode,q_sharetitle,q_version,q_k,u_id,s_id,q_time) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14)",
                m.sid, m.title, m.thumbnail, m.archive, m.icon, m.intro, m.mob, m.pc, m.qrcode, m.sharetitle, m.version, m.k, m.userid, m.sortid ?? "", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        public void Update(Model.Quanjing m)
        {
            // The key values take @p0 (sid) and @p1 (userid), and the updated columns start at
            // @p2; q_time is not changed.
            ASSQL.ExecuteSql("update quanjing set q_title=@p2,q_thumbnail=@p3,q_archive=@p4,q_icon=@p5,q_intro=@p6,q_mob=@p7,q_pc=@p8,q_qrcode=@p9,q_sharetitle=@p10,q_version=@p11,q_k=@p12,s_id=@p13 where q_id=@p0 and u_id=@p1",
                m.sid, m.userid, m.title, m.thumbnail, m.archive, m.icon, m.intro, m.mob, m.pc, m.qrcode, m.sharetitle, m.version, m.k, m.sortid);
        }

        public void Delete(string id, string userid)
        {
            ASSQL.ExecuteSql("delete from quanjing where q_id=@p0 and u_id=@p1", id, userid);
        }

        /// <summary>
        /// 是否还有账号的记录指向该全景
        /// </summary>
        public bool Exists(string id)
        {
            // Counts rows for every u_id, unlike Delete, which removes only one account's row.
            return ASSQL.Exists("select count(*) from quanjing where q_id=@p0", id);
        }

        /// <summary>
        /// 记录最近浏览时间
        /// </summary>
        public void UpdateTime(string id)
        {
            // Sets the time on every account's row with this q_id, not just the current account's
            // row.
            ASSQL.ExecuteSql("update quanjing set q_time=@p1 where q_id=@p0", id, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }
}
