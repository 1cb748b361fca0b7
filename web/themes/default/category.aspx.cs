/*
 * On first load, reads the category id from the query string, builds the breadcrumb, and loads the
 * category description in the current language along with the child categories. Products and the
 * four pager links are set up only when the category has no children. In that case one page of
 * products is fetched, and the page count comes from CountPage. CountPage counts all product
 * descriptions in the category and divides that count by the configured products per page. Without
 * a "category" value, none of these fields is filled.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Jaldenia_Models;
using PelneTro;
using System.Web.SessionState;

public class themes_default_category : BasePage,IRequiresSessionState
{
    protected string categoryid;
    protected string baseurl;
    protected string categoryurl;
    protected string producturl;
    protected int CurrentPage;
    protected CategoryDesc categorydesc;
    protected IList<Category> categorylist;
    protected IList<CategoryDesc> categorydesclist;
    protected string category_navigation;
    protected IList<Product> ProductList;
    protected IList<ProductDesc> ProductDescList;
    protected IList<ProductImage> ProductImageList;
    protected model_defult_header head;
    protected themes_default_navigation navigation;
    protected HyperLink pagefirst;
    protected HyperLink pageback;
    protected HyperLink pagenext;
    protected HyperLink pagelast;
    protected model_defult_left left;
    protected model_defult_footer foot;
    protected void Page_Load(object sender, EventArgs e)
    {
        if(!Page.IsPostBack)
        {
            baseurl = Baseurl;
            categoryurl = Categoryurl;
            producturl = Producturl;
            left.Flag = "products-1.html";
            navigation.Flag = "products-1.html";
            // Request["page"] searches the query string, form, cookies and server variables, and a
            // missing value means page 1. A non-numeric value makes Convert.ToInt32 throw a
            // FormatException.
            CurrentPage = Convert.ToInt32(Request["page"] != null ? Request["page"] : "1");
            if (!string.IsNullOrEmpty(Request.QueryString["category"]))
            {
                categoryid = Request.QueryString["category"];
                Getnavigation();
                GetCategorydesc();
                Getcategorylist();
                // A category that has children lists them instead. Only a leaf category, whose
                // child list is null or empty, loads products and sets the pager.
                if(categorylist == null || categorylist.Count <= 0)
                {
                    GetProduct();
                    SetButPage();
                }
            }
        }
    }
    private void GetCategorydesc()
    {
        categorydesc = CategoryDescManager.GetCategoryDescByLanguageIdAndCategoryId(base.language.Id.ToString(), categoryid);
    }
    private void Getcategorylist()
    {
        if (categoryid != "")
        {
            // The hashtable carries two parallel lists, "categorys" and "categoryDescs". A null
            // table leaves both fields null, which counts as a leaf category in Page_Load.
            Hashtable categoryTable = GetCategoryList(categoryid);
            if (categoryTable != null)
            {
                categorylist = categoryTable["categorys"] as IList<Category>;
                categorydesclist = categoryTable["categoryDescs"] as IList<CategoryDesc>;
            }
        }
    }
    public  string Pro_Showstyle
    {
        get { return config.ViewsStyle.ToString(); }
    }
    private void Getnavigation()
    {
        category_navigation = GetCategoryNavigation(categoryid);
    }
    private void GetProduct()
    {
        // Fetches page CurrentPage of the products in categoryid, ordered by ordernumber
        // descending. The three lists are read from the "products", "productDescs" and
        // "productImages" keys.
        Hashtable productTable = GetProductByPage("0", categoryid, "", "ordernumber", "desc", CurrentPage);
        if(productTable != null)
        {
            ProductList = productTable["products"] as IList<Product>;
            ProductDescList = productTable["productDescs"] as IList<ProductDesc>;
            ProductImageList = productTable["productImages"] as IList<ProductImage>;
        }
    }
    /// <summary>
    /// Each read calls GetProductCount again with the same filters and ordering as GetProduct, so a
    /// single evaluation of CountPage queries it up to three times.
    /// </summary>
    public Hashtable ProductCountTable
    {
        get
        {
            return GetProductCount("0", categoryid, "", "ordernumber", "desc");
        }
    }
    public int CountPage
    {
        get
        {
            int countpage = 1;
            // The count is rounded up to whole pages. With ProductNum 10, 25 descriptions give 25
            // / 10 = 2 plus 1 for the remainder 5, so 3 pages, and 20 give exactly 2. No table or
            // no descriptions still gives 1 page.
            if(ProductCountTable != null && ProductCountTable.Count > 0)
            {
                IList<ProductDesc> ProductDescCountList = (IList<ProductDesc>)ProductCountTable["productDescs"];
                if(ProductDescCountList != null && ProductDescCountList.Count > 0)
                {
                    int count = ProductDescCountList.Count;
                    int shownum = base.config.ProductNum;
                    if(count % shownum == 0 ) { countpage = count / shownum; } 
                    else { countpage = (count / shownum ) + 1; }
                }
            }
            return countpage;
        }
    }
    public void SetButPage()
    {
        // Every link starts disabled, and the three checks below turn some back on. With CountPage
        // 3, page 1 enables next and last, page 2 enables all four, and page 3 enables first and
        // back. A single page leaves all four off.
        pagefirst.Enabled = false; pageback.Enabled = false; pagenext.Enabled = false; pagelast.Enabled = false;
        if (CurrentPage == 1 && CurrentPage < CountPage){ pagenext.Enabled = true; pagelast.Enabled = true; }
        if (CurrentPage > 1 && CurrentPage < CountPage) { pagefirst.Enabled = true; pageback.Enabled = true; pagenext.Enabled = true; pagelast.Enabled = true; }
        if (CurrentPage == CountPage && CurrentPage > 1) { pagefirst.Enabled = true; pageback.Enabled = true; }

        string Pagename = categorydesc == null ? "" : categorydesc.Pagename;
        // With URL renaming off, or no description in this language, the links fall back to
        // "Category-<id>", for example "Category-12-3.html" for page 3 of category 12.
        if (config.Urlrename == false) { Pagename = ""; }
        Pagename = Pagename != "" ? Pagename : "Category-" + categoryid;
        // The URLs are set whether or not a link is enabled. The page number is appended to the
        // page name as "-<n>.html".
        pagefirst.NavigateUrl = categoryurl + "/" + Pagename + "-1.html";
        pageback.NavigateUrl = categoryurl + "/" + Pagename + "-" + (CurrentPage - 1).ToString() + ".html";
        pagenext.NavigateUrl = categoryurl + "/" + Pagename + "-" + (CurrentPage + 1).ToString() + ".html";
        pagelast.NavigateUrl = categoryurl + "/" + Pagename + "-" + CountPage.ToString() + ".html";
    }
}
