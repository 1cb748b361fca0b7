// Stand-in for MS Access (Jet OLE DB) and SQL Server over SQLite, for hosts without those engines.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace DbStandIn
{
    /// <summary>
    /// The provider factory. One class serves both engines: it is registered under two invariant
    /// names (DbStandIn.Jet and DbStandIn.SqlServer), and the connection decides by its connection
    /// string which engine it stands in for.
    /// </summary>
    public sealed class StandInFactory : DbProviderFactory
    {
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection()
        {
            return new StandInConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new StandInCommand();
        }

        public override DbParameter CreateParameter()
        {
            return new SqliteParameter();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new StandInDataAdapter();
        }
    }
}
