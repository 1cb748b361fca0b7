/*
 * On first load, stores the requested page in ViewState and runs a product search from searchtxt,
 * category and brand, which default to "", "0" and "0". It stores the total match count in
 * ViewState and sets pager links that carry the same criteria back to search.aspx. CurrentPage and
 * Count are read back from ViewState, so Search must follow the page assignment, and SetButPage
 * must follow Search, because CountPage is derived from Count.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jaldenia_Models;
using PelneTro;
using System.Collections.Generic;
using System.Web.SessionState;

public class themes_default_search : BasePage,IRequiresSessionState
{
    protected string baseurl;
    protected string producturl;
    public IList<Product> productList;
    public IList<ProductDesc> productDescList;
    public IList<ProductImage> productImageList;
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
            producturl = Producturl;
            // The value is stored as the raw string and converted on each read of CurrentPage.
            ViewState["CurrentPage"] = Request["page"] != null ? Request["page"] : "1";
            Search();
            SetButPage();
            left.Flag = "products-1.html";
            navigation.Flag = "products-1.html";
        }
    }
    public string ShowType
    {
        get { return config.Pro_showtype.ToString(); }
    }
    public void Search()
    {
        string searchtxt = (Request["searchtxt"] != null) ? Request["searchtxt"] : "";
        string category = (Request["category"] != null) ? Request["category"] : "0";
        string brand = (Request["brand"] != null) ? Request["brand"] : "0";
        // Results are sorted by sort_order with "down" as the direction. The three lists come from
        // the "products", "productDescs" and "productImages" keys, and a missing key gives null.
        Hashtable resultTable = SearchProduct("0", category, brand, "sort_order", "down", CurrentPage, searchtxt);
        productList = (IList<Product>)resultTable["products"];
        productDescList = (IList<ProductDesc>)resultTable["productDescs"];
        productImageList = (IList<ProductImage>)resultTable["productImages"];
        // The total uses the same text, category and brand as the page query, so CountPage matches
        // the result set.
        ViewState["Count"] = GetCountProduct(searchtxt, "sort_order", "down", "0", category, brand);
    }
    public int CurrentPage
    {
        // Convert.ToInt16 throws a FormatException for non-numeric input and an OverflowException
        // above 32767. Count reads its value the same way.
        get { return Convert.ToInt16(ViewState["CurrentPage"]); }
    }
    public int Count
    {
        get { return Convert.ToInt16(ViewState["Count"]); }
    }
    public int CountPage
    {
        get 
        {
            // The count is rounded up to whole pages. With ProductNum 10, 45 matches give 4 + 1 =
            // 5 pages. No matches give 0, unlike the category page, so page 1 meets none of the
            // checks in SetButPage and every link stays off.
            int countpage = 0;
            int shownum = config.ProductNum;
            if (Count % shownum == 0) { countpage = Count / shownum; }
            else { countpage = ( Count / shownum) + 1; }
            return countpage;
        }
    }
    public void SetButPage()
    {
        // Same three checks as on the category page. With 5 pages, page 1 enables next and last,
        // pages 2 to 4 enable all four, and page 5 enables first and back.
        pagefirst.Enabled = false; pageback.Enabled = false; pagenext.Enabled = false; pagelast.Enabled = false;
        if (CurrentPage == 1 && CurrentPage < CountPage) { pagenext.Enabled = true; pagelast.Enabled = true; }
        if (CurrentPage > 1 && CurrentPage < CountPage) { pagefirst.Enabled = true; pageback.Enabled = true; pagenext.Enabled = true; pagelast.Enabled = true; }
        if (CurrentPage == CountPage && CurrentPage > 1) { pagefirst.Enabled = true; pageback.Enabled = true; }

        string url = config.WebSite;
        // The criteria are URL-encoded before going into the links, so search text "a b" is
        // carried as "a+b".
        string searchtxt = (Request["searchtxt"] != null) ? HttpUtility.UrlEncode(Request["searchtxt"]) : "";
        string category = (Request["category"] != null) ? HttpUtility.UrlEncode(Request["category"]) : "0";
        string brand = (Request["brand"] != null) ? HttpUtility.UrlEncode(Request["brand"]) : "0";
        // The language, search text, category, brand and page are carried into the pager links.
        pagefirst.NavigateUrl = url + "/search.aspx?language=" + language.Id + "&searchtxt=" + searchtxt + "&category=" + category + "&brand=" + brand + "&page=1";
        pageback.NavigateUrl = url + "/search.aspx?language=" + language.Id + "&searchtxt=" + searchtxt + "&category=" + category + "&brand=" + brand + "&page=" + (CurrentPage - 1).ToString();
        pagenext.NavigateUrl = url + "/search.aspx?language=" + language.Id + "&searchtxt=" + searchtxt + "&category=" + category + "&brand=" + brand + "&page=" + (CurrentPage + 1).ToString();
        pagelast.NavigateUrl = url + "/search.aspx?language=" + language.Id + "&searchtxt=" + searchtxt + "&category=" + category + "&brand=" + brand + "&page=" + CountPage.ToString();
    }
}
