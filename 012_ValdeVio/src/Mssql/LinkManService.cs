using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio.Mssql
{
    /// <summary>
    /// 联系人表
    /// </summary>
    public class LinkManService : ILinkManService
    {
        #region 查询

        /// <summary>
        /// 根据SQL语句获取联系人列表
        /// </summary>
        /// <param name="sqlStr">SQL语句</param>
        /// <param name="paras">参数，按占位符顺序</param>
        /// <returns></returns>
        public IList<LinkMan> GetLinkManBySql(string sqlStr, params SqlParameter[] paras)
        {
            IList<LinkMan> list = new List<LinkMan>();
            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    LinkMan linkMan = new LinkMan();
                    try { linkMan.Id = Convert.ToInt32(dr["ID"]); }
                    catch { }
                    try { linkMan.LanguageId = Convert.ToInt32(dr["languageid"]); }
                    catch { }
                    try { linkMan.Name = Convert.ToString(dr["name"]); }
                    catch { }
                    try { linkMan.Company = Convert.ToString(dr["company"]); }
                    catch { }
                    try { linkMan.Department = Convert.ToString(dr["department"]); }
                    catch { }
                    try { linkMan.Address = Convert.ToString(dr["address"]); }
                    catch { }
                    try { linkMan.PostCode = Convert.ToString(dr["postcode"]); }
                    catch { }
                    try { linkMan.Phone = Convert.ToString(dr["phone"]); }
                    catch { }
                    try { linkMan.Fox = Convert.ToString(dr["fox"]); }
                    catch { }
                    try { linkMan.Email = Convert.ToString(dr["email"]); }
                    catch { }
                    try { linkMan.QQ = Convert.ToString(dr["QQ"]); }
                    catch { }
                    try { linkMan.WangWang = Convert.ToString(dr["wangwang"]); }
                    catch { }
                    try { linkMan.MSN = Convert.ToString(dr["MSN"]); }
                    catch { }
                    try { linkMan.Skype = Convert.ToString(dr["skype"]); }
                    catch { }
                    try { linkMan.Yahoo = Convert.ToString(dr["yahoo"]); }
                    catch { }
                    try { linkMan.AutoTransPond = Convert.ToBoolean(dr["autotranspond"]); }
                    catch { }
                    try { linkMan.OrderNumber = Convert.ToInt32(dr["ordernumber"]); }
                    catch { }
                    try { linkMan.AddTime = Convert.ToDateTime(dr["addtime"]); }
                    catch { }
                    try { linkMan.UpdataTime = Convert.ToDateTime(dr["updatatime"]); }
                    catch { }

                    list.Add(linkMan);
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取所有联系人，排序号大的在前
        /// </summary>
        /// <returns></returns>
        public IList<LinkMan> GetAllLinkMan()
        {
            return GetLinkManBySql("select * from [linkman] order by [ordernumber] desc,[ID] desc");
        }

        /// <summary>
        /// 根据ID获取联系人
        /// </summary>
        /// <param name="id">联系人ID</param>
        /// <returns></returns>
        public LinkMan GetLinkManById(string id)
        {
            try
            {
                return GetLinkManBySql("select * from [linkman] where [ID]=@ID", new SqlParameter("@ID", int.Parse(id)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取最大的排序号，没有联系人时为0
        /// </summary>
        /// <returns></returns>
        public int GetMaxOrderNumber()
        {
            try
            {
                object obj = DBHelper.GetScalar("select max([ordernumber]) from [linkman]");
                return obj == null || obj is DBNull ? 0 : Convert.ToInt32(obj);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取该语言排在最前的联系人
        /// </summary>
        /// <param name="languageId">语言ID</param>
        /// <returns></returns>
        public LinkMan GetTopLinkMan(string languageId)
        {
            try
            {
                string sqlStr = "select top 1 * from [linkman] where [languageid]=@languageid order by [ordernumber] desc,[ID] desc";
                return GetLinkManBySql(sqlStr, new SqlParameter("@languageid", int.Parse(languageId)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据语言ID获取联系人，排序号大的在前
        /// </summary>
        /// <param name="languageId">语言ID</param>
        /// <returns></returns>
        public IList<LinkMan> GetLinkManByLanguageid(string languageId)
        {
            try
            {
                string sqlStr = "select * from [linkman] where [languageid]=@languageid order by [ordernumber] desc,[ID] desc";
                return GetLinkManBySql(sqlStr, new SqlParameter("@languageid", int.Parse(languageId)));
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 添加 修改 删除

        /// <summary>
        /// 添加联系人，返回受影响的行数
        /// </summary>
        /// <param name="linkMan">联系人</param>
        /// <returns></returns>
        public int AddLinkMan(LinkMan linkMan)
        {
            string sqlStr = "insert into [linkman]([languageid],[name],[company],[department],[address],[postcode],[phone],[fox],[email],[QQ],[wangwang],[MSN],[skype],[yahoo],[autotranspond],[ordernumber],[addtime],[updatatime])"
                + "values(@languageid,@name,@company,@department,@address,@postcode,@phone,@fox,@email,@QQ,@wangwang,@MSN,@skype,@yahoo,@autotranspond,@ordernumber,@addtime,@updatatime)";
            return Execute(sqlStr, Parameters(linkMan, false));
        }

        /// <summary>
        /// 修改联系人，返回受影响的行数
        /// </summary>
        /// <param name="linkMan">联系人</param>
        /// <returns></returns>
        public int ModifyLinkMan(LinkMan linkMan)
        {
            string sqlStr = "update [linkman] set [languageid]=@languageid,[name]=@name,[company]=@company,[department]=@department,[address]=@address,[postcode]=@postcode,[phone]=@phone,[fox]=@fox,[email]=@email,"
                + "[QQ]=@QQ,[wangwang]=@wangwang,[MSN]=@MSN,[skype]=@skype,[yahoo]=@yahoo,[autotranspond]=@autotranspond,[ordernumber]=@ordernumber,[addtime]=@addtime,[updatatime]=@updatatime where [ID]=@ID";
            return Execute(sqlStr, Parameters(linkMan, true));
        }

        /// <summary>
        /// 删除联系人，返回受影响的行数
        /// </summary>
        /// <param name="id">联系人ID</param>
        /// <returns></returns>
        public int DeleteLinkMan(int id)
        {
            return Execute("delete from [linkman] where [ID]=@ID", new SqlParameter("@ID", id));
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
        /// 联系人各字段的参数，按SQL中占位符的顺序；withId 时最后加上 @ID
        /// </summary>
        private static SqlParameter[] Parameters(LinkMan linkMan, bool withId)
        {
            List<SqlParameter> paras = new List<SqlParameter>();
            paras.Add(new SqlParameter("@languageid", linkMan.LanguageId));
            paras.Add(new SqlParameter("@name", linkMan.Name));
            paras.Add(new SqlParameter("@company", linkMan.Company));
            paras.Add(new SqlParameter("@department", linkMan.Department));
            paras.Add(new SqlParameter("@address", linkMan.Address));
            paras.Add(new SqlParameter("@postcode", linkMan.PostCode));
            paras.Add(new SqlParameter("@phone", linkMan.Phone));
            paras.Add(new SqlParameter("@fox", linkMan.Fox));
            paras.Add(new SqlParameter("@email", linkMan.Email));
            paras.Add(new SqlParameter("@QQ", linkMan.QQ));
            paras.Add(new SqlParameter("@wangwang", linkMan.WangWang));
            paras.Add(new SqlParameter("@MSN", linkMan.MSN));
            paras.Add(new SqlParameter("@skype", linkMan.Skype));
            paras.Add(new SqlParameter("@yahoo", linkMan.Yahoo));
            paras.Add(new SqlParameter("@autotranspond", linkMan.AutoTransPond));
            paras.Add(new SqlParameter("@ordernumber", linkMan.OrderNumber));
            paras.Add(new SqlParameter("@addtime", linkMan.AddTime));
            paras.Add(new SqlParameter("@updatatime", linkMan.UpdataTime));
            if (withId)
                paras.Add(new SqlParameter("@ID", linkMan.Id));
            return paras.ToArray();
        }
    }
}
