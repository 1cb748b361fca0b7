/*
 * Calls the installer's StepManager steps directly against this run's database, after NewDatabase
 * has put it in the state a new install starts from. The language theory checks which languages
 * end up enabled and which is the default. The other test runs the steps under a day-first culture
 * and then reads back the stored dates.
 */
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
            // In the Access run the rows are deleted and the tables kept. In the SQL Server run
            // the tables are dropped, and after a connection test StepManager makes them again
            // from the script.
            foreach (string table in Db.Tables())
                Db.Execute((Db.IsAccess ? "delete from [" : "drop table [") + table + "]");
            string error;
            if (!Db.IsAccess)
            {
                Assert.True(StepManager.ConnTest(out error), error);
                Assert.True(StepManager.CreateTable(Db.WebPath("step/jaldenia4.sql"), out error), error);
            }
        }

        [Theory]
        [InlineData("1", "cn", "cn")]
        [InlineData("2", "en", "en")]
        [InlineData("1,2", "cn,en", "cn")]
        public void ChosenLanguagesAreEnabledAndTheFirstIsDefault(string choice, string enabled, string defaultDirectory)
        {
            NewDatabase();
            // The first language in the choice becomes the default; for "1,2" that is cn.
            Assert.True(StepManager.Addlanguage(choice));
            Assert.Equal(enabled, string.Join(",", LanguageManager.GetLanguageByState("1").Select(l => l.Directory).OrderBy(d => d)));
            Assert.Equal(defaultDirectory, LanguageManager.GetLanguageById(LanguageManager.GetDefaultLanguage()).Directory);
        }

        [Fact]
        public void AdministratorAndColumnsAreAddedWithTodayUnderADayFirstCulture()
        {
            NewDatabase();
            // Under en-GB a date written through the current culture can be read as day-first.
            // Each step's stored date must still come back as today.
            Db.DayFirst(() =>
            {
                Assert.True(StepManager.Addlanguage("1,2"));
                Assert.True(StepManager.CreateUser("admin", "x", "127.0.0.1", "a@b.example"));
                Assert.True(StepManager.Addcolumn());
            });
            // The newest row of each table the steps wrote must be dated today.
            foreach (string table in new[] { "user", "columncategory", "columncategory_desc" })
                Assert.Equal(System.DateTime.Today, System.Convert.ToDateTime(Db.Scalar("select [updatatime] from [" + table + "] where [ID]=(select max([ID]) from [" + table + "])")).Date);
        }
    }
}
