/*
 * Lists, adds and deletes panorama folders in the sort table; the list is sorted by name, and the
 * filter text is appended to the query with its values bound as @p0 and up.
 */
using CSFunction;
using System;
using System.Data;

namespace calvaLio.DAL
{
    /// <summary>
    /// 全景文件夹（sort 表）
    /// </summary>
    public class Sort
    {
        public DataTable GetList(string where, params object[] values)
        {
            string sql = "select s_id,s_name,u_id from sort";
            if (where.Length > 0) sql += " where " + where;
            return ASSQL.Query(sql + " order by s_name", values).Tables[0];
        }

        public void Add(Model.Sort model)
        {
            // A missing id gets a 32-character hex GUID ("N" format, no hyphens), written back to
            // the model so the caller can use it.
            if (string.IsNullOrEmpty(model.sortid)) model.sortid = Guid.NewGuid().ToString("N");
            ASSQL.ExecuteSql("insert into sort(s_id,s_name,u_id) values(@p0,@p1,@p2)", model.sortid, model.sname, model.userid ?? "");
        }

        public void Delete(string id)
        {
            ASSQL.ExecuteSql("delete from sort where s_id=@p0", id);
        }
    }
}
