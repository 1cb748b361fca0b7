/*
 * Maps the [friendlylink] table of links to FriendlyLink objects; each link has a language, name,
 * url, logo and sort number. All work runs over the DbProvider given by the subclass. Reads go
 * through GetFriendlyLinkBySql, which returns null on error, and list queries sort by ordernumber
 * then ID, both descending. Writes go through TryExecuteCommand with arguments from Parameters,
 * and the overloads that take separate values build the object with NewFriendlyLink first. The
 * batch delete is the one statement built as text, from a comma list that IdList rewrites as
 * integers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio
{
    /// <summary>
    /// 友情链接表（Access 与 SQL Server 的 SQL 相同，两边的 FriendlyLinkService 共用此实现，数据库由子类给出）
    /// </summary>
    public abstract class FriendlyLinkServiceBase : IFriendlyLinkService
    {
        /// <summary>
        /// Chosen by the subclass and fixed for the object's life.
        /// </summary>
        private readonly DbProvider db;

        internal FriendlyLinkServiceBase(DbProvider db)
        {
            this.db = db;
        }

        #region 查询

        /// <summary>
        /// 根据SQL语句获取友情链接列表
        /// </summary>
        /// <param name="sqlStr">SQL语句</param>
        /// <param name="paras">参数，按占位符顺序</param>
        /// <returns></returns>
        public IList<FriendlyLink> GetFriendlyLinkBySql(string sqlStr, params DbParameter[] paras)
        {
            IList<FriendlyLink> list = new List<FriendlyLink>();
            try
            {
                DataTable dt = db.GetDataSet(sqlStr, 0, 0, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    FriendlyLink friendlyLink = new FriendlyLink();
                    // Each column is read on its own: a missing column or a DBNull number or date
                    // keeps the default, and DBNull text becomes "".
                    try { friendlyLink.Id = Convert.ToInt32(dr["ID"]); }
                    catch { }
                    try { friendlyLink.LanguageId = Convert.ToInt32(dr["languageid"]); }
                    catch { }
                    try { friendlyLink.Name = Convert.ToString(dr["name"]); }
                    catch { }
                    try { friendlyLink.Url = Convert.ToString(dr["url"]); }
                    catch { }
                    try { friendlyLink.Logo = Convert.ToString(dr["logo"]); }
                    catch { }
                    try { friendlyLink.OrderNumber = Convert.ToInt32(dr["ordernumber"]); }
                    catch { }
                    try { friendlyLink.UpdataTime = Convert.ToDateTime(dr["updatatime"]); }
                    catch { }

                    list.Add(friendlyLink);
                }
                return list;
            }
            catch (Exception)
            {
                // Errors give null, not an empty list.
                return null;
            }
        }

        /// <summary>
        /// 获取所有友情链接，排序号大的在前
        /// </summary>
        /// <returns></returns>
        public IList<FriendlyLink> GetAllFriendlyLink()
        {
            // Ties on ordernumber put the larger ID first. For example, links (ID 4, order 2), (ID
            // 9, order 2) and (ID 1, order 5) come back as 1, 9, 4.
            return GetFriendlyLinkBySql("select * from [friendlylink] order by [ordernumber] desc,[ID] desc");
        }

        /// <summary>
        /// 根据ID获取友情链接
        /// </summary>
        /// <param name="id">友情链接ID</param>
        /// <returns></returns>
        public FriendlyLink GetFriendlyLinkById(string id)
        {
            try
            {
                // Bad id text, no match and errors all return null through the catch.
                return GetFriendlyLinkBySql("select * from [friendlylink] where [ID]=@ID", db.Parameter("@ID", int.Parse(id)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取最大的排序号，没有链接时为0
        /// </summary>
        /// <returns></returns>
        public int GetMaxOrderNumber()
        {
            try
            {
                object obj = db.GetScalar("select max([ordernumber]) from [friendlylink]");
                // max over an empty table yields SQL NULL, and the check maps it to 0 whether it
                // arrives as null or DBNull. With ordernumbers 3 and 7 the result is 7.
                return obj == null || obj is DBNull ? 0 : Convert.ToInt32(obj);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 根据语言ID获取友情链接，排序号大的在前
        /// </summary>
        /// <param name="languageId">语言ID</param>
        /// <returns></returns>
        public IList<FriendlyLink> GetFriendlyLinkByLanguageId(string languageId)
        {
            try
            {
                string sqlStr = "select * from [friendlylink] where [languageid]=@languageid order by [ordernumber] desc,[ID] desc";
                // int.Parse is inside the try, so non-numeric language text returns null rather
                // than throwing.
                return GetFriendlyLinkBySql(sqlStr, db.Parameter("@languageid", int.Parse(languageId)));
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 添加 修改 删除

        /// <summary>
        /// 添加友情链接，返回受影响的行数
        /// </summary>
        /// <param name="friendlyLink">友情链接</param>
        /// <returns></returns>
        public int AddFriendlyLink(FriendlyLink friendlyLink)
        {
            string sqlStr = "insert into [friendlylink]([languageid],[name],[url],[logo],[ordernumber],[updatatime])values(@languageid,@name,@url,@logo,@ordernumber,@updatatime)";
            return db.TryExecuteCommand(sqlStr, Parameters(friendlyLink, false));
        }

        /// <summary>
        /// 添加友情链接，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int AddFriendlyLink(int languageId, string name, string url, string logo, int orderNumber, DateTime updataTime)
        {
            // The id argument 0 is never written, because Parameters(friendlyLink, false) leaves
            // out @ID.
            return AddFriendlyLink(NewFriendlyLink(languageId, name, url, logo, orderNumber, updataTime, 0));
        }

        /// <summary>
        /// 修改友情链接，返回受影响的行数
        /// </summary>
        /// <param name="friendlyLink">友情链接</param>
        /// <returns></returns>
        public int ModifyFriendlyLink(FriendlyLink friendlyLink)
        {
            string sqlStr = "update [friendlylink] set [languageid]=@languageid,[name]=@name,[url]=@url,[logo]=@logo,[ordernumber]=@ordernumber,[updatatime]=@updatatime where [ID]=@ID";
            // friendlyLink.Id picks the row, and every other column is overwritten from the
            // object.
            return db.TryExecuteCommand(sqlStr, Parameters(friendlyLink, true));
        }

        /// <summary>
        /// 修改友情链接，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int ModifyFriendlyLink(int languageId, string name, string url, string logo, int orderNumber, DateTime updataTime, int id)
        {
            return ModifyFriendlyLink(NewFriendlyLink(languageId, name, url, logo, orderNumber, updataTime, id));
        }

        /// <summary>
        /// 删除友情链接，返回受影响的行数
        /// </summary>
        /// <param name="id">友情链接ID</param>
        /// <returns></returns>
        public int DeleteFriendlyLink(int id)
        {
            return db.TryExecuteCommand("delete from [friendlylink] where [ID]=@ID", db.Parameter("@ID", id));
        }

        /// <summary>
        /// 批量删除友情链接，返回受影响的行数
        /// </summary>
        /// <param name="ids">以逗号分隔的ID，如 1,2,3</param>
        /// <returns></returns>
        public int DeleteFriendlyLink(string ids)
        {
            try
            {
                // The ID list is joined into the SQL text rather than passed as parameters. IdList
                // has already parsed every item as an int, so only integer text and commas reach
                // the statement.
                return db.TryExecuteCommand("delete from [friendlylink] where [ID] in (" + IdList(ids) + ")");
            }
            catch (Exception)
            {
                // IdList throws for null, empty or non-numeric input (e.g. "1,,2" or "1,a"), and
                // this catch turns that into -1 before any SQL runs.
                return -1;
            }
        }
        #endregion

        /// <summary>
        /// 友情链接各字段的参数，按SQL中占位符的顺序；withId 时最后加上 @ID
        /// </summary>
        private DbParameter[] Parameters(FriendlyLink friendlyLink, bool withId)
        {
            // The order follows the placeholders in the insert and update text, ending with @ID to
            // match the update's where clause.
            List<DbParameter> paras = new List<DbParameter>();
            paras.Add(db.Parameter("@languageid", friendlyLink.LanguageId));
            paras.Add(db.Parameter("@name", friendlyLink.Name));
            paras.Add(db.Parameter("@url", friendlyLink.Url));
            paras.Add(db.Parameter("@logo", friendlyLink.Logo));
            paras.Add(db.Parameter("@ordernumber", friendlyLink.OrderNumber));
            paras.Add(db.Parameter("@updatatime", friendlyLink.UpdataTime));
            if (withId)
                paras.Add(db.Parameter("@ID", friendlyLink.Id));
            return paras.ToArray();
        }

        private static FriendlyLink NewFriendlyLink(int languageId, string name, string url, string logo, int orderNumber, DateTime updataTime, int id)
        {
            FriendlyLink friendlyLink = new FriendlyLink();
            friendlyLink.LanguageId = languageId;
            friendlyLink.Name = name;
            friendlyLink.Url = url;
            friendlyLink.Logo = logo;
            friendlyLink.OrderNumber = orderNumber;
            friendlyLink.UpdataTime = updataTime;
            friendlyLink.Id = id;
            return friendlyLink;
        }

        /// <summary>
        /// Splits on commas, trims each item, parses it with int.Parse and joins the results, so "
        /// 1, 02 ,3" becomes "1,2,3". Any item that is blank, non-numeric or outside the int range
        /// throws, and that fails the whole list.
        /// </summary>
        private static string IdList(string ids)
        {
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = int.Parse(parts[i].Trim()).ToString();
            }
            return string.Join(",", parts);
        }
    }
}
