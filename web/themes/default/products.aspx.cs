/*
 * Renders the product listing page. On the first request it reads the page number and brand id,
 * then loads either the category list or one page of products with their descriptions and images,
 * depending on the configured show type. CountPage derives the page count from the item total and
 * the configured items per page. SetButPage uses that count to enable the first, back, next and
 * last links and point them at products-N.html or brand-<id>-N.html addresses. The page number is
 * kept in view state and read through CurrentPage.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Collections;
using PelneTro;
using Jaldenia_Models;

public partial class themes_default_products : BasePage
{
    #region 网站地图
    protected model_defult_header head;
    protected themes_default_navigation navigation;
    protected HyperLink pagefirst, pageback, pagenext, pagelast;
    protected model_defult_left left;
    protected model_defult_footer foot;
    #endregion
    #region 定义属性
    //定义主路径
    protected string baseurl;
    protected string categoryurl;
    protected string producturl;
    protected string BrandId;
    protected int countPage;
    /// <summary>
    /// 产品类型表
    /// </summary>
    protected Hashtable ProductTable = null;
    /// <summary>
    /// 产品列表
    /// </summary>
    protected IList<Product> ProductList = null;
    /// <summary>
    /// 根据语言查询产品描述
    /// </summary>
    protected IList<ProductDesc> ProductDescList = null;
    /// <summary>
    /// 产品图片列表
    /// </summary>
    protected IList<ProductImage> ProductImageList = null;
    /// <summary>
    /// 产品分类表
    /// </summary>
    protected Hashtable CategoryTable = null;
    /// <summary>
    /// 分类列表
    /// </summary>
    protected IList<Category> CategoryList = null;
    /// <summary>
    /// 根据语言查询分类名称
    /// </summary>
    protected IList<CategoryDesc> CategoryDescList = null;


    #endregion

    #region 页面加载
    /// <summary>
    /// 加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.baseurl = base.Baseurl;
            this.categoryurl = base.Categoryurl;
            this.producturl = base.Producturl;
            // Request[...] searches the query string, form, cookies and server variables; a
            // missing page value means page 1.
            this.ViewState["CurrentPage"] = Request["page"] != null ? Request["page"] : "1";
            this.BrandId = Request["brand"] != null ? Request["brand"] : "0";
            this.left.Flag = "products-1.html";
            this.navigation.Flag = "products-1.html";
            // Show type "1" without a brand lists categories instead of products; with a brand,
            // the product list is always used.
            if (ShowType == "1" && BrandId == "0")
            {
                this.GetcategoryTable();
                this.GetcategoryList();
                this.GetcategoryDescList();
            }
            else
            {
                this.GetproductTable();
                this.GetproductList();
                this.GetproductDescList();
                this.GetproductImageList();
            }
            this.CountPage();
            this.SetButPage();
        }
    }

    #endregion

    #region 定义公用方法（属性）
    /// <summary>
    /// 品牌名称
    /// </summary>
    public string BrandName
    {
        get
        {
            // BrandId defaults to "0", not the empty string, so the lookup still runs when no
            // brand is given. It returns "" unless a description exists for that id.
            if (BrandId != "")
            {
                ProductBrandDesc pd = ProductBrandDescManager.GetBrandDescByBidAndLanguageId(BrandId, base.language.Id.ToString());
                if (pd != null)
                {
                    return pd.Name;
                }
                else
                {
                    return "";
                }

            }
            else
            {
                return "";
            }
        }
    }
    /// <summary>
    /// 当前页面
    /// </summary>
    public int CurrentPage
    {
        get
        {
            // The view-state value is the raw page text; Convert.ToInt16 throws on non-numeric
            // text or on numbers outside the 16-bit range.
            return Convert.ToInt16(this.ViewState["CurrentPage"]);
        }
    }
    /// <summary>
    /// 产品列表样式
    /// </summary>
    public string Pro_Showstyle
    {
        get
        {
            return base.config.ViewsStyle.ToString();
        }

    }
    #endregion

    #region 定义产品公用方法
    /// <summary>
    /// 产品列表
    /// </summary>
    private void GetproductTable()
    {
        ProductTable = base.GetProductByPage("0", "0", BrandId, "ordernumber", "desc", CurrentPage);

    }
    /// <summary>
    /// 产品信息
    /// </summary>
    private void GetproductList()
    {
        // This cast and the two below need GetproductTable to have run and returned a table; a
        // missing entry gives null.
        ProductList = (IList<Product>)ProductTable["products"];
    }
    /// <summary>
    /// 产品描述
    /// </summary>
    private void GetproductDescList()
    {
        ProductDescList = (IList<ProductDesc>)ProductTable["productDescs"];
    }
    /// <summary>
    /// 产品图片
    /// </summary>
    private void GetproductImageList()
    {
        ProductImageList = (IList<ProductImage>)ProductTable["productImages"];
    }
    #endregion

    #region 定义产品分类公共方法
    /// <summary>
    /// 产品显示分类
    /// </summary>
    public string ShowType
    {
        get
        {
            return base.config.Pro_showtype.ToString();
        }

    }
    /// <summary>
    /// 产品分类列表
    /// </summary>
    private void GetcategoryTable()
    {
        CategoryTable = base.GetCategoryList("0");

    }
    /// <summary>
    /// 产品分类
    /// </summary>
    private void GetcategoryList()
    {
        // The guard leaves CategoryList null when the table is null or empty, and CountPage then
        // counts one page.
        if (CategoryTable != null && CategoryTable.Count > 0)
        {
            CategoryList = (IList<Category>)CategoryTable["categorys"];
        }
    }
    /// <summary>
    /// 产品分类描述
    /// </summary>
    private void GetcategoryDescList()
    {
        if (CategoryTable != null && CategoryTable.Count > 0)
        {
            CategoryDescList = (IList<CategoryDesc>)CategoryTable["categoryDescs"];
        }
    }
    #endregion

    #region 列表分页公共方法
    /// <summary>
    /// 分页：所有总页数
    /// </summary>
    private void CountPage()
    {
        // The page count is the ceiling of items divided by ProductNum, and 1 when there are no
        // items. For example, 23 items at 10 per page gives 2 remainder 3, so 3 pages, while 20
        // items give exactly 2. ProductNum must be non-zero.
        countPage = 1;
        if (ShowType == "1" && BrandId == "0")
        {
            if (CategoryList != null && CategoryList.Count > 0)
            {
                int Num = CategoryList.Count;
                int PageNum = base.config.ProductNum;
                if (Num % PageNum == 0)
                {
                    countPage = Num / PageNum;
                }
                else
                {
                    countPage = (Num / PageNum) + 1;
                }
            }
        }
        else
        {
            if (ProductList != null && ProductList.Count > 0)
            {
                // The product total comes from a separate count query for the same brand and sort,
                // using the number of description rows, because ProductList holds only the current
                // page.
                int Num = ((IList<ProductDesc>)GetProductCount("0", "0", BrandId, "ordernumber", "desc")["productDescs"]).Count;
                int PageNum = base.config.ProductNum;
                if (Num % PageNum == 0)
                {
                    countPage = Num / PageNum;
                }
                else
                {
                    countPage = (Num / PageNum) + 1;
                }
            }
        }
    }
    /// <summary>
    /// 设置分页按钮state和URL 
    /// </summary>
    public void SetButPage()
    {
        // Trace with 3 pages: page 1 enables next and last, page 2 enables all four, and page 3
        // enables first and back. With one page, or a page number above the count, all links stay
        // disabled.
        pagefirst.Enabled = pageback.Enabled = pagenext.Enabled = pagelast.Enabled = false;

        if ((CurrentPage == 1) && (CurrentPage < countPage))
        {
            pagenext.Enabled = pagelast.Enabled = true;
        }
        if (CurrentPage > 1 && CurrentPage < countPage)
        {
            pagefirst.Enabled = pageback.Enabled = pagenext.Enabled = pagelast.Enabled = true;

        }
        if (CurrentPage == countPage && CurrentPage > 1)
        {
            pagefirst.Enabled = pageback.Enabled = true;
        }
        // URLs are built whether or not a link is enabled. An empty or "0" brand uses the plain
        // products-N.html form.
        if (BrandId == "" || BrandId == "0")
        {
            this.pagefirst.NavigateUrl = this.baseurl + "/products-1.html";
            this.pageback.NavigateUrl = this.baseurl + "/products-" + (CurrentPage - 1).ToString() + ".html";
            this.pagenext.NavigateUrl = this.baseurl + "/products-" + (CurrentPage + 1).ToString() + ".html";
            this.pagelast.NavigateUrl = this.baseurl + "/products-" + this.countPage.ToString() + ".html";
        }
        else
        {

            this.pagefirst.NavigateUrl = this.baseurl + "/brand-" + BrandId + "-1.html";
            this.pageback.NavigateUrl = this.baseurl + "/brand-" + BrandId + "-" + (CurrentPage - 1).ToString() + ".html";
            this.pagenext.NavigateUrl = this.baseurl + "/brand-" + BrandId + "-" + (CurrentPage + 1).ToString() + ".html";
            this.pagelast.NavigateUrl = this.baseurl + "/brand-" + BrandId + "-" + this.countPage.ToString() + ".html";

        }
    }
    #endregion
}
