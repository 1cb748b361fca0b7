using System.Linq;
using Jaldenia_Models;
using PelneTro;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>The installers' sequence through the managers, on the backend of the run (dbtype).</summary>
    public class InstallTests
    {
        /// <summary>Empties the database as a new one: the SQL Server installer makes its tables, the Access one finds them.</summary>
        static void NewDatabase()
        {
            foreach (string table in Db.Tables())
                Db.Execute((Db.IsAccess ? "delete from [" : "drop table [") + table + "]");
            string error;
            if (!Db.IsAccess)
            {
                Assert.True(StepManager.ConnTest(out error), error);
                Assert.True(StepManager.CreateTable(Db.WebPath("step/jaldenia4.sql"), out error), error);
            }
        }

        [Fact]
        public void InstallSeedsTheSiteAndTheAdministratorLogsIn()
        {
            NewDatabase();
            Assert.True(StepManager.Addcountry(Db.WebPath("step/country.txt")));
            Assert.True(StepManager.Addlanguage("1,2"));
            Assert.True(StepManager.Addcolumn());
            Assert.True(StepManager.Addcompany());
            Assert.True(StepManager.Addhomemeta());
            Assert.True(StepManager.Addsitting(""));
            Assert.True(StepManager.Addmail());
            Assert.True(StepManager.Adddate());
            Assert.True(StepManager.CreateUser("admin", "cipher", "127.0.0.1", "admin@example.com"));

            Users admin = UsersManager.GetUserByNameAndPwd("admin", "cipher");
            Assert.Equal("admin", admin.LoginName);
            Assert.Null(UsersManager.GetUserByNameAndPwd("admin", "wrong"));
            Assert.NotNull(UserPowerManager.GetUserPowerByUserIdAndPower("product_manage", admin.Id));
            Assert.Equal("default", ConfigManager.GetConfig().Template);
            Assert.Equal(2, LanguageManager.GetLanguageByState("1").Count);
            Assert.NotNull(ColumnCategoryManager.GetColumnCagetoryByFlag("news.html"));
            Assert.NotEmpty(ProductManager.GetAllProduct());
            Assert.True(CountryManager.GetCountry().Count > 200);
        }

        [Theory]
        [InlineData("1", "cn", "cn")]
        [InlineData("2", "en", "en")]
        [InlineData("1,2", "cn,en", "cn")]
        public void ChosenLanguagesAreEnabledAndTheFirstIsDefault(string choice, string enabled, string defaultDirectory)
        {
            NewDatabase();
            Assert.True(StepManager.Addlanguage(choice));
            Assert.Equal(enabled, string.Join(",", LanguageManager.GetLanguageByState("1").Select(l => l.Directory).OrderBy(d => d)));
            Assert.Equal(defaultDirectory, LanguageManager.GetLanguageById(LanguageManager.GetDefaultLanguage()).Directory);
        }
    }
}
