using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio.Mssql
{
    /// <summary>
    /// 友情链接表
    /// </summary>
    public class FriendlyLinkService : IFriendlyLinkService
    {
        #region 查询

        /// <summary>
        /// 根据SQL语句获取友情链接列表
        /// </summary>
        /// <param name="sqlStr">SQL语句</param>
        /// <param name="paras">参数，按占位符顺序</param>
        /// <returns></returns>
        public IList<FriendlyLink> GetFriendlyLinkBySql(string sqlStr, params SqlParameter[] paras)
        {
            IList<FriendlyLink> list = new List<FriendlyLink>();
            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    FriendlyLink friendlyLink = new FriendlyLink();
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
                return null;
            }
        }

        /// <summary>
        /// 获取所有友情链接，排序号大的在前
        /// </summary>
        /// <returns></returns>
        public IList<FriendlyLink> GetAllFriendlyLink()
        {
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
                return GetFriendlyLinkBySql("select * from [friendlylink] where [ID]=@ID", new SqlParameter("@ID", int.Parse(id)))[0];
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
                object obj = DBHelper.GetScalar("select max([ordernumber]) from [friendlylink]");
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
                return GetFriendlyLinkBySql(sqlStr, new SqlParameter("@languageid", int.Parse(languageId)));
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
            return Execute(sqlStr, Parameters(friendlyLink, false));
        }

        /// <summary>
        /// 添加友情链接，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int AddFriendlyLink(int languageId, string name, string url, string logo, int orderNumber, DateTime updataTime)
        {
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
            return Execute(sqlStr, Parameters(friendlyLink, true));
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
            return Execute("delete from [friendlylink] where [ID]=@ID", new SqlParameter("@ID", id));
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
                return Execute("delete from [friendlylink] where [ID] in (" + IdList(ids) + ")");
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion

        private static int Execute(string sqlStr, params SqlParameter[] paras)
        {
            try
            {
                return DBHelper.ExecuteCommand(sqlStr, paras);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 友情链接各字段的参数，按SQL中占位符的顺序；withId 时最后加上 @ID
        /// </summary>
        private static SqlParameter[] Parameters(FriendlyLink friendlyLink, bool withId)
        {
            List<SqlParameter> paras = new List<SqlParameter>();
            paras.Add(new SqlParameter("@languageid", friendlyLink.LanguageId));
            paras.Add(new SqlParameter("@name", friendlyLink.Name));
            paras.Add(new SqlParameter("@url", friendlyLink.Url));
            paras.Add(new SqlParameter("@logo", friendlyLink.Logo));
            paras.Add(new SqlParameter("@ordernumber", friendlyLink.OrderNumber));
            paras.Add(new SqlParameter("@updatatime", friendlyLink.UpdataTime));
            if (withId)
                paras.Add(new SqlParameter("@ID", friendlyLink.Id));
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

        private static string IdList(string ids)
        {
            // Each part must parse as an int, so a malformed list fails before any SQL runs.
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = int.Parse(parts[i].Trim()).ToString();
            }
            return string.Join(",", parts);
        }
    }
}
