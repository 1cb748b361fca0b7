// Stand-in for MS Access (Jet OLE DB) and SQL Server over SQLite, for hosts without those engines.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace DbStandIn
{
    /// <summary>
    /// A connection over one SQLite file. A Jet connection string (one with Provider=) names the
    /// file in Data Source, which must exist, as a .mdb must for Jet. A SQL Server connection
    /// string names a catalog; each catalog is the file &lt;catalog&gt;.db in the data directory
    /// (App_Data), made on first open. A Jet connection string whose Extended Properties name Excel
    /// opens a workbook, read-only (ExcelWorkbook).
    /// </summary>
    public class StandInConnection : DbConnection
    {
        // sysobjects as on SQL Server: xtype U for tables, V for views, S for the engine's own.
        const string SetupSql =
            "PRAGMA busy_timeout=10000;" +
            "CREATE TEMP VIEW IF NOT EXISTS sysobjects AS" +
            " SELECT name, 'U' AS xtype FROM main.sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite%'" +
            " UNION ALL SELECT name, 'V' FROM main.sqlite_master WHERE type='view'" +
            " UNION ALL SELECT name, 'S' FROM main.sqlite_master WHERE type='table' AND name LIKE 'sqlite%'" +
            " UNION ALL SELECT 'sqlite_master', 'S';" +
            // MSysObjects as in a Jet file: Type 1 with Flags 0 for the user tables.
            "CREATE TEMP VIEW IF NOT EXISTS MSysObjects AS" +
            " SELECT name AS Name, 1 AS Type, 0 AS Flags FROM main.sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite%';";

        internal readonly SqliteConnection Inner = new SqliteConnection();
        internal string ExcelFile;
        string connectionString = "";
        string database = "";

        static StandInConnection()
        {
            SqlFunctions.RegisterAll();
        }

        public StandInConnection()
        {
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? ""; }
        }

        public override string Database
        {
            get { return database; }
        }

        public override string DataSource
        {
            get { return Inner.DataSource; }
        }

        public override string ServerVersion
        {
            get { return Inner.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return ExcelFile != null ? ConnectionState.Open : Inner.State; }
        }

        protected override DbProviderFactory DbProviderFactory
        {
            get { return StandInFactory.Instance; }
        }

        public override void Open()
        {
            ExcelFile = ExcelWorkbook.FileOf(connectionString);
            if (ExcelFile != null)
            {
                if (!File.Exists(ExcelFile)) { ExcelFile = null; throw new FileNotFoundException("DbStandIn: no workbook " + connectionString); }
                return;
            }
            Inner.ConnectionString = MapConnectionString(connectionString, out database);
            Inner.Open();
            using (SqliteCommand cmd = Inner.CreateCommand())
            {
                cmd.CommandText = SetupSql;
                cmd.ExecuteNonQuery();
            }
        }

        public override void Close()
        {
            ExcelFile = null;
            Inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("DbStandIn: ChangeDatabase is not supported.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return Inner.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new StandInCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>Turns a Jet or SQL Server connection string into a Mono.Data.Sqlite one.</summary>
        public static string MapConnectionString(string connectionString, out string database)
        {
            var given = new DbConnectionStringBuilder { ConnectionString = connectionString };
            var sqlite = new DbConnectionStringBuilder();
            object value;
            if (given.TryGetValue("Provider", out value))
            {
                // Jet: the file itself, which must already exist.
                string path = Convert.ToString(given["Data Source"]).Replace('\\', '/');
                database = Path.GetFileNameWithoutExtension(path);
                sqlite["Data Source"] = path;
                sqlite["FailIfMissing"] = "True";
            }
            else
            {
                // SQL Server: one file per catalog in the data directory.
                if (!given.TryGetValue("Initial Catalog", out value) && !given.TryGetValue("Database", out value))
                    throw new ArgumentException("DbStandIn: the connection string names no Initial Catalog or Database.");
                database = Convert.ToString(value);
                string folder = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
                Directory.CreateDirectory(folder);
                sqlite["Data Source"] = Path.Combine(folder, database + ".db");
            }
            return sqlite.ConnectionString;
        }
    }
}
