/*
 * Reads and writes rows of the product_desc table in SQL Server, one ProductDesc per row. Every
 * query runs through GetProductDescBySql, which loads a DataTable from DBHelper.GetDataSet and
 * copies it column by column. The other lookups wrap that call and return null when it throws, or
 * 0 in the case of the max order number. Writes go through Execute, which calls
 * DBHelper.ExecuteCommand and reports any exception as -1. Single IDs are bound as Int parameters
 * by IdPara, while comma-separated ID lists and sort options are pasted into the SQL text only
 * after SqlIds, IsColumnName and SqlOrder check their shape, and paged queries are built by
 * PageSql.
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
    /// 产品描述多语言表（SQL Server）
    /// </summary>
    public class ProductDescService : IProductDescService
    {
        #region 查询

        /// <summary>
        /// 根据SQL语句获取产品描述
        /// </summary>
        /// <param name="sqlStr">查询语句</param>
        /// <param name="paras">参数</param>
        /// <returns>产品描述列表</returns>
        public IList<ProductDesc> GetProductDescBySql(string sqlStr, params SqlParameter[] paras)
        {
            IList<ProductDesc> list = new List<ProductDesc>();
            try
            {
                // The whole result set is loaded before mapping begins. A bad query or connection
                // error goes to the outer catch, which logs the message and rethrows, so each
                // caller decides what to return.
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    ProductDesc productDesc = new ProductDesc();
                    // Each column is read in its own try. A column the query did not select, or a
                    // NULL in an int or date column, then leaves only that property at its default
                    // and the row is still added. GetProductDescWithoutSeo relies on this because
                    // it selects only productid.
                    try { productDesc.Id = Convert.ToInt32(dr["ID"]); }
                    catch { }
                    try { productDesc.ProductId = Convert.ToInt32(dr["productid"]); }
                    catch { }
                    try { productDesc.LanguageId = Convert.ToInt32(dr["languageid"]); }
                    catch { }
                    try { productDesc.Name = Convert.ToString(dr["name"]); }
                    catch { }
                    try { productDesc.Summary = Convert.ToString(dr["summary"]); }
                    catch { }
                    try { productDesc.Description = Convert.ToString(dr["description"]); }
                    catch { }
                    try { productDesc.OrderNumber = Convert.ToInt32(dr["ordernumber"]); }
                    catch { }
                    try { productDesc.TitleMark = Convert.ToString(dr["titlemark"]); }
                    catch { }
                    try { productDesc.KeywordsMark = Convert.ToString(dr["keywordsmark"]); }
                    catch { }
                    try { productDesc.DescriptionMark = Convert.ToString(dr["descriptionmark"]); }
                    catch { }
                    try { productDesc.Pagename = Convert.ToString(dr["pagename"]); }
                    catch { }
                    try { productDesc.FilePath = Convert.ToString(dr["filepath"]); }
                    catch { }
                    try { productDesc.UpdataTime = Convert.ToDateTime(dr["updatatime"]); }
                    catch { }
                    list.Add(productDesc);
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
        /// 根据语言ID读取产品描述信息
        /// </summary>
        /// <param name="languageId">语言ID</param>
        /// <returns></returns>
        public IList<ProductDesc> GetProductDescByLanguageId(string languageId)
        {
            try
            {
                // A non-numeric languageId becomes a NULL parameter that matches nothing, so the
                // caller gets an empty list. Null comes back only when the query itself throws.
                return GetProductDescBySql("select * from product_desc where languageid=@languageid order by productid desc", IdPara("@languageid", languageId));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 分页读取产品描述，currentPage 从 1 开始，其他同 GetProductDescByWhere
        /// </summary>
        public IList<ProductDesc> GetProductDescByPage(string languageId, int pageRow, int currentPage, string name, string productIds, string order, string orderType)
        {
            // pageRow 0 means no paging in GetProductDescByCondition, so a caller needs a positive
            // row count to get a single page.
            return GetProductDescByCondition(languageId, name, productIds, order, orderType, pageRow, currentPage);
        }

        /// <summary>
        /// 根据条件读取产品描述
        /// </summary>
        /// <param name="languageId">语言ID</param>
        /// <param name="name">名称包含的文字，空则不限</param>
        /// <param name="productIds">产品ID列表，以逗号分隔，空则没有结果</param>
        /// <param name="order">排序 model：型号，viewed：点击量，其他按产品ID倒序</param>
        /// <param name="orderType">up 升序，down 降序</param>
        /// <returns></returns>
        public IList<ProductDesc> GetProductDescByWhere(string languageId, string name, string productIds, string order, string orderType)
        {
            // Runs the same query as the paged version with pageRow and currentPage set to 0,
            // which PageSql treats as returning every matching row.
            return GetProductDescByCondition(languageId, name, productIds, order, orderType, 0, 0);
        }

        /// <summary>
        /// 根据语言ID、产品ID读取产品描述信息
        /// </summary>
        public ProductDesc GetProductDescByLanguageIdAndProductId(string languageId, string productId)
        {
            try
            {
                // Indexing [0] on an empty result throws, and the catch turns that into null, so
                // both no match and a database error give null. With several matching rows, the
                // first one the server returns is used, since no order by is given.
                return GetProductDescBySql("select * from product_desc where languageid=@languageid and productid=@productid",
                                           IdPara("@languageid", languageId), IdPara("@productid", productId))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获得最大排序数，没有记录时为0
        /// </summary>
        public int GetMaxOrderNumber()
        {
            try
            {
                // max() over an empty table yields SQL NULL, which arrives as DBNull.Value. That
                // value, a null scalar and any error all map to 0, so an empty table and a failure
                // look the same.
                object obj = DBHelper.GetScalar("select max(ordernumber) from product_desc");
                return obj == null || obj == DBNull.Value ? 0 : Convert.ToInt32(obj);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取SEO描述为空的产品（只有 ProductId）
        /// </summary>
        public IList<ProductDesc> GetProductDescWithoutSeo()
        {
            try
            {
                // Only productid is selected, and group by removes duplicates, so each returned
                // object has just ProductId set. A product appears if any of its language rows has
                // a NULL or empty title, keywords or description mark.
                return GetProductDescBySql("select productid from product_desc where titlemark is null or keywordsmark is null or descriptionmark is null or titlemark='' or keywordsmark='' or descriptionmark='' group by productid");
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据静态页名称查询
        /// </summary>
        public IList<ProductDesc> GetProductDescByPagename(string pagename)
        {
            try
            {
                // The page name is compared for equality as NVarChar. Several rows, such as one
                // per language, can share a name, so a list is returned.
                return GetProductDescBySql("select * from product_desc where pagename=@pagename", Para("@pagename", SqlDbType.NVarChar, pagename));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 搜索提示：名称包含 words 的产品描述
        /// </summary>
        public IList<ProductDesc> GetProductDescByWords(string languageid, string words)
        {
            try
            {
                // The search text is wrapped in % on both sides for a contains match; for example,
                // "lamp" becomes "%lamp%". The language filter uses IdPara, so a non-numeric
                // languageid returns an empty list.
                return GetProductDescBySql("select * from product_desc where languageid=@languageid and [name] like @name",
                                           IdPara("@languageid", languageid), Para("@name", SqlDbType.NVarChar, "%" + words + "%"));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据产品ID列表取前 count 条描述（count 为 0 取全部）
        /// </summary>
        /// <param name="strWhere">产品ID列表，以逗号分隔</param>
        /// <param name="order">排序字段</param>
        /// <param name="order_value">asc 或 desc</param>
        /// <param name="languageId">语言ID</param>
        /// <param name="count">条数</param>
        public IList<ProductDesc> GetProductDescByIdsAndLanguageId(string strWhere, string order, string order_value, string languageId, int count)
        {
            // A count above 0 adds TOP count to the select, and rowPage 0 turns paging off. For
            // example, count 5 returns at most the first 5 rows in the chosen order.
            return GetProductDescByIds(strWhere, order, order_value, languageId, count, 0, 0);
        }

        /// <summary>
        /// 根据产品ID列表分页取描述，currentPage 从 1 开始
        /// </summary>
        public IList<ProductDesc> GetProductDescByIdsAndLanguageId(string strWhere, string order, string order_value, string languageId, int currentPage, int rowPage)
        {
            // count is passed as 0 and a positive rowPage selects paged mode. The overloads differ
            // only in argument count, so five arguments reach the count version and six reach this
            // one.
            return GetProductDescByIds(strWhere, order, order_value, languageId, 0, rowPage, currentPage);
        }

        #endregion

        #region 添加、修改

        /// <summary>
        /// 添加产品描述，返回受影响的行数
        /// </summary>
        public int AddProductDesc(ProductDesc productDesc)
        {
            // Id is not passed, because the insert leaves the ID column for the database to fill.
            return AddProductDesc(productDesc.ProductId, productDesc.LanguageId, productDesc.Name, productDesc.Summary, productDesc.Description, productDesc.OrderNumber, productDesc.TitleMark, productDesc.KeywordsMark, productDesc.DescriptionMark, productDesc.Pagename, productDesc.UpdataTime, productDesc.FilePath);
        }

        /// <summary>
        /// 添加产品描述，返回受影响的行数，-1 失败
        /// </summary>
        public int AddProductDesc(int productId, int languageId, string name, string summary, string description, int orderNumber, string titleMark, string keywordsMark, string descriptionMark, string pagename, DateTime updataTime, string filePath)
        {
            string sqlStr = "insert into product_desc(productid,languageid,[name],summary,description,ordernumber,titlemark,keywordsmark,descriptionmark,pagename,updatatime,filepath)values(@productid,@languageid,@name,@summary,@description,@ordernumber,@titlemark,@keywordsmark,@descriptionmark,@pagename,@updatatime,@filepath)";
            // Execute turns any exception into -1, so callers test for a negative result instead
            // of catching.
            return Execute(sqlStr, Fields(productId, languageId, name, summary, description, orderNumber, titleMark, keywordsMark, descriptionMark, pagename, updataTime, filePath));
        }

        /// <summary>
        /// 修改产品描述，返回受影响的行数
        /// </summary>
        public int ModifyProductDesc(ProductDesc productDesc)
        {
            // Every column is overwritten from the object. A ProductDesc built without first
            // reading the row replaces stored values with defaults, such as OrderNumber 0.
            return ModifyProductDesc(productDesc.ProductId, productDesc.LanguageId, productDesc.Name, productDesc.Summary, productDesc.Description, productDesc.OrderNumber, productDesc.TitleMark, productDesc.KeywordsMark, productDesc.DescriptionMark, productDesc.Pagename, productDesc.UpdataTime, productDesc.FilePath, productDesc.Id);
        }

        /// <summary>
        /// 修改产品描述（按 id），返回受影响的行数，-1 失败
        /// </summary>
        public int ModifyProductDesc(int productId, int languageId, string name, string summary, string description, int orderNumber, string titleMark, string keywordsMark, string descriptionMark, string pagename, DateTime updataTime, string filePath, int id)
        {
            string sqlStr = "update product_desc set productid=@productid,languageid=@languageid,[name]=@name,summary=@summary,description=@description,ordernumber=@ordernumber,titlemark=@titlemark,keywordsmark=@keywordsmark,descriptionmark=@descriptionmark,pagename=@pagename,updatatime=@updatatime,filepath=@filepath where ID=@ID";
            // The update reuses the insert's twelve field parameters and adds @ID for the where
            // clause.
            List<SqlParameter> paras = new List<SqlParameter>(Fields(productId, languageId, name, summary, description, orderNumber, titleMark, keywordsMark, descriptionMark, pagename, updataTime, filePath));
            paras.Add(Para("@ID", SqlDbType.Int, id));
            return Execute(sqlStr, paras.ToArray());
        }

        #endregion

        #region 删除

        /// <summary>
        /// 删除产品描述
        /// </summary>
        public int DeleteProductDesc(int id)
        {
            // Returns whatever DBHelper.ExecuteCommand reports, and -1 on error.
            return Execute("delete from product_desc where ID=@ID", Para("@ID", SqlDbType.Int, id));
        }

        /// <summary>
        /// 根据产品ID删除产品描述
        /// </summary>
        public int DeleteProductDescByProductId(string productId)
        {
            // Removes every language row of the product. A non-numeric productId binds NULL and
            // deletes nothing.
            return Execute("delete from product_desc where productid=@productid", IdPara("@productid", productId));
        }

        /// <summary>
        /// 删除选中产品的描述
        /// </summary>
        /// <param name="productIds">产品ID列表，以逗号分隔</param>
        public int DeleteProductDescAll(string productIds)
        {
            // The ID list goes into the SQL text only after SqlIds checks its characters. Anything
            // else becomes NULL, and "in (NULL)" deletes no rows.
            return Execute("delete from product_desc where productid in (" + SqlIds(productIds) + ")");
        }

        #endregion

        /// <summary>
        /// 按语言、名称和产品ID列表查询，排序同 ProductService.GetProductByCondition（型号、点击量取自产品表，名称、排序号取自描述表），pageRow 为 0 时不分页
        /// </summary>
        private IList<ProductDesc> GetProductDescByCondition(string languageId, string name, string productIds, string order, string orderType, int pageRow, int currentPage)
        {
            // An empty ID list returns an empty list at once, so no condition on products means no
            // rows rather than all rows.
            if (string.IsNullOrEmpty(productIds))
            {
                return new List<ProductDesc>();
            }
            // The join to product supplies type and clicknum for sorting, and description rows
            // without a matching product are dropped. The where clause must stay last in
            // fromWhere, because PageSql appends " and ..." to it.
            string fromWhere = " from product_desc d inner join product p on d.productid=p.ID where d.languageid=@languageid and d.productid in (" + SqlIds(productIds) + ")";
            List<SqlParameter> paras = new List<SqlParameter>();
            paras.Add(IdPara("@languageid", languageId));
            // The name filter is optional. It is bound as a parameter and wrapped in % for a
            // contains match.
            if (!string.IsNullOrEmpty(name))
            {
                fromWhere += " and d.name like @name";
                paras.Add(Para("@name", SqlDbType.NVarChar, "%" + name + "%"));
            }
            // Only four order keys map to columns: model to p.type, viewed to p.clicknum, name to
            // d.name and sort_order to d.ordernumber. Any other value gives "" and falls back to
            // product ID descending.
            string column = order == "model" ? "p.type" : order == "viewed" ? "p.clicknum" : order == "name" ? "d.name" : order == "sort_order" ? "d.ordernumber" : "";
            // orderType up gives asc and down gives desc; anything else gives no keyword, so SQL
            // Server sorts ascending. d.productid desc is always added as a secondary key. For
            // example, order "viewed" with orderType "down" gives "order by p.clicknum
            // desc,d.productid desc".
            string orderBy = column != ""
                                 ? " order by " + column + (orderType == "up" ? " asc" : orderType == "down" ? " desc" : "") + ",d.productid desc"
                                 : " order by d.productid desc";
            try
            {
                // Selecting d.* keeps the columns to the description table that
                // GetProductDescBySql maps. d.ID is the key PageSql uses to skip earlier pages.
                return GetProductDescBySql(PageSql("d.*", "d.ID", fromWhere, orderBy, pageRow, currentPage), paras.ToArray());
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 按产品ID列表和语言查询，count 大于 0 时取前 count 条，rowPage 大于 0 时取第 currentPage 页
        /// </summary>
        private IList<ProductDesc> GetProductDescByIds(string productIds, string order, string orderValue, string languageId, int count, int rowPage, int currentPage)
        {
            // Unlike GetProductDescByCondition, there is no early return for an empty list. An
            // empty or malformed productIds becomes "in (NULL)" and yields an empty list.
            string fromWhere = " from product_desc where languageid=@languageid and productid in (" + SqlIds(productIds) + ")";
            // order is wrapped in brackets as a column only if it is one run of word characters;
            // otherwise rows sort by ID descending. SqlOrder can return "", which leaves that
            // column in the default direction, and ID desc follows as a secondary key.
            string orderBy = IsColumnName(order) ? " order by [" + order + "] " + SqlOrder(orderValue) + ",ID desc" : " order by ID desc";
            try
            {
                // The TOP prefix is placed inside the column list that PageSql puts after select,
                // so count 3 gives "select top 3 *". In paged mode count is 0, the prefix is
                // empty, and PageSql adds its own top.
                return GetProductDescBySql(PageSql((count > 0 ? "top " + count + " " : "") + "*", "ID", fromWhere, orderBy, rowPage, currentPage), IdPara("@languageid", languageId));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 分页语句：取 fromWhere 的第 currentPage 页（从 1 开始，跳过前面各页的 ID），pageRow 为 0 时取全部
        /// </summary>
        private static string PageSql(string columns, string idColumn, string fromWhere, string orderBy, int pageRow, int currentPage)
        {
            // A page size of zero or below returns the whole filtered, ordered result.
            if (pageRow <= 0)
            {
                return "select " + columns + fromWhere + orderBy;
            }
            // Takes pageRow rows whose ID is not among the first (currentPage-1)*pageRow IDs in
            // the same order. For example, pageRow 10 and currentPage 3 skip the top 20 IDs and
            // return rows 21–30. currentPage 0 or below counts as 1, giving "top 0" in the
            // subquery and therefore the first page.
            return "select top " + pageRow + " " + columns + fromWhere + " and " + idColumn + " not in (select top " + (Math.Max(currentPage, 1) - 1) * pageRow + " " + idColumn + fromWhere + orderBy + ")" + orderBy;
        }

        /// <summary>
        /// 执行命令，出错返回-1
        /// </summary>
        private static int Execute(string sqlStr, params SqlParameter[] paras)
        {
            try
            {
                // Returns DBHelper.ExecuteCommand's result unchanged. Exceptions are written to
                // the console and returned as -1.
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
        private static SqlParameter[] Fields(int productId, int languageId, string name, string summary, string description, int orderNumber, string titleMark, string keywordsMark, string descriptionMark, string pagename, DateTime updataTime, string filePath)
        {
            // Insert and update both use this array, so they write the same twelve columns with
            // the same SQL types. description is typed NText, while the other text fields use
            // NVarChar.
            return new[]
                {
                    Para("@productid", SqlDbType.Int, productId),
                    Para("@languageid", SqlDbType.Int, languageId),
                    Para("@name", SqlDbType.NVarChar, name),
                    Para("@summary", SqlDbType.NVarChar, summary),
                    Para("@description", SqlDbType.NText, description),
                    Para("@ordernumber", SqlDbType.Int, orderNumber),
                    Para("@titlemark", SqlDbType.NVarChar, titleMark),
                    Para("@keywordsmark", SqlDbType.NVarChar, keywordsMark),
                    Para("@descriptionmark", SqlDbType.NVarChar, descriptionMark),
                    Para("@pagename", SqlDbType.NVarChar, pagename),
                    Para("@updatatime", SqlDbType.DateTime, updataTime),
                    Para("@filepath", SqlDbType.NVarChar, filePath)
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
            // For example, "42" binds 42, while null, "" or "4a" bind DBNull.Value. "= NULL" is
            // never true in SQL, so such a lookup finds no rows and such a delete removes none.
            return Para(name, SqlDbType.Int, int.TryParse(id, out value) ? (object)value : DBNull.Value);
        }

        private static string SqlIds(string value)
        {
            // Only strings made entirely of digits, whitespace, commas and minus signs pass, for
            // example "3, 7,12". Null, empty or anything else becomes the literal NULL.
            return value != null && Regex.IsMatch(value, @"^[\d\s,\-]+$") ? value : "NULL";
        }

        private static string SqlOrder(string value)
        {
            // Null is treated as empty, and surrounding spaces are trimmed. Only asc or desc in
            // any letter case is kept, so " DESC " becomes "DESC"; anything else gives "" and the
            // default direction applies.
            string direction = (value ?? "").Trim();
            return direction.Equals("asc", StringComparison.OrdinalIgnoreCase) || direction.Equals("desc", StringComparison.OrdinalIgnoreCase) ? direction : "";
        }

        private static bool IsColumnName(string name)
        {
            // Accepts a single run of letters, digits or underscores. A value with spaces,
            // brackets or punctuation never reaches the order by text.
            return !string.IsNullOrEmpty(name) && Regex.IsMatch(name, @"^\w+$");
        }
    }
}
