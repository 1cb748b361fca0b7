// Stand-in for MS Access (Jet OLE DB) and SQL Server over SQLite, for hosts without those engines.
using System;
using System.Data.Common;
using System.IO;

namespace DbStandIn.MakeDb
{
    /// <summary>
    /// mono MakeDb.exe &lt;schema.sql&gt; &lt;target file&gt;: makes the Jet database stand-in file
    /// from the T-SQL schema, run as the SQL Server installer runs it (split on "GO"). An existing
    /// target is left as it is.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: mono MakeDb.exe <schema.sql> <target file>");
                return 2;
            }
            string target = Path.GetFullPath(args[1]);
            if (File.Exists(target))
            {
                Console.WriteLine("MakeDb: " + target + " exists, left as it is.");
                return 0;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            // Built beside the target and moved there when the whole script has run.
            string temp = target + ".new";
            File.WriteAllBytes(temp, new byte[0]);
            try
            {
                using (DbConnection conn = StandInFactory.Instance.CreateConnection())
                {
                    conn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + temp;
                    conn.Open();
                    string sqlStr = File.ReadAllText(args[0]);
                    sqlStr = sqlStr.Replace("GO", "‖");
                    foreach (string chunk in sqlStr.Split('‖'))
                    {
                        using (DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = chunk;
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                File.Move(temp, target);
            }
            catch (Exception ex)
            {
                File.Delete(temp);
                Console.Error.WriteLine("MakeDb: " + ex.Message);
                return 1;
            }
            Console.WriteLine("MakeDb: made " + target);
            return 0;
        }
    }
}
