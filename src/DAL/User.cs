/*
 * Stores saved login accounts in the users table. Flags are written with bool.ToString, i.e.
 * "True" or "False", which matches the literal in UpdateAtuo. Add and Update both stamp u_time
 * with the current time, so GetList, ordered by u_time descending, puts the most recently saved
 * account first. GetList appends its filter text directly and binds no values.
 */
using CSFunction;
using System;
using System.Data;

namespace calvaLio.DAL
{
    /// <summary>
    /// 本地保存的登录账号（users 表）
    /// </summary>
    public class User
    {
        public DataTable GetList(string where)
        {
            string sql = "select u_id,u_username,u_pwd,u_isSave,u_isAuto,u_time from users";
            if (where.Length > 0) sql += " where " + where;
            return ASSQL.Query(sql + " order by u_time desc").Tables[0];
        }

        /// <summary>
        /// 取消所有账号的自动登录
        /// </summary>
        public void UpdateAtuo()
        {
            // Clears the auto-login flag on every row, with no filter.
            ASSQL.ExecuteSql("update users set u_isAuto='False'");
        }

        public void Add(Model.User model)
        {
            ASSQL.ExecuteSql("insert into users(u_id,u_username,u_pwd,u_isSave,u_isAuto,u_time) values(@p0,@p1,@p2,@p3,@p4,@p5)",
                model.userid, model.username, model.password, model.isSave.ToString(), model.isAuto.ToString(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        public void Update(Model.User model)
        {
            ASSQL.ExecuteSql("update users set u_username=@p1,u_pwd=@p2,u_isSave=@p3,u_isAuto=@p4,u_time=@p5 where u_id=@p0",
                model.userid, model.username, model.password, model.isSave.ToString(), model.isAuto.ToString(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        /// <summary>
        /// 离线登录：按用户名和密码取账号
        /// </summary>
        public Model.User GetModel(string username, string pwd)
        {
            // Only id, name, password and time are selected, so the returned model's isSave and
            // isAuto keep their defaults; the first matching row is used and null means no match.
            DataTable dt = ASSQL.Query("select u_id,u_username,u_pwd,u_time from users where u_username=@p0 and u_pwd=@p1", username, pwd).Tables[0];
            if (dt.Rows.Count == 0) return null;
            DataRow dr = dt.Rows[0];
            return new Model.User { userid = dr["u_id"].ToString(), username = dr["u_username"].ToString(), password = dr["u_pwd"].ToString(), time = dr["u_time"].ToString() };
        }

        public void Delete(string id)
        {
            ASSQL.ExecuteSql("delete from users where u_id=@p0", id);
        }
    }
}
