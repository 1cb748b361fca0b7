/*
 * Reads and writes enquiries in the consult table with every value passed as a SqlParameter.
 * Queries go through GetConsultBySql into GetConsultByTable, which builds a Consult per row and
 * tolerates missing columns, so grouped queries work too. The management page calls
 * GetConsultByPage and GetCountConsult with the same filter; both build it with Where, which adds
 * its parameters to a list the caller then sends. Date-range queries turn text bounds into
 * DateTime values with Bound. Writes take their values from Paras. Every public method except
 * GetConsultBySql catches errors and returns null or -1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio.Mssql
{
    /// <summary>
    /// 询盘（consult 表）SQL Server 数据访问。值都以参数传入。
    /// </summary>
    public class ConsultService : IConsultService
    {
        #region 查询

        /// <summary>
        /// 根据SQL语句获取询盘列表
        /// </summary>
        /// <param name="sqlStr">SQL语句</param>
        /// <param name="paras">SQL语句中的参数</param>
        /// <returns>询盘列表</returns>
        public IList<Consult> GetConsultBySql(string sqlStr, params SqlParameter[] paras)
        {
            // There is no try here, so database errors reach the caller. The public wrappers below
            // are where they become null.
            return GetConsultByTable(DBHelper.GetDataSet(sqlStr, paras));
        }

        /// <summary>
        /// 把查询结果的每一行转成询盘对象；某列缺失或无法转换时该属性保持默认值
        /// （如按国家分组的结果只有 countryid 一列）
        /// </summary>
        private static IList<Consult> GetConsultByTable(DataTable dt)
        {
            IList<Consult> list = new List<Consult>();
            foreach (DataRow dr in dt.Rows)
            {
                Consult item = new Consult();
                #region 字段
                // Each column has its own try. A column the query did not select, or a DBNull that
                // Convert rejects, leaves only that property at its default.
                try
                {
                    item.Id = Convert.ToInt32(dr["ID"]);
                }
                catch { }
                try
                {
                    // ToString on DBNull yields "", so null text columns read back as empty
                    // strings.
                    item.ProductId = dr["productid"].ToString();
                }
                catch { }
                try
                {
                    item.Theme = dr["theme"].ToString();
                }
                catch { }
                try
                {
                    item.Content = dr["content"].ToString();
                }
                catch { }
                try
                {
                    item.Company = dr["company"].ToString();
                }
                catch { }
                try
                {
                    item.Name = dr["name"].ToString();
                }
                catch { }
                try
                {
                    item.Sex = Convert.ToInt32(dr["sex"]);
                }
                catch { }
                try
                {
                    item.Email = dr["email"].ToString();
                }
                catch { }
                try
                {
                    item.Phone = dr["phone"].ToString();
                }
                catch { }
                try
                {
                    item.Fox = dr["fox"].ToString();
                }
                catch { }
                try
                {
                    item.CountryId = Convert.ToInt32(dr["countryid"]);
                }
                catch { }
                try
                {
                    item.Address = dr["address"].ToString();
                }
                catch { }
                try
                {
                    item.WebSite = dr["website"].ToString();
                }
                catch { }
                try
                {
                    item.IpAddress = dr["ipaddress"].ToString();
                }
                catch { }
                try
                {
                    // Convert.ToBoolean accepts the bit column's bool value. A DBNull state throws
                    // and leaves the default.
                    item.State = Convert.ToBoolean(dr["state"]);
                }
                catch { }
                try
                {
                    item.UpdataTime = Convert.ToDateTime(dr["updatatime"]);
                }
                catch { }
                #endregion
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// 根据条件获取询盘（条件为页面给出的SQL片段，如 state=0；空串为全部），新的在前
        /// </summary>
        /// <param name="strWhere">条件</param>
        /// <returns>询盘列表</returns>
        public IList<Consult> GetConsultByWhere(string strWhere)
        {
            string sqlStr = "select * from [consult]";
            if (!string.IsNullOrEmpty(strWhere))
            {
                // strWhere is inserted into the statement text exactly as given, with no
                // parameters, so it must be a valid condition on consult columns.
                sqlStr += " where " + strWhere;
            }
            try
            {
                return GetConsultBySql(sqlStr + " order by [ID] desc");
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 询盘管理分页（页码从1开始），新的在前
        /// </summary>
        /// <param name="currentPage">当前页</param>
        /// <param name="rowPage">每页条数</param>
        /// <param name="condition">""：全部；"day"：今日；"none"：未查看</param>
        /// <param name="searchtxt">主题中包含的文字，空串不限</param>
        /// <returns>询盘列表</returns>
        public IList<Consult> GetConsultByPage(int currentPage, int rowPage, string condition, string searchtxt)
        {
            List<SqlParameter> paras = new List<SqlParameter>();
            string where = Where(condition, searchtxt, paras);
            // 跳过前面各页的 Id，取本页 rowPage 条
            string sqlStr = "select top " + rowPage + " * from [consult]" + where + " and [ID] not in (select top " + (Math.Max(currentPage, 1) - 1) * rowPage +
                " [ID] from [consult]" + where + " order by [ID] desc) order by [ID] desc";
            try
            {
                return GetConsultBySql(sqlStr, paras.ToArray());
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 与 GetConsultByPage 同条件的全部询盘，页面取其 Count 作总数
        /// </summary>
        /// <param name="condition">""、"day" 或 "none"</param>
        /// <param name="searchtxt">主题中包含的文字</param>
        /// <returns>询盘列表</returns>
        public IList<Consult> GetCountConsult(string condition, string searchtxt)
        {
            List<SqlParameter> paras = new List<SqlParameter>();
            // Uses the same Where as GetConsultByPage, so its count matches the rows that paging
            // walks through.
            string sqlStr = "select * from [consult]" + Where(condition, searchtxt, paras) + " order by [ID] desc";
            try
            {
                return GetConsultBySql(sqlStr, paras.ToArray());
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据Id获取询盘
        /// </summary>
        /// <param name="id">询盘Id</param>
        /// <returns>询盘，没有时为 null</returns>
        public Consult GetConsultById(string id)
        {
            int numericId;
            // A non-numeric Id returns null without querying the database.
            if (!int.TryParse(id, out numericId))
            {
                return null;
            }
            try
            {
                // When no row matches, [0] throws and the catch returns null.
                return GetConsultBySql("select * from [consult] where [ID]=@ID", Para("@ID", numericId))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 时间段内的询盘。界限为 "yyyy-M-d" 或 "yyyy-M-d H:m:s"：不带时间的终点含当天全天，
        /// 超出当月天数的日（统计页对每月都用 31 日）按当月末处理
        /// </summary>
        /// <param name="yearStart">开始</param>
        /// <param name="yearEnd">结束</param>
        /// <returns>询盘列表</returns>
        public IList<Consult> GetConsultByYearAndMonth(string yearStart, string yearEnd)
        {
            try
            {
                // between includes both ends. Bound widens a date-only end to 23:59:59, so that
                // whole day is included.
                return GetConsultBySql("select * from [consult] where [updatatime] between @start and @end order by [ID] desc",
                    Para("@start", Bound(yearStart, false)), Para("@end", Bound(yearEnd, true)));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 某国家的全部询盘
        /// </summary>
        /// <param name="countryid">国家Id</param>
        /// <returns>询盘列表</returns>
        public IList<Consult> GetConsultByCountryid(string countryid)
        {
            int numericCountryId;
            if (!int.TryParse(countryid, out numericCountryId))
            {
                return null;
            }
            try
            {
                // Sorted newest first, the same as the other list queries.
                return GetConsultBySql("select * from [consult] where [countryid]=@countryid order by [ID] desc", Para("@countryid", numericCountryId));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 时间段内有询盘的国家，每个国家一行，只有 CountryId 有值（界限同 GetConsultByYearAndMonth）
        /// </summary>
        /// <param name="yearStart">开始</param>
        /// <param name="yearEnd">结束</param>
        /// <returns>询盘列表</returns>
        public IList<Consult> GetConsultGroupCountryid(string yearStart, string yearEnd)
        {
            try
            {
                // Only countryid is selected, so GetConsultByTable fills CountryId and leaves
                // every other property at its default. Ordering is by country Id, not by time.
                return GetConsultBySql("select [countryid] from [consult] where [updatatime] between @start and @end group by [countryid] order by [countryid]",
                    Para("@start", Bound(yearStart, false)), Para("@end", Bound(yearEnd, true)));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 取得询盘的最大Id
        /// </summary>
        /// <returns>最大Id，出错或没有询盘时为 -1</returns>
        public int GetMaxId()
        {
            try
            {
                // max over an empty table returns DBNull, which Convert.ToInt32 rejects, so the
                // catch returns -1.
                return Convert.ToInt32(DBHelper.GetScalar("select max([ID]) from [consult]"));
            }
            catch (Exception)
            {
                return -1;
            }
        }

        #endregion

        #region 添加

        /// <summary>
        /// 添加询盘（未设时间的询盘按当前时间保存）
        /// </summary>
        /// <param name="consult">询盘</param>
        /// <returns>影响行数，出错为 -1</returns>
        public int AddConsult(Consult consult)
        {
            try
            {
                string sqlStr = "insert into [consult]([productid],[theme],[content],[company],[name],[sex],[email],[phone],[fox],[countryid],[address],[website],[ipaddress],[state],[updatatime])" +
                    " values(@productid,@theme,@content,@company,@name,@sex,@email,@phone,@fox,@countryid,@address,@website,@ipaddress,@state,@updatatime)";
                // The insert names no ID column, so consult.Id is not used here.
                return DBHelper.ExecuteCommand(sqlStr, Paras(consult).ToArray());
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 根据属性添加询盘
        /// </summary>
        public int AddConsult(string productId, string theme, string content, string company, string name, int sex, string email, string phone, string fox, int countryId, string address, string website, string ipAddress, bool state, DateTime updataTime)
        {
            // Id 0 is only a placeholder value; the insert ignores it.
            return AddConsult(NewConsult(productId, theme, content, company, name, sex, email, phone, fox, countryId, address, website, ipAddress, state, updataTime, 0));
        }

        #endregion

        #region 修改

        /// <summary>
        /// 修改询盘（按 Id 改写全部列）
        /// </summary>
        /// <param name="consult">询盘</param>
        /// <returns>影响行数，出错为 -1</returns>
        public int ModifyConsult(Consult consult)
        {
            try
            {
                string sqlStr = "update [consult] set [productid]=@productid,[theme]=@theme,[content]=@content,[company]=@company,[name]=@name,[sex]=@sex,[email]=@email,[phone]=@phone," +
                    "[fox]=@fox,[countryid]=@countryid,[address]=@address,[website]=@website,[ipaddress]=@ipaddress,[state]=@state,[updatatime]=@updatatime where [ID]=@ID";
                // Paras returns a new list on each call, so appending @ID affects only this
                // command.
                List<SqlParameter> paras = Paras(consult);
                paras.Add(Para("@ID", consult.Id));
                return DBHelper.ExecuteCommand(sqlStr, paras.ToArray());
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 根据属性修改询盘
        /// </summary>
        public int ModifyConsult(string productId, string theme, string content, string company, string name, int sex, string email, string phone, string fox, int countryId, string address, string website, string ipAddress, bool state, DateTime updataTime, int id)
        {
            // The supplied id goes into Consult.Id and becomes the @ID of the update.
            return ModifyConsult(NewConsult(productId, theme, content, company, name, sex, email, phone, fox, countryId, address, website, ipAddress, state, updataTime, id));
        }

        #endregion

        #region 删除

        /// <summary>
        /// 删除询盘
        /// </summary>
        /// <param name="id">询盘Id</param>
        /// <returns>影响行数，出错为 -1</returns>
        public int DeleteConsult(int id)
        {
            try
            {
                // Returns 0 when no row has this Id and -1 only on an error.
                return DBHelper.ExecuteCommand("delete from [consult] where [ID]=@ID", Para("@ID", id));
            }
            catch (Exception)
            {
                return -1;
            }
        }

        #endregion

        #region 辅助

        /// <summary>
        /// 分页与计数共用的条件，参数按占位符顺序加入 paras
        /// </summary>
        private static string Where(string condition, string searchtxt, List<SqlParameter> paras)
        {
            // "1=1" lets each condition, and the paging clause in GetConsultByPage, begin with "
            // and" whether or not an earlier filter was added.
            string where = " where 1=1";
            // Any condition other than "day" or "none", including null, adds no filter.
            if (condition == "day")
            {
                where += " and [updatatime] between @start and @end";
                paras.Add(Para("@start", DateTime.Today));
                // The range runs from today 00:00:00 to 23:59:59; between includes both ends.
                paras.Add(Para("@end", DateTime.Today.AddDays(1).AddSeconds(-1)));
            }
            else if (condition == "none")
            {
                where += " and [state]=0";
            }
            if (!string.IsNullOrEmpty(searchtxt))
            {
                where += " and [theme] like @searchtxt";
                // The text is wrapped in %, so any match inside the theme counts. A % or _ typed
                // by the user also acts as a LIKE wildcard.
                paras.Add(Para("@searchtxt", "%" + searchtxt + "%"));
            }
            return where;
        }

        /// <summary>
        /// 按添加语句中列的顺序给出询盘各列的参数；空字符串属性存为 ''，未设的时间存为当前时间
        /// </summary>
        private static List<SqlParameter> Paras(Consult c)
        {
            return new List<SqlParameter> {
                Para("@productid", c.ProductId ?? ""), Para("@theme", c.Theme ?? ""), Para("@content", c.Content ?? ""),
                Para("@company", c.Company ?? ""), Para("@name", c.Name ?? ""), Para("@sex", c.Sex),
                Para("@email", c.Email ?? ""), Para("@phone", c.Phone ?? ""), Para("@fox", c.Fox ?? ""),
                Para("@countryid", c.CountryId), Para("@address", c.Address ?? ""), Para("@website", c.WebSite ?? ""),
                Para("@ipaddress", c.IpAddress ?? ""), Para("@state", c.State),
                Para("@updatatime", c.UpdataTime == DateTime.MinValue ? DateTime.Now : c.UpdataTime)
            };
        }

        private static SqlParameter Para(string name, object value)
        {
            // The database type is inferred from the value's runtime type, for example string to
            // NVarChar, int to Int and bool to Bit.
            return new SqlParameter(name, value);
        }

        /// <summary>
        /// The strings are copied unchanged, nulls included; Paras turns null strings into "" when
        /// the command is built.
        /// </summary>
        private static Consult NewConsult(string productId, string theme, string content, string company, string name, int sex, string email, string phone, string fox, int countryId, string address, string website, string ipAddress, bool state, DateTime updataTime, int id)
        {
            Consult consult = new Consult();
            consult.ProductId = productId;
            consult.Theme = theme;
            consult.Content = content;
            consult.Company = company;
            consult.Name = name;
            consult.Sex = sex;
            consult.Email = email;
            consult.Phone = phone;
            consult.Fox = fox;
            consult.CountryId = countryId;
            consult.Address = address;
            consult.WebSite = website;
            consult.IpAddress = ipAddress;
            consult.State = state;
            consult.UpdataTime = updataTime;
            consult.Id = id;
            return consult;
        }

        /// <summary>
        /// 把统计页给出的时间界限（"yyyy-M-d" 或 "yyyy-M-d H:m:s"）转成时间。
        /// 日超出当月天数时，起点取下月1日，终点取当月最后一秒；不带时间的终点取当天最后一秒
        /// </summary>
        private static DateTime Bound(string text, bool end)
        {
            // The text is split on spaces into a date part and an optional time part; extra spaces
            // are ignored. A null or malformed text throws here or in int.Parse, and the calling
            // query returns null.
            string[] parts = text.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string[] ymd = parts[0].Split('-');
            int year = int.Parse(ymd[0]), month = int.Parse(ymd[1]), day = int.Parse(ymd[2]);
            // DateTime.DaysInMonth throws for a month outside 1–12; that also ends in null from
            // the caller.
            int days = DateTime.DaysInMonth(year, month);
            if (day > days)
            {
                // For day 31 in a 30-day month, a start becomes the 1st of the next month at 00:00
                // and an end becomes day 30 at 23:59:59, so one month's statistics covers exactly
                // that month. A time part given with such a day is ignored.
                return end ? new DateTime(year, month, days, 23, 59, 59) : new DateTime(year, month, 1).AddMonths(1);
            }
            DateTime date = new DateTime(year, month, day);
            if (parts.Length > 1)
            {
                // An explicit time is added as given, even for an end bound, so that end is not
                // widened to the end of the day.
                return date.Add(TimeSpan.Parse(parts[1]));
            }
            // A date-only end bound becomes 23:59:59 of that day, one second before the next
            // midnight.
            return end ? date.AddDays(1).AddSeconds(-1) : date;
        }

        #endregion
    }
}
