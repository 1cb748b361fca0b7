/*
 * Calls the data classes for languages, the company and its per-language text, contacts, home meta
 * and friendly links directly on this run's database. Each test empties the tables it uses first.
 * Description rows are inserted as bare SQL and then read and edited through the services. The
 * checks cover ordering by order number, lookups that give null for a missing language, and
 * deletion by one id or a comma list.
 */
using System;
using System.Linq;
using Jaldenia_IDAL;
using Jaldenia_Models;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>Languages, the company with its per-language description, contacts, home meta and friendly links.</summary>
    public class LanguageAndCompanyTests
    {
        static ILanguageService Languages()
        {
            // Seeds four languages in ID order cn, en, de, fr with order numbers 2, 1, 3, 5. All
            // are enabled except de (i == 2), and only cn is the default.
            Db.Execute("delete from [language]");
            ILanguageService service = Db.Service<ILanguageService>("LanguageService");
            string[,] rows = { { "简体中文", "cn", "2" }, { "English", "en", "1" }, { "Deutsch", "de", "3" }, { "Français", "fr", "5" } };
            for (int i = 0; i < rows.GetLength(0); i++)
                Assert.Equal(1, service.AddLanguage(rows[i, 0], "country.png", rows[i, 1], int.Parse(rows[i, 2]), i == 0 ? 1 : 0, i != 2, i == 0, DateTime.Now, ""));
            return service;
        }

        static int AddContact(ILinkManService service, int languageId, string name, int orderNumber)
        {
            LinkMan linkMan = new LinkMan();
            linkMan.LanguageId = languageId;
            linkMan.Name = name;
            linkMan.OrderNumber = orderNumber;
            linkMan.AddTime = linkMan.UpdataTime = DateTime.Now;
            Assert.Equal(1, service.AddLinkMan(linkMan));
            // Finds the new contact's id by its name, so names must be unique among all contacts.
            return service.GetAllLinkMan().First(l => l.Name == name).Id;
        }

        [Fact]
        public void AllLanguagesInIdOrderAndEnabledOnesByOrderNumber()
        {
            ILanguageService service = Languages();
            Assert.Equal(new[] { "cn", "en", "de", "fr" }, service.GetAllLanguage().Select(l => l.Directory));
            // The enabled ones come by order number, highest first: fr (5), cn (2), en (1). The
            // disabled de is left out.
            Assert.Equal(new[] { "fr", "cn", "en" }, service.GetLanguageByState("1").Select(l => l.Directory));
        }

        [Fact]
        public void LanguageByDirectoryAndDefaultLanguageId()
        {
            ILanguageService service = Languages();
            Language en = service.GetLanguageByDir("en");
            Assert.Equal("English", en.LanguageName);
            Assert.Null(service.GetLanguageByDir("xx"));
            // The default language id comes back as a string.
            Assert.Equal(service.GetLanguageByDir("cn").Id.ToString(), service.GetDefaultLanguage());

            Language cn = service.GetLanguageById(service.GetDefaultLanguage());
            // Moves the default from cn to en. Both rows are saved so that exactly one keeps the
            // flag.
            cn._Default = false;
            en._Default = true;
            Assert.Equal(1, service.ModifyLanguage(cn));
            Assert.Equal(1, service.ModifyLanguage(en));
            Assert.Equal(en.Id.ToString(), service.GetDefaultLanguage());
        }

        [Fact]
        public void CompanyWithItsDescriptionPerLanguage()
        {
            Db.Execute("delete from [company]");
            Db.Execute("delete from [company_desc]");
            ICompanyService companies = Db.Service<ICompanyService>("CompanyService");
            ICompanyDescService descs = Db.Service<ICompanyDescService>("CompanyDescService");
            Assert.Equal(1, companies.AddCompany("315000", "", "", DateTime.Now));
            // The new company is found by max(ID), then its postcode is edited and read back.
            Company company = companies.GetCompanyById(Db.Scalar("select max([ID]) from [company]").ToString());
            company.Postcode = "100000";
            Assert.Equal(1, companies.ModifyCompany(company));
            Assert.Equal("100000", companies.GetCompanyById(company.Id.ToString()).Postcode);

            // Bare rows with only the ids for languages 1 and 2. Language 2 is edited with an
            // apostrophe in the name to check quoting.
            foreach (int languageId in new[] { 1, 2 })
                Db.Execute("insert into [company_desc]([companyid],[languageid]) values(" + company.Id + "," + languageId + ")");
            CompanyDesc desc = descs.GetCompanyDescByLanguageIdAndCompanyId("2", company.Id.ToString());
            desc.Name = "Example's Co";
            desc.Introduce = "<p>About</p>";
            desc.UpdataTime = DateTime.Now;
            Assert.Equal(1, descs.ModifyCompanyDesc(desc));
            Assert.Equal("Example's Co", descs.GetCompanyByLanguageId("2").Name);
            // An untouched description reads as an empty name. A language without a row gives
            // null.
            Assert.Equal("", descs.GetCompanyByLanguageId("1").Name);
            Assert.Null(descs.GetCompanyByLanguageId("3"));
        }

        [Fact]
        public void ContactsOfALanguageInTheirOrder()
        {
            Db.Execute("delete from [linkman]");
            ILinkManService service = Db.Service<ILinkManService>("LinkManService");
            int a = AddContact(service, 1, "a", 1);
            AddContact(service, 1, "b", 3);
            AddContact(service, 1, "c", 2);
            AddContact(service, 2, "x", 9);
            // Highest order number first, b (3), c (2), a (1). The language-2 contact is left out.
            Assert.Equal(new[] { "b", "c", "a" }, service.GetLinkManByLanguageid("1").Select(l => l.Name));
            Assert.Equal("b", service.GetTopLinkMan("1").Name);
            // A language with no contacts has no top contact.
            Assert.Null(service.GetTopLinkMan("3"));

            LinkMan first = service.GetLinkManById(a.ToString());
            // Raising a to 5 makes it the top contact.
            first.OrderNumber = 5;
            Assert.Equal(1, service.ModifyLinkMan(first));
            Assert.Equal("a", service.GetTopLinkMan("1").Name);
        }

        [Fact]
        public void HomeMetaOfALanguage()
        {
            Db.Execute("delete from [homemark]");
            IHomeMarkService service = Db.Service<IHomeMarkService>("HomeMarkService");
            // Bare meta rows for languages 1 and 2; only the language-2 row is filled in.
            foreach (int languageId in new[] { 1, 2 })
                Db.Execute("insert into [homemark]([languageid]) values(" + languageId + ")");
            HomeMark mark = service.GetHomeMarkByLanguageId("2");
            mark.TitleMark = "Title";
            mark.KeywordsMark = "Keywords";
            mark.DescriptionMark = "Description";
            mark.UpdataTime = DateTime.Now;
            Assert.Equal(1, service.ModifyHomeMark(mark));

            HomeMark back = service.GetHomeMarkByLanguageId("2");
            Assert.Equal(new[] { "Title", "Keywords", "Description" }, new[] { back.TitleMark, back.KeywordsMark, back.DescriptionMark });
            Assert.Equal("", service.GetHomeMarkByLanguageId("1").TitleMark);
            Assert.Null(service.GetHomeMarkByLanguageId("3"));
        }

        [Fact]
        public void FriendlyLinksOfALanguageInTheirOrder()
        {
            Db.Execute("delete from [friendlylink]");
            IFriendlyLinkService service = Db.Service<IFriendlyLinkService>("FriendlyLinkService");
            service.AddFriendlyLink(1, "a", "http://a.example", "", 1, DateTime.Now);
            service.AddFriendlyLink(1, "b", "http://b.example", "", 2, DateTime.Now);
            service.AddFriendlyLink(2, "x", "http://x.example", "", 5, DateTime.Now);
            // Both lists are sorted by order number, highest first. Across all languages that
            // gives x (5), b (2), a (1).
            Assert.Equal(new[] { "b", "a" }, service.GetFriendlyLinkByLanguageId("1").Select(l => l.Name));
            Assert.Equal(new[] { "x", "b", "a" }, service.GetAllFriendlyLink().Select(l => l.Name));
        }

        [Fact]
        public void DeleteById()
        {
            Db.Execute("delete from [friendlylink]");
            Db.Execute("delete from [linkman]");
            IFriendlyLinkService links = Db.Service<IFriendlyLinkService>("FriendlyLinkService");
            ILinkManService contacts = Db.Service<ILinkManService>("LinkManService");
            ILanguageService languages = Languages();
            foreach (string name in new[] { "a", "b", "c" })
                links.AddFriendlyLink(1, name, "", "", 1, DateTime.Now);
            // Ids of the three links, all with order number 1.
            int[] ids = links.GetAllFriendlyLink().Select(l => l.Id).ToArray();

            Assert.Equal(1, links.DeleteFriendlyLink(ids[0]));
            // A comma-separated list of ids deletes both rows and returns 2.
            Assert.Equal(2, links.DeleteFriendlyLink(ids[1] + "," + ids[2]));
            Assert.Empty(links.GetAllFriendlyLink());
            Assert.Equal(1, contacts.DeleteLinkMan(AddContact(contacts, 1, "a", 1)));
            Assert.Empty(contacts.GetAllLinkMan());
            // Deleting a language by id makes its directory lookup give null.
            Assert.Equal(1, languages.DeleteLanguage(languages.GetLanguageByDir("de").Id));
            Assert.Null(languages.GetLanguageByDir("de"));
        }
    }
}
