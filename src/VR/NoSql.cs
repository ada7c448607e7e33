using CSFunction;
using System.Data;

namespace calvaLio.VR
{
    /// <summary>
    /// 键值存储（本地数据库 nosql 表）
    /// </summary>
    public static class NoSql
    {
        public static void put(string key, string value)
        {
            ASSQL.ExecuteSql("replace into nosql(k,v) values(@p0,@p1)", key, value);
        }

        public static int getInt(string key, int def)
        {
            DataTable dt = ASSQL.Query("select v from nosql where k=@p0", key).Tables[0];
            int v;
            if (dt.Rows.Count > 0 && int.TryParse(dt.Rows[0][0].ToString(), out v)) return v;
            return def;
        }

        public static void putInt(string key, int value)
        {
            put(key, value.ToString());
        }

    }
}
