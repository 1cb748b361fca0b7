/*
 * Integration tests for the site's data services. Each test gets a service by name from Db,
 * deletes every row of the tables it checks with raw SQL, writes rows through the service and
 * reads them back, so results depend only on the rows the test adds. The grouped and detail
 * statistics reports return an ArrayList of Hashtables, which Rows flattens into strings for
 * comparison.
 */
using System;
using System.Collections;
using System.Linq;
using Jaldenia_IDAL;
using Jaldenia_Models;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>Site settings, mail templates, back-office users and permissions, countries, inquiry products and visit statistics.</summary>
    public class SettingsUsersStatisticsTests
    {
        /// <summary>
        /// The config table is treated as one row. After the delete, AddConfig inserts it and
        /// reports 1 affected row, and ModifyConfig writes back the whole object read by GetConfig,
        /// so the fields not touched here must survive the update. The company name contains an
        /// apostrophe to check that it is stored as typed.
        /// </summary>
        [Fact]
        public void ConfigIsOneRowReadAndWrittenBackWhole()
        {
            IConfigService service = Db.Service<IConfigService>("ConfigService");
            Db.Execute("delete from [config]");
            Assert.Equal(1, service.AddConfig(new Config { WebSite = "http://a.example/", Skin = "blue_2010", ProductNum = 8, Urlrewrite = true }));

            Config config = service.GetConfig();
            config.CompanyName = "O'Brien Ltd";
            config.UpdateFlag = true;
            Assert.Equal(1, service.ModifyConfig(config));

            Config read = service.GetConfig();
            Assert.Equal(new object[] { "http://a.example/", "blue_2010", 8, true, "O'Brien Ltd", true },
                new object[] { read.WebSite, read.Skin, read.ProductNum, read.Urlrewrite, read.CompanyName, read.UpdateFlag });
        }

        /// <summary>
        /// Templates are looked up by their type, passed as a string; type 3 was never added, so
        /// its lookup gives null.
        /// </summary>
        [Fact]
        public void MailTemplateByTypeAndById()
        {
            IMailModelService service = Db.Service<IMailModelService>("MailModelService");
            Db.Execute("delete from [mail_model]");
            service.AddMailModel(1, "password", 1, "{$user_name}: {$send_date}", DateTime.Now);
            service.AddMailModel(2, "inquiry", 1, "{$subject}", DateTime.Now);

            MailModel inquiry = service.GetMailModelByType("2");
            Assert.Equal("{$subject}", inquiry.Content);
            inquiry.Subject = "forward";
            Assert.Equal(1, service.ModifyMailModel(inquiry));
            // The id comes from the row found by type, so this checks that the update landed on
            // that same row.
            Assert.Equal("forward", service.GetMailModelById(inquiry.Id.ToString()).Subject);
            Assert.Null(service.GetMailModelByType("3"));
        }

        /// <summary>
        /// The lookup must match both the login name and the stored password string exactly:
        /// changing only the password's last character, or using another name, gives null.
        /// </summary>
        [Fact]
        public void LoginFindsUserByNameAndEncryptedPasswordOnly()
        {
            IUsersService service = Db.Service<IUsersService>("UsersService");
            Db.Execute("delete from [user]");
            service.AddUsers(new Users { LoginName = "admin", Password = "9F1C0A7E", UserType = 1, LastLoginTime = DateTime.Now, UpdataTime = DateTime.Now });

            Users user = service.GetUserByNameAndPwd("admin", "9F1C0A7E");
            Assert.True(user.Id > 0);
            user.LastLoginTime = new DateTime(2021, 6, 1, 8, 30, 0);
            Assert.Equal(1, service.ModifyUsers(user));                         // the login page saves the login time
            Assert.Equal(new DateTime(2021, 6, 1, 8, 30, 0), service.GetUsersById(user.Id.ToString()).LastLoginTime);
            Assert.Null(service.GetUserByNameAndPwd("admin", "9F1C0A7F"));
            Assert.Null(service.GetUserByNameAndPwd("Admin2", "9F1C0A7E"));
        }

        /// <summary>
        /// A wrong email gives an empty string, not null.
        /// </summary>
        [Fact]
        public void ForgottenPasswordByNameAndEmail()
        {
            IUsersService service = Db.Service<IUsersService>("UsersService");
            Db.Execute("delete from [user]");
            service.AddUsers(new Users { LoginName = "ann", Password = "0B5E", Email = "ann@example.com", LastLoginTime = DateTime.Now, UpdataTime = DateTime.Now });

            Assert.Equal("0B5E", service.GetPasswordByNameAndEmail("ann", "ann@example.com"));
            Assert.Equal("", service.GetPasswordByNameAndEmail("ann", "bob@example.com"));
        }

        /// <summary>
        /// User 5 gets two powers through the object overload and user 6 gets one through the
        /// parameter overload. GetUserPowerByUserIdAndPower takes the power first and the user id
        /// second. DeleteUserPower removes all of one user's rows and returns the count, 2 here,
        /// and leaves user 6's row in place.
        /// </summary>
        [Fact]
        public void PermissionsAddCheckAndDeleteByUser()
        {
            IUserPowerService service = Db.Service<IUserPowerService>("UserPowerService");
            Db.Execute("delete from [user_power]");
            foreach (string power in new[] { "product_manage", "user_del" })
                service.AddUserPower(new UserPower { UserId = 5, Power = power, UpdataTime = DateTime.Now });
            service.AddUserPower(6, "mail_manage", DateTime.Now);

            Assert.NotNull(service.GetUserPowerByUserIdAndPower("user_del", 5));
            Assert.Null(service.GetUserPowerByUserIdAndPower("mail_manage", 5));
            Assert.Equal(new[] { "product_manage", "user_del" }, service.GetUserPowersByUserId("5").Select(p => p.Power));
            Assert.Equal(2, service.DeleteUserPower("5"));
            Assert.Empty(service.GetUserPowersByUserId("5"));
            Assert.Single(service.GetUserPowersByUserId("6"));
        }

        /// <summary>
        /// GetCountry returns the whole table, 2 rows here, one of them with a non-ASCII name; an
        /// id that is not a number gives null.
        /// </summary>
        [Fact]
        public void CountriesListedAndNamedById()
        {
            ICountryService service = Db.Service<ICountryService>("CountryService");
            Db.Execute("delete from [country]");
            service.AddCountry("Côte d'Ivoire", "225", "CI");
            service.AddCountry(new Country { Name = "Peru", Countrynum = "51", Value = "PE" });

            Country peru = service.GetCountry().Single(c => c.Value == "PE");
            Assert.Equal(2, service.GetCountry().Count);
            Assert.Equal("Peru", service.GetCountryById(peru.Id.ToString()).Name);
            Assert.Null(service.GetCountryById("x"));
        }

        /// <summary>
        /// Inquiry 7's two products come back and inquiry 8's does not. The ids are sorted before
        /// comparing, and both rows have the same Number, so the order the service returns does not
        /// matter.
        /// </summary>
        [Fact]
        public void InquiryProductsByInquiryStoredWithoutTime()
        {
            IConsultProductService service = Db.Service<IConsultProductService>("ConsultProductService");
            Db.Execute("delete from [consult_product]");
            foreach (int product in new[] { 11, 12 })
                Assert.Equal(1, service.AddConsultProduct(new ConsultProduct { ProductId = product, InquiryId = 7, Number = "100 pcs" }));
            service.AddConsultProduct(13, 8, "1", DateTime.Now);

            var products = service.GetConsultProductByInquiryid("7");
            Assert.Equal(new[] { 11, 12 }, products.Select(p => p.ProductId).OrderBy(p => p));
            Assert.Equal("100 pcs", products[0].Number);
            if (!Db.IsAccess)
                Assert.True(products[0].UpdataTime > DateTime.Now.AddHours(-1));   // unset time stored as now
        }

        [Fact]
        public void VisitsByHourAndDistinctIps()
        {
            IStatisticsService service = Db.Service<IStatisticsService>("StatisticsService");
            Db.Execute("delete from [statistics]");
            foreach (string hit in new[] { "10:05 1.1.1.1", "10:40 1.1.1.1", "10:59 2.2.2.2", "11:00 1.1.1.1" })
                service.AddStatistics(new Statistics { IP = hit.Split(' ')[1], PageUrl = "/", DateAdded = DateTime.Parse("2020-03-05 " + hit.Split(' ')[0]) });

            Assert.Equal(3, service.GetStatisticsByDateTime("2020-03-05 10:00:00", "2020-03-05 10:59:59", "").Count);
            Assert.Equal(2, service.GetStatisticsByDateTime("2020-03-05 10:00:00", "2020-03-05 10:59:59", "ip").Count);
            Assert.Equal(2, service.GetStatisticsByDateTime("2020-03-5 00:00:00", "2020-03-5 23:59:59", "ip").Count);
        }

        /// <summary>
        /// Both rows are written inside Db.DayFirst and read back outside it. Finding the visit in
        /// the 10 o'clock hour of 5 March, and getting the exact time back for the product, shows
        /// that day and month were not swapped.
        /// </summary>
        [Fact]
        public void VisitAndInquiryProductDatesKeepDayAndMonthUnderADayFirstCulture()
        {
            IStatisticsService visits = Db.Service<IStatisticsService>("StatisticsService");
            IConsultProductService products = Db.Service<IConsultProductService>("ConsultProductService");
            DateTime added = new DateTime(2020, 3, 5, 10, 30, 0);
            Db.Execute("delete from [statistics]");
            Db.Execute("delete from [consult_product]");
            Db.DayFirst(() =>
            {
                visits.AddStatistics(new Statistics { IP = "1.1.1.1", PageUrl = "/", DateAdded = added });
                products.AddConsultProduct(13, 8, "1", added);
            });

            Assert.Single(visits.GetStatisticsByDateTime("2020-03-05 10:00:00", "2020-03-05 10:59:59", ""));
            Assert.Equal(added, products.GetConsultProductByInquiryid("8")[0].UpdataTime);
        }

        /// <summary>
        /// The March hits fall one per day from 1 March: pump at indexes 0, 1, 2 and 7, valve
        /// twice, hose once, and an empty search that the report leaves out. The April hit is
        /// outside the range, so pump counts 4. GetStatisticsByGroup takes the page and then the
        /// page size.
        /// </summary>
        [Fact]
        public void SearchKeywordsRankedAndPaged()
        {
            IStatisticsService service = Db.Service<IStatisticsService>("StatisticsService");
            Db.Execute("delete from [statistics]");
            string[] words = { "pump", "pump", "pump", "valve", "valve", "hose", "", "pump" };
            for (int i = 0; i < words.Length; i++)
                service.AddStatistics(new Statistics { SearchText = words[i], Domain = "www.google.com", IP = "10.0.0." + i, PageUrl = "/p" + i, DateAdded = new DateTime(2020, 3, 1 + i, 9, 0, 0) });
            service.AddStatistics(new Statistics { SearchText = "pump", Domain = "www.google.com", DateAdded = new DateTime(2020, 4, 1) });

            Assert.Equal(new[] { "pump 4", "valve 2" }, Rows(service.GetStatisticsByGroup("2020-3-1", "2020-3-31", 1, 2), "search_text", "count"));
            Assert.Equal(new[] { "hose 1" }, Rows(service.GetStatisticsByGroup("2020-3-1", "2020-3-31", 2, 2), "search_text", "count"));
            // Getstatisticinf takes the page size before the page. Pump hits come newest first:
            // index 7 (8 March), then 2, 1 and 0, two per page.
            Assert.Equal(new[] { "10.0.0.7 /p7", "10.0.0.2 /p2" }, Rows(service.Getstatisticinf("pump", "www.google.com", "2020-3-1", "2020-3-31", 2, 1), "IP", "pageurl"));
            Assert.Equal(new[] { "10.0.0.1 /p1", "10.0.0.0 /p0" }, Rows(service.Getstatisticinf("pump", "www.google.com", "2020-3-1", "2020-3-31", 2, 2), "IP", "pageurl"));
        }

        /// <summary>
        /// A key missing from a row adds an empty part, because null concatenates as an empty
        /// string.
        /// </summary>
        static string[] Rows(ArrayList rows, string first, string second)
        {
            return rows.Cast<Hashtable>().Select(h => h[first] + " " + h[second]).ToArray();
        }
    }
}
