/*
 * Reads and writes rows of the product_image table, one ProductImage per row with small, big and
 * original image paths and a defult_image flag. Queries run through GetProductImageBySql, which
 * the public lookups call via List (null on error) or First (null when empty or on error). Writes
 * go through Execute, which reports failures as -1. CheckDefaultImage and ModifyDefaultImage keep
 * the flag with separate statements: the first flags the lowest-ID image when none is flagged, and
 * the second clears every flag for the product before setting one. Single IDs are bound by IdPara,
 * and comma-separated ID lists are pasted into the SQL only after SqlIds checks them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio.Mssql
{
    /// <summary>
    /// 产品图片表（SQL Server）。每个产品有一张默认图片（defult_image）
    /// </summary>
    public class ProductImageService : IProductImageService
    {
        #region 查询

        /// <summary>
        /// 根据SQL语句获取产品图片
        /// </summary>
        /// <param name="sqlStr">查询语句</param>
        /// <param name="paras">参数</param>
        /// <returns>产品图片列表</returns>
        public IList<ProductImage> GetProductImageBySql(string sqlStr, params SqlParameter[] paras)
        {
            IList<ProductImage> list = new List<ProductImage>();
            try
            {
                // The result is loaded whole. A query error is logged and rethrown from the outer
                // catch, and List turns it into null for callers.
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    ProductImage productImage = new ProductImage();
                    // Each column is read in its own try, so a missing column or a NULL that
                    // cannot be converted leaves only that property at its default. The row is
                    // still added.
                    try { productImage.Id = Convert.ToInt32(dr["ID"]); }
                    catch { }
                    try { productImage.ProductId = Convert.ToInt32(dr["productid"]); }
                    catch { }
                    try { productImage.SmallImage = Convert.ToString(dr["smallimage"]); }
                    catch { }
                    try { productImage.BigImage = Convert.ToString(dr["bigimage"]); }
                    catch { }
                    try { productImage.OriginalImage = Convert.ToString(dr["originalimage"]); }
                    catch { }
                    // defult_image is a bit column, so 1 maps to true and 0 to false. A NULL
                    // leaves the default, false.
                    try { productImage.DefultImage = Convert.ToBoolean(dr["defult_image"]); }
                    catch { }
                    try { productImage.UpdataTime = Convert.ToDateTime(dr["updatatime"]); }
                    catch { }
                    list.Add(productImage);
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
        /// 取产品的默认图片，没有时为 null
        /// </summary>
        public ProductImage GetProductImageByProductId(string productId)
        {
            // Returns only the flagged image. If several are flagged, First takes whichever the
            // server returns first; if none is flagged, the result is null.
            return First("select * from [product_image] where [productid]=@productid and [defult_image]=1", IdPara("@productid", productId));
        }

        /// <summary>
        /// 取产品ID为 productId 或图片ID为 id 的图片
        /// </summary>
        public IList<ProductImage> GetProductImageByProductIdOrId(string productId, string id)
        {
            // Either condition selects a row. A non-numeric id, bound as NULL, still returns all
            // of the product's images, and a non-numeric productId still returns the single image
            // by ID.
            return List("select * from [product_image] where [productid]=@productid or [ID]=@ID order by [ID]", IdPara("@productid", productId), IdPara("@ID", id));
        }

        /// <summary>
        /// 取产品的某张图片
        /// </summary>
        public ProductImage GetProductImageByProductIdAndId(string productId, string id)
        {
            // Both IDs must match, so an image ID that belongs to another product gives null.
            return First("select * from [product_image] where [productid]=@productid and [ID]=@ID", IdPara("@productid", productId), IdPara("@ID", id));
        }

        /// <summary>
        /// 取选中产品的全部图片
        /// </summary>
        /// <param name="productIds">产品ID列表，以逗号分隔</param>
        public IList<ProductImage> GetPImageByProductId(string productIds)
        {
            // An empty or malformed list becomes "in (NULL)" through SqlIds and returns an empty
            // list.
            return List("select * from [product_image] where [productid] in (" + SqlIds(productIds) + ") order by [ID]");
        }

        /// <summary>
        /// 根据原图路径取图片
        /// </summary>
        public ProductImage GetProductImageByImagePath(string imagePath)
        {
            // Matches on the stored original image path exactly. If several rows share the path,
            // only the first is returned.
            return First("select * from [product_image] where [originalimage]=@originalimage", Para("@originalimage", SqlDbType.NVarChar, imagePath));
        }

        /// <summary>
        /// 取全部产品图片
        /// </summary>
        public IList<ProductImage> GetAllProductImage()
        {
            return List("select * from [product_image] order by [ID]");
        }

        /// <summary>
        /// 取产品的非默认图片
        /// </summary>
        public IList<ProductImage> GetProductImageByNoDefault(string productId)
        {
            // Together with GetProductImageByProductId, this splits a product's images into the
            // flagged one and the rest, in ascending ID order.
            return List("select * from [product_image] where [productid]=@productid and [defult_image]=0 order by [ID]", IdPara("@productid", productId));
        }

        #endregion

        #region 添加、修改

        /// <summary>
        /// 添加产品图片，返回受影响的行数
        /// </summary>
        public int AddProductImage(ProductImage productImage)
        {
            // Id is not passed, because the insert lets the database assign it.
            return AddProductImage(productImage.ProductId, productImage.SmallImage, productImage.BigImage, productImage.OriginalImage, productImage.DefultImage, productImage.UpdataTime);
        }

        /// <summary>
        /// 添加产品图片，返回受影响的行数，-1 失败
        /// </summary>
        public int AddProductImage(int productId, string smallImage, string bigImage, string originalImage, bool defultImage, DateTime updataTime)
        {
            // defult_image is written as given, and no other image's flag is cleared here. Keeping
            // one default per product is left to ModifyDefaultImage and CheckDefaultImage.
            return Execute("insert into [product_image]([productid],[smallimage],[bigimage],[originalimage],[defult_image],[updatatime])values(@productid,@smallimage,@bigimage,@originalimage,@defult_image,@updatatime)",
                           Fields(productId, smallImage, bigImage, originalImage, defultImage, updataTime));
        }

        /// <summary>
        /// 修改产品图片，返回受影响的行数
        /// </summary>
        public int ModifyProductImage(ProductImage productImage)
        {
            return ModifyProductImage(productImage.ProductId, productImage.SmallImage, productImage.BigImage, productImage.OriginalImage, productImage.DefultImage, productImage.UpdataTime, productImage.Id);
        }

        /// <summary>
        /// 修改产品图片（按 id），返回受影响的行数，-1 失败
        /// </summary>
        public int ModifyProductImage(int productId, string smallImage, string bigImage, string originalImage, bool defultImage, DateTime updataTime, int id)
        {
            // All six columns are rewritten from the arguments, with @ID added for the where
            // clause, so any value not copied from the stored row is overwritten.
            List<SqlParameter> paras = new List<SqlParameter>(Fields(productId, smallImage, bigImage, originalImage, defultImage, updataTime));
            paras.Add(Para("@ID", SqlDbType.Int, id));
            return Execute("update [product_image] set [productid]=@productid,[smallimage]=@smallimage,[bigimage]=@bigimage,[originalimage]=@originalimage,[defult_image]=@defult_image,[updatatime]=@updatatime where [ID]=@ID", paras.ToArray());
        }

        /// <summary>
        /// 产品没有默认图片时，把它的第一张图片设为默认，返回受影响的行数
        /// </summary>
        public int CheckDefaultImage(string productId)
        {
            try
            {
                // If at least one image is already flagged, nothing changes and 0 is returned.
                if (Convert.ToInt32(DBHelper.GetScalar("select count(*) from [product_image] where [productid]=@productid and [defult_image]=1", IdPara("@productid", productId))) > 0)
                {
                    return 0;
                }
                // Flags the lowest-ID image of the product; for example, with images 8, 11 and 15
                // and none flagged, 8 becomes the default. With no images, min() is NULL and the
                // update matches nothing.
                return DBHelper.ExecuteCommand("update [product_image] set [defult_image]=1 where [ID] in (select min([ID]) from [product_image] where [productid]=@productid)", IdPara("@productid", productId));
            }
            catch (Exception)
            {
                // Unlike Execute, this catch returns -1 without writing the message to the
                // console.
                return -1;
            }
        }

        /// <summary>
        /// 把图片 id 设为产品的默认图片（其他图片取消默认），返回设为默认的行数
        /// </summary>
        public int ModifyDefaultImage(string productId, string id)
        {
            // Clears every flag for the product first. If that fails, -1 is returned and the
            // second update does not run.
            if (Execute("update [product_image] set [defult_image]=0 where [productid]=@productid", IdPara("@productid", productId)) < 0)
            {
                return -1;
            }
            // Sets the flag only on the row matching both IDs. If id is not one of the product's
            // images, 0 rows change and the product has no default image.
            return Execute("update [product_image] set [defult_image]=1 where [productid]=@productid and [ID]=@ID", IdPara("@productid", productId), IdPara("@ID", id));
        }

        #endregion

        #region 删除

        /// <summary>
        /// 删除产品图片
        /// </summary>
        public int DeleteProductImage(int id)
        {
            // Returns the command's result, or -1 on error.
            return Execute("delete from [product_image] where [ID]=@ID", Para("@ID", SqlDbType.Int, id));
        }

        /// <summary>
        /// 删除产品的全部图片
        /// </summary>
        public int DeleteProductImageByProductId(string productId)
        {
            // Removes every image row of the product. A non-numeric productId binds NULL and
            // deletes nothing.
            return Execute("delete from [product_image] where [productid]=@productid", IdPara("@productid", productId));
        }

        /// <summary>
        /// 删除选中产品的全部图片
        /// </summary>
        /// <param name="productIds">产品ID列表，以逗号分隔</param>
        public int DeleteProductImageAll(string productIds)
        {
            // An empty or malformed list becomes "in (NULL)" and deletes nothing.
            return Execute("delete from [product_image] where [productid] in (" + SqlIds(productIds) + ")");
        }

        /// <summary>
        /// 删除产品的某张图片
        /// </summary>
        public int DeleteProductImageByProductAndId(string productId, string id)
        {
            // Requires both IDs, so an image of another product is not deleted through this call.
            return Execute("delete from [product_image] where [productid]=@productid and [ID]=@ID", IdPara("@productid", productId), IdPara("@ID", id));
        }

        #endregion

        /// <summary>
        /// 查询，出错返回 null
        /// </summary>
        private IList<ProductImage> List(string sqlStr, params SqlParameter[] paras)
        {
            try
            {
                // GetProductImageBySql rethrows after logging. This catch turns that into null, so
                // the public lookups return null instead of throwing.
                return GetProductImageBySql(sqlStr, paras);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 查询第一条，没有或出错返回 null
        /// </summary>
        private ProductImage First(string sqlStr, params SqlParameter[] paras)
        {
            IList<ProductImage> list = List(sqlStr, paras);
            // A failed query (null list) and an empty result both give null.
            return list != null && list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// 执行命令，出错返回-1
        /// </summary>
        private static int Execute(string sqlStr, params SqlParameter[] paras)
        {
            try
            {
                // Returns DBHelper.ExecuteCommand's result. Exceptions are written to the console
                // and returned as -1.
                return DBHelper.ExecuteCommand(sqlStr, paras);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return -1;
            }
        }

        /// <summary>
        /// 添加、修改共用的字段参数（按 SQL 中占位符的顺序）
        /// </summary>
        private static SqlParameter[] Fields(int productId, string smallImage, string bigImage, string originalImage, bool defultImage, DateTime updataTime)
        {
            // Insert and update both use this array, so they bind the same six columns.
            // defult_image is typed Bit, so the bool is stored as 1 or 0.
            return new[]
                {
                    Para("@productid", SqlDbType.Int, productId),
                    Para("@smallimage", SqlDbType.NVarChar, smallImage),
                    Para("@bigimage", SqlDbType.NVarChar, bigImage),
                    Para("@originalimage", SqlDbType.NVarChar, originalImage),
                    Para("@defult_image", SqlDbType.Bit, defultImage),
                    Para("@updatatime", SqlDbType.DateTime, updataTime)
                };
        }

        /// <summary>
        /// Creates a parameter with an explicit SqlDbType and sets its value; every parameter in
        /// this class is built here.
        /// </summary>
        private static SqlParameter Para(string name, SqlDbType type, object value)
        {
            SqlParameter para = new SqlParameter(name, type);
            para.Value = value;
            return para;
        }

        /// <summary>
        /// 单个ID参数，不是数字时为 NULL（查不到行）
        /// </summary>
        private static SqlParameter IdPara(string name, string id)
        {
            int value;
            // For example, "42" binds 42, while null, "" or "x1" bind DBNull.Value. "= NULL" is
            // never true, so the lookup, update or delete matches no rows.
            return Para(name, SqlDbType.Int, int.TryParse(id, out value) ? (object)value : DBNull.Value);
        }

        private static string SqlIds(string value)
        {
            // Only strings made entirely of digits, whitespace, commas and minus signs pass, for
            // example "5,9, 12". Null, empty or anything else becomes the literal NULL.
            return value != null && Regex.IsMatch(value, @"^[\d\s,\-]+$") ? value : "NULL";
        }
    }
}
