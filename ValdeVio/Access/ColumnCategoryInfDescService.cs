/*
 * Reads and writes rows of the Access table [columncategoryinf_desc], which holds the per-language
 * text of one info record: title, summary, description and the three SEO marks. Every query goes
 * through the paged GetColumnCategoryInfDescBySql, which gets a DataTable from DBHelper.GetDataSet
 * and maps each row to a ColumnCategoryInfDesc. Parameterised writes go through Execute, a wrapper
 * around DBHelper.ExecuteCommand. Values that vary per call are bound as OleDb parameters, except
 * comma-separated id lists, which IdList turns into integer literals spliced into an in(...)
 * clause. Methods with their own try return null or -1 on any error, while the mapper and Execute
 * log the error and rethrow it.
 */
using System;
using System.Collections.Generic;
using Jaldenia_IDAL;
using Jaldenia_Models;
using System.Data;
using System.Data.OleDb;

namespace ValdeVio.Access
{
    /// <summary>
    /// 栏目信息多语言表（Access）
    /// </summary>
    public class ColumnCategoryInfDescService : IColumnCategoryInfDescService
    {
        #region 查询
        /// <summary>
        /// 根据SQL语句获取栏目信息多语言
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <returns></returns>
        public IList<ColumnCategoryInfDesc> GetColumnCategoryInfDescBySql(string sqlStr)
        {
            // Passes a page size and page of 0 with no parameters, so per the paged overload's
            // contract every row is returned, and sqlStr must contain no placeholders.
            return GetColumnCategoryInfDescBySql(sqlStr, 0, 0);
        }

