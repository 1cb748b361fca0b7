/*
 * Calls the product, description and image service classes directly on the run's database, with no
 * web pages in between. The constructor deletes all rows from the three product tables before each
 * test, so IDs, counts and orders start from nothing. AddProduct and AddDesc fill in the many
 * arguments the tests do not care about, and AddProduct returns the new product's ID through
 * GetMaxId. The tests then trace, row by row, which rows each query returns and in what order.
 */
using System;
using System.Linq;
using Jaldenia_IDAL;
using Jaldenia_Models;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>Products, their descriptions and images, through the data classes of the run's backend.</summary>
    public class ProductTests
    {
        readonly IProductService products = Db.Service<IProductService>("ProductService");
        readonly IProductDescService descs = Db.Service<IProductDescService>("ProductDescService");
        readonly IProductImageService images = Db.Service<IProductImageService>("ProductImageService");

        public ProductTests()
        {
            // xUnit builds a new instance for each test, so every test starts with these tables
            // emptied; the expected 0 and single row in the first test depend on it.
            foreach (string table in new[] { "product", "product_desc", "product_image" })
                Db.Execute("delete from [" + table + "]");
        }

        int AddProduct(int category, string type, string state, int clicks = 0, int brand = 0, bool show = true)
        {
            // The service takes show before clicks and brand last, unlike this helper's own
            // parameter order.
            products.AddProduct(category, type, state, show, clicks, "", "", false, DateTime.Now, brand);
            return products.GetMaxId();
        }

        /// <summary>
        /// Order number 0 and an optional page name; the other description fields stay empty.
        /// </summary>
        void AddDesc(int productId, int language, string name, string pagename = "")
        {
            descs.AddProductDesc(productId, language, name, "", "", 0, "", "", "", pagename, DateTime.Now, "");
        }

        [Fact]
        public void MaxIdIsTheNewRowAndMaxOrderNumberStartsAtZero()
        {
            // With no descriptions, the largest order number is reported as 0; after one
            // description with order 7, it is 7.
            Assert.Equal(0, descs.GetMaxOrderNumber());
            int id = AddProduct(1, "a", "");
            Assert.Equal(id, products.GetAllProduct()[0].Id);
            descs.AddProductDesc(id, 1, "a", "", "", 7, "", "", "", "", DateTime.Now, "");
            Assert.Equal(7, descs.GetMaxOrderNumber());
        }

        [Fact]
        public void ShownProductsByTypeAndBrandInOrderUpToCount()
        {
            int a = AddProduct(1, "B", "2", 5, 3);
            int b = AddProduct(1, "A", "1,2", 9, 3);
            AddProduct(1, "C", "2", 7, 4);
            AddProduct(1, "D", "2", 8, 3, false);

            // Brand 3 leaves a and b, since C has brand 4 and D is hidden. They are sorted by type
            // ascending, A before B, and a count of 0 does not cut the list.
            Assert.Equal(new[] { b, a }, products.GetProductIds("1", "1", "3", "type", "asc", 0).Select(p => p.Id));
            // With no brand, the shown products sorted by clicks descending are b (9), C (7) and a
            // (5); hidden D (8) is left out, and a count of 2 keeps b's A and C.
            Assert.Equal(new[] { "A", "C" }, products.GetProductIds("1", "0", "", "clicknum", "desc", 2).Select(p => p.Type));
        }

        [Fact]
        public void BackOfficeListByCategoryFlagsAndOrder()
        {
            int a = AddProduct(1, "B", "1", 5);
            int b = AddProduct(1, "A", "1,2", 9, 0, false);
            int c = AddProduct(2, "C", "2", 7);

            // With no filters, all three rows come back, hidden b included, newest ID first.
            Assert.Equal(new[] { c, b, a }, products.GetProductByCondition("0", "-1", "-1", "-1", "", "").Select(p => p.Id));
            // Of the products in category 1, only a is returned; b is in the same category but is
            // hidden.
            Assert.Equal(new[] { a }, products.GetProductByCondition("1", "-1", "-1", "1", "", "").Select(p => p.Id));
            // Keeps c and b, the two whose state holds 2, ordered by clicks ascending: 7 before 9.
            Assert.Equal(new[] { c, b }, products.GetProductByCondition("0", "1", "-1", "-1", "viewed", "up").Select(p => p.Id));
            // Keeps a and b, whose state holds 1, ordered by type descending: B before A.
            Assert.Equal(new[] { a, b }, products.GetProductByCondition("0", "-1", "1", "-1", "model", "down").Select(p => p.Id));
        }

        [Fact]
        public void FeaturedAndNewFlagsTurnOnAndOff()
        {
            int id = AddProduct(1, "a", "1");
            Func<string> state = () => products.GetProductById(id.ToString()).State;

            // featured adds 2 to state "1", giving "1,2". new then changes nothing and returns 0,
            // nonew leaves "2", nullfeatured empties the state, and new on the empty state gives
            // ",1".
            Assert.Equal(1, products.ModifyState(id.ToString(), "featured"));
            Assert.Equal("1,2", state());
            Assert.Equal(0, products.ModifyIsNew(id.ToString(), "new"));
            Assert.Equal(1, products.ModifyIsNew(id.ToString(), "nonew"));
            Assert.Equal("2", state());
            products.ModifyState(id.ToString(), "nullfeatured");
            Assert.Equal("", state());
            products.ModifyIsNew(id.ToString(), "new");
            Assert.Equal(",1", state());
        }

        [Fact]
        public void HiddenProductsLeaveTheShownList()
        {
            int a = AddProduct(1, "a", "");
            int b = AddProduct(1, "b", "");
            string ids = a + "," + b;

            // Both IDs in the list are hidden in one call, which returns the two changed rows.
            Assert.Equal(2, products.ModifyIsShow(ids, "hidden"));
            Assert.Empty(products.GetProductIsShowById(ids));
            products.ModifyIsShow(b.ToString(), "show");
            Assert.Equal(new[] { b }, products.GetProductIsShowById(ids).Select(p => p.Id));
        }

        [Fact]
        public void DescriptionPagesAreOneBased()
        {
            string ids = string.Join(",", Enumerable.Range(0, 5).Select(i => AddProduct(1, "m" + i, "")));
            foreach (string id in ids.Split(','))
                AddDesc(int.Parse(id), 1, "p" + id);
            int[] all = descs.GetProductDescByWhere("1", "", ids, "", "").Select(d => d.ProductId).ToArray();

            // Without a sort key, descriptions come back in descending product ID order.
            Assert.Equal(all.OrderByDescending(i => i), all);
            // Pages are numbered from 1: page 1 with size 2 holds the first two rows, and page 3
            // holds only the fifth.
            Assert.Equal(all.Take(2), descs.GetProductDescByPage("1", 2, 1, "", ids, "", "").Select(d => d.ProductId));
            Assert.Equal(all.Skip(4), descs.GetProductDescByPage("1", 2, 3, "", ids, "", "").Select(d => d.ProductId));
        }

        [Fact]
        public void DescriptionsByNameAndProductIdsInProductOrder()
        {
            int a = AddProduct(1, "B", "", 1);
            int b = AddProduct(1, "A", "", 3);
            int c = AddProduct(1, "C", "", 2);
            AddDesc(a, 1, "Red pump");
            AddDesc(b, 1, "Blue pump");
            AddDesc(c, 1, "Red valve");
            AddDesc(a, 2, "Rote Pumpe");
            string ids = a + "," + b + "," + c;

            // Sorting by model follows the product type (A, B, C); viewed down follows clicks (3,
            // 2, 1).
            Assert.Equal(new[] { b, a, c }, descs.GetProductDescByWhere("1", "", ids, "model", "up").Select(d => d.ProductId));
            Assert.Equal(new[] { b, c, a }, descs.GetProductDescByWhere("1", "", ids, "viewed", "down").Select(d => d.ProductId));
            // The name filter "Red" matches a and c in language 1, in the default newest-first
            // order, c then a; the German row of a belongs to language 2.
            Assert.Equal(new[] { c, a }, descs.GetProductDescByWhere("1", "Red", ids, "", "").Select(d => d.ProductId));
            // The word filter and the ID list apply together: only b and c are allowed, and only
            // b's name holds pump.
            Assert.Equal(new[] { "Blue pump" }, descs.GetProductDescByPage("1", 10, 1, "pump", b + "," + c, "", "").Select(d => d.Name));
            // An empty ID list gives no rows.
            Assert.Empty(descs.GetProductDescByWhere("1", "", "", "", ""));
        }

        [Fact]
        public void SearchSuggestionsContainTheWordInTheLanguage()
        {
            AddDesc(1, 1, "Water pump");
            AddDesc(2, 1, "Valve");
            AddDesc(1, 2, "Pump house");

            // Only language 1 names are searched, so "Pump house" in language 2 is not suggested.
            Assert.Equal(new[] { "Water pump" }, descs.GetProductDescByWords("1", "pump").Select(d => d.Name));
        }

        [Fact]
        public void DescriptionsByPageName()
        {
            AddDesc(1, 1, "a", "water-pump");
            AddDesc(1, 2, "b", "water-pump");
            AddDesc(2, 1, "c", "valve");

            // A page name is matched in every language, so product 1's two descriptions both come
            // back.
            Assert.Equal(new[] { 1, 2 }, descs.GetProductDescByPagename("water-pump").Select(d => d.LanguageId).OrderBy(l => l));
            Assert.Empty(descs.GetProductDescByPagename("none"));
        }

        [Fact]
        public void ImagesByProductAndDeleteOne()
        {
            foreach (int product in new[] { 1, 1, 2, 3 })
                images.AddProductImage(product, "s" + product, "b", "o", false, DateTime.Now);
            int[] first = images.GetPImageByProductId("1").Select(i => i.Id).ToArray();

            // Product 1 has two images and product 2 has one, so the list "1,2" gives three.
            Assert.Equal(3, images.GetPImageByProductId("1,2").Count);
            // An image is deleted only when both the product and the image ID match.
            Assert.Equal(0, images.DeleteProductImageByProductAndId("2", first[0].ToString()));
            Assert.Equal(1, images.DeleteProductImageByProductAndId("1", first[0].ToString()));
            Assert.Equal(new[] { first[1] }, images.GetPImageByProductId("1").Select(i => i.Id));
        }

        [Fact]
        public void EachProductKeepsOneDefaultImage()
        {
            for (int i = 0; i < 3; i++)
                images.AddProductImage(1, "s" + i, "b" + i, "o" + i, false, DateTime.Now);
            int[] ids = images.GetPImageByProductId("1").Select(i => i.Id).ToArray();

            // No image starts as default. The first check makes the earliest one, s0, the default
            // and returns 1; a second check finds a default and returns 0.
            Assert.Null(images.GetProductImageByProductId("1"));
            Assert.Equal(1, images.CheckDefaultImage("1"));
            Assert.Equal(0, images.CheckDefaultImage("1"));
            Assert.Equal("s0", images.GetProductImageByProductId("1").SmallImage);
            images.ModifyDefaultImage("1", ids[2].ToString());
            Assert.Equal(ids[2], images.GetProductImageByProductId("1").Id);
            // The images that are not default come back in ID order.
            Assert.Equal(new[] { ids[0], ids[1] }, images.GetProductImageByNoDefault("1").Select(i => i.Id));
            images.DeleteProductImageByProductAndId("1", ids[2].ToString());
            // After the default image is deleted, the check promotes the earliest remaining image,
            // ids[0].
            images.CheckDefaultImage("1");
            Assert.Equal(ids[0], images.GetProductImageByProductId("1").Id);
        }

        [Fact]
        public void ProductDatesKeepDayAndMonthUnderADayFirstCulture()
        {
            DateTime added = new DateTime(2020, 3, 5, 10, 30, 0), changed = new DateTime(2020, 4, 6, 11, 0, 0);
            // The add and the modify both run inside Db.DayFirst. 5 March and 6 April must read
            // back unchanged, not as 3 May or 4 June.
            Db.DayFirst(() => products.AddProduct(1, "a", "", true, 0, "", "", false, added, 0));
            Product product = products.GetProductById(products.GetMaxId().ToString());
            Assert.Equal(added, product.UpdataTime);
            product.UpdataTime = changed;
            Db.DayFirst(() => products.ModifyProduct(product));
            Assert.Equal(changed, products.GetProductById(product.Id.ToString()).UpdataTime);
        }
    }
}
