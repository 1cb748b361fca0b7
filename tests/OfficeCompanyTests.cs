/*
 * Exercises the back-office company pages of an installed site over HTTP and then checks what each
 * request left in the database and on disk. Tests send plain forms with site.Post or multipart
 * forms with site.Upload, and expect the request to end on successful.aspx or error.aspx. They
 * read stored values back with office.Scalar. All tests of the class share one OfficeSite through
 * xUnit's class fixture, so each test identifies its own rows by reading the highest ID just after
 * inserting them. Some steps run inside office.As with an administrator from office.Clerk, to show
 * that a page refuses actions the administrator's powers lack.
 */
using System;
using System.IO;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>
    /// Back office: company profile, contacts, home meta, adverts, friendly links and the one-key SEO
    /// check, through the office pages of an installed site (both languages, demo data).
    /// </summary>
    public class OfficeCompanyTests : IClassFixture<OfficeSite>
    {
        /// <summary>A 1x1 GIF.</summary>
        private static readonly byte[] Gif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");
        /// <summary>
        /// The shared fixture, used for direct SQL, for switching administrators and for reaching
        /// the site.
        /// </summary>
        private readonly OfficeSite office;
        /// <summary>
        /// Cached from office.Site so each test can make requests without going through the
        /// fixture.
        /// </summary>
        private readonly WebSite site;

        public OfficeCompanyTests(OfficeSite office)
        {
            this.office = office;
            site = office.Site;
        }

        /// <summary>A file input left empty, as a browser posts it beside the one file of Upload.</summary>
        private static string NoFile(string field)
        {
            // Closes the quoted field name and adds an empty filename attribute. If Upload writes
            // the name inside name="...", that part reads like a file input with no file chosen,
            // and the value passed after it is the empty content.
            return field + "\"; filename=\"";
        }

        private string Last(string table)
        {
            // Takes the highest ID as a string, ready to concatenate into URLs and SQL. It only
            // identifies a row just inserted while nothing else inserts into that table in
            // between.
            return office.Scalar("select max(ID) from " + table).ToString();
        }

        private void Ok(Response response)
        {
            // Passes the URL and body as the failure message, so a redirect to an error page shows
            // where and why the request ended.
            Assert.True(response.Page == "successful.aspx", response.Url + "\n" + response.Body);
        }

        [Fact]
        public void CompanyProfileIsSavedWithALogo()
        {
            // The form names fields with a language-ID suffix, so factorySize_2 shows that the
            // second demo language is offered.
            Assert.Contains("name=\"factorySize_2\"", site.Get("office/company.aspx").Body);
            // Sends one real file for language 1 and an empty file input for language 2. The page
            // should therefore store a new logo only for language 1.
            Ok(site.Upload("office/company.aspx?action=update", "image_1", "logo.gif", Gif, "postcode", "200000",
                "companyName_1", "华东公司", "companyName_2", "East Co", "abstract_2", "About us", NoFile("image_2"), ""));
            // A logo stored as a relative path under upload/photo/ must also exist on disk under
            // the site root.
            string logo = (string)office.Scalar("select logo from company_desc where languageid=1");
            Assert.StartsWith("upload/photo/", logo);
            Assert.True(File.Exists(site.PathOf(logo)));
            // The abstract_2 form field is stored in the summary column of the language-2 row.
            Assert.Equal("About us", office.Scalar("select summary from company_desc where languageid=2"));
            string page = site.Get("office/company.aspx").Body;
            Assert.Contains("East Co", page);
            // Office pages are one folder below the site root, so the stored relative path appears
            // with a ../ prefix.
            Assert.Contains("../" + logo, page);
            // The public about page, opened with dir=en, shows the language-2 company name saved
            // above.
            Assert.Contains("East Co", site.Get("themes/default/about-us.aspx?dir=en").Body);
        }

        [Fact]
        public void LogosOfBothLanguagesSavedInOnePostKeepTheirOwnFiles()
        {
            // Sends two files in one request. Stored paths that differ show that the second upload
            // did not overwrite or reuse the first language's file.
            Ok(site.Upload("office/company.aspx?action=update", new object[] { "image_1", "a.gif", Gif, "image_2", "b.gif", Gif }, "companyName_1", "华东公司", "companyName_2", "East Co"));
            Assert.NotEqual(office.Scalar("select logo from company_desc where languageid=1"), office.Scalar("select logo from company_desc where languageid=2"));
        }

        [Fact]
        public void DeletingALogoDeletesNoFileOutsideUploadPhoto()
        {
            // Places a file at the site root, then asks the page to delete language 1's logo while
            // claiming that this file is the logo. The file must still exist afterwards.
            File.WriteAllText(site.PathOf("company-keep.txt"), "keep");
            Ok(site.Upload("office/company.aspx?action=update", "image_1", "", new byte[0], "companyName_1", "华东公司", "companyName_2", "East Co",
                "company_logo_1", "company-keep.txt", "delimg_1", "1", NoFile("image_2"), ""));
            Assert.True(File.Exists(site.PathOf("company-keep.txt")));
        }

        [Fact]
        public void ProfileAndHomeMetaAreSavedForALanguageAddedAfterInstall()
        {
            // Adds a third language directly in the database. Its ID becomes the suffix of the
            // form fields, like the 1 and 2 of the demo languages.
            office.Execute("insert into language(language_name,directory,state) values('Deutsch','de',1)");
            string de = Last("language");
            try
            {
                // Each language's file input is sent, empty, so the page finds an image field for
                // every language it iterates over.
                Ok(site.Upload("office/company.aspx?action=update", "image_1", "", new byte[0], "companyName_" + de, "Ost GmbH", NoFile("image_2"), "", NoFile("image_" + de), ""));
                Assert.Equal("Ost GmbH", office.Scalar("select name from company_desc where languageid=" + de));
                // Home meta uses the same per-language suffix, so the new language's title must
                // land in its own homemark row.
                Ok(site.Post("office/home_meta.aspx?action=update", "metaTitle_" + de, "Startseite"));
                Assert.Equal("Startseite", office.Scalar("select titlemark from homemark where languageid=" + de));
            }
            finally
            {
                // Removes the added language even when an assertion fails, so later tests still
                // see only the two demo languages.
                office.Execute("delete from language where ID=" + de);
            }
        }

        [Fact]
        public void ContactsAreAddedEditedReorderedAndDeleted()
        {
            // Checks that the add form offers its full field set.
            Assert.Contains("name=\"aliwangwang\"", site.Get("office/contact_edit.aspx?action=add").Body);
            // Posts to the edit page with action=insert, then finds the new row through Last.
            Ok(site.Post("office/contact_edit.aspx", "action", "insert", "language", "2", "contact_person", "Ann Lee", "email", "ann@example.com", "state", "1", "sort_order", "5"));
            string id = Last("linkman");
            Assert.Contains("ann@example.com", site.Get("office/contact_edit.aspx?action=edit&contact_id=" + id).Body);
            // Update keeps the same ID and changes the name and the state. The list is then
            // checked for the new name.
            Ok(site.Post("office/contact_edit.aspx", "action", "update", "contact_id", id, "language", "2", "contact_person", "Bob Ray", "state", "0", "sort_order", "5"));
            // The order action reads each new position from a sort_order[ID] field keyed by the
            // row's ID.
            Ok(site.Post("office/contact.aspx?action=order", "contact_id", id, "sort_order[" + id + "]", "9"));
            Assert.Equal("9", office.Scalar("select ordernumber from linkman where ID=" + id).ToString());
            Assert.Contains("Bob Ray", site.Get("office/contact.aspx").Body);
            // Deletion is a plain GET with the ID. The list no longer showing the name confirms
            // that the row is gone.
            Ok(site.Get("office/contact.aspx?action=del&contact_id=" + id));
            Assert.DoesNotContain("Bob Ray", site.Get("office/contact.aspx").Body);
        }

        [Fact]
        public void HomeMetaIsSaved()
        {
            Assert.Contains("name=\"metaDescription_2\"", site.Get("office/home_meta.aspx").Body);
            // Keywords from metaKeywords_2 are stored in the keywordsmark column of the language-2
            // row.
            Ok(site.Post("office/home_meta.aspx?action=update", "metaTitle_1", "首页标题", "metaTitle_2", "Home title", "metaKeywords_2", "k1,k2", "metaDescription_2", "d"));
            Assert.Equal("k1,k2", office.Scalar("select keywordsmark from homemark where languageid=2"));
            Assert.Contains("Home title", site.Get("office/home_meta.aspx").Body);
        }

        [Fact]
        public void AdvertIsAddedEditedReorderedHiddenAndDeleted()
        {
            Assert.Contains("name=\"ad_file\"", site.Get("office/advert_edit.aspx?action=add").Body);
            // Inserts an advert with an uploaded picture. The stored filepath should sit under
            // upload/adfile/ and exist on disk.
            Ok(site.Upload("office/advert_edit.aspx", "ad_file", "ad.gif", Gif, "action", "insert", "name", "Spring sale", "language", "1",
                "location", "top", "type", "0", "link", "http://example.com/", "state", "1", "sort_order", "7"));
            string id = Last("advert");
            string file = (string)office.Scalar("select filepath from advert where ID=" + id);
            Assert.StartsWith("upload/adfile/", file);
            Assert.True(File.Exists(site.PathOf(file)));
            Assert.Contains("../" + file, site.Get("office/advert.aspx?action=list").Body);
            // The public advert call for language 1 and the top location renders the stored file,
            // with the advert name as the alt text.
            Assert.Contains(file + "\" alt=\"Spring sale", site.Get("vcall.aspx?languageid=1&flag=top").Body);
            Assert.Contains("Spring sale", site.Get("office/advert_edit.aspx?action=edit&ad_id=" + id).Body);
            // Updating with an empty file input must keep the existing filepath rather than clear
            // it, as checked on the next line.
            Ok(site.Upload("office/advert_edit.aspx", "ad_file", "", new byte[0], "action", "update", "ad_id", id, "name", "Summer sale", "language", "1",
                "location", "top", "type", "0", "link", "http://example.com/", "state", "1", "sort_order", "7"));
            Assert.Equal(file, office.Scalar("select filepath from advert where ID=" + id));
            // an administrator with the advert power but not the delete power lists, reorders and hides it
            office.As(office.Clerk("adman", "ad_manage"), () =>
            {
                Assert.Contains("../" + file, site.Get("office/advert.aspx?action=list").Body);
                Ok(site.Post("office/advert.aspx?action=order", "ad_id", id, "sort_order[" + id + "]", "3"));
                Ok(site.Get("office/advert.aspx?action=state&ad_id=" + id + "&state=0"));
                // The clerk lacks the delete power, so deletion ends on error.aspx and the advert
                // survives for the check below.
                Assert.Equal("error.aspx", site.Get("office/advert.aspx?action=del&ad_id=" + id).Page);
            });
            // Concatenates columns with the SQL || operator so one scalar checks five values. The
            // name comes from the update, order 3 and state 0 come from the clerk's actions, and
            // the location and language are unchanged.
            Assert.Equal("Summer sale|3|0|top|1", office.Scalar("select name || '|' || ordernumber || '|' || state || '|' || location || '|' || languageid from advert where ID=" + id));
            Ok(site.Get("office/advert.aspx?action=del&ad_id=" + id));
            // Deleting an ID whose row is already gone ends on error.aspx.
            Assert.Equal("error.aspx", site.Get("office/advert.aspx?action=del&ad_id=" + id).Page);
        }

        [Fact]
        public void AdvertNeedsAFile()
        {
            // An insert with no file at all is refused.
            Response r = site.Upload("office/advert_edit.aspx", "ad_file", "", new byte[0], "action", "insert", "name", "No file", "language", "1", "type", "0", "state", "1", "sort_order", "1");
            Assert.Equal("error.aspx", r.Page);
            // only pictures and Flash files are taken, by the name's last extension
            foreach (string name in new[] { "ad.config", "ad" })
            {
                // Each refused name uses the real GIF bytes, so the file name alone, not the
                // content, decides the refusal.
                Assert.Equal("error.aspx", site.Upload("office/advert_edit.aspx", "ad_file", name, Gif, "action", "insert", "name", "No file", "language", "1", "type", "0", "state", "1", "sort_order", "1").Page);
            }
            // None of the refused attempts may have stored a row.
            Assert.Equal(0L, Convert.ToInt64(office.Scalar("select count(*) from advert where name='No file'")));
            // A name with two dots passes because its last extension is gif. The stored path keeps
            // that extension.
            Ok(site.Upload("office/advert_edit.aspx", "ad_file", "spring.sale.gif", Gif, "action", "insert", "name", "Two dots", "language", "1", "type", "0", "state", "1", "sort_order", "1"));
            Assert.EndsWith(".gif", (string)office.Scalar("select filepath from advert where name='Two dots'"));
        }

        [Fact]
        public void FriendlyLinksAreAddedEditedReorderedAndDeleted()
        {
            Assert.Contains("name=\"url_logo\"", site.Get("office/firendlink_edit.aspx?action=add").Body);
            // The first link has a logo given as a URL and no file, and its name contains an
            // apostrophe to test encoding in the edit form.
            Ok(site.Upload("office/firendlink_edit.aspx", "link_img", "", new byte[0], "action", "insert", "language", "1", "link_name", "By'Url",
                "link_url", "http://a.example/", "url_logo", "http://a.example/logo.gif", "sort_order", "1"));
            string byUrl = Last("friendlylink");
            // The second link has an uploaded logo and an empty URL, so its logo must be stored
            // under upload/photo/.
            Ok(site.Upload("office/firendlink_edit.aspx", "link_img", "logo.gif", Gif, "action", "insert", "language", "2", "link_name", "ByUpload",
                "link_url", "http://b.example/", "url_logo", "", "sort_order", "2"));
            string byUpload = Last("friendlylink");
            string logo = (string)office.Scalar("select logo from friendlylink where ID=" + byUpload);
            Assert.True(logo.StartsWith("upload/photo/") && File.Exists(site.PathOf(logo)), logo);
            string list = site.Get("office/firendlink.aspx?action=list").Body;
            // A URL logo is printed as given, while the uploaded one gets the ../ prefix of office
            // pages.
            Assert.Contains("src='http://a.example/logo.gif'", list);
            Assert.Contains("src='../" + logo + "'", list);
            // The apostrophe comes back HTML-encoded inside the input's value attribute.
            Assert.Contains("value=\"By&#39;Url\"", site.Get("office/firendlink_edit.aspx?action=edit&link_id=" + byUrl).Body);
            // Updating with an empty url_logo and no file keeps the previous logo URL, as the next
            // assertion shows. The name with angle brackets is stored raw.
            Ok(site.Upload("office/firendlink_edit.aspx", "link_img", "", new byte[0], "action", "update", "link_id", byUrl, "language", "1", "link_name", "Renamed <Co>",
                "link_url", "http://a.example/", "url_logo", "", "sort_order", "1"));
            Assert.Equal("Renamed <Co>|http://a.example/logo.gif", office.Scalar("select name || '|' || logo from friendlylink where ID=" + byUrl));
            // The same name is HTML-encoded when the list prints it.
            Assert.Contains(">Renamed &lt;Co&gt;</a>", site.Get("office/firendlink.aspx?action=list").Body);
            // an administrator with the link power but not the delete power reorders them
            office.As(office.Clerk("linkman", "link_manage"), () =>
            {
                // Reordering posts the affected IDs as a comma-separated friendlinkids list, with
                // one sort_order[ID] field per ID.
                Ok(site.Post("office/firendlink.aspx", "action", "order", "friendlinkids", byUrl + "," + byUpload, "sort_order[" + byUrl + "]", "8", "sort_order[" + byUpload + "]", "9"));
                Assert.Equal("error.aspx", site.Get("office/firendlink.aspx?action=del&link_id=" + byUrl).Page);
            });
            // Read after the clerk's block, showing that the reorder done under that administrator
            // was saved.
            Assert.Equal("9", office.Scalar("select ordernumber from friendlylink where ID=" + byUpload).ToString());
            // the logo deleted with the link's form is its uploaded file, never one outside upload/photo
            File.WriteAllText(site.PathOf("keep.txt"), "x");
            // A url_logo that climbs out of upload/photo is sent along with deleteimg. The link's
            // own uploaded file is deleted, as the next line checks.
            Ok(site.Upload("office/firendlink_edit.aspx", "link_img", "", new byte[0], "action", "update", "link_id", byUpload, "language", "2", "link_name", "ByUpload",
                "link_url", "http://b.example/", "url_logo", "upload/photo/../../keep.txt", "deleteimg", "1", "sort_order", "9"));
            Assert.False(File.Exists(site.PathOf(logo)));
            // Repeats the delete with an empty url_logo. keep.txt, written at the root, must still
            // exist.
            Ok(site.Upload("office/firendlink_edit.aspx", "link_img", "", new byte[0], "action", "update", "link_id", byUpload, "language", "2", "link_name", "ByUpload",
                "link_url", "http://b.example/", "url_logo", "", "deleteimg", "1", "sort_order", "9"));
            Assert.True(File.Exists(site.PathOf("keep.txt")));
            // del_list and order with no IDs posted both end on error.aspx.
            Assert.Equal("error.aspx", site.Post("office/firendlink.aspx", "action", "del_list").Page);
            Assert.Equal("error.aspx", site.Post("office/firendlink.aspx", "action", "order").Page);
            Ok(site.Get("office/firendlink.aspx?action=del&link_id=" + byUrl));
            // del_list takes IDs as link[] fields. Together with the single delete before it, both
            // links are gone.
            Ok(site.Post("office/firendlink.aspx", "action", "del_list", "link[]", byUpload));
            Assert.Equal(0L, Convert.ToInt64(office.Scalar("select count(*) from friendlylink where ID in (" + byUrl + "," + byUpload + ")")));
        }

        [Fact]
        public void OneKeyCheckLinksTheRecordsWithoutSeo()
        {
            // Blanks the SEO title of the product with the smallest ID, so the one-key check has
            // at least one record to report.
            office.Execute("update product_desc set titlemark='' where productid=(select min(productid) from product_desc)");
            string product = office.Scalar("select min(productid) from product_desc").ToString();
            string page = site.Get("office/onekey_optimize.aspx?action=start").Body;
            // The ID must appear in a comma-separated list followed by a comma or a quote. For
            // product 12, "id=3,12," matches but "id=123" does not.
            Assert.Matches("product\\.aspx\\?action=onekey&id=([0-9]+,)*" + product + "[,\"]", page);
            Assert.Contains("category.aspx?action=onekey&id=", page);
        }
    }
}
