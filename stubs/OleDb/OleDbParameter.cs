// Stand-in for System.Data.OleDb.OleDbParameter, which Mono does not implement (its constructors and Value
// throw NotImplementedException). It is declared in the Access data classes' namespace, so their
// `new OleDbParameter(...)` binds here before the `using System.Data.OleDb;` import; DBHelper copies its
// name and value into the parameter of the provider it uses (the real OleDb one on Windows).
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace ValdeVio.Access
{
    public class OleDbParameter : DbParameter
    {
        public OleDbParameter(string name, OleDbType type) { ParameterName = name; }

        public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }

        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { }
    }
}
