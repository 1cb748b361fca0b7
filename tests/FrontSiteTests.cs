/*
 * Drives the installed demo site over HTTP and checks the rendered public pages against the demo
 * data: the home and company pages, product and category lists with paging and a brand filter,
 * product detail with its meta tags, news, search, inquiries with a captcha and mail, and the
 * theme switch that serves .html addresses. Every test shares one OfficeSite fixture, so rows and
 * config written by one test stay in the site's database for the next. Page asserts status 200 and
 * puts the server logs in the failure message. SecondBrand seeds its brands only once, and the
 * search pager test puts product_num back to 8 in a finally block.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>
    /// The public site (theme "default") on the installed demo site, through HTTP: each job on its
    /// theme page, and the .html addresses after the office applies the theme (URL rules).
    /// </summary>
    public class FrontSiteTests : IClassFixture<OfficeSite>
    {
        /// <summary>
        /// The theme pages are requested directly as .aspx files under this folder, without the URL
        /// rules; AppliedThemeServesHtmlAddressesInBothLanguages covers the .html addresses.
        /// </summary>
        const string Theme = "themes/default/";
        /// <summary>
        /// The fixture for the whole class. It gives the running site and its database, and
        /// anything written through it (brands, links, config) is still there in later tests.
        /// </summary>
        private readonly OfficeSite office;

        public FrontSiteTests(OfficeSite office)
        {
            this.office = office;
        }

        private WebSite Site { get { return office.Site; } }

        /// <summary>
        /// Fetches a path and fails unless the status is 200. The failure message carries the
        /// status, the body and the site's logs, so a broken page shows the server-side error. It
        /// returns the body for Contains and Count checks.
        /// </summary>
        private string Page(string path)
        {
            Response r = Site.Get(path);
            Assert.True(r.Status == 200, path + ": " + r.Status + "\n" + r.Body + Site.Logs());
            return r.Body;
        }

        /// <summary>
        /// Converts any scalar result to long, so count(*), max(ID) and min(ID) compare as one type
        /// whatever numeric type the provider returns.
        /// </summary>
        private long Id(string sql)
        {
            return Convert.ToInt64(office.Scalar(sql));
        }

        /// <summary>
        /// Counts literal occurrences of a text; Regex.Escape keeps characters such as '.', '?' or
        /// '-' literal. For example, a full product page yields 8 for "/Product-".
        /// </summary>
        private static int Count(string body, string text)
        {
            return Regex.Matches(body, Regex.Escape(text)).Count;
        }

        /// <summary>Loads a captcha image; its code, read from the session by a page put into the running copy.</summary>
        private string Captcha()
        {
            // The image is requested first so that the server makes a code and keeps it in the
            // session, and the GIF content type is checked. A one-line page that prints
            // Session["CheckCode"] is then written into the running copy and read over the same
            // client session. Without the image request the session holds no code to read.
            Assert.Equal("image/gif", Site.Get("securitycode.aspx").ContentType.ToLower());
            File.WriteAllText(Site.PathOf("captcha-code.aspx"), "<%@ Page Language=\"C#\" %><%= Session[\"CheckCode\"] %>");
            return Page("captcha-code.aspx").Trim();
        }

        /// <summary>Two brands (once); the first two products belong to the second. Its id.</summary>
        private long SecondBrand()
        {
            // Seeds only when no brand exists, because the fixture's database outlives one test. A
            // second call just returns the existing id and does not add more brands or move more
            // products.
            if (Id("select count(*) from product_brand") == 0)
            {
                foreach (string name in new[] { "品牌一", "品牌二" })
                {
                    // Each brand row is followed by its language-1 description, which finds the
                    // new brand through max(ID). The two inserts must therefore stay in this
                    // order.
                    office.Execute("insert into product_brand(logo) values('')");
                    office.Execute("insert into product_brand_desc(brandid,languageid,name,ordernumber) values((select max(ID) from product_brand),1,'" + name + "',1)");
                }
                // Moves the two lowest-ID products to the last inserted brand, which is the second
                // one. That gives the brand filter and the product page 2 products under it.
                office.Execute("update product set brandid=(select max(ID) from product_brand) where ID in (select ID from product order by ID limit 2)");
            }
            return Id("select max(ID) from product_brand");
        }

        [Fact]
        public void HomePageShowsCompanyProductsMenuLanguagesAdvertsLinksAndTags()
        {
            // Adds one friendly link and one tag in language 1 so the home page has one of each to
            // render. Both rows stay in the shared database.
            office.Execute("insert into friendlylink(languageid,name,url) values(1,'示例链接','http://link.example/')");
            office.Execute("insert into taglist(languageid,name,url) values(1,'数码','http://tag.example/')");
            string home = Page(Theme + "index.aspx");
            Assert.Contains("<title>NITC网络营销服务中心</title>", home);
            Assert.Contains("NITC是由示例科技有限公司", home);
            Assert.Contains("推荐产品", home);
            Assert.Contains("爱普生投影机", home);
            Assert.Contains(">产品展示</a>", home);
            Assert.Contains("/en/index.html\">English</a>", home);
            // The advert script address for the banner in language 1, with the ampersand
            // HTML-encoded as it appears in the markup.
            Assert.Contains("/vcall.aspx?languageid=1&amp;flag=banner", home);
            Assert.Contains("http://link.example/", home);
            Assert.Contains("http://tag.example/", home);
        }

        [Fact]
        public void AboutUsShowsTheCompanyIntroduction()
        {
            Assert.Contains("NITC发展历程", Page(Theme + "about-us.aspx"));
        }

        [Fact]
        public void ContactUsShowsCompanyAndContacts()
        {
            string page = Page(Theme + "contact-us.aspx");
            Assert.Contains("示例市中心路100号示例大厦20楼", page);
            Assert.Contains("王先生", page);
            Assert.Contains("service@demo-site.example", page);
        }

        [Fact]
        public void SitemapListsColumnsAndCategories()
        {
            string page = Page(Theme + "sitemap.aspx");
            Assert.Contains("新闻动态", page);
            Assert.Contains("数码摄像机", page);
        }

        [Fact]
        public void ProductListPagesAndFiltersByBrand()
        {
            string first = Page(Theme + "products.aspx");
            // Eight products show per page (product_num is 8, the value SearchPagerKeepsTheBrand
            // restores). So page one has 8 product links and a link to products-2.html, and page
            // two has the remaining 2.
            Assert.Equal(8, Count(first, "/Product-"));
            Assert.Contains("/products-2.html\">", first);
            Assert.Equal(2, Count(Page(Theme + "products.aspx?page=2"), "/Product-"));
            long brand = SecondBrand();
            string byBrand = Page(Theme + "products.aspx?brand=" + brand);
            Assert.Contains("<h2>品牌二</h2>", byBrand);
            // Only the two products that SecondBrand moved are listed under the second brand.
            Assert.Equal(2, Count(byBrand, "/Product-"));
        }

        [Fact]
        public void CategoryShowsSubcategoriesThenProducts()
        {
            // Adds a child with a language-1 name under the last top-level category. The parent's
            // page must link the child and, because it now has a subcategory, list no products
            // (checked below).
            long parent = Id("select max(ID) from category where parentid=0");
            office.Execute("insert into category(parentid) values(" + parent + ")");
            long child = Id("select max(ID) from category");
            office.Execute("insert into category_desc(categoryid,languageid,name,ordernumber) values(" + child + ",1,'单反相机',1)");
            string parentPage = Page(Theme + "category.aspx?category=" + parent);
            Assert.Contains("/Category-" + child + "-1.html\">单反相机</a>", parentPage);
            // The child has no description in language 2, yet its page in that language must still
            // answer 200.
            Page(Theme + "category.aspx?category=" + child + "&languageid=2");
            Assert.Equal(0, Count(parentPage, "/Product-"));
            // The lowest-ID category has enough products for a second page. Its page 2 shows 2
            // product links plus the category's page-1 address.
            long leaf = Id("select min(ID) from category");
            string second = Page(Theme + "category.aspx?category=" + leaf + "&page=2");
            Assert.Contains("<h2>数码相机</h2>", second);
            Assert.Equal(2, Count(second, "/Product-"));
            Assert.Contains("/Category-" + leaf + "-1.html\">", second);
        }

        [Fact]
        public void ProductPageShowsImagesBrandAndRelatedProducts()
        {
            // Runs SecondBrand so that the lowest-ID product, one of the two it moved, has a brand
            // to show.
            SecondBrand();
            long product = Id("select min(ID) from product");
            string page = Page(Theme + "product-show.aspx?id=" + product);
            Assert.Contains("<h2>佳能数码相机</h2>", page);
            Assert.Contains("/upload/photo/74a71471f1267f41799b35152f1ecec8.jpg", page);
            Assert.Contains("<span class=\"brand\">品牌二</span>", page);
            Assert.Contains("爱普生投影机", page);
            // The product page embeds the captcha image for its inquiry form.
            Assert.Contains("/securitycode.aspx", page);
            // An id with no product still answers 200.
            Assert.Equal(200, Site.Get(Theme + "product-show.aspx?id=99999").Status);
        }

        [Fact]
        public void SearchFindsProductsByNameAndPages()
        {
            // Search links are built from config.website, so it is pointed at the test site to
            // make the pager's link fetchable.
            office.Execute("update config set website='" + Site.BaseUrl + "'");
            string first = Page("search.aspx?languageid=2&searchtxt=o&category=0&brand=0");
            // 9 products in language 2 match "o": 8 on the first page and 1 on the next.
            Assert.Contains("Search: o (9)", first);
            Assert.Equal(8, Count(first, "/Product-"));
            // The pager's href is HTML-encoded, so it is decoded before it is compared and
            // fetched.
            string next = WebUtility.HtmlDecode(Regex.Match(first, "id=\"pagenext\" href=\"([^\"]*)\"").Groups[1].Value);
            Assert.Contains("/search.aspx?language=2&searchtxt=o&category=0&brand=0&page=2", next);
            Assert.Equal(1, Count(Page(next), "/Product-"));
        }

        [Fact]
        public void SearchPagerKeepsTheBrand()
        {
            long brand = SecondBrand();
            // With product_num=1 each page holds one product, so the 2 products of the brand
            // spread over two pages. The finally block restores 8 for the other tests.
            office.Execute("update config set website='" + Site.BaseUrl + "', product_num=1");
            try
            {
                string first = Page("search.aspx?languageid=1&searchtxt=&category=0&brand=" + brand);
                string next = WebUtility.HtmlDecode(Regex.Match(first, "id=\"pagenext\" href=\"([^\"]*)\"").Groups[1].Value);
                // The second page's heading still counts 2, which shows that the brand filter is
                // kept in the pager link.
                Assert.Contains(" (2)</h2>", Page(next));
            }
            finally
            {
                office.Execute("update config set product_num=8");
            }
        }

        [Fact]
        public void ProductPageWritesItsSeoTitleKeywordsAndDescription()
        {
            long product = Id("select max(ID) from product");
            // Sets the per-product title, keywords and description for language 1. The page must
            // write these in place of the defaults.
            office.Execute("update product_desc set titlemark='投影机特价', keywordsmark='投影机,爱普生', descriptionmark='爱普生投影机介绍' where languageid=1 and productid=" + product);
            string page = Page(Theme + "product-show.aspx?id=" + product);
            Assert.Contains("<title>投影机特价</title>", page);
            Assert.Contains("<meta name=\"keywords\" content=\"投影机,爱普生\" />", page);
            Assert.Contains("<meta name=\"description\" content=\"爱普生投影机介绍\" />", page);
        }

        [Fact]
        public void NewsColumnListsArticlesAndShowsOne()
        {
            // The news column is found by its flag. Its first page shows 5 articles and a link to
            // news-2.html.
            long column = Id("select ID from columncategory where flag='news.html'");
            string list = Page(Theme + "channel.aspx?columnid=" + column);
            Assert.Equal(5, Count(list, "/column_inf-"));
            Assert.Contains("/news-2.html\">", list);
            long article = Id("select min(ID) from columncategoryinf");
            string page = Page(Theme + "content.aspx?id=" + article);
            Assert.Contains("<h2>为什么NITC中心会研发NITC效益型网站系统？</h2>", page);
            Assert.Contains("NITC组建前一直从事网站建设服务", page);
            Assert.Contains("上一篇: <a href=", page);
            // Without an id the content page must not show the article.
            Assert.DoesNotContain("NITC组建前一直从事网站建设服务", Page(Theme + "content.aspx"));
            // An unknown column id must still load with status 200.
            Page(Theme + "channel.aspx?columnid=99999");
        }

        [Fact]
        public void InquiryWithCaptchaIsStoredAndMailedToTheContact()
        {
            // Points SMTP at the local host so the mailed inquiry can be read back through
            // Site.Mail.WaitFor.
            office.Execute("update config set smtphost='127.0.0.1', smtpemail='site@demo-site.example', smtppassword=''");
            long product = Id("select min(ID) from product");
            string basket = Page("inquiry.aspx?languageid=1&id=" + product);
            Assert.Contains("佳能数码相机", basket);
            Assert.Contains("name=\"subject\" required title=\"请输入主题！\"", basket);
            string code = Captcha();
            // The code lives only in the session: no CheckCode cookie exists after the image has
            // loaded.
            Assert.Null(Site.Cookies.GetCookies(new Uri(Site.BaseUrl))["CheckCode"]);
            long count = Id("select count(*) from consult");
            // Posts the full inquiry form for the product with quantity 3; only the confirmation
            // text varies between calls.
            Func<string, string> post = confirm => Site.Post("inquiry.aspx?action=insert&languageid=1", "subject", "Price list", "content", "Please send prices and sizes",
                "companyName", "Buyer Ltd", "name", "Li Lei", "sex", "1", "email", "li@buyer.example", "tel", "12345", "fax", "",
                "country", Id("select min(ID) from country").ToString(), "address", "8 Harbour Road", "website", "", "quantity_" + product, "3", "confirmText", confirm).Body;
            Assert.Contains("验证码错误！", post(code + "X"));
            // A client-set CheckCode cookie that matches the posted text is refused as well, so
            // the code is checked against the session alone.
            Site.Cookies.Add(new Uri(Site.BaseUrl), new Cookie("CheckCode", "ABCD"));
            Assert.Contains("验证码错误！", post("ABCD"));
            // Neither refused post added a row.
            Assert.Equal(count, Id("select count(*) from consult"));
            // The real code succeeds, adding one consult row and a consult_product row with number
            // 3.
            Assert.Contains("您的询盘已提交成功", post(code));
            Assert.Equal(count + 1, Id("select count(*) from consult"));
            Assert.Equal("3", office.Scalar("select number from consult_product where productid=" + product));
            // The mail goes to the contact address from the demo data. WaitFor can give null, so
            // the failure message shows whatever arrived.
            string mail = Site.Mail.WaitFor("service@demo-site.example");
            Assert.True(mail != null && mail.Contains("8 Harbour Road"), mail);
        }

        [Fact]
        public void QuickInquiryWithoutACountryIsMailed()
        {
            office.Execute("update config set smtphost='127.0.0.1', smtpemail='site@demo-site.example', smtppassword=''");
            string code = Captcha();
            // The quick form is a GET with action=inf and no country. It still needs the session's
            // captcha code and must produce a mail.
            Assert.Contains("您的询盘已提交成功", Page("inquiry.aspx?action=inf&languageid=1&subject=Quick&content=Call%20and%20ask&tel=555&email=quick@buyer.example&confirm=" + code));
            Assert.NotNull(Site.Mail.WaitFor("quick@buyer.example"));
        }

        [Fact]
        public void ThemeListPassesOverAFolderWithoutConfigAndNoFolderOutsideThemesIsApplied()
        {
            // An empty theme folder without its config must not break the theme list. The finally
            // block removes it so later tests see only default.
            Directory.CreateDirectory(Site.PathOf("themes/empty"));
            try
            {
                Assert.Contains("/themes/default/screenshot.jpg", Page("office/template.aspx"));
            }
            finally
            {
                Directory.Delete(Site.PathOf("themes/empty"));
            }
            // Asking to apply a folder outside themes ends on error.aspx, and config.template
            // stays default.
            Assert.Equal("error.aspx", Site.Get("office/template.aspx?action=model&dir=../upload").Page);
            Assert.Equal("default", office.Scalar("select template from config"));
        }

        [Fact]
        public void AppliedThemeServesHtmlAddressesInBothLanguages()
        {
            // Turns on URL rewriting, then applies the default theme (successful.aspx). After
            // that, the .html addresses below must reach the theme pages.
            office.Execute("update config set urlrewrite=1");
            Assert.Contains("/themes/default/screenshot.jpg", Page("office/template.aspx"));
            Assert.Equal("successful.aspx", Site.Get("office/template.aspx?action=model&dir=default").Page);
            long product = Id("select min(ID) from product");
            long category = Id("select min(ID) from category");
            Assert.Contains("<title>NITC网络营销服务中心</title>", Page("index.html"));
            Assert.Equal(8, Count(Page("products-1.html"), "/Product-"));
            Assert.Contains("<h2>佳能数码相机</h2>", Page("Product-" + product + ".html"));
            Assert.Contains("<h2>数码相机</h2>", Page("Category-" + category + "-1.html"));
            Assert.Contains("NITC发展历程", Page("about-us.html"));
            Assert.Contains("NITC组建前一直从事网站建设服务", Page("column_inf-" + Id("select min(ID) from columncategoryinf") + ".html"));
            // The en/ prefix serves language 2, with its own title, menu and product name.
            string en = Page("en/index.html");
            Assert.Contains("<title>JALDENIA Web Marketing Service</title>", en);
            Assert.Contains(">Home</a>", en);
            Assert.Contains("<h2>Canon Digital Camera</h2>", Page("en/Product-" + product + ".html"));
            Assert.Contains("Mr.Wang", Page("en/contact-us.html"));
            // addresses no rule names go through the root index.aspx: a column flag, a product's page name
            Assert.Equal(5, Count(Page("news-1.html"), "/column_inf-"));
            Assert.Equal(5, Count(Page("news.html"), "/column_inf-"));
            // Gives the highest-ID product a language-1 page name, so its own .html address must
            // show that product.
            office.Execute("update product_desc set pagename='epson' where languageid=1 and productid=" + Id("select max(ID) from product"));
            Assert.Contains("<h2>爱普生投影机</h2>", Page("epson.html"));
            long last = Id("select max(ID) from category");
            // Does the same for the last category. last-1.html is its page 1, and its heading is
            // whatever name it has in language 1.
            office.Execute("update category_desc set pagename='last' where languageid=1 and categoryid=" + last);
            Assert.Contains("<h2>" + office.Scalar("select name from category_desc where languageid=1 and categoryid=" + last) + "</h2>", Page("last-1.html"));
        }
    }
}
