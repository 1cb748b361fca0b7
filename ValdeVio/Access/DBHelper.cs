/*
 * Static front for the Access database: every call goes to one shared DbProvider, built once from
 * the accessprovider key and System.Data.OleDb. Para builds parameters in the form Jet accepts.
 * The thin service classes pass Provider to their base classes, so all of them share this
 * instance.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace ValdeVio.Access
{
    /// <summary>
    /// Access 数据库操作类（提供程序：appSettings accessprovider，Windows 上为 System.Data.OleDb）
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

        private static readonly DbProvider provider = new DbProvider("accessprovider", "System.Data.OleDb");

        /// <summary>
        /// 参数：null 文本写成 ''（与 SQL Server 版一致）；时间截到整秒，Jet 不收带毫秒的时间参数
        /// </summary>
        public static OleDbParameter Para(string name, object value)
        {
            if (value is DateTime)
            {
                DateTime time = (DateTime)value;
                value = new DateTime(time.Ticks - time.Ticks % TimeSpan.TicksPerSecond);
            }
            // Null becomes "", but DBNull.Value is not null and passes through unchanged.
            return new OleDbParameter(name, value ?? "");
        }

        public static DataTable GetDataSet(string sql, params OleDbParameter[] paras)
        {
            return provider.GetDataSet(sql, 0, 0, paras);
        }

        /// <summary>
        /// 分页查询，currentPage 从 1 开始
        /// </summary>
        public static DataTable GetDataSet(string sql, int pageSize, int currentPage, params OleDbParameter[] paras)
        {
            // The page size comes before the page number, as in the provider call.
            return provider.GetDataSet(sql, pageSize, currentPage, paras);
        }

        public static int ExecuteCommand(string sql, params OleDbParameter[] paras)
        {
            return provider.ExecuteCommand(sql, paras);
        }

        public static object GetScalar(string sql, params OleDbParameter[] paras)
        {
            return provider.GetScalar(sql, paras);
        }
    }
}
