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

    }
}
