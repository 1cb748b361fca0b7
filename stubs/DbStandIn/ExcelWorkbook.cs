// Stand-in for Jet's Excel driver (a Jet connection string with Extended Properties=Excel …): a read-only
// connection to the workbook in Data Source, read with the NuGet package ExcelDataReader.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace DbStandIn
{
    /// <summary>
    /// Answers "select * from [Sheet$]" with the sheet's rows, the first row giving the column names,
    /// as Jet does with HDR=Yes (its default).
    /// </summary>
    static class ExcelWorkbook
    {
        /// <summary>The workbook of a connection string whose Extended Properties name Excel, else null.</summary>
        public static string FileOf(string connectionString)
        {
            var given = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object properties;
            if (!given.TryGetValue("Extended Properties", out properties) ||
                Convert.ToString(properties).IndexOf("Excel", StringComparison.OrdinalIgnoreCase) < 0)
                return null;
            return Convert.ToString(given["Data Source"]).Replace('\\', '/');
        }

        public static DbDataReader Select(string file, string sql)
        {
            Match m = Regex.Match(sql, @"^\s*select\s+\*\s+from\s+\[(.+)\$\]\s*;?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new NotSupportedException("DbStandIn: an Excel workbook is read-only and answers only select * from [Sheet$].");
            using (FileStream stream = File.OpenRead(file))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    if (!string.Equals(reader.Name, m.Groups[1].Value, StringComparison.OrdinalIgnoreCase) || !reader.Read())
                        continue;
                    DataTable table = new DataTable(reader.Name);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        string name = Convert.ToString(reader.GetValue(i));
                        table.Columns.Add(name == "" ? "F" + (i + 1) : name, typeof(object));
                    }
                    while (reader.Read())
                    {
                        DataRow row = table.NewRow();
                        for (int i = 0; i < table.Columns.Count; i++)
                            row[i] = reader.GetValue(i) ?? DBNull.Value;
                        table.Rows.Add(row);
                    }
                    return table.CreateDataReader();
                } while (reader.NextResult());
            }
            throw new ArgumentException("DbStandIn: the workbook has no sheet " + m.Groups[1].Value + ".");
        }
    }
}
