/*
 * Maps rows of the category_desc table to CategoryDesc objects and writes them back through
 * DBHelper with explicitly typed SqlParameters. Every read goes through GetCategoryDescBySql,
 * which converts each column on its own, so narrow queries such as the grouped SEO lookup still
 * produce objects. Insert and update share Fields for the eleven non-key columns, and update
 * appends @ID for its where clause. The add, modify and delete-by-Id methods print the error and
 * rethrow it. The lookup helpers swallow errors and return null, -1 or 99 instead.
 */
using System;
using System.Collections.Generic;
using Jaldenia_IDAL;
using Jaldenia_Models;
using System.Data;
using System.Data.SqlClient;

namespace ValdeVio.Mssql
{
    /// <summary>
    /// 产品类别多语言表（类别副表）
    /// </summary>
    public class CategoryDescService : ICategoryDescService
    {
        #region  操作类别副表

        /// <summary>
        /// 根据SQL语句获取类别副表列表
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <returns></returns>
        public IList<CategoryDesc> GetCategoryDescBySql(string sqlStr)
        {
            // An explicit empty array binds this call to the params overload. A bare
            // GetCategoryDescBySql(sqlStr) would resolve back to this same method.
            return GetCategoryDescBySql(sqlStr, new SqlParameter[0]);
        }

