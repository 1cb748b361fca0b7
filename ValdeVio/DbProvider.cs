/*
 * Runs SQL through whichever ADO.NET provider an appSettings key names, falling back to a default
 * invariant name when the key is absent, and always reads the connection string from the connStr
 * entry. Each public call opens its own connection through Open, builds a command with Command and
 * disposes the connection before returning, so no connection spans two calls. Parameters built for
 * another provider are copied into the configured provider's own parameter objects by name and
 * value.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace ValdeVio
{
    /// <summary>
    /// 两个 DBHelper 共用的数据库操作：连接字符串取 connStr，
    /// ADO.NET 对象取自 appSettings 中指定的 DbProviderFactory（Access 为 accessprovider，SQL Server 为 mssqlprovider）
    /// </summary>
    internal class DbProvider
    {
        /// <summary>
        /// appSettings key that names the provider; defaultProvider is used only when this key is
        /// missing.
        /// </summary>
        private readonly string providerSetting;
        private readonly string defaultProvider;

        public DbProvider(string providerSetting, string defaultProvider)
        {
            this.providerSetting = providerSetting;
            this.defaultProvider = defaultProvider;
        }

        /// <summary>
        /// 所用的 ADO.NET 提供程序（产品导入读 Excel 时也用 Access 的这一个）
        /// </summary>
        internal DbProviderFactory Factory
        {
            // Resolved again on every access, so a single GetDataSet call asks DbProviderFactories
            // twice, once for the connection and once for the adapter.
            get { return DbProviderFactories.GetFactory(ConfigurationManager.AppSettings[providerSetting] ?? defaultProvider); }
        }

        private DbConnection Open()
        {
            DbConnection conn = Factory.CreateConnection();
            // The returned connection is already open and belongs to the caller; every caller in
            // this class disposes it with using.
            conn.ConnectionString = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            conn.Open();
            return conn;
        }

        /// <summary>
        /// 建立命令，把 OleDbParameter / SqlParameter 的名称和值复制到所用提供程序的参数中
        /// </summary>
        private DbCommand Command(DbConnection conn, string sql, DbParameter[] paras)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            if (paras != null)
            {
                foreach (DbParameter p in paras)
                {
                    // Only the name and value are copied, so the source parameter's type, size and
                    // direction are dropped and the provider infers them from the value. A null
                    // value becomes DBNull. Providers that bind by position, as OLE DB does, need
                    // paras in the same order as the placeholders.
                    DbParameter para = cmd.CreateParameter();
                    para.ParameterName = p.ParameterName;
                    para.Value = p.Value ?? DBNull.Value;
                    cmd.Parameters.Add(para);
                }
            }
            return cmd;
        }

        /// <summary>
        /// 查询，pageSize 大于 0 时只取第 currentPage 页（从 1 开始）
        /// </summary>
        public DataTable GetDataSet(string sql, int pageSize, int currentPage, DbParameter[] paras)
        {
            using (DbConnection conn = Open())
            {
                DbDataAdapter adapter = Factory.CreateDataAdapter();
                adapter.SelectCommand = Command(conn, sql, paras);
                DataSet ds = new DataSet();
                // The start row is (page − 1) × pageSize. For example, pageSize 20 and currentPage
                // 3 fill rows 40–59. A currentPage of 0 or below is treated as page 1.
                if (pageSize > 0)
                    adapter.Fill(ds, (Math.Max(currentPage, 1) - 1) * pageSize, pageSize, "table");
                else
                    adapter.Fill(ds, "table");
                return ds.Tables[0];
            }
        }

        public int ExecuteCommand(string sql, params DbParameter[] paras)
        {
            // Blank SQL returns 0 without opening a connection.
            if (string.IsNullOrWhiteSpace(sql))
                return 0;
            using (DbConnection conn = Open())
            {
                return Command(conn, sql, paras).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行命令，出错时返回 -1（两种数据库共用的数据类的添加、修改、删除用它）
        /// </summary>
        public int TryExecuteCommand(string sql, params DbParameter[] paras)
        {
            try
            {
                return ExecuteCommand(sql, paras);
            }
            catch (Exception)
            {
                // Any exception, including a failed connection, becomes -1, so callers can tell a
                // failure apart from 0 affected rows.
                return -1;
            }
        }

        /// <summary>
        /// 所用提供程序的参数（两种数据库共用的数据类用它传值）
        /// </summary>
        public DbParameter Parameter(string name, object value)
        {
            DbParameter para = Factory.CreateParameter();
            para.ParameterName = name;
            para.Value = value ?? DBNull.Value;
            return para;
        }

        public object GetScalar(string sql, params DbParameter[] paras)
        {
            using (DbConnection conn = Open())
            {
                return Command(conn, sql, paras).ExecuteScalar();
            }
        }
    }
}
