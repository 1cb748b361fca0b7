/*
 * Reads and writes rows of the statistics table on SQL Server through DBHelper. Every typed read
 * goes through GetStatisticsBySql, which maps each result row to a Statistics object field by
 * field. The two paging reports build their own SQL and return ArrayLists of Hashtables. Writes go
 * through Execute, which returns DBHelper's affected-row count and prints then rethrows any
 * failure. Date filters always arrive as @start and @end parameters built by DateRange; the only
 * text placed directly into SQL is a checked column name and integer page arithmetic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio.Mssql
{
    /// <summary>
    /// 访问统计（statistics 表）的 SQL Server 数据访问，与 ValdeVio.Access.StatisticsService 结果相同；
    /// 分页在 SQL 中完成，页码从 1 开始
    /// </summary>
    public class StatisticsService : IStatisticsService
    {
        #region 查询
        /// <summary>
        /// 统计数据sql语句 获得对象list
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <returns></returns>
        public IList<Statistics> GetStatisticsBySql(string sqlStr)
        {
            // Passes a zero-length parameter array, so both overloads share one mapping path.
            return GetStatisticsBySql(sqlStr, new SqlParameter[0]);
        }

        /// <summary>
        /// 带参数的统计数据sql语句 获得对象list
        /// </summary>
        public IList<Statistics> GetStatisticsBySql(string sqlStr, params SqlParameter[] paras)
        {
            IList<Statistics> list = new List<Statistics>();
            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    // A fresh object per row; any field not set below keeps the default value from
                    // Statistics.
                    Statistics item = new Statistics();
                    // 每个字段单独 try：分组查询只取 ip 列，其余属性保持默认值
                    try { item.DateAdded = Convert.ToDateTime(dr["date_added"]); } catch { }
                    try { item.Domain = dr["domain"].ToString(); } catch { }
                    try { item.FirstTime = dr["firsttime"].ToString(); } catch { }
                    // Convert.ToInt32 and Convert.ToDateTime throw on DBNull, so a NULL ID or
                    // date_added is skipped the same way as a missing column. ToString on DBNull
                    // gives an empty string instead.
                    try { item.Id = Convert.ToInt32(dr["ID"]); } catch { }
                    try { item.IP = dr["ip"].ToString(); } catch { }
                    try { item.LastTime = dr["lasttime"].ToString(); } catch { }
                    try { item.PageUrl = dr["pageurl"].ToString(); } catch { }
                    try { item.Referer = dr["referer"].ToString(); } catch { }
                    try { item.SearchText = dr["search_text"].ToString(); } catch { }
                    try { item.TimeZone = dr["timezone"].ToString(); } catch { }
                    list.Add(item);
                }
                return list;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // The message goes to the console and the exception still reaches the caller, so a
                // partly filled list is never returned.
                throw ex;
            }
        }

        /// <summary>
        /// 根据时间段来得到统计信息列表；group 为 "ip" 时每个 IP 一行（独立 IP 数）
        /// </summary>
        /// <param name="dateStart">开始时间，如 2020-01-31 10:00:00</param>
        /// <param name="dateEnd">结束时间（含）</param>
        /// <param name="group">"" 或分组列名</param>
        /// <returns></returns>
        public IList<Statistics> GetStatisticsByDateTime(string dateStart, string dateEnd, string group)
        {
            // between is inclusive at both ends, so a row stamped exactly at dateEnd is counted.
            string sqlStr = "select * from [statistics] where [date_added] between @start and @end";
            // A null group also enters this branch and then fails IsColumnName, so it returns null
            // rather than the ungrouped list.
            if (group != "")
            {
                // 列名直接放进语句，只允许字母、数字和下划线；分组时只能选出分组列
                if (!IsColumnName(group))
                {
                    return null;
                }
                // Example: group "ip" gives select [ip] ... group by [ip], one row per distinct IP
                // in the range. The mapper fills only IP and leaves every other field at its
                // default, so list.Count is the number of distinct IPs.
                sqlStr = "select [" + group + "] from [statistics] where [date_added] between @start and @end group by [" + group + "]";
            }
            try
            {
                // Text that Convert.ToDateTime cannot parse throws inside DateRange and lands in
                // the catch below, so bad dates and database errors both come back as null.
                return GetStatisticsBySql(sqlStr, DateRange(dateStart, dateEnd));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 搜索排名统计
        /// </summary>
        /// <param name="dateStart">开始日期</param>
        /// <param name="dateEnd">结束日期（含当天）</param>
        /// <param name="currentPage">当前页</param>
        /// <param name="rowPage">每页行数</param>
        /// <returns></returns>
        public ArrayList GetStatisticsByGroup(string dateStart, string dateEnd, int currentPage, int rowPage)
        {
            try
            {
                ArrayList rows = new ArrayList();
                SqlParameter[] paras = new SqlParameter[0];
                // 每行一个 (search_text, domain) 及其次数，次数多的在前；取到本页末尾为止
                string strSql = "select top " + (currentPage * rowPage) + " [search_text],[domain],count(*) as search_num from [statistics] where ";
                // Both dates must be non-empty to filter; if either is "" the ranking covers the
                // whole table. The appended times stretch the range over whole days, so dateEnd
                // itself is included.
                if (dateStart != "" && dateEnd != "")
                {
                    strSql += "[date_added] between @start and @end and ";
                    paras = DateRange(dateStart + " 00:00:00", dateEnd + " 23:59:59");
                }
                // The where text always ends with this condition, so the optional date test joined
                // before it with and stays valid SQL. Rows with empty search_text are never
                // counted.
                strSql += "[search_text]!='' group by [search_text],[domain] order by search_num desc";
                // Example: currentPage 3 and rowPage 10 give top 30, and the loop below keeps rows
                // 20 to 29. A page past the end of the data yields an empty list, and a negative
                // TOP makes the query fail and return null.
                DataTable dt = DBHelper.GetDataSet(strSql, paras);
                // 分组没有单一的键可供 not in，前面各页的行在这里跳过
                for (int i = (currentPage - 1) * rowPage; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    Hashtable ht = new Hashtable();
                    ht.Add("search_text", dr["search_text"].ToString());
                    ht.Add("domain", dr["domain"].ToString());
                    // All three values are stored as strings, the count included.
                    ht.Add("count", dr["search_num"].ToString());
                    rows.Add(ht);
                }
                return rows;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 具体某条记录信息（最新的在前）
        /// </summary>
        /// <param name="search_text">关键词，"" 不限</param>
        /// <param name="domain">搜索引擎域名，"" 不限</param>
        /// <param name="start_time">开始日期</param>
        /// <param name="end_time">结束日期（含当天）</param>
        /// <param name="size">每页行数</param>
        /// <param name="page">当前页</param>
        /// <returns></returns>
        public ArrayList Getstatisticinf(string search_text, string domain, string start_time, string end_time, int size, int page)
        {
            try
            {
                ArrayList rows = new ArrayList();
                List<SqlParameter> paras = new List<SqlParameter>();
                string where = "";
                // Each optional condition ends in "and ", and the fixed search_text test closes
                // the chain, so any combination of the three filters forms a valid clause.
                if (search_text != "")
                {
                    where += "[search_text]=@search_text and ";
                    paras.Add(new SqlParameter("@search_text", search_text));
                }
                if (domain != "")
                {
                    where += "[domain]=@domain and ";
                    paras.Add(new SqlParameter("@domain", domain));
                }
                if (start_time != "" && end_time != "")
                {
                    where += "[date_added] between @start and @end and ";
                    // Same whole-day widening as in GetStatisticsByGroup; both dates must be
                    // non-empty for the range to apply.
                    paras.AddRange(DateRange(start_time + " 00:00:00", end_time + " 23:59:59"));
                }
                where += "[search_text]!=''";
                // 前 (page-1)*size 行的 ID 排除在外，再取 size 行；ID 作为同一时间的次序
                string order = " order by [date_added] desc,[ID] desc";
                // The same where text and parameter names appear in both the outer query and the
                // subquery, so one parameter array serves both. Example: page 3 and size 20
                // exclude the first 40 IDs in this order and take the next 20. On page 1 the
                // subquery is top 0, the not in list is empty and nothing is excluded.
                string strSql = "select top " + size + " * from [statistics] where " + where
                    + " and [ID] not in (select top " + ((page - 1) * size) + " [ID] from [statistics] where " + where + order + ")" + order;
                DataTable dt = DBHelper.GetDataSet(strSql, paras.ToArray());
                foreach (DataRow dr in dt.Rows)
                {
                    Hashtable ht = new Hashtable();
                    // The keys differ from the column names: date_added is stored under datatime
                    // and ip under IP.
                    ht.Add("datatime", Convert.ToString(dr["date_added"]));
                    ht.Add("IP", Convert.ToString(dr["ip"]));
                    ht.Add("pageurl", Convert.ToString(dr["pageurl"]));
                    rows.Add(ht);
                }
                return rows;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加统计
        /// </summary>
        /// <param name="statistics">统计对象</param>
        /// <returns></returns>
        public int AddStatistics(Statistics statistics)
        {
            // Returns the affected-row count from Execute, 1 for a stored visit; a database error
            // propagates instead of producing a count.
            return Execute("insert into [statistics]([referer],[pageurl],[firsttime],[lasttime],[timezone],[ip],[search_text],[domain],[date_added])" +
                "values(@referer,@pageurl,@firsttime,@lasttime,@timezone,@ip,@search_text,@domain,@date_added)",
                new SqlParameter("@referer", statistics.Referer), new SqlParameter("@pageurl", statistics.PageUrl),
                new SqlParameter("@firsttime", statistics.FirstTime), new SqlParameter("@lasttime", statistics.LastTime),
                new SqlParameter("@timezone", statistics.TimeZone), new SqlParameter("@ip", statistics.IP),
                new SqlParameter("@search_text", statistics.SearchText), new SqlParameter("@domain", statistics.Domain),
                new SqlParameter("@date_added", statistics.DateAdded));
        }

        /// <summary>
        /// 根据属性值添加统计
        /// </summary>
        /// <param name="dateAdded">date_added，可转换为日期的文本</param>
        /// <returns></returns>
        public int AddStatistics(string referer, string pageUrl, string firstTime, string lastTime, string timeZone, string ip, string searchText, string domain, string dateAdded)
        {
            // Convert.ToDateTime runs while the argument list is built, so unparseable dateAdded
            // text throws FormatException before any SQL is sent, and nothing here catches it.
            return Execute("insert into [statistics]([referer],[pageurl],[firsttime],[lasttime],[timezone],[ip],[search_text],[domain],[date_added])" +
                "values(@referer,@pageurl,@firsttime,@lasttime,@timezone,@ip,@search_text,@domain,@date_added)",
                new SqlParameter("@referer", referer), new SqlParameter("@pageurl", pageUrl),
                new SqlParameter("@firsttime", firstTime), new SqlParameter("@lasttime", lastTime),
                new SqlParameter("@timezone", timeZone), new SqlParameter("@ip", ip),
                new SqlParameter("@search_text", searchText), new SqlParameter("@domain", domain),
                new SqlParameter("@date_added", Convert.ToDateTime(dateAdded)));
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改统计（所有列一并写回）
        /// </summary>
        /// <param name="statistics">统计对象</param>
        /// <returns></returns>
        public int ModifyStatistics(Statistics statistics)
        {
            // Every column is overwritten from the object, so load the row first and change only
            // what is needed. A result of 0 means no row has that ID.
            return Execute("update [statistics] set [referer]=@referer,[pageurl]=@pageurl,[firsttime]=@firsttime,[lasttime]=@lasttime," +
                "[timezone]=@timezone,[ip]=@ip,[search_text]=@search_text,[domain]=@domain,[date_added]=@date_added where [ID]=@ID",
                new SqlParameter("@referer", statistics.Referer), new SqlParameter("@pageurl", statistics.PageUrl),
                new SqlParameter("@firsttime", statistics.FirstTime), new SqlParameter("@lasttime", statistics.LastTime),
                new SqlParameter("@timezone", statistics.TimeZone), new SqlParameter("@ip", statistics.IP),
                new SqlParameter("@search_text", statistics.SearchText), new SqlParameter("@domain", statistics.Domain),
                new SqlParameter("@date_added", statistics.DateAdded), new SqlParameter("@ID", statistics.Id));
        }

        /// <summary>
        /// 根据属性值修改统计
        /// </summary>
        /// <returns></returns>
        public int ModifyStatistics(string referer, string pageUrl, string firstTime, string lastTime, string timeZone, string ip, string searchText, string domain, string dateAdded, int id)
        {
            // Same statement as the object overload. dateAdded is parsed as in AddStatistics and
            // throws before the update when it is not a date.
            return Execute("update [statistics] set [referer]=@referer,[pageurl]=@pageurl,[firsttime]=@firsttime,[lasttime]=@lasttime," +
                "[timezone]=@timezone,[ip]=@ip,[search_text]=@search_text,[domain]=@domain,[date_added]=@date_added where [ID]=@ID",
                new SqlParameter("@referer", referer), new SqlParameter("@pageurl", pageUrl),
                new SqlParameter("@firsttime", firstTime), new SqlParameter("@lasttime", lastTime),
                new SqlParameter("@timezone", timeZone), new SqlParameter("@ip", ip),
                new SqlParameter("@search_text", searchText), new SqlParameter("@domain", domain),
                new SqlParameter("@date_added", Convert.ToDateTime(dateAdded)), new SqlParameter("@ID", id));
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除统计
        /// </summary>
        /// <param name="id">统计id</param>
        /// <returns></returns>
        public int DeleteStatistics(int id)
        {
            // Returns 0, not an error, when no row has the given ID.
            return Execute("delete from [statistics] where [ID]=@ID", new SqlParameter("@ID", id));
        }
        #endregion

        /// <summary>
        /// @start、@end 两个日期参数；文本不是日期时抛出异常
        /// </summary>
        private static SqlParameter[] DateRange(string start, string end)
        {
            // Convert.ToDateTime parses with the current culture's rules; either endpoint failing
            // throws before any parameter is used.
            return new SqlParameter[] { new SqlParameter("@start", Convert.ToDateTime(start)), new SqlParameter("@end", Convert.ToDateTime(end)) };
        }

        /// <summary>
        /// Accepts only letters, digits and underscore; null and empty return false.
        /// char.IsLetterOrDigit also accepts non-Latin letters, while spaces, brackets and quotes
        /// fail, so a name that passes cannot close the surrounding [ ].
        /// </summary>
        private static bool IsColumnName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            foreach (char ch in name)
            {
                if (!char.IsLetterOrDigit(ch) && ch != '_')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Shared by every insert, update and delete: returns DBHelper's affected-row count, and on
        /// failure prints the message and rethrows to the caller.
        /// </summary>
        private static int Execute(string sql, params SqlParameter[] paras)
        {
            int line;
            try
            {
                line = DBHelper.ExecuteCommand(sql, paras);
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return line;
        }
    }
}
