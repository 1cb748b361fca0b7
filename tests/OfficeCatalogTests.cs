/*
 * Drives the back-office catalogue pages of an installed site over HTTP and checks the results
 * both in the rendered pages and in the database of the shared OfficeSite fixture. Each test
 * creates its own categories, brands or tags through the add helpers. These post the add form,
 * require a redirect to successful.aspx through Done, and then find the new id by querying for the
 * name just posted. Because that lookup matches on name, every test passes its own name, so the
 * shared database never answers with another test's row. The tests then drive the list, edit,
 * state, order, move, SEO and delete actions and assert on the stored columns.
 */
using System;
using System.IO;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>
    /// The office's catalogue pages through HTTP: categories (category*.aspx), brands (brand*.aspx)
    /// and tags (tag*.aspx) on an installed site (languages 1 = 中文, the default, and 2 = English).
    /// </summary>
    public class OfficeCatalogTests : IClassFixture<OfficeSite>
    {
        /// <summary>
        /// Bytes uploaded as every category picture and brand logo; only the file name sent with
        /// them varies, so the name alone decides how the site treats the upload.
        /// </summary>
        static readonly byte[] Gif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");
        private readonly OfficeSite office;
        private WebSite Site { get { return office.Site; } }

        public OfficeCatalogTests(OfficeSite office)
        {
            this.office = office;
        }

        /// <summary>
        /// Convert.ToString turns a null or DBNull result into an empty string, which the
        /// assertions comparing against "" rely on.
        /// </summary>
        private string Value(string sql)
        {
            return Convert.ToString(office.Scalar(sql));
        }

        /// <summary>
        /// The message carries the URL and body, so a test that lands on an error page shows why;
        /// the SEO test passes "error.aspx" to expect a refusal instead.
        /// </summary>
        private static void Done(Response r, string page = "successful.aspx")
        {
            Assert.True(r.Page == page, r.Url + "\n" + r.Body);
        }

        /// <summary>Adds a category through the form (picture optional) and returns its id.</summary>
        private string AddCategory(string name, string parent = "0", string file = "")
        {
            // Fields ending in _1 and _2 belong to the two languages. The language-1 name gets a
            // prefix, so only the language-2 row holds the bare name. With no file name an empty
            // byte array is sent, so the category gets no picture, and parent "0" puts it at the
            // top level.
            Done(Site.Upload("office/category_edit.aspx?action=insert&category_id=", "image", file, file == "" ? new byte[0] : Gif,
                "category_1", parent, "categoryName_1", "分类" + name, "abstract_1", "", "categoryDesc_1", "",
                "categoryName_2", name, "abstract_2", "", "categoryDesc_2", "", "cate_img", "", "sortOrder", "5"));
            // Matches the language-2 row, the only one holding the bare name.
            return Value("select categoryid from category_desc where name='" + name + "'");
        }

        private string AddBrand(string name, string file = "logo.gif")
        {
            // Always sends the picture bytes; passing a file name such as "logo.txt" tests whether
            // the site judges the upload by its extension.
            Done(Site.Upload("office/brand_edit.aspx?action=insert", "logo", file, Gif,
                "product_brand_id", "", "brandName_1", "品牌" + name, "brandName_2", name, "brand_logo", "", "sortOrder", "3"));
            return Value("select brandid from product_brand_desc where name='" + name + "'");
        }

        private string AddTag(string name)
        {
            // Tags have a single row in taglist, with the language as a column, so one name is
            // posted here instead of one per language.
            Done(Site.Post("office/tag_edit.aspx?action=insert", "tag_id", "", "language", "2", "tagName", name, "tagUrl", "http://example.com/" + name, "sort_order", "4"));
            return Value("select id from taglist where name='" + name + "'");
        }

        [Fact]
        public void CategoryIsAddedWithAPicture()
        {
            Response form = Site.Get("office/category_edit.aspx?action=add");
            // The add form must offer the fields of both languages before any insert is tried.
            Assert.Contains("name=\"category_1\"", form.Body);
            Assert.Contains("name=\"categoryName_2\"", form.Body);
            string id = AddCategory("Pictured", "0", "pic.gif");
            string picture = Value("select picture from category where id=" + id);
            // The stored path is relative to the site root; PathOf maps it to the disk so the file
            // itself can be checked.
            Assert.StartsWith("upload/photo/", picture);
            Assert.True(File.Exists(Site.PathOf(picture)));
            Assert.Contains("Pictured", Site.Get("office/category.aspx?action=list").Body);
        }

        [Fact]
        public void CategoryIsEditedAndKeepsItsPicture()
        {
            string id = AddCategory("Edited", "0", "pic.gif");
            string picture = Value("select picture from category where id=" + id);
            Response form = Site.Get("office/category_edit.aspx?action=edit&category_id=" + id);
            // The edit form carries the stored picture path as a field value, which the update
            // below posts back as cate_img.
            Assert.Contains("value=\"" + picture + "\"", form.Body);
            // No new file is sent, so the assertion on the picture column shows that an update
            // without an upload keeps the existing picture.
            Done(Site.Upload("office/category_edit.aspx?action=update&category_id=" + id, "image", "", new byte[0],
                "category_1", "0", "categoryName_1", "分类改", "abstract_1", "简介", "categoryDesc_1", "", "categoryName_2", "Edited2",
                "abstract_2", "", "categoryDesc_2", "", "cate_img", picture, "sortOrder", "8"));
            Assert.Equal("Edited2", Value("select name from category_desc where languageid=2 and categoryid=" + id));
            Assert.Equal("简介", Value("select summary from category_desc where languageid=1 and categoryid=" + id));
            Assert.Equal(picture, Value("select picture from category where id=" + id));
        }

        [Fact]
        public void CategoryIsHidden()
        {
            string id = AddCategory("Hidden");
            Done(Site.Get("office/category.aspx?action=state&category_id=" + id + "&state=0"));
            // Convert.ToInt64 evens out whichever numeric type the provider returns, so the
            // comparison is with 0L.
            Assert.Equal(0L, Convert.ToInt64(office.Scalar("select state from category where id=" + id)));
        }

        [Fact]
        public void CategoriesAreReordered()
        {
            string a = AddCategory("OrderA"), b = AddCategory("OrderB");
            // Ids are posted as a repeated categoryids field, and each new order goes in a field
            // named after its id, for example sortOrder[a] = 41.
            Done(Site.Post("office/category.aspx?action=order", "categoryids", a, "categoryids", b, "sortOrder[" + a + "]", "41", "sortOrder[" + b + "]", "40"));
            // One language row is checked for a and the other for b, so the new order must reach
            // both languages.
            Assert.Equal("41", Value("select ordernumber from category_desc where languageid=2 and categoryid=" + a));
            Assert.Equal("40", Value("select ordernumber from category_desc where languageid=1 and categoryid=" + b));
        }

        [Fact]
        public void CategoryIsMovedUnderAnother()
        {
            string parent = AddCategory("MoveTarget"), child = AddCategory("Moved");
            Response form = Site.Get("office/category_move.aspx?category_id=" + child);
            // The move form offers the other category as a target but never the category being
            // moved.
            Assert.Contains("<option value='" + parent + "'>", form.Body);
            Assert.DoesNotContain("<option value='" + child + "'", form.Body);
            Done(Site.Post("office/category_move.aspx?action=domove", "category_id", child, "target_category_id", parent));
            Assert.Equal(parent, Value("select parentid from category where id=" + child));
            Assert.Contains("Moved", Site.Get("office/category.aspx?category_id=" + parent).Body);
            form = Site.Get("office/category_move.aspx?category_id=" + child);
            // After the move, the form preselects the current parent.
            Assert.Contains("<option value='" + parent + "' selected='selected'>", form.Body);
            Assert.DoesNotContain("<option value='" + child + "'", form.Body);
        }

        [Fact]
        public void DeletingACategoryDeletesItsSubcategoryAndProducts()
        {
            string parent = AddCategory("Deleted"), child = AddCategory("DeletedChild", parent);
            foreach (string category in new[] { parent, child })
            {
                // Products are inserted directly, with type 'DEL', so the counts below can find
                // them without relying on ids.
                office.Execute("insert into product (categoryid, state, type) values (" + category + ", '1,2', 'DEL')");
                // max(id) picks the product inserted just before, so this line must follow that
                // insert immediately.
                office.Execute("insert into product_desc (productid, languageid, name) select max(id), 1, 'del' from product");
            }
            // Only the parent is deleted; the assertions require the child category, both
            // description rows and the products of both categories to go too.
            Done(Site.Get("office/category.aspx?action=del&category_id=" + parent));
            Assert.Equal("0", Value("select count(*) from category where id in (" + parent + "," + child + ")"));
            Assert.Equal("0", Value("select count(*) from category_desc where categoryid in (" + parent + "," + child + ")"));
            Assert.Equal("0", Value("select count(*) from product where type='DEL'"));
            Assert.Equal("0", Value("select count(*) from product_desc where name='del'"));
        }

        [Fact]
        public void DeletingACategoryDeletesEachOfItsSubcategories()
        {
            // Two children make sure the delete removes more than the first subcategory found.
            string parent = AddCategory("TwoKids"), a = AddCategory("KidA", parent), b = AddCategory("KidB", parent);
            Done(Site.Get("office/category.aspx?action=del&category_id=" + parent));
            Assert.Equal("0", Value("select count(*) from category where id in (" + parent + "," + a + "," + b + ")"));
        }

        [Fact]
        public void CategorySeoIsSavedAndADuplicatePageNameRefused()
        {
            string a = AddCategory("SeoA"), b = AddCategory("SeoB");
            Assert.Contains("name=\"metaKeywords_2\"", Site.Get("office/category_seo.aspx?id=" + a).Body);
            Done(Site.Post("office/category_seo.aspx?action=update", "category_id", a, "metaTitle_1", "标题", "metaKeywords_1", "k", "metaDescription_1", "d",
                "pagename_1", "seo-a-cn", "metaTitle_2", "Title", "metaKeywords_2", "k2", "metaDescription_2", "d2", "pagename_2", "seo-a-en"));
            Assert.Equal("Title", Value("select titlemark from category_desc where languageid=2 and categoryid=" + a));
            Assert.Equal("seo-a-cn", Value("select pagename from category_desc where languageid=1 and categoryid=" + a));
            Assert.Contains("seo-a-en", Site.Get("office/category_seo.aspx?id=" + a).Body);
            // Saving a category again with its own page names must still succeed.
            Done(Site.Post("office/category_seo.aspx?action=update", "category_id", a, "pagename_1", "seo-a-cn", "pagename_2", "seo-a-en"));
            // Category b asks for a's language-1 page name and must be refused with error.aspx.
            Done(Site.Post("office/category_seo.aspx?action=update", "category_id", b, "metaTitle_1", "", "metaKeywords_1", "", "metaDescription_1", "",
                "pagename_1", "seo-a-cn", "metaTitle_2", "", "metaKeywords_2", "", "metaDescription_2", "", "pagename_2", "seo-b"), "error.aspx");
            // b's language-2 page name does not clash, yet it stays empty, so a refused update
            // saves none of its fields.
            Assert.Equal("", Value("select pagename from category_desc where languageid=2 and categoryid=" + b));
        }

        [Fact]
        public void BrandIsAddedWithALogo()
        {
            Assert.Contains("name=\"brandName_2\"", Site.Get("office/brand_edit.aspx?action=add").Body);
            string id = AddBrand("Logoed");
            string logo = Value("select logo from product_brand where id=" + id);
            Assert.StartsWith("upload/photo/", logo);
            Assert.True(File.Exists(Site.PathOf(logo)));
            Assert.Contains("Logoed", Site.Get("office/brand.aspx?action=list").Body);
        }

        [Fact]
        public void BrandLogoOfAnotherFileTypeIsNotSaved()
        {
            // The same picture bytes, sent under a .txt name, must leave the logo column empty.
            string id = AddBrand("NoLogo", "logo.txt");
            Assert.Equal("", Value("select logo from product_brand where id=" + id));
        }

        [Fact]
        public void BrandIsEdited()
        {
            string id = AddBrand("BrandEdit");
            string logo = Value("select logo from product_brand where id=" + id);
            Assert.Contains("value=\"" + logo + "\"", Site.Get("office/brand_edit.aspx?action=edit&product_brand_id=" + id).Body);
            Done(Site.Upload("office/brand_edit.aspx?action=update", "logo", "", new byte[0],
                "product_brand_id", id, "brandName_1", "品牌改", "brandName_2", "BrandEdited", "brand_logo", logo, "sortOrder", "9"));
            Assert.Equal("BrandEdited", Value("select name from product_brand_desc where languageid=2 and brandid=" + id));
            Assert.Equal(logo, Value("select logo from product_brand where id=" + id));
        }

        [Fact]
        public void BrandLogoIsDeletedButNoFileOutsideUploadPhoto()
        {
            string id = AddBrand("LogoDrop"), logo = Value("select logo from product_brand where id=" + id);
            // A file at the site root, outside upload/photo, that the second delete request names
            // as the logo.
            File.WriteAllText(Site.PathOf("brand-keep.txt"), "keep");
            // Each pass posts delimg with a path: first the real logo, then the outside file; both
            // requests must still end on successful.aspx.
            foreach (string path in new[] { logo, "brand-keep.txt" })
            {
                Done(Site.Upload("office/brand_edit.aspx?action=update", "logo", "", new byte[0],
                    "product_brand_id", id, "brandName_1", "品牌删", "brandName_2", "LogoDrop", "brand_logo", path, "delimg", "1", "sortOrder", "9"));
            }
            // The real logo is removed from disk, while the file outside upload/photo survives.
            Assert.False(File.Exists(Site.PathOf(logo)));
            Assert.True(File.Exists(Site.PathOf("brand-keep.txt")));
        }

        [Fact]
        public void BrandsAreReordered()
        {
            string id = AddBrand("BrandOrder");
            // The same id and order appear twice, as the list posts them, and the order action
            // must still store 21.
            Done(Site.Post("office/brand.aspx?action=order", "brandids", id, "sortOrder[" + id + "]", "21", "brandids", id, "sortOrder[" + id + "]", "21"));
            Assert.Equal("21", Value("select ordernumber from product_brand_desc where languageid=2 and brandid=" + id));
        }

        [Fact]
        public void BrandIsDeleted()
        {
            string id = AddBrand("BrandDelete");
            Done(Site.Get("office/brand.aspx?action=del&product_brand_id=" + id));
            Assert.Equal("0", Value("select count(*) from product_brand where id=" + id));
            Assert.Equal("0", Value("select count(*) from product_brand_desc where brandid=" + id));
        }

        [Fact]
        public void TagIsAdded()
        {
            Assert.Contains("name=\"tagUrl\"", Site.Get("office/tag_edit.aspx?action=add").Body);
            string id = AddTag("TagAdded");
            // The language field of the add form becomes the tag's languageid.
            Assert.Equal("2", Value("select languageid from taglist where id=" + id));
            Assert.Contains("TagAdded", Site.Get("office/tag.aspx?action=list").Body);
        }

        [Fact]
        public void TagIsEdited()
        {
            string id = AddTag("TagEdit");
            Assert.Contains("TagEdit", Site.Get("office/tag_edit.aspx?action=edit&tag_id=" + id).Body);
            // An update can move a tag to the other language.
            Done(Site.Post("office/tag_edit.aspx?action=update", "tag_id", id, "language", "1", "tagName", "标签改", "tagUrl", "http://example.com/x", "sort_order", "6"));
            Assert.Equal("标签改", Value("select name from taglist where id=" + id));
            Assert.Equal("1", Value("select languageid from taglist where id=" + id));
        }

        [Fact]
        public void TagsAreReordered()
        {
            string a = AddTag("TagOrderA"), b = AddTag("TagOrderB");
            // Unlike categories and brands, tag ids go in a single comma-joined tagids field.
            Done(Site.Post("office/tag.aspx?action=order", "tagids", a + "," + b, "sort_order[" + a + "]", "31", "sort_order[" + b + "]", "30"));
            Assert.Equal("31", Value("select ordernumber from taglist where id=" + a));
            Assert.Equal("30", Value("select ordernumber from taglist where id=" + b));
        }

        [Fact]
        public void TagIsDeleted()
        {
            string id = AddTag("TagDelete");
            Done(Site.Get("office/tag.aspx?action=del&tag_id=" + id));
            Assert.Equal("0", Value("select count(*) from taglist where id=" + id));
        }
    }
}
