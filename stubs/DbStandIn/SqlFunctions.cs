// Stand-in for MS Access (Jet OLE DB) and SQL Server over SQLite, for hosts without those engines.
using System;
using System.Globalization;
using Mono.Data.Sqlite;

namespace DbStandIn
{
    /// <summary>
    /// SQL functions of T-SQL and Jet that SQLite lacks. To add one, write a SqliteFunction class
    /// with a [SqliteFunction] attribute and list it in Types.
    /// </summary>
    public static class SqlFunctions
    {
        static readonly Type[] Types = { typeof(CharIndex), typeof(InStr) };
        static bool registered;

        /// <summary>Registers the functions once; they are bound to every connection opened afterwards.</summary>
        public static void RegisterAll()
        {
            lock (Types)
            {
                if (registered) return;
                foreach (Type t in Types) SqliteFunction.RegisterFunction(t);
                registered = true;
            }
        }

        // 1-based position of sub in s from start (1-based), 0 when absent, case-insensitive.
        static object Find(object sub, object s, object start)
        {
            if (sub is DBNull || s is DBNull || start is DBNull) return DBNull.Value;
            string needle = Convert.ToString(sub, CultureInfo.InvariantCulture);
            string hay = Convert.ToString(s, CultureInfo.InvariantCulture);
            int from = Math.Max(1, Convert.ToInt32(start, CultureInfo.InvariantCulture));
            if (needle.Length == 0 || from > hay.Length) return 0L;
            return (long)(hay.IndexOf(needle, from - 1, StringComparison.OrdinalIgnoreCase) + 1);
        }

        /// <summary>T-SQL charindex(sub, s[, start]).</summary>
        [SqliteFunction(Name = "charindex", Arguments = -1, FuncType = FunctionType.Scalar)]
        public class CharIndex : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return Find(args[0], args[1], args.Length > 2 ? args[2] : 1);
            }
        }

        /// <summary>Jet InStr([start,] s, sub).</summary>
        [SqliteFunction(Name = "instr", Arguments = -1, FuncType = FunctionType.Scalar)]
        public class InStr : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return args.Length > 2 ? Find(args[2], args[1], args[0]) : Find(args[1], args[0], 1);
            }
        }
    }
}
