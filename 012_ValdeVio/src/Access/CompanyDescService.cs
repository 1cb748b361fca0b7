using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio.Access
{
    /// <summary>
    /// 公司信息多语言表
    /// </summary>
    public class CompanyDescService : ICompanyDescService
    {
        #region 查询

        /// <summary>
        /// 根据SQL语句获取公司描述列表
        /// </summary>
        /// <param name="sqlStr">SQL语句</param>
        /// <param name="paras">参数，按占位符顺序</param>
        /// <returns></returns>
        public IList<CompanyDesc> GetCompanyDescBySql(string sqlStr, params OleDbParameter[] paras)
        {
            IList<CompanyDesc> list = new List<CompanyDesc>();
            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    CompanyDesc companyDesc = new CompanyDesc();
                    try { companyDesc.Id = Convert.ToInt32(dr["ID"]); }
                    catch { }
                    try { companyDesc.CompanyId = Convert.ToInt32(dr["companyid"]); }
                    catch { }
                    try { companyDesc.LanguageId = Convert.ToInt32(dr["languageid"]); }
                    catch { }
                    try { companyDesc.Name = Convert.ToString(dr["name"]); }
                    catch { }
                    try { companyDesc.Type = Convert.ToString(dr["type"]); }
                    catch { }
                    try { companyDesc.Products = Convert.ToString(dr["products"]); }
                    catch { }
                    try { companyDesc.Peoples = Convert.ToString(dr["peoples"]); }
                    catch { }
                    try { companyDesc.Brand = Convert.ToString(dr["brand"]); }
                    catch { }
                    try { companyDesc.Certificate = Convert.ToString(dr["certificate"]); }
                    catch { }
                    try { companyDesc.AnnualSales = Convert.ToString(dr["annualsales"]); }
                    catch { }
                    try { companyDesc.Marketplace = Convert.ToString(dr["marketplace"]); }
                    catch { }
                    try { companyDesc.ExportScale = Convert.ToString(dr["exportscale"]); }
                    catch { }
                    try { companyDesc.MillAddress = Convert.ToString(dr["milladdress"]); }
                    catch { }
                    try { companyDesc.MillSize = Convert.ToString(dr["millsize"]); }
                    catch { }
                    try { companyDesc.Summary = Convert.ToString(dr["summary"]); }
                    catch { }
                    try { companyDesc.Introduce = Convert.ToString(dr["introduce"]); }
                    catch { }
                    try { companyDesc.Logo = Convert.ToString(dr["logo"]); }
                    catch { }
                    try { companyDesc.Address = Convert.ToString(dr["address"]); }
                    catch { }
                    try { companyDesc.WebSite = Convert.ToString(dr["website"]); }
                    catch { }
                    try { companyDesc.UpdataTime = Convert.ToDateTime(dr["updatatime"]); }
                    catch { }

                    list.Add(companyDesc);
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据语言ID和公司ID获取公司描述
        /// </summary>
        /// <param name="languageId">语言ID</param>
        /// <param name="companyId">公司ID</param>
        /// <returns></returns>
        public CompanyDesc GetCompanyDescByLanguageIdAndCompanyId(string languageId, string companyId)
        {
            try
            {
                string sqlStr = "select * from [company_desc] where [languageid]=@languageid and [companyid]=@companyid";
                return GetCompanyDescBySql(sqlStr, new OleDbParameter("@languageid", int.Parse(languageId)), new OleDbParameter("@companyid", int.Parse(companyId)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取名称或简介为空的公司（只有 CompanyId）
        /// </summary>
        /// <returns></returns>
        public IList<CompanyDesc> GetCompanyDescWithoutSeo()
        {
            return GetCompanyDescBySql("select [companyid] from [company_desc] where [name] is null or [name]='' or [summary] is null or [summary] like '' group by [companyid]");
        }

        /// <summary>
        /// 根据语言ID获取公司描述
        /// </summary>
        /// <param name="languageId">语言ID</param>
        /// <returns></returns>
        public CompanyDesc GetCompanyByLanguageId(string languageId)
        {
            try
            {
                return GetCompanyDescBySql("select * from [company_desc] where [languageid]=@languageid", new OleDbParameter("@languageid", int.Parse(languageId)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 添加 修改 删除

        /// <summary>
        /// 添加公司描述，返回受影响的行数
        /// </summary>
        /// <param name="companyDesc">公司描述</param>
        /// <returns></returns>
        public int AddCompanyDesc(CompanyDesc companyDesc)
        {
            string sqlStr = "insert into [company_desc]([companyid],[languageid],[name],[type],[products],[peoples],[brand],[certificate],[annualsales],[marketplace],[exportscale],[milladdress],[millsize],[summary],[introduce],[logo],[address],[website],[updatatime])"
                + "values(@companyid,@languageid,@name,@type,@products,@peoples,@brand,@certificate,@annualsales,@marketplace,@exportscale,@milladdress,@millsize,@summary,@introduce,@logo,@address,@website,@updatatime)";
            return Execute(sqlStr, Parameters(companyDesc, false));
        }

        /// <summary>
        /// 修改公司描述，返回受影响的行数
        /// </summary>
        /// <param name="companyDesc">公司描述</param>
        /// <returns></returns>
        public int ModifyCompanyDesc(CompanyDesc companyDesc)
        {
            string sqlStr = "update [company_desc] set [companyid]=@companyid,[languageid]=@languageid,[name]=@name,[type]=@type,[products]=@products,[peoples]=@peoples,[brand]=@brand,[certificate]=@certificate,[annualsales]=@annualsales,[marketplace]=@marketplace,"
                + "[exportscale]=@exportscale,[milladdress]=@milladdress,[millsize]=@millsize,[summary]=@summary,[introduce]=@introduce,[logo]=@logo,[address]=@address,[website]=@website,[updatatime]=@updatatime where [ID]=@ID";
            return Execute(sqlStr, Parameters(companyDesc, true));
        }

        /// <summary>
        /// 删除公司描述，返回受影响的行数
        /// </summary>
        /// <param name="id">公司描述ID</param>
        /// <returns></returns>
        public int DeleteCompanyDesc(int id)
        {
            return Execute("delete from [company_desc] where [ID]=@ID", new OleDbParameter("@ID", id));
        }
        #endregion

        private static int Execute(string sqlStr, params OleDbParameter[] paras)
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
        /// 公司描述各字段的参数，按SQL中占位符的顺序；withId 时最后加上 @ID
        /// </summary>
        private static OleDbParameter[] Parameters(CompanyDesc companyDesc, bool withId)
        {
            List<OleDbParameter> paras = new List<OleDbParameter>();
            paras.Add(new OleDbParameter("@companyid", companyDesc.CompanyId));
            paras.Add(new OleDbParameter("@languageid", companyDesc.LanguageId));
            paras.Add(new OleDbParameter("@name", companyDesc.Name));
            paras.Add(new OleDbParameter("@type", companyDesc.Type));
            paras.Add(new OleDbParameter("@products", companyDesc.Products));
            paras.Add(new OleDbParameter("@peoples", companyDesc.Peoples));
            paras.Add(new OleDbParameter("@brand", companyDesc.Brand));
            paras.Add(new OleDbParameter("@certificate", companyDesc.Certificate));
            paras.Add(new OleDbParameter("@annualsales", companyDesc.AnnualSales));
            paras.Add(new OleDbParameter("@marketplace", companyDesc.Marketplace));
            paras.Add(new OleDbParameter("@exportscale", companyDesc.ExportScale));
            paras.Add(new OleDbParameter("@milladdress", companyDesc.MillAddress));
            paras.Add(new OleDbParameter("@millsize", companyDesc.MillSize));
            paras.Add(new OleDbParameter("@summary", companyDesc.Summary));
            paras.Add(new OleDbParameter("@introduce", companyDesc.Introduce));
            paras.Add(new OleDbParameter("@logo", companyDesc.Logo));
            paras.Add(new OleDbParameter("@address", companyDesc.Address));
            paras.Add(new OleDbParameter("@website", companyDesc.WebSite));
            paras.Add(new OleDbParameter("@updatatime", companyDesc.UpdataTime));
            if (withId)
                paras.Add(new OleDbParameter("@ID", companyDesc.Id));
            return paras.ToArray();
        }
    }
}
