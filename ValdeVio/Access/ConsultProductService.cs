/*
 * Maps rows of the consult_product table to ConsultProduct objects and writes inserts, updates and
 * deletes for that table through DBHelper. Reads all go through GetConsultProductBySql, which
 * turns each returned row into one object; GetConsultProductByInquiryid builds its query and hands
 * it there. The writers build SQL text with string.Format and pass text fields through SqlText
 * first. Depending on the overload, they send the update time either as formatted text or as the
 * @updatatime parameter. The writers and the row reader log a failure's message to the console and
 * rethrow, while the lookup by inquiry id returns null instead.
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
  public  class ConsultProductService:IConsultProductService
    {
        /// <summary>
        /// 从sql语句获得询价产品列表
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <returns>询价产品列表</returns>
        public IList<ConsultProduct> GetConsultProductBySql(string sqlStr)
        {
            IList<ConsultProduct> list = new List<ConsultProduct>();

            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr);
                foreach (DataRow dr in dt.Rows)
                {
                    ConsultProduct item = new ConsultProduct();
                    // Each column is read in its own try block, so a missing column, or a DBNull
                    // that Convert cannot turn into a number or date, leaves only that property at
                    // its default, and the row is still added. For example, a NULL ID leaves Id at
                    // 0.
                    try
                    {
                        item.Id = Convert.ToInt32(dr["ID"]);
                    }
                    catch { }
                    try
                    {
                        item.InquiryId = Convert.ToInt32(dr["inquiryid"]);
                    }
                    catch { }
                    try
                    {
                        // ToString on a DBNull value gives an empty string, so a NULL number
                        // column becomes "" rather than null.
                        item.Number = dr["number"].ToString();
                    }
                    catch { }
                    try
                    {
                        item.ProductId = Convert.ToInt32(dr["productid"]);
                    }
                    catch { }
                    try
                    {
                        item.UpdataTime = Convert.ToDateTime(dr["updatatime"]);
                    }
                    catch { }
                  
                    list.Add(item);
                }
                return list;
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// 添加询盘产品
        /// </summary>
        /// <param name="consultProduct">询盘产品</param>
        /// <returns></returns>
        public int AddConsultProduct(ConsultProduct consultProduct)
        {
            int line;

            // Here the update time is formatted into a quoted literal by string.Format, using the
            // current culture's default DateTime text, whereas the other writers in this class
            // bind it as @updatatime. Ids are ints and go in unquoted. A null Number formats as an
            // empty string, giving ''.
            string strSql = string.Format("insert into [consult_product]([productid],[inquiryid],[number],[updatatime])" +
                "values({0},{1},'{2}','{3}')", consultProduct.ProductId, consultProduct.InquiryId, SqlText(consultProduct.Number), consultProduct.UpdataTime);
            try
            {
                line = DBHelper.ExecuteCommand(strSql);
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }

            return line;

        }
        /// <summary>
        /// 根据属性增加询盘产品
        /// </summary>
        /// <param name="productId">产品Id</param>
        /// <param name="inquiryId">询盘Id</param>
        /// <param name="number">数量</param>
        /// <param name="updataTime">更新时间</param>
        /// <returns></returns>
        public int AddConsultProduct(int productId, int inquiryId, string number, DateTime updataTime)
        {
            int line;


            // Same insert as the object overload, but the time is bound through DBHelper.Para, so
            // the placeholder in the SQL text and the name given to Para must match.
            string strSql = string.Format("insert into consult_product([productid],[inquiryid],[number],[updatatime])" +
             "values({0},{1},'{2}',@updatatime)", productId, inquiryId, SqlText(number));

            try
            {
                line = DBHelper.ExecuteCommand(strSql, DBHelper.Para("@updatatime", updataTime));
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }

            return line;

        }
        /// <summary>
        /// 修改询价产品
        /// </summary>
        /// <param name="consultProduct">询价产品对象</param>
        /// <returns></returns>
        public int ModifyConsultProduct(ConsultProduct consultProduct)
        {
            int line;
            // Rewrites every column except ID from the object and picks the row by
            // consultProduct.Id, so the object must carry the Id that was read from the table.
            string strSql = string.Format("update [consult_product] set [productid]={0},[inquiryid]={1},[number]='{2}',[updatatime]=@updatatime where [ID]={3}",
                consultProduct.ProductId, consultProduct.InquiryId, SqlText(consultProduct.Number), consultProduct.Id);

            try
            {
                line = DBHelper.ExecuteCommand(strSql, DBHelper.Para("@updatatime", consultProduct.UpdataTime));
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }

            return line;
        }
        /// <summary>
        /// 根据属性修改询价产品
        /// </summary>
        /// <param name="productId">产品Id</param>
        /// <param name="inquiryId">询价Id</param>
        /// <param name="number">数量</param>
        /// <param name="updataTime">更新时间</param>
        /// <param name="id">id</param>
        /// <returns></returns>
        public int ModifyConsultProduct(int productId, int inquiryId, string number, DateTime updataTime, int id)
        {
            int line;
            string strSql = string.Format("update [consult_product] set [productid]={0},[inquiryid]={1},[number]='{2}',[updatatime]=@updatatime where [ID]={3}",
                productId, inquiryId, SqlText(number), id);

            try
            {
                line = DBHelper.ExecuteCommand(strSql, DBHelper.Para("@updatatime", updataTime));
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }

            return line;
        }
        /// <summary>
        /// 根据询价产品Id删除
        /// </summary>
        /// <param name="id">询价产品id</param>
        /// <returns></returns>
        public int DeleteConsultProduct(int id)
        {
            int line;

            string strSql = string.Format("Delete from [consult_product]  where [ID]={0}", id);
            try
            {
                line = DBHelper.ExecuteCommand(strSql);
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }

            return line;
        }

        /// <summary>
        /// 根据询价id获得询价产品对象
        /// </summary>
        /// <param name="inquiryid">询价id</param>
        /// <returns>询价产品对象</returns>
        public IList<ConsultProduct> GetConsultProductByInquiryid(string inquiryid)
        {
            int number;
            // A non-numeric inquiryid returns null before any query runs, and so does any failure
            // in the read. Example: "42" builds "select * from [consult_product] where
            // [inquiryid]=42", while "42a" returns null. Callers must check for null as well as
            // for an empty list.
            if (!int.TryParse(inquiryid, out number))
            {
                return null;
            }
            string sql = "select * from [consult_product] where [inquiryid]=" +number;

            try
            {
                return GetConsultProductBySql(sql);
            }
            catch (Exception ex)
            {

                return null;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal; for example,
        /// O'Neil becomes O''Neil. Null is passed on as null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
