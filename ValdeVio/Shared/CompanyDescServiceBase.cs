/*
 * Maps the [company_desc] table, one row per company and language, to CompanyDesc objects. The
 * DbProvider passed by the subclass constructor is kept for the object's life and used for every
 * query, parameter and command, so the same SQL runs against whichever database it wraps. Reads go
 * through GetCompanyDescBySql, which turns errors into null. Single-row lookups take element [0]
 * and turn no match, bad id text and errors into null. Writes build their parameter array with
 * Parameters and return the result of TryExecuteCommand.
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
    /// 公司信息多语言表（Access 与 SQL Server 的 SQL 相同，两边的 CompanyDescService 共用此实现，数据库由子类给出）
    /// </summary>
    public abstract class CompanyDescServiceBase : ICompanyDescService
    {
        /// <summary>
        /// Set once by the constructor and never replaced; it decides which database every method
        /// talks to.
        /// </summary>
        private readonly DbProvider db;

        /// <summary>
        /// Internal, so deriving classes must come from this assembly. Each one passes the provider
        /// for its database.
        /// </summary>
        internal CompanyDescServiceBase(DbProvider db)
        {
            this.db = db;
        }

        #region 查询

        /// <summary>
        /// 根据SQL语句获取公司描述列表
        /// </summary>
        /// <param name="sqlStr">SQL语句</param>
        /// <param name="paras">参数，按占位符顺序</param>
        /// <returns></returns>
        public IList<CompanyDesc> GetCompanyDescBySql(string sqlStr, params DbParameter[] paras)
        {
            IList<CompanyDesc> list = new List<CompanyDesc>();
            try
            {
                DataTable dt = db.GetDataSet(sqlStr, 0, 0, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    CompanyDesc companyDesc = new CompanyDesc();
                    // Each column is read separately. A column absent from the result leaves the
                    // property at its default; GetCompanyDescWithoutSeo hits this because it
                    // selects only companyid. A DBNull number or date also leaves the default,
                    // while Convert.ToString turns DBNull into "".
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
                // Any query error gives null rather than an empty list. In the lookups below, [0]
                // on that null throws and is caught, so they return null as well.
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
                // int.Parse runs before the query, so non-numeric or null id text throws here and
                // is caught below. No match gives an empty list, where [0] throws
                // ArgumentOutOfRangeException, which also ends as null.
                return GetCompanyDescBySql(sqlStr, db.Parameter("@languageid", int.Parse(languageId)), db.Parameter("@companyid", int.Parse(companyId)))[0];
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
            // Only companyid is selected, grouped so each company appears once even if several of
            // its language rows qualify. Every other property of the returned objects stays at its
            // default. A row qualifies when name is null or empty or summary is null or empty;
            // like '' has no wildcard, so it matches only the empty string. Returns null on error.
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
                // There is no order by and no company filter. When several rows share the
                // language, the result is whichever row the database returns first.
                return GetCompanyDescBySql("select * from [company_desc] where [languageid]=@languageid", db.Parameter("@languageid", int.Parse(languageId)))[0];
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
            // ID is left out so the database assigns it, and Parameters(companyDesc, false) leaves
            // out @ID to match.
            string sqlStr = "insert into [company_desc]([companyid],[languageid],[name],[type],[products],[peoples],[brand],[certificate],[annualsales],[marketplace],[exportscale],[milladdress],[millsize],[summary],[introduce],[logo],[address],[website],[updatatime])"
                + "values(@companyid,@languageid,@name,@type,@products,@peoples,@brand,@certificate,@annualsales,@marketplace,@exportscale,@milladdress,@millsize,@summary,@introduce,@logo,@address,@website,@updatatime)";
            return db.TryExecuteCommand(sqlStr, Parameters(companyDesc, false));
        }

        /// <summary>
        /// 修改公司描述，返回受影响的行数
        /// </summary>
        /// <param name="companyDesc">公司描述</param>
        /// <returns></returns>
        public int ModifyCompanyDesc(CompanyDesc companyDesc)
        {
            // Every column, including companyid and languageid, is rewritten from the object, so
            // it should carry all current values. companyDesc.Id selects the row through the
            // trailing @ID.
            string sqlStr = "update [company_desc] set [companyid]=@companyid,[languageid]=@languageid,[name]=@name,[type]=@type,[products]=@products,[peoples]=@peoples,[brand]=@brand,[certificate]=@certificate,[annualsales]=@annualsales,[marketplace]=@marketplace,"
                + "[exportscale]=@exportscale,[milladdress]=@milladdress,[millsize]=@millsize,[summary]=@summary,[introduce]=@introduce,[logo]=@logo,[address]=@address,[website]=@website,[updatatime]=@updatatime where [ID]=@ID";
            return db.TryExecuteCommand(sqlStr, Parameters(companyDesc, true));
        }

        /// <summary>
        /// 删除公司描述，返回受影响的行数
        /// </summary>
        /// <param name="id">公司描述ID</param>
        /// <returns></returns>
        public int DeleteCompanyDesc(int id)
        {
            return db.TryExecuteCommand("delete from [company_desc] where [ID]=@ID", db.Parameter("@ID", id));
        }
        #endregion

        /// <summary>
        /// 公司描述各字段的参数，按SQL中占位符的顺序；withId 时最后加上 @ID
        /// </summary>
        private DbParameter[] Parameters(CompanyDesc companyDesc, bool withId)
        {
            // The order follows the placeholders in the insert and update text, ending with @ID
            // because it is last in the update's where clause. A new column must go in the same
            // place in both SQL strings and here.
            List<DbParameter> paras = new List<DbParameter>();
            paras.Add(db.Parameter("@companyid", companyDesc.CompanyId));
            paras.Add(db.Parameter("@languageid", companyDesc.LanguageId));
            paras.Add(db.Parameter("@name", companyDesc.Name));
            paras.Add(db.Parameter("@type", companyDesc.Type));
            paras.Add(db.Parameter("@products", companyDesc.Products));
            paras.Add(db.Parameter("@peoples", companyDesc.Peoples));
            paras.Add(db.Parameter("@brand", companyDesc.Brand));
            paras.Add(db.Parameter("@certificate", companyDesc.Certificate));
            paras.Add(db.Parameter("@annualsales", companyDesc.AnnualSales));
            paras.Add(db.Parameter("@marketplace", companyDesc.Marketplace));
            paras.Add(db.Parameter("@exportscale", companyDesc.ExportScale));
            paras.Add(db.Parameter("@milladdress", companyDesc.MillAddress));
            paras.Add(db.Parameter("@millsize", companyDesc.MillSize));
            paras.Add(db.Parameter("@summary", companyDesc.Summary));
            paras.Add(db.Parameter("@introduce", companyDesc.Introduce));
            paras.Add(db.Parameter("@logo", companyDesc.Logo));
            paras.Add(db.Parameter("@address", companyDesc.Address));
            paras.Add(db.Parameter("@website", companyDesc.WebSite));
            paras.Add(db.Parameter("@updatatime", companyDesc.UpdataTime));
            if (withId)
                paras.Add(db.Parameter("@ID", companyDesc.Id));
            return paras.ToArray();
        }
    }
}
