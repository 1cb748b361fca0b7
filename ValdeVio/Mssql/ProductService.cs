/*
 * Maps rows of the product table to Product objects and back on SQL Server, building each
 * statement as a string and handing it to DBHelper. Read methods assemble a SELECT and pass it to
 * GetProductBySql, which copies each row into a Product. Write methods call
 * DBHelper.ExecuteCommand and return its value. Values placed into SQL text go through SqlText
 * (apostrophes doubled), SqlIds (digit lists or NULL) or SqlOrder (asc/desc or nothing), while
 * update times travel as the @updatatime parameter. Lookups and bulk edits turn exceptions into
 * null or -1, but GetProductBySql, both AddProduct, both ModifyProduct and DeleteProduct print the
 * message and rethrow.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Jaldenia_IDAL;
using Jaldenia_Models;

#endregion

namespace ValdeVio.Mssql
{
    /// <summary>
    /// Holds no fields; every method builds and runs its own statement, so calls need no particular
    /// order.
    /// </summary>
    public class ProductService : IProductService
    {
        /// <summary>
        ///     根据SQL查询返回产品列表
        /// </summary>
        /// <param name="sqlStr">查询语句</param>
        /// <returns>产品列表</returns>
        public IList<Product> GetProductBySql(string sqlStr)
        {
            // An empty result still yields an empty list, never null; rows keep the order the
            // query returned.
            IList<Product> list = new List<Product>();
            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr);
                foreach (DataRow dr in dt.Rows)
                {
                    var product = new Product();
                    // Each column is read in its own try block, so a missing column, a DBNull or
                    // an unconvertible value throws, is swallowed, and leaves that property at
                    // whatever default Product gives it; one bad field never drops the row.
                    try
                    {
                        product.CategoryId = Convert.ToInt32(dr["categoryid"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        product.ClickNum = Convert.ToInt32(dr["clicknum"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        product.Id = Convert.ToInt32(dr["ID"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        product.IsShow = Convert.ToBoolean(dr["isshow"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Calling ToString on a DBNull gives an empty string, so a null text
                        // column becomes "" rather than staying unset.
                        product.Minorder = dr["minorder"].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        product.Price = dr["price"].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        product.State = dr["state"].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        product.Type = dr["type"].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        product.UpdataTime = Convert.ToDateTime(dr["updatatime"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        product.UpdateFlag = Convert.ToBoolean(dr["update_flag"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Convert.ToInt16 throws OverflowException for a brandid outside
                        // -32768..32767; that is swallowed like any other failure, leaving BrandId
                        // unset.
                        product.BrandId = Convert.ToInt16(dr["brandid"]);
                    }
                    catch
                    {
                    }
                    list.Add(product);
                }
                return list;
            }
            catch (Exception e)
            {
                // Only failures outside the per-column blocks, such as the query itself failing,
                // reach here; they are printed and rethrown, and most wrapping query methods turn
                // them into null.
                Console.WriteLine(e.Message);
                throw e;
            }
        }


        /// <summary>
        ///     添加产品信息
        /// </summary>
        /// <param name="product">要添加的产品</param>
        /// <returns>-1失败 其他添加成功</returns>
        public int AddProduct(Product product)
        {
            int result;
            // Booleans are written as the quoted text '1' or '0', leaving SQL Server to convert
            // them to the column type.
            string isShowText = product.IsShow ? "1" : "0";
            string updateFlagText = product.UpdateFlag ? "1" : "0";
            // Text fields pass through SqlText so embedded apostrophes are doubled; a null field
            // is formatted by String.Format as empty, so it is stored as '' rather than NULL. Only
            // the update time is a real parameter.
            string sqlStr =
                String.Format(
                    "insert into product(categoryid,type,state,isshow,clicknum,price,minorder,update_flag,updatatime,brandid)values({0},'{1}','{2}','{3}',{4},'{5}','{6}','{7}',@updatatime,{8})",
                    product.CategoryId, SqlText(product.Type), SqlText(product.State), isShowText,
                    product.ClickNum, SqlText(product.Price), SqlText(product.Minorder),
                    updateFlagText, product.BrandId);
            try
            {
                // Errors are printed and rethrown, so the method returns only when ExecuteCommand
                // succeeds, with whatever value it gives.
                result = DBHelper.ExecuteCommand(sqlStr, new SqlParameter("@updatatime", product.UpdataTime));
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
        ///     添加产品信息
        /// </summary>
        /// <param name="categoryId">分类</param>
        /// <param name="type">产品型号</param>
        /// <param name="state">状态</param>
        /// <param name="isShow">是否显示</param>
        /// <param name="clickNum">点击量</param>
        /// <param name="price">价格</param>
        /// <param name="minOrder">最小订单量</param>
        /// <param name="updateFlag">更新标识</param>
        /// <param name="updataTime">更新时间</param>
        /// <param name="brandId">品牌ID</param>
        /// <returns>-1失败 其他添加成功</returns>
        public int AddProduct(int categoryId, string type, string state, bool isShow, int clickNum, string price,
                              string minOrder, bool updateFlag, DateTime updataTime, int brandId)
        {
            int result;
            string isShowText = isShow ? "1" : "0";
            string updateFlagText = updateFlag ? "1" : "0";
            // Same insert as the Product overload, except that brandId is placed inside quotes
            // here.
            string sqlStr =
                String.Format(
                    "insert into product(categoryid,type,state,isshow,clicknum,price,minorder,update_flag,updatatime,brandid)values({0},'{1}','{2}','{3}',{4},'{5}','{6}','{7}',@updatatime,'{8}')",
                    categoryId, SqlText(type), SqlText(state), isShowText, clickNum, SqlText(price), SqlText(minOrder),
                    updateFlagText, brandId);
            try
            {
                result = DBHelper.ExecuteCommand(sqlStr, new SqlParameter("@updatatime", updataTime));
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
        ///     修改产品信息
        /// </summary>
        /// <param name="product">要修改的产品</param>
        /// <returns>-1失败 其他成功</returns>
        public int ModifyProduct(Product product)
        {
            int result;
            string isShowText = product.IsShow ? "1" : "0";
            string updateFlagText = product.UpdateFlag ? "1" : "0";
            // Every column is overwritten from product and the row is matched on product.Id; the
            // update time is bound as @updatatime, as in AddProduct.
            string sqlStr =
                String.Format(
                    "update  product set categoryid={0},type='{1}',state='{2}',isshow='{3}',clicknum={4},price='{5}',minorder='{6}',update_flag='{7}',updatatime=@updatatime,brandid={8} where ID={9}",
                    product.CategoryId, SqlText(product.Type), SqlText(product.State),
                    isShowText, product.ClickNum, SqlText(product.Price),
                    SqlText(product.Minorder), updateFlagText,
                    product.BrandId, product.Id);
            try
            {
                result = DBHelper.ExecuteCommand(sqlStr, new SqlParameter("@updatatime", product.UpdataTime));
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
        ///     修改产品信息
        /// </summary>
        /// <param name="categoryId">分类</param>
        /// <param name="type">产品型号</param>
        /// <param name="state">状态</param>
        /// <param name="isShow">是否显示</param>
        /// <param name="clickNum">点击量</param>
        /// <param name="price">价格</param>
        /// <param name="minOrder">最小订单量</param>
        /// <param name="updateFlag">更新标识</param>
        /// <param name="updataTime">更新时间</param>
        /// <param name="id">产品编号</param>
        /// <param name="brandId">品牌ID</param>
        /// <returns>-1失败 其他成功</returns>
        public int ModifyProduct(int categoryId, string type, string state, bool isShow, int clickNum, string price,
                                 string minOrder, bool updateFlag, DateTime updataTime, int id, int brandId)
        {
            int result;
            string isShowText = isShow ? "1" : "0";
            string updateFlagText = updateFlag ? "1" : "0";
            // Same update as the Product overload; brandId comes before id in the argument list so
            // that it fills {8} and id fills {9}.
            string sqlStr =
                String.Format(
                    "update  product set categoryid={0},type='{1}',state='{2}',isshow='{3}',clicknum={4},price='{5}',minorder='{6}',update_flag='{7}',updatatime=@updatatime,brandid={8} where ID={9}",
                    categoryId, SqlText(type), SqlText(state), isShowText, clickNum, SqlText(price), SqlText(minOrder),
                    updateFlagText, brandId, id);
            try
            {
                result = DBHelper.ExecuteCommand(sqlStr, new SqlParameter("@updatatime", updataTime));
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
        ///     删除产品信息
        /// </summary>
        /// <param name="id">产品编号</param>
        /// <returns>-1失败 其他成功</returns>
        public int DeleteProduct(int id)
        {
            int result;
            // id is an int formatted straight into the text, e.g. 42 gives "delete  product  where
            // ID=42".
            string sqlStr = String.Format("delete  product  where ID={0}", id);
            try
            {
                result = DBHelper.ExecuteCommand(sqlStr);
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
        ///     根据查询条件返回产品列表
        /// </summary>
        /// <param name="strWhere">查询条件（sql命令，也就是要where后面的部分）</param>
        /// <returns>产品列表</returns>
        public IList<Product> GetProductByWhere(string strWhere)
        {
            string sqlStr = "select * from product";
            // A null or empty condition selects the whole table with no ordering; otherwise
            // strWhere is appended as given after " where ".
            if (strWhere != null && strWhere != "")
                sqlStr += " where " + strWhere;
            try
            {
                // Any failure, including one rethrown by GetProductBySql, becomes null, so callers
                // must handle null as well as an empty list.
                return GetProductBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        ///     获取所有产品
        /// </summary>
        /// <returns>产品列表</returns>
        public IList<Product> GetAllProduct()
        {
            // Newest rows come first, by descending ID.
            string sqlStr = "select * from product order by ID Desc";
            try
            {
                return GetProductBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        ///     获取产品
        /// </summary>
        /// <returns>产品</returns>
        public Product GetProductById(string id)
        {
            // SqlIds turns a non-numeric id such as "abc" into NULL, giving ID=NULL, which matches
            // no row.
            string sqlStr = "select * from product where ID=" + SqlIds(id);
            try
            {
                // An empty result makes [0] throw ArgumentOutOfRangeException, which the catch
                // turns into null, so "not found" and "failed" both return null.
                return GetProductBySql(sqlStr)[0];
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        ///     根据条件获取产品列表
        /// </summary>
        /// <param name="categoryId">获取产品的分类ID，0不限</param>
        /// <param name="featured">是否推荐,-1不限</param>
        /// <param name="newProduct">是否是新产品，-1不限</param>
        /// <param name="isShow">是否显示到前台，-1不限</param>
        /// <param name="order">排序方式</param>
        /// <param name="orderType">排序类型</param>
        /// <returns>产品列表</returns>
        public IList<Product> GetProductByCondition(string categoryId, string featured, string newProduct,
                                                    string isShow, string order, string orderType)
        {
            // The constant "where 1=1" lets each optional filter below begin with " and "
            // regardless of which filters came before.
            string sqlStr = "select * from product where 1=1";
            // Only the exact string "0" skips the category filter; any other value goes through
            // SqlIds.
            if (categoryId != "0")
            {
                sqlStr += " and categoryid=" + SqlIds(categoryId);
            }
            // Featured and new are flags inside the comma-separated state text, '2' for featured
            // and '1' for new; charindex returns 0 when the flag is absent. Both "-1" and "0" mean
            // no filter.
            if (featured != "-1" && featured != "0")
            {
                sqlStr += " and charindex('2',state)>0";
            }
            if (newProduct != "-1" && newProduct != "0")
            {
                sqlStr += " and charindex('1',state)>0";
            }
            if (isShow != "-1" && isShow != "0")
            {
                // e.g. isShow "1" adds " and isshow=1"; a non-numeric value becomes isshow=NULL
                // and matches nothing.
                sqlStr += " and isshow=" + SqlIds(isShow);
            }
            if (order != "")
            {
                if (order == "model")
                {
                    sqlStr += " order by type";
                }
                else if (order == "viewed")
                {
                    sqlStr += " order by clicknum";
                }
                // For model or viewed, orderType "up" or "down" picks the direction and any other
                // value adds none, so SQL Server sorts ascending; e.g. viewed with down gives
                // "order by clicknum desc". Unknown order names fall back to ID desc.
                if (order == "model" || order == "viewed")
                {
                    if (orderType == "up")
                    {
                        sqlStr += " asc";
                    }
                    else if (orderType == "down")
                    {
                        sqlStr += " desc";
                    }
                }
                else
                {
                    sqlStr += " order by ID desc";
                }
            }
            else
            {
                sqlStr += " order by ID desc";
            }
            try
            {
                return GetProductBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        ///     删除所有选中的
        /// </summary>
        /// <param name="ids">选中id，以逗号分隔</param>
        /// <returns>-1失败 其他成功</returns>
        public int DeleteAll(string ids)
        {
            // ids "4, 9" passes SqlIds unchanged, giving in (4, 9); an empty or non-numeric string
            // becomes in (NULL) and deletes nothing.
            string sqlStr = "delete from product where [ID] in (" + SqlIds(ids) + ")";
            try
            {
                return DBHelper.ExecuteCommand(sqlStr);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        ///     修改更新标识
        /// </summary>
        /// <param name="ids">选中的ID</param>
        /// <param name="flag">true 更新为1 false 为0</param>
        /// <returns>-1失败 其他成功</returns>
        public int ModifyUpdateFlag(string ids, bool flag)
        {
            // Only the listed rows change, unlike ModifyProductUpdateFlag, which clears the flag
            // on every row.
            string sqlStr = "update product set update_flag="
                            + (flag ? "1" : "0")
                            + " where [ID] in("
                            + SqlIds(ids)
                            + ")";
            try
            {
                return DBHelper.ExecuteCommand(sqlStr);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        ///     修改加精信息
        /// </summary>
        /// <param name="ids">选中的Id列表，以，分割</param>
        /// <param name="isfeatured">是否加精，加精：featured、不加：nullfeatured</param>
        /// <returns>-1失败 其他成功</returns>
        public int ModifyState(string ids, string isfeatured)
        {
            string sqlStr = "";
            // Any value other than "featured", including null, removes the featured flag.
            if (isfeatured == "featured")
            {
                // The charindex guard skips rows already featured so ',2' is never appended twice;
                // e.g. state '1' becomes '1,2', and an empty state becomes ',2'.
                sqlStr = "update product set state=state + ',2' where [ID]  in (" + SqlIds(ids) +
                         ") and charindex('2',state)<=0";
            }
            else
            {
                // Removal deletes every '2' and then every comma: '1,2' becomes '1,' and then '1';
                // ',2' becomes ''.
                sqlStr = "update product set state=replace(replace(state,'2',''),',','') where [ID] in (" + SqlIds(ids) +
                         ") and charindex('2',state)>0";
            }
            try
            {
                return DBHelper.ExecuteCommand(sqlStr);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        ///     修改是否新产品信息
        /// </summary>
        /// <param name="ids">选中的Id列表，以，分割</param>
        /// <param name="isnew">是否是新产品,new:是 其他:不是</param>
        /// <returns>-1失败 其他成功</returns>
        public int ModifyIsNew(string ids, string isnew)
        {
            string sqlStr = "";
            // Mirrors ModifyState for the new flag: state '2' becomes '2,1' when marked new, and
            // removal turns '2,1' into '2,' and then '2'.
            if (isnew == "new")
            {
                sqlStr = "update product set state=(state+',1') where [ID] in (" + SqlIds(ids) +
                         ") and charindex('1',state)<=0";
            }
            else
            {
                sqlStr = "update product set state=replace(replace(state,'1',''),',','') where [ID] in (" + SqlIds(ids) +
                         ") and charindex('1',state)>0";
            }
            try
            {
                return DBHelper.ExecuteCommand(sqlStr);
            }
            catch (Exception)
            {
                return -1;
            }
        }


        /// <summary>
        ///     修改是否显示信息
        /// </summary>
        /// <param name="ids">选中的Id列表，以，分割</param>
        /// <param name="isshow">是否显示 show为1，noshow为0</param>
        /// <returns>-1失败 其他成功</returns>
        public int ModifyIsShow(string ids, string isshow)
        {
            string sqlStr = "";
            // Any value other than "show", including null, hides the listed rows.
            if (isshow == "show")
            {
                sqlStr = "update product set isshow=1 where [ID] in (" + SqlIds(ids) + ")";
            }
            else
            {
                sqlStr = "update product set isshow=0 where [ID] in (" + SqlIds(ids) + ")";
            }
            try
            {
                return DBHelper.ExecuteCommand(sqlStr);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        ///     取得最大ID
        /// </summary>
        /// <returns>最大ID，-1代表失败</returns>
        public int GetMaxId()
        {
            string sqlStr = "select max([ID]) from product";
            try
            {
                // max over an empty table yields SQL NULL; if GetScalar passes it back as DBNull,
                // Convert.ToInt32 throws and -1 is returned, while a null reference would convert
                // to 0.
                return Convert.ToInt32(DBHelper.GetScalar(sqlStr));
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        ///     根据ID查询是否显示
        /// </summary>
        /// <param name="ids">选中的Id列表，以，分割</param>
        /// <returns>产品列表</returns>
        public IList<Product> GetProductIsShowById(string ids)
        {
            // Rows with isshow=0 are left out even when their ID is listed.
            string sqlStr = "select * from product where isshow=1 and [ID] in (" + SqlIds(ids) + ")";
            try
            {
                return GetProductBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        ///     修改点击量
        /// </summary>
        /// <param name="id">产品ID</param>
        /// <returns>-1失败 其他成功</returns>
        public int ModifyClicknum(string id)
        {
            // The increment happens inside the UPDATE itself, so the current count is never read
            // into C# first.
            string sqlStr = "update product set clicknum=(clicknum+1) where [ID]=" + SqlIds(id);
            try
            {
                return DBHelper.ExecuteCommand(sqlStr);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        ///     修改产品更新标识
        /// </summary>
        /// <returns>-1失败 其他成功</returns>
        public int ModifyProductUpdateFlag()
        {
            // No WHERE clause: update_flag is set to 0 on every row of product.
            string sqlStr = "update product set update_flag=0";
            try
            {
                return DBHelper.ExecuteCommand(sqlStr);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        ///     根据条件查询产品
        /// </summary>
        /// <param name="type">类型1最热产品，2新产品</param>
        /// <param name="categoryId">产品分类ID，0则不限</param>
        /// <param name="brandId">品牌ID，空则不限</param>
        /// <param name="order">排序类型，type：型号，‘’发布时间 clicknum：点击率</param>
        /// <param name="orderValue">排序方式 asc 升叙，desc降序</param>
        /// <param name="count">查询条数</param>
        /// <returns>产品列表</returns>
        public IList<Product> GetProductIds(string type, string categoryId, string brandId, string order,
                                            string orderValue, int count)
        {
            // count 0 means no TOP clause; e.g. count 5 gives "select  top 5 * from product where
            // 1=1".
            string topCount = "";
            if (count != 0)
            {
                topCount = " top " + count;
            }
            string sqlStr = "select " + topCount + " * from product where 1=1";
            // Both "" and "0" mean any category; a null categoryId passes this test and SqlIds
            // turns it into categoryid=NULL, matching nothing.
            if (categoryId != "" && categoryId != "0")
            {
                sqlStr += " and categoryid=" + SqlIds(categoryId);
            }
            // type "1" keeps featured rows (state holds '2') and "2" keeps new rows (state holds
            // '1'); other values add no state filter.
            if (type == "1")
            {
                sqlStr += " and charindex('2',state)>0";
            }
            if (type == "2")
            {
                sqlStr += " and charindex('1',state)>0";
            }
            // Only shown products are returned here, whereas GetProductByCondition treats isShow
            // as optional.
            sqlStr += " and isshow=1";
            if (brandId != "" && brandId != "0")
            {
                sqlStr += " and brandid=" + SqlIds(brandId);
            }
            if (order != "")
            {
                if (order == "type")
                {
                    sqlStr += " order by type";
                }
                else if (order == "clicknum")
                {
                    sqlStr += " order by clicknum";
                }
                // orderValue goes through SqlOrder, so "DESC " becomes "DESC" and anything else
                // adds no direction, leaving the sort ascending.
                if (order == "clicknum" || order == "type")
                {
                    sqlStr += " " + SqlOrder(orderValue);
                }
                else
                {
                    sqlStr += " order by ID desc";
                }
            }
            else
            {
                sqlStr += " order by ID desc";
            }
            try
            {
                return GetProductBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Doubles each apostrophe so the value can sit inside a '...' literal, e.g. O'Neil becomes
        /// O''Neil; null stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Passes a value through only if it consists wholly of digits, whitespace, commas and
        /// hyphens, such as "3, 7" or "-1"; otherwise, and for null or "", returns the text NULL.
        /// </summary>
        private static string SqlIds(string value)
        {
            return value != null && Regex.IsMatch(value, @"^[\d\s,\-]+$") ? value : "NULL";
        }

        private static string SqlOrder(string value)
        {
            // Null becomes empty before trimming; only asc or desc in any letter case survive,
            // returned trimmed with their original casing.
            string direction = (value ?? "").Trim();
            return direction.Equals("asc", StringComparison.OrdinalIgnoreCase) ||
                   direction.Equals("desc", StringComparison.OrdinalIgnoreCase)
                       ? direction
                       : "";
        }
    }
}
