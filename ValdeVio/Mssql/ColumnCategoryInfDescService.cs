/*
 * Handles columncategoryinf_desc rows, each tying a columncategoryinfid and a languageid to a
 * title, summary, description, three mark texts, an update time and an order number. All row reads
 * build a query and pass it to GetColumnCategoryInfDescBySql, which maps each DataRow field by
 * field and rethrows failures; the public finders catch those and return null. Inserts and updates
 * format the statement with string.Format, writing numbers unquoted, text through SqlText and the
 * date as the @updatatime SqlParameter. Ids that arrive as strings are parsed with int.Parse or
 * IdList before they enter the SQL. The add, modify and single-row delete methods print and
 * rethrow errors, while the id-list delete returns -1.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Jaldenia_IDAL;
using Jaldenia_Models;
using System.Data;
using System.Data.SqlClient;

namespace ValdeVio.Mssql
{
    /// <summary>
    /// 栏目信息多语言表
    /// </summary>
    public class ColumnCategoryInfDescService : IColumnCategoryInfDescService
    {
        #region 查询
        /// <summary>
        /// 根据SQL语句获取栏目信息多语言
        /// </summary>
        /// <param name="sqlStr">The SQL STR.</param>
        /// <returns></returns>
        public IList<ColumnCategoryInfDesc> GetColumnCategoryInfDescBySql(string sqlStr)
        {
            // Each row becomes one ColumnCategoryInfDesc; a column that is absent from the result
            // or holds DBNull leaves only its own property unset, because every field has its own
            // try block.
            IList<ColumnCategoryInfDesc> listColumnCategoryInfDesc = new List<ColumnCategoryInfDesc>();
            try
            {
                DataTable dtColumnCategoryInfDesc = DBHelper.GetDataSet(sqlStr);
                foreach (DataRow data in dtColumnCategoryInfDesc.Rows)
                {
                    ColumnCategoryInfDesc columnCategoryInfDesc = new ColumnCategoryInfDesc();
                    try
                    {
                        columnCategoryInfDesc.ColumnCategoryInfId = Convert.ToInt32(data["columncategoryinfid"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        // DBNull.ToString returns an empty string, so NULL text columns come back
                        // as empty strings, not null.
                        columnCategoryInfDesc.Description = data["description"].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInfDesc.DescriptionMark = data["descriptionmark"].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInfDesc.Id = Convert.ToInt32(data["ID"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInfDesc.KeywordsMark = data["keywordsmark"].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInfDesc.LanguageId = Convert.ToInt32(data["languageid"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInfDesc.Summary = data["summary"].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInfDesc.Title = data["title"].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInfDesc.TitleMark = data["titlemark"].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInfDesc.UpdataTime = Convert.ToDateTime(data["updatatime"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInfDesc.OrderNumber = Convert.ToInt16(data["ordernumber"]);
                    }
                    catch
                    {
                    }

                    listColumnCategoryInfDesc.Add(columnCategoryInfDesc);
                }
                return listColumnCategoryInfDesc;
            }
            catch (Exception ex)
            {
                // Unlike the public finders, this method lets failures through: it writes the
                // message to the console and throws again, so callers such as
                // GetColumnCategoryInfDescByLanguageIdAndInfId must catch.
                Console.WriteLine(ex.Message);
                throw ex;
            }

        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加栏目信息多语言
        /// </summary>
        /// <param name="columnCategoryInfDesc">The column category inf desc.</param>
        /// <returns></returns>
        public int AddColumnCategoryInfDesc(ColumnCategoryInfDesc columnCategoryInfDesc)
        {
            // Text fields go through SqlText, so a title such as it's is written as 'it''s'; a
            // null text property is formatted by string.Format as an empty string and is stored as
            // '' rather than NULL.
            int result;
            // languageid and ordernumber are written unquoted as numbers; the date goes in as a
            // parameter, so no culture's date text reaches the database.
            string sqlStr = string.Format(@"insert into columncategoryinf_desc(columncategoryinfid,title,languageid,summary,description,titlemark,keywordsmark,descriptionmark,updatatime,ordernumber)values({0},'{1}',{2},'{3}','{4}','{5}','{6}','{7}',@updatatime,{8})",
                columnCategoryInfDesc.ColumnCategoryInfId, SqlText(columnCategoryInfDesc.Title), columnCategoryInfDesc.LanguageId, SqlText(columnCategoryInfDesc.Summary), SqlText(columnCategoryInfDesc.Description), SqlText(columnCategoryInfDesc.TitleMark), SqlText(columnCategoryInfDesc.KeywordsMark), SqlText(columnCategoryInfDesc.DescriptionMark), columnCategoryInfDesc.OrderNumber
                );

            // Whatever DBHelper.ExecuteCommand returns is passed back; an exception is written to
            // the console and rethrown, so the caller receives the exception, not a return code.
            try
            {
                result = DBHelper.ExecuteCommand(sqlStr, new SqlParameter("@updatatime", columnCategoryInfDesc.UpdataTime));
            }
            catch (Exception ex)
            {
                result = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// 添加栏目信息多语言
        /// </summary>
        /// <param name="columnCategoryInfId">The column category inf id.</param>
        /// <param name="title">The title.</param>
        /// <param name="languageId">The language id.</param>
        /// <param name="summary">The summary.</param>
        /// <param name="description">The description.</param>
        /// <param name="titleMark">The title mark.</param>
        /// <param name="keywordsMark">The keywords mark.</param>
        /// <param name="descriptionMark">The description mark.</param>
        /// <param name="updataTime">The updata time.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <returns></returns>
        public int AddColumnCategoryInfDesc(int columnCategoryInfId, string title, int languageId, string summary, string description, string titleMark, string keywordsMark, string descriptionMark, DateTime updataTime, int orderNumber)
        {
            int result;
            // Builds the same statement as the object overload from separate arguments; the column
            // lists and placeholder numbers of the two must be changed together.
            string sqlStr = string.Format(@"insert into columncategoryinf_desc(columncategoryinfid,title,languageid,summary,description,titlemark,keywordsmark,descriptionmark,updatatime,ordernumber)values({0},'{1}',{2},'{3}','{4}','{5}','{6}','{7}',@updatatime,{8})",
                columnCategoryInfId, SqlText(title), languageId, SqlText(summary), SqlText(description), SqlText(titleMark), SqlText(keywordsMark), SqlText(descriptionMark), orderNumber
                );

            try
            {
                result = DBHelper.ExecuteCommand(sqlStr, new SqlParameter("@updatatime", updataTime));
            }
            catch (Exception ex)
            {
                result = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return result;
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改栏目信息多语言
        /// </summary>
        /// <param name="columnCategoryInfDesc">The column category inf desc.</param>
        /// <returns></returns>
        public int ModifyColumnCategoryInfDesc(ColumnCategoryInfDesc columnCategoryInfDesc)
        {
            int result;
            // Every column except ID is overwritten, including columncategoryinfid and languageid,
            // on the single row whose ID is {9}; null text fields become '' as in the insert.
            string sqlStr = string.Format(@"update columncategoryinf_desc set columncategoryinfid={0},title='{1}',languageid={2},summary='{3}',description='{4}',titlemark='{5}',keywordsmark='{6}',descriptionmark='{7}',updatatime=@updatatime,ordernumber={8} where ID={9}",
                columnCategoryInfDesc.ColumnCategoryInfId, SqlText(columnCategoryInfDesc.Title), columnCategoryInfDesc.LanguageId, SqlText(columnCategoryInfDesc.Summary), SqlText(columnCategoryInfDesc.Description), SqlText(columnCategoryInfDesc.TitleMark), SqlText(columnCategoryInfDesc.KeywordsMark), SqlText(columnCategoryInfDesc.DescriptionMark), columnCategoryInfDesc.OrderNumber, columnCategoryInfDesc.Id
                );

            try
            {
                result = DBHelper.ExecuteCommand(sqlStr, new SqlParameter("@updatatime", columnCategoryInfDesc.UpdataTime));
            }
            catch (Exception ex)
            {
                result = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// 修改栏目信息多语言
        /// </summary>
        /// <param name="columnCategoryInfId">The column category inf id.</param>
        /// <param name="title">The title.</param>
        /// <param name="languageId">The language id.</param>
        /// <param name="summary">The summary.</param>
        /// <param name="description">The description.</param>
        /// <param name="titleMark">The title mark.</param>
        /// <param name="keywordsMark">The keywords mark.</param>
        /// <param name="descriptionMark">The description mark.</param>
        /// <param name="updataTime">The updata time.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public int ModifyColumnCategoryInfDesc(int columnCategoryInfId, string title, int languageId, string summary, string description, string titleMark, string keywordsMark, string descriptionMark, DateTime updataTime, int orderNumber, int id)
        {
            int result;
            // Mirrors the object overload; {9} is id, the last argument, and selects the row.
            string sqlStr = string.Format(@"update columncategoryinf_desc set columncategoryinfid={0},title='{1}',languageid={2},summary='{3}',description='{4}',titlemark='{5}',keywordsmark='{6}',descriptionmark='{7}',updatatime=@updatatime,ordernumber={8} where ID={9}",
                columnCategoryInfId, SqlText(title), languageId, SqlText(summary), SqlText(description), SqlText(titleMark), SqlText(keywordsMark), SqlText(descriptionMark), orderNumber, id
                );

            try
            {
                result = DBHelper.ExecuteCommand(sqlStr, new SqlParameter("@updatatime", updataTime));
            }
            catch (Exception ex)
            {
                result = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return result;
        }
        #endregion

        #region 删除
        /// <summary>
        /// 根据ID删除栏目信息多语言
        /// </summary>
        /// <param name="columnCategoryInfDesc">The column category inf desc.</param>
        /// <returns></returns>
        public int DeleteColumnCategoryInfDesc(ColumnCategoryInfDesc columnCategoryInfDesc)
        {
            int result;
            // Only the Id of the passed object is used; the other properties are ignored. SQL
            // Server accepts delete without from.
            string sqlStr = string.Format(@"delete columncategoryinf_desc where ID={0}", columnCategoryInfDesc.Id
                );

            try
            {
                result = DBHelper.ExecuteCommand(sqlStr);
            }
            catch (Exception ex)
            {
                result = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// 根据ID删除栏目信息多语言
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public int DeleteColumnCategoryInfDesc(int id)
        {
            int result;
            // Same single-row delete as the object overload, taking the ID directly.
            string sqlStr = string.Format(@"delete columncategoryinf_desc where ID={0}", id
                );

            try
            {
                result = DBHelper.ExecuteCommand(sqlStr);
            }
            catch (Exception ex)
            {
                result = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// 根据栏目ID删除栏目多语言
        /// </summary>
        /// <param name="columnIds">The column ids.</param>
        /// <returns></returns>
        public int DeleteColumnCategoryInfDesc(string columnIds)
        {
            try
            {
                // Removes the rows of every language for the listed columncategoryinfid values,
                // e.g. "4,9" deletes all descriptions of records 4 and 9; a malformed list returns
                // -1 instead of throwing.
                string sqlStr = "delete from columncategoryinf_desc where columncategoryinfid in (" + IdList(columnIds) + ")";
                return DBHelper.ExecuteCommand(sqlStr);
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion

        /// <summary>
        /// 根据语言及栏目信息ID查找栏目信息多语言
        /// </summary>
        /// <param name="languageId">The language id.</param>
        /// <param name="infId">The inf id.</param>
        /// <returns></returns>
        public ColumnCategoryInfDesc GetColumnCategoryInfDescByLanguageIdAndInfId(string languageId, string infId)
        {
            try
            {
                // Both ids are parsed before use and the first matching row is returned; null
                // covers a bad number, no match, or the exception rethrown by
                // GetColumnCategoryInfDescBySql.
                string sqlStr = "select * from columncategoryinf_desc where columncategoryinfid=" + int.Parse(infId) + @" and languageid=" + int.Parse(languageId);
                return GetColumnCategoryInfDescBySql(sqlStr)[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 按类目名称和语言搜索栏目信息
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="languageId">The language id.</param>
        /// <returns></returns>
        public IList<ColumnCategoryInfDesc> GetColumnCategoryInfDescBySearch(string title, string languageId)
        {
            try
            {
                string sqlStr = "select * from columncategoryinf_desc where languageid=" + int.Parse(languageId);
                // An empty title adds no title filter, so every row of the language is returned;
                // otherwise the title may appear anywhere inside the stored title.
                if (title != "")
                {
                    sqlStr += " and title like '%" + SqlText(title) + "%'";
                }
                return GetColumnCategoryInfDescBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public IList<ColumnCategoryInfDesc> GetColumnCategoryInfDescWithoutSeo()
        {

            // Picks each columncategoryinfid with at least one row whose title, keywords or
            // description mark is NULL or empty (like '' matches only the empty string), and group
            // by returns each id once. Only that column is selected, so the mapper fills
            // ColumnCategoryInfId and leaves the other properties at their initial values.
            string sqlStr = "select columncategoryinfid from columncategoryinf_desc where titlemark is null or keywordsmark is null or descriptionmark is null or titlemark like '' or keywordsmark like '' or descriptionmark like '' group by columncategoryinfid";
            try
            {
                return GetColumnCategoryInfDescBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }
        }

       /// <summary>
        /// 根据栏目ids获取栏目信息多语言
       /// </summary>
       /// <param name="infIds">The inf ids.</param>
       /// <param name="count">The count.</param>
       /// <param name="languageId">The language id.</param>
       /// <returns></returns>
        public IList<ColumnCategoryInfDesc> GetColumnCategoryInfDescByInfIds(string infIds, int count, string languageId)
        {
            try
            {
                // Returns at most count rows of one language among the listed ids, highest
                // ordernumber first; e.g. count 5 with ids "2,3" gives the five top-ordered
                // descriptions of records 2 and 3.
                string sqlStr = "select top " + count + " * from [columncategoryinf_desc] where languageid=" + int.Parse(languageId) + @" and columncategoryinfid in(" + IdList(infIds) + ") order by ordernumber desc";
                return GetColumnCategoryInfDescBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 按栏目ids和语言分页查找栏目信息
        /// </summary>
        /// <param name="infIds">The inf ids.</param>
        /// <param name="languageId">The language id.</param>
        /// <param name="page">The page.</param>
        /// <param name="size">The size.</param>
        /// <returns></returns>
        public IList<ColumnCategoryInfDesc> GetPageColumnCategoryInfDescByInfIds(string infIds, string languageId, int page, int size)
        {
            try
            {
                // The language and the id list are parsed once and reused in both the inner and
                // outer query, so the two filters stay identical.
                int numericLanguageId = int.Parse(languageId);
                string ids = IdList(infIds);
                // Pages by exclusion: the inner query takes the IDs of the first (page - 1) * size
                // rows in the same order, and the outer query takes the next size rows not among
                // them. With page 3 and size 10 the first 20 rows are skipped and rows 21 to 30
                // returned; for page 1 the inner top 0 excludes nothing.
                string sqlStr = "select top " + size.ToString() + " * from columncategoryinf_desc where languageid=" + numericLanguageId + " and columncategoryinfid in(" + ids + ") and [ID] not in (select top " + ((page - 1) * size) + " [ID] from columncategoryinf_desc where languageid=" + numericLanguageId + " and columncategoryinfid in(" + ids + ") order by ordernumber desc) order by ordernumber desc";
                return GetColumnCategoryInfDescBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s; null passes through as null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Parses each comma-separated piece as an int and rejoins them, e.g. " 5,12" becomes
        /// "5,12"; a non-integer piece, an empty string or null throws.
        /// </summary>
        private static string IdList(string ids)
        {
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = int.Parse(parts[i]).ToString();
            }
            return string.Join(",", parts);
        }
    }
}
