/*
 * Exercises the back-office column pages and their news items over HTTP against the shared
 * OfficeSite fixture, checking results in the site's database. AddColumn and AddNews first fetch
 * the add form to see that it renders, post the insert, require successful.aspx, and then take the
 * new id as the largest ID in the table. They therefore expect no other row to be inserted between
 * the post and that query. English reads a language-2 field by building the _desc table name and
 * its key column from the base table name. Tests that need many rows insert them with raw SQL and
 * remove them in a finally block so later tests see the demo data unchanged.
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
    /// Back office columns and their news through HTTP: channel_category*.aspx, columndes_edit.aspx,
    /// cloumn_news.aspx and column_news_edit.aspx on an installed site (cn=1, en=2, demo data). The
    /// public column page is not in this branch, so what the public site would show is checked in the
    /// site's database.
    /// </summary>
    public class OfficeColumnTests : IClassFixture<OfficeSite>
    {
        // a 2x2 PNG
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAEElEQVR4nGP4z8AARAwQCgAf7gP9i18U1AAAAABJRU5ErkJggg==");
        readonly OfficeSite office;
        readonly WebSite site;

        public OfficeColumnTests(OfficeSite office)
        {
            this.office = office;
            site = office.Site;
        }

        /// <summary>
        /// Convert.ToInt32 makes counts and ids comparable with int literals whatever numeric type
        /// the provider returns.
        /// </summary>
        int Number(string sql)
        {
            return Convert.ToInt32(office.Scalar(sql));
        }

        string Text(string sql)
        {
            return Convert.ToString(office.Scalar(sql));
        }

        /// <summary>A field of the English row of a column (columncategory_desc) or a news item (columncategoryinf_desc).</summary>
        string English(string field, string table, int id)
        {
            // The table name is used twice: for example, "columncategory" reads
            // columncategory_desc where columncategoryid equals the id.
            return Text("select " + field + " from " + table + "_desc where languageid=2 and " + table + "id=" + id);
        }

        /// <summary>Adds a column in both languages through the add form; returns its id.</summary>
        int AddColumn(string name, string showtype, int parent = 0)
        {
            // The type selector (showtype) must be on the add form before the insert is posted.
            Assert.Contains("name=\"showtype\"", site.Get("office/channel_category_edit.aspx?action=add").Body);
            // Both language parents are set to the same value, and the language-2 name gets " en"
            // appended so tests can tell the two rows apart.
            Response done = site.Post("office/channel_category_edit.aspx?action=insert", "categoryName_1", name, "categoryName_2", name + " en",
                "category_1", parent.ToString(), "category_2", parent.ToString(), "showtype", showtype, "sort_order", "9");
            Assert.True(done.Page == "successful.aspx", done.Body);
            // The largest ID is taken as the column just added.
            return Number("select max(ID) from columncategory");
        }

        /// <summary>Adds a news item in both languages to a column, with a picture; returns its id.</summary>
        int AddNews(int column, string title)
        {
            Assert.Contains("name=\"file\"", site.Get("office/column_news_edit.aspx?action=add&columnid=" + column).Body);
            // An empty inf_id makes this an insert. Only language 1 gets a summary and body, and
            // the picture goes in the "file" field.
            Response done = site.Upload("office/column_news_edit.aspx?action=insert", "file", "photo.png", Png, "columnid", column.ToString(), "inf_id", "",
                "category_1", column.ToString(), "contentName_1", title, "contentName_2", title + " en", "abstract_1", "摘要", "contentDesc_1", "正文", "metaTitle_2", "t");
            Assert.True(done.Page == "successful.aspx", done.Body);
            return Number("select max(ID) from columncategoryinf");
        }

        [Fact]
        public void EveryPageAsksForLogin()
        {
            // A new WebClient has no session with the site, so each page must answer with a script
            // sending the browser to index.aspx.
            foreach (string page in new[] { "channel_category", "channel_category_edit", "channel_category_externallink", "channel_category_seo", "columndes_edit", "cloumn_news", "column_news_edit" })
                Assert.Contains("window.location='index.aspx'", new WebClient().DownloadString(site.BaseUrl + "office/" + page + ".aspx?id=4"));
            // Without a session the add page must stop before the closing html tag, not render the
            // form.
            Assert.DoesNotContain("</html>", new WebClient().DownloadString(site.BaseUrl + "office/column_news_edit.aspx?action=add&columnid=4"));
            Assert.Contains("单页栏目", site.Get("office/channel_category_singlepage.aspx").Body);
        }

        [Fact]
        public void ColumnsOfEachTypeAreAddedWithTheirContent()
        {
            // showtype 0, 1 and 2 give a news column, a single-page column and an external-link
            // column, each managed from a different page.
            int news = AddColumn("新闻栏目", "0"), single = AddColumn("单页栏目", "1"), link = AddColumn("外链栏目", "2");
            // A news column stores its manage link without the id; the list appends it, as the
            // next assertions show.
            Assert.Equal("cloumn_news.aspx?action=list&id=", Text("select manage_link from columncategory where ID=" + news));
            // A single-page column gets a default flag built from its id, for example
            // column-12.html for id 12.
            Assert.Equal("column-" + single + ".html", Text("select flag from columncategory where ID=" + single));
            string list = site.Get("office/channel_category.aspx?action=list").Body;
            Assert.Contains("cloumn_news.aspx?action=list&id=" + news + "\"", list);
            Assert.Contains("columndes_edit.aspx?columnid=" + single + "\"", list);
            Assert.Contains("channel_category_externallink.aspx?columnid=" + link + "\"", list);

            Assert.Contains("单页栏目 en", site.Get("office/columndes_edit.aspx?columnid=" + single).Body);
            Response done = site.Post("office/columndes_edit.aspx?action=update", "columnid", single.ToString(),
                "categoryName_1", "关于", "categoryDesc_1", "<p>单页正文</p>", "categoryName_2", "About", "categoryDesc_2", "<p>Text</p>");
            Assert.Equal("successful.aspx", done.Page);
            Assert.Equal("<p>Text</p>", English("description", "columncategory", single));
            // The redirect's otherurl parameter is a page relative to office/ and must load with
            // status 200.
            Assert.Equal(200, site.Get("office/" + done.Query("otherurl")).Status);

            Assert.Contains("外链栏目 en", site.Get("office/channel_category_externallink.aspx?columnid=" + link).Body);
            // The column id travels both in the query string and in the column_id field.
            done = site.Post("office/channel_category_externallink.aspx?action=update&columnid=" + link, "column_id", link.ToString(),
                "categoryName_1", "外链", "externallinks_1", "http://example.com/cn", "categoryName_2", "Link", "externallinks_2", "http://example.com/en");
            Assert.Equal("successful.aspx", done.Page);
            Assert.Equal("http://example.com/en", English("externallinks", "columncategory", link));
            Assert.Equal(200, site.Get("office/" + done.Query("otherurl")).Status);
        }

        [Fact]
        public void AColumnIsEditedFromItsOwnForm()
        {
            int first = AddColumn("编辑前", "0"), second = AddColumn("另一栏目", "0");
            Assert.Contains("value=\"编辑前 en\"", site.Get("office/channel_category_edit.aspx?action=edit&columnid=" + first).Body);
            // the second column's form opened meanwhile (another tab) must not change what the first form saves
            site.Get("office/channel_category_edit.aspx?action=edit&columnid=" + second);
            // The update is posted for the first column after the second one's form was opened;
            // the English name holds a quote and an ampersand.
            Response done = site.Post("office/channel_category_edit.aspx?action=update&columnid=" + first, "categoryName_1", "编辑后", "categoryName_2", "Edited \"A&B\"",
                "category_1", "4", "category_2", "4", "showtype", "1", "sort_order", "3");
            Assert.True(done.Page == "successful.aspx", done.Body);
            Assert.Equal("Edited \"A&B\"", English("name", "columncategory", first));
            // Read back into the edit form, the name must be HTML-encoded inside the value
            // attribute.
            Assert.Contains("value=\"Edited &quot;A&amp;B&quot;\"", site.Get("office/channel_category_edit.aspx?action=edit&columnid=" + first).Body);
            Assert.Equal("另一栏目", Text("select name from columncategory_desc where languageid=1 and columncategoryid=" + second));
            // The || operator joins parent, type and manage link into one string, showing that
            // changing showtype to 1 also switched the manage link to the single-page editor.
            Assert.Equal("4|1|columndes_edit.aspx?columnid=", Text("select parentid || '|' || type || '|' || manage_link from columncategory where ID=" + first));
        }

        [Fact]
        public void ColumnNamesMustBeGivenAndUnique()
        {
            int single = AddColumn("唯一单页", "1");
            // Refusals come back as an err parameter in the redirect query, read here through
            // Query.
            Response empty = site.Post("office/channel_category_edit.aspx?action=insert", "categoryName_1", "", "categoryName_2", "", "category_1", "0", "category_2", "0", "showtype", "0", "sort_order", "1");
            Assert.Equal("栏目名不能为空!", empty.Query("err"));
            // The language-1 name posted here already belongs to a column of the demo data.
            Response twice = site.Post("office/channel_category_edit.aspx?action=insert", "categoryName_1", "新闻动态", "categoryName_2", "x", "category_1", "0", "category_2", "0", "showtype", "0", "sort_order", "1");
            Assert.Equal("栏目名已存在!", twice.Query("err"));
            // Renaming through the single-page editor is held to the same uniqueness rule.
            Response taken = site.Post("office/columndes_edit.aspx?action=update", "columnid", single.ToString(), "categoryName_1", "新闻动态", "categoryName_2", "y");
            Assert.Equal("栏目名已存在!", taken.Query("err"));
            // After both refusals the name still appears on one description row only.
            Assert.Equal(1, Number("select count(*) from columncategory_desc where name='新闻动态'"));
        }

        [Fact]
        public void ColumnsAreReorderedHiddenAndShown()
        {
            int a = AddColumn("排序甲", "0"), b = AddColumn("排序乙", "0");
            // the list posts every column once per language
            Response done = site.Post("office/channel_category.aspx?action=order", "columnids", a.ToString(), "sortOrder[" + a + "]", "21", "columnids", b.ToString(), "sortOrder[" + b + "]", "20",
                "columnids", a.ToString(), "sortOrder[" + a + "]", "21", "columnids", b.ToString(), "sortOrder[" + b + "]", "20");
            Assert.Equal("排序成功!", done.Query("success"));
            // A count of 2 means both language rows of the column took the new order.
            Assert.Equal(2, Number("select count(*) from columncategory_desc where ordernumber=21 and columncategoryid=" + a));
            Assert.Equal(2, Number("select count(*) from columncategory_desc where ordernumber=20 and columncategoryid=" + b));
            // a sort field without a number keeps its column's order; a column without its English row is sorted in the other language
            office.Execute("delete from columncategory_desc where languageid=2 and columncategoryid=" + b);
            // a's order is "x", not a number, while b now has only its language-1 row left.
            done = site.Post("office/channel_category.aspx?action=order", "columnids", a.ToString(), "sortOrder[" + a + "]", "x", "columnids", b.ToString(), "sortOrder[" + b + "]", "22");
            Assert.Equal("排序成功!", done.Query("success"));
            Assert.Equal(2, Number("select count(*) from columncategory_desc where ordernumber=21 and columncategoryid=" + a));
            // A count of 1 shows b was ordered through its single remaining row.
            Assert.Equal(1, Number("select count(*) from columncategory_desc where ordernumber=22 and columncategoryid=" + b));

            Assert.Equal("successful.aspx", site.Get("office/channel_category.aspx?action=state&columnid=" + a + "&state=0").Page);
            Assert.Equal(0, Number("select state from columncategory where ID=" + a));
            // A hidden column is listed with a link that shows it again (state=1), drawn with the
            // op_view_off icon.
            Assert.Contains("columnid=" + a + "&state=1\"><span class=\"op_view_off\">", site.Get("office/channel_category.aspx").Body);
            site.Get("office/channel_category.aspx?action=state&columnid=" + a + "&state=1");
            Assert.Equal(1, Number("select state from columncategory where ID=" + a));
        }

        [Fact]
        public void SeoSettingsAreSavedAndAPageNameOfAnotherColumnRefused()
        {
            int column = AddColumn("优化栏目", "0");
            string form = site.Get("office/channel_category_seo.aspx?id=" + column).Body;
            // The form fills in the column's default flag.
            Assert.Contains("value=\"column-" + column + ".html\"", form);
            Response done = site.Post("office/channel_category_seo.aspx?action=update&id=" + column, "flag", "column-" + column + ".html",
                "metaTitle_1", "标题", "metaKeywords_1", "关键字", "metaDescription_1", "描述", "metaTitle_2", "Title", "metaKeywords_2", "Keys", "metaDescription_2", "Text");
            Assert.True(done.Page == "successful.aspx", done.Body);
            Assert.Equal("Keys", English("keywordsmark", "columncategory", column));
            // A flag posted without an extension is stored with ".html" added, as the next
            // assertion checks.
            done = site.Post("office/channel_category_seo.aspx?action=update&id=" + column, "flag", "our-news", "metaTitle_1", "标题", "metaTitle_2", "Title");
            Assert.Equal("successful.aspx", done.Page);
            Assert.Equal("our-news.html", Text("select flag from columncategory where ID=" + column));
            // "news" is the page name of another column, so the update is refused and the stored
            // flag is left as it was.
            Assert.Equal("error.aspx", site.Post("office/channel_category_seo.aspx?action=update&id=" + column, "flag", "news", "metaTitle_1", "x").Page);
            Assert.Equal("our-news.html", Text("select flag from columncategory where ID=" + column));
            // Opening the form without an id yields an err parameter rather than a page.
            Assert.Equal("页面不存在!", site.Get("office/channel_category_seo.aspx").Query("err"));
        }

        [Fact]
        public void DeletingAColumnDeletesItsSubColumnsAndTheirNews()
        {
            int parent = AddColumn("删除父栏目", "0");
            int child = AddColumn("删除子栏目", "0", parent);
            int item = AddNews(child, "子栏目新闻");
            // Only the parent is deleted; its child column and the child's news item must go with
            // it.
            Response done = site.Get("office/channel_category.aspx?action=del&columnid=" + parent);
            Assert.Equal("栏目分类信息删除成功!", done.Query("success"));
            Assert.Equal(0, Number("select count(*) from columncategory where ID in (" + parent + "," + child + ")"));
            Assert.Equal(0, Number("select count(*) from columncategory_desc where columncategoryid in (" + parent + "," + child + ")"));
            Assert.Equal(0, Number("select count(*) from columncategoryinf_desc where columncategoryinfid=" + item));
        }

        [Fact]
        public void NewsIsAddedWithAPictureFoundAndEdited()
        {
            int column = AddColumn("图片新闻", "0");
            int item = AddNews(column, "第一条新闻");
            string thumb = Text("select small_pic from columncategoryinf where ID=" + item);
            // The thumbnail path may use backslashes; they become slashes before PathOf maps it to
            // the disk.
            Assert.True(File.Exists(site.PathOf(thumb.Replace('\\', '/'))), thumb);
            Assert.Equal("第一条新闻 en", English("title", "columncategoryinf", item));
            Assert.Contains("第一条新闻", site.Get("office/cloumn_news.aspx?action=list&id=" + column).Body);
            // The public channel page of the default theme must list the new item too.
            Assert.Contains("第一条新闻", site.Get("themes/default/channel.aspx?columnid=" + column).Body);
            // The search text is percent-encoded because it is not ASCII.
            Assert.Contains("第一条新闻", site.Get("office/cloumn_news.aspx?action=search&id=" + column + "&searchtxt=" + Uri.EscapeDataString("第一")).Body);

            Assert.Contains("value=\"第一条新闻 en\"", site.Get("office/column_news_edit.aspx?action=edit&content_id=" + item + "&columnid=" + column).Body);
            // No file is sent, so the stored thumbnail must stay, which the assertion on small_pic
            // checks.
            Response done = site.Upload("office/column_news_edit.aspx?action=update", "file", "", new byte[0], "columnid", column.ToString(), "inf_id", item.ToString(),
                "category_1", column.ToString(), "is_bold", "1", "contentName_1", "改过的新闻", "contentName_2", "Edited news");
            Assert.True(done.Page == "successful.aspx", done.Body);
            Assert.Equal("Edited news", English("title", "columncategoryinf", item));
            Assert.Equal(1, Number("select is_bold from columncategoryinf where ID=" + item));
            Assert.Equal(thumb, Text("select small_pic from columncategoryinf where ID=" + item));
            // a drawing (.svg) is not stored as the news file
            done = site.Upload("office/column_news_edit.aspx?action=insert", "file", "drawing.svg", Encoding.UTF8.GetBytes("<svg xmlns=\"http://www.w3.org/2000/svg\"/>"), "columnid", column.ToString(), "inf_id", "",
                "category_1", column.ToString(), "contentName_1", "矢量图", "contentName_2", "Vector");
            Assert.True(done.Page == "successful.aspx", done.Body);
            // The newest item is the one just inserted with the .svg file, and its picture column
            // must be empty.
            Assert.Equal("", Text("select picture from columncategoryinf where ID=" + Number("select max(ID) from columncategoryinf")));
        }

        [Fact]
        public void NewsAndPictureThumbnailsAreRegenerated()
        {
            foreach (string action in new[] { "news_reimage", "column_reimage" })
            {
                string done = site.Get("office/reimage.aspx?action=" + action).Body;
                Assert.True(done.Contains("重新生成缩略图成功!"), done);
            }
        }

        [Fact]
        public void NewsAndPictureThumbnailsOfMoreThanOneBatchAreAllRegenerated()
        {
            // A column of type 3 is inserted directly so that the column_reimage action has
            // pictures to work through.
            office.Execute("insert into columncategory(parentid,cate_type,state,type,flag) values(0,1,1,3,'pictures.html')");
            int pictures = Number("select max(ID) from columncategory");
            // An image path already stored for products gives every inserted row a source picture.
            string picture = Text("select min(originalimage) from product_image");
            try
            {
                // Rows go to the first demo news column (type 0, cate_type 1) and to the new
                // picture column, one set per action.
                foreach (int column in new[] { Number("select min(ID) from columncategory where type=0 and cate_type=1"), pictures })
                {
                    // Forty-nine rows per column make the work longer than the first request
                    // handles, so a second request is needed.
                    for (int i = 0; i < 49; i++)
                    {
                        office.Execute("insert into columncategoryinf(columncategoryid,picture,color) values(" + column + ",'" + picture + "','batch')");
                    }
                }
                foreach (string action in new[] { "news_reimage", "column_reimage" })
                {
                    // The first request answers with a script redirect; its target is the next
                    // batch's URL.
                    string next = Regex.Match(site.Get("office/reimage.aspx?action=" + action).Body, "window.location='([^']+)'").Groups[1].Value;
                    // The redirect must carry imagenum=48, the position where the next batch
                    // starts, and that request must report success.
                    Assert.Contains("imagenum=48&", next);
                    string done = site.Get("office/" + next).Body;
                    Assert.True(done.Contains("重新生成缩略图成功!"), done);
                }
            }
            finally
            {
                // Rows are tagged with color 'batch', so this cleanup removes them even when an
                // assertion fails.
                office.Execute("delete from columncategoryinf where color='batch'");
                office.Execute("delete from columncategory where ID=" + pictures);
            }
        }

        [Fact]
        public void NewsIsReordered()
        {
            int column = AddColumn("排序新闻", "0");
            int a = AddNews(column, "新闻甲"), b = AddNews(column, "新闻乙");
            // the list posts every item once per language
            Response done = site.Post("office/cloumn_news.aspx?action=order&id=" + column + "&columnid=" + column, "column_id", b.ToString(), "sort_order[" + b + "]", "1",
                "column_id", a.ToString(), "sort_order[" + a + "]", "2", "column_id", b.ToString(), "sort_order[" + b + "]", "1", "column_id", a.ToString(), "sort_order[" + a + "]", "2");
            Assert.Equal("排序成功!", done.Query("success"));
            Assert.Equal(2, Number("select count(*) from columncategoryinf_desc where ordernumber=2 and columncategoryinfid=" + a));
            Assert.Equal(2, Number("select count(*) from columncategoryinf_desc where ordernumber=1 and columncategoryinfid=" + b));
            // backurl uses '|' in place of '&', so it is restored before the list is fetched
            // again.
            Assert.Contains("新闻乙", site.Get("office/" + done.Query("backurl").Replace('|', '&')).Body);
        }

        [Fact]
        public void NewsIsDeletedOneOrMany()
        {
            int column = AddColumn("删除新闻", "0");
            int a = AddNews(column, "新闻一"), b = AddNews(column, "新闻二"), c = AddNews(column, "新闻三");
            // Deleting one item returns both a backurl to the list and an otherurl to the add form
            // of the same column.
            Response done = site.Get("office/cloumn_news.aspx?action=del&content_id=" + a + "&id=" + column + "&columnid=" + column);
            Assert.Equal("栏目信息删除成功!", done.Query("success"));
            Assert.Equal(0, Number("select count(*) from columncategoryinf_desc where columncategoryinfid=" + a));
            Assert.Contains("新闻二", site.Get("office/" + done.Query("backurl").Replace('|', '&')).Body);
            Assert.Contains("name=\"columnid\" value=\"" + column + "\"", site.Get("office/" + done.Query("otherurl").Replace('|', '&')).Body);

            // del_list takes several ids as repeated columnids fields; with a deleted earlier, the
            // column must then have no news left.
            done = site.Post("office/cloumn_news.aspx?action=del_list&id=" + column + "&columnid=" + column, "columnids", b.ToString(), "columnids", c.ToString());
            Assert.Equal("successful.aspx", done.Page);
            Assert.Equal(0, Number("select count(*) from columncategoryinf where columncategoryid=" + column));
        }
    }
}
