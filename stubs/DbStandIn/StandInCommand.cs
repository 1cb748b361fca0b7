// Stand-in for MS Access (Jet OLE DB) and SQL Server over SQLite, for hosts without those engines.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace DbStandIn
{
    /// <summary>
    /// A command over a SqliteCommand. The text is kept as given and translated by SqlTranslator
    /// when the command runs; the parameters are the inner command's SqliteParameters.
    /// </summary>
    public class StandInCommand : DbCommand
    {
        internal readonly SqliteCommand Inner = new SqliteCommand();
        StandInConnection connection;
        string commandText = "";

        public StandInCommand()
        {
        }

        public override string CommandText
        {
            get { return commandText; }
            set { commandText = value ?? ""; }
        }

        public override int CommandTimeout
        {
            get { return Inner.CommandTimeout; }
            set { Inner.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return Inner.CommandType; }
            set { Inner.CommandType = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return Inner.UpdatedRowSource; }
            set { Inner.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set
            {
                connection = (StandInConnection)value;
                Inner.Connection = connection == null ? null : connection.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return Inner.Parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return Inner.Transaction; }
            set { Inner.Transaction = (SqliteTransaction)value; }
        }

        public override void Cancel()
        {
            Inner.Cancel();
        }

        protected override DbParameter CreateDbParameter()
        {
            return Inner.CreateParameter();
        }

        public override void Prepare()
        {
            Translate();
            Inner.Prepare();
        }

        public override int ExecuteNonQuery()
        {
            if (string.IsNullOrWhiteSpace(commandText)) return 0;
            Translate();
            return Inner.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            Translate();
            return Inner.ExecuteScalar();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            if (connection != null && connection.ExcelFile != null)
                return ExcelWorkbook.Select(connection.ExcelFile, commandText);
            Translate();
            return Inner.ExecuteReader(behavior);
        }

        // Translates the text, and cuts DateTime values to whole seconds so that they are stored as
        // 'yyyy-MM-dd HH:mm:ss', the form the translated date literals have.
        void Translate()
        {
            Inner.CommandText = SqlTranslator.Translate(commandText);
            foreach (SqliteParameter p in Inner.Parameters)
            {
                if (!(p.Value is DateTime)) continue;
                var d = (DateTime)p.Value;
                p.Value = new DateTime(d.Ticks - d.Ticks % TimeSpan.TicksPerSecond, d.Kind);
            }
        }
    }
}
