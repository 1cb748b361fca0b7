/*
 * Exercises the column, column-description, news, news-description and advert data services
 * through interface fields looked up by name. xUnit builds a new instance of the class for each
 * test, so each test gets fresh field values. AddColumn finds a new column by its flag, and
 * AddNews infers a run of consecutive ids from the max id, so both rely on unique flags and
 * gap-free ids. Tests clear the tables they query before inserting, except the column table in the
 * last test.
 */
using System;
using System.Linq;
using Jaldenia_IDAL;
using Jaldenia_Models;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>Columns, their news and descriptions, and adverts, through this run's data classes.</summary>
    public class ColumnAndAdvertTests
    {
        readonly IColumnCategoryService columns = Db.Service<IColumnCategoryService>("ColumnCategoryService");
        readonly IColumnCategoryDescService columnDescs = Db.Service<IColumnCategoryDescService>("ColumnCategoryDescService");
        readonly IColumnCategoryInfService news = Db.Service<IColumnCategoryInfService>("ColumnCategoryInfService");
        readonly IColumnCategoryInfDescService newsDescs = Db.Service<IColumnCategoryInfDescService>("ColumnCategoryInfDescService");
        readonly IAdvertService adverts = Db.Service<IAdvertService>("AdvertService");

        int AddColumn(int parentId, bool state, string flag)
        {
            // The flag is the only key used to read the id back, so it must belong to this column
            // alone in the table.
            columns.AddColumnCategory(parentId, 1, state, 0, "", flag, false, DateTime.Now);
            return columns.GetColumnCategoryByFlag(flag).Id;
        }

        int[] AddNews(params int[] columnIds)
        {
            foreach (int columnId in columnIds)
                news.AddColumnCategoryInf(columnId, "", "", "", false, "", false, false, false, false, DateTime.Now);
            // GetMaxId returns a string. With five inserts and a max of 20, the ids are taken as
            // 16 to 20, in the order of columnIds.
            int last = int.Parse(news.GetMaxId());
            return Enumerable.Range(last - columnIds.Length + 1, columnIds.Length).ToArray();
        }

        [Fact]
        public void ColumnTreeShowsOnlyShownColumnsByParentAndFlag()
        {
            Db.Execute("delete from [columncategory]");
            foreach (string flag in new[] { "index.html", "news.html", "inquiry.aspx" })
                AddColumn(0, true, flag);
            AddColumn(0, false, "hidden.html");
            int parent = columns.GetColumnCategoryByFlag("news.html").Id;
            int child = AddColumn(parent, true, "shown.html");
            AddColumn(parent, false, "off.html");
            string shown = Db.IsAccess ? "state=true" : "state=1";   // as web/office/main.aspx.cs passes it

            // Without a where fragment, both calls leave out the hidden column and also index.html
            // and inquiry.aspx, returning only news.html. With the shown fragment, all three shown
            // root columns come back in insertion order.
            Assert.Equal(new[] { "news.html" }, columns.GetColumnCategoryByFlag().Select(c => c.Flag));
            Assert.Equal(new[] { "news.html" }, columns.GetColumnCategoryByParentId("0").Select(c => c.Flag));
            Assert.Equal(new[] { "index.html", "news.html", "inquiry.aspx" }, columns.GetColumnCategoryByParentId("0", shown).Select(c => c.Flag));
            Assert.Equal(new[] { child }, columns.GetColumnCategoryByParentId(parent.ToString(), shown).Select(c => c.Id));
            Assert.Equal(new[] { child, parent }, columns.GetFatherColumnCategoryById(child.ToString()).Select(c => c.Id));
        }

        [Fact]
        public void NewsOfSeveralColumnsComeNewestFirstAndDescriptionsByOrderNumberInPages()
        {
            Db.Execute("delete from [columncategoryinf]");
            Db.Execute("delete from [columncategoryinf_desc]");
            // ids[0] and ids[2] go in column 1, ids[1] and ids[4] in column 2, and ids[3] in
            // column 3. The order numbers 3, 5, 1, 4, 2 go to descriptions n0 to n4.
            int[] ids = AddNews(1, 2, 1, 3, 2);
            int[] order = { 3, 5, 1, 4, 2 };
            for (int i = 0; i < ids.Length; i++)
                newsDescs.AddColumnCategoryInfDesc(ids[i], "n" + i, 1, "", "", "", "", "", DateTime.Now, order[i]);
            // A higher order number in language 2, which the language 1 queries below must ignore.
            newsDescs.AddColumnCategoryInfDesc(ids[0], "other language", 2, "", "", "", "", "", DateTime.Now, 9);
            string all = string.Join(",", ids);

            // Columns 1 and 2 give ids[0], ids[1], ids[2] and ids[4], newest first; page 2 of size
            // 2 is then ids[1], ids[0].
            Assert.Equal(new[] { ids[4], ids[2], ids[1], ids[0] }, news.GetColumnInf("1,2").Select(n => n.Id));
            Assert.Equal(new[] { ids[1], ids[0] }, news.GetColumnInf("1,2", 2, 2).Select(n => n.Id));
            Assert.Equal(2, news.GetColumnCategoryInfByColumnid("2").Count);
            // Language 1 descriptions sort by order number, highest first: n1 5, n3 4, n0 3, n4 2,
            // n2 1. The top two are n1 and n3, page 2 of size 2 is n0 and n4, and page 3 is n2.
            Assert.Equal(new[] { "n1", "n3" }, newsDescs.GetColumnCategoryInfDescByInfIds(all, 2, "1").Select(d => d.Title));
            Assert.Equal(new[] { "n0", "n4" }, newsDescs.GetPageColumnCategoryInfDescByInfIds(all, "1", 2, 2).Select(d => d.Title));
            Assert.Equal(new[] { "n2" }, newsDescs.GetPageColumnCategoryInfDescByInfIds(all, "1", 3, 2).Select(d => d.Title));
            // Paging by a single column lists oldest first: column 2 gives ids[1] then ids[4], and
            // page 2 of size 1 in column 1 is ids[2].
            Assert.Equal(new[] { ids[1], ids[4] }, news.GetPageColumnCategoryInfByColumnId("2", 1, 5).Select(n => n.Id));
            Assert.Equal(new[] { ids[2] }, news.GetPageColumnCategoryInfByColumnId("1", 2, 1).Select(n => n.Id));
        }

        [Fact]
        public void DatesKeepDayAndMonthUnderADayFirstCulture()
        {
            DateTime added = new DateTime(2020, 3, 5, 10, 30, 0), changed = new DateTime(2020, 4, 6, 11, 0, 0);
            Db.Execute("delete from [advert]");
            Db.Execute("delete from [columncategory_desc]");
            Db.Execute("delete from [columncategoryinf_desc]");
            // Declared outside the lambda so the id made inside it stays available to the asserts
            // below.
            int[] ids = null;
            // Every add and modify path runs inside the DayFirst block, and every read happens
            // after it. The date 5 March must read back as 5 March, not 3 May, for adverts, news,
            // news descriptions, columns and column descriptions.
            Db.DayFirst(() =>
            {
                adverts.AddAdvert(new Advert { Name = "a", Location = "banner", LanguageId = 1, UpdataTime = added });
                newsDescs.AddColumnCategoryInfDesc(new ColumnCategoryInfDesc { ColumnCategoryInfId = 5, Title = "o", LanguageId = 1, UpdataTime = added });
                newsDescs.AddColumnCategoryInfDesc(6, "p", 1, "", "", "", "", "", added, 1);
                ids = AddNews(9);
                // The row made by AddNews is rewritten with the added date through the positional
                // modify, which takes the news id last.
                news.ModifyColumnCategoryInf(9, "", "", "", false, "", false, false, false, false, added, ids[0]);
                columns.AddColumnCategory(0, 1, true, 0, "", "dated.html", false, added);
                columnDescs.AddColumnCategoryDesc(7, 1, "", "n", "", 1, "", "", "", added);
            });
            Advert advert = adverts.GetAllAdvert("")[0];
            ColumnCategoryInfDesc desc = newsDescs.GetColumnCategoryInfDescByLanguageIdAndInfId("1", "5");
            Assert.Equal(added, advert.UpdataTime);
            Assert.Equal(added, desc.UpdataTime);
            Assert.Equal(added, newsDescs.GetColumnCategoryInfDescByLanguageIdAndInfId("1", "6").UpdataTime);
            Assert.Equal(added, news.GetColumnCategoryInfByID(ids[0].ToString()).UpdataTime);
            Assert.Equal(added, columns.GetColumnCategoryByFlag("dated.html").UpdataTime);
            Assert.Equal(added, columnDescs.GetColumnCategoryDescByColumnCategoryId("7", "1").UpdataTime);

            Db.DayFirst(() =>
            {
                advert.UpdataTime = desc.UpdataTime = changed;
                adverts.ModifyAdvert(advert);
                newsDescs.ModifyColumnCategoryInfDesc(desc);
                // The positional modify takes the description id last; it is looked up here by
                // language and news id.
                newsDescs.ModifyColumnCategoryInfDesc(6, "p", 1, "", "", "", "", "", changed, 1, newsDescs.GetColumnCategoryInfDescByLanguageIdAndInfId("1", "6").Id);
            });
            Assert.Equal(changed, adverts.GetAdvertById(advert.Id.ToString()).UpdataTime);
            Assert.Equal(changed, newsDescs.GetColumnCategoryInfDescByLanguageIdAndInfId("1", "5").UpdataTime);
            Assert.Equal(changed, newsDescs.GetColumnCategoryInfDescByLanguageIdAndInfId("1", "6").UpdataTime);
        }

        [Fact]
        public void NewsDescriptionsByLanguageAndTitleSearch()
        {
            Db.Execute("delete from [columncategoryinf_desc]");
            newsDescs.AddColumnCategoryInfDesc(5, "Jet news", 1, "", "", "", "", "", DateTime.Now, 1);
            newsDescs.AddColumnCategoryInfDesc(5, "Jet-Nachricht", 2, "", "", "", "", "", DateTime.Now, 1);
            newsDescs.AddColumnCategoryInfDesc(6, "It's SQL news", 1, "", "", "", "", "", DateTime.Now, 2);

            Assert.Equal("Jet-Nachricht", newsDescs.GetColumnCategoryInfDescByLanguageIdAndInfId("2", "5").Title);
            Assert.Null(newsDescs.GetColumnCategoryInfDescByLanguageIdAndInfId("2", "6"));
            Assert.Equal(2, newsDescs.GetColumnCategoryInfDescBySearch("", "1").Count);
            // An empty search in language 1 returns both language 1 rows. A term containing an
            // apostrophe matches only news 6.
            Assert.Equal(new[] { 6 }, newsDescs.GetColumnCategoryInfDescBySearch("It's", "1").Select(d => d.ColumnCategoryInfId));
        }

        [Fact]
        public void ColumnDescriptionsByLanguageAndNameAndTheOnesWithoutSeo()
        {
            Db.Execute("delete from [columncategory_desc]");
            columnDescs.AddColumnCategoryDesc(7, 1, "", "News", "", 2, "t", "k", "d", DateTime.Now);
            columnDescs.AddColumnCategoryDesc(8, 1, "", "About", "", 1, "t", "", "d", DateTime.Now);
            columnDescs.AddColumnCategoryDesc(7, 2, "", "Nachrichten", "", 2, null, null, null, DateTime.Now);
            columnDescs.AddColumnCategoryDesc(9, 1, "", "Contact", "", 3, "t", "k", "d", DateTime.Now);

            Assert.Equal("Nachrichten", columnDescs.GetColumnCategoryDescByColumnCategoryId("7", "2").Name);
            // Descriptions for columns 7 and 8 in language 1 come back by order number, ascending:
            // About 1, then News 2.
            Assert.Equal(new[] { "About", "News" }, columnDescs.GetColumnCategoryDesc("7,8", "1").Select(d => d.Name));
            // The second argument is the column to leave out. News exists on column 7, so
            // excluding 8 still finds it, and excluding 7 does not.
            Assert.NotNull(columnDescs.GetColumnCategoryDescByName("News", "8"));   // another column has the name
            Assert.Null(columnDescs.GetColumnCategoryDescByName("News", "7"));
            // Column 8 lacks keywords, and column 7 has a language 2 row with null title, keywords
            // and description. Column 9 is complete, and each column that lacks SEO appears once.
            Assert.Equal(new[] { 7, 8 }, columnDescs.GetColumnCategoryDescWithoutSeo().Select(d => d.ColumnCategoryId).OrderBy(id => id));
        }

        [Fact]
        public void AdvertsByLanguageAndLocationAndListedByOrderNumber()
        {
            Db.Execute("delete from [advert]");
            adverts.AddAdvert("it's", "banner", "a.jpg", 1, 2, DateTime.Now, true, 0, "");
            adverts.AddAdvert("b", "banner", "b.jpg", 2, 3, DateTime.Now, false, 0, "");
            adverts.AddAdvert("c", "left", "c.jpg", 1, 2, DateTime.Now, true, 1, "http://x");
            Advert[] all = adverts.GetAllAdvert("").ToArray();

            // Only the language 1 banner matches: b is language 2, and c is at left.
            Assert.Equal(new[] { "it's" }, adverts.GetAdvertByLanguageAndLocation("1", "banner").Select(a => a.Name));
            // b, whose fifth argument is 3 against 2 for the others, comes first. Passing an id
            // list restricts GetAllAdvert to those rows, in the same order.
            Assert.Equal(new[] { "b", "c", "it's" }, all.Select(a => a.Name));
            Assert.Equal(new[] { "c", "it's" }, adverts.GetAllAdvert(all[1].Id + "," + all[2].Id).Select(a => a.Name));
            // b was added with state false. One row changes, and the reread shows true.
            all[0].State = true;
            Assert.Equal(1, adverts.ModifyAdvert(all[0]));
            Assert.True(adverts.GetAdvertById(all[0].Id.ToString()).State);
        }

        [Fact]
        public void DeletingAColumnTakesItsChildrenDescriptionsAndNews()
        {
            int parent = AddColumn(0, true, "gone.html");
            int child = AddColumn(parent, true, "gone-child.html");
            Db.Execute("delete from [columncategory_desc]");
            Db.Execute("delete from [columncategoryinf]");
            Db.Execute("delete from [columncategoryinf_desc]");
            foreach (int column in new[] { parent, child })
                columnDescs.AddColumnCategoryDesc(column, 1, "", "c" + column, "", 1, "", "", "", DateTime.Now);
            int[] ids = AddNews(child, child, parent);
            foreach (int id in ids)
                newsDescs.AddColumnCategoryInfDesc(id, "t", 1, "", "", "", "", "", DateTime.Now, 1);
            // Collected while the child's news rows still exist, as a comma list for the deletes
            // below.
            string childNews = string.Join(",", news.GetColumnCategoryInfByColumnid(child.ToString()).Select(n => n.Id));

            // as web/office/channel_category.aspx.cs deletes a column
            Assert.Equal(1, columns.DeleteColumnCategory(parent));
            // Deleting the parent removes one row, and deleting by parent id removes the one
            // child. Descriptions of both columns go by id list, and the child's two news rows and
            // their descriptions are deleted separately.
            Assert.Equal(1, columns.DeleteColumnCategoryByPid(parent.ToString()));
            Assert.Equal(2, columnDescs.DeleteColumnCategoryDesc(parent + "," + child));
            Assert.Equal(2, newsDescs.DeleteColumnCategoryInfDesc(childNews));
            Assert.Equal(2, news.Delete(childNews));
            // as web/office/cloumn_news.aspx.cs deletes checked news
            Assert.Equal(1, news.DeleteAll(ids[2].ToString()));
            // After DeleteAll removes the parent's news row, the child column and the child's news
            // descriptions are gone. One description, that of ids[2], is left in the table.
            Assert.Null(columns.GetColumnCategoryByID(child));
            Assert.Null(newsDescs.GetColumnCategoryInfDescByLanguageIdAndInfId("1", ids[0].ToString()));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from [columncategoryinf_desc]")));
        }
    }
}
