// Stand-in for MS Access (Jet OLE DB) and SQL Server over SQLite, for hosts without those engines.
using System.Data.Common;

namespace DbStandIn
{
    /// <summary>Data adapter over StandInCommand; DbDataAdapter does the filling and paging.</summary>
    public class StandInDataAdapter : DbDataAdapter
    {
        public StandInDataAdapter()
        {
        }
    }
}
