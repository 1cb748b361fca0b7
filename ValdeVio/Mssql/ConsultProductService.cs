/*
 * Reads and writes consult_product rows through DBHelper, and always passes values as SqlParameter
 * objects. Every read goes through GetConsultProductBySql, which maps each DataRow into a
 * ConsultProduct one field at a time. Every write goes through the private Execute helper, which
 * prints the error message and then rethrows it. The overloads that take an entity unpack it into
 * the scalar overloads. GetConsultProductByInquiryid is the one method here that swallows errors:
 * it returns null for a non-integer id or for any failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio.Mssql
{
    /// <summary>
    /// 询盘产品（consult_product 表：产品、询盘与文本数量）的 SQL Server 数据访问，
    /// 与 ValdeVio.Access.ConsultProductService 结果相同
    /// </summary>
    public class ConsultProductService : IConsultProductService
    {
        #region 查询
        /// <summary>
        /// 从sql语句获得询价产品列表
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <returns>询价产品列表</returns>
        public IList<ConsultProduct> GetConsultProductBySql(string sqlStr)
        {
            // An empty parameter array lets the parameterless form reuse the params overload and
            // its row mapping.
            return GetConsultProductBySql(sqlStr, new SqlParameter[0]);
        }

        /// <summary>
        /// 从带参数的sql语句获得询价产品列表
        /// </summary>
        public IList<ConsultProduct> GetConsultProductBySql(string sqlStr, params SqlParameter[] paras)
        {
            IList<ConsultProduct> list = new List<ConsultProduct>();
            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    ConsultProduct item = new ConsultProduct();
                    // Each field has its own try. A column missing from the query, or a value that
                    // cannot be converted, leaves that property at its default. For example,
                    // Convert.ToInt32 on DBNull throws InvalidCastException. The row is still
                    // added to the list.
                    try { item.Id = Convert.ToInt32(dr["ID"]); } catch { }
                    try { item.InquiryId = Convert.ToInt32(dr["inquiryid"]); } catch { }
                    try { item.Number = dr["number"].ToString(); } catch { }
                    try { item.ProductId = Convert.ToInt32(dr["productid"]); } catch { }
                    try { item.UpdataTime = Convert.ToDateTime(dr["updatatime"]); } catch { }
                    list.Add(item);
                }
                return list;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // The message goes to the console and the exception reaches the caller, so a
                // caller never receives a partly filled list.
                throw ex;
            }
        }

        /// <summary>
        /// 根据询价id获得询价产品对象
        /// </summary>
        /// <param name="inquiryid">询价id</param>
        /// <returns>询价产品列表；id 不是整数或出错时为 null</returns>
        public IList<ConsultProduct> GetConsultProductByInquiryid(string inquiryid)
        {
            int numericInquiryId;
            // The id is checked before any query runs, so input like "12a" returns null without
            // touching the database; a valid id is then sent as an int parameter.
            if (!int.TryParse(inquiryid, out numericInquiryId))
            {
                return null;
            }
            try
            {
                return GetConsultProductBySql("select * from [consult_product] where [inquiryid]=@inquiryid", new SqlParameter("@inquiryid", numericInquiryId));
            }
            catch (Exception)
            {
                // A failure also gives null, while an inquiry with no products gives an empty
                // list, so callers can tell the two apart.
                return null;
            }
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加询盘产品
        /// </summary>
        /// <param name="consultProduct">询盘产品</param>
        /// <returns></returns>
        public int AddConsultProduct(ConsultProduct consultProduct)
        {
            // UpdataTime is passed on unchanged; the scalar overload is where DateTime.MinValue is
            // replaced by the current time.
            return AddConsultProduct(consultProduct.ProductId, consultProduct.InquiryId, consultProduct.Number, consultProduct.UpdataTime);
        }

        /// <summary>
        /// 根据属性增加询盘产品
        /// </summary>
        /// <param name="productId">产品Id</param>
        /// <param name="inquiryId">询盘Id</param>
        /// <param name="number">数量</param>
        /// <param name="updataTime">更新时间；前台询盘不设置（DateTime.MinValue），此时记为当前时间</param>
        /// <returns></returns>
        public int AddConsultProduct(int productId, int inquiryId, string number, DateTime updataTime)
        {
            // SQL Server 的 datetime 不接受 0001-01-01
            return Execute("insert into [consult_product]([productid],[inquiryid],[number],[updatatime])" +
                "values(@productid,@inquiryid,@number,@updatatime)",
                new SqlParameter("@productid", productId), new SqlParameter("@inquiryid", inquiryId),
                new SqlParameter("@number", number),
                new SqlParameter("@updatatime", updataTime == DateTime.MinValue ? DateTime.Now : updataTime));
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改询价产品
        /// </summary>
        /// <param name="consultProduct">询价产品对象</param>
        /// <returns></returns>
        public int ModifyConsultProduct(ConsultProduct consultProduct)
        {
            // Id goes last because the scalar overload uses it as the WHERE key.
            return ModifyConsultProduct(consultProduct.ProductId, consultProduct.InquiryId, consultProduct.Number, consultProduct.UpdataTime, consultProduct.Id);
        }

        /// <summary>
        /// 根据属性修改询价产品
        /// </summary>
        /// <returns></returns>
        public int ModifyConsultProduct(int productId, int inquiryId, string number, DateTime updataTime, int id)
        {
            // No DateTime.MinValue substitution happens here, so updataTime must already lie
            // within SQL Server datetime's range.
            return Execute("update [consult_product] set [productid]=@productid,[inquiryid]=@inquiryid," +
                "[number]=@number,[updatatime]=@updatatime where [ID]=@ID",
                new SqlParameter("@productid", productId), new SqlParameter("@inquiryid", inquiryId),
                new SqlParameter("@number", number), new SqlParameter("@updatatime", updataTime), new SqlParameter("@ID", id));
        }
        #endregion

        #region 删除
        /// <summary>
        /// 根据询价产品Id删除
        /// </summary>
        /// <param name="id">询价产品id</param>
        /// <returns></returns>
        public int DeleteConsultProduct(int id)
        {
            // Only the row whose ID matches is removed; the result is whatever
            // DBHelper.ExecuteCommand reports.
            return Execute("delete from [consult_product] where [ID]=@ID", new SqlParameter("@ID", id));
        }
        #endregion

        /// <summary>
        /// Shared write path for insert, update and delete. It returns DBHelper.ExecuteCommand's
        /// result as it stands; on an exception it prints the message and rethrows.
        /// </summary>
        private static int Execute(string sql, params SqlParameter[] paras)
        {
            int line;
            try
            {
                line = DBHelper.ExecuteCommand(sql, paras);
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                // Because the exception is rethrown, a caller sees the exception itself and never
                // the -1 stored just above.
                throw ex;
            }
            return line;
        }
    }
}
