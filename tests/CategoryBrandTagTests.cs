/*
 * Exercises the category, category-description, brand and tag data services on whichever backend
 * the run uses, with the boolean literal picked by the True field. Each test first deletes the
 * rows of the tables it reads, then inserts through the services and compares query results, so
 * expected id lists hold only that test's rows. New category ids are read back with GetMaxId right
 * after the insert, which relies on the new row having the highest id.
 */
using System;
using System.Linq;
using Jaldenia_IDAL;
using Jaldenia_Models;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>Product categories and their descriptions, brands and tags, on this run's backend.</summary>
    public class CategoryBrandTagTests
    {
        /// <summary>
        /// Boolean literal for raw where fragments passed to GetCategoryByWhere: "true" on Access,
        /// "1" otherwise.
        /// </summary>
        static readonly string True = Db.IsAccess ? "true" : "1";

        static ICategoryService Categories() { return Db.Service<ICategoryService>("CategoryService"); }
        static ICategoryDescService Descs() { return Db.Service<ICategoryDescService>("CategoryDescService"); }

        /// <summary>Adds a category and returns its id the way category_edit does (GetMaxId after the insert).</summary>
        static int AddCategory(ICategoryService service, int parentId, bool state)
        {
            // Exactly one affected row is required before the id is read; any other insert into
            // category between these two calls would make GetMaxId return that row's id instead.
            Assert.Equal(1, service.AddCategory(parentId, "", state, false, DateTime.Now));
            return service.GetMaxId();
        }

        static void AddDesc(int categoryId, int languageId, string name, int order, string title, string pagename)
        {
            // Only category, language, name, order, title and page name vary. The fixed "k" and
            // "d" fill the other text fields, so in the SEO test the rows built here differ only
            // in title.
            Assert.Equal(1, Descs().AddCategoryDesc(categoryId, languageId, name, "", "", order, title, "k", "d", pagename, DateTime.Now));
        }

        [Fact]
        public void CategoryTreeByParentAndFatherChain()
        {
            ICategoryService service = Categories();
            Db.Execute("delete from [category]");
            int root = AddCategory(service, 0, true);
            int child = AddCategory(service, root, true);
            int hidden = AddCategory(service, root, false);
            int leaf = AddCategory(service, child, true);

            // Children come back in id order and include hidden (state false), so this overload
            // does not filter on state. The string overload with "0" lists only the root.
            Assert.Equal(new[] { child, hidden }, service.GetCategorysByParentId(root).Select(c => c.Id));
            Assert.Equal(new[] { root }, service.GetCategorysByParentId("0").Select(c => c.Id));
            Assert.Empty(service.GetCategorysByParentId(leaf));
            // The father chain starts with the category itself and climbs to the root: leaf, then
            // child, then root.
            Assert.Equal(new[] { leaf, child, root }, service.GetFatherCategoryById(leaf.ToString()).Select(c => c.Id));

            Category moved = service.GetCategoryById(leaf.ToString());   // category_move
            // After leaf is re-parented under hidden and saved with ModifyCategory, the chain
            // becomes leaf, hidden, root, so it follows the stored parent ids.
            moved.ParentId = hidden;
            Assert.Equal(1, service.ModifyCategory(moved));
            Assert.Equal(new[] { leaf, hidden, root }, service.GetFatherCategoryById(leaf.ToString()).Select(c => c.Id));
        }

        [Fact]
        public void ShownCategoriesByIdsAndByTheWebFragment()
        {
            ICategoryService service = Categories();
            Db.Execute("delete from [category]");
            int shown = AddCategory(service, 0, true);
            int hidden = AddCategory(service, 0, false);

            // The ids go in as a comma string such as "12,13", and only the shown category comes
            // back. An empty where fragment returns both rows.
            Assert.Equal(new[] { shown }, service.GetCategoryIsShowById(shown + "," + hidden).Select(c => c.Id));
            Assert.Equal(new[] { shown }, service.GetCategoryByWhere("state=" + True).Select(c => c.Id));
            Assert.Equal(2, service.GetCategoryByWhere("").Count);
        }

        [Fact]
        public void MarkedCategoriesAreRebuiltUntilTheFlagsAreCleared()
        {
            ICategoryService service = Categories();
            Db.Execute("delete from [category]");
            int a = AddCategory(service, 0, true);
            int b = AddCategory(service, 0, true);
            AddCategory(service, 0, true);
            string toRebuild = "state=" + True + " and update_flag=" + True;   // make_html

            // The list names a twice, yet only two rows are affected: each category is flagged
            // once, and the third stays unflagged.
            Assert.Equal(2, service.ModifyCategory(a + "," + b + "," + a));   // product.aspx, ids of deleted products' categories
            Assert.Equal(new[] { a, b }, service.GetCategoryByWhere(toRebuild).Select(c => c.Id));
            // Clearing the flags touches all three rows, including the unflagged one, after which
            // the rebuild query finds nothing.
            Assert.Equal(3, service.ModifyCategoryUpdateFlag());
            Assert.Empty(service.GetCategoryByWhere(toRebuild));
        }

        [Fact]
        public void DeletingACategoryDeletesItsDescriptionsInEveryLanguage()
        {
            ICategoryService service = Categories();
            Db.Execute("delete from [category]");
            Db.Execute("delete from [category_desc]");
            int gone = AddCategory(service, 0, true);
            int kept = AddCategory(service, 0, true);
            AddDesc(gone, 1, "a", 1, "t", "");
            AddDesc(gone, 2, "b", 1, "t", "");
            AddDesc(kept, 1, "c", 1, "t", "");

            // DeleteCategory removes only the category row. Its descriptions, one per language
            // here, go in a separate DeleteCategoryDesc call that reports 2, and kept's
            // description survives both calls.
            Assert.Equal(1, service.DeleteCategory(gone));
            Assert.Equal(2, Descs().DeleteCategoryDesc(gone.ToString()));
            Assert.Null(service.GetCategoryById(gone.ToString()));
            Assert.Null(Descs().GetCategoryDescByLanguageIdAndCategoryId("2", gone.ToString()));
            Assert.Equal("c", Descs().GetCategoryDescByLanguageIdAndCategoryId("1", kept.ToString()).Name);
        }

        [Fact]
        public void CategoryDescriptionsByLanguageAndCategoryAndByPageName()
        {
            ICategoryDescService service = Descs();
            Db.Execute("delete from [category_desc]");
            AddDesc(5, 1, "Pumps", 3, "t", "pumps");
            AddDesc(5, 2, "泵 'x'", 7, "t", "beng");

            // Arguments are language id, then category id: ("2","5") finds the non-ASCII name with
            // its quote intact, and the swapped pair finds nothing.
            Assert.Equal("泵 'x'", service.GetCategoryDescByLanguageIdAndCategoryId("2", "5").Name);
            Assert.Null(service.GetCategoryDescByLanguageIdAndCategoryId("5", "2"));
            // Page names match whole: "beng" finds only the language 2 row, and "pump" does not
            // match "pumps". GetMaxOrderNumber spans both languages, so it gives 7.
            Assert.Equal(new[] { 2 }, service.GetCategoryDescByPagename("beng").Select(d => d.LanguageId));
            Assert.Empty(service.GetCategoryDescByPagename("pump"));
            Assert.Equal(7, service.GetMaxOrderNumber());
        }

        [Fact]
        public void CategoryDescriptionDatesKeepDayAndMonthUnderADayFirstCulture()
        {
            ICategoryDescService service = Descs();
            DateTime added = new DateTime(2020, 3, 5, 10, 30, 0);
            Db.Execute("delete from [category_desc]");
            // The row is written with 5 March 2020, 10:30 and must read back as that same value,
            // not 3 May. After it is moved on a month and modified, it must read back as 5 April.
            Db.DayFirst(() => service.AddCategoryDesc(new CategoryDesc { CategoryId = 5, LanguageId = 1, Name = "Pumps", UpdataTime = added }));
            CategoryDesc desc = service.GetCategoryDescByLanguageIdAndCategoryId("1", "5");
            Assert.Equal(added, desc.UpdataTime);
            desc.UpdataTime = added.AddMonths(1);
            Db.DayFirst(() => service.ModifyCategoryDesc(desc));
            Assert.Equal(added.AddMonths(1), service.GetCategoryDescByLanguageIdAndCategoryId("1", "5").UpdataTime);
        }

        [Fact]
        public void CategoriesWithoutSeoAreListedOnce()
        {
            Db.Execute("delete from [category_desc]");
            AddDesc(1, 1, "complete", 1, "t", "");
            AddDesc(2, 1, "no title", 1, "", "");
            AddDesc(2, 2, "no title", 1, "", "");
            // A raw insert leaves title and the other text fields unset, unlike the empty title
            // AddDesc writes, so both kinds of missing SEO are present.
            Db.Execute("insert into [category_desc]([categoryid],[languageid],[name]) values (3,1,'no marks at all')");

            // Category 2 has two language rows without a title but must appear once. The ids are
            // sorted first, so only the set and uniqueness are checked.
            Assert.Equal(new[] { 2, 3 }, Descs().GetCategoryDescWithoutSeo().Select(d => d.CategoryId).OrderBy(i => i));
        }

        [Fact]
        public void BrandInsertReturnsTheBrandWithItsNewId()
        {
            IProductBrandService brands = Db.Service<IProductBrandService>("ProductBrandService");
            IProductBrandDescService names = Db.Service<IProductBrandDescService>("ProductBrandDescService");
            Db.Execute("delete from [product_brand]");
            Db.Execute("delete from [product_brand_desc]");
            ProductBrand first = brands.AddProductBrand("upload/photo/a.gif");
            // AddProductBrand returns the stored brand with its new id, and the names are added
            // against that id. The later brand must have the higher id, and the first brand, which
            // got no names, yields null.
            ProductBrand brand = brands.AddProductBrand("");   // brand_edit: the names use brand.Id
            foreach (int language in new[] { 1, 2 })
                names.AddProductBrandDesc(new ProductBrandDesc { BrandId = brand.Id, LanguageId = language, Name = "Acme " + language, OrderNumber = 1 });

            Assert.True(brand.Id > first.Id);
            Assert.Equal("upload/photo/a.gif", brands.GetProductBrandById(first.Id.ToString()).Logo);
            Assert.Equal("Acme 2", names.GetBrandDescByBidAndLanguageId(brand.Id.ToString(), "2").Name);
            Assert.Null(names.GetBrandDescByBidAndLanguageId(first.Id.ToString(), "1"));
        }

        [Fact]
        public void TagInsertReturnsTheStoredRow()
        {
            ITagListService service = Db.Service<ITagListService>("TagListService");
            Db.Execute("delete from [taglist]");
            TagList tag = service.AddTagList(new TagList { LanguageId = 2, Name = "泵", OrderNumber = 4, Url = "/pump.html" });

            Assert.Equal(Convert.ToInt32(Db.Scalar("select max([ID]) from [taglist]")), tag.Id);
            Assert.Equal(new object[] { 2, "泵", 4, "/pump.html" }, new object[] { tag.LanguageId, tag.Name, tag.OrderNumber, tag.Url });
        }

        [Fact]
        public void TagsOfALanguageComeHighestOrderNumberFirst()
        {
            ITagListService service = Db.Service<ITagListService>("TagListService");
            Db.Execute("delete from [taglist]");
            Assert.Equal(0, service.GetMaxOrderNumber());   // tag_edit offers max + 1
            foreach (var t in new[] { Tuple.Create(1, "pump", 1), Tuple.Create(1, "valve", 3), Tuple.Create(2, "泵", 5), Tuple.Create(1, "hose", 2) })
                service.AddTagList(new TagList { LanguageId = t.Item1, Name = t.Item2, OrderNumber = t.Item3, Url = "" });

            // Only language 1 tags come back, highest order number first: valve 3, hose 2, pump 1.
            // The max of 5 comes from the language 2 tag.
            Assert.Equal(new[] { "valve", "hose", "pump" }, service.GetTagListByLanguageId("1").Select(t => t.Name));
            Assert.Equal(5, service.GetMaxOrderNumber());
        }
    }
}
