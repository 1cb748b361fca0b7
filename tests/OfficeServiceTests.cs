/*
 * Tests the office's online service, SMS and help pages over HTTP on the shared OfficeSite
 * fixture. Apply runs at most once per database. It starts the IM service script with python3,
 * reads the URL the script prints and rewrites the site's web.config to use it. It then posts the
 * application form and expects the result page with shop code 1001. The script is killed
 * afterwards, so the service tests that call Apply work only on what the application stored in the
 * onlineservices column.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>
    /// The office's online service (services.aspx against the stand-in stubs/ImService), the SMS page
    /// and the help document, through HTTP on an installed site.
    /// </summary>
    public class OfficeServiceTests : IClassFixture<OfficeSite>
    {
        private readonly OfficeSite office;

        public OfficeServiceTests(OfficeSite office)
        {
            this.office = office;
        }

        /// <summary>
        /// Applies for the online service through services.aspx once per site, with the IM stand-in
        /// on a free port and the site copy's appSetting imservice pointing at it.
        /// </summary>
        private void Apply()
        {
            // A non-empty onlineservices column means an earlier test already applied, so the
            // script is not started again.
            if (Convert.ToString(office.Scalar("select [onlineservices] from [config]")) != "")
            {
                return;
            }
            ProcessStartInfo info = new ProcessStartInfo("python3", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../stubs/ImService/im_service.py")) + " 0");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            using (Process im = Process.Start(info))
            {
                try
                {
                    // The URL is the third space-separated word of the script's first output line.
                    string url = im.StandardOutput.ReadLine().Split(' ')[2];
                    string config = office.Site.PathOf("web.config");
                    // written aside and renamed over, so the running site never reads half a file
                    File.WriteAllText(config + ".new", File.ReadAllText(config).Replace("http://127.0.0.1:8090/cimls/", url));
                    File.Replace(config + ".new", config, null);
                    string form = office.Site.Get("office/services.aspx").Body; Assert.True(form.Contains("name=\"company_name\""), form + office.Site.Logs());
                    Response applied = office.Site.Post("office/services.aspx?action=promiss", "company_name", "Acme Ltd");
                    Assert.True(applied.Page == "services_content.aspx", applied.Body + office.Site.Logs());
                    Assert.Contains("1001", applied.Body);
                }
                finally
                {
                    // Killing the script in finally ends it even when an assertion fails.
                    im.Kill();
                }
            }
        }

        [Fact]
        public void ApplyingForTheOnlineServiceStoresTheShopsCodes()
        {
            Apply();
            Assert.Contains("Fps_Conf_shopId=1001\"></script>", Convert.ToString(office.Scalar("select [onlineservices] from [config]")));
            Assert.Equal("services_content.aspx", office.Site.Get("office/services.aspx").Page);
        }

        [Fact]
        public void TheOnlineServiceStateAndCodeAreEdited()
        {
            Apply();
            // Takes the field at index 11 of the comma-separated stored codes. The page must show
            // it HTML-encoded.
            string code2 = Convert.ToString(office.Scalar("select [onlineservices] from [config]")).Split(',')[11];
            Assert.Contains(System.Net.WebUtility.HtmlEncode(code2), office.Site.Get("office/services_content.aspx").Body);
            // The save sends state 0, that field unchanged and a new code_1. The new code must be
            // stored as sent and shown on the page.
            Response saved = office.Site.Post("office/services_content.aspx?action=info", "online_state", "0", "code_2", code2, "code_1", "<script>/* english */</script>");
            Assert.Equal("successful.aspx", saved.Page);
            Assert.Contains("<script>/* english */</script>", Convert.ToString(office.Scalar("select [onlineservices] from [config]")));
            Assert.Equal(0, Convert.ToInt32(office.Scalar("select [online_state] from [config]")));
            Assert.Contains("/* english */", office.Site.Get("office/services_content.aspx").Body);
            // a save edits the stored codes, not those an earlier page load read
            office.Execute("update [config] set [onlineservices]=replace([onlineservices], ',success,', ',renewed,')");
            office.Site.Post("office/services_content.aspx?action=info", "online_state", "1", "code_2", code2, "code_1", "<script>/* english */</script>");
            Assert.Contains(",renewed,", Convert.ToString(office.Scalar("select [onlineservices] from [config]")));
        }

        [Fact]
        public void TheSmsAndHelpPagesOpen()
        {
            Assert.Contains("sms.aspx?action=go", office.Site.Get("office/sms.aspx").Body);
            // The go action's answer, read without the fixture's session, is just the target it
            // sends the browser to.
            Assert.Equal("http://web.1681860.com/v2ad/", OfficeInquiryTests.Raw(office.Site, "office/sms.aspx?action=go", null));
            Assert.Contains("help_document.aspx?action=download", office.Site.Get("office/help_document.aspx").Body);
            Response doc = office.Site.Get("office/help_document.aspx?action=download");
            // The download is served as Instructions.doc, and its body must hold the document's
            // title text.
            Assert.Equal("Instructions.doc", doc.Page);
            Assert.Contains("网站管理后台使用说明", doc.Body);
        }
    }
}
