/*
 * Reads and writes visit records in the statistics table and builds report queries over them, all
 * through DBHelper. GetStatisticsBySql is the row-to-object mapper; GetStatisticsByDateTime builds
 * a date-range query, optionally grouped on one checked column, and passes it there. The two
 * report methods, GetStatisticsByGroup and Getstatisticinf, instead run paged queries and return
 * ArrayLists of Hashtables keyed by fixed names, with null on any failure. The writers escape text
 * through SqlText and either bind date_added as a parameter or, in the string overloads, quote the
 * caller's text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jaldenia_IDAL;
using Jaldenia_Models;
using System.Data;
using System.Collections;
using System.Data.OleDb;
using System.Data.Common;

namespace ValdeVio.Access
{
    public class StatisticsService : IStatisticsService
    {
        /// <summary>
        /// 统计数据sql语句 获得对象list
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <returns></returns>
        public IList<Statistics> GetStatisticsBySql(string sqlStr)
        {
            IList<Statistics> list = new List<Statistics>();

            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr);
                foreach (DataRow dr in dt.Rows)
                {
                    Statistics item = new Statistics();
                    // As in the other row mappers, each column read is guarded on its own, so a
                    // missing column or a value Convert rejects leaves that property at its
                    // default while the row is kept. Only DateAdded and Id are converted; every
                    // other field is copied as text, so a NULL column becomes an empty string.
                    try
                    {
                        item.DateAdded = Convert.ToDateTime(dr["date_added"]);
                    }
                    catch { }

                    #region
                    try
                    {
                        item.Domain = dr["domain"].ToString();
                    }
                    catch { }
                    try
                    {
                        item.FirstTime = dr["firsttime"].ToString();
                    }
                    catch { }
                    try
                    {
                        item.Id = Convert.ToInt32(dr["ID"]);
                    }
                    catch { }
                    try
                    {
                        item.IP = dr["ip"].ToString();
                    }
                    catch { }
                    try
                    {
                        item.LastTime = dr["lasttime"].ToString();
                    }
                    catch { }

                    try
                    {
                        item.PageUrl = dr["pageurl"].ToString();
                    }
                    catch { }
                    try
                    {
                        item.Referer = dr["referer"].ToString();
                    }
                    catch { }

                    try
                    {
                        item.SearchText = dr["search_text"].ToString();
                    }
                    catch { }

                    try
                    {
                        item.TimeZone = dr["timezone"].ToString();
                    }
                    catch { }
                    #endregion

                    list.Add(item);
                }
                return list;
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// 添加统计
        /// </summary>
        /// <param name="statistics">统计对象</param>
        /// <returns></returns>
        public int AddStatistics(Statistics statistics)
        {
            int line;

            // The date_added value from the object goes in as a parameter (whole seconds, as Jet
            // takes them), so no culture's date text reaches Access.
            string strSql = string.Format("insert into [statistics]([referer],[pageurl],[firsttime],[lasttime],[timezone],[ip],[search_text],[domain],[date_added])" +
                "values('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}',@date_added)", SqlText(statistics.Referer), SqlText(statistics.PageUrl), SqlText(statistics.FirstTime), SqlText(statistics.LastTime), SqlText(statistics.TimeZone), SqlText(statistics.IP),
                SqlText(statistics.SearchText), SqlText(statistics.Domain));
            try
            {
                line = DBHelper.ExecuteCommand(strSql, DBHelper.Para("@date_added", statistics.DateAdded));
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }

            return line;

        }
        /// <summary>
        /// 根据属性值添加统计
        /// </summary>
        /// <param name="referer">referer</param>
        /// <param name="pageUrl">页面URL</param>
        /// <param name="firstTime">firsttime</param>
        /// <param name="lastTime">lasttime</param>
        /// <param name="timeZone">timezone</param>
        /// <param name="ip">ip</param>
        /// <param name="searchText">search_text</param>
        /// <param name="domain">domain</param>
        /// <param name="dateAdded">date_added</param>
        /// <returns></returns>
        public int AddStatistics(string referer, string pageUrl, string firstTime, string lastTime, string timeZone, string ip, string searchText, string domain, string dateAdded)
        {
            int line;
            // Unlike the object overload, date_added arrives as caller text and goes into a quoted
            // literal, so the database has to parse it in whatever form the caller wrote it. All
            // nine values are quoted after SqlText, and a null one becomes ''.
            string strSql = string.Format("insert into statistics([referer],[pageurl],[firsttime],[lasttime],[timezone],[ip],[search_text],[domain],[date_added])" +
                "values('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}')", SqlText(referer), SqlText(pageUrl), SqlText(firstTime), SqlText(lastTime), SqlText(timeZone), SqlText(ip), SqlText(searchText), SqlText(domain), SqlText(dateAdded));
            try
            {
                line = DBHelper.ExecuteCommand(strSql);
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }

            return line;
        }
        /// <summary>
        /// 修改统计
        /// </summary>
        /// <param name="statistics">统计对象</param>
        /// <returns></returns>
        public int ModifyStatistics(Statistics statistics)
        {
            int line;
            // Rewrites all nine data columns from the object and matches the row on statistics.Id;
            // date_added is bound as @date_added, as in AddStatistics.
            string strSql = string.Format("update  [statistics] set [referer]='{0}',[pageurl]='{1}',[firsttime]='{2}',[lasttime]='{3}',[timezone]='{4}'," +
                "[ip]='{5}',[search_text]='{6}',[domain]='{7}',[date_added]=@date_added where [ID]={8}", SqlText(statistics.Referer), SqlText(statistics.PageUrl), SqlText(statistics.FirstTime),
                SqlText(statistics.LastTime), SqlText(statistics.TimeZone), SqlText(statistics.IP), SqlText(statistics.SearchText), SqlText(statistics.Domain), statistics.Id);

            try
            {
                line = DBHelper.ExecuteCommand(strSql, DBHelper.Para("@date_added", statistics.DateAdded));
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }

            return line;
        }
        /// <summary>
        /// 根据属性值修改统计
        /// </summary>
        /// <param name="referer">referer</param>
        /// <param name="pageUrl">页面URL</param>
        /// <param name="firstTime">firsttime</param>
        /// <param name="lastTime">lasttime</param>
        /// <param name="timeZone">timezone</param>
        /// <param name="ip">ip</param>
        /// <param name="searchText">search_text</param>
        /// <param name="domain">domain</param>
        /// <param name="dateAdded">date_added</param>
        /// <param name="id">id</param>
        /// <returns></returns>
        public int ModifyStatistics(string referer, string pageUrl, string firstTime, string lastTime, string timeZone, string ip, string searchText, string domain, string dateAdded, int id)
        {
            int line;

            // String form of the update above: date_added is quoted caller text here, and only id
            // goes in unquoted.
            string strSql = string.Format("update  [statistics] set [referer]='{0}',[pageurl]='{1}',[firsttime]='{2}',[lasttime]='{3}',[timezone]='{4}'," +
               "[ip]='{5}',[search_text]='{6}',[domain]='{7}',[date_added]='{8}' where [ID]={9}", SqlText(referer), SqlText(pageUrl), SqlText(firstTime),
               SqlText(lastTime), SqlText(timeZone), SqlText(ip), SqlText(searchText), SqlText(domain), SqlText(dateAdded), id);

            try
            {
                line = DBHelper.ExecuteCommand(strSql);
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }

            return line;
        }

        /// <summary>
        /// 删除统计
        /// </summary>
        /// <param name="id">统计id</param>
        /// <returns></returns>
        public int DeleteStatistics(int id)
        {
            int line;

            string strSql = string.Format("delete from [statistics]  where [ID]={0}",id);
            try
            {
                line = DBHelper.ExecuteCommand(strSql);
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }

            return line;
        }

        /// <summary>
        /// 根据时间段来得到统计信息列表
        /// </summary>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        public IList<Statistics> GetStatisticsByDateTime(string dateStart, string dateEnd, string group)
        {
            // The two bounds are text handed to the Access CDate function inside quotes, so their
            // format must be one CDate can read; BETWEEN includes both ends. A null group is not
            // equal to "", so it reaches the check below, which rejects it.
            string strSql = "select * from [statistics] where [date_added] between  CDate('" + SqlText(dateStart) + "') and  CDate('" + SqlText(dateEnd) + "')";
            if (group != "")
            {
                // The group name is placed into the SQL bracketed but unescaped, so only letters,
                // digits and underscore are allowed. Anything else returns null. An empty group
                // means no grouping; a grouped query selects only the group column, one row a value.
                if (!IsColumnName(group))
                {
                    return null;
                }
                // Substring drops the leading "select *" and keeps the rest. Example: group
                // "domain" gives "select [domain] from [statistics] where [date_added] between
                // CDate('…') and CDate('…') group by [domain]". GetStatisticsBySql then fills only
                // Domain, because the other column reads throw and are swallowed.
                strSql = "select [" + group + "]" + strSql.Substring("select *".Length) + " group by [" + group + "]";
            }
            // Any failure, such as a date CDate cannot read or a group name that is not a column,
            // returns null rather than rethrowing.
            try
            {
                return GetStatisticsBySql(strSql);
            }
            catch (Exception ex)
            {

                return null;
            }

        }
        /// <summary>
        /// 搜索排名统计
        /// </summary>
        /// <param name="dateStart">开始时间</param>
        /// <param name="dateEnd">结束时间</param>
        /// <param name="currentPage">当前页</param>
        /// <param name="rowPage">每页行数</param>
        /// <returns></returns>
        public ArrayList GetStatisticsByGroup(string dateStart, string dateEnd, int currentPage, int rowPage)
        {
            try
            {
                ArrayList arrAll = new ArrayList();
                // The WHERE clause is built from pieces that each end in "and ", and the fixed
                // search_text condition appended after them closes it. With no date range, the
                // filter is just that condition.
                string strSql = "select search_text,domain,count(*) as search_num from [statistics] where ";
                if (dateStart != "" && dateEnd != "")
                    strSql += "date_added between '" + SqlText(dateStart) + " 00:00:00' and '" + SqlText(dateEnd) + " 23:59:59' and ";
                strSql += "search_text!='' group by search_text,domain order by search_num desc";
                // rowPage and currentPage are passed straight to DBHelper.GetDataSet, and rows
                // arrive ordered by search_num, highest first.
                DataTable dt = DBHelper.GetDataSet(strSql, rowPage, currentPage);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Each row becomes a Hashtable with string values under search_text,
                        // domain and count, where count carries the search_num alias. The keys are
                        // added with empty values first and then overwritten.
                        Hashtable ht = new Hashtable();
                        ht.Add("search_text", "");
                        ht.Add("domain", "");
                        ht.Add("count", "");

                        ht["search_text"] = dr["search_text"].ToString();
                        ht["domain"] = dr["domain"].ToString();
                        ht["count"] = dr["search_num"].ToString();
                        arrAll.Add(ht);
                    }
                }
                // No rows gives an empty list; null comes only from the catch below.
                return arrAll;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 具体某条记录信息
        /// </summary>
        /// <param name="search_text"></param>
        /// <param name="domain"></param>
        /// <param name="start_time"></param>
        /// <param name="end_time"></param>
        /// <param name="size"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public ArrayList Getstatisticinf(string search_text, string domain, string start_time, string end_time, int size, int page)
        {
            try
            {
                ArrayList arrAll = new ArrayList();
                // Each optional filter is appended with a trailing "and ", which the fixed
                // search_text condition at the end completes.
                string strSql = "select * from [statistics] where ";
                // An empty search_text or domain means no filter on that column. A null one is not
                // equal to "", so it is filtered as '' because SqlText passes null through and
                // concatenation turns it into empty text.
                if (search_text != "")
                {
                    strSql = strSql + "search_text='" + SqlText(search_text) + "' and ";
                }
                if (domain != "")
                {
                    strSql = strSql + "domain='" + SqlText(domain) + "' and ";
                }
                if (start_time != "" && end_time != "")
                {

                    // Same whole-day expansion as in GetStatisticsByGroup, applied only when both
                    // bounds are non-empty.
                    strSql = strSql + "date_added between '"
                        + SqlText(start_time) + " 00:00:00' and '" + SqlText(end_time) + " 23:59:59'"
                        + " and ";
                }
                strSql += "search_text!='' order by date_added desc";
                // size and page go to DBHelper.GetDataSet in the same positions as rowPage and
                // currentPage above, and rows come newest first by date_added.
                DataTable dt = DBHelper.GetDataSet(strSql, size, page);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        Hashtable ht = new Hashtable();
                        ht.Add("datatime", "");
                        ht.Add("IP", "");
                        ht.Add("pageurl", "");
                        // Convert.ToString turns a DBNull into an empty string, so NULL columns
                        // show as "" under the keys datatime, IP and pageurl.
                        ht["datatime"] = Convert.ToString(dr["date_added"]);
                        ht["IP"] = Convert.ToString(dr["ip"]);
                        ht["pageurl"] = Convert.ToString(dr["pageurl"]);
                        arrAll.Add(ht);
                    }
                }
                return arrAll;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Doubles single quotes for use inside '...' literals. Null stays null and later formats
        /// or concatenates as empty text.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Accepts a non-empty name made only of letters, digits and underscores as
        /// char.IsLetterOrDigit judges them, so letters outside ASCII pass too. Example:
        /// "search_text" passes, while "domain]" and "a b" fail.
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
    }
}
