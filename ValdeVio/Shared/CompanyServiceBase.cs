/*
 * Maps the [company] table, whose rows hold postcode, map name, map key and update time, to
 * Company objects. All work runs over the DbProvider given by the subclass. GetCompanyBySql reads
 * rows and turns errors into null, and GetCompanyById takes its first element. The overloads that
 * take separate values build a Company with NewCompany and hand it to the object-based AddCompany
 * or ModifyCompany, so both forms run the same SQL with the same Parameters list.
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
    /// 公司信息表（Access 与 SQL Server 的 SQL 相同，两边的 CompanyService 共用此实现，数据库由子类给出）
    /// </summary>
    public abstract class CompanyServiceBase : ICompanyService
    {
        /// <summary>
        /// Fixed at construction; every call in the class goes through it.
        /// </summary>
        private readonly DbProvider db;

        internal CompanyServiceBase(DbProvider db)
        {
            this.db = db;
        }

        #region 查询

        /// <summary>
        /// 根据SQL语句获取公司信息列表
        /// </summary>
        /// <param name="sqlStr">SQL语句</param>
        /// <param name="paras">参数，按占位符顺序</param>
        /// <returns></returns>
        public IList<Company> GetCompanyBySql(string sqlStr, params DbParameter[] paras)
        {
            IList<Company> list = new List<Company>();
            try
            {
                DataTable dt = db.GetDataSet(sqlStr, 0, 0, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    Company company = new Company();
                    // Per-column try blocks: a missing column or a DBNull id or date leaves the
                    // default, and Convert.ToString gives "" for DBNull.
                    try { company.Id = Convert.ToInt32(dr["ID"]); }
                    catch { }
                    try { company.Postcode = Convert.ToString(dr["postcode"]); }
                    catch { }
                    try { company.Googlemapname = Convert.ToString(dr["googlemapname"]); }
                    catch { }
                    try { company.Googlemapkey = Convert.ToString(dr["googlemapkey"]); }
                    catch { }
                    try { company.UpdataTime = Convert.ToDateTime(dr["updatatime"]); }
                    catch { }

                    list.Add(company);
                }
                return list;
            }
            catch (Exception)
            {
                // Errors give null, while no rows give an empty list.
                return null;
            }
        }

        /// <summary>
        /// 根据ID获取公司信息
        /// </summary>
        /// <param name="id">公司ID</param>
        /// <returns></returns>
        public Company GetCompanyById(string id)
        {
            try
            {
                // Bad id text, no match (an empty list, where [0] throws) and query errors all end
                // as exceptions caught below, so each returns null.
                return GetCompanyBySql("select * from [company] where [ID]=@ID", db.Parameter("@ID", int.Parse(id)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 添加 修改 删除

        /// <summary>
        /// 添加公司信息，返回受影响的行数
        /// </summary>
        /// <param name="company">公司信息</param>
        /// <returns></returns>
        public int AddCompany(Company company)
        {
            // ID is not inserted; the database assigns it, and Parameters(company, false) leaves
            // out @ID to match.
            string sqlStr = "insert into [company]([postcode],[googlemapname],[googlemapkey],[updatatime])values(@postcode,@googlemapname,@googlemapkey,@updatatime)";
            return db.TryExecuteCommand(sqlStr, Parameters(company, false));
        }

        /// <summary>
        /// 添加公司信息，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int AddCompany(string postCode, string googlemapName, string googlemapKey, DateTime updataTime)
        {
            // The id argument 0 is never written, because Parameters(company, false) leaves out
            // @ID.
            return AddCompany(NewCompany(postCode, googlemapName, googlemapKey, updataTime, 0));
        }

        /// <summary>
        /// 修改公司信息，返回受影响的行数
        /// </summary>
        /// <param name="company">公司信息</param>
        /// <returns></returns>
        public int ModifyCompany(Company company)
        {
            string sqlStr = "update [company] set [postcode]=@postcode,[googlemapname]=@googlemapname,[googlemapkey]=@googlemapkey,[updatatime]=@updatatime where [ID]=@ID";
            // company.Id picks the row through the trailing @ID, and all four data columns are
            // overwritten from the object.
            return db.TryExecuteCommand(sqlStr, Parameters(company, true));
        }

        /// <summary>
        /// 修改公司信息，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int ModifyCompany(string postCode, string googlemapName, string googlemapKey, DateTime updataTime, int id)
        {
            // Shares the SQL and parameter order of the object overload by building a Company
            // first.
            return ModifyCompany(NewCompany(postCode, googlemapName, googlemapKey, updataTime, id));
        }

        /// <summary>
        /// 删除公司信息，返回受影响的行数
        /// </summary>
        /// <param name="id">公司ID</param>
        /// <returns></returns>
        public int DeleteCompany(int id)
        {
            return db.TryExecuteCommand("delete from [company] where [ID]=@ID", db.Parameter("@ID", id));
        }
        #endregion

        /// <summary>
        /// 公司信息各字段的参数，按SQL中占位符的顺序；withId 时最后加上 @ID
        /// </summary>
        private DbParameter[] Parameters(Company company, bool withId)
        {
            // The order matches the placeholders in the insert and update text, with @ID last to
            // match the update's where clause. Keep the SQL and this list in step.
            List<DbParameter> paras = new List<DbParameter>();
            paras.Add(db.Parameter("@postcode", company.Postcode));
            paras.Add(db.Parameter("@googlemapname", company.Googlemapname));
            paras.Add(db.Parameter("@googlemapkey", company.Googlemapkey));
            paras.Add(db.Parameter("@updatatime", company.UpdataTime));
            if (withId)
                paras.Add(db.Parameter("@ID", company.Id));
            return paras.ToArray();
        }

        /// <summary>
        /// Copies the separate values into a new Company so the value-based overloads can reuse the
        /// object-based ones.
        /// </summary>
        private static Company NewCompany(string postCode, string googlemapName, string googlemapKey, DateTime updataTime, int id)
        {
            Company company = new Company();
            company.Postcode = postCode;
            company.Googlemapname = googlemapName;
            company.Googlemapkey = googlemapKey;
            company.UpdataTime = updataTime;
            company.Id = id;
            return company;
        }
    }
}
