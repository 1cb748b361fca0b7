using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Net;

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

        /// <summary>
        /// Adds (as the administrator) an office user with only the given powers through the user pages,
        /// password pw1; returns the cookies of its own login.
        /// </summary>
        public CookieContainer Clerk(string name, params string[] powers)
        {
            Site.Post("office/user_edit.aspx", "action", "insert", "user_name", name, "password", "pw1", "user_email", name + "@example.com");
            List<string> form = new List<string> { "action", "power", "user_id", Scalar("select [ID] from [user] where [loginname]='" + name + "'").ToString() };
            foreach (string power in powers)
            {
                form.AddRange(new[] { "power_list", power });
            }
            Site.Post("office/user_power.aspx", form.ToArray());
            CookieContainer cookies = new CookieContainer();
            As(cookies, () => Login(name, "pw1"));
            return cookies;
        }

        /// <summary>Runs the requests of act with the given cookies (a clerk's, or none), then gives Site its own back.</summary>
        public void As(CookieContainer cookies, Action act)
        {
            CookieContainer own = Site.Cookies;
            Site.Cookies = cookies;
            try
            {
                act();
            }
            finally
            {
                Site.Cookies = own;
            }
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
