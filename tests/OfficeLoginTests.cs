/*
 * Tests the office's entry pages over HTTP on the shared OfficeSite fixture: login and its failure
 * page, logout, the frame and menu pages, the dashboard counts and password recovery by mail.
 * Pages that need a login are judged by the script redirect to index.aspx that the site sends in
 * their place. Where a request must not carry the fixture's own session, it goes through
 * OfficeInquiryTests.Raw with a hand-made id or none. The dashboard test compares each shown
 * number with a count taken straight from the database. The menu test follows every main-frame
 * link it finds.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>The office's login, logout, frames, menu, dashboard and password mail (index.aspx, main.aspx, left.aspx, backindex.aspx).</summary>
    public class OfficeLoginTests : IClassFixture<OfficeSite>
    {
        private readonly OfficeSite office;

        public OfficeLoginTests(OfficeSite office)
        {
            this.office = office;
        }

        [Fact]
        public void TheInstallersAdministratorLogsIn()
        {
            // A good login answers with a page that leads on to main.aspx, and a wrong password
            // ends on error.aspx.
            Response login = office.Login("admin", "secret");
            Assert.Contains("main.aspx", login.Body);
            Assert.Equal("error.aspx", office.Login("admin", "wrong").Page);
            // a cookie made by hand with the administrator's id is no login
            string adminId = office.Scalar("select [ID] from [user] where [loginname]='admin'").ToString();
            Assert.Contains("window.location='index.aspx'", OfficeInquiryTests.Raw(office.Site, "office/user_edit.aspx?action=add", adminId));
            // without a login the dashboard and the frame page send only the way to the login page
            foreach (string page in new[] { "backindex", "masterpage" })
            {
                Assert.Equal("<script>window.location='index.aspx'</script>", OfficeInquiryTests.Raw(office.Site, "office/" + page + ".aspx", null));
            }
        }

        [Fact]
        public void LogoutEndsTheSession()
        {
            office.Login("admin", "secret");
            // After logout, main.aspx lands on index.aspx, and a page that needs a login answers
            // with the redirect script.
            Assert.Equal("index.aspx", office.Site.Get("office/main.aspx?action=loginout").Page);
            Assert.Contains("window.location='index.aspx'", office.Site.Get("office/user_edit.aspx?action=add").Body);
            // Logs in again, because the other tests in the class share this session.
            office.Login("admin", "secret");
        }

        [Fact]
        public void TheDashboardShowsTheRealCounts()
        {
            // Adds one inquiry dated today with state 0 and one with a fixed past date and state
            // 1, so exactly one row counts for the day link whatever the database already holds.
            // The date comes from the test machine's clock, which must agree with the site's day.
            office.Execute("insert into consult (theme,state,updatatime) values ('new',0,'" + DateTime.Now.ToString("yyyy-MM-dd") + " 08:00:00')");
            office.Execute("insert into consult (theme,state,updatatime) values ('old',1,'2020-01-02 08:00:00')");
            string body = office.Site.Get("office/backindex.aspx").Body;
            // Reads the digits in the span right after the link with this exact href. A missing
            // link gives an empty string, which fails the comparison.
            Func<string, string> shown = link => Regex.Match(body, "href='" + Regex.Escape(link) + "'><span[^>]*>(\\d+)<").Groups[1].Value;
            Assert.Equal(office.Scalar("select count(*) from consult").ToString(), shown("inquiry.aspx"));
            Assert.Equal("1", shown("inquiry.aspx?condition=day"));
            Assert.Equal(office.Scalar("select count(*) from consult where state=0").ToString(), shown("inquiry.aspx?condition=none"));
            Assert.Equal(office.Scalar("select count(*) from product").ToString(), shown("product.aspx?action=list"));
            // Featured and new are kept as the digits 2 and 1 inside the product's state text, so
            // the expected counts use like.
            Assert.Equal(office.Scalar("select count(*) from product where state like '%2%'").ToString(), shown("product.aspx?actionform=where&featured_product=1"));
            Assert.Equal(office.Scalar("select count(*) from product where state like '%1%'").ToString(), shown("product.aspx?actionform=where&new_product=1"));
        }

        [Fact]
        public void TheMenuOpensEachSection()
        {
            string main = office.Site.Get("office/main.aspx").Body;
            Assert.Contains("href=\"company.aspx\" target=\"main-frame\"", main);
            Assert.Contains("src=\"left.aspx\"", main);
            Assert.Equal(200, office.Site.Get("office/bar.aspx").Status);
            Assert.Equal(200, office.Site.Get("office/masterpage.aspx").Status);
            string left = office.Site.Get("office/left.aspx").Body;
            // Every page named here must be linked from the left menu. The names are checked
            // exactly as the site writes them.
            foreach (string page in ("product category brand tag channel_category cloumn_news company contact home_meta advert firendlink inquiry inquiry_statistics statistics " +
                "setting template custom_folder mail_template make_html database_backup services sms help_document user language").Split(' '))
            {
                Assert.Contains("href=\"" + page + ".aspx", left);
            }
            Assert.Equal("successful.aspx", office.Site.Get("office/main.aspx?action=cache").Page);
            // Collects every link aimed at main-frame from the frame page, the left menu and the
            // top menu. Group 1 is the page and group 2 its query, whose &amp; entities are turned
            // back into & before the request.
            foreach (Match link in Regex.Matches(main + left + office.Site.Get("office/topmenu.aspx").Body, "href=[\"']([a-z_]+\\.aspx)([^\"']*)[\"'] target=\"main-frame\""))
            {
                // main.aspx: logout and cache links; make_html.aspx generates the whole site. The sections' pages are written by other parts.
                if (link.Groups[1].Value != "main.aspx" && link.Groups[1].Value != "make_html.aspx" && File.Exists(office.Site.PathOf("office/" + link.Groups[1].Value)))
                {
                    Response section = office.Site.Get("office/" + link.Groups[1].Value + link.Groups[2].Value.Replace("&amp;", "&"));
                    // A section passes only with status 200, off the error page and with no script
                    // sending the browser to index.aspx. On failure the message shows the link and
                    // the page.
                    Assert.True(section.Status == 200 && section.Page != "error.aspx" && !section.Body.Contains("index.aspx'"), link.Value + "\n" + section.Body);
                }
            }
        }

        [Fact]
        public void APasswordIsRecoveredByMail()
        {
            string recover = "office/index.aspx?action=findpwd&username=admin&email=admin@example.com";
            Assert.Equal("error.aspx", office.Site.Get(recover).Page);   // no mail server set yet
            office.Execute("update config set smtphost='127.0.0.1', smtpemail='site@example.com', smtppassword='mailpass'");
            // With a mail server set, recovery still fails when the email does not match the user.
            Assert.Equal("error.aspx", office.Site.Get("office/index.aspx?action=findpwd&username=admin&email=other@example.com").Page);
            office.Site.Get(recover);
            // The recovery mail must reach the admin's address and carry the password the fixture
            // logs in with.
            string mail = office.Site.Mail.WaitFor("admin@example.com");
            Assert.NotNull(mail);
            Assert.Contains("secret", mail);
        }
    }
}
