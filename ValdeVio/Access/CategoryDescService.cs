/*
 * Maps rows of the category_desc table to CategoryDesc objects and writes them back through
 * DBHelper. Every read goes through GetCategoryDescBySql, which the lookup methods call with a
 * SELECT they build. The write methods build their SQL with string.Format, pass text values
 * through SqlText first and send the update time as the @updatatime parameter.
 * GetCategoryDescBySql and the add, modify and Int32 or object delete methods log the exception
 * message and rethrow. The other methods catch failures and return null, -1 or 99 instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jaldenia_IDAL;
using Jaldenia_Models;
using System.Data;
using System.Data.OleDb;

namespace ValdeVio.Access
{
    /// <summary>
    /// Holds no fields, so each call stands alone and calls may come in any order.
    /// </summary>
    public class CategoryDescService : ICategoryDescService
    {
        #region  操作类别副表

        /// <summary>
        /// Runs the given SQL unchanged and builds one CategoryDesc per row, in row order; a query
        /// that returns no rows gives an empty list.
        /// </summary>
        public IList<CategoryDesc> GetCategoryDescBySql(string sqlStr)
        {
            IList<CategoryDesc> list = new List<CategoryDesc>();
            try
            {

                DataTable dt = DBHelper.GetDataSet(sqlStr);
                foreach (DataRow dr in dt.Rows)
                {
                    CategoryDesc categoryDesc = new CategoryDesc();
                    // Each column is read in its own try, so a missing column or a value Convert
                    // rejects leaves that property at its default instead of losing the row. A
                    // missing column makes dr[...] throw, and a DBNull in an integer column makes
                    // Convert.ToInt32 throw. A DBNull in a text column becomes an empty string
                    // through Convert.ToString.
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
                // Only a failure outside the per-column reads reaches this catch, such as the
                // query itself failing.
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
            // Placeholders 0, 1 and 5 are numbers and go in without quotes, while 2–4 and 6–9 are
            // text inside quotes. The time goes in as a parameter rather than as formatted text.
            string sql = "insert into [category_desc]([categoryid],[languageid],[name],[summary],[description],[ordernumber],[titlemark],[keywordsmark],[descriptionmark],[pagename],[updatatime])values({0},{1},'{2}','{3}','{4}',{5},'{6}','{7}','{8}','{9}',@updatatime)";
            int result;
            // The arguments must stay in placeholder order. A null text value comes out of
            // string.Format as empty text, so the column receives '' rather than NULL.
            String sqlstr = string.Format(sql, categoryDesc.CategoryId, categoryDesc.LanguageId, SqlText(categoryDesc.Name), SqlText(categoryDesc.Summary), SqlText(categoryDesc.Description), categoryDesc.OrderNumber, SqlText(categoryDesc.TitleMark), SqlText(categoryDesc.KeyWordsMark), SqlText(categoryDesc.DescriptionMark), SqlText(categoryDesc.Pagename));
            try
            {
                // The count returned is whatever DBHelper.ExecuteCommand reports for the
                // statement.
                result = DBHelper.ExecuteCommand(sqlstr, DBHelper.Para("@updatatime", categoryDesc.UpdataTime));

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
        /// 添加类别副表，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int AddCategoryDesc(Int32 categoryId, Int32 languageId, String name, String summary, String description, Int32 orderNumber, String titleMark, String keywordsMark, String descriptionMark, String pagename, DateTime updataTime)
        {
            // Uses the same statement as the object overload, so a change to the column list must
            // be made in both.
            string sql = "insert into [category_desc]([categoryid],[languageid],[name],[summary],[description],[ordernumber],[titlemark],[keywordsmark],[descriptionmark],[pagename],[updatatime])values({0},{1},'{2}','{3}','{4}',{5},'{6}','{7}','{8}','{9}',@updatatime)";
            int result;
            String sqlstr = string.Format(sql, categoryId, languageId, SqlText(name), SqlText(summary), SqlText(description), orderNumber, SqlText(titleMark), SqlText(keywordsMark), SqlText(descriptionMark), SqlText(pagename));
            try
            {
                result = DBHelper.ExecuteCommand(sqlstr, DBHelper.Para("@updatatime", updataTime));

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
            // Placeholder 10 is the row ID in the WHERE clause, so only the row with that ID is
            // rewritten, and every listed column is overwritten.
            string sql = "update [category_desc] Set [categoryid]={0},[languageid]={1},[name]='{2}',[summary]='{3}',[description]='{4}',[ordernumber]={5},[titlemark]='{6}',[keywordsmark]='{7}',[descriptionmark]='{8}',[pagename]='{9}',[updatatime]=@updatatime where [ID]={10}";
            int result;
            String sqlstr = string.Format(sql, categoryDesc.CategoryId, categoryDesc.LanguageId, SqlText(categoryDesc.Name), SqlText(categoryDesc.Summary), SqlText(categoryDesc.Description), categoryDesc.OrderNumber, SqlText(categoryDesc.TitleMark), SqlText(categoryDesc.KeyWordsMark), SqlText(categoryDesc.DescriptionMark), SqlText(categoryDesc.Pagename), categoryDesc.Id);
            try
            {
                result = DBHelper.ExecuteCommand(sqlstr, DBHelper.Para("@updatatime", categoryDesc.UpdataTime));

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
        public int ModifyCategoryDesc(Int32 categoryId, Int32 languageId, String name, String summary, String description, Int32 orderNumber, String titleMark, String keywordsMark, String descriptionMark, String pagename, DateTime updataTime, Int32 id)
        {
            string sql = "update [category_desc] Set [categoryid]={0},[languageid]={1},[name]='{2}',[summary]='{3}',[description]='{4}',[ordernumber]={5},[titlemark]='{6}',[keywordsmark]='{7}',[descriptionmark]='{8}',[pagename]='{9}',[updatatime]=@updatatime where [ID]={10}";
            int result;
            // id is the last method parameter and fills placeholder 10, after the ten SET values.
            String sqlstr = string.Format(sql, categoryId, languageId, SqlText(name), SqlText(summary), SqlText(description), orderNumber, SqlText(titleMark), SqlText(keywordsMark), SqlText(descriptionMark), SqlText(pagename), id);
            try
            {
                result = DBHelper.ExecuteCommand(sqlstr, DBHelper.Para("@updatatime", updataTime));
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
            int result;
            // Only the Id of the passed object is used; its other properties play no part.
            String sqlstr = string.Format("Delete from [category_desc] Where [ID]={0}", categoryDesc.Id);
            try
            {
                result = DBHelper.ExecuteCommand(sqlstr);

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
        public int DeleteCategoryDesc(Int32 id)
        {
            int result;
            // Removes the single row with this primary key, unlike the string overload, which
            // matches on categoryid.
            String sqlstr = string.Format("Delete from [category_desc] Where [ID]={0}", id);
            try
            {
                result = DBHelper.ExecuteCommand(sqlstr);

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
        /// <param name="categoryId">产品类号</param>
        /// <param name="languageId">语言编号</param>
        /// <returns></returns>
        public CategoryDesc GetCategoryDescByLanguageIdAndCategoryId(string languageId, string categoryId)
        {
            try
            {
                // Takes languageId first but puts categoryId first in the query. int.Parse throws
                // on text that is not a number, for example "a", and the catch turns that into
                // null.
                string sql = "select * from [category_desc] Where [categoryid]=" + int.Parse(categoryId) + " and [languageid]=" + int.Parse(languageId);
                // When several rows match, the first is returned. When none match, indexing [0]
                // throws and the method returns null, so null can mean no match, bad input or a
                // database failure.
                return this.GetCategoryDescBySql(sql)[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据类别编号删除副表
        /// </summary>
        /// <param name="categoryIds"></param>
        /// <returns></returns>
        public int DeleteCategoryDesc(string categoryIds)
        {
            try
            {
                // Deletes every row of one category across all languages. Input such as "3,4"
                // fails int.Parse and returns -1, as does a failed delete, so this overload never
                // throws.
                string sql = "delete from [category_desc] where [categoryid]=" + int.Parse(categoryIds);
                return DBHelper.ExecuteCommand(sql);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 获取相应语言内部最大的排序号
        /// </summary>
        /// <returns></returns>
        public int GetMaxOrderNumber()
        {
            // Takes the maximum over the whole table, with no filter on language.
            string sql = "select max([ordernumber]) from [category_desc]";
            try
            {
                // If the scalar cannot become an Int16, for example a maximum of 40000 past
                // Int16's 32767 limit, the catch returns 99.
                return Convert.ToInt16(DBHelper.GetScalar(sql));
            }
            catch (Exception)
            {
                return 99;
            }
        }

        /// <summary>
        /// 获取SEO描述为空产品类
        /// </summary>
        /// <returns></returns>
        public IList<CategoryDesc> GetCategoryDescWithoutSeo()
        {
            // Selects only categoryid and groups by it, giving one row per category that has at
            // least one empty or NULL SEO field in any language.
            string sql = "select [categoryid] from [category_desc] where [titlemark] is null or [keywordsmark] is null or [descriptionmark] is null or [titlemark]='' or [keywordsmark]='' or [descriptionmark]='' group by [categoryid]";
            try
            {
                // Each item has only CategoryId filled in. The other columns are absent, so their
                // properties keep their defaults through the per-column catches.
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
            // The name is escaped with SqlText and quoted, and the match is exact. Several rows
            // can come back, for example one per language.
            string sql = "select * from [category_desc] where [pagename]='" + SqlText(pagename) + "'";
            try
            {
                return this.GetCategoryDescBySql(sql);
            }
            catch (Exception)
            {

                // Null here means the query failed, while an empty list means no page had that
                // name.
                return null;
            }
        }

        private static string SqlText(string value)
        {
            // Doubles each single quote so the value stays inside its quoted SQL literal, for
            // example it's becomes it''s. Null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
