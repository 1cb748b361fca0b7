using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jaldenia.Tests
{
    /// <summary>
    /// The database of this run: run.sh runs the suite once with access.config (a fresh copy of the
    /// Jet file the build makes from web/step/jaldenia4.sql) and once with mssql.config (a new catalog,
    /// whose tables are made here from the same script, split on GO as the SQL Server installer does).
    /// </summary>
    public static class Db
    {
        public static readonly bool IsAccess = ConfigurationManager.AppSettings["dbtype"] == "access";

        public static string WebPath(string relative)
        {
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "web", relative));
        }

        static Db()
        {
            if (!IsAccess)
            {
                foreach (string chunk in File.ReadAllText(WebPath("step/jaldenia4.sql")).Replace("GO", "‖").Split('‖'))
                    ValdeVio.Mssql.DBHelper.ExecuteCommand(chunk);
            }
        }

        /// <summary>Creates the data class of this run's backend by name, as the factories in EvveTec do.</summary>
        public static T Service<T>(string name)
        {
            string ns = IsAccess ? "ValdeVio.Access." : "ValdeVio.Mssql.";
            return (T)Activator.CreateInstance(typeof(ValdeVio.Access.DBHelper).Assembly.GetType(ns + name, true));
        }

        /// <summary>Runs SQL on this run's database (to clear a table or check a row).</summary>
        public static int Execute(string sql)
        {
            return IsAccess ? ValdeVio.Access.DBHelper.ExecuteCommand(sql) : ValdeVio.Mssql.DBHelper.ExecuteCommand(sql);
        }

        public static object Scalar(string sql)
        {
            return IsAccess ? ValdeVio.Access.DBHelper.GetScalar(sql) : ValdeVio.Mssql.DBHelper.GetScalar(sql);
        }

        /// <summary>Runs the action under a day-first culture (en-GB), as a server set to one runs the site, then restores the culture.</summary>
        public static void DayFirst(Action action)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            try { action(); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        public static string[] Tables()
        {
            MatchCollection ms = Regex.Matches(File.ReadAllText(WebPath("step/jaldenia4.sql")), @"create table \[(\w+)\]", RegexOptions.IgnoreCase);
            string[] names = new string[ms.Count];
            for (int i = 0; i < ms.Count; i++) names[i] = ms[i].Groups[1].Value;
            return names;
        }
    }
}
