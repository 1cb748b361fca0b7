/*
 * Static SQL Server entry point: one shared DbProvider serves both the public helpers below and,
 * through Provider, the shared data classes. Each helper forwards its SQL and parameters to that
 * provider unchanged.
 */
using System.Data;
using System.Data.SqlClient;

namespace ValdeVio.Mssql
{
    /// <summary>
    /// SQL Server 数据库操作类（提供程序：appSettings mssqlprovider，Windows 上为 System.Data.SqlClient）
    /// </summary>
    public static class DBHelper
    {
        /// <summary>
        /// 本数据库的操作对象（供 ValdeVio 中两种数据库共用的数据类使用）
        /// </summary>
        internal static DbProvider Provider
        {
            get { return provider; }
        }

        /// <summary>
        /// A single instance shared by every call in this class and by Provider, so all of them use
        /// the same provider settings.
        /// </summary>
        private static readonly DbProvider provider = new DbProvider("mssqlprovider", "System.Data.SqlClient");

        public static DataTable GetDataSet(string sql, params SqlParameter[] paras)
        {
            return provider.GetDataSet(sql, 0, 0, paras);
        }

        public static int ExecuteCommand(string sql, params SqlParameter[] paras)
        {
            return provider.ExecuteCommand(sql, paras);
        }

        public static object GetScalar(string sql, params SqlParameter[] paras)
        {
            return provider.GetScalar(sql, paras);
        }
    }
}
