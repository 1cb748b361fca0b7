/*
 * Reads and writes rows of the taglist table through DBHelper with OleDb parameters. Every query
 * funnels through GetTagListBySql, which maps rows to TagList objects, and the single-row and
 * filtered lookups build on it. Add and modify share Fields, so their values line up with the
 * placeholders in the same order. Failures come back as null, 0 or -1 instead of exceptions.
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
    /// 标签表
    /// </summary>
    public class TagListService : ITagListService
    {
        #region 查询

        /// <summary>
        /// 根据SQL语句获取标签列表
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <param name="paras">参数，按占位符顺序</param>
        /// <returns></returns>
        public IList<TagList> GetTagListBySql(string sqlStr, params OleDbParameter[] paras)
        {
            IList<TagList> listTagList = new List<TagList>();
            try
            {
                // If the query itself fails, the outer catch returns null instead of an empty
                // list. So null means the query failed, and an empty list means no rows matched.
                DataTable dtTagList = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow data in dtTagList.Rows)
                {
                    TagList tagList = new TagList();
                    // Each field has its own try, so one bad column never drops the row. A missing
                    // column, or a DBNull given to Convert.ToInt32, leaves that property at its
                    // default. Name and Url read from DBNull become empty strings.
                    try
                    {
                        tagList.Id = Convert.ToInt32(data["ID"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        tagList.LanguageId = Convert.ToInt32(data["languageid"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        tagList.Name = data["name"].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        tagList.OrderNumber = Convert.ToInt32(data["ordernumber"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        tagList.Url = data["url"].ToString();
                    }
                    catch
                    {
                    }
                    listTagList.Add(tagList);
                }
                return listTagList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据ID获取标签
        /// </summary>
        /// <param name="id">标签ID</param>
        /// <returns></returns>
        public TagList GetTagListById(string id)
        {
            try
            {
                // Three cases all end as null: a non-numeric id makes int.Parse throw, no matching
                // row makes [0] throw, and a failed query gives a null list that [0] cannot index.
                return GetTagListBySql("select * from [taglist] where [ID]=@ID", new OleDbParameter("@ID", int.Parse(id)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取全部标签，排序数大的在前
        /// </summary>
        /// <returns></returns>
        public IList<TagList> GetAllTagList()
        {
            // There is no try here, so a null from a failed query passes straight to the caller.
            return GetTagListBySql("select * from [taglist] order by [ordernumber] desc,[ID] desc");
        }

        /// <summary>
        /// 根据语言获取标签，排序数大的在前
        /// </summary>
        /// <param name="languageId">语言ID</param>
        /// <returns></returns>
        public IList<TagList> GetTagListByLanguageId(string languageId)
        {
            try
            {
                return GetTagListBySql("select * from [taglist] where [languageid]=@languageid order by [ordernumber] desc,[ID] desc", new OleDbParameter("@languageid", int.Parse(languageId)));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取最大排序数，没有标签时为0
        /// </summary>
        /// <returns></returns>
        public int GetMaxOrderNumber()
        {
            try
            {
                object max = DBHelper.GetScalar("select max([ordernumber]) from [taglist]");
                // With an empty table, max() returns DBNull rather than null, and Convert.ToInt32
                // throws on it. The catch then returns 0. With order numbers 3 and 8 the result is
                // 8.
                return Convert.ToInt32(max == null ? "0" : max);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加标签，返回添加后的标签（含新ID），失败返回null
        /// </summary>
        /// <param name="tagList">标签</param>
        /// <returns></returns>
        public TagList AddTagList(TagList tagList)
        {
            try
            {
                string sqlStr = "insert into [taglist]([languageid],[name],[ordernumber],[url])values(@languageid,@name,@ordernumber,@url)";
                // A zero row count is treated as a failed insert.
                if (DBHelper.ExecuteCommand(sqlStr, Fields(tagList)) <= 0)
                {
                    return null;
                }
                // The new row is taken to be the one with the highest ID, which is re-read in
                // full.
                return GetTagListById(DBHelper.GetScalar("select max([ID]) from [taglist]").ToString());
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改标签
        /// </summary>
        /// <param name="tagList">标签</param>
        /// <returns></returns>
        public int ModifyTagList(TagList tagList)
        {
            try
            {
                string sqlStr = "update [taglist] set [languageid]=@languageid,[name]=@name,[ordernumber]=@ordernumber,[url]=@url where [ID]=@ID";
                // @ID goes last because its placeholder comes last in the statement, after the
                // four shared fields.
                List<OleDbParameter> paras = new List<OleDbParameter>(Fields(tagList));
                paras.Add(new OleDbParameter("@ID", tagList.Id));
                return DBHelper.ExecuteCommand(sqlStr, paras.ToArray());
            }
            catch (Exception)
            {
                // A return of -1 marks an error, while 0 means no row had that ID.
                return -1;
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除标签
        /// </summary>
        /// <param name="ids">标签ID，用,隔开</param>
        /// <returns></returns>
        public int DeleteTagList(string ids)
        {
            try
            {
                // IdList rejects any non-integer piece by throwing, and the catch turns that into
                // -1.
                return DBHelper.ExecuteCommand("delete from [taglist] where [ID] in (" + IdList(ids) + ")");
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion

        /// <summary>
        /// 添加/修改共用的字段参数（按占位符顺序）
        /// </summary>
        private static OleDbParameter[] Fields(TagList tagList)
        {
            // A null Name or Url is written as an empty string.
            return new OleDbParameter[] {
                new OleDbParameter("@languageid", tagList.LanguageId),
                new OleDbParameter("@name", tagList.Name ?? ""),
                new OleDbParameter("@ordernumber", tagList.OrderNumber),
                new OleDbParameter("@url", tagList.Url ?? "")
            };
        }

        private static string IdList(string ids)
        {
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                // Re-rendering each piece as an int lets only digits and a sign reach the SQL. For
                // example, " 3, 7" becomes "3,7". Input such as "a", or an empty piece as in
                // "1,,2", makes int.Parse throw.
                parts[i] = int.Parse(parts[i].Trim()).ToString();
            }
            return string.Join(",", parts);
        }
    }
}
