/*
 * Calls the backend's data classes for inquiries, backup and upgrade directly on this run's
 * database, Access or SQL Server as Db chooses. Each inquiry test first empties the consult table
 * through Inquiries, so counts and order depend only on the rows it adds. The upgrade tests drop a
 * table and a column and rely on Update to restore them with the rows kept.
 */
using System;
using System.IO;
using System.Linq;
using Jaldenia_IDAL;
using Jaldenia_Models;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>Inquiries (list, counts, statistics), database backup and the upgrade, on this run's backend.</summary>
    public class InquiryBackupUpdateTests
    {
        /// <summary>
        /// Every inquiry test calls this first, so the consult table is empty before any row is
        /// added.
        /// </summary>
        static IConsultService Inquiries()
        {
            Db.Execute("delete from [consult]");
            return Db.Service<IConsultService>("ConsultService");
        }

        static void Add(IConsultService service, string theme, bool read, DateTime time, int country)
        {
            // Only the theme, read state, time and country vary; each call must report one row
            // added.
            Assert.Equal(1, service.AddConsult("", theme, "", "", "", 1, "", "", "", country, "", "", "", read, time));
        }

        [Fact]
        public void InquiriesOfTodayUnreadAndSearchedAreCounted()
        {
            IConsultService service = Inquiries();
            Add(service, "today unread", false, DateTime.Now, 1);
            Add(service, "today read", true, DateTime.Now, 1);
            Add(service, "apple today", false, DateTime.Now, 1);
            Add(service, "last year", false, DateTime.Now.AddYears(-1), 1);

            Assert.Equal(4, service.GetCountConsult("", "").Count);
            // "day" keeps the three rows of today and leaves out the one dated a year back.
            Assert.Equal(3, service.GetCountConsult("day", "").Count);
            // "none" keeps unread rows, and "today" filters themes, newest first. Unread rows
            // containing "today" are "today unread" and then "apple today", which comes first
            // because it was added later.
            Assert.Equal(new[] { "apple today", "today unread" }, service.GetCountConsult("none", "today").Select(c => c.Theme));
            Assert.Single(service.GetCountConsult("", "apple"));
        }

        [Fact]
        public void InquiryPagesAreOneBasedNewestFirst()
        {
            IConsultService service = Inquiries();
            foreach (string theme in new[] { "a", "b", "c", "d", "e" })
                Add(service, theme, theme == "c", DateTime.Now, 1);

            // Pages are 1-based and newest first. With a size of 2, page 1 is e, d and page 3 is
            // the single leftover a.
            Assert.Equal(new[] { "e", "d" }, service.GetConsultByPage(1, 2, "", "").Select(c => c.Theme));
            Assert.Equal(new[] { "a" }, service.GetConsultByPage(3, 2, "", "").Select(c => c.Theme));
            // The unread rows newest first are e, d, b, a because c is read. Page 2 of size 2 is
            // therefore b, a.
            Assert.Equal(new[] { "b", "a" }, service.GetConsultByPage(2, 2, "none", "").Select(c => c.Theme));
        }

        [Fact]
        public void InquiriesByWhereFragmentOfTheHomePage()
        {
            IConsultService service = Inquiries();
            Add(service, "today", false, DateTime.Now, 1);
            Add(service, "old read", true, DateTime.Now.AddDays(-3), 1);
            string today = DateTime.Now.ToString("yyyy-MM-dd");

            Assert.Equal(2, service.GetConsultByWhere("").Count);
            // Today's date as yyyy-MM-dd bounds one whole day, which matches only the row added
            // now.
            Assert.Single(service.GetConsultByWhere("updatatime between '" + today + " 00:00:00' and '" + today + " 23:59:59'"));
            // state=0 selects the unread row.
            Assert.Equal("today", service.GetConsultByWhere("state=0").Single().Theme);
        }

        [Fact]
        public void StatisticsRangesCoverWholeDaysAndGroupByCountry()
        {
            IConsultService service = Inquiries();
            Add(service, "jan", false, new DateTime(2023, 1, 31, 12, 0, 0), 9);
            Add(service, "feb", false, new DateTime(2023, 2, 10, 9, 0, 0), 5);
            Add(service, "feb end", false, new DateTime(2023, 2, 28, 23, 30, 0), 7);
            Add(service, "mar", false, new DateTime(2023, 3, 1, 0, 10, 0), 5);

            // The page asks every month up to day 31, and each day with explicit times.
            Assert.Equal(2, service.GetConsultByYearAndMonth("2023-2-1", "2023-2-31").Count);
            // A whole day given with explicit times includes the row at 23:30 on 28 Feb.
            Assert.Single(service.GetConsultByYearAndMonth("2023-2-28 00:00:00", "2023-2-28 23:59:59"));
            // 30 Feb does not exist; the range gives no rows rather than failing.
            Assert.Empty(service.GetConsultByYearAndMonth("2023-2-30 00:00:00", "2023-2-30 23:59:59"));
            // Groups come ascending by country. For the year that is 5, 7, 9. For February only
            // the rows of 10 and 28 Feb fall in range, giving 5 and 7.
            Assert.Equal(new[] { 5, 7, 9 }, service.GetConsultGroupCountryid("2023-1-1", "2023-12-31").Select(c => c.CountryId));
            Assert.Equal(new[] { 5, 7 }, service.GetConsultGroupCountryid("2023-2-1", "2023-2-31").Select(c => c.CountryId));
        }

        [Fact]
        public void InquiryWithUnsetTimeIsStoredNow()
        {
            IConsultService service = Inquiries();
            Consult consult = new Consult();
            consult.Theme = "from the site";
            // Only the theme is set. The stored row must get the current time and an empty string,
            // not null, for unset text such as Company.
            Assert.Equal(1, service.AddConsult(consult));

            Consult stored = service.GetConsultById(service.GetMaxId().ToString());
            Assert.InRange(stored.UpdataTime, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            Assert.Equal("", stored.Company);
        }

        [Fact]
        public void BackupWritesTheFile()
        {
            // A unique temporary file name; the finally block deletes it even when the backup
            // fails.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bak");
            try
            {
                Assert.True(Db.Service<IDataBaseBackUp>("DataBaseBackUp").Backupdatabase(path, "jaldenia"));
                Assert.True(new FileInfo(path).Length > 0);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TableListNamesTheUserTables()
        {
            string[] tables = Db.Service<IDataBaseBackUp>("DataBaseBackUp").Getdatatable().Split(',');
            // The comma-separated list must equal the tables the install script creates, sorted
            // ordinally.
            Assert.Equal(Db.Tables().OrderBy(t => t, StringComparer.Ordinal), tables);
        }

        [Fact]
        public void UpgradeOfCurrentDatabaseSucceedsTwiceAndKeepsData()
        {
            IUpdateService service = Db.Service<IUpdateService>("UpdateService");
            // One known row is put in before two upgrades; both must succeed and leave exactly
            // that row.
            Db.Execute("delete from [taglist]");
            Db.Execute("insert into [taglist]([name]) values('kept')");

            Assert.True(service.Update());
            Assert.True(service.Update());
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from [taglist]")));
        }

        [Fact]
        public void UpgradeAddsMissingTableAndColumn()
        {
            // One product row, so the later scalar read of brandid gets exactly that row.
            Db.Execute("delete from [product]");
            Db.Execute("insert into [product]([categoryid]) values(1)");
            Db.Execute("drop table [taglist]");
            Db.Execute("alter table [product] drop column [brandid]");

            Assert.True(Db.Service<IUpdateService>("UpdateService").Update());
            // The restored brandid column reads 0 on the existing product.
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select [brandid] from [product]")));
            Assert.Equal(1, Db.Execute("insert into [taglist]([name]) values('new')"));
            Assert.NotNull(Db.Scalar("select [ID] from [taglist]"));
        }
    }
}
