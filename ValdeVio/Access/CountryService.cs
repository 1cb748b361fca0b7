using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio.Access
{
    public class CountryService:ICountryService
    {
         #region 设置/查询国家参数
         /// <summary>
        /// 根据Sql获取国家参数
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <returns></returns>
        public IList<Country> GetCountryBySql(string sqlStr)
        {
            IList<Country> list = new List<Country>();
            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr);
                foreach (DataRow dr in dt.Rows)
                {
                    Country countryModel = new Country();
                    // Each column is read in its own try block, so a column missing from the
                    // query's result (indexing it throws) or a null ID (Convert.ToInt32 throws on
                    // DBNull) leaves that property at its default instead of dropping the row;
                    // null text columns become empty strings because DBNull.ToString() returns "".
                    try{countryModel.Countrynum = dr["countrynum"].ToString();}catch{}
                    try { countryModel.Id =Convert.ToInt32 (dr["ID"]); }catch{}
                    try { countryModel.Name = dr["name"].ToString(); }catch{}
                    try { countryModel.Value = dr["value"].ToString(); }catch{}
                    list.Add(countryModel);//将一条国家数据添加到list队列中

                }
                return list;
            }
            catch (Exception err)
            {
                // Database or read failures are written to the console and then passed on to the
                // caller; the wrapper methods below decide whether to rethrow or return null.
                Console.WriteLine(err.Message);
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
            int backInt;
            // Text values go through EscapeSql so a single quote stays inside the SQL literal,
            // e.g. Cote d'Ivoire is written as 'Cote d''Ivoire'; a null value is formatted as an
            // empty string, so '' is stored.
            string sql = string.Format("insert into [country]([name],[countrynum],[value])values('{0}','{1}','{2}')", EscapeSql(country.Name), EscapeSql(country.Countrynum), EscapeSql(country.Value));
            try
            {
                // The result is whatever DBHelper.ExecuteCommand returns; on failure the exception
                // is rethrown, so this method never returns -1.
                backInt = DBHelper.ExecuteCommand(sql);
            }
            catch (Exception err)
            {
                backInt = -1;
                Console.WriteLine(err.Message);
                throw err;
                
            }
            return backInt;
            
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
            int backInt;
            string sql = string.Format("insert into [country]([name],[countrynum],[value])values('{0}','{1}','{2}')", EscapeSql(name), EscapeSql(countryNum), EscapeSql(value));
            try
            {
                backInt = DBHelper.ExecuteCommand(sql);
            }
            catch (Exception err)
            {
                backInt = -1;
                Console.WriteLine(err.Message);
                throw err;
                
            }
            return backInt;

        }
        /// <summary>
        /// 修改国家参数
        /// </summary>
        /// <param name="country">国家实体类</param>
        /// <returns></returns>
        public int  ModifyCountry(Country country)
        {
            int backInt;
            // Id is an int and goes into the WHERE clause unquoted; if no row has that ID the
            // statement still runs and changes nothing.
            string sql = string.Format("update  [country] set [name]='{0}',[countrynum]='{1}',[value]='{2}' where [ID]={3}", EscapeSql(country.Name), EscapeSql(country.Countrynum), EscapeSql(country.Value), country.Id);
            try
            {
                backInt = DBHelper.ExecuteCommand(sql);
           }
            catch (Exception err)
            {
                backInt = -1;
                Console.WriteLine(err.Message);
                throw err;
                
            }
            return backInt;
        }
        /// <summary>
        /// 修改国家参数
        /// </summary>
        /// <param name="name">国家名称</param>
        /// <param name="countryNum">国家国际电话区号</param>
        /// <param name="value">国家缩写</param>
        /// <returns></returns>
        public int ModifyCountry(string name, string countryNum, string value,int id)
        {
            int backInt;
            string sql = string.Format("update  [country] set [name]='{0}',[countrynum]='{1}',[value]='{2}' where [ID]={3}", EscapeSql(name), EscapeSql(countryNum), EscapeSql(value), id);
            try
            {
                backInt = DBHelper.ExecuteCommand(sql);
            }
            catch (Exception err)
            {
                backInt = -1;
                Console.WriteLine(err.Message);
                throw err;

            }
            return backInt;
        }
        /// <summary>
        /// 根据ID删除国家参数
        /// </summary>
        /// <param name="id">国家ID</param>
        /// <returns></returns>
        public int DeleteCountry(int id)
        {
            int backInt;
            // The row is chosen by its integer ID only; a missing ID deletes nothing.
            string sql = string.Format("delete from [country]  where [ID]={0}", id);
            try
            {
                backInt = DBHelper.ExecuteCommand(sql);
            }
            catch (Exception err)
            {
                backInt = -1;
                Console.WriteLine(err.Message);
                throw err;

            }
            return backInt;
        }

        public Country GetCountryById(string id)
        {
            int numericId;
            // Non-numeric input returns null before any SQL is built, so only a parsed integer
            // reaches the query text.
            if (!int.TryParse(id, out numericId))
            {
                return null;
            }
            // Only [name] is selected, so in the returned Country the ID, countrynum and value
            // columns are absent and those properties keep their defaults.
            string sql = "select [name] from [country] where [ID]=" + numericId;
            //需要捕获异常
            try
            {
                // An ID with no row gives an empty list, and indexing [0] throws; that exception,
                // like any database error, is turned into a null result.
                return this.GetCountryBySql(sql)[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike GetCountryBySql, failures here return null instead of throwing, so callers must
        /// treat null (error) and an empty list (no rows) differently.
        /// </summary>
        public IList<Country> GetCountry()
        {
            string sql = "select * from country";
            //需要捕获异常
            try
            {
                return GetCountryBySql(sql);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string EscapeSql(string text)
        {
            // Doubling each single quote is the only escaping applied; null passes through
            // unchanged for String.Format to render as empty.
            return text == null ? null : text.Replace("'", "''");
        }
        #endregion
    }
}
