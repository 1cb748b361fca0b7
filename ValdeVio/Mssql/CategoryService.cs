/*
 * Reads and writes rows of the [category] table, where each row names its parent through parentid.
 * Every read goes through GetCategoryBySql, which runs a query via DBHelper.GetDataSet and maps
 * each row into a Category field by field. The other readers build a query, either with values
 * bound through Param or with id lists rebuilt by IdList, and hand it to that method. Writes go
 * through DBHelper.ExecuteCommand, and Fields supplies the column parameters that insert and
 * update share. Many public methods catch failures and return null or -1, while GetCategoryBySql
 * and the single-row add, modify and delete log and rethrow.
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
    /// 产品类别表（按 parentid 组成类别树）
    /// </summary>
    public class CategoryService : ICategoryService
    {
        #region 查询

        /// <summary>
        /// 根据SQL语句获取类别列表
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <returns>类别列表</returns>
        public IList<Category> GetCategoryBySql(string sqlStr)
        {
            // An empty parameter array sends the text to the database with nothing bound.
            return GetCategoryBySql(sqlStr, new SqlParameter[0]);
        }

        /// <summary>
        /// 根据带参数的SQL语句获取类别列表
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <param name="paras">参数（按占位符顺序）</param>
        /// <returns>类别列表</returns>
        public IList<Category> GetCategoryBySql(string sqlStr, params SqlParameter[] paras)
        {
            IList<Category> list = new List<Category>();
            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow row in dt.Rows)
                {
                    Category model = new Category();
                    // Each field has its own try, so a column the query did not select, or a
                    // DBNull that Convert cannot turn into a number, bool or date, leaves that
                    // property at its default and the row still loads.
                    try { model.Id = Convert.ToInt32(row["ID"]); }
                    catch { }
                    try { model.ParentId = Convert.ToInt32(row["parentid"]); }
                    catch { }
                    // DBNull.ToString() gives an empty string, so a null picture comes back as ""
                    // rather than null.
                    try { model.Picture = row["picture"].ToString(); }
                    catch { }
                    try { model.State = Convert.ToBoolean(row["state"]); }
                    catch { }
                    try { model.UpdateFlag = Convert.ToBoolean(row["update_flag"]); }
                    catch { }
                    try { model.UpdataTime = Convert.ToDateTime(row["updatatime"]); }
                    catch { }
                    list.Add(model);
                }
                return list;
            }
            catch (Exception e)
            {
                // The error is logged and rethrown, so the wrapping readers below turn any query
                // failure into null.
                Console.WriteLine(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// 根据父类别ID获得下一级类别（含不显示的），按ID排序
        /// </summary>
        /// <param name="parentId">父类别ID</param>
        /// <returns></returns>
        public IList<Category> GetCategorysByParentId(string parentId)
        {
            try
            {
                // Text that int.Parse rejects, including null, gives null here instead of an
                // exception.
                return GetCategorysByParentId(int.Parse(parentId));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据父类别ID获得下一级类别（含不显示的），按ID排序
        /// </summary>
        /// <param name="parentId">父类别ID</param>
        /// <returns></returns>
        public IList<Category> GetCategorysByParentId(int parentId)
        {
            try
            {
                // A parent with no children gives an empty list; null only means the query failed.
                return GetCategoryBySql("select * from [category] where [parentid]=@parentid order by [ID]", Param("@parentid", SqlDbType.Int, parentId));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据ID获得类别
        /// </summary>
        /// <param name="id">类别ID</param>
        /// <returns></returns>
        public Category GetCategoryById(string id)
        {
            try
            {
                // Indexing [0] on an empty result throws, so an unknown id and unparsable id text
                // both end as null.
                return GetCategoryBySql("select * from [category] where [ID]=@ID", Param("@ID", SqlDbType.Int, int.Parse(id)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取最大ID（刚添加的类别）
        /// </summary>
        /// <returns>最大ID，-1代表失败</returns>
        public int GetMaxId()
        {
            try
            {
                // Any failure, including a result that Convert.ToInt32 cannot convert, returns -1.
                return Convert.ToInt32(DBHelper.GetScalar("select max([ID]) from [category]"));
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 根据ID列表获得显示的类别
        /// </summary>
        /// <param name="ids">类别ID，用,隔开</param>
        /// <returns></returns>
        public IList<Category> GetCategoryIsShowById(string ids)
        {
            try
            {
                // Ids reach the SQL text only after IdList has reparsed each one as an int, and
                // [state]=1 drops hidden categories; a bad id makes IdList throw, giving null.
                return GetCategoryBySql("select * from [category] where [state]=1 and [ID] in (" + IdList(ids) + ") order by [ID]");
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获得全部类别（网站地图）
        /// </summary>
        /// <returns></returns>
        public IList<Category> GetAllCategory()
        {
            try
            {
                return GetCategoryBySql("select * from [category] order by [ID]");
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据ID列表获得类别
        /// </summary>
        /// <param name="ids">类别ID，用,隔开</param>
        /// <returns></returns>
        public IList<Category> GetCategoryByIds(string ids)
        {
            try
            {
                return GetCategoryBySql("select * from [category] where [ID] in (" + IdList(ids) + ") order by [ID]");
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据条件获得类别
        /// </summary>
        /// <param name="where">where 后面的条件，如 state=1</param>
        /// <returns></returns>
        public IList<Category> GetCategoryByWhere(string where)
        {
            // The condition is appended as raw SQL. For example, "state=1" gives "select * from
            // [category] where state=1 order by [ID]"; null or "" returns the whole table.
            string sqlStr = "select * from [category]";
            if (!string.IsNullOrEmpty(where))
            {
                sqlStr += " where " + where;
            }
            try
            {
                return GetCategoryBySql(sqlStr + " order by [ID]");
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据ID获得该类别以及所有上级类别（自身在前，依次为父类、祖父类……）
        /// </summary>
        /// <param name="id">类别ID</param>
        /// <returns></returns>
        public IList<Category> GetFatherCategoryById(string id)
        {
            try
            {
                // Builds the chain by recursion. Suppose id 7 has parent 3 and 3 has parent 0. The
                // call for 7 loads [7] and recurses on 3, which returns [3]. The result is [7, 3],
                // and the walk stops at parentid 0.
                IList<Category> result = GetCategoryBySql("select * from [category] where [ID]=@ID", Param("@ID", SqlDbType.Int, int.Parse(id)));
                // An id with no row makes result[0] throw, so the whole call returns null.
                if (result[0].ParentId != 0)
                {
                    IList<Category> fathers = GetFatherCategoryById(result[0].ParentId.ToString());
                    // If an ancestor row is missing, the recursive call returns null and the chain
                    // found so far is still returned.
                    if (fathers != null)
                    {
                        foreach (Category father in fathers)
                        {
                            result.Add(father);
                        }
                    }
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
        /// 添加类别，返回受影响的行数
        /// </summary>
        /// <param name="category">类别</param>
        /// <returns></returns>
        public int AddCategory(Category category)
        {
            // Id is not passed on, since the insert lists no ID column.
            return AddCategory(category.ParentId, category.Picture, category.State, category.UpdateFlag, category.UpdataTime);
        }

        /// <summary>
        /// 添加类别，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int AddCategory(int parentId, string picture, bool state, bool updateFlag, DateTime updataTime)
        {
            // The placeholder names must match the names that Fields gives its parameters.
            string sqlStr = "insert into [category]([parentid],[picture],[state],[update_flag],[updatatime])values(@parentid,@picture,@state,@update_flag,@updatatime)";
            int result;
            try
            {
                // Returns the affected-row count; on failure the exception is logged and rethrown
                // to the caller.
                result = DBHelper.ExecuteCommand(sqlStr, Fields(parentId, picture, state, updateFlag, updataTime));
            }
            catch (Exception e)
            {
                result = -1;
                Console.WriteLine(e.Message);
                throw e;
            }
            return result;
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改类别，返回受影响的行数
        /// </summary>
        /// <param name="category">类别</param>
        /// <returns></returns>
        public int ModifyCategory(Category category)
        {
            // Id is passed last because it binds only the where clause, not a column being set.
            return ModifyCategory(category.ParentId, category.Picture, category.State, category.UpdateFlag, category.UpdataTime, category.Id);
        }

        /// <summary>
        /// 修改类别，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int ModifyCategory(int parentId, string picture, bool state, bool updateFlag, DateTime updataTime, int id)
        {
            string sqlStr = "update [category] set [parentid]=@parentid,[picture]=@picture,[state]=@state,[update_flag]=@update_flag,[updatatime]=@updatatime where [ID]=@ID";
            // The five shared column parameters are copied into a list so that @ID can be appended
            // for the where clause.
            List<SqlParameter> paras = new List<SqlParameter>(Fields(parentId, picture, state, updateFlag, updataTime));
            paras.Add(Param("@ID", SqlDbType.Int, id));
            int result;
            try
            {
                result = DBHelper.ExecuteCommand(sqlStr, paras.ToArray());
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
        /// 批量标记类别需要更新（生成静态页）
        /// </summary>
        /// <param name="ids">类别ID，用,隔开</param>
        /// <returns></returns>
        public int ModifyCategory(string ids)
        {
            try
            {
                // Sets update_flag on each listed id and returns how many rows changed; a bad id
                // in the list gives -1.
                return DBHelper.ExecuteCommand("update [category] set [update_flag]=1 where [ID] in (" + IdList(ids) + ")");
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 清除所有类别的更新标识
        /// </summary>
        /// <returns></returns>
        public int ModifyCategoryUpdateFlag()
        {
            try
            {
                // With no where clause, this clears the flag on every row of the table.
                return DBHelper.ExecuteCommand("update [category] set [update_flag]=0");
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除类别，返回受影响的行数
        /// </summary>
        /// <param name="category">类别</param>
        /// <returns></returns>
        public int DeleteCategory(Category category)
        {
            return DeleteCategory(category.Id);
        }

        /// <summary>
        /// 删除类别，返回受影响的行数
        /// </summary>
        /// <param name="id">类别ID</param>
        /// <returns></returns>
        public int DeleteCategory(int id)
        {
            int result;
            try
            {
                // Only the row with this ID is removed; this code leaves untouched any rows whose
                // parentid points to it.
                result = DBHelper.ExecuteCommand("delete from [category] where [ID]=@ID", Param("@ID", SqlDbType.Int, id));
            }
            catch (Exception e)
            {
                result = -1;
                Console.WriteLine(e.Message);
                throw e;
            }
            return result;
        }
        #endregion

        /// <summary>
        /// 添加/修改共用的字段参数（按占位符顺序）
        /// </summary>
        private static SqlParameter[] Fields(int parentId, string picture, bool state, bool updateFlag, DateTime updataTime)
        {
            // A null picture is bound as an empty string.
            return new SqlParameter[] {
                Param("@parentid", SqlDbType.Int, parentId),
                Param("@picture", SqlDbType.NVarChar, picture ?? ""),
                Param("@state", SqlDbType.Bit, state),
                Param("@update_flag", SqlDbType.Bit, updateFlag),
                Param("@updatatime", SqlDbType.DateTime, updataTime)
            };
        }

        private static SqlParameter Param(string name, SqlDbType type, object value)
        {
            // The SQL type is set explicitly instead of being inferred from the value.
            SqlParameter para = new SqlParameter(name, type);
            para.Value = value;
            return para;
        }

        private static string IdList(string ids)
        {
            // Splits on commas, trims each part, reparses it as an int and rejoins the parts. For
            // example, " 3, 012 ,5" becomes "3,12,5". An empty part, as in "3," or "", makes
            // int.Parse throw, and null ids throw on Split; callers catch either case.
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = int.Parse(parts[i].Trim()).ToString();
            }
            return string.Join(",", parts);
        }
    }
}