        /// <summary>
        /// 根据带参数的SQL语句获取类别副表列表
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <param name="paras">参数</param>
        /// <returns></returns>
        public IList<CategoryDesc> GetCategoryDescBySql(string sqlStr, params SqlParameter[] paras)
        {
            IList<CategoryDesc> list = new List<CategoryDesc>();
            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    CategoryDesc categoryDesc = new CategoryDesc();
                    // Each column has its own try, so a column the query did not select, or a
                    // DBNull that Convert.ToInt32 or Convert.ToDateTime rejects, only leaves that
                    // property at its default. Convert.ToString turns DBNull into an empty string.
                    try { categoryDesc.Id = Convert.ToInt32(dr["ID"]); }
                    catch { }
                    try { categoryDesc.KeyWordsMark = Convert.ToString(dr["keywordsmark"]); }
                    catch { }
                    try { categoryDesc.LanguageId = Convert.ToInt32(dr["languageid"]); }
                    catch { }
                    try { categoryDesc.Name = Convert.ToString(dr["name"]); }
                    catch { }
                    try { categoryDesc.OrderNumber = Convert.ToInt32(dr["ordernumber"]); }
                    catch { }
                    try { categoryDesc.Summary = Convert.ToString(dr["summary"]); }
                    catch { }
                    try { categoryDesc.TitleMark = Convert.ToString(dr["titlemark"]); }
                    catch { }
                    try { categoryDesc.UpdataTime = Convert.ToDateTime(dr["updatatime"]); }
                    catch { }
                    try { categoryDesc.CategoryId = Convert.ToInt32(dr["categoryid"]); }
                    catch { }
                    try { categoryDesc.Description = Convert.ToString(dr["description"]); }
                    catch { }
                    try { categoryDesc.DescriptionMark = Convert.ToString(dr["descriptionmark"]); }
                    catch { }
                    try { categoryDesc.Pagename = Convert.ToString(dr["pagename"]); }
                    catch { }

                    list.Add(categoryDesc);
                }
                return list;
            }
            catch (Exception ex)
            {
                // The message is printed and the exception rethrown, so callers decide whether to
                // turn it into null or -1.
                System.Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 添加类别副表，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int AddCategoryDesc(CategoryDesc categoryDesc)
        {
            // Id is not passed, because the insert statement names no ID column.
            return AddCategoryDesc(categoryDesc.CategoryId, categoryDesc.LanguageId, categoryDesc.Name, categoryDesc.Summary, categoryDesc.Description, categoryDesc.OrderNumber, categoryDesc.TitleMark, categoryDesc.KeyWordsMark, categoryDesc.DescriptionMark, categoryDesc.Pagename, categoryDesc.UpdataTime);
        }

        /// <summary>
        /// 添加类别副表，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int AddCategoryDesc(Int32 categoryId, Int32 languageId, String name, String summary, String description, Int32 orderNumber, String titleMark, String keywordsMark, String descriptionMark, String pagename, DateTime updataTime)
        {
            // Placeholder names must match the names Fields produces; SqlClient binds them by
            // name.
            string sql = "insert into [category_desc]([categoryid],[languageid],[name],[summary],[description],[ordernumber],[titlemark],[keywordsmark],[descriptionmark],[pagename],[updatatime])values(@categoryid,@languageid,@name,@summary,@description,@ordernumber,@titlemark,@keywordsmark,@descriptionmark,@pagename,@updatatime)";
            int result;
            try
            {
                result = DBHelper.ExecuteCommand(sql, Fields(categoryId, languageId, name, summary, description, orderNumber, titleMark, keywordsMark, descriptionMark, pagename, updataTime));
            }
            catch (Exception ex)
            {
                result = -1;
                System.Console.WriteLine(ex.Message);
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// 修改类别副表，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int ModifyCategoryDesc(CategoryDesc categoryDesc)
        {
            // Id goes last and fills the @ID placeholder in the where clause.
            return ModifyCategoryDesc(categoryDesc.CategoryId, categoryDesc.LanguageId, categoryDesc.Name, categoryDesc.Summary, categoryDesc.Description, categoryDesc.OrderNumber, categoryDesc.TitleMark, categoryDesc.KeyWordsMark, categoryDesc.DescriptionMark, categoryDesc.Pagename, categoryDesc.UpdataTime, categoryDesc.Id);
        }

        /// <summary>
        /// 修改类别副表，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int ModifyCategoryDesc(Int32 categoryId, Int32 languageId, String name, String summary, String description, Int32 orderNumber, String titleMark, String keywordsMark, String descriptionMark, String pagename, DateTime updataTime, Int32 id)
        {
            string sql = "update [category_desc] Set [categoryid]=@categoryid,[languageid]=@languageid,[name]=@name,[summary]=@summary,[description]=@description,[ordernumber]=@ordernumber,[titlemark]=@titlemark,[keywordsmark]=@keywordsmark,[descriptionmark]=@descriptionmark,[pagename]=@pagename,[updatatime]=@updatatime where [ID]=@ID";
            // The shared field array is copied into a list so @ID can be appended without altering
            // what Fields returns.
            List<SqlParameter> paras = new List<SqlParameter>(Fields(categoryId, languageId, name, summary, description, orderNumber, titleMark, keywordsMark, descriptionMark, pagename, updataTime));
            paras.Add(Param("@ID", SqlDbType.Int, id));
            int result;
            try
            {
                result = DBHelper.ExecuteCommand(sql, paras.ToArray());
            }
            catch (Exception ex)
            {
                result = -1;
                System.Console.WriteLine(ex.Message);
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// 删除类别副表，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int DeleteCategoryDesc(CategoryDesc categoryDesc)
        {
            return DeleteCategoryDesc(categoryDesc.Id);
        }

        /// <summary>
        /// 删除类别副表，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int DeleteCategoryDesc(Int32 id)
        {
            int result;
            try
            {
                // Removes at most the one row whose ID matches and returns 0 when none does.
                result = DBHelper.ExecuteCommand("delete from [category_desc] where [ID]=@ID", Param("@ID", SqlDbType.Int, id));
            }
            catch (Exception ex)
            {
                result = -1;
                System.Console.WriteLine(ex.Message);
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// 根据语言编号和产品类号得类别
        /// </summary>
        /// <param name="languageId">语言编号</param>
        /// <param name="categoryId">产品类号</param>
        /// <returns></returns>
        public CategoryDesc GetCategoryDescByLanguageIdAndCategoryId(string languageId, string categoryId)
        {
            try
            {
                string sql = "select * from [category_desc] where [categoryid]=@categoryid and [languageid]=@languageid";
                // int.Parse throws on non-numeric input, and [0] throws when no row matches. Both
                // cases are caught and returned as null. If several rows match, only the first is
                // returned.
                return this.GetCategoryDescBySql(sql, Param("@categoryid", SqlDbType.Int, int.Parse(categoryId)), Param("@languageid", SqlDbType.Int, int.Parse(languageId)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据类别编号删除副表（各语言）
        /// </summary>
        /// <param name="categoryIds">类别编号</param>
        /// <returns></returns>
        public int DeleteCategoryDesc(string categoryIds)
        {
            try
            {
                // Unlike the Int32 overload, which deletes by ID, this overload deletes every
                // language row of one category. Non-numeric input makes int.Parse throw, which
                // returns -1.
                return DBHelper.ExecuteCommand("delete from [category_desc] where [categoryid]=@categoryid", Param("@categoryid", SqlDbType.Int, int.Parse(categoryIds)));
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 获取最大的排序号（出错或没有记录时为99）
        /// </summary>
        /// <returns></returns>
        public int GetMaxOrderNumber()
        {
            string sql = "select max([ordernumber]) from [category_desc]";
            try
            {
                // max over an empty table yields DBNull, which Convert.ToInt16 rejects, so the
                // method returns 99. A maximum above 32767 overflows Int16 and also returns 99.
                return Convert.ToInt16(DBHelper.GetScalar(sql));
            }
            catch (Exception)
            {
                return 99;
            }
        }

        /// <summary>
        /// 获取SEO描述为空的产品类（只有类别编号）
        /// </summary>
        /// <returns></returns>
        public IList<CategoryDesc> GetCategoryDescWithoutSeo()
        {
            // A category qualifies if any of its rows has an empty or null title, keywords or
            // description mark. Grouping gives one row per category. Only categoryid is selected,
            // so every other property keeps its default.
            string sql = "select [categoryid] from [category_desc] where [titlemark] is null or [keywordsmark] is null or [descriptionmark] is null or [titlemark]='' or [keywordsmark]='' or [descriptionmark]='' group by [categoryid]";
            try
            {
                return this.GetCategoryDescBySql(sql);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据静态页名称得到类别副表
        /// </summary>
        /// <param name="pagename">静态页名称</param>
        /// <returns></returns>
        public IList<CategoryDesc> GetCategoryDescByPagename(string pagename)
        {
            try
            {
                // A null page name is searched as ''. No match gives an empty list, while a
                // database error gives null.
                return this.GetCategoryDescBySql("select * from [category_desc] where [pagename]=@pagename", Param("@pagename", SqlDbType.NVarChar, pagename ?? ""));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 添加/修改共用的字段参数；文字为null时写入空串
        /// </summary>
        private static SqlParameter[] Fields(Int32 categoryId, Int32 languageId, String name, String summary, String description, Int32 orderNumber, String titleMark, String keywordsMark, String descriptionMark, String pagename, DateTime updataTime)
        {
            // The order follows the column list of the insert statement. Strings are coalesced to
            // "" so no null value reaches a parameter.
            return new SqlParameter[] {
                Param("@categoryid", SqlDbType.Int, categoryId),
                Param("@languageid", SqlDbType.Int, languageId),
                Param("@name", SqlDbType.NVarChar, name ?? ""),
                Param("@summary", SqlDbType.NVarChar, summary ?? ""),
                Param("@description", SqlDbType.NText, description ?? ""),
                Param("@ordernumber", SqlDbType.Int, orderNumber),
                Param("@titlemark", SqlDbType.NVarChar, titleMark ?? ""),
                Param("@keywordsmark", SqlDbType.NVarChar, keywordsMark ?? ""),
                Param("@descriptionmark", SqlDbType.NVarChar, descriptionMark ?? ""),
                Param("@pagename", SqlDbType.NVarChar, pagename ?? ""),
                Param("@updatatime", SqlDbType.DateTime, updataTime)
            };
        }

        /// <summary>
        /// The type is fixed by the caller rather than inferred, so for example description is
        /// always sent as NText.
        /// </summary>
        private static SqlParameter Param(string name, SqlDbType type, object value)
        {
            SqlParameter para = new SqlParameter(name, type);
            para.Value = value;
            return para;
        }
        #endregion
    }
}
