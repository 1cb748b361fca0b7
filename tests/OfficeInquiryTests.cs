/*
 * Drives the office's inquiry, statistics and mail-template pages over HTTP. Tests seed rows
 * directly in the database, then check page bodies, the page each request ends on, and the chart
 * files the statistics page writes. AddInquiry stores an inquiry as the public form would and
 * returns its ID. Raw makes a request outside the logged-in session to see what anonymous visitors
 * get, and office.As with office.Clerk runs steps as restricted administrators. Statistics tests
 * use dates in distant years or narrow ranges, so their counts are not mixed with rows other tests
 * in the shared fixture leave behind.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>
    /// The office's inquiries (list, filters, paging, reading, forwarding, deleting, statistics), the
    /// visit and keyword statistics and the mail templates, through HTTP on an installed site.
    /// </summary>
    public class OfficeInquiryTests : IClassFixture<OfficeSite>
    {
        private readonly OfficeSite office;

        public OfficeInquiryTests(OfficeSite office)
        {
            this.office = office;
        }

        /// <summary>An inquiry as the public inquiry form stores it; returns its id.</summary>
        private int AddInquiry(string theme, string country, DateTime time, bool read = false)
        {
            // Builds the insert by string concatenation, so the theme must not contain a single
            // quote. The country name must match a row of the country table. The product is the
            // one with the smallest ID. State is 1 for read and 0 for unread, and the time is
            // written as yyyy-MM-dd HH:mm:ss.
            office.Execute("insert into [consult]([productid],[theme],[content],[company],[name],[sex],[email],[countryid],[ipaddress],[state],[updatatime]) values ('"
                + office.Scalar("select min([ID]) from [product]") + "','" + theme + "','Please quote 100 pcs.','Acme Ltd','Smith',1,'smith@example.com',"
                + office.Scalar("select [ID] from [country] where [name]='" + country + "'") + ",'10.0.0.9'," + (read ? 1 : 0) + ",'" + time.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            // Assumes no other consult row was inserted between the insert and this read.
            return Convert.ToInt32(office.Scalar("select max([ID]) from [consult]"));
        }

        /// <summary>
        /// One GET with only the given use_id cookie (null: not logged in), redirects not followed:
        /// the Location header, or else the body.
        /// </summary>
        internal static string Raw(WebSite site, string path, string userId)
        {
            // A separate request with no cookie container sends only the use_id cookie added
            // below, never the fixture's session.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(site.BaseUrl + path);
            // With redirects off, a redirect's Location header can be returned instead of the
            // target page. A 4xx or 5xx status still makes GetResponse throw a WebException.
            request.AllowAutoRedirect = false;
            if (userId != null)
            {
                request.Headers.Add("Cookie", "use_id=" + userId);
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return response.Headers["Location"] ?? reader.ReadToEnd();
            }
        }

        [Fact]
        public void ListFiltersTodayAndUnread()
        {
            // One inquiry is new and unread, the other a year old and read, so each filter should
            // keep exactly one of them.
            AddInquiry("Today unread pumps", "Germany", DateTime.Now);
            AddInquiry("Old read valves", "Germany", DateTime.Now.AddYears(-1), true);
            string all = office.Site.Get("office/inquiry.aspx").Body;
            // An unread inquiry's title is printed in strong tags.
            Assert.Contains("<strong>Today unread pumps</strong>", all);
            Assert.Contains("Old read valves", all);
            Assert.Contains("Germany", all);
            // condition=day keeps only today's inquiries, and condition=none below keeps only
            // unread ones.
            string today = office.Site.Get("office/inquiry.aspx?condition=day").Body;
            Assert.Contains("Today unread pumps", today);
            Assert.DoesNotContain("Old read valves", today);
            string unread = office.Site.Get("office/inquiry.aspx?condition=none").Body;
            Assert.Contains("Today unread pumps", unread);
            Assert.DoesNotContain("Old read valves", unread);
        }

        [Fact]
        public void ListPagesByTwenty()
        {
            // Twenty-one matches are one more than a page of twenty. Each inquiry is a minute
            // older than the one before.
            for (int i = 1; i <= 21; i++)
            {
                // The trailing dot lets the regex count whole numbers, so "Paged inquiry 1." is
                // not matched inside "Paged inquiry 10.".
                AddInquiry("Paged inquiry " + i + ".", "Germany", DateTime.Now.AddMinutes(-i));
            }
            string first = office.Site.Get("office/inquiry.aspx?searchtext=Paged+inquiry").Body;
            Assert.Equal(20, Regex.Matches(first, "Paged inquiry \\d+\\.").Count);
            // The paging link keeps the search text and writes the ampersand as &amp; in the HTML.
            Assert.Contains("href=\"inquiry.aspx?page=2&amp;searchtext=Paged+inquiry\"", first);
            string second = office.Site.Get("office/inquiry.aspx?searchtext=Paged+inquiry&page=2").Body;
            Assert.Equal(1, Regex.Matches(second, "Paged inquiry \\d+\\.").Count);
            // The single match on page 2 is the first one inserted.
            Assert.Contains("Paged inquiry 1.", second);
        }

        [Fact]
        public void OpeningAnInquiryShowsItAndMarksItRead()
        {
            int id = AddInquiry("Read me crane", "Japan", DateTime.Now);
            Response page = office.Site.Get("office/inquiry_content.aspx?inquiry_id=" + id);
            Assert.Contains("Read me crane", page.Body);
            Assert.Contains("Please quote 100 pcs.", page.Body);
            Assert.Contains("mailto:smith@example.com", page.Body);
            Assert.Contains(">Japan<", page.Body);
            // Adds a product with only a type and links it to the inquiry through consult_product.
            // The content page lists linked products by that type.
            office.Execute("insert into [product]([type]) values ('Unnamed-7')");
            office.Execute("insert into [consult_product]([productid],[inquiryid],[number]) values (" + office.Scalar("select max([ID]) from [product]") + "," + id + ",'5')");
            Assert.Contains("<td>Unnamed-7</td>", office.Site.Get("office/inquiry_content.aspx?inquiry_id=" + id).Body);
            // The forward page shows the same inquiry.
            Assert.Contains("Read me crane", office.Site.Get("office/inquiry_transpond.aspx?inquiry_id=" + id).Body);
            // Opening the inquiry set its state to 1, so the unread filter no longer lists it.
            Assert.Equal(1, Convert.ToInt32(office.Scalar("select [state] from [consult] where [ID]=" + id)));
            Assert.DoesNotContain("Read me crane", office.Site.Get("office/inquiry.aspx?condition=none").Body);
        }

        [Fact]
        public void InquiriesAreDeletedFromTheListAndFromTheirPage()
        {
            int one = AddInquiry("Delete from list", "Germany", DateTime.Now);
            int two = AddInquiry("Delete from page", "Germany", DateTime.Now);
            // An inquiry can be deleted from the list page and from its own page, each with
            // action=del.
            Assert.Equal("successful.aspx", office.Site.Get("office/inquiry.aspx?action=del&inquiry_id=" + one).Page);
            Assert.Equal("successful.aspx", office.Site.Get("office/inquiry_content.aspx?action=del&inquiry_id=" + two).Page);
            Assert.Equal(0, Convert.ToInt32(office.Scalar("select count(*) from [consult] where [ID] in (" + one + "," + two + ")")));
        }

        [Fact]
        public void PagesCheckTheLoginAndThePowers()
        {
            // Without login, every listed page answers with a script that sends the browser to
            // index.aspx.
            foreach (string page in new[] { "inquiry", "inquiry_content", "inquiry_transpond", "inquiry_statistics", "statistics", "statistics_show", "mail_template" })
            {
                Assert.Contains("window.location='index.aspx'", Raw(office.Site, "office/" + page + ".aspx", null));
            }
            // On the forward page, output stops after that script, with no full HTML page
            // following.
            Assert.DoesNotContain("</html>", Raw(office.Site, "office/inquiry_transpond.aspx", null));
            int id = AddInquiry("Not for clerks", "Germany", DateTime.Now);
            // A clerk with no powers is refused deletion, reading and the mail templates.
            office.As(office.Clerk("clerk"), () =>
            {
                Assert.Equal("error.aspx", office.Site.Get("office/inquiry.aspx?action=del&inquiry_id=" + id).Page);
                Assert.Equal("error.aspx", office.Site.Get("office/inquiry_content.aspx?inquiry_id=" + id).Page);
                Assert.Equal("error.aspx", office.Site.Get("office/mail_template.aspx").Page);
            });
            // The inquiry_show power allows reading but not deleting.
            office.As(office.Clerk("reader", "inquiry_show"), () =>
            {
                Assert.Contains("Not for clerks", office.Site.Get("office/inquiry_content.aspx?inquiry_id=" + id).Body);
                Assert.Equal("error.aspx", office.Site.Get("office/inquiry_content.aspx?action=del&inquiry_id=" + id).Page);
            });
            // The inquiry survives both refused deletions.
            Assert.Equal(1, Convert.ToInt32(office.Scalar("select count(*) from [consult] where [ID]=" + id)));
        }

        [Fact]
        public void AnInquiryIsForwardedByMail()
        {
            // Points the site's mail settings at the local machine, so the test can capture the
            // sent message and find the configured sender address in it.
            office.Execute("update [config] set [smtphost]='127.0.0.1',[smtpemail]='office@example.com',[smtppassword]='secret'");
            int id = AddInquiry("Forward me boiler", "Germany", DateTime.Now);
            string form = office.Site.Get("office/inquiry_transpond.aspx?inquiry_id=" + id).Body;
            // The forward form offers the site's contact addresses as options for contact[].
            Assert.Contains("<option value='service@demo-site.example'>", form);
            Assert.Contains("Forward me boiler", form);
            // Posting a chosen contact with a subject and body sends the mail and ends on
            // successful.aspx.
            Response sent = office.Site.Post("office/inquiry_transpond.aspx?action=send&inquiry_id=" + id,
                "contact[]", "service@demo-site.example", "mail_subject", "Inquiry " + id, "mail_body", "Forwarded: Forward me boiler");
            Assert.Equal("successful.aspx", sent.Page);
            string mail = office.Site.Mail.WaitFor("service@demo-site.example");
            Assert.NotNull(mail);
            Assert.Contains("office@example.com", mail);
            // Without any contact[] the send is refused, and the validation message is carried in
            // the err query parameter.
            Response none = office.Site.Post("office/inquiry_transpond.aspx?action=send&inquiry_id=" + id, "mail_subject", "x", "mail_body", "x");
            Assert.Equal("error.aspx", none.Page);
            Assert.Equal("请选择邮箱地址!", none.Query("err"));
        }

        [Fact]
        public void AnEditedMailTemplateFillsTheForwardForm()
        {
            // Template 2 as shipped contains the {$subject} placeholder.
            string form = office.Site.Get("office/mail_template.aspx?template_id=2").Body;
            Assert.Contains("{$subject}", form);
            // The update needs the template's row ID, read from the form's id field.
            string id = Regex.Match(form, "name=\"id\" value=\"(\\d+)\"").Groups[1].Value;
            // Saves a body with the {$subject} and {$country} placeholders.
            Response saved = office.Site.Post("office/mail_template.aspx?action=update", "id", id, "selTemplate", "2", "mail_type", "1",
                "subject", "询盘转发", "content", "New inquiry: {$subject} from {$country}");
            Assert.Equal("successful.aspx", saved.Page);
            Assert.Contains("New inquiry: {$subject} from {$country}", office.Site.Get("office/mail_template.aspx?template_id=2").Body);
            int inquiry = AddInquiry("Template boiler", "Germany", DateTime.Now);
            // The forward form fills the placeholders with the inquiry's theme and country name.
            Assert.Contains("New inquiry: Template boiler from Germany", office.Site.Get("office/inquiry_transpond.aspx?inquiry_id=" + inquiry).Body);
        }

        [Fact]
        public void InquiryStatisticsChartByMonthAndByCountry()
        {
            // A year three ahead holds only these three inquiries, so the totals are exact.
            int year = DateTime.Now.Year + 3;
            AddInquiry("Stat 1", "Brazil", new DateTime(year, 2, 3, 10, 0, 0));
            AddInquiry("Stat 2", "Brazil", new DateTime(year, 2, 3, 11, 0, 0));
            AddInquiry("Stat 3", "Chile", new DateTime(year, 3, 9, 10, 0, 0));
            // The request is made for its side effect of writing Data.xml and Data2.xml. month=0
            // charts the whole year.
            office.Site.Get("office/inquiry_statistics.aspx?year=" + year + "&month=0");
            string byYear = ChartData("Data.xml");
            Assert.Contains(year + "年咨询信息统计(总数:3)", byYear);
            // For a whole year the labels are months: February holds 2 inquiries and March holds
            // 1.
            Assert.Contains("label=\"2\" value=\"2\"", byYear);
            Assert.Contains("label=\"3\" value=\"1\"", byYear);
            // Data2.xml counts inquiries per country over the same period.
            Assert.Contains("label=\"Brazil\" value=\"2\"", ChartData("Data2.xml"));
            Assert.Contains("label=\"Chile\" value=\"1\"", ChartData("Data2.xml"));
            // With month=2 the labels become days: 2 inquiries on the 3rd. Chile's only inquiry,
            // in March, drops out.
            office.Site.Get("office/inquiry_statistics.aspx?year=" + year + "&month=2");
            Assert.Contains(year + "年2月咨询信息统计(总数:2)", ChartData("Data.xml"));
            Assert.Contains("label=\"3\" value=\"2\"", ChartData("Data.xml"));
            Assert.DoesNotContain("Chile", ChartData("Data2.xml"));
        }

        [Fact]
        public void InquirySourceChartCountsEachCountryOnceWithinThePeriod()
        {
            // Two Peru inquiries fall in the chosen year and one five years earlier, so the period
            // limit decides the count.
            int year = DateTime.Now.Year + 2;
            AddInquiry("Source 1", "Peru", new DateTime(year, 4, 1, 10, 0, 0));
            AddInquiry("Source 2", "Peru", new DateTime(year, 5, 1, 10, 0, 0));
            AddInquiry("Source 3", "Peru", new DateTime(year - 5, 5, 1, 10, 0, 0));
            office.Site.Get("office/inquiry_statistics.aspx?year=" + year + "&month=0");
            string byYear = ChartData("Data2.xml");
            // Peru appears once with the total of 2, not once per inquiry or with the earlier one
            // included.
            Assert.Equal(1, Regex.Matches(byYear, "label=\"Peru\"").Count);
            Assert.Contains("label=\"Peru\" value=\"2\"", byYear);
            office.Site.Get("office/inquiry_statistics.aspx?year=" + year + "&month=5");
            // With month=5 only the May inquiry counts.
            Assert.Contains("label=\"Peru\" value=\"1\"", ChartData("Data2.xml"));
        }

        /// <summary>A chart's data file as the statistics page wrote it (office/Data/).</summary>
        string ChartData(string file)
        {
            // Reads what the last statistics request wrote, so it must follow that request.
            return File.ReadAllText(office.Site.PathOf("office/Data/" + file));
        }

        [Fact]
        public void KeywordAndVisitStatisticsByDateRange()
        {
            // Each row is keyword|domain|ip|date. Three rows fall in June 2030 and one in July.
            // The last three are today's, with no keyword, and two of them have an empty ip.
            string[] rows = { "pumps|google.com|1.1.1.1|2030-06-10", "pumps|google.com|2.2.2.2|2030-06-20", "valves|bing.com|3.3.3.3|2030-06-11", "pumps|google.com|4.4.4.4|2030-07-01",
                "|||" + DateTime.Today.ToString("yyyy-MM-dd"), "|||" + DateTime.Today.ToString("yyyy-MM-dd"), "||5.5.5.5|" + DateTime.Today.ToString("yyyy-MM-dd") };
            foreach (string row in rows)
            {
                string[] f = row.Split('|');
                // Every row is stored at 00:30 of its date, and the fields come from the split
                // above.
                office.Execute("insert into [statistics]([referer],[pageurl],[ip],[search_text],[domain],[date_added]) values ('','/index.html','" + f[2] + "','" + f[0] + "','" + f[1] + "','" + f[3] + " 00:30:00')");
            }
            string range = "start_time=2030-06-01&end_time=2030-06-30";
            string keywords = office.Site.Get("office/statistics.aspx?" + range).Body;
            // Over June, pumps from its domain counts 2 because the July row falls outside the
            // range. valves counts 1.
            Assert.Contains("pumps</a></td><td>google.com</td><td>2</td>", keywords);
            Assert.Contains("valves</a></td><td>bing.com</td><td>1</td>", keywords);
            // With a keyword and domain, the page lists matching visits in the range: the June
            // address appears and the July one does not.
            string hits = office.Site.Get("office/statistics.aspx?search_text=pumps&domain=google.com&" + range).Body;
            Assert.Contains("2.2.2.2", hits);
            Assert.DoesNotContain("4.4.4.4", hits);
            // A fresh WebClient carries none of the session's cookies. Its response must not
            // include the filtered results of the previous request.
            Assert.DoesNotContain("2.2.2.2", new WebClient().DownloadString(office.Site.BaseUrl + "office/statistics.aspx")); // another request's results
            // The body is split at the "d2" marker, so visits[0] holds the first series and
            // visits[1] the second.
            string[] visits = office.Site.Get("office/statistics_show.aspx?range=month").Body.Split(new[] { "\"d2\"" }, StringSplitOptions.None);
            // Today has 3 rows but only 2 distinct ip values, the empty one and one address, which
            // matches the expected 3 and 2.
            Assert.Contains("[" + DateTime.Today.Day + ",3]", visits[0]);
            Assert.Contains("[" + DateTime.Today.Day + ",2]", visits[1]);
        }

        [Fact]
        public void KeywordListLinksTheNextPageWhenThereAreMoreKeywordsThanAPageHolds()
        {
            // Two keywords in March 2031, a month no other test uses.
            foreach (string word in new[] { "gears", "belts" })
            {
                office.Execute("insert into [statistics]([referer],[pageurl],[ip],[search_text],[domain],[date_added]) values ('','/','1.1.1.1','" + word + "','bing.com','2031-03-03 10:00:00')");
            }
            // With both keywords in the range and pagenum=1, the list is expected to link page 2
            // with a next-page link.
            string first = office.Site.Get("office/statistics.aspx?start_time=2031-03-01&end_time=2031-03-31&pagenum=1").Body;
            Assert.Contains("&amp;page=2\">下一页</a>", first);
        }
    }
}
