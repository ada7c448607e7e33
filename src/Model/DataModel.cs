/*
 * Builds SQL text for one table through chained calls and runs it through CSFunction.ASSQL. where,
 * like, update and insert collect column-to-value pairs in dictionaries. The terminal calls
 * update(), insert(), count, find and del turn those pairs into a statement and clear them, so an
 * instance carries one statement at a time. Values are Base64-encoded with Function.Base64 before
 * they enter the SQL, and each cell read back through getDataTable is decoded. A separate chain,
 * addKey through commit and then creat, assembles the column definitions for CREATE TABLE.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace calvaLio.Model
{
    public class DataModel
    {
        string table;
        /// <summary>
        /// Holds the text of the most recent statement built; it is kept after the statement runs.
        /// </summary>
        string lastSql;
        /// <summary>
        /// Holds the column definition under construction: addKey starts it, and the type and
        /// constraint calls extend it until commit.
        /// </summary>
        string creatKeyItem;


        #region 公共方法
        public static DataModel newInstance(String table)
        {
            return new DataModel(table);
        }
        #endregion

        /// <summary>
        /// Equality conditions, stored one entry per column; a later call for the same column
        /// replaces the earlier value.
        /// </summary>
        Dictionary<String, String> dicWhere = new System.Collections.Generic.Dictionary<string, string>();
        Dictionary<String, String> dicLike = new System.Collections.Generic.Dictionary<string, string>();
        Dictionary<String, String> dicInsert = new System.Collections.Generic.Dictionary<string, string>();
        Dictionary<String, String> dicUpdate = new System.Collections.Generic.Dictionary<string, string>();

        private DataModel( String table )
        {
            this.table = table;
        }

        /// <summary>
        /// Holds the committed column definitions, each followed by a comma; creat removes the last
        /// comma.
        /// </summary>
        private string creatKey = "";

        /// <summary>
        /// Starts a new column definition and discards any uncommitted one.
        /// </summary>
        public DataModel addKey(String key)
        {
            creatKeyItem = " `" + key + "`";

            return this;
        }

        public DataModel varchar(int length)
        {
            creatKeyItem += " varchar(" + length + ")";
            return this;
        }

        public DataModel text()
        {
            creatKeyItem += " text";
            return this;
        }

        public DataModel notNull()
        {
            creatKeyItem += " NOT NULL";

            return this;
        }

        public DataModel primaryKey()
        {
            creatKeyItem += " PRIMARY KEY";

            return this;
        }


        /// <summary>
        /// Runs at once, outside the addKey and commit chain, and names the index after the column.
        /// </summary>
        public DataModel setIndex( String key )
        {
            lastSql = "CREATE INDEX "+key+" ON "+table+" ("+key+")";

            Exists(lastSql);
            return this;
        }

        public void commit()
        {
            creatKey += creatKeyItem + ",";
        }

        /// <summary>
        /// Example: addKey("id").varchar(32).primaryKey().commit(); addKey("name").text().commit();
        /// creat() runs CREATE TABLE `t` ( `id` varchar(32) PRIMARY KEY, `name` text). With nothing
        /// committed, Substring(0, -1) throws. Both builders are reset afterwards.
        /// </summary>
        public bool creat()
        {
            creatKey = creatKey.Substring(0, creatKey.Length - 1);

            lastSql = "CREATE TABLE `" + table + "` ("+ creatKey + ")";

            creatKey = "";
            creatKeyItem = "";
            return Exists(lastSql);
            
        }


        

        public void clean()
        {
            dicLike.Clear();
            dicWhere.Clear();
            dicUpdate.Clear();
            dicInsert.Clear();
        }

        /// <summary>
        /// Removes an existing entry so that the following Add cannot throw on a duplicate key; the
        /// newest value for a column wins.
        /// </summary>
        private void cheak(Dictionary<String, String> dic, String key)
        {
            if (dic.ContainsKey(key))
            {
                dic.Remove(key);
            }
        }

        #region Sql 查询方法


        /// <summary>
        /// Returns true when ASSQL.Exists runs without throwing and false on any exception, whose
        /// message goes to the console; ASSQL.Exists's own return value is ignored.
        /// </summary>
        public bool Exists( String sql )
        {
            try {
                CSFunction.ASSQL.Exists(sql);
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }

        }

        private DataSet Query(String sql)
        {
            try
            {
                return CSFunction.ASSQL.Query(sql);
            }
            catch (Exception e)
            {
                return null;
            }

           
        }
        #endregion

        void creatSql( String act )
        {
            String temp = "";
            String whereOperator = " AND";
            foreach (KeyValuePair<String, String> kvp in dicWhere)
            {
                temp += creatWhereItem(kvp, whereOperator);
            }


        }

        /// <summary>
        /// Joins one fragment per entry, each ending in the separator, and returns null rather than
        /// empty for an empty dictionary so that creatWhere can tell the cases apart.
        /// </summary>
        private string creatItem( Dictionary<String, String> dic, String whereOperator)
        {
            String result = null;
            foreach (KeyValuePair<String, String> kvp in dic)
            {
                result += creatWhereItem(kvp, whereOperator);
            }

            if(result == null)
            {
                return null;
            }

            return result;
        }

        private string creatLikeItem(Dictionary<String, String> dic, String whereOperator)
        {
            String result = null;
            foreach (KeyValuePair<String, String> kvp in dic)
            {
                result += creatLikeItem(kvp, whereOperator);
            }

            if (result == null)
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Example: with where("a","x") and where("b","y") the items read " `a`='…'  AND `b`='…'
        /// AND", and cutting 4 characters removes the final " AND". Conditions from where and like
        /// are joined with AND, and with neither the result is empty.
        /// </summary>
        private String creatWhere()
        {
           

            String whereSql = creatItem(dicWhere, " AND");
            String likeSql = creatLikeItem(dicLike, " AND");
            if ( whereSql == null && likeSql == null )
            {
                return "";
            }

            if (whereSql != null)
            {
                whereSql = whereSql.Substring(0, whereSql.Length - 4);
            }
            if (likeSql != null)
            {
                likeSql = likeSql.Substring(0, likeSql.Length - 4);
            }

            if( whereSql == null && likeSql != null)
            {
                return " WHERE" + likeSql;
            }
            else if (whereSql != null && likeSql != null)
            {
                return " WHERE" + whereSql + " AND " + likeSql;
            }

            return " WHERE" + whereSql;

            
        }

        /// <summary>
        /// Cutting 2 characters drops the trailing " ," of the last item; with no update values the
        /// statement gets no SET clause.
        /// </summary>
        private String creatUpdate()
        {
            String result = creatItem(dicUpdate, " ,");

            if (result == null)
            {
                return "";
            }

            result = result.Substring(0, result.Length - 2);

            return " SET" + result;
        }

        /// <summary>
        /// The value is Base64-encoded before it is quoted, so the condition compares against the
        /// stored Base64 text; the column name is not encoded.
        /// </summary>
        private String creatWhereItem(KeyValuePair<String, String> kvp, String whereOperator)
        {
            return " `" + kvp.Key + "`='"+ Function.Base64.EncodeBase64(kvp.Value) + "' " + whereOperator;
        }

        /// <summary>
        /// The pattern, with % on both sides, is matched against the encoded column text.
        /// </summary>
        private String creatLikeItem(KeyValuePair<String, String> kvp, String whereOperator)
        {
            return " `" + kvp.Key + "` LIKE '%"+ Function.Base64.EncodeBase64(kvp.Value) + "%' " + whereOperator;
        }

        #region 基础SQL方法
        /// <summary>
        /// A null value leaves the condition out rather than adding an IS NULL test.
        /// </summary>
        public DataModel where( String key, String value )
        {
            if (value == null)
                return this;

            cheak(dicWhere, key);

            dicWhere.Add(key, value);

            return this;
        }

        public DataModel like(String key, String value)
        {
            if (value == null)
                return this;

            cheak(dicLike, key);

            dicLike.Add(key, value);

            return this;
        }

        /// <summary>
        /// Unlike where, a null value is stored here and later passed to EncodeBase64.
        /// </summary>
        public DataModel update( String key, String value)
        {
            cheak(dicUpdate, key);

            dicUpdate.Add(key, value);
            return this;
        }

        public DataModel insert(String key, String value)
        {
            cheak(dicInsert, key);

            dicInsert.Add(key, value);
            return this;
        }
        #endregion




        #region 特殊SQL方法


        /// <summary>
        /// SET comes from dicUpdate and WHERE from dicWhere and dicLike; with no conditions the
        /// UPDATE applies to every row. The pairs are cleared before the statement runs.
        /// </summary>
        public bool update()
        {
            lastSql = "UPDATE `" + table + "`";

            lastSql += creatUpdate();

            lastSql += creatWhere(); ;

            clean();

            return Exists(lastSql);
        }


        /// <summary>
        /// Columns and encoded values are listed in dictionary order. This method calls
        /// ASSQL.Exists directly, so its exceptions reach the caller and its result is passed
        /// through.
        /// </summary>
        public bool insert()
        {
            String key = "(", value = "(";

            foreach (KeyValuePair<string, string> kvp in dicInsert)
            {
                key += "`" + kvp.Key + "`,";
                value += "'" + Function.Base64.EncodeBase64(kvp.Value) + "',";
            }
            key = key.Substring(0, key.Length - 1)+")";
            value = value.Substring(0, value.Length - 1) + ")";
            lastSql = "INSERT INTO `" + table + "` "+key+" VALUES " + value;
            clean();
             return CSFunction.ASSQL.Exists(lastSql);
        }


        /// <summary>
        /// Returns the first cell of the first row. A failed query or an unparsable value returns
        /// 0, the same as no match, and the pairs are cleared either way.
        /// </summary>
        public int count()
        {

            lastSql = "SELECT count(*) as c FROM `" + table + "`";

            lastSql += creatWhere();


            try
            {
                DataSet ds = CSFunction.ASSQL.Query(lastSql);

                DataTable dt = ds.Tables[0];
                int count = int.Parse(dt.Rows[0][0].ToString());
                clean();
                return count;
            }
            catch
            {
                clean();
                return 0;
            }
        }

        /// <summary>
        /// 载入数据
        /// </summary>
        public DataTable find()
        {

            // getDataTable is called without a try here, so query errors reach the caller.
            lastSql = "SELECT * FROM `" + table + "`";

            lastSql += creatWhere();

            return getDataTable();

        }

        public DataTable find( int page,int count )
        {

            string where = creatWhere();

            // page counts from 0, as the scene lists' pages do
            lastSql = "select * from "+table+" "+ where + " limit @p0 offset @p1";

            try
            {
                return getDataTable(count, page * count);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("严重的异常：find：" + lastSql + "\r\n" + e);
                return null;
            }

        }

        /// <summary>
        /// Clears the pairs before querying, since the WHERE text is already in lastSql. Each cell
        /// of each row is then replaced in place with the Base64-decoded form of its string value.
        /// </summary>
        private DataTable getDataTable(params object[] values)
        {
            clean();
            DataSet ds = CSFunction.ASSQL.Query(lastSql, values);

            DataTable dt = ds.Tables[0];


            foreach ( DataRow dr in dt.Rows)
            {
                for(int idx = 0; idx < dt.Columns.Count; idx ++)
                {
                    dr[idx] = Function.Base64.DecodeBase64(dr[idx].ToString()) ;
                }
            }


            return dt;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        public bool del()
        {

            // Returns false without running when there is no where or like condition, so it never
            // issues a DELETE without WHERE; the pairs are cleared before that check either way.
            lastSql = "DELETE FROM `" + table + "`";

            string where = creatWhere();
            clean();

            if( where.Length == 0)
            {
                return false;
            }

            lastSql += where;

            return Exists(lastSql);
        }
        #endregion


    }
}
