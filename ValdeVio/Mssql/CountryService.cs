/*
 * Reads and writes country rows (name, dialling code, abbreviation) through DBHelper using
 * SqlParameter values. Every read maps rows in GetCountryBySql, where each column is copied inside
 * its own try. Insert, update and delete go through the private Execute helper, which prints the
 * error and then rethrows it. GetCountryById and GetCountry catch their own failures and return
 * null instead. The entity overloads unpack a Country into the scalar overloads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio.Mssql
{
    /// <summary>
    /// 国家参数（country 表）的 SQL Server 数据访问，与 ValdeVio.Access.CountryService 结果相同
    /// </summary>
    public class CountryService : ICountryService
    {
        #region 设置/查询国家参数
        /// <summary>
        /// 根据Sql获取国家参数
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <returns></returns>
        public IList<Country> GetCountryBySql(string sqlStr)
        {
            // Passes an empty parameter array so that the same row mapping is used.
            return GetCountryBySql(sqlStr, new SqlParameter[0]);
        }

        /// <summary>
        /// 根据带参数的Sql获取国家参数
        /// </summary>
        public IList<Country> GetCountryBySql(string sqlStr, params SqlParameter[] paras)
        {
            IList<Country> list = new List<Country>();
            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    Country countryModel = new Country();
                    // 每个字段单独 try：查询中没有的列只让该属性保持默认值
                    try { countryModel.Countrynum = dr["countrynum"].ToString(); } catch { }
                    // Convert.ToInt32 throws on DBNull or on a missing ID column; the exception is
                    // swallowed and Id keeps its default.
                    try { countryModel.Id = Convert.ToInt32(dr["ID"]); } catch { }
                    try { countryModel.Name = dr["name"].ToString(); } catch { }
                    try { countryModel.Value = dr["value"].ToString(); } catch { }
                    list.Add(countryModel);//将一条国家数据添加到list队列中
                }
                return list;
            }
            catch (Exception err)
            {
                Console.WriteLine(err.Message);
                // After printing the message, the exception goes to the caller, which receives no
                // partial list.
                throw err;
            }
        }

        /// <summary>
        /// 添加国家参数
        /// </summary>
        /// <param name="country"></param>
        /// <returns></returns>
        public int AddCountry(Country country)
        {
            // Id is not passed, because the database assigns it on insert.
            return AddCountry(country.Name, country.Countrynum, country.Value);
        }

        /// <summary>
        /// 添加国家参数
        /// </summary>
        /// <param name="name">国家名称</param>
        /// <param name="countryNum">国家国际电话区号</param>
        /// <param name="value">国家缩写</param>
        /// <returns></returns>
        public int AddCountry(string name, string countryNum, string value)
        {
            // The values are bound as parameters in the same order as the column list.
            return Execute("insert into [country]([name],[countrynum],[value])" +
                "values(@name,@countrynum,@value)",
                new SqlParameter("@name", name), new SqlParameter("@countrynum", countryNum), new SqlParameter("@value", value));
        }

        /// <summary>
        /// 修改国家参数
        /// </summary>
        /// <param name="country">国家实体类</param>
        /// <returns></returns>
        public int ModifyCountry(Country country)
        {
            // Id is passed last because the scalar overload uses it only in the WHERE clause.
            return ModifyCountry(country.Name, country.Countrynum, country.Value, country.Id);
        }

        /// <summary>
        /// 修改国家参数
        /// </summary>
        /// <param name="name">国家名称</param>
        /// <param name="countryNum">国家国际电话区号</param>
        /// <param name="value">国家缩写</param>
        /// <returns></returns>
        public int ModifyCountry(string name, string countryNum, string value, int id)
        {
            return Execute("update [country] set [name]=@name,[countrynum]=@countrynum,[value]=@value where [ID]=@ID",
                new SqlParameter("@name", name), new SqlParameter("@countrynum", countryNum), new SqlParameter("@value", value),
                new SqlParameter("@ID", id));
        }

        /// <summary>
        /// 根据ID删除国家参数
        /// </summary>
        /// <param name="id">国家ID</param>
        /// <returns></returns>
        public int DeleteCountry(int id)
        {
            // Only the row with this ID is deleted; the return value comes from
            // DBHelper.ExecuteCommand.
            return Execute("delete from [country] where [ID]=@ID", new SqlParameter("@ID", id));
        }

        /// <summary>
        /// 根据ID获取国家（与 Access 一样只取名称），没有或 id 不是整数时返回 null
        /// </summary>
        public Country GetCountryById(string id)
        {
            int numericId;
            // A non-integer id returns null before any query is built.
            if (!int.TryParse(id, out numericId))
            {
                return null;
            }
            try
            {
                // Only [name] is selected, so Id, Countrynum and Value stay at their defaults
                // because their column lookups throw and are swallowed. When no row matches, [0]
                // on the empty list throws, and the catch turns that into null. For example, an id
                // with no row gives null.
                return GetCountryBySql("select [name] from [country] where [ID]=@ID", new SqlParameter("@ID", numericId))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取全部国家，出错时返回 null
        /// </summary>
        public IList<Country> GetCountry()
        {
            try
            {
                // A query with no parameters; it uses the one-argument overload.
                return GetCountryBySql("select * from [country]");
            }
            catch (Exception)
            {
                // An empty table gives an empty list, and only a failure gives null.
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Shared write helper: returns the command's result, or prints the error message and
        /// rethrows it.
        /// </summary>
        private static int Execute(string sql, params SqlParameter[] paras)
        {
            int line;
            try
            {
                line = DBHelper.ExecuteCommand(sql, paras);
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return line;
        }
    }
}
