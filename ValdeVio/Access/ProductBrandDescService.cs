/*
 * Reads and writes rows of the product_brand_desc table, each pairing a brand id and a language id
 * with a name and an order number. Row reads build a query and hand it to
 * GetProductBrandDescBySql, which turns each DataRow into a ProductBrandDesc; single-row lookups
 * take element [0] of that list. Inserts and updates send their values as OleDb parameters, while
 * ids for lookups and deletes are parsed with int.Parse or IdList before they are concatenated
 * into the SQL text. Every public method catches its own failures and reports them through the
 * return value: null for reads, -1 for writes and 0 for GetMaxOrderNumber.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Jaldenia_IDAL;
using Jaldenia_Models;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace ValdeVio.Access
{
    /// <summary>
    /// 产品品牌多语言表
    /// </summary>
    public class ProductBrandDescService : IProductBrandDescService
    {
        #region 查询

        /// <summary>
        ///  根据SQL语句获取产品品牌多语言信息
        /// </summary>
        /// <param name="sqlStr">The SQL STR.</param>
        /// <returns></returns>
        public IList<ProductBrandDesc> GetProductBrandDescBySql(string sqlStr)
        {
            // The list starts empty, so a null table or a query with no rows yields an empty list;
            // only an exception outside the per-field blocks, such as one from
            // DBHelper.GetDataSet, makes the method return null.
            IList<ProductBrandDesc> listProductBrandDesc = new List<ProductBrandDesc>();
            try
            {
                DataTable dtProductBrandDesc = DBHelper.GetDataSet(sqlStr);
                if (dtProductBrandDesc != null && dtProductBrandDesc.Rows.Count > 0)
                {
                    foreach (DataRow data in dtProductBrandDesc.Rows)
                    {
                        ProductBrandDesc productBrandDesc = new ProductBrandDesc();
                        // Each column is read in its own try block, so a missing column, a DBNull
                        // or a value that Convert.ToInt16 rejects leaves only that property at its
                        // initial value, and the row is still added.
                        try
                        {
                            productBrandDesc.Id =  Convert.ToInt16(data["ID"]);
                        }
                        catch
                        {
                        }
                        try
                        {
                            productBrandDesc.LanguageId =  Convert.ToInt16(data["languageid"]);
                        }
                        catch
                        {
                        }
                        try
                        {
                            productBrandDesc.BrandId =  Convert.ToInt16(data["brandid"]);
                        }
                        catch
                        {
                        }
                        try
                        {
                            // DBNull.ToString returns an empty string, so a NULL name comes back
                            // as empty text rather than null.
                            productBrandDesc.Name = data["name"].ToString();
                        }
                        catch
                        {
                        }
                        try
                        {
                            productBrandDesc.OrderNumber =  Convert.ToInt16(data["ordernumber"]);
                        }
                        catch
                        {
                        }

                        listProductBrandDesc.Add(productBrandDesc);
                    }
                }
                return listProductBrandDesc;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据ID获取 产品品牌多语言
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public ProductBrandDesc GetProductBrandDescById(string id)
        {
            try
            {
                // int.Parse turns id into a number before it goes into the SQL, so text that is
                // not an integer throws here and the method returns null.
                string sqlStr = "select * from [product_brand_desc] where [ID]=" + int.Parse(id);
                // Element [0] throws when the list is empty or null, and the catch turns that into
                // null; null therefore covers a missing row, a bad id and a query failure alike.
                return GetProductBrandDescBySql(sqlStr)[0];
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加产品品牌多语言
        /// </summary>
        /// <param name="productBrandDesc">The product brand desc.</param>
        /// <returns></returns>
        public int AddProductBrandDesc(ProductBrandDesc productBrandDesc)
        {
            try
            {
                string sqlStr = "insert into [product_brand_desc]([brandid],[languageid],[name],[ordernumber])values(@brandid,@languageid,@name,@ordernumber)";
                // OleDb binds parameters by position, not by name, so this array must follow the
                // order of the placeholders in the statement; ID is not in the column list.
                OleDbParameter[] paras ={
                                new OleDbParameter("@brandid",OleDbType.Integer),
                                new OleDbParameter("@languageid",OleDbType.Integer),
                                new OleDbParameter("@name",OleDbType.VarChar),
                                new OleDbParameter("@ordernumber",OleDbType.Integer)
                                };
                paras[0].Value = productBrandDesc.BrandId;
                paras[1].Value = productBrandDesc.LanguageId;
                paras[2].Value = productBrandDesc.Name;
                paras[3].Value = productBrandDesc.OrderNumber;
                return DBHelper.ExecuteCommand(sqlStr, paras);
            }
            catch
            {
                return -1;
            }
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改产品品牌多语言
        /// </summary>
        /// <param name="productBrandDesc">The product brand desc.</param>
        /// <returns></returns>
        public int ModifyProductBrandDesc(ProductBrandDesc productBrandDesc)
        {
            try
            {
                string sqlStr = "update [product_brand_desc] set [brandid]=@brandid,[languageid]=@languageid,[name]=@name,[ordernumber]=@ordernumber where [ID]=@ID";
                // The same positional rule holds here: @ID comes last in the statement, so it has
                // to stay at paras[4].
                OleDbParameter[] paras ={
                                new OleDbParameter("@brandid",OleDbType.Integer),
                                new OleDbParameter("@languageid",OleDbType.Integer),
                                new OleDbParameter("@name",OleDbType.VarChar),
                                new OleDbParameter("@ordernumber",OleDbType.Integer),
                                new OleDbParameter("@ID",OleDbType.Integer)
                                };
                paras[0].Value = productBrandDesc.BrandId;
                paras[1].Value = productBrandDesc.LanguageId;
                paras[2].Value = productBrandDesc.Name;
                paras[3].Value = productBrandDesc.OrderNumber;
                paras[4].Value = productBrandDesc.Id;
                return DBHelper.ExecuteCommand(sqlStr, paras);
            }
            catch (Exception)
            {
                return -1;
            }

        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除产品品牌
        /// </summary>
        /// <param name="ids">The ids.</param>
        /// <returns></returns>
        public int DeleteProductBrandDesc(string ids)
        {
            try
            {
                // IdList rewrites the comma-separated ids as integers, e.g. "3, 7" becomes "3,7";
                // an empty string or a trailing comma makes int.Parse throw, and the method
                // returns -1.
                string sqlStr = "delete from [product_brand_desc] where [ID] in (" + IdList(ids) + ")";
                return DBHelper.ExecuteCommand(sqlStr);
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion
        /// <summary>
        /// 根据品牌id和语言id获取产品品牌多语言
        /// </summary>
        /// <param name="bid">The bid.</param>
        /// <param name="languageId">The language id.</param>
        /// <returns></returns>
        public ProductBrandDesc GetBrandDescByBidAndLanguageId(string bid, string languageId)
        {
            try
            {
                // If several rows share this brand and language, the first row the query returns
                // is used; the query has no order by.
                string sqlStr = "select * from [product_brand_desc] where [brandid]=" + int.Parse(bid) + " and [languageid]=" + int.Parse(languageId);
                return GetProductBrandDescBySql(sqlStr)[0];
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 获取最大排序数目
        /// </summary>
        /// <returns></returns>
        public int GetMaxOrderNumber()
        {
            string sqlStr = "select max(ordernumber) from [product_brand_desc]";
            try
            {
                object max = DBHelper.GetScalar(sqlStr);
                // A null scalar is replaced by "0", giving 0; a DBNull or any other value
                // Convert.ToInt16 cannot take throws, and the catch also returns 0. With a maximum
                // of 12 the result is 12.
                return Convert.ToInt16(max == null ? "0" : max);
            }
            catch (Exception)
            {
                return 0;
            }

        }

        /// <summary>
        /// 根据语言获取品牌描述信息
        /// </summary>
        /// <param name="languageId">The language id.</param>
        /// <returns></returns>
        public IList<ProductBrandDesc> GetBrandDescByLanguageId(int languageId)
        {
            // languageId is already an int and is concatenated as is; rows come back with the
            // largest ordernumber first.
            string sqlStr = "select * from [product_brand_desc] where [languageid]=" + languageId + " order by ordernumber desc";
            try
            {
                return GetProductBrandDescBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据品牌Id删除品牌多语言
        /// </summary>
        /// <param name="brandId">The brand id.</param>
        /// <returns></returns>
        public int DeleteBrandDescByBrandId(string brandId)
        {
            try
            {
                // Removes the description rows of one brand in every language at once.
                string sqlStr = "delete from [product_brand_desc] where [brandid]=" + int.Parse(brandId);
                return Convert.ToInt16(DBHelper.ExecuteCommand(sqlStr));
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Splits ids on commas, parses each piece with int.Parse (which allows surrounding spaces)
        /// and joins the numbers back with commas; any piece that is not an integer throws
        /// FormatException to the caller.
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
