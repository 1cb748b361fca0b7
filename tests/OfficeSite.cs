using System;
using System.Data.Common;

namespace Jaldenia.Tests
{
    /// <summary>
    /// A site installed through its installer page with both languages and the demo data, and the
    /// installer's administrator (admin / secret, admin@example.com) logged in to /office/. Shared by
    /// the tests of one class (IClassFixture).
    /// </summary>
    public sealed class OfficeSite : IDisposable
    {
        public OfficeSite()
        {
            Site = new WebSite();
            Response installed = InstallSiteTests.Install(Site, "admin");
            if (installed.Page != "step-3.aspx")
            {
                string logs = Site.Logs();
                Site.Dispose();
                throw new InvalidOperationException("The install ended at " + installed.Url + "\n" + installed.Body + "\n" + logs);
            }
            Login("admin", "secret");
        }

        public WebSite Site { get; private set; }

        /// <summary>Logs in through the office login form; the cookies stay in Site.Cookies.</summary>
        public Response Login(string user, string password)
        {
            return Site.Post("office/index.aspx", "username", user, "password", password);
        }

        /// <summary>One value from the site's own database (the copy this site runs on).</summary>
        public object Scalar(string sql)
        {
            using (DbConnection conn = Open())
            {
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>Runs a statement on the site's own database.</summary>
        public int Execute(string sql)
        {
            using (DbConnection conn = Open())
            {
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                return cmd.ExecuteNonQuery();
            }
        }

        private DbConnection Open()
        {
            DbConnection conn = DbStandIn.StandInFactory.Instance.CreateConnection();
            conn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Site.PathOf(Db.IsAccess ? "App_Data/jaldenia.mdb" : "App_Data/site.db");
            conn.Open();
            return conn;
        }

        public void Dispose()
        {
            Site.Dispose();
        }
    }
}