        /// <summary>
        /// 根据SQL语句获取一页栏目信息多语言
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <param name="pageSize">每页条数，0 为全部</param>
        /// <param name="currentPage">页码，从 1 开始</param>
        /// <param name="paras">参数，按占位符顺序</param>
        /// <returns></returns>
        public IList<ColumnCategoryInfDesc> GetColumnCategoryInfDescBySql(string sqlStr, int pageSize, int currentPage, params OleDbParameter[] paras)
        {
            // The list is created before the query runs, so a query with no matches yields an
            // empty list rather than null.
            IList<ColumnCategoryInfDesc> listColumnCategoryInfDesc = new List<ColumnCategoryInfDesc>();
            try
            {
                DataTable dtColumnCategoryInfDesc = DBHelper.GetDataSet(sqlStr, pageSize, currentPage, paras);
                foreach (DataRow data in dtColumnCategoryInfDesc.Rows)
                {
                    ColumnCategoryInfDesc columnCategoryInfDesc = new ColumnCategoryInfDesc();
                    // Each column is read in its own try. A column absent from the select (as in
                    // GetColumnCategoryInfDescWithoutSeo), or a DBNull that Convert cannot turn
                    // into a number or date, leaves only that property at its default, and the row
                    // is still added. Text columns holding DBNull become "" because
                    // DBNull.ToString returns an empty string.
                    try
                    {
                        columnCategoryInfDesc.ColumnCategoryInfId = Convert.ToInt32(data["columncategoryinfid"]);
                    }
                    catch { }
                    try
                    {
                        columnCategoryInfDesc.Description = data["description"].ToString();
                    }
                    catch { }
                    try
                    {
                        columnCategoryInfDesc.DescriptionMark = data["descriptionmark"].ToString();
                    }
                    catch { }
                    try
                    {
                        columnCategoryInfDesc.Id = Convert.ToInt32(data["ID"]);
                    }
                    catch { }
                    try
                    {
                        columnCategoryInfDesc.KeywordsMark = data["keywordsmark"].ToString();
                    }
                    catch { }
                    try
                    {
                        columnCategoryInfDesc.LanguageId = Convert.ToInt32(data["languageid"]);
                    }
                    catch { }
                    try
                    {
                        columnCategoryInfDesc.Summary = data["summary"].ToString();
                    }
                    catch { }
                    try
                    {
                        columnCategoryInfDesc.Title = data["title"].ToString();
                    }
                    catch { }
                    try
                    {
                        columnCategoryInfDesc.TitleMark = data["titlemark"].ToString();
                    }
                    catch { }
                    try
                    {
                        columnCategoryInfDesc.UpdataTime = Convert.ToDateTime(data["updatatime"]);
                    }
                    catch { }
                    try
                    {
                        // Read as Int16, so an ordernumber outside -32768..32767 throws inside
                        // this try and leaves OrderNumber at its default.
                        columnCategoryInfDesc.OrderNumber = Convert.ToInt16(data["ordernumber"]);
                    }
                    catch { }
                    listColumnCategoryInfDesc.Add(columnCategoryInfDesc);
                }
                return listColumnCategoryInfDesc;
            }
            catch (Exception ex)
            {
                // Failures from DBHelper itself are written to the console and rethrown, so the
                // calling lookup decides the fallback.
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 根据语言及栏目信息ID查找栏目信息多语言
        /// </summary>
        /// <param name="languageId">语言id</param>
        /// <param name="infId">栏目信息id</param>
        /// <returns></returns>
        public ColumnCategoryInfDesc GetColumnCategoryInfDescByLanguageIdAndInfId(string languageId, string infId)
        {
            // int.Parse rejects a null or non-numeric id, and [0] throws when no row matches; both
            // land in the catch. So null means not found, bad input or a database error alike. If
            // several rows match, the first one the query yields is returned, since there is no
            // order by.
            try
            {
                string sqlStr = "select * from [columncategoryinf_desc] where [columncategoryinfid]=@columncategoryinfid and [languageid]=@languageid";
                // The Para calls are listed in the same order as the placeholders because OleDb
                // binds parameters by position, not by name.
                return GetColumnCategoryInfDescBySql(sqlStr, 0, 0, DBHelper.Para("@columncategoryinfid", int.Parse(infId)), DBHelper.Para("@languageid", int.Parse(languageId)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 按标题和语言搜索栏目信息（标题为空串时取该语言全部）
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="languageId">语言id</param>
        /// <returns></returns>
        public IList<ColumnCategoryInfDesc> GetColumnCategoryInfDescBySearch(string title, string languageId)
        {
            try
            {
                string sqlStr = "select * from [columncategoryinf_desc] where [languageid]=@languageid";
                List<OleDbParameter> paras = new List<OleDbParameter> { DBHelper.Para("@languageid", int.Parse(languageId)) };
                // Only the exact empty string skips the filter. A null title still adds it, and
                // the pattern becomes "%%", which matches any non-null title. Example: the title
                // "news" gives the pattern "%news%".
                if (title != "")
                {
                    // The title condition comes after languageid, so its parameter is added
                    // second, which keeps the list in placeholder order.
                    sqlStr += " and [title] like @title";
                    paras.Add(DBHelper.Para("@title", "%" + title + "%"));
                }
                return GetColumnCategoryInfDescBySql(sqlStr, 0, 0, paras.ToArray());
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获得SEO描述不完整的栏目信息（只有栏目信息ID）
        /// </summary>
        /// <returns></returns>
        public IList<ColumnCategoryInfDesc> GetColumnCategoryInfDescWithoutSeo()
        {
            // Rows whose title, keywords or description mark is null or empty qualify, and group
            // by collapses several languages of the same info into one row. Only
            // columncategoryinfid is selected, so the mapper fills ColumnCategoryInfId and leaves
            // every other property at its default.
            string sqlStr = "select [columncategoryinfid] from [columncategoryinf_desc] where [titlemark] is null or [keywordsmark] is null or [descriptionmark] is null or [titlemark]='' or [keywordsmark]='' or [descriptionmark]='' group by [columncategoryinfid]";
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
        /// 根据栏目信息ids获取前 count 条栏目信息多语言（排序号大的在前）
        /// </summary>
        /// <param name="infIds">栏目信息id,用,隔开</param>
        /// <param name="count">条数</param>
        /// <param name="languageId">语言id</param>
        /// <returns></returns>
        public IList<ColumnCategoryInfDesc> GetColumnCategoryInfDescByInfIds(string infIds, int count, string languageId)
        {
            // Takes page 1 with count as the page size, so a count of 5 yields the five rows with
            // the highest ordernumber. Per the paging contract, a count of 0 returns all matching
            // rows.
            return GetPageColumnCategoryInfDescByInfIds(infIds, languageId, 1, count);
        }

        /// <summary>
        /// 按栏目信息ids和语言分页查找栏目信息多语言（排序号大的在前）
        /// </summary>
        /// <param name="infIds">栏目信息id,用,隔开</param>
        /// <param name="languageId">语言id</param>
        /// <param name="page">页码，从 1 开始</param>
        /// <param name="size">每页条数</param>
        /// <returns></returns>
        public IList<ColumnCategoryInfDesc> GetPageColumnCategoryInfDescByInfIds(string infIds, string languageId, int page, int size)
        {
            try
            {
                // A list of ids cannot be bound as a single OleDb parameter, so the ids pass
                // through IdList and are concatenated into the SQL. A malformed list throws there,
                // and the catch returns null.
                string sqlStr = "select * from [columncategoryinf_desc] where [languageid]=@languageid and [columncategoryinfid] in(" + IdList(infIds) + ") order by [ordernumber] desc";
                return GetColumnCategoryInfDescBySql(sqlStr, size, page, DBHelper.Para("@languageid", int.Parse(languageId)));
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加栏目信息多语言
        /// </summary>
        /// <param name="columnCategoryInfDesc">栏目信息多语言</param>
        /// <returns></returns>
        public int AddColumnCategoryInfDesc(ColumnCategoryInfDesc columnCategoryInfDesc)
        {
            // Unpacks the entity into the field-level overload. Id is not passed because the
            // insert does not set [ID].
            return AddColumnCategoryInfDesc(columnCategoryInfDesc.ColumnCategoryInfId, columnCategoryInfDesc.Title, columnCategoryInfDesc.LanguageId, columnCategoryInfDesc.Summary, columnCategoryInfDesc.Description, columnCategoryInfDesc.TitleMark, columnCategoryInfDesc.KeywordsMark, columnCategoryInfDesc.DescriptionMark, columnCategoryInfDesc.UpdataTime, columnCategoryInfDesc.OrderNumber);
        }

        /// <summary>
        /// 添加栏目信息多语言
        /// </summary>
        /// <returns></returns>
        public int AddColumnCategoryInfDesc(int columnCategoryInfId, string title, int languageId, string summary, string description, string titleMark, string keywordsMark, string descriptionMark, DateTime updataTime, int orderNumber)
        {
            // The parameters follow the column and values lists one for one, since binding is
            // positional; reordering one side without the other stores values in the wrong
            // columns. Returns the affected row count from Execute, and any database error reaches
            // the caller after being logged.
            return Execute("insert into [columncategoryinf_desc]([columncategoryinfid],[title],[languageid],[summary]," +
                "[description],[titlemark],[keywordsmark],[descriptionmark],[updatatime],[ordernumber])" +
                "values(@columncategoryinfid,@title,@languageid,@summary,@description," +
                "@titlemark,@keywordsmark,@descriptionmark,@updatatime,@ordernumber)",
                DBHelper.Para("@columncategoryinfid", columnCategoryInfId), DBHelper.Para("@title", title), DBHelper.Para("@languageid", languageId),
                DBHelper.Para("@summary", summary), DBHelper.Para("@description", description), DBHelper.Para("@titlemark", titleMark),
                DBHelper.Para("@keywordsmark", keywordsMark), DBHelper.Para("@descriptionmark", descriptionMark), DBHelper.Para("@updatatime", updataTime),
                DBHelper.Para("@ordernumber", orderNumber));
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改栏目信息多语言
        /// </summary>
        /// <param name="columnCategoryInfDesc">栏目信息多语言</param>
        /// <returns></returns>
        public int ModifyColumnCategoryInfDesc(ColumnCategoryInfDesc columnCategoryInfDesc)
        {
            // Every field, including ColumnCategoryInfId and LanguageId, is written back, so the
            // entity should be fully populated, for example loaded by
            // GetColumnCategoryInfDescByLanguageIdAndInfId and then edited. Unset properties
            // overwrite the stored values with defaults.
            return ModifyColumnCategoryInfDesc(columnCategoryInfDesc.ColumnCategoryInfId, columnCategoryInfDesc.Title, columnCategoryInfDesc.LanguageId, columnCategoryInfDesc.Summary, columnCategoryInfDesc.Description, columnCategoryInfDesc.TitleMark, columnCategoryInfDesc.KeywordsMark, columnCategoryInfDesc.DescriptionMark, columnCategoryInfDesc.UpdataTime, columnCategoryInfDesc.OrderNumber, columnCategoryInfDesc.Id);
        }

        /// <summary>
        /// 修改栏目信息多语言
        /// </summary>
        /// <returns></returns>
        public int ModifyColumnCategoryInfDesc(int columnCategoryInfId, string title, int languageId, string summary, string description, string titleMark, string keywordsMark, string descriptionMark, DateTime updataTime, int orderNumber, int id)
        {
            // @ID is bound last to match its place in the where clause after the set list. A count
            // of 0 means no row had that ID.
            return Execute("update [columncategoryinf_desc] set [columncategoryinfid]=@columncategoryinfid,[title]=@title,[languageid]=@languageid," +
                "[summary]=@summary,[description]=@description,[titlemark]=@titlemark,[keywordsmark]=@keywordsmark," +
                "[descriptionmark]=@descriptionmark,[updatatime]=@updatatime,[ordernumber]=@ordernumber where [ID]=@ID",
                DBHelper.Para("@columncategoryinfid", columnCategoryInfId), DBHelper.Para("@title", title), DBHelper.Para("@languageid", languageId),
                DBHelper.Para("@summary", summary), DBHelper.Para("@description", description), DBHelper.Para("@titlemark", titleMark),
                DBHelper.Para("@keywordsmark", keywordsMark), DBHelper.Para("@descriptionmark", descriptionMark), DBHelper.Para("@updatatime", updataTime),
                DBHelper.Para("@ordernumber", orderNumber), DBHelper.Para("@ID", id));
        }
        #endregion

        #region 删除
        /// <summary>
        /// 根据ID删除栏目信息多语言
        /// </summary>
        /// <param name="columnCategoryInfDesc">栏目信息多语言</param>
        /// <returns></returns>
        public int DeleteColumnCategoryInfDesc(ColumnCategoryInfDesc columnCategoryInfDesc)
        {
            return DeleteColumnCategoryInfDesc(columnCategoryInfDesc.Id);
        }

        /// <summary>
        /// 根据ID删除栏目信息多语言
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns></returns>
        public int DeleteColumnCategoryInfDesc(int id)
        {
            // Deletes one row by its own ID. Errors propagate through Execute rather than becoming
            // -1.
            return Execute("delete from [columncategoryinf_desc] where [ID]=@ID", DBHelper.Para("@ID", id));
        }

        /// <summary>
        /// 根据栏目信息ID删除其全部语言
        /// </summary>
        /// <param name="columnIds">栏目信息id,用,隔开</param>
        /// <returns></returns>
        public int DeleteColumnCategoryInfDesc(string columnIds)
        {
            try
            {
                // Removes every language row for each listed info id. Unlike the single-row
                // delete, failures from IdList or the database are reported as -1 instead of
                // thrown.
                return DBHelper.ExecuteCommand("delete from [columncategoryinf_desc] where [columncategoryinfid] in (" + IdList(columnIds) + ")");
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion

        /// <summary>
        /// 执行添加、修改、删除语句，返回受影响的行数；出错时写出消息并抛出
        /// </summary>
        private static int Execute(string sqlStr, params OleDbParameter[] paras)
        {
            int result;
            try
            {
                // Returns the affected row count from DBHelper.ExecuteCommand. On failure the
                // message goes to the console and the exception is rethrown, so callers see the
                // error rather than a sentinel.
                result = DBHelper.ExecuteCommand(sqlStr, paras);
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
        /// Splits on commas and reparses each part as an int, so the result holds only integer
        /// literals joined by commas. Example: " 3,07, 12" becomes "3,7,12", because int.Parse
        /// accepts surrounding whitespace and leading zeros. An empty part (as in "1,,2" or ""), a
        /// non-number or a value beyond Int32 throws, and null ids throw before the split.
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
