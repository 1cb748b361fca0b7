/*
 * Backend-specific tests. Two attributes mark a fact as skipped unless the run uses Access or SQL
 * Server respectively. The tests check column categories by parent on Access, and product state
 * flags and news paging on SQL Server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jaldenia_IDAL;
using Jaldenia_Models;
using Xunit;

namespace Jaldenia.Tests
{
    /// <summary>A test for the Access pass only (skipped in the SQL Server pass).</summary>
    public class AccessFactAttribute : FactAttribute
    {
        /// <summary>
        /// xUnit reports a fact whose Skip is set as skipped, so this fact runs only in the Access
        /// pass.
        /// </summary>
        public AccessFactAttribute() { if (!Db.IsAccess) Skip = "Access only"; }
    }

    /// <summary>A test for the SQL Server pass only (skipped in the Access pass).</summary>
    public class MssqlFactAttribute : FactAttribute
    {
        public MssqlFactAttribute() { if (Db.IsAccess) Skip = "SQL Server only"; }
    }

    public class DatabaseTests
    {
        [AccessFact]
        public void AccessColumnCategoriesAddReadAndDeleteByParent()
        {
            IColumnCategoryService service = Db.Service<IColumnCategoryService>("ColumnCategoryService");
            Db.Execute("delete from [columncategory]");
            Assert.Equal(1, service.AddColumnCategory(0, 1, true, 0, "cloumn_news.aspx?action=list&id=", "news.html", false, DateTime.Now));
            int parent = service.GetColumnCategoryByFlag("news.html").Id;
            service.AddColumnCategory(parent, 1, true, 0, "", "it's.html", false, DateTime.Now);
            service.AddColumnCategory(parent, 1, false, 0, "", "hidden.html", false, DateTime.Now);

            // The one-argument overload leaves out hidden.html, while the always-true fragment 1=1
            // returns both children.
            Assert.Equal(new[] { "it's.html" }, service.GetColumnCategoryByParentId(parent.ToString()).Select(c => c.Flag));
            Assert.Equal(2, service.GetColumnCategoryByParentId(parent.ToString(), "1=1").Count);
            Assert.Equal("news.html", service.GetFlagById(parent.ToString()));
            // Deleting by parent id removes both children, shown and hidden.
            Assert.Equal(2, service.DeleteColumnCategoryByPid(parent.ToString()));
            Assert.Empty(service.GetColumnCategoryByParentId(parent.ToString(), "1=1"));
        }

        [MssqlFact]
        public void MssqlProductsByStateFlagsAndCount()
        {
            IProductService service = Db.Service<IProductService>("ProductService");
            Db.Execute("delete from product");
            // States are comma lists in which, per the asserts below, 1 marks new and 2 marks
            // featured. The products get "1", "1,2" and "" in id order, so last holds "".
            foreach (string state in new[] { "1", "1,2", "" })
                service.AddProduct(7, "m-" + state, state, true, 0, "", "", false, DateTime.Now, 3);
            int last = service.GetMaxId();

            Assert.Single(service.GetProductIds("1", "7", "", "", "", 0));        // featured: state holds 2
            Assert.Equal(2, service.GetProductIds("2", "0", "3", "", "", 0).Count); // new: state holds 1
            // A count of 2 keeps the two newest products, highest id first.
            Assert.Equal(new[] { last, last - 1 }, service.GetProductIds("", "7", "", "", "", 2).Select(p => p.Id));

            // Marking last, whose state is empty, as featured gives ",2"; dropping new from "1,2"
            // leaves "2".
            service.ModifyState(last.ToString(), "featured");
            Assert.Equal(",2", service.GetProductById(last.ToString()).State);
            service.ModifyIsNew((last - 1).ToString(), "nonew");
            Assert.Equal("2", service.GetProductById((last - 1).ToString()).State);
        }

        [MssqlFact]
        public void MssqlNewsPagesByColumn()
        {
            IColumnCategoryInfService service = Db.Service<IColumnCategoryInfService>("ColumnCategoryInfService");
            Db.Execute("delete from columncategoryinf");
            for (int i = 0; i < 5; i++)
                service.AddColumnCategoryInf(9, "", "", "", false, "", false, false, false, false, DateTime.Now);
            int last = Convert.ToInt32(service.GetMaxId());

            // Five news items in column 9 have ids last-4 to last. Page 2 of size 2, newest first,
            // is last-2 and last-3, and page 3 holds only last-4.
            Assert.Equal(new[] { last - 2, last - 3 }, service.GetColumnInf("9", 2, 2).Select(n => n.Id));
            Assert.Single(service.GetColumnInf("9", 3, 2));
            Assert.Equal(1, service.Delete(last.ToString()));
            Assert.Equal(4, service.GetColumnCategoryInfByColumnid("9").Count);
        }
    }
}
