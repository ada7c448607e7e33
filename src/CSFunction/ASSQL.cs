/*
 * Static SQLite access through one connection string shared by every call. Each method opens its
 * own connection, binds positional parameters as @p0, @p1 and so on, runs the statement and
 * disposes the connection. The static constructor initializes the native SQLite provider before
 * first use.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Data;
using System.Text.RegularExpressions;

namespace CSFunction
{
    /// <summary>
    /// 本地数据库访问（SQLite）。connectionString 可给出原有的 OLEDB 连接串，只取其中的 Data Source。
    /// </summary>
    public static class ASSQL
    {
        private static string _connectionString;

        public static string connectionString
        {
            get { return _connectionString; }
            set
            {
                // Example: "Provider=X;Data Source=data\app.db;" keeps only the path,
                // "data\app.db", with backslashes turned into the platform separator. A value
                // without Data Source= is used whole as the path, and null gives "Data Source=".
                Match m = Regex.Match(value ?? "", @"Data Source=([^;]*)", RegexOptions.IgnoreCase);
                _connectionString = "Data Source=" + (m.Success ? m.Groups[1].Value.Replace('\\', System.IO.Path.DirectorySeparatorChar) : value);
            }
        }

        static ASSQL()
        {
            SQLitePCL.Batteries_V2.Init();
        }

        private static SqliteCommand command(SqliteConnection conn, string sql, object[] values)
        {
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            // values[i] is bound to @p{i}; a null argument is bound as DBNull so it reaches SQLite
            // as NULL.
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        /// <summary>
        /// 执行语句，返回影响的行数。参数依次为 @p0, @p1 ...
        /// </summary>
        public static int ExecuteSql(string sql, params object[] values)
        {
            using (var conn = new SqliteConnection(connectionString))
            {
                conn.Open();
                return command(conn, sql, values).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 查询第一行第一列是否非零
        /// </summary>
        public static bool Exists(string sql, params object[] values)
        {
            using (var conn = new SqliteConnection(connectionString))
            {
                conn.Open();
                object scalar = command(conn, sql, values).ExecuteScalar();
                if (scalar == null || scalar == DBNull.Value) return false;
                long n;
                // A null or DBNull scalar gives false. A numeric scalar is true unless zero, so
                // COUNT(*) returning 0 gives false. A non-numeric scalar, such as text, counts as
                // true.
                return !long.TryParse(scalar.ToString(), out n) || n != 0;
            }
        }

        public static DataSet Query(string sql, params object[] values)
        {
            using (var conn = new SqliteConnection(connectionString))
            {
                conn.Open();
                DataSet ds = new DataSet();
                DataTable dt = new DataTable("ds");
                using (SqliteDataReader reader = command(conn, sql, values).ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                        dt.Columns.Add(reader.GetName(i), typeof(string));
                    while (reader.Read())
                    {
                        DataRow row = dt.NewRow();
                        for (int i = 0; i < reader.FieldCount; i++)
                            row[i] = reader.IsDBNull(i) ? (object)DBNull.Value : Convert.ToString(reader.GetValue(i));
                        dt.Rows.Add(row);
                    }
                }
                ds.Tables.Add(dt);
                return ds;
            }
        }
    }
}
