/*
 * Reads and writes product_brand rows (logo and update flag) through DBHelper, with typed
 * parameters built by Param. Every read goes through GetProductBrandBySql, which maps each row one
 * field at a time and returns null if anything fails. GetProductBrandById takes the first element
 * of that list. AddProductBrand inserts a row and then reads back the row with the highest ID to
 * return it. The public methods report failure as null or -1.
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
    /// 产品品牌表（各语言名称在产品品牌多语言表）
    /// </summary>
    public class ProductBrandService : IProductBrandService
    {
        #region 查询

        /// <summary>
        /// 根据SQL语句获取产品品牌
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <returns></returns>
        public IList<ProductBrand> GetProductBrandBySql(string sqlStr)
        {
            // An empty parameter array reuses the parameterised overload and its mapping.
            return GetProductBrandBySql(sqlStr, new SqlParameter[0]);
        }

        /// <summary>
        /// 根据带参数的SQL语句获取产品品牌
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <param name="paras">参数（按占位符顺序）</param>
        /// <returns></returns>
        public IList<ProductBrand> GetProductBrandBySql(string sqlStr, params SqlParameter[] paras)
        {
            IList<ProductBrand> listProductBrand = new List<ProductBrand>();
            try
            {
                DataTable dtProductBrand = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow data in dtProductBrand.Rows)
                {
                    ProductBrand productBrand = new ProductBrand();
                    try
                    {
                        // Each column has its own try, so a missing column or a DBNull leaves that
                        // property at its default without dropping the row.
                        productBrand.Id = Convert.ToInt32(data["ID"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        productBrand.Logo = data["logo"].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Convert.ToBoolean reads the bit column; a DBNull throws here and is
                        // swallowed.
                        productBrand.UpdateFlag = Convert.ToBoolean(data["update_flag"]);
                    }
                    catch
                    {
                    }
                    listProductBrand.Add(productBrand);
                }
                return listProductBrand;
            }
            catch (Exception)
            {
                // Any failure gives null, while a query that matches nothing gives an empty list.
                return null;
            }
        }

        /// <summary>
        /// 根据ID获取产品品牌
        /// </summary>
        /// <param name="id">品牌ID</param>
        /// <returns></returns>
        public ProductBrand GetProductBrandById(string id)
        {
            try
            {
                // int.Parse rejects input such as "abc", and [0] fails on an empty or null list;
                // all of these end in the catch and give null.
                return GetProductBrandBySql("select * from [product_brand] where [ID]=@ID", Param("@ID", SqlDbType.Int, int.Parse(id)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取全部产品品牌
        /// </summary>
        /// <returns></returns>
        public IList<ProductBrand> GetAllProductBrand()
        {
            // Sorted by ascending ID; if the query fails, the result is null.
            return GetProductBrandBySql("select * from [product_brand] order by [ID]");
        }

        /// <summary>
        /// 根据条件获取产品品牌
        /// </summary>
        /// <param name="where">where 后面的条件</param>
        /// <returns></returns>
        public IList<ProductBrand> GetProductBrandByWhere(string where)
        {
            string sqlStr = "select * from [product_brand]";
            // A null or empty where selects every row. Otherwise the text is appended as it
            // stands, so the caller must pass a complete condition such as "[update_flag]=1".
            if (!string.IsNullOrEmpty(where))
            {
                sqlStr += " where " + where;
            }
            return GetProductBrandBySql(sqlStr);
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加产品品牌，返回添加后的品牌（含新ID），失败返回null
        /// </summary>
        /// <param name="productBrand">产品品牌</param>
        /// <returns></returns>
        public ProductBrand AddProductBrand(ProductBrand productBrand)
        {
            try
            {
                string sqlStr = "insert into [product_brand]([logo],[update_flag])values(@logo,@update_flag)";
                // A null Logo is stored as an empty string. If the insert reports zero or fewer
                // rows, null is returned and nothing is read back.
                if (DBHelper.ExecuteCommand(sqlStr, Param("@logo", SqlDbType.NVarChar, productBrand.Logo ?? ""), Param("@update_flag", SqlDbType.Bit, productBrand.UpdateFlag)) <= 0)
                {
                    return null;
                }
                // The largest ID, turned into a string, is taken to be the new row and is re-read
                // through GetProductBrandById, so the returned brand carries its database key.
                return GetProductBrandById(DBHelper.GetScalar("select max([ID]) from [product_brand]").ToString());
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据Logo添加产品品牌，返回添加后的品牌（含新ID），失败返回null
        /// </summary>
        /// <param name="logo">Logo路径</param>
        /// <returns></returns>
        public ProductBrand AddProductBrand(string logo)
        {
            // Only Logo is set; every other property keeps the value a new ProductBrand starts
            // with.
            ProductBrand productBrand = new ProductBrand();
            productBrand.Logo = logo;
            return AddProductBrand(productBrand);
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改产品品牌
        /// </summary>
        /// <param name="productBrand">产品品牌</param>
        /// <returns></returns>
        public int ModifyProductBrand(ProductBrand productBrand)
        {
            try
            {
                string sqlStr = "update [product_brand] set [logo]=@logo,[update_flag]=@update_flag where [ID]=@ID";
                // Writes both logo and update_flag; the return value is the count from
                // DBHelper.ExecuteCommand, or -1 on an exception.
                return DBHelper.ExecuteCommand(sqlStr, Param("@logo", SqlDbType.NVarChar, productBrand.Logo ?? ""), Param("@update_flag", SqlDbType.Bit, productBrand.UpdateFlag), Param("@ID", SqlDbType.Int, productBrand.Id));
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 修改产品品牌Logo
        /// </summary>
        /// <param name="logo">Logo路径</param>
        /// <param name="id">品牌ID</param>
        /// <returns></returns>
        public int ModifyProductBrand(string logo, int id)
        {
            try
            {
                // Changes only the logo column and leaves update_flag as it was.
                return DBHelper.ExecuteCommand("update [product_brand] set [logo]=@logo where [ID]=@ID", Param("@logo", SqlDbType.NVarChar, logo ?? ""), Param("@ID", SqlDbType.Int, id));
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 清除所有品牌的更新标识
        /// </summary>
        /// <returns></returns>
        public int ModifyProductBrandUpdateFlag()
        {
            try
            {
                // There is no WHERE clause, so every brand's update_flag is set to 0.
                return DBHelper.ExecuteCommand("update [product_brand] set [update_flag]=0");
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
        /// <param name="id">品牌ID</param>
        /// <returns></returns>
        public int DeleteProductBrand(string id)
        {
            try
            {
                // A non-integer id makes int.Parse throw before any SQL runs, and the method
                // returns -1.
                return DBHelper.ExecuteCommand("delete from [product_brand] where [ID]=@ID", Param("@ID", SqlDbType.Int, int.Parse(id)));
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion

        /// <summary>
        /// Builds a parameter with an explicit SqlDbType and the given value; the callers replace a
        /// null logo with an empty string before passing it here.
        /// </summary>
        private static SqlParameter Param(string name, SqlDbType type, object value)
        {
            SqlParameter para = new SqlParameter(name, type);
            para.Value = value;
            return para;
        }
    }
}
