/*
 * Manages columncategoryinf rows, each linking a columncategoryid to picture, small and big
 * picture paths, a color, the is_color, is_bold, is_itclic and is_underline style flags, an
 * update_flag and an update time. Row reads go through GetColumnCategoryInfBySql, which maps each
 * DataRow and rethrows errors; the finders catch what it throws and return null. Writes format the
 * statement with string.Format: flags as quoted '1' or '0', text through SqlText, and updatatime
 * as a SqlParameter. Paged reads take the top n rows whose IDs are not among the top (page - 1) *
 * n IDs of the same filter. Methods that take id lists parse them through IdList first.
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
    /// 栏目信息表
    /// </summary>
    public class ColumnCategoryInfService : IColumnCategoryInfService
    {
        #region 查询
        /// <summary>
        /// 根据SQL语句获取栏目分类信息
        /// </summary>
        /// <param name="sqlStr">The SQL STR.</param>
        /// <returns></returns>
        public IList<ColumnCategoryInf> GetColumnCategoryInfBySql(string sqlStr)
        {
            // Every column is read in its own try block, so a missing column or a value the
            // Convert call rejects leaves just that property at its initial value, and the object
            // is still added to the list.
            IList<ColumnCategoryInf> listColumnCategoryInf = new List<ColumnCategoryInf>();
            try
            {
                DataTable dtColumnCategoryInf = DBHelper.GetDataSet(sqlStr);
                foreach (DataRow data in dtColumnCategoryInf.Rows)
                {
                    ColumnCategoryInf columnCategoryInf = new ColumnCategoryInf();
                    try
                    {
                        // A NULL in a text column becomes an empty string, because DBNull.ToString
                        // returns an empty string.
                        columnCategoryInf.BigPic = data["big_pic"].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInf.Color = data["color"].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInf.ColumnCategoryId = Convert.ToInt32(data["columncategoryid"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInf.Id = Convert.ToInt32(data["ID"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Convert.ToBoolean accepts a bool or a number, where nonzero is true; for
                        // DBNull it throws, and IsBold keeps its initial value.
                        columnCategoryInf.IsBold = Convert.ToBoolean(data["is_bold"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInf.IsColor = Convert.ToBoolean(data["is_color"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInf.IsItclic = Convert.ToBoolean(data["is_itclic"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInf.IsUnderLine = Convert.ToBoolean(data["is_underline"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInf.Picture = data["picture"].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInf.SmallPic = data["small_pic"].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        // A DBNull update time throws inside Convert.ToDateTime, so UpdataTime
                        // keeps its initial value.
                        columnCategoryInf.UpdataTime = Convert.ToDateTime(data["updatatime"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        columnCategoryInf.UpdateFlag = Convert.ToBoolean(data["update_flag"]);
                    }
                    catch
                    {
                    }

                    listColumnCategoryInf.Add(columnCategoryInf);
                }
                return listColumnCategoryInf;
            }
            catch (Exception ex)
            {
                // Failures are written to the console and rethrown; the public finders below catch
                // them and return null.
                Console.WriteLine(ex.Message);
                throw ex;
            }

        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加栏目分类信息
        /// </summary>
        /// <param name="columnCategoryInf">The column category inf.</param>
        /// <returns></returns>
        public int AddColumnCategoryInf(ColumnCategoryInf columnCategoryInf)
        {
            int result;
            // Each style flag becomes the text 1 or 0 and is written inside quotes, so IsBold true
            // gives is_bold='1'.
            string isColor = (columnCategoryInf.IsColor) ? "1" : "0";
            string isUnderLine = (columnCategoryInf.IsUnderLine) ? "1" : "0";
            string isBold = (columnCategoryInf.IsBold) ? "1" : "0";
            string isItclic = (columnCategoryInf.IsItclic) ? "1" : "0";
            string updateFlag = (columnCategoryInf.UpdateFlag) ? "1" : "0";
            // Text fields pass through SqlText, which doubles single quotes; the numeric id is
            // written unquoted and the date goes in as a parameter, so no culture's date text
            // reaches the database.
            string sqlStr = string.Format(@"insert into columncategoryinf(columncategoryid,picture,small_pic,big_pic,is_color,color,is_underline,is_bold,is_itclic,update_flag,updatatime)values({0},'{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}',@updatatime)",
                columnCategoryInf.ColumnCategoryId, SqlText(columnCategoryInf.Picture), SqlText(columnCategoryInf.SmallPic), SqlText(columnCategoryInf.BigPic), isColor, SqlText(columnCategoryInf.Color), isUnderLine, isBold, isItclic, updateFlag
                );

            try
            {
                // Returns the value of DBHelper.ExecuteCommand; on an exception the message goes
                // to the console and the exception is rethrown to the caller.
                result = DBHelper.ExecuteCommand(sqlStr, new SqlParameter("@updatatime", columnCategoryInf.UpdataTime));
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
        /// 添加栏目信息
        /// </summary>
        /// <param name="columnCategoryId">The column category id.</param>
        /// <param name="picture">The picture.</param>
        /// <param name="smallPic">The small pic.</param>
        /// <param name="bigPic">The big pic.</param>
        /// <param name="isColor">if set to <c>true</c> [is color].</param>
        /// <param name="color">The color.</param>
        /// <param name="isUnderLine">if set to <c>true</c> [is under line].</param>
        /// <param name="isBold">if set to <c>true</c> [is bold].</param>
        /// <param name="isItclic">if set to <c>true</c> [is itclic].</param>
        /// <param name="updateFlag">if set to <c>true</c> [update flag].</param>
        /// <param name="updataTime">The updata time.</param>
        /// <returns></returns>
        public int AddColumnCategoryInf(int columnCategoryId, string picture, string smallPic, string bigPic, bool isColor, string color, bool isUnderLine, bool isBold, bool isItclic, bool updateFlag, DateTime updataTime)
        {
            // Same conversion as the object overload: true becomes "1", false becomes "0".
            string isColorStr = (isColor) ? "1" : "0";
            string isUnderLineStr = (isUnderLine) ? "1" : "0";
            string isBoldStr = (isBold) ? "1" : "0";
            string isItclicStr = (isItclic) ? "1" : "0";
            string updateFlagStr = (updateFlag) ? "1" : "0";
            int result;
            // Identical statement to the object overload, so column order and placeholder numbers
            // must be kept in step between the two.
            string sqlStr = string.Format(@"insert into columncategoryinf(columncategoryid,picture,small_pic,big_pic,is_color,color,is_underline,is_bold,is_itclic,update_flag,updatatime)values({0},'{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}',@updatatime)",
                columnCategoryId, SqlText(picture), SqlText(smallPic), SqlText(bigPic), isColorStr, SqlText(color), isUnderLineStr, isBoldStr, isItclicStr, updateFlagStr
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
        /// 修改栏目分类信息
        /// </summary>
        /// <param name="columnCategoryInf">The column category inf.</param>
        /// <returns></returns>
        public int ModifyColumnCategoryInf(ColumnCategoryInf columnCategoryInf)
        {
            int result;
            string isColor = (columnCategoryInf.IsColor) ? "1" : "0";
            string isUnderLine = (columnCategoryInf.IsUnderLine) ? "1" : "0";
            string isBold = (columnCategoryInf.IsBold) ? "1" : "0";
            string isItclic = (columnCategoryInf.IsItclic) ? "1" : "0";
            string updateFlag = (columnCategoryInf.UpdateFlag) ? "1" : "0";
            // Overwrites every column of the row whose ID is {10}, the last argument; a null text
            // property is formatted as an empty string and stored as ''.
            string sqlStr = string.Format(@"update columncategoryinf set columncategoryid={0},picture='{1}',small_pic='{2}',big_pic='{3}',is_color='{4}',color='{5}',is_underline='{6}',is_bold='{7}',is_itclic='{8}',update_flag='{9}',updatatime=@updatatime where ID={10}",
                columnCategoryInf.ColumnCategoryId, SqlText(columnCategoryInf.Picture), SqlText(columnCategoryInf.SmallPic), SqlText(columnCategoryInf.BigPic), isColor, SqlText(columnCategoryInf.Color), isUnderLine, isBold, isItclic, updateFlag, columnCategoryInf.Id
                );

            try
            {
                result = DBHelper.ExecuteCommand(sqlStr, new SqlParameter("@updatatime", columnCategoryInf.UpdataTime));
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
        /// 修改栏目信息
        /// </summary>
        /// <param name="columnCategoryId">The column category id.</param>
        /// <param name="picture">The picture.</param>
        /// <param name="smallPic">The small pic.</param>
        /// <param name="bigPic">The big pic.</param>
        /// <param name="isColor">if set to <c>true</c> [is color].</param>
        /// <param name="color">The color.</param>
        /// <param name="isUnderLine">if set to <c>true</c> [is under line].</param>
        /// <param name="isBold">if set to <c>true</c> [is bold].</param>
        /// <param name="isItclic">if set to <c>true</c> [is itclic].</param>
        /// <param name="updateFlag">if set to <c>true</c> [update flag].</param>
        /// <param name="updataTime">The updata time.</param>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public int ModifyColumnCategoryInf(int columnCategoryId, string picture, string smallPic, string bigPic, bool isColor, string color, bool isUnderLine, bool isBold, bool isItclic, bool updateFlag, DateTime updataTime, int id)
        {
            string isColorStr = (isColor) ? "1" : "0";
            string isUnderLineStr = (isUnderLine) ? "1" : "0";
            string isBoldStr = (isBold) ? "1" : "0";
            string isItclicStr = (isItclic) ? "1" : "0";
            string updateFlagStr = (updateFlag) ? "1" : "0";
            int result;
            // Mirrors the object overload; id, the last parameter, selects the row.
            string sqlStr = string.Format(@"update columncategoryinf set columncategoryid={0},picture='{1}',small_pic='{2}',big_pic='{3}',is_color='{4}',color='{5}',is_underline='{6}',is_bold='{7}',is_itclic='{8}',update_flag='{9}',updatatime=@updatatime where ID={10}",
                columnCategoryId, SqlText(picture), SqlText(smallPic), SqlText(bigPic), isColorStr, SqlText(color), isUnderLineStr, isBoldStr, isItclicStr, updateFlagStr, id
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

        /// <summary>
        /// 修改栏目信息UpdateFlag
        /// </summary>
        /// <returns></returns>
        public int ModifyColumnCategoryInfUpdateFlag()
        {
            // Clears update_flag on every row, since there is no where clause; unlike the other
            // modify methods, it returns -1 on failure instead of rethrowing.
            string sqlStr = "update columncategoryinf set update_flag=0";
            try
            {
                return DBHelper.ExecuteCommand(sqlStr);
            }
            catch (Exception)
            {
                return -1;

            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 根据ID删除栏目分类信息
        /// </summary>
        /// <param name="columnCategoryInf">The column category inf.</param>
        /// <returns></returns>
        public int DeleteColumnCategoryInf(ColumnCategoryInf columnCategoryInf)
        {
            int result;
            // Only Id is taken from the passed object.
            string sqlStr = string.Format(@"delete columncategoryinf where ID={0}", columnCategoryInf.Id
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
        /// 批量删除栏目分类信息
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public int Delete(string id)
        {
            int result;
            try
            {
                // Deletes by a comma-separated list of IDs. A list IdList cannot parse, such as
                // "3,,7", throws FormatException, which the catch prints and rethrows; DeleteAll
                // runs the same delete but returns -1 instead.
                string sqlStr = string.Format(@"delete columncategoryinf where ID in({0})", IdList(id)
                    );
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
        /// 根据栏目ID删除栏目分类信息
        /// </summary>
        /// <param name="columnId">The column id.</param>
        /// <returns></returns>
        public int DeleteColumnCategoryInf(string columnId)
        {
            try
            {
                // Removes every info row belonging to the listed column ids; any failure, a
                // malformed list included, gives -1.
                string sqlStr = "delete from columncategoryinf where columncategoryid in(" + IdList(columnId) + ")";
                return DBHelper.ExecuteCommand(sqlStr);

            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion

        /// <summary>
        /// 根栏目id查找栏目信息
        /// </summary>
        /// <param name="columnId">The column id.</param>
        /// <returns></returns>
        public IList<ColumnCategoryInf> GetColumnCategoryInfByColumnid(string columnId)
        {
            try
            {
                // Returns an empty list when the column has no rows, and null when columnId is not
                // an integer or the query fails.
                string sqlStr = "select * from columncategoryinf where columncategoryid=" + int.Parse(columnId);
                return GetColumnCategoryInfBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// 获取栏目信息
        /// </summary>
        /// <param name="columnIds">The column ids.</param>
        /// <returns></returns>
        public IList<ColumnCategoryInf> GetColumnInf(string columnIds)
        {
            try
            {
                // Rows of all listed columns, highest ID first.
                string sqlStr = "select * from columncategoryinf where columncategoryid in (" + IdList(columnIds) + ") order by [ID] desc";
                return GetColumnCategoryInfBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// 根据id获取栏目信息
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public ColumnCategoryInf GetColumnCategoryInfByID(string id)
        {
            try
            {
                string sqlStr = "select * from columncategoryinf where [ID]=" + int.Parse(id);
                IList<ColumnCategoryInf> listColumnCategoryInf = GetColumnCategoryInfBySql(sqlStr);
                // Element [0] of an empty list throws, so an unknown ID yields null, as does a
                // non-numeric id.
                return listColumnCategoryInf[0];

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <returns></returns>
        public string GetMaxId()
        {
            string sqlStr = "select max([ID]) from columncategoryinf";
            try
            {
                // If the scalar is null, ToString throws and the catch returns "0"; otherwise the
                // value comes back as text, e.g. "57".
                return DBHelper.GetScalar(sqlStr).ToString();
            }
            catch (Exception)
            {
                return "0";
            }
        }
        /// <summary>
        /// 获取栏目信息 分页
        /// </summary>
        /// <param name="columnIds">The column ids.</param>
        /// <param name="currentPage">The current page.</param>
        /// <param name="rowPage">The row page.</param>
        /// <returns></returns>
        public IList<ColumnCategoryInf> GetColumnInf(string columnIds, int currentPage, int rowPage)
        {
            try
            {
                // The parsed id list is built once and used in both queries, so the outer and
                // inner filters match.
                string ids = IdList(columnIds);
                // Pages by exclusion over the listed columns in descending ID order: the inner
                // query takes the first (currentPage - 1) * rowPage IDs and the outer query the
                // next rowPage rows. With currentPage 2 and rowPage 10, the ten highest IDs are
                // skipped and the next ten returned.
                string sqlStr = "select top " + rowPage + " * from columncategoryinf where columncategoryid in (" + ids + ") and [ID] not in(select top " + ((currentPage - 1) * rowPage) + " [ID] from columncategoryinf where columncategoryid in (" + ids + ") order by [ID] desc) order by [ID] desc";
                return GetColumnCategoryInfBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 按id搜索栏目信息
        /// </summary>
        /// <param name="infIds">The inf ids.</param>
        /// <param name="currentPage">The current page.</param>
        /// <param name="rowPage">The row page.</param>
        /// <returns></returns>
        public IList<ColumnCategoryInf> GetSearch(string infIds, int currentPage, int rowPage)
        {
            try
            {
                // Returns the rows whose own ID is in the list, highest ID first.
                string sqlStr = "select  * from columncategoryinf where [ID] in (" + IdList(infIds) + ")  order by [ID] desc";

                return GetColumnCategoryInfBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// 根据栏目信息Id批量删除栏目信息 删除
        /// </summary>
        /// <param name="infIds">The inf ids.</param>
        /// <returns></returns>
        public int DeleteAll(string infIds)
        {
            try
            {
                string sqlStr = "delete columncategoryinf where [ID] in(" + IdList(infIds) + ") ";
                // Same delete as Delete, but a bad list or any other failure gives -1 rather than
                // an exception.
                return Convert.ToInt16(DBHelper.ExecuteCommand(sqlStr));
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// 获取所有栏目信息
        /// </summary>
        /// <returns></returns>
        public IList<ColumnCategoryInf> GetAllColumnCategoryInf()
        {
            // Reads the whole table, with no filter or order.
            string sqlStr = "select * from columncategoryinf";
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
        /// 根据传入Where条件获取栏目分类信息表
        /// </summary>
        /// <param name="where">The where STR.</param>
        /// <returns></returns>
        public IList<ColumnCategoryInf> GetColumnCategoryInfByWhere(string where)
        {
            string sqlStr = "select * from columncategoryinf";
            if (!string.IsNullOrEmpty(where))
            {
                // where is appended as given after " where ", so it must be a complete SQL
                // condition, e.g. columncategoryid=3; null or empty returns all rows.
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
        /// columnId is parsed with int.Parse while sqlStr is built, before the try, so a
        /// non-numeric value reaches the caller as a FormatException rather than as null.
        /// </summary>
        public IList<ColumnCategoryInf> GetPageColumnCategoryInfByColumnId(string columnId, int page, int size)
        {
            // Pages run over the items of the column columnId. Example: page 2 with size 5 skips
            // the column's first 5 ids and takes the next 5. Neither the inner nor the outer query
            // has an order by, so the database decides the row order.
            string sqlStr = "select top " + size.ToString() + " * from columncategoryinf where columncategoryid=" + int.Parse(columnId) + " and [ID] not in (select top " + ((page - 1) * size) + " [ID] from columncategoryinf where columncategoryid=" + int.Parse(columnId) + ")";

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
        /// Doubles single quotes for use inside quoted literals, e.g. it's becomes it''s; null
        /// stays null, and string.Format later writes it as an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Parses each comma-separated id with int.Parse and rejoins them, e.g. "8, 15" becomes
        /// "8,15"; an empty piece or a non-integer throws FormatException, which the callers' catch
        /// blocks handle.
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
