/*
 * Runs the real installer pages through HTTP on a fresh WebSite per test, then reads the resulting
 * database file directly. Install posts the full installer form and Count opens that file with the
 * Jet OLE DB provider. The first test installs, checks the lock, web.config and seeded rows, then
 * shows that a second install is refused and the upgrade page reports success. The second shows
 * that an empty field is refused before any lock is written.
 */
using System.Data.Common;
using System.IO;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>
    /// The installer and the upgrade page through HTTP, as a person uses them: the Access installer
    /// (step-2-oledb.aspx) in the Access run, the SQL Server one (step-2.aspx) in the SQL Server run.
    /// </summary>
    public class InstallSiteTests
    {
        /// <summary>
        /// The Access run uses the OLE DB installer; the SQL Server run uses the other one.
        /// </summary>
        static string Installer { get { return Db.IsAccess ? "step/step-2-oledb.aspx" : "step/step-2.aspx"; } }

        internal static Response Install(WebSite site, string user, string server = null)
        {
            // Only a null server is replaced by the run's default (the Access file path or the
            // local SQL Server). An empty string passes through, which the refusal test relies on.
            return site.Post(Installer + "?action=create",
                "servername", server ?? (Db.IsAccess ? "App_Data/jaldenia.mdb" : "(local)"), "dbname", "site", "dbusername", "sa", "dbpassword", "",
                "username", user, "password", "secret", "email", "admin@example.com", "admindir", "office",
                "check_language[]", "1", "check_language[]", "2", "check_ty", "1");
        }

        static long Count(WebSite site, string sql)
        {
            // The database file is chosen by the run, and the count is read straight from it
            // rather than through the site.
            string file = site.PathOf(Db.IsAccess ? "App_Data/jaldenia.mdb" : "App_Data/site.db");
            using (DbConnection conn = DbStandIn.StandInFactory.Instance.CreateConnection())
            {
                conn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file;
                conn.Open();
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                return System.Convert.ToInt64(cmd.ExecuteScalar());
            }
        }

        [Fact]
        public void InstallReachesStepThreeOnceAndTheUpgradeSucceeds()
        {
            using (WebSite site = new WebSite())
            {
                Assert.Equal(200, site.Get("step/step-1.aspx").Status);
                Response done = Install(site, "admin");
                Assert.True(done.Page == "step-3.aspx", done.Body + site.Logs());
                Assert.Contains("office", done.Body);
                // The password must not show up in the server logs as a form value.
                Assert.DoesNotContain("=secret", site.Logs());
                Assert.True(File.Exists(site.PathOf("step/step.lock")));
                Assert.Contains("\"dbtype\" value=\"" + (Db.IsAccess ? "access" : "mssql") + "\"", File.ReadAllText(site.PathOf("web.config")));
                Assert.Equal(2, Count(site, "select count(*) from [language]"));
                Assert.Equal(1, Count(site, "select count(*) from [user] where [loginname]='admin'"));
                Assert.True(Count(site, "select count(*) from [product]") > 0);

                // The step.lock written by the first install makes a second one end on
                // step-err.aspx without adding its user.
                Response again = Install(site, "other");
                Assert.Equal("step-err.aspx", again.Page);
                Assert.Equal(0, Count(site, "select count(*) from [user] where [loginname]='other'"));

                Assert.Contains("升级成功", site.Get("update/update.aspx").Body);
            }
        }

        [Fact]
        public void InstallWithAnEmptyFieldIsRefused()
        {
            using (WebSite site = new WebSite())
            {
                // An empty server name is refused on step-err.aspx with status 200, and no lock
                // file is written.
                Response refused = Install(site, "admin", "");
                Assert.Equal("step-err.aspx", refused.Page);
                Assert.Equal(200, refused.Status);
                Assert.False(File.Exists(site.PathOf("step/step.lock")));
            }
        }
    }
}
