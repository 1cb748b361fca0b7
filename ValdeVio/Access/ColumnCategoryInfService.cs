/*
 * Reads and writes rows of the Access table [columncategoryinf]. Each row carries a
 * columncategoryid, three picture paths, colour and text-style flags, an update flag and a
 * timestamp. All reads go through the paged GetColumnCategoryInfBySql, which fetches a DataTable
 * from DBHelper.GetDataSet and maps each row to a ColumnCategoryInf, tolerating missing or null
 * columns field by field. Parameterised writes go through Execute, while id-list filters are built
 * from integer literals by IdList and spliced into in(...) clauses. Lookups with their own try
 * return null on error, and several deletes return -1 instead of throwing.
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
    /// 栏目信息表（Access）
    /// </summary>
    public class ColumnCategoryInfService : IColumnCategoryInfService
    {
        #region 查询
        /// <summary>
        /// 根据SQL语句获取栏目信息
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <returns></returns>
        public IList<ColumnCategoryInf> GetColumnCategoryInfBySql(string sqlStr)
        {
            // A page size and page of 0 request the full result. The query must have no
            // placeholders because no parameters are passed.
            return GetColumnCategoryInfBySql(sqlStr, 0, 0);
        }

        /// <summary>
        /// 根据SQL语句获取一页栏目信息
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <param name="pageSize">每页条数，0 为全部</param>
        /// <param name="currentPage">页码，从 1 开始</param>
        /// <param name="paras">参数，按占位符顺序</param>
        /// <returns></returns>
        public IList<ColumnCategoryInf> GetColumnCategoryInfBySql(string sqlStr, int pageSize, int currentPage, params OleDbParameter[] paras)
        {
            // An empty result gives an empty list, not null.
            IList<ColumnCategoryInf> listColumnCategoryInf = new List<ColumnCategoryInf>();
            try
            {
                DataTable dtColumnCategoryInf = DBHelper.GetDataSet(sqlStr, pageSize, currentPage, paras);
                foreach (DataRow data in dtColumnCategoryInf.Rows)
                {
                    ColumnCategoryInf columnCategoryInf = new ColumnCategoryInf();
                    // Each field is read in its own try. A missing column, or DBNull in a numeric,
                    // boolean or date column, leaves that property at its default (false for the
                    // flags), and the row is still added. DBNull in a text column becomes "".
                    try
                    {
                        columnCategoryInf.BigPic = data["big_pic"].ToString();
                    }
                    catch { }
                    try
                    {
                        columnCategoryInf.Color = data["color"].ToString();
                    }
                    catch { }
                    try
                    {
                        columnCategoryInf.ColumnCategoryId = Convert.ToInt32(data["columncategoryid"]);
                    }
                    catch { }
                    try
                    {
                        columnCategoryInf.Id = Convert.ToInt32(data["ID"]);
                    }
                    catch { }
                    try
                    {
                        // Convert.ToBoolean maps numeric values to true when they are non-zero and
                        // accepts the strings "True" and "False". Other text throws and leaves the
                        // flag false.
                        columnCategoryInf.IsBold = Convert.ToBoolean(data["is_bold"]);
                    }
                    catch { }
                    try
                    {
                        columnCategoryInf.IsColor = Convert.ToBoolean(data["is_color"]);
                    }
                    catch { }
                    try
                    {
                        columnCategoryInf.IsItclic = Convert.ToBoolean(data["is_itclic"]);
                    }
                    catch { }
                    try
                    {
                        columnCategoryInf.IsUnderLine = Convert.ToBoolean(data["is_underline"]);
                    }
                    catch { }
                    try
                    {
                        columnCategoryInf.Picture = data["picture"].ToString();
                    }
                    catch { }
                    try
                    {
                        columnCategoryInf.SmallPic = data["small_pic"].ToString();
                    }
                    catch { }
                    try
                    {
                        // A DBNull or unconvertible updatatime leaves UpdataTime at
                        // default(DateTime), which is DateTime.MinValue.
                        columnCategoryInf.UpdataTime = Convert.ToDateTime(data["updatatime"]);
                    }
                    catch { }
                    try
                    {
                        columnCategoryInf.UpdateFlag = Convert.ToBoolean(data["update_flag"]);
                    }
                    catch { }
                    listColumnCategoryInf.Add(columnCategoryInf);
                }
                return listColumnCategoryInf;
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, so each wrapping lookup decides between
                // returning null and letting the error propagate.
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 根据栏目id查找栏目信息
        /// </summary>
        /// <param name="columnId">栏目id</param>
        /// <returns></returns>
        public IList<ColumnCategoryInf> GetColumnCategoryInfByColumnid(string columnId)
        {
            try
            {
                // A null or non-numeric columnId makes int.Parse throw, and the catch turns that
                // into null. A valid id with no rows gives an empty list.
                return GetColumnCategoryInfBySql("select * from [columncategoryinf] where [columncategoryid]=@columncategoryid", 0, 0, DBHelper.Para("@columncategoryid", int.Parse(columnId)));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取栏目信息（新的在前）
        /// </summary>
        /// <param name="columnIds">栏目id,用,隔开</param>
        /// <returns></returns>
        public IList<ColumnCategoryInf> GetColumnInf(string columnIds)
        {
            // Passes page 0 and size 0, which per the paging contract returns every info row of
            // the listed columns.
            return GetColumnInf(columnIds, 0, 0);
        }

        /// <summary>
        /// 获取栏目信息 分页（新的在前）
        /// </summary>
        /// <param name="columnIds">栏目id,用,隔开</param>
        /// <param name="currentPage">页码，从 1 开始</param>
        /// <param name="rowPage">每页条数</param>
        /// <returns></returns>
        public IList<ColumnCategoryInf> GetColumnInf(string columnIds, int currentPage, int rowPage)
        {
            try
            {
                // Rows are ordered newest first by [ID] descending. The next call swaps the
                // argument order: rowPage is the page size and currentPage the page number, so
                // GetColumnInf("2,5", 3, 10) reads the third page of ten rows.
                string sqlStr = "select * from [columncategoryinf] where [columncategoryid] in (" + IdList(columnIds) + ") order by [ID] desc";
                return GetColumnCategoryInfBySql(sqlStr, rowPage, currentPage);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 按id搜索栏目信息（不分页，新的在前）
        /// </summary>
        /// <param name="infIds">栏目信息id,用,隔开</param>
        /// <param name="currentPage">未用</param>
        /// <param name="rowPage">未用</param>
        /// <returns></returns>
        public IList<ColumnCategoryInf> GetSearch(string infIds, int currentPage, int rowPage)
        {
            try
            {
                // The paging arguments are not forwarded. The single-argument overload returns
                // every row whose [ID] is in the list, highest ID first.
                return GetColumnCategoryInfBySql("select * from [columncategoryinf] where [ID] in (" + IdList(infIds) + ") order by [ID] desc");
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据id获取栏目信息
        /// </summary>
        /// <param name="id">栏目信息id</param>
        /// <returns></returns>
        public ColumnCategoryInf GetColumnCategoryInfByID(string id)
        {
            try
            {
                // [0] on an empty result throws, so an unknown id comes back as null, just like a
                // malformed one.
                return GetColumnCategoryInfBySql("select * from [columncategoryinf] where [ID]=@ID", 0, 0, DBHelper.Para("@ID", int.Parse(id)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取最大ID（无记录时为空串）
        /// </summary>
        /// <returns></returns>
        public string GetMaxId()
        {
            try
            {
                // The scalar's text is returned as is. If the query throws, or GetScalar returns
                // null so that ToString throws, the caller gets "0" instead.
                return DBHelper.GetScalar("select max([ID]) from [columncategoryinf]").ToString();
            }
            catch (Exception)
            {
                return "0";
            }
        }

        /// <summary>
        /// 获取所有栏目信息
        /// </summary>
        /// <returns></returns>
        public IList<ColumnCategoryInf> GetAllColumnCategoryInf()
        {
            return GetColumnCategoryInfByWhere("");
        }

        /// <summary>
        /// 根据传入Where条件获取栏目信息
        /// </summary>
        /// <param name="where">筛选条件，空为全部</param>
        /// <returns></returns>
        public IList<ColumnCategoryInf> GetColumnCategoryInfByWhere(string where)
        {
            string sqlStr = "select * from [columncategoryinf]";
            // where is appended verbatim after " where ", so it must be a complete Access
            // condition such as "[update_flag]=True". A null or "" value selects the whole table,
            // and any query error yields null.
            if (!string.IsNullOrEmpty(where))
            {
                sqlStr += " where " + where;
            }
            try
            {
                return GetColumnCategoryInfBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 分页获取某栏目的栏目信息
        /// </summary>
        /// <param name="columnId">栏目id</param>
        /// <param name="page">页码，从 1 开始</param>
        /// <param name="size">每页条数</param>
        /// <returns></returns>
        public IList<ColumnCategoryInf> GetPageColumnCategoryInfByColumnId(string columnId, int page, int size)
        {
            try
            {
                // size is the page size and page the 1-based page number, matching the mapper's
                // (pageSize, currentPage) order. There is no order by, so row order within pages
                // is whatever the query yields.
                return GetColumnCategoryInfBySql("select * from [columncategoryinf] where [columncategoryid]=@columncategoryid", size, page, DBHelper.Para("@columncategoryid", int.Parse(columnId)));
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
        /// <param name="columnCategoryInf">栏目信息</param>
        /// <returns></returns>
        public int AddColumnCategoryInf(ColumnCategoryInf columnCategoryInf)
        {
            // Id is not passed because the insert sets every column except [ID].
            return AddColumnCategoryInf(columnCategoryInf.ColumnCategoryId, columnCategoryInf.Picture, columnCategoryInf.SmallPic, columnCategoryInf.BigPic, columnCategoryInf.IsColor, columnCategoryInf.Color, columnCategoryInf.IsUnderLine, columnCategoryInf.IsBold, columnCategoryInf.IsItclic, columnCategoryInf.UpdateFlag, columnCategoryInf.UpdataTime);
        }

        /// <summary>
        /// 添加栏目信息
        /// </summary>
        /// <returns></returns>
        public int AddColumnCategoryInf(int columnCategoryId, string picture, string smallPic, string bigPic, bool isColor, string color, bool isUnderLine, bool isBold, bool isItclic, bool updateFlag, DateTime updataTime)
        {
            // The parameters follow the column list one for one because OleDb binds by position.
            // The is_* and update_flag columns are bound as bool. Errors propagate through
            // Execute.
            return Execute("insert into [columncategoryinf]([columncategoryid],[picture],[small_pic],[big_pic]," +
                "[is_color],[color],[is_underline],[is_bold],[is_itclic],[update_flag],[updatatime])" +
                "values(@columncategoryid,@picture,@small_pic,@big_pic,@is_color," +
                "@color,@is_underline,@is_bold,@is_itclic,@update_flag,@updatatime)",
                DBHelper.Para("@columncategoryid", columnCategoryId), DBHelper.Para("@picture", picture), DBHelper.Para("@small_pic", smallPic),
                DBHelper.Para("@big_pic", bigPic), DBHelper.Para("@is_color", isColor), DBHelper.Para("@color", color), DBHelper.Para("@is_underline", isUnderLine),
                DBHelper.Para("@is_bold", isBold), DBHelper.Para("@is_itclic", isItclic), DBHelper.Para("@update_flag", updateFlag),
                DBHelper.Para("@updatatime", updataTime));
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改栏目信息
        /// </summary>
        /// <param name="columnCategoryInf">栏目信息</param>
        /// <returns></returns>
        public int ModifyColumnCategoryInf(ColumnCategoryInf columnCategoryInf)
        {
            // All columns are overwritten, including update_flag and updatatime, so an entity with
            // unset fields resets those columns to defaults.
            return ModifyColumnCategoryInf(columnCategoryInf.ColumnCategoryId, columnCategoryInf.Picture, columnCategoryInf.SmallPic, columnCategoryInf.BigPic, columnCategoryInf.IsColor, columnCategoryInf.Color, columnCategoryInf.IsUnderLine, columnCategoryInf.IsBold, columnCategoryInf.IsItclic, columnCategoryInf.UpdateFlag, columnCategoryInf.UpdataTime, columnCategoryInf.Id);
        }

        /// <summary>
        /// 修改栏目信息
        /// </summary>
        /// <returns></returns>
        public int ModifyColumnCategoryInf(int columnCategoryId, string picture, string smallPic, string bigPic, bool isColor, string color, bool isUnderLine, bool isBold, bool isItclic, bool updateFlag, DateTime updataTime, int id)
        {
            // @ID is bound last to match its place in the where clause after the set list. A count
            // of 0 affected rows means no row had that ID.
            return Execute("update [columncategoryinf] set [columncategoryid]=@columncategoryid,[picture]=@picture," +
                "[small_pic]=@small_pic,[big_pic]=@big_pic,[is_color]=@is_color,[color]=@color,[is_underline]=@is_underline," +
                "[is_bold]=@is_bold,[is_itclic]=@is_itclic,[update_flag]=@update_flag,[updatatime]=@updatatime where [ID]=@ID",
                DBHelper.Para("@columncategoryid", columnCategoryId), DBHelper.Para("@picture", picture), DBHelper.Para("@small_pic", smallPic),
                DBHelper.Para("@big_pic", bigPic), DBHelper.Para("@is_color", isColor), DBHelper.Para("@color", color), DBHelper.Para("@is_underline", isUnderLine),
                DBHelper.Para("@is_bold", isBold), DBHelper.Para("@is_itclic", isItclic), DBHelper.Para("@update_flag", updateFlag),
                DBHelper.Para("@updatatime", updataTime), DBHelper.Para("@ID", id));
        }

        /// <summary>
        /// 清除所有栏目信息的更新标识
        /// </summary>
        /// <returns></returns>
        public int ModifyColumnCategoryInfUpdateFlag()
        {
            try
            {
                // Clears update_flag on every row with no condition, returning the number of rows
                // touched, or -1 on any error.
                return DBHelper.ExecuteCommand("update [columncategoryinf] set [update_flag]=False");
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 根据ID删除栏目信息
        /// </summary>
        /// <param name="columnCategoryInf">栏目信息</param>
        /// <returns></returns>
        public int DeleteColumnCategoryInf(ColumnCategoryInf columnCategoryInf)
        {
            // Deletes by the entity's Id only; database errors propagate through Execute.
            return Execute("delete from [columncategoryinf] where [ID]=@ID", DBHelper.Para("@ID", columnCategoryInf.Id));
        }

        /// <summary>
        /// 批量删除栏目信息
        /// </summary>
        /// <param name="id">栏目信息id,用,隔开</param>
        /// <returns></returns>
        public int Delete(string id)
        {
            // IdList runs as an argument before Execute's try, so a malformed id list throws
            // straight to the caller without being logged. Database errors are logged and
            // rethrown.
            return Execute("delete from [columncategoryinf] where [ID] in(" + IdList(id) + ")");
        }

        /// <summary>
        /// 根据栏目ID删除栏目信息
        /// </summary>
        /// <param name="columnId">栏目id,用,隔开</param>
        /// <returns></returns>
        public int DeleteColumnCategoryInf(string columnId)
        {
            try
            {
                // Removes every info row belonging to any listed column. Bad ids or database
                // errors give -1.
                return DBHelper.ExecuteCommand("delete from [columncategoryinf] where [columncategoryid] in(" + IdList(columnId) + ")");
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 根据栏目信息Id批量删除栏目信息
        /// </summary>
        /// <param name="infIds">栏目信息id,用,隔开</param>
        /// <returns></returns>
        public int DeleteAll(string infIds)
        {
            try
            {
                // Deletes by info ID like Delete, but reports errors as -1. The count is narrowed
                // to Int16, so deleting more than 32767 rows also ends in the catch and returns -1
                // after the delete has run.
                return Convert.ToInt16(DBHelper.ExecuteCommand("delete from [columncategoryinf] where [ID] in(" + IdList(infIds) + ")"));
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
                // message is written to the console and the exception rethrown, so callers of Add,
                // Modify and the single-row deletes see the error rather than -1.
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
        /// Splits on commas and reparses each part as an int, so the spliced text holds only
        /// integer literals. Example: "4, 09,15" becomes "4,9,15", since int.Parse allows
        /// surrounding whitespace and leading zeros. An empty part, a non-number or an Int32
        /// overflow throws, and null ids throw before the split.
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
