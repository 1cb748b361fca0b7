/*
 * Drives the office's settings, custom folder, static page generation and database backup pages
 * over HTTP against one installed site shared by every test in the class, then checks the results
 * in the database, in files under the site folder and in the pages the site serves. Save builds
 * the settings form that the tests post, and Config and ProductName read values back. Because the
 * site is shared, tests that switch on URL rewriting, hide categories, add products or change
 * powers restore the settings that later tests depend on, mostly in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>
    /// The office's site settings, custom URL folders, static HTML generation and database backups
    /// (setting.aspx, custom_folder.aspx, make_html.aspx, database_backup.aspx, database_download.aspx).
    /// </summary>
    public class OfficeSettingTests : IClassFixture<OfficeSite>
    {
        private readonly OfficeSite office;
        private readonly WebSite site;

        public OfficeSettingTests(OfficeSite office)
        {
            this.office = office;
            site = office.Site;
        }

        /// <summary>
        /// Sent as the content of the uploaded watermark file in the first test; the assertions
        /// only check that an upload path is stored and the file exists, never its content.
        /// </summary>
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        /// <summary>
        /// Saves the settings form (multipart, as the page posts it) with the current database type and,
        /// unless given, page sizes of 8 (the site divides by them).
        /// </summary>
        Response Save(string file, byte[] content, params string[] fields)
        {
            // The dbtype value follows Db.IsAccess, so every save posts the database type the run
            // actually uses.
            List<string> form = new List<string> { "action", "update", "dbtype", Db.IsAccess ? "access" : "mssql" };
            foreach (string size in new[] { "product_num", "news_num", "list_num" })
            {
                // Array.IndexOf gives -1 when the caller did not supply that field, and only then
                // is the default of 8 added. For example, Save("", ..., "news_num", "") gets
                // product_num=8 and list_num=8 from here, and news_num="" from the caller.
                if (Array.IndexOf(fields, size) < 0) form.AddRange(new[] { size, "8" });
            }
            form.AddRange(fields);
            // The file goes in the watermark_value part; callers that change no watermark pass an
            // empty name and an empty byte array.
            return site.Upload("office/setting.aspx", "watermark_value", file, content, form.ToArray());
        }

        object Config(string column)
        {
            // The column text is put straight into the query, and the raw provider value is
            // returned, so callers convert it or compare it as a string.
            return office.Scalar("select " + column + " from config");
        }

        string ProductName
        {
            // Product 1's name in language 2; the tests use it to recognise that a product page,
            // rewritten or static, really shows that product.
            get { return (string)office.Scalar("select [name] from product_desc where productid=1 and languageid=2"); }
        }

        [Fact]
        public void SettingsAndTheWatermarkAreStored()
        {
            Assert.Contains("name=\"small_img_thumb_width\"", site.Get("office/setting.aspx").Body);
            Response saved = Save("mark.png", Png, "company_name", "Acme", "weburl", site.BaseUrl, "product_num", "12", "news_num", "7", "list_num", "9",
                "small_img_thumb_width", "120", "small_img_thumb_height", "90", "watermark_location", "9", "watermark_transparency", "60",
                "pseudo_static", "0", "pro_freq", "monthly", "smtp_host", "127.0.0.1", "smtp_email", "office@example.com", "smtp_password", "secret");
            Assert.True(saved.Page == "successful.aspx", saved.Body + site.Logs());
            site.Get("office/index.aspx?action=findpwd&username=admin&email=admin@example.com");
            // The password-reset mail proves the saved smtp_email is used as the sender.
            Assert.Contains("From: office@example.com", site.Mail.WaitFor("To: admin@example.com"));
            // Each saved number is read back from its own config column, which is not always named
            // like its form field (small_img_thumb_width goes to smallimg_width,
            // watermark_transparency to transparency).
            Assert.Equal("12|7|9|120|90|9|60", string.Join("|", Config("product_num"), Config("news_num"), Config("list_num"),
                Config("smallimg_width"), Config("smallimg_height"), Config("watermark_location"), Config("transparency")));
            Assert.Contains("|monthly|", (string)Config("sitemap"));
            Assert.Contains("1 / 1</p>", site.Get("themes/default/products.aspx?languageid=2").Body); // 10 products, 12 a page
            Assert.Equal(site.BaseUrl, Config("website"));
            // The save writes the site address into js/statistics.js between @@@ markers.
            Assert.Contains("\"@@@" + site.BaseUrl + "@@@\".replace(", File.ReadAllText(site.PathOf("js/statistics.js")));
            string mark = (string)Config("watermarkpic");
            Assert.StartsWith("upload/watermark_photo/", mark);
            Assert.True(File.Exists(site.PathOf(mark)));
            Assert.Contains("value=\"Acme\"", site.Get("office/setting.aspx").Body);

            // delimg1 removes the watermark: the column is emptied and the uploaded file is
            // deleted from disk.
            Assert.Equal("successful.aspx", Save("", new byte[0], "delimg1", "1", "pseudo_static", "0").Page);
            Assert.Equal("", Config("watermarkpic"));
            Assert.False(File.Exists(site.PathOf(mark)));

            // news_num was 7 after the first save, became 8 at the save just above (no news_num
            // field, so the default applied), and the empty value here leaves that 8 in place.
            Assert.Equal("successful.aspx", Save("", new byte[0], "pseudo_static", "0", "news_num", "").Page); // an empty number keeps the stored one
            Assert.Equal(8, Convert.ToInt32(Config("news_num")));
        }

        [Fact]
        public void CustomFoldersAndUrlRewritingChangeTheRules()
        {
            Assert.Contains("name=\"product_folder\"", site.Get("office/custom_folder.aspx").Body);
            Response changed = site.Post("office/custom_folder.aspx", "action", "update", "product_folder", "goods",
                "category_folder", "kinds", "columninf_folder", "", "column_folder", "");
            Assert.Equal("successful.aspx", changed.Page);
            // The folder mapping is kept in office/custom_folder.xml; folders posted empty keep no
            // custom name.
            Assert.Contains("<item name=\"product\" value=\"goods\" />", File.ReadAllText(site.PathOf("office/custom_folder.xml")));

            // Both switches together make the save write rewrite rules into web.config that use
            // the custom folder names goods and kinds, as the next two asserts show.
            Assert.Equal("successful.aspx", Save("", new byte[0], "pseudo_static", "1", "custom_url", "1").Page);
            string config = File.ReadAllText(site.PathOf("web.config"));
            Assert.Contains("<LookFor>~/goods/Product-([0-9]{1,}).html</LookFor>", config);
            Assert.Contains("<LookFor>~/([a-zA-Z]{2})/kinds/Category-([0-9]{1,})-([0-9]{1,}).html</LookFor>", config);
            // With rewriting on, the generator page answers with its message instead of generating
            // pages.
            Assert.Contains("伪静态不需要生成营销页面", site.Get("office/make_html.aspx?action=start").Body);
            // Turning rewriting on also places the theme's search.aspx in the site root as an
            // identical copy.
            Assert.Equal(File.ReadAllText(site.PathOf("themes/default/search.aspx")), File.ReadAllText(site.PathOf("search.aspx")));
            Assert.Contains(ProductName, site.Get("en/goods/Product-1.html").Body);

            // Empties the folders and turns rewriting off again, so the other tests in the class
            // see plain rules and static generation.
            site.Post("office/custom_folder.aspx", "action", "update", "product_folder", "", "category_folder", "", "columninf_folder", "", "column_folder", "");
            Assert.Equal("successful.aspx", Save("", new byte[0], "pseudo_static", "0").Page);
            Assert.DoesNotContain("<RewriterRule>", File.ReadAllText(site.PathOf("web.config")));
        }

        /// <summary>Turns URL rewriting on in the settings and applies the theme, as a user does.</summary>
        void RewriteAndApplyTheTheme()
        {
            // Rewriting is switched on in the settings first, and then the theme is applied; the
            // two tests below only check the served pages after both steps.
            Assert.Equal("successful.aspx", Save("", new byte[0], "weburl", site.BaseUrl, "pseudo_static", "1").Page);
            Assert.Equal("successful.aspx", site.Get("office/template.aspx?action=model&dir=default").Page);
        }

        [Fact]
        public void RewrittenColumnAddressesKeepTheLanguageFolder()
        {
            RewriteAndApplyTheTheme();
            // The rewritten column page keeps the en language folder in its address and still
            // serves the News column.
            Assert.Contains("<h2>News</h2>", site.Get("en/news-1.html").Body);
        }

        [Fact]
        public void RewrittenCategoryPageNamesMayHoldDashes()
        {
            // Gives the lowest-numbered category a language 2 page name that contains a dash. The
            // page is then requested at the root as digital-cameras-1.html, so the rule must not
            // cut the name at its first dash.
            office.Execute("update category_desc set pagename='digital-cameras' where languageid=2 and categoryid=(select min(ID) from category)");
            RewriteAndApplyTheTheme();
            Assert.Contains("<h2>Digital Cameras</h2>", site.Get("digital-cameras-1.html").Body);
        }

        [Fact]
        public void StaticPagesSitemapAndFeedAreGenerated()
        {
            // Sets the site address and turns rewriting off directly in the config table, so
            // generation writes static files with known page sizes.
            office.Execute("update config set website='" + site.BaseUrl + "', urlrewrite=0, product_num=8, news_num=5, list_num=20");
            Response made = site.Get("office/make_html.aspx?action=start");
            // The body of the generator's answer and the site logs are shown if the finishing text
            // is missing.
            Assert.True(made.Body.Contains("营销页面生成完成"), made.Body + site.Logs());
            // Every progress value the page writes into its setPgb calls must lie between 1 and
            // 100.
            foreach (Match bar in Regex.Matches(made.Body, "setPgb\\('pgbMain','(\\d+)'"))
            {
                Assert.InRange(int.Parse(bar.Groups[1].Value), 1, 100);
            }
            string sitemap = site.Get("sitemap.xml").Body;
            // The sitemap locations carry the port of the test server, so they are built from the
            // configured website address.
            Assert.Contains(":" + new Uri(site.BaseUrl).Port + "/Product-1.html</loc>", sitemap);
            Assert.DoesNotContain("<url />", sitemap);
            Assert.DoesNotContain("xmlns=\"\"", sitemap);
            Assert.Contains("/en/Product-", site.Get("en/sitemap.xml").Body);
            string feed = site.Get("feed.xml").Body;
            // The feed title is the address without its trailing slash, while its links keep the
            // slash before Product-.
            Assert.Contains("<title>" + site.BaseUrl.TrimEnd('/') + "</title>", feed);
            Assert.Contains("<link>" + site.BaseUrl + "Product-", feed);

            // The sitemap action can also be run on its own and reports success.
            Assert.Equal("successful.aspx", site.Get("office/make_html.aspx?action=sitemap").Page);
            Assert.DoesNotContain("生成失败", made.Body);
            Assert.Equal(200, site.Get("index.html").Status);
            Assert.Contains(ProductName, site.Get("en/Product-1.html").Body);
        }

        [Fact]
        public void AFlaggedProductOfAHiddenCategoryIsGeneratedWithoutItsCategory()
        {
            // The config update_flag is saved so the finally block can put it back.
            object flag = office.Scalar("select update_flag from config");
            office.Execute("update config set website='" + site.BaseUrl + "', urlrewrite=0, update_flag=0");
            office.Execute("update product set update_flag=1 where ID=(select min(ID) from product)");
            string hidden = office.Scalar("select categoryid from product where ID=(select min(ID) from product)").ToString();
            // Hides the category of the lowest-numbered product, which was flagged just above.
            // Generation must still finish, and the finally block shows the category again for the
            // other tests.
            office.Execute("update category set state=0 where ID=" + hidden);
            try
            {
                Response made = site.Get("office/make_html.aspx?action=start");
                Assert.True(made.Body.Contains("营销页面生成完成"), made.Body + site.Logs());
            }
            finally
            {
                office.Execute("update category set state=1 where ID=" + hidden);
                office.Execute("update config set update_flag=" + Convert.ToInt32(flag));
            }
        }

        [Fact]
        public void EveryPageIsTriedWhenABatchEndsAmongTheProductPages()
        {
            // a site address where nothing answers: each page fails at once and is listed at the end
            office.Execute("update config set website='http://127.0.0.1:9/', urlrewrite=0, product_num=8, news_num=5, list_num=20, update_flag=1");
            // Inserts 300 shown products into the lowest-numbered category with a recursive query.
            // This gives more product pages than one batch holds, so a batch ends partway through
            // them.
            office.Execute("insert into product(categoryid,type,state,isshow) with recursive n(i) as (select 1 union all select i+1 from n where i<300) " +
                "select (select min(ID) from category), 'BATCH', '', 1 from n");
            try
            {
                Response made = site.Get("office/make_html.aspx?action=start");
                // Each batch answer sends the browser on with window.location to a URL relative to
                // office/. The loop follows at most five of them until the finishing text appears.
                for (int i = 0; i < 5 && !made.Body.Contains("营销页面生成完成"); i++)
                {
                    made = site.Get("office/" + Regex.Match(made.Body, "window.location='([^']+)'").Groups[1].Value);
                }
                Assert.Contains("营销页面生成完成", made.Body);
                // The failure list must name the page of the highest product ID, the last BATCH
                // row inserted, which shows that the pages after a batch boundary were still
                // tried.
                Assert.Contains(" \\Product-" + office.Scalar("select max(ID) from product") + ".html", made.Body);
            }
            finally
            {
                office.Execute("delete from product where type='BATCH'");
                // Puts back the real site address and a set update_flag, since the first line of
                // this test changed both.
                office.Execute("update config set website='" + site.BaseUrl + "', update_flag=1");
            }
        }

        [Fact]
        public void WithoutTheirPowersTheSettingAndBackupPagesAreRefused()
        {
            // Alters the site_manage and database_manage powers for every user, so the
            // administrator's requests no longer pass those pages' power checks; the finally block
            // strips the first character to restore them.
            office.Execute("update user_power set power='x' + power where power in ('site_manage','database_manage')");
            try
            {
                foreach (string page in new[] { "setting.aspx", "database_backup.aspx", "database_download.aspx" })
                {
                    Assert.Equal("error.aspx", site.Get("office/" + page).Page);
                }
                // A refused post must also leave custom_folder.xml unchanged, not just show the
                // error page.
                Assert.Equal("error.aspx", site.Post("office/custom_folder.aspx", "action", "update", "product_folder", "refused").Page);
                Assert.DoesNotContain("refused", File.ReadAllText(site.PathOf("office/custom_folder.xml")));
            }
            finally
            {
                office.Execute("update user_power set power=substr(power, 2) where power in ('xsite_manage','xdatabase_manage')");
            }
        }

        [Fact]
        public void TheDatabaseIsBackedUpListedDownloadedAndDeleted()
        {
            string page = site.Get("office/database_backup.aspx").Body;
            // Unless Db.IsAccess is set, the backup page lists the database's tables, product_desc
            // among them.
            Assert.True(Db.IsAccess || page.Contains("product_desc"), page);
            // The backup name is taken from the form's own default in the path field; the expected
            // extension follows Db.IsAccess.
            string name = Regex.Match(page, "name=\"path\" value=\"([^\"]+)\"").Groups[1].Value;
            Assert.EndsWith(Db.IsAccess ? ".mdb" : ".bak", name);
            Response done = site.Post("office/database_backup.aspx", "action", "dobackup", "path", name);
            Assert.True(done.Page == "successful.aspx", done.Body + site.Logs());
            // Backing up again under the same name also succeeds, while an empty path gives the
            // error page.
            Assert.Equal("successful.aspx", site.Post("office/database_backup.aspx", "action", "dobackup", "path", name).Page); // again the same day
            Assert.Equal("error.aspx", site.Post("office/database_backup.aspx", "action", "dobackup", "path", "").Page);

            Assert.Contains(name, site.Get("office/database_download.aspx").Body);
            // The download serves the database file itself, whose first bytes are the SQLite
            // header.
            Assert.StartsWith("SQLite format 3", site.Get("office/database_download.aspx?action=download&file=" + name).Body);
            // Names that climb out of the backup folder are neither served nor deleted; keep.bak
            // in the site root survives the delete attempt.
            Assert.DoesNotContain("<configuration", site.Get("office/database_download.aspx?action=download&file=../web.config").Body);
            File.WriteAllText(site.PathOf("keep.bak"), "not a backup");
            Assert.Equal("error.aspx", site.Get("office/database_download.aspx?action=delete&file=../keep.bak").Page);
            Assert.True(File.Exists(site.PathOf("keep.bak")));
            Assert.Equal("successful.aspx", site.Get("office/database_download.aspx?action=delete&file=" + name).Page);
            // Backups live under backup/; once deleted, a second delete of the same name is an
            // error.
            Assert.False(File.Exists(site.PathOf("backup/" + name)));
            Assert.Equal("error.aspx", site.Get("office/database_download.aspx?action=delete&file=" + name).Page);
        }
    }
}
