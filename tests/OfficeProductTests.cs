/*
 * Exercises the back office's product pages over HTTP on the shared OfficeSite fixture. Each step
 * is checked in the returned page, in the product tables through Q and in the upload folders on
 * disk. Add goes through Edit, which posts the product form as multipart for two languages with
 * empty attachment slots added. Add then reads the new id back by product name, so product names
 * must differ between tests. Picture draws small one-color images that the upload pages can
 * decode. Several tests that change config or languages, or add extra rows, restore or delete them
 * in finally blocks, because every test in the class shares one database.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>The back office's product pages: list, editor, image upload, thumbnails and Excel import.</summary>
    public class OfficeProductTests : IClassFixture<OfficeSite>
    {
        private readonly OfficeSite office;
        private readonly WebSite site;

        public OfficeProductTests(OfficeSite office)
        {
            this.office = office;
            site = office.Site;
        }

        /// <summary>
        /// Runs a scalar query and returns the result as a string. Convert.ToString gives an empty
        /// string for null or DBNull, and some tests compare against that.
        /// </summary>
        private string Q(string sql)
        {
            return Convert.ToString(office.Scalar(sql));
        }

        private string Leaf
        {
            // Picks the lowest category id that no other category names as its parent. Products
            // and imports are filed under this childless category.
            get { return Q("select min(c.[ID]) from [category] c where not exists (select * from [category] d where d.[parentid]=c.[ID])"); }
        }

        /// <summary>
        /// Draws a 40 by 30 picture in one color and encodes it in the given format.
        /// </summary>
        private static byte[] Picture(Color color, ImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(40, 30))
            using (MemoryStream stream = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(color);
                }
                bitmap.Save(stream, format);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Posts the product editor as multipart. Files are given as triples of field name, file
        /// name and bytes, and two empty attachment triples for file_url_1 and file_url_2 follow
        /// any given ones. The second language's name gets " en" and its page name "-en". The extra
        /// fields are appended after the fixed ones.
        /// </summary>
        private Response Edit(string action, string name, string pageName, object[] images, params string[] more)
        {
            // The category and brand field names end with the id of the language whose default
            // flag is 1.
            string lang = Q("select [ID] from [language] where [default]=1");
            List<object> files = new List<object>(images);
            files.AddRange(new object[] { "file_url_1", "", null, "file_url_2", "", null });
            List<string> fields = new List<string> { "category_" + lang, Leaf, "product_brand_id_" + lang, "0", "productName_1", name, "productName_2", name + " en",
                "pageName_1", pageName, "pageName_2", pageName + "-en", "product_type", "M-1", "minorder", "1", "price", "9", "sortOrder", "1", "imgUpMode", "1" };
            fields.AddRange(more);
            return site.Upload("office/product_edit.aspx?action=" + action, files.ToArray(), fields.ToArray());
        }

        /// <summary>Posts one product row of the import's confirm form, with its image path.</summary>
        private Response Import(string name, string image)
        {
            return site.Post("office/product_import.aspx?action=importinsert", "category_id", Leaf, "productids", "0", "name_1[0]", name, "name_2[0]", name, "image[0]", image);
        }

        /// <summary>Adds a product through the editor; returns its id.</summary>
        private string Add(string name, object[] images = null, params string[] more)
        {
            // A null images argument becomes an empty array, so only the two empty attachment
            // slots are posted.
            Response added = Edit("insert", name, name, images ?? new object[0], more);
            // On failure the message carries the page body and the site's logs.
            Assert.True(added.Page == "successful.aspx", added.Body + site.Logs());
            return Q("select [productid] from [product_desc] where [name]='" + name + "'");
        }

        [Fact]
        public void AddsAProductWithTwoImagesInTwoLanguages()
        {
            // Writes a red PNG as the watermark and turns watermarking on. The finally block turns
            // it off again by setting the location to 0.
            File.WriteAllBytes(site.PathOf("upload/watermark_photo/mark.png"), Picture(Color.Red, ImageFormat.Png));
            office.Execute("update [config] set [watermark_location]=9, [watermarkpic]='upload/watermark_photo/mark.png'");
            try
            {
                Response uploaded = site.Upload("office/upload.aspx", "Filedata", "a.jpg", Picture(Color.Blue, ImageFormat.Jpeg));
                // The upload page puts the saved paths, joined by |, in the value of the element
                // with id images. One uploaded picture must yield three paths.
                string paths = WebUtility.HtmlDecode(Regex.Match(uploaded.Body, "id=\"images\"[^>]*value=\"([^\"]+)\"").Groups[1].Value);
                Assert.Equal(3, paths.Split('|').Length);
                // The green picture is sent as file field image_1 and the uploaded blue one as
                // paths in goods[images][], so the product gets two images.
                string id = Add("双图产品", new object[] { "image_1", "b.jpg", Picture(Color.Green, ImageFormat.Jpeg) }, "goods[images][]", paths);
                Assert.Contains("<h2>双图产品 en</h2>", site.Get("themes/default/product-show.aspx?dir=en&id=" + id).Body);
                string pictures = Regex.Match(site.Get("themes/default/product-show.aspx?id=" + id).Body, "<p class=\"pics\">.*?</p>").Value;
                // Counts the img tags under upload/photo inside the pics paragraph. Both images
                // must be shown.
                Assert.Equal(2, Regex.Matches(pictures, "<img src=\"[^\"]*/upload/photo/").Count);
                Assert.Contains("<br />双图产品</a>", site.Get("search.aspx?languageid=1&searchtxt=" + Uri.EscapeDataString("双图产品")).Body);
                // Exactly one of the product's images is marked as default.
                Assert.Equal("1", Q("select count(*) from [product_image] where [defult_image]=1 and [productid]=" + id));
                Assert.True(File.Exists(site.PathOf(Q("select max([smallimage]) from [product_image] where [productid]=" + id))));
                // The watermark folder must hold at least one jpg besides the png mark.
                Assert.True(Directory.GetFiles(site.PathOf("upload/watermark_photo"), "*.jpg").Length > 0);
            }
            finally
            {
                office.Execute("update [config] set [watermark_location]=0");
            }
        }

        [Fact]
        public void AWidePictureIsShrunkWholeAndKeepsItsLastExtension()
        {
            byte[] wide;
            // A 2000 by 100 PNG whose left half is red and right half blue.
            using (Bitmap bitmap = new Bitmap(2000, 100))
            using (MemoryStream stream = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Red);
                    g.FillRectangle(Brushes.Blue, 1000, 0, 1000, 100);
                }
                bitmap.Save(stream, ImageFormat.Png);
                wide = stream.ToArray();
            }
            // The file name has two dots, and every saved path must end in .png, the part after
            // the last dot.
            string body = site.Upload("office/upload.aspx", "Filedata", "wide.photo.png", wide).Body;
            string[] paths = WebUtility.HtmlDecode(Regex.Match(body, "id=\"images\"[^>]*value=\"([^\"]+)\"").Groups[1].Value).Split('|');
            Assert.True(paths.Length == 3, body);
            foreach (string path in paths)
            {
                Assert.EndsWith(".png", path);
            }
            // Opens paths[1] as the shrunken picture. A pixel near its right edge must be blue,
            // which holds only if the whole width was scaled rather than the left part kept.
            using (Bitmap small = new Bitmap(site.PathOf(paths[1])))
            {
                Color right = small.GetPixel(small.Width - 2, small.Height / 2);
                Assert.True(right.B > 200 && right.R < 50, right.ToString());
            }
        }

        [Fact]
        public void EditsAProductAndDropsItsImage()
        {
            string id = Add("修改前", new object[] { "image_1", "c.jpg", Picture(Color.Red, ImageFormat.Jpeg) });
            Assert.Contains("value=\"修改前\"", site.Get("office/product_edit.aspx?action=edit&product_id=" + id).Body);
            string image = Q("select min([ID]) from [product_image] where [productid]=" + id);
            // The update keeps the old page name, sends the image id as default and empty
            // filepath_temp fields for both languages. Only the name changes.
            Response saved = Edit("update&product_id=" + id, "修改后", "修改前", new object[0], "is_default_img", image, "filepath_temp_1", "", "filepath_temp_2", "");
            Assert.True(saved.Page == "successful.aspx", saved.Body);
            Assert.Equal("修改后", Q("select [name] from [product_desc] where [languageid]=1 and [productid]=" + id));
            // The drop request redirects back to the editor and leaves no image row for the
            // product.
            Assert.Equal("product_edit.aspx", site.Get("office/product_edit.aspx?action=dorpimg&imageid=" + image + "&product_id=" + id).Page);
            Assert.Equal("0", Q("select count(*) from [product_image] where [productid]=" + id));
        }

        [Fact]
        public void UpdateWithNoFeatureTickedMakesTheDescriptionOfALanguageAddedLater()
        {
            string id = Add("后加语言");
            // Inserts a third language after the product exists, so the product has no description
            // in it until the update.
            office.Execute("insert into [language]([language_name],[directory],[state]) values('Deutsch','de',1)");
            string de = Q("select max([ID]) from [language]");
            try
            {
                // The update adds an empty attachment slot and a name for the new language, sends
                // no featured or new field, and must still create that language's product_desc
                // row.
                Response saved = Edit("update&product_id=" + id, "后加语言", "后加语言", new object[] { "file_url_" + de, "", null }, "productName_" + de, "Spät");
                Assert.True(saved.Page == "successful.aspx", saved.Body);
                Assert.Equal("Spät", Q("select [name] from [product_desc] where [languageid]=" + de + " and [productid]=" + id));
            }
            finally
            {
                // Descriptions are deleted first, then the language, so no description row is left
                // pointing at a removed language.
                office.Execute("delete from [product_desc] where [languageid]=" + de);
                office.Execute("delete from [language] where [ID]=" + de);
            }
        }

        [Fact]
        public void AttachmentsOfBothLanguagesKeepTheirOwnFilesAndOnlyDocumentTypesAreSaved()
        {
            // Each language gets its own pdf with different content. Each product_desc row's
            // filepath must lead to the file holding its own text.
            string id = Add("附件产品", new object[] { "file_url_1", "a.pdf", Encoding.UTF8.GetBytes("one"), "file_url_2", "b.pdf", Encoding.UTF8.GetBytes("two") });
            string path = "select [filepath] from [product_desc] where [productid]=" + id + " and [languageid]=";
            Assert.Equal("one", File.ReadAllText(site.PathOf(Q(path + "1"))));
            Assert.Equal("two", File.ReadAllText(site.PathOf(Q(path + "2"))));
            // An .ashx attachment is not stored, so filepath stays empty.
            id = Add("附件类型", new object[] { "file_url_1", "a.ashx", Encoding.UTF8.GetBytes("text") });
            Assert.Equal("", Q("select [filepath] from [product_desc] where [languageid]=1 and [productid]=" + id));
        }

        [Fact]
        public void AnAttachmentIsDeletedButNoFileOutsideItsUploadFolder()
        {
            string id = Add("删附件", new object[] { "file_url_1", "a.pdf", Encoding.UTF8.GetBytes("pdf") });
            string attachment = Q("select [filepath] from [product_desc] where [languageid]=1 and [productid]=" + id);
            // Writes a file in the site root, outside the upload folder.
            File.WriteAllText(site.PathOf("product-keep.txt"), "keep");
            // The same delete request is sent once with the real attachment path and once with the
            // root file in filepath_temp_1. Only the attachment may be removed.
            foreach (string path in new[] { attachment, "product-keep.txt" })
            {
                Response saved = Edit("update&product_id=" + id, "删附件", "删附件", new object[0], "filepath_temp_1", path, "delfile_1", "1");
                Assert.True(saved.Page == "successful.aspx", saved.Body);
            }
            // The image delete action is also tried on the root file, which must survive it too.
            site.Get("office/product_edit.aspx?action=delimg&images=product-keep.txt");
            Assert.False(File.Exists(site.PathOf(attachment)));
            Assert.True(File.Exists(site.PathOf("product-keep.txt")));
        }

        [Fact]
        public void MarksFeaturedAndNewHidesShowsAndReorders()
        {
            string id = Add("标记产品");
            // Sends one POST per action, each carrying sortOrder for the product. The order action
            // must write 77 to both language rows.
            foreach (string action in new[] { "featured", "new", "show", "order" })
            {
                Assert.Equal("successful.aspx", site.Post("office/product.aspx", "productids", id, "straction", action, "sortOrder[" + id + "]", "77").Page);
            }
            // Featured and new leave the digits 2 and 1 in the state text, and show sets isshow to
            // 1. The later unfeatured and hidden actions must undo the featured digit and isshow.
            Assert.Equal("1", Q("select count(*) from [product] where [state] like '%1%' and [state] like '%2%' and [isshow]=1 and [ID]=" + id));
            Assert.Equal("2", Q("select count(*) from [product_desc] where [ordernumber]=77 and [productid]=" + id));
            site.Post("office/product.aspx", "productids", id, "straction", "unfeatured");
            site.Post("office/product.aspx", "productids", id, "straction", "hidden");
            Assert.Equal("1", Q("select count(*) from [product] where [state] not like '%2%' and [isshow]=0 and [ID]=" + id));
        }

        [Fact]
        public void DeletesOneAndSelectedProducts()
        {
            string one = Add("删除甲"), other = Add("删除乙");
            // One product is deleted by GET with its id, the other through the list form's
            // del_list action. Both the descriptions and the product rows must be gone.
            Assert.Equal("successful.aspx", site.Get("office/product.aspx?straction=del&product_id=" + one).Page);
            Assert.Equal("successful.aspx", site.Post("office/product.aspx", "productids", other, "straction", "del_list").Page);
            Assert.Equal("0", Q("select count(*) from [product_desc] where [productid] in (" + one + "," + other + ")"));
            Assert.Equal("0", Q("select count(*) from [product] where [ID] in (" + one + "," + other + ")"));
        }

        [Fact]
        public void SearchesFiltersAndPagesTheList()
        {
            string id = Add("筛选甲");
            Add("筛选乙");
            site.Post("office/product.aspx", "productids", id, "straction", "featured");
            // The search must find the added product and leave out a product whose name does not
            // match.
            string found = site.Get("office/product.aspx?actionform=search&searchText1=筛选").Body;
            Assert.Contains("筛选乙", found);
            Assert.DoesNotContain("索尼数码摄像机", found);
            string featured = site.Get("office/product.aspx?actionform=where&featured_product=1&new_product=-1&state_product=-1&category_id=0&searchText=筛选").Body;
            Assert.Contains("筛选甲", featured);
            Assert.DoesNotContain("筛选乙", featured);
            // Listing the leaf category with 100 per page must include the second added product.
            Assert.Contains("筛选乙", site.Get("office/product.aspx?actionform=lx&category=" + Leaf + "&pagenum=100").Body);
            // With two per page, page 2 shows its number and links to page 3, so the list must
            // hold more than four products.
            Response second = site.Get("office/product.aspx?page=2&pagenum=2");
            Assert.Contains("第 2/", second.Body);
            Assert.Contains("product.aspx?page=3", second.Body);
        }

        [Fact]
        public void ImportsThreeProductsFromAnXls()
        {
            // The template download is served as product.xls.
            Assert.Equal("product.xls", site.Get("office/product_import.aspx?action=downloadexcel").Page);
            // products.xls is read from the folder above the test binaries.
            byte[] xls = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "products.xls"));
            Response confirm = site.Upload("office/product_import.aspx?action=importconfirm", "excelfile", "products.xls", xls, "category", Leaf);
            Assert.True(confirm.Body.Contains("Import Projector"), confirm.Body + site.Logs());
            List<string> form = new List<string>();
            // Copies every hidden, text and checkbox input of the confirm page into the next post
            // as name/value pairs, with HTML entities decoded. This submits the form unchanged.
            foreach (Match input in Regex.Matches(confirm.Body, "<input type=\"(?:hidden|text|checkbox)\" name=\"([^\"]+)\" value=\"([^\"]*)\""))
            {
                form.Add(input.Groups[1].Value);
                form.Add(WebUtility.HtmlDecode(input.Groups[2].Value));
            }
            Assert.Equal("successful.aspx", site.Post("office/product_import.aspx?action=importinsert", form.ToArray()).Page);
            Assert.Equal("1", Q("select [languageid] from [product_desc] where [name]='导入相机'"));
            Assert.Equal("2", Q("select [languageid] from [product_desc] where [name]='Import Notebook'"));
            string camera = Q("select [productid] from [product_desc] where [name]='导入相机'");
            // The imported camera must have one image and the featured digit 2 in its state.
            Assert.Equal("1", Q("select count(*) from [product_image] where [productid]=" + camera));
            Assert.Equal("1", Q("select count(*) from [product] where [state] like '%2%' and [ID]=" + camera));
        }

        [Fact]
        public void ImportedProductGetsTheBrandOfItsRow()
        {
            // An empty brand row is enough to get a new brand id.
            office.Execute("insert into [product_brand]([logo]) values ('')");
            string brand = Q("select max([ID]) from [product_brand]");
            Assert.Equal("successful.aspx", site.Post("office/product_import.aspx?action=importinsert", "category_id", Leaf, "productids", "0",
                "name_1[0]", "导入品牌", "name_2[0]", "Import Brand", "product_brand_id[0]", brand).Page);
            Assert.Equal(brand, Q("select [brandid] from [product] where [ID]=(select [productid] from [product_desc] where [name]='导入品牌')"));
        }

        [Fact]
        public void ImportWithoutAFileIsRefusedAndImagesItCannotMakeAreLeftOut()
        {
            // An empty upload is refused with the error page.
            Assert.Equal("error.aspx", site.Upload("office/product_import.aspx?action=importconfirm", "excelfile", "", new byte[0], "category", Leaf).Page);
            // Points watermarking at a picture file the test never writes.
            office.Execute("update [config] set [watermark_location]=9, [watermarkpic]='upload/watermark_photo/none.png'");
            try
            {
                // An existing image path imported while the watermark is missing, and a path with
                // no file, must both succeed. Neither may add an image row.
                Assert.Equal("successful.aspx", Import("无水印", Q("select min([originalimage]) from [product_image]")).Page);
            }
            finally
            {
                office.Execute("update [config] set [watermark_location]=0");
            }
            Assert.Equal("successful.aspx", Import("无图片", "upload/photo/none.jpg").Page);
            Assert.Equal("0", Q("select count(*) from [product_image] where [productid] in (select [productid] from [product_desc] where [name] in ('无水印','无图片'))"));
        }

        [Fact]
        public void AnImportedProductPastId32767GetsItsImage()
        {
            // A product row with id 40000 makes the next autoincrement id 40001, past 32767, the
            // largest signed 16-bit value.
            office.Execute("insert into [product]([ID]) values (40000)");
            try
            {
                Assert.Equal("successful.aspx", Import("大编号", Q("select min([originalimage]) from [product_image]")).Page);
                Assert.Equal("1", Q("select count(*) from [product_image] where [productid]=40001"));
            }
            finally
            {
                // Removes the rows from 40000 up in all three tables, image and description rows
                // before the products.
                foreach (string rows in new[] { "[product_image] where [productid]", "[product_desc] where [productid]", "[product] where [ID]" })
                {
                    office.Execute("delete from " + rows + ">=40000");
                }
                // Sets the sequence back to the highest remaining id, so later inserts get small
                // ids again.
                office.Execute("update sqlite_sequence set seq=(select max([ID]) from [product]) where name='product'");
            }
        }

        [Fact]
        public void ProductThumbnailsOfMoreThanOneBatchAreAllRegenerated()
        {
            // Adds 48 image rows with product id -1, all pointing at the same existing original.
            for (int i = 0; i < 48; i++)
            {
                office.Execute("insert into [product_image]([productid],[originalimage]) select -1, min([originalimage]) from [product_image]");
            }
            try
            {
                // The first page answers with a script redirect to the next batch. Its query must
                // carry imagenum=48, and following it once must finish the run.
                string next = Regex.Match(site.Get("office/reimage.aspx?action=product_reimage").Body, "window.location='([^']+)'").Groups[1].Value;
                Assert.Contains("imagenum=48&", next);
                string done = site.Get("office/" + next).Body;
                Assert.True(done.Contains("重新生成缩略图成功!"), done);
            }
            finally
            {
                office.Execute("delete from [product_image] where [productid]=-1");
            }
        }

        [Fact]
        public void RegeneratesProductThumbnails()
        {
            // The first image row's smallimage must change after regeneration and point at a file
            // that exists.
            string first = "select [smallimage] from [product_image] where [ID]=(select min([ID]) from [product_image])";
            string before = Q(first);
            string done = site.Get("office/reimage.aspx?action=product_reimage").Body;
            Assert.True(done.Contains("重新生成缩略图成功!"), done + site.Logs());
            Assert.NotEqual(before, Q(first));
            Assert.True(File.Exists(site.PathOf(Q(first))));
        }

        [Fact]
        public void ATakenPageNameAPictureThatIsNoImageAndAParentCategoryAreRefused()
        {
            Add("页面名称");
            // A second product with the first one's page name is refused.
            Assert.Equal("error.aspx", Edit("insert", "另一个", "页面名称", new object[0]).Page);
            // A text file sent as a picture answers with an element whose id is err.
            Assert.Contains("id=\"err\"", site.Upload("office/upload.aspx", "Filedata", "a.txt", Encoding.UTF8.GetBytes("text")).Body);
            int photos = Directory.GetFiles(site.PathOf("upload/photo")).Length;
            // With an empty cookie container the upload redirects to login. With the cookies Clerk
            // returns for viewer it ends on the error page.
            office.As(new CookieContainer(), () => Assert.Contains("window.location='index.aspx'", site.Upload("office/upload.aspx", "Filedata", "a.jpg", Picture(Color.Red, ImageFormat.Jpeg)).Body));
            office.As(office.Clerk("viewer"), () => Assert.Equal("error.aspx", site.Upload("office/upload.aspx", "Filedata", "a.jpg", Picture(Color.Red, ImageFormat.Jpeg)).Page));
            // Neither refused upload may leave a file in upload/photo.
            Assert.Equal(photos, Directory.GetFiles(site.PathOf("upload/photo")).Length);
            // A one-byte xls with category 0 is refused.
            Assert.Equal("error.aspx", site.Upload("office/product_import.aspx?action=importconfirm", "excelfile", "a.xls", new byte[1], "category", "0").Page);
        }
    }
}
