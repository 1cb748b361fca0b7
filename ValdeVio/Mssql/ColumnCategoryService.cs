/*
 * Reads and writes the columncategory table in SQL Server and maps its rows onto ColumnCategory
 * objects. Every list query goes through GetColumnCategoryBySql, which fills each property
 * separately. Single values travel as SqlParameter objects built by Para. Comma-separated id lists
 * are rebuilt by ToIdList from parsed numbers and spliced into IN clauses, while where-text
 * arguments are added as given. Lookups turn any error into null or an empty string; add, modify
 * and single-row delete go through Execute, which rethrows; clearing update flags and deleting by
 * parent return -1 instead.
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
    /// 栏目表（SQL Server）
    /// </summary>
    public class ColumnCategoryService : IColumnCategoryService
    {
        /// <summary>
        /// 前台导航不列出的栏目
        /// </summary>
        private const string NotInMenu = "[flag] not in('index.html','products-1.html','inquiry.aspx')";

        #region 查询
        /// <summary>
        /// 获得栏目模块列表
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <returns>栏目模块列表</returns>
        public IList<ColumnCategory> GetColumnCategoryBySql(string sqlStr)
        {
            // The explicit empty array makes this call bind to the params overload; without it,
            // overload resolution would prefer this method and it would call itself without end.
            return GetColumnCategoryBySql(sqlStr, new SqlParameter[0]);
        }

        /// <summary>
        /// 根据带参数的sql语句获得栏目模块列表
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <param name="paras">参数</param>
        /// <returns>栏目模块列表</returns>
        public IList<ColumnCategory> GetColumnCategoryBySql(string sqlStr, params SqlParameter[] paras)
        {
            IList<ColumnCategory> list = new List<ColumnCategory>();
            try
            {
                // An empty result set still yields an empty list, not null.
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow row in dt.Rows)
                {
                    ColumnCategory model = new ColumnCategory();
                    // Each property is read in its own try, so a missing column or a DBNull value,
                    // which makes Convert.ToInt32 or Convert.ToBoolean throw, leaves that property
                    // at its default (0, false, null or DateTime.MinValue) while the row is still
                    // added.
                    try
                    {
                        model.CateType = Convert.ToInt32(row["cate_type"]);
                    }
                    catch { }
                    try
                    {
                        model.Flag = row["flag"].ToString();
                    }
                    catch { }
                    try
                    {
                        model.Id = Convert.ToInt32(row["ID"]);
                    }
                    catch { }
                    try
                    {
                        model.ManageLink = row["manage_link"].ToString();
                    }
                    catch { }
                    try
                    {
                        model.ParentId = Convert.ToInt32(row["parentid"]);
                    }
                    catch { }
                    try
                    {
                        model.State = Convert.ToBoolean(row["state"]);
                    }
                    catch { }
                    try
                    {
                        model.Type = Convert.ToInt32(row["type"]);
                    }
                    catch { }
                    try
                    {
                        model.UpdataTime = Convert.ToDateTime(row["updatatime"]);
                    }
                    catch { }
                    try
                    {
                        model.UpdateFlag = Convert.ToBoolean(row["update_flag"]);
                    }
                    catch { }
                    list.Add(model);
                }
                return list;
            }
            catch (Exception e)
            {
                // Only a failed query or an unreadable table reaches here; the message is written
                // and the exception goes on to the caller, and most lookups below turn it into
                // null.
                Console.WriteLine(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// 根据父ID获得栏目列表
        /// </summary>
        /// <param name="parentId">父Id</param>
        /// <param name="strWhere">要附加到sql语句的筛选条件（如 state=1）</param>
        /// <returns>栏目信息列表</returns>
        public IList<ColumnCategory> GetColumnCategoryByParentId(string parentId, string strWhere)
        {
            try
            {
                // strWhere is inserted as given and must not be empty: with empty text the
                // statement reads "where  and", the query fails and the method returns null.
                string sqlStr = "select * from [columncategory] where " + strWhere + " and [parentid]=@parentid order by [ID]";
                // A non-numeric parentId makes int.Parse throw, which also gives null.
                return GetColumnCategoryBySql(sqlStr, Para("@parentid", int.Parse(parentId)));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 根据父ID获得显示的栏目列表（不含首页、产品、询盘）
        /// </summary>
        /// <param name="parentId">父Id</param>
        /// <returns>栏目信息列表</returns>
        public IList<ColumnCategory> GetColumnCategoryByParentId(string parentId)
        {
            try
            {
                // Only rows with state 1 under the given parent whose flag is outside the
                // NotInMenu list come back, in ID order.
                string sqlStr = "select * from [columncategory] where [state]=1 and [parentid]=@parentid and " + NotInMenu + " order by [ID]";
                return GetColumnCategoryBySql(sqlStr, Para("@parentid", int.Parse(parentId)));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据栏目ID获得栏目信息
        /// </summary>
        /// <param name="id">栏目Id</param>
        /// <returns></returns>
        public ColumnCategory GetColumnCategoryByID(int id)
        {
            try
            {
                // With no matching ID the list is empty, indexing it throws, and the caller gets
                // null.
                return GetColumnCategoryBySql("select * from [columncategory] where [ID]=@ID", Para("@ID", id))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获得显示的一级栏目列表（不含首页、产品、询盘）
        /// </summary>
        /// <returns></returns>
        public IList<ColumnCategory> GetColumnCategoryByFlag()
        {
            try
            {
                // parentid 0 marks a top-level row, so this returns the visible first-level
                // entries.
                return GetColumnCategoryBySql("select * from [columncategory] where [state]=1 and [parentid]=0 and " + NotInMenu + " order by [ID]");
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据flag获得栏目
        /// </summary>
        /// <param name="flag">栏目flag，如 news.html</param>
        /// <returns></returns>
        public ColumnCategory GetColumnCategoryByFlag(string flag)
        {
            try
            {
                // Para turns a null flag into '', so a null argument matches rows whose flag is
                // empty; with several matches only the first row returned is kept.
                return GetColumnCategoryBySql("select * from [columncategory] where [flag]=@flag", Para("@flag", flag))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获得最大栏目ID
        /// </summary>
        /// <returns></returns>
        public string GetMaxId()
        {
            try
            {
                // On an empty table max gives DBNull, whose ToString is an empty string, the same
                // value the catch returns, so a caller cannot tell the two cases apart.
                return DBHelper.GetScalar("select max([ID]) from [columncategory]").ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 根据栏目ID获得其Flag
        /// </summary>
        /// <param name="id">栏目ID</param>
        /// <returns></returns>
        public string GetFlagById(string id)
        {
            try
            {
                // An unknown ID or a non-numeric id ends in the catch or in an empty string, never
                // in an exception.
                return DBHelper.GetScalar("select [flag] from [columncategory] where [ID]=@ID", Para("@ID", int.Parse(id))).ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 根据栏目ID获得栏目列表
        /// </summary>
        /// <param name="ids">栏目ID，用,隔开</param>
        /// <returns>栏目列表</returns>
        public IList<ColumnCategory> GetColumnCategoryByIds(string ids)
        {
            try
            {
                // ToIdList rebuilds the list from parsed numbers, for example " 3, 7" becomes
                // "3,7"; a non-numeric part throws and the method returns null.
                return GetColumnCategoryBySql("select * from [columncategory] where [ID] in(" + ToIdList(ids) + ") order by [ID]");
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获得全部栏目
        /// </summary>
        /// <returns></returns>
        public IList<ColumnCategory> GetAllColumnCategory()
        {
            // An empty where string skips the where clause, so every row comes back.
            return GetColumnCategoryByWhere("");
        }

        /// <summary>
        /// 根据条件获得栏目列表
        /// </summary>
        /// <param name="where">筛选条件，空为全部</param>
        /// <returns></returns>
        public IList<ColumnCategory> GetColumnCategoryByWhere(string where)
        {
            string sqlStr = "select * from [columncategory]";
            if (!string.IsNullOrEmpty(where))
            {
                // The condition is appended as given, with no escaping.
                sqlStr += " where " + where;
            }
            try
            {
                return GetColumnCategoryBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据ID获得该栏目及其各级父栏目
        /// </summary>
        /// <param name="id">栏目ID</param>
        /// <returns></returns>
        public IList<ColumnCategory> GetFatherColumnCategoryById(string id)
        {
            try
            {
                // One row is read per call; a non-numeric id or a missing row throws and the whole
                // call returns null.
                IList<ColumnCategory> result = GetColumnCategoryBySql("select * from [columncategory] where [ID]=@ID", Para("@ID", int.Parse(id)));
                if (result[0].ParentId != 0)
                {
                    // For a nonzero ParentId the method calls itself for the parent and appends
                    // element 0 of that result, which is the parent row; a failure anywhere up the
                    // chain makes this call return null as well.
                    result.Add(GetFatherColumnCategoryById(result[0].ParentId.ToString())[0]);
                }
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加栏目信息
        /// </summary>
        /// <param name="columnCategory">栏目信息</param>
        /// <returns></returns>
        public int AddColumnCategory(ColumnCategory columnCategory)
        {
            // The arguments must stay in the positional order of the overload below; ParentId and
            // Type are both ints, so swapping them would still compile.
            return AddColumnCategory(columnCategory.ParentId, columnCategory.CateType, columnCategory.State, columnCategory.Type, columnCategory.ManageLink, columnCategory.Flag, columnCategory.UpdateFlag, columnCategory.UpdataTime);
        }

        /// <summary>
        /// 添加栏目信息
        /// </summary>
        /// <param name="parentId">父id</param>
        /// <param name="state">状态</param>
        /// <param name="updataTime">更新时间</param>
        /// <returns></returns>
        public int AddColumnCategory(int parentId, int cateType, bool state, int type, string manageLink, string flag, bool updateFlag, DateTime updataTime)
        {
            // Every value goes in as a parameter, so quotes in manage_link or flag need no
            // escaping; the ID column is not in the insert list.
            return Execute("insert into [columncategory]([parentid],[cate_type],[state],[type],[manage_link],[flag],[update_flag],[updatatime])" +
                "values(@parentid,@cate_type,@state,@type,@manage_link,@flag,@update_flag,@updatatime)",
                Para("@parentid", parentId), Para("@cate_type", cateType), Para("@state", state), Para("@type", type),
                Para("@manage_link", manageLink), Para("@flag", flag), Para("@update_flag", updateFlag),
                Para("@updatatime", updataTime));
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改栏目信息
        /// </summary>
        /// <param name="columnCategory">栏目信息</param>
        /// <returns></returns>
        public int ModifyColumnCategory(ColumnCategory columnCategory)
        {
            return ModifyColumnCategory(columnCategory.ParentId, columnCategory.CateType, columnCategory.State, columnCategory.Type, columnCategory.ManageLink, columnCategory.Flag, columnCategory.UpdateFlag, columnCategory.UpdataTime, columnCategory.Id);
        }

        /// <summary>
        /// 修改栏目信息
        /// </summary>
        /// <returns></returns>
        public int ModifyColumnCategory(int parentId, int cateType, bool state, int type, string manageLink, string flag, bool updateFlag, DateTime updataTime, int id)
        {
            // Every column except ID is overwritten, so callers must pass the full record, not
            // only the changed fields.
            return Execute("update [columncategory] set [parentid]=@parentid,[cate_type]=@cate_type,[state]=@state,[type]=@type," +
                "[manage_link]=@manage_link,[flag]=@flag,[update_flag]=@update_flag,[updatatime]=@updatatime where [ID]=@ID",
                Para("@parentid", parentId), Para("@cate_type", cateType), Para("@state", state), Para("@type", type),
                Para("@manage_link", manageLink), Para("@flag", flag), Para("@update_flag", updateFlag),
                Para("@updatatime", updataTime), Para("@ID", id));
        }

        /// <summary>
        /// 清除所有栏目的更新标识
        /// </summary>
        /// <returns></returns>
        public int ModifyColumnCategoryUpdateFlag()
        {
            try
            {
                // This clears update_flag on every row; unlike Execute, a failure is reported as
                // -1 and not thrown.
                return DBHelper.ExecuteCommand("update [columncategory] set [update_flag]=0");
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除栏目
        /// </summary>
        /// <param name="columnCategory">栏目</param>
        /// <returns></returns>
        public int DeleteColumnCategory(ColumnCategory columnCategory)
        {
            return DeleteColumnCategory(columnCategory.Id);
        }

        /// <summary>
        /// 删除栏目
        /// </summary>
        /// <param name="id">栏目ID</param>
        /// <returns></returns>
        public int DeleteColumnCategory(int id)
        {
            // The same path the object overload takes, so both throw on a database error.
            return Execute("delete from [columncategory] where [ID]=@ID", Para("@ID", id));
        }

        /// <summary>
        /// 根据父ID删除栏目
        /// </summary>
        /// <param name="pid">父ID，用,隔开</param>
        /// <returns></returns>
        public int DeleteColumnCategoryByPid(string pid)
        {
            try
            {
                // Only rows whose parentid is in the list are removed, for example "3,8" removes
                // the direct children of 3 and 8; a bad id or a database error gives -1.
                return DBHelper.ExecuteCommand("delete from [columncategory] where [parentid] in(" + ToIdList(pid) + ")");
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
        private static int Execute(string sqlStr, params SqlParameter[] paras)
        {
            int result;
            try
            {
                result = DBHelper.ExecuteCommand(sqlStr, paras);
            }
            catch (Exception e)
            {
                // This -1 is never returned, because the exception is thrown again just below.
                result = -1;
                Console.WriteLine(e.Message);
                throw e;
            }
            return result;
        }

        /// <summary>
        /// ints, bools and DateTime values arrive boxed and are never null, so only a null string
        /// is replaced; SqlParameter infers the column type from the runtime type of the value.
        /// </summary>
        private static SqlParameter Para(string name, object value)
        {
            // null 文本写成 ''（与 Access 版一致）
            return new SqlParameter(name, value ?? "");
        }

        private static string ToIdList(string ids)
        {
            // A null ids argument throws here, and an empty string yields one empty part that
            // long.Parse rejects, so callers fall into their catch instead of building an empty IN
            // list.
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                // Each part is trimmed and parsed as a long, so "07" is written as "7", and a part
                // with letters or a value beyond the long range throws.
                parts[i] = long.Parse(parts[i].Trim()).ToString();
            }
            return string.Join(",", parts);
        }
    }
}
