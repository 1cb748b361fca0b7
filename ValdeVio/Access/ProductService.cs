/*
 * Manages product rows in the Access [product] table through DBHelper. Queries build SQL text,
 * bind single IDs through IdValue, and let GetProductBySql map each row to a Product, leaving
 * unreadable columns at their defaults. The state column is a comma-separated flag string that the
 * filters search with InStr and that AddStateFlag and RemoveStateFlag edit. ID lists from the
 * pages pass through SqlIds before they go into an in (...) clause. Insert and update share Fields
 * for their parameters. Reads return null on error, single-row writes print and rethrow, and
 * Execute-based updates return -1.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using Jaldenia_IDAL;
using Jaldenia_Models;

#endregion

namespace ValdeVio.Access
{
    /// <summary>
    /// 产品表（Access）。state 为逗号分隔的标识：1 新产品，2 推荐产品
    /// </summary>
    public class ProductService : IProductService
    {
        #region 查询

        /// <summary>
        ///     根据SQL查询返回产品列表
        /// </summary>
        /// <param name="sqlStr">查询语句</param>
        /// <returns>产品列表</returns>
        public IList<Product> GetProductBySql(string sqlStr)
        {
            // Called with only a string, this overload is chosen, and the empty array runs the
            // query with no parameters.
            return GetProductBySql(sqlStr, new OleDbParameter[0]);
        }

        /// <summary>
        ///     根据带参数的SQL查询返回产品列表（参数按占位符顺序）
        /// </summary>
        /// <param name="sqlStr">查询语句</param>
        /// <param name="paras">参数</param>
        /// <returns>产品列表</returns>
        public IList<Product> GetProductBySql(string sqlStr, params OleDbParameter[] paras)
        {
            IList<Product> list = new List<Product>();
            try
            {
                // A query error goes to the outer catch, while a failing column read only leaves
                // that property at its default, for example 0 for a DBNull click count.
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    Product product = new Product();
                    try { product.CategoryId = Convert.ToInt32(dr["categoryid"]); }
                    catch { }
                    try { product.ClickNum = Convert.ToInt32(dr["clicknum"]); }
                    catch { }
                    try { product.Id = Convert.ToInt32(dr["ID"]); }
                    catch { }
                    try { product.IsShow = Convert.ToBoolean(dr["isshow"]); }
                    catch { }
                    try { product.Minorder = dr["minorder"].ToString(); }
                    catch { }
                    try { product.Price = dr["price"].ToString(); }
                    catch { }
                    // State is kept as the raw flag text, such as ",2" or "1,2"; DBNull gives "".
                    try { product.State = dr["state"].ToString(); }
                    catch { }
                    try { product.Type = dr["type"].ToString(); }
                    catch { }
                    try { product.UpdataTime = Convert.ToDateTime(dr["updatatime"]); }
                    catch { }
                    try { product.UpdateFlag = Convert.ToBoolean(dr["update_flag"]); }
                    catch { }
                    try { product.BrandId = Convert.ToInt32(dr["brandid"]); }
                    catch { }
                    list.Add(product);
                }
                return list;
            }
            catch (Exception e)
            {
                // The message is printed and the exception thrown again; the other query methods
                // in this class catch it and return null.
                Console.WriteLine(e.Message);
                throw e;
            }
        }

        /// <summary>
        ///     根据查询条件返回产品列表
        /// </summary>
        /// <param name="strWhere">查询条件（sql命令，也就是要where后面的部分）</param>
        /// <returns>产品列表</returns>
        public IList<Product> GetProductByWhere(string strWhere)
        {
            string sqlStr = "select * from [product]";
            // The condition is appended as raw SQL text, and no order by is added here.
            if (strWhere != null && strWhere != "")
                sqlStr += " where " + strWhere;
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
        ///     获取所有产品
        /// </summary>
        /// <returns>产品列表</returns>
        public IList<Product> GetAllProduct()
        {
            try
            {
                // Newest first by ID; a failure returns null rather than an empty list.
                return GetProductBySql("select * from [product] order by [ID] desc");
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
            try
            {
                // A non-numeric id binds NULL, which equals no row, so [0] throws on the empty
                // list and the catch returns null, the same as for a missing ID.
                return GetProductBySql("select * from [product] where [ID]=@ID", new OleDbParameter("@ID", IdValue(id)))[0];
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
        /// <param name="order">排序方式 model：型号，viewed：点击量，其他按ID倒序</param>
        /// <param name="orderType">排序类型 up 升序，down 降序</param>
        /// <returns>产品列表</returns>
        public IList<Product> GetProductByCondition(string categoryId, string featured, string newProduct,
                                                    string isShow, string order, string orderType)
        {
            // "1=1" lets each optional filter below start with " and".
            string sqlStr = "select * from [product] where 1=1";
            List<OleDbParameter> paras = new List<OleDbParameter>();
            // Only "0" means no category filter; any other text, including "", is bound through
            // IdValue, and a non-numeric value then matches nothing.
            if (categoryId != "0")
            {
                sqlStr += " and [categoryid]=@categoryid";
                paras.Add(new OleDbParameter("@categoryid", IdValue(categoryId)));
            }
            // Both "-1" and "0" skip the filter, so this can only ask for products that have the
            // flag, never for products without it.
            if (featured != "-1" && featured != "0")
            {
                // InStr is a substring test, so state "1,2" passes both this check for '2' and the
                // new-product check for '1'.
                sqlStr += " and InStr([state],'2')>0";
            }
            if (newProduct != "-1" && newProduct != "0")
            {
                sqlStr += " and InStr([state],'1')>0";
            }
            // isShow likewise only narrows to shown products; "0" does not select hidden ones.
            if (isShow != "-1" && isShow != "0")
            {
                sqlStr += " and [isshow]=True";
            }
            // Only "model" and "viewed" sort by a column; anything else, including null, falls
            // back to newest ID first.
            string column = order == "model" ? "[type]" : order == "viewed" ? "[clicknum]" : "";
            if (column != "")
            {
                // An orderType other than "up" or "down" adds no direction, so the database's
                // default ascending order applies; the column always comes from the fixed choice
                // above, never from the argument text.
                sqlStr += " order by " + column + (orderType == "up" ? " asc" : orderType == "down" ? " desc" : "");
            }
            else
            {
                sqlStr += " order by [ID] desc";
            }
            try
            {
                return GetProductBySql(sqlStr, paras.ToArray());
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        ///     根据ID查询显示的产品
        /// </summary>
        /// <param name="ids">选中的Id列表，以，分割</param>
        /// <returns>产品列表</returns>
        public IList<Product> GetProductIsShowById(string ids)
        {
            try
            {
                return GetProductBySql("select * from [product] where [isshow]=True and [ID] in (" + SqlIds(ids) + ")");
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        ///     根据条件查询显示的产品
        /// </summary>
        /// <param name="type">类型 1推荐产品，2新产品，其他不限</param>
        /// <param name="categoryId">产品分类ID，0或空则不限</param>
        /// <param name="brandId">品牌ID，0或空则不限</param>
        /// <param name="order">排序类型，type：型号，clicknum：点击率，其他按ID倒序</param>
        /// <param name="orderValue">排序方式 asc 升序，desc 降序</param>
        /// <param name="count">查询条数，0不限</param>
        /// <returns>产品列表</returns>
        public IList<Product> GetProductIds(string type, string categoryId, string brandId, string order,
                                            string orderValue, int count)
        {
            // count is an int, so the top clause holds only a number; for example count 5 gives
            // "select top 5 * from [product] where [isshow]=True", and 0 adds no limit.
            string sqlStr = "select " + (count != 0 ? "top " + count + " " : "") + "* from [product] where [isshow]=True";
            List<OleDbParameter> paras = new List<OleDbParameter>();
            // Here both "" and "0" mean no category, unlike GetProductByCondition, where only "0"
            // does.
            if (categoryId != "" && categoryId != "0")
            {
                sqlStr += " and [categoryid]=@categoryid";
                paras.Add(new OleDbParameter("@categoryid", IdValue(categoryId)));
            }
            // The numbering is crossed: type "1" (recommended) tests state flag '2', and type "2"
            // (new) tests flag '1'.
            if (type == "1")
            {
                sqlStr += " and InStr([state],'2')>0";
            }
            if (type == "2")
            {
                sqlStr += " and InStr([state],'1')>0";
            }
            // Same rule for brand: "" or "0" skips the filter, and any other value is bound
            // through IdValue.
            if (brandId != "" && brandId != "0")
            {
                sqlStr += " and [brandid]=@brandid";
                paras.Add(new OleDbParameter("@brandid", IdValue(brandId)));
            }
            // order is checked against two fixed column names before it goes into the text, and
            // SqlOrder keeps only asc or desc, so no other argument text reaches the order by.
            if (order == "type" || order == "clicknum")
            {
                // Jet 的 top 会带出并列的行，所以再按 ID 排，条数与 SQL Server 一致
                sqlStr += " order by [" + order + "] " + SqlOrder(orderValue) + ",[ID] desc";
            }
            else
            {
                sqlStr += " order by [ID] desc";
            }
            try
            {
                return GetProductBySql(sqlStr, paras.ToArray());
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        ///     取得最大ID
        /// </summary>
        /// <returns>最大ID，-1代表失败</returns>
        public int GetMaxId()
        {
            try
            {
                // A failed conversion, as on a DBNull result, ends in -1.
                return Convert.ToInt32(DBHelper.GetScalar("select max([ID]) from [product]"));
            }
            catch (Exception)
            {
                return -1;
            }
        }

        #endregion

        #region 添加、修改、删除

        /// <summary>
        ///     添加产品信息
        /// </summary>
        /// <param name="product">要添加的产品</param>
        /// <returns>-1失败 其他添加成功</returns>
        public int AddProduct(Product product)
        {
            // Forwards the fields in the order the field-based overload expects; Id is not passed,
            // since the insert does not name the ID column.
            return AddProduct(product.CategoryId, product.Type, product.State, product.IsShow, product.ClickNum,
                              product.Price, product.Minorder, product.UpdateFlag, product.UpdataTime, product.BrandId);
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
            string sqlStr = "insert into [product]([categoryid],[type],[state],[isshow],[clicknum],[price],[minorder],[update_flag],[updatatime],[brandid])values(@categoryid,@type,@state,@isshow,@clicknum,@price,@minorder,@update_flag,@updatatime,@brandid)";
            try
            {
                // Fields gives the ten parameters in the insert's column order, which matters
                // because OleDb binds by position.
                result = DBHelper.ExecuteCommand(sqlStr, Fields(categoryId, type, state, isShow, clickNum, price, minOrder, updateFlag, updataTime, brandId));
            }
            catch (Exception e)
            {
                result = -1;
                Console.WriteLine(e.Message);
                // On failure the message is printed and the exception is rethrown to the caller.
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
            // Id goes after UpdataTime and before BrandId, matching the overload's parameter
            // order.
            return ModifyProduct(product.CategoryId, product.Type, product.State, product.IsShow, product.ClickNum,
                                 product.Price, product.Minorder, product.UpdateFlag, product.UpdataTime, product.Id,
                                 product.BrandId);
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
            string sqlStr = "update [product] set [categoryid]=@categoryid,[type]=@type,[state]=@state,[isshow]=@isshow,[clicknum]=@clicknum,[price]=@price,[minorder]=@minorder,[update_flag]=@update_flag,[updatatime]=@updatatime,[brandid]=@brandid where [ID]=@ID";
            // Fields is copied into a list so @ID can be appended; it has to go last because its
            // placeholder follows the set list.
            List<OleDbParameter> paras = new List<OleDbParameter>(Fields(categoryId, type, state, isShow, clickNum, price, minOrder, updateFlag, updataTime, brandId));
            paras.Add(new OleDbParameter("@ID", id));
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
        ///     删除产品信息
        /// </summary>
        /// <param name="id">产品编号</param>
        /// <returns>-1失败 其他成功</returns>
        public int DeleteProduct(int id)
        {
            int result;
            try
            {
                // An ID that does not exist deletes nothing and returns 0.
                result = DBHelper.ExecuteCommand("delete from [product] where [ID]=@ID", new OleDbParameter("@ID", id));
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
        ///     删除所有选中的
        /// </summary>
        /// <param name="ids">选中id，以逗号分隔</param>
        /// <returns>-1失败 其他成功</returns>
        public int DeleteAll(string ids)
        {
            // SqlIds turns any list that is not just digits, whitespace, commas and hyphens into
            // NULL, so no rows are deleted; for example "4,7,9" deletes up to three products.
            return Execute("delete from [product] where [ID] in (" + SqlIds(ids) + ")");
        }

        #endregion

        #region 状态、显示、点击量、更新标识

        /// <summary>
        ///     修改更新标识
        /// </summary>
        /// <param name="ids">选中的ID</param>
        /// <param name="flag">true 更新为True false 为False</param>
        /// <returns>-1失败 其他成功</returns>
        public int ModifyUpdateFlag(string ids, bool flag)
        {
            // The flag is written into the text as a literal True or False; with an invalid ID
            // list no rows change and the result is 0.
            return Execute("update [product] set [update_flag]=" + (flag ? "True" : "False") + " where [ID] in (" + SqlIds(ids) + ")");
        }

        /// <summary>
        ///     修改加精信息
        /// </summary>
        /// <param name="ids">选中的Id列表，以，分割</param>
        /// <param name="isfeatured">是否加精，加精：featured、不加：nullfeatured</param>
        /// <returns>-1失败 其他成功</returns>
        public int ModifyState(string ids, string isfeatured)
        {
            // Any value other than "featured" removes the recommended flag '2'.
            return isfeatured == "featured" ? AddStateFlag(ids, "2") : RemoveStateFlag(ids, "2");
        }

        /// <summary>
        ///     修改是否新产品信息
        /// </summary>
        /// <param name="ids">选中的Id列表，以，分割</param>
        /// <param name="isnew">是否是新产品,new:是 其他:不是</param>
        /// <returns>-1失败 其他成功</returns>
        public int ModifyIsNew(string ids, string isnew)
        {
            // Any value other than "new" removes the new-product flag '1'.
            return isnew == "new" ? AddStateFlag(ids, "1") : RemoveStateFlag(ids, "1");
        }

        /// <summary>
        ///     修改是否显示信息
        /// </summary>
        /// <param name="ids">选中的Id列表，以，分割</param>
        /// <param name="isshow">是否显示 show为True，其他为False</param>
        /// <returns>-1失败 其他成功</returns>
        public int ModifyIsShow(string ids, string isshow)
        {
            // Only "show" sets True; every other value, including null, hides the selected
            // products.
            return Execute("update [product] set [isshow]=" + (isshow == "show" ? "True" : "False") + " where [ID] in (" + SqlIds(ids) + ")");
        }

        /// <summary>
        ///     修改点击量
        /// </summary>
        /// <param name="id">产品ID</param>
        /// <returns>-1失败 其他成功</returns>
        public int ModifyClicknum(string id)
        {
            // The increment happens inside the single update statement, so the count is never read
            // into the program; a non-numeric id binds NULL and changes nothing.
            return Execute("update [product] set [clicknum]=[clicknum]+1 where [ID]=@ID", new OleDbParameter("@ID", IdValue(id)));
        }

        /// <summary>
        ///     修改产品更新标识
        /// </summary>
        /// <returns>-1失败 其他成功</returns>
        public int ModifyProductUpdateFlag()
        {
            // Clears the update flag on every product; there is no ID filter.
            return Execute("update [product] set [update_flag]=False");
        }

        /// <summary>
        ///     给选中产品的 state 加上标识（已有的不变），如 "" 加 2 为 ",2"
        /// </summary>
        private static int AddStateFlag(string ids, string flag)
        {
            // & joins text in Jet SQL. The InStr test skips rows that already contain the flag, so
            // repeated calls do not add it twice; for example "1" becomes "1,2" and ",1" becomes
            // ",1,2".
            return Execute("update [product] set [state]=[state] & '," + flag + "' where [ID] in (" + SqlIds(ids) + ") and InStr([state],'" + flag + "')<=0");
        }

        /// <summary>
        ///     去掉选中产品 state 中的标识和逗号，如 "1,2" 去掉 2 为 "1"（同 SQL Server 的 replace；Jet 的 SQL 没有 Replace 函数，故逐行改）
        /// </summary>
        private static int RemoveStateFlag(string ids, string flag)
        {
            try
            {
                // Reads ID and state only for selected rows that still contain the flag; rows
                // without it are neither read nor counted.
                DataTable dt = DBHelper.GetDataSet("select [ID],[state] from [product] where [ID] in (" + SqlIds(ids) + ") and InStr([state],'" + flag + "')>0");
                int result = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    // Every occurrence of the flag digit is removed and then every comma, so the
                    // result never keeps a separator; for example ",1,2" without '1' becomes "2".
                    string state = dr["state"].ToString().Replace(flag, "").Replace(",", "");
                    // Each row gets its own command, and result adds up their affected counts.
                    result += DBHelper.ExecuteCommand("update [product] set [state]=@state where [ID]=@ID",
                                                      new OleDbParameter("@state", state),
                                                      new OleDbParameter("@ID", dr["ID"]));
                }
                return result;
            }
            catch (Exception)
            {
                // A failure partway through returns -1, and rows already rewritten keep their new
                // state.
                return -1;
            }
        }

        #endregion

        /// <summary>
        ///     执行命令，出错返回-1
        /// </summary>
        private static int Execute(string sqlStr, params OleDbParameter[] paras)
        {
            try
            {
                // The writes that use this helper report failure as -1 instead of throwing.
                return DBHelper.ExecuteCommand(sqlStr, paras);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        ///     添加、修改共用的字段参数（按 SQL 中占位符的顺序；时间取整秒，Jet 不收带毫秒的时间参数）
        /// </summary>
        private static OleDbParameter[] Fields(int categoryId, string type, string state, bool isShow, int clickNum,
                                            string price, string minOrder, bool updateFlag, DateTime updataTime,
                                            int brandId)
        {
            // Only @updatatime goes through DBHelper.Para; the other parameters are built directly
            // and so do not get its null-to-"" rule.
            return new[]
                {
                    new OleDbParameter("@categoryid", categoryId),
                    new OleDbParameter("@type", type),
                    new OleDbParameter("@state", state),
                    new OleDbParameter("@isshow", isShow),
                    new OleDbParameter("@clicknum", clickNum),
                    new OleDbParameter("@price", price),
                    new OleDbParameter("@minorder", minOrder),
                    new OleDbParameter("@update_flag", updateFlag),
                    DBHelper.Para("@updatatime", updataTime),
                    new OleDbParameter("@brandid", brandId)
                };
        }

        /// <summary>
        ///     单个ID的参数值，不是数字时为 NULL（查不到行）
        /// </summary>
        private static object IdValue(string id)
        {
            int value;
            // Example: "12" gives 12, while "12a" or null gives DBNull.Value, and an [ID]=NULL
            // test is never true, so no row matches.
            return int.TryParse(id, out value) ? (object)value : DBNull.Value;
        }

        /// <summary>
        /// Returns the list unchanged only when it holds nothing but digits, whitespace, commas and
        /// hyphens; null, empty or other text becomes NULL, and "in (NULL)" matches no row. For
        /// example "3, 8,15" passes and "3;8" becomes NULL.
        /// </summary>
        private static string SqlIds(string value)
        {
            return value != null && Regex.IsMatch(value, @"^[\d\s,\-]+$") ? value : "NULL";
        }

        private static string SqlOrder(string value)
        {
            // Trims and compares without case: "DESC " returns "DESC", and anything else,
            // including null, returns "", so the database's default ascending order applies.
            string v = (value ?? "").Trim();
            return v.Equals("asc", StringComparison.OrdinalIgnoreCase) ||
                   v.Equals("desc", StringComparison.OrdinalIgnoreCase)
                       ? v
                       : "";
        }
    }
}
