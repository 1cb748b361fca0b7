/*
 * Access (OleDb) data access for the columncategory_desc table, which holds per-language names,
 * descriptions and page marks of column categories. Every read goes through
 * GetColumnCategoryDescBySql, which runs the SQL through DBHelper.GetDataSet and maps each row
 * into a ColumnCategoryDesc, skipping any column that is missing or fails to convert. Inserts,
 * updates and single-row deletes go through Execute, which rethrows errors, while the lookup
 * methods swallow errors and return null, an empty string or -1. Comma-separated id lists are
 * rebuilt by IdList, which parses each part as an int before the list is spliced into the SQL
 * text.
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
    /// 栏目多语言描述表（Access）
    /// </summary>
    public class ColumnCategoryDescService : IColumnCategoryDescService
    {
        #region 查询
        /// <summary>
        /// 获得栏目描述列表
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <returns></returns>
        public IList<ColumnCategoryDesc> GetColumnCategoryDescBySql(string sqlStr)
        {
            // Delegates with an empty parameter array, so this overload suits SQL that has no
            // placeholders.
            return GetColumnCategoryDescBySql(sqlStr, new OleDbParameter[0]);
        }

        /// <summary>
        /// 根据带参数的sql语句获得栏目描述列表
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <param name="paras">参数，按占位符顺序</param>
        /// <returns></returns>
        public IList<ColumnCategoryDesc> GetColumnCategoryDescBySql(string sqlStr, params OleDbParameter[] paras)
        {
            IList<ColumnCategoryDesc> list = new List<ColumnCategoryDesc>();
            try
            {
                // OleDb binds parameters by position rather than by name, so paras must follow the
                // order in which the placeholders appear in sqlStr.
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                // Each row becomes one model, so an empty result gives an empty list rather than
                // null.
                foreach (DataRow row in dt.Rows)
                {
                    ColumnCategoryDesc model = new ColumnCategoryDesc();
                    // Each column is read in its own try so that queries selecting only some
                    // columns, as GetColumnCategoryDesc and GetColumnCategoryDescWithoutSeo do,
                    // still yield models; a missing column leaves its property at the default, for
                    // example Id stays 0.
                    try
                    {
                        model.ColumnCategoryId = Convert.ToInt32(row["columncategoryid"]);
                    }
                    catch { }
                    try
                    {
                        // A DB null in a text column becomes an empty string through
                        // DBNull.ToString, not null.
                        model.Description = row["description"].ToString();
                    }
                    catch { }
                    try
                    {
                        model.DescriptionMark = row["descriptionmark"].ToString();
                    }
                    catch { }
                    try
                    {
                        model.ExternalLinks = row["externallinks"].ToString();
                    }
                    catch { }
                    try
                    {
                        model.Id = Convert.ToInt32(row["ID"]);
                    }
                    catch { }
                    try
                    {
                        model.KeyWordsMark = row["keywordsmark"].ToString();
                    }
                    catch { }
                    try
                    {
                        // A DB null makes Convert.ToInt32 throw, which is caught, so LanguageId
                        // stays 0.
                        model.LanguageId = Convert.ToInt32(row["languageid"]);
                    }
                    catch { }
                    try
                    {
                        model.Name = row["name"].ToString();
                    }
                    catch { }
                    try
                    {
                        // OrderNumber is a double, so fractional sort values such as 2.5 survive
                        // the read.
                        model.OrderNumber = Convert.ToDouble(row["ordernumber"]);
                    }
                    catch { }
                    try
                    {
                        model.TitleMark = row["titlemark"].ToString();
                    }
                    catch { }
                    try
                    {
                        // A null or unconvertible time leaves UpdataTime at DateTime.MinValue.
                        model.UpdataTime = Convert.ToDateTime(row["updatatime"]);
                    }
                    catch { }
                    list.Add(model);
                }
                return list;
            }
            catch (Exception e)
            {
                // Failures outside the per-column tries, such as a bad query, are written to the
                // console and rethrown to the caller.
                Console.WriteLine(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// 获得栏目信息列表（名称和栏目ID，按排序号从小到大）
        /// </summary>
        /// <param name="columnCategoryIds">要获得信息的id,用,隔开</param>
        /// <param name="languageId">语言ID</param>
        /// <returns></returns>
        public IList<ColumnCategoryDesc> GetColumnCategoryDesc(string columnCategoryIds, string languageId)
        {
            try
            {
                // IdList parses every id as an int before it is joined into the in-list, so the
                // input "3, 7" becomes "3,7", because int.Parse accepts surrounding whitespace. A
                // non-numeric or empty part, or a non-numeric languageId, throws, and the catch
                // returns null.
                string sqlStr = "select [name],[columncategoryid] from [columncategory_desc] where [columncategoryid] in (" + IdList(columnCategoryIds) + ") and [languageid]=@languageid order by [ordernumber] asc";
                return GetColumnCategoryDescBySql(sqlStr, DBHelper.Para("@languageid", int.Parse(languageId)));
            }
            catch
            {
                // Any failure gives null rather than an empty list, so callers must check for
                // null.
                return null;
            }
        }

        /// <summary>
        /// 根据栏目id获得栏目描述
        /// </summary>
        /// <param name="columnCategoryId">栏目id</param>
        /// <param name="languageId">语言ID</param>
        /// <returns></returns>
        public ColumnCategoryDesc GetColumnCategoryDescByColumnCategoryId(string columnCategoryId, string languageId)
        {
            try
            {
                string sqlStr = "select * from [columncategory_desc] where [columncategoryid]=@columncategoryid and [languageid]=@languageid order by [ordernumber] asc";
                // Only the first matching row is returned; when none matches, the [0] index throws
                // ArgumentOutOfRangeException and the catch turns it into null, as it does for a
                // non-numeric id.
                return GetColumnCategoryDescBySql(sqlStr, DBHelper.Para("@columncategoryid", int.Parse(columnCategoryId)), DBHelper.Para("@languageid", int.Parse(languageId)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获得最大排序号（无记录时为空串）
        /// </summary>
        /// <returns></returns>
        public string GetMaxOrderNumber()
        {
            try
            {
                // On an empty table the result is an empty string in either case: a DBNull scalar
                // prints as empty, and an exception falls to the catch. A populated column comes
                // back as text such as "12" or "2.5", so callers must parse it.
                return DBHelper.GetScalar("select max([ordernumber]) from [columncategory_desc]").ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 根据栏目名称获得其他栏目的同名描述
        /// </summary>
        /// <param name="name">栏目名称</param>
        /// <param name="columnCategoryId">除外的栏目ID</param>
        /// <returns></returns>
        public ColumnCategoryDesc GetColumnCategoryDescByName(string name, string columnCategoryId)
        {
            try
            {
                // Matches the same name under a different column category across all languages;
                // the first such row is returned, or null when there is none or columnCategoryId
                // is not numeric.
                string sqlStr = "select * from [columncategory_desc] where [name]=@name and [columncategoryid]<>@columncategoryid";
                return GetColumnCategoryDescBySql(sqlStr, DBHelper.Para("@name", name), DBHelper.Para("@columncategoryid", int.Parse(columnCategoryId)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获得描述不完整的栏目（只有栏目ID）
        /// </summary>
        /// <returns></returns>
        public IList<ColumnCategoryDesc> GetColumnCategoryDescWithoutSeo()
        {
            // Selects only columncategoryid, grouped so each category appears once even if several
            // of its language rows lack marks; the other properties of the returned models stay at
            // their defaults. A mark counts as missing when it is null or empty.
            string sqlStr = "select [columncategoryid] from [columncategory_desc] where [titlemark] is null or [keywordsmark] is null or [descriptionmark] is null or [titlemark]='' or [keywordsmark]='' or [descriptionmark]='' group by [columncategoryid]";
            try
            {
                return GetColumnCategoryDescBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加栏目描述信息
        /// </summary>
        /// <param name="columnCategoryDesc">栏目描述信息</param>
        /// <returns></returns>
        public int AddColumnCategoryDesc(ColumnCategoryDesc columnCategoryDesc)
        {
            // Id is not passed because the insert statement has no ID column.
            return AddColumnCategoryDesc(columnCategoryDesc.ColumnCategoryId, columnCategoryDesc.LanguageId, columnCategoryDesc.ExternalLinks, columnCategoryDesc.Name, columnCategoryDesc.Description, columnCategoryDesc.OrderNumber, columnCategoryDesc.TitleMark, columnCategoryDesc.KeyWordsMark, columnCategoryDesc.DescriptionMark, columnCategoryDesc.UpdataTime);
        }

        /// <summary>
        /// 添加栏目描述信息
        /// </summary>
        /// <param name="externalLinks">外部链接</param>
        /// <param name="name">名称</param>
        /// <param name="orderNumber">排序号</param>
        /// <param name="updataTime">更新时间</param>
        /// <returns></returns>
        public int AddColumnCategoryDesc(int columnCategoryId, int languageId, string externalLinks, string name, string description, double orderNumber, string titleMark, string keywordsMark, string descriptionMark, DateTime updataTime)
        {
            // The parameter order must match the column order of the insert, since OleDb binds by
            // position; the affected-row count is returned and errors are rethrown by Execute.
            return Execute("insert into [columncategory_desc]([columncategoryid],[languageid],[externallinks],[name]," +
                "[description],[ordernumber],[titlemark],[keywordsmark],[descriptionmark],[updatatime])" +
                "values(@columncategoryid,@languageid,@externallinks,@name,@description," +
                "@ordernumber,@titlemark,@keywordsmark,@descriptionmark,@updatatime)",
                DBHelper.Para("@columncategoryid", columnCategoryId), DBHelper.Para("@languageid", languageId),
                DBHelper.Para("@externallinks", externalLinks), DBHelper.Para("@name", name), DBHelper.Para("@description", description),
                DBHelper.Para("@ordernumber", orderNumber), DBHelper.Para("@titlemark", titleMark), DBHelper.Para("@keywordsmark", keywordsMark),
                DBHelper.Para("@descriptionmark", descriptionMark), DBHelper.Para("@updatatime", updataTime));
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改栏目描述信息
        /// </summary>
        /// <param name="columnCategoryDesc">栏目描述信息</param>
        /// <returns></returns>
        public int ModifyColumnCategoryDesc(ColumnCategoryDesc columnCategoryDesc)
        {
            // Every column is written back, so the model should be fully loaded first; any field
            // left at its default overwrites the stored value in the row chosen by Id.
            return ModifyColumnCategoryDesc(columnCategoryDesc.ColumnCategoryId, columnCategoryDesc.LanguageId, columnCategoryDesc.ExternalLinks, columnCategoryDesc.Name, columnCategoryDesc.Description, columnCategoryDesc.OrderNumber, columnCategoryDesc.TitleMark, columnCategoryDesc.KeyWordsMark, columnCategoryDesc.DescriptionMark, columnCategoryDesc.UpdataTime, columnCategoryDesc.Id);
        }

        /// <summary>
        /// 修改栏目描述信息
        /// </summary>
        /// <returns></returns>
        public int ModifyColumnCategoryDesc(int columnCategoryId, int languageId, string externalLinks, string name, string description, double orderNumber, string titleMark, string keywordsMark, string descriptionMark, DateTime updataTime, int id)
        {
            // @ID is passed last because its placeholder is the last one, in the where clause, and
            // positional binding makes that order matter.
            return Execute("update [columncategory_desc] set [columncategoryid]=@columncategoryid,[languageid]=@languageid," +
                "[externallinks]=@externallinks,[name]=@name,[description]=@description,[ordernumber]=@ordernumber,[titlemark]=@titlemark," +
                "[keywordsmark]=@keywordsmark,[descriptionmark]=@descriptionmark,[updatatime]=@updatatime where [ID]=@ID",
                DBHelper.Para("@columncategoryid", columnCategoryId), DBHelper.Para("@languageid", languageId),
                DBHelper.Para("@externallinks", externalLinks), DBHelper.Para("@name", name), DBHelper.Para("@description", description),
                DBHelper.Para("@ordernumber", orderNumber), DBHelper.Para("@titlemark", titleMark), DBHelper.Para("@keywordsmark", keywordsMark),
                DBHelper.Para("@descriptionmark", descriptionMark), DBHelper.Para("@updatatime", updataTime), DBHelper.Para("@ID", id));
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除栏目描述
        /// </summary>
        /// <param name="columnCategoryDesc">栏目描述</param>
        /// <returns></returns>
        public int DeleteColumnCategoryDesc(ColumnCategoryDesc columnCategoryDesc)
        {
            // Only Id is used; the other fields of the model are ignored.
            return DeleteColumnCategoryDesc(columnCategoryDesc.Id);
        }

        /// <summary>
        /// 删除栏目描述
        /// </summary>
        /// <param name="id">栏目描述ID</param>
        /// <returns></returns>
        public int DeleteColumnCategoryDesc(int id)
        {
            // Returns the number of rows deleted, 0 when no row has that ID; errors propagate from
            // Execute.
            return Execute("delete from [columncategory_desc] where [ID]=@ID", DBHelper.Para("@ID", id));
        }

        /// <summary>
        /// 根据栏目ID删除栏目描述
        /// </summary>
        /// <param name="columnCategoryId">栏目ID,用,隔开</param>
        /// <returns></returns>
        public int DeleteColumnCategoryDesc(string columnCategoryId)
        {
            try
            {
                // Unlike the other deletes, this one calls DBHelper directly and returns -1 on any
                // failure, including a non-numeric id in the list, instead of throwing. For "4,9"
                // it removes every language row of categories 4 and 9.
                return DBHelper.ExecuteCommand("delete from [columncategory_desc] where [columncategoryid] in(" + IdList(columnCategoryId) + ")");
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
                // Returns DBHelper's affected-row count; on failure the message is printed and the
                // exception propagates, so callers never see a return code for an error.
                result = DBHelper.ExecuteCommand(sqlStr, paras);
            }
            catch (Exception e)
            {
                result = -1;
                Console.WriteLine(e.Message);
                throw e;
            }
            return result;
        }

        /// <summary>
        /// Rebuilds a comma-separated id list from parsed ints, so only digits, minus signs and
        /// commas reach the concatenated SQL; for example "5,06" becomes "5,6". A non-numeric,
        /// empty or overflowing part, such as a trailing comma in "1,2,", makes int.Parse throw,
        /// and a null ids throws at Split.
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
