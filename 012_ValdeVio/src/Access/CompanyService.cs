using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio.Access
{
    /// <summary>
    /// 公司信息表
    /// </summary>
    public class CompanyService : ICompanyService
    {
        #region 查询

        /// <summary>
        /// 根据SQL语句获取公司信息列表
        /// </summary>
        /// <param name="sqlStr">SQL语句</param>
        /// <param name="paras">参数，按占位符顺序</param>
        /// <returns></returns>
        public IList<Company> GetCompanyBySql(string sqlStr, params OleDbParameter[] paras)
        {
            IList<Company> list = new List<Company>();
            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    Company company = new Company();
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
                return GetCompanyBySql("select * from [company] where [ID]=@ID", new OleDbParameter("@ID", int.Parse(id)))[0];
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
            string sqlStr = "insert into [company]([postcode],[googlemapname],[googlemapkey],[updatatime])values(@postcode,@googlemapname,@googlemapkey,@updatatime)";
            return Execute(sqlStr, Parameters(company, false));
        }

        /// <summary>
        /// 添加公司信息，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int AddCompany(string postCode, string googlemapName, string googlemapKey, DateTime updataTime)
        {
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
            return Execute(sqlStr, Parameters(company, true));
        }

        /// <summary>
        /// 修改公司信息，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int ModifyCompany(string postCode, string googlemapName, string googlemapKey, DateTime updataTime, int id)
        {
            return ModifyCompany(NewCompany(postCode, googlemapName, googlemapKey, updataTime, id));
        }

        /// <summary>
        /// 删除公司信息，返回受影响的行数
        /// </summary>
        /// <param name="id">公司ID</param>
        /// <returns></returns>
        public int DeleteCompany(int id)
        {
            return Execute("delete from [company] where [ID]=@ID", new OleDbParameter("@ID", id));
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
        /// 公司信息各字段的参数，按SQL中占位符的顺序；withId 时最后加上 @ID
        /// </summary>
        private static OleDbParameter[] Parameters(Company company, bool withId)
        {
            List<OleDbParameter> paras = new List<OleDbParameter>();
            paras.Add(new OleDbParameter("@postcode", company.Postcode));
            paras.Add(new OleDbParameter("@googlemapname", company.Googlemapname));
            paras.Add(new OleDbParameter("@googlemapkey", company.Googlemapkey));
            paras.Add(new OleDbParameter("@updatatime", company.UpdataTime));
            if (withId)
                paras.Add(new OleDbParameter("@ID", company.Id));
            return paras.ToArray();
        }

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
