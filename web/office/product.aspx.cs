/*
 * Lists products per active language for a logged-in admin user and runs bulk actions on them. On
 * the first request it checks the login cookie and binds a repeater of languages. Each language
 * item binds a nested product repeater through GetProductDescs, which calls Search to turn request
 * parameters into a product filter and then fetches one page plus the total count. The filter is
 * kept in ViewState["Param"], so pager links, the jump URL and the back URL after an action all
 * repeat it. A "straction" value runs one sort, delete or flag action behind a permission check,
 * and that action ends in a redirect to a success or error page.
 */
using System;
using System.Configuration;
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
using System.Xml;


public partial class office_product : System.Web.UI.Page
{
    #region 变量
    /// <summary>
    /// Arrow direction for the active sort column. It starts as "up" and is set to the opposite of
    /// the incoming "order" value, so each click on a column flips the direction.
    /// </summary>
    protected string order_style = "up";
    /// <summary>
    /// The four orderimg fields hold arrow image markup for the sort_order, name, model and viewed
    /// columns in that order; when ordertype matches, only that column's field is non-empty.
    /// </summary>
    protected string orderimg_1;
    protected string orderimg_2;
    protected string orderimg_3;
    protected string orderimg_4;
    /// <summary>
    /// Filled with the same state-"1" language query that BindLanguage runs.
    /// </summary>
    protected IList<Language> listLanguage;
    #endregion

    #region 加载部分
    protected void Page_Load(object sender, EventArgs e)
    {
        // All of the work happens on the first request only; postbacks skip the login check, the
        // binding and the actions.
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                // The return guards against the rest of the load running if the redirect does not
                // end the response.
                Response.Redirect("index.aspx");
                return;
            }
            // BindLanguage has to run before SetPage, because the binding calls Search and
            // GetProductDescs, which store CurrentPage, PageRow and the record total in ViewState,
            // and SetPage reads those values.
            BindLanguage();
            listLanguage = LanguageManager.GetLanguageByState("1");
            SetPage();

            if (Request.QueryString["ordertype"]!=null)
            {
                switch (Request.QueryString["ordertype"])
                {
                    case "sort_order":
                        // Request["order"] must be present whenever ordertype names a column,
                        // because ToString is called on it. For example, ordertype=name&order=up
                        // gives order_style "down" and sets only orderimg_2 to down.gif.
                        order_style = Request["order"].ToString() == "up" ? "down" : "up";
                        orderimg_1 = "<img src='images/" + order_style + ".gif' BorderStyle='None' />";
                        orderimg_2 = "";
                        orderimg_3 = "";
                        orderimg_4 = "";
                        break;
                    case "name":
                        order_style = Request["order"].ToString() == "up" ? "down" : "up";
                        orderimg_2 = "<img src='images/" + order_style + ".gif' BorderStyle='None' />";
                        orderimg_1 = "";
                        orderimg_3 = "";
                        orderimg_4 = "";
                        break;
                    case "model":
                        order_style = Request["order"].ToString() == "up" ? "down" : "up";
                        orderimg_3 = "<img src='images/" + order_style + ".gif' BorderStyle='None' />";
                        orderimg_2 = "";
                        orderimg_1 = "";
                        orderimg_4 = "";
                        break;
                    case "viewed":
                        order_style = Request["order"].ToString() == "up" ? "down" : "up";
                        orderimg_4 = "<img src='images/" + order_style + ".gif' BorderStyle='None' />";
                        orderimg_2 = "";
                        orderimg_3 = "";
                        orderimg_1 = "";
                        break;
                    default:
                        orderimg_1 = "";
                        orderimg_2 = "";
                        orderimg_3 = "";
                        orderimg_4 = "";
                        break;
                }
            }
            else
            {
                // With no ordertype in the request, no column shows an arrow.
                orderimg_1 = "";
                orderimg_2 = "";
                orderimg_3 = "";
                orderimg_4 = "";
            }
            // 限制用户使用
            if (Request["straction"] != null)
            {
                // isTo decides the final redirect. If it is still false after the switch, the
                // request goes to the error page; this covers unknown straction values and failed
                // permission checks.
                bool isTo = false;
                switch (Request["straction"])
                {
                    // 排序
                    case "order":
                        // Permission key "product_setting" guards sorting and the flag changes,
                        // and "product_del" guards both kinds of delete.
                        if (Common.CheckPower(Request.Cookies["use_id"], "product_setting"))
                        {
                            Order();
                            isTo = true;
                        }
                        break;
                    //删除
                    case "del":
                        if (Common.CheckPower(Request.Cookies["use_id"], "product_del"))
                        {
                            Delete();
                            isTo = true;
                        }
                        break;
                    case "del_list":
                        if (Common.CheckPower(Request.Cookies["use_id"], "product_del"))
                        {
                            DeleteAll();
                            isTo = true;
                        }
                        break;
                    case "featured":
                        if (Common.CheckPower(Request.Cookies["use_id"], "product_setting"))
                        {
                            Featured("featured");
                            isTo = true;
                        }
                        break;
                    case "unfeatured":
                        if (Common.CheckPower(Request.Cookies["use_id"], "product_setting"))
                        {
                            Featured("unfeatured");
                            isTo = true;
                        }
                        break;
                    case "new":
                        if (Common.CheckPower(Request.Cookies["use_id"], "product_setting"))
                        {
                            IsNew("new");
                            isTo = true;
                        }
                        break;
                    case "unnew":
                        if (Common.CheckPower(Request.Cookies["use_id"], "product_setting"))
                        {
                            IsNew("unnew");
                            isTo = false;
                        }
                        break;
                    case "show":
                        if (Common.CheckPower(Request.Cookies["use_id"], "product_setting"))
                        {
                            IsShow("show");
                            isTo = false;
                        }
                        break;
                    case "hidden":
                        if (Common.CheckPower(Request.Cookies["use_id"], "product_setting"))
                        {
                            IsShow("hidden");
                            isTo = true;
                        }
                        break;
                    default:
                        break;
                }
                if (!isTo)
                {
                    Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
                }
            }
        }
    }
    /// <summary>
    /// 绑定语言
    /// </summary>
    private void BindLanguage()
    {
        IList<Language> list = LanguageManager.GetLanguageByState("1");
        // DataSourceID is cleared before DataSource is assigned, because a repeater cannot have
        // both set.
        rptLanguage.DataSourceID = null;
        rptLanguage.DataSource = list;
        rptLanguage.DataBind();
    }
    protected void rptLanguage_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        // Header, footer and separator items have no Language data item, so only data rows are
        // bound.
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            Repeater rpt = (Repeater)e.Item.FindControl("rptProduct");
            Language language = (Language)e.Item.DataItem;
            // GetProductDescs runs once for each language row, so Search and the product query run
            // once per language as well.
            IList<ProductDesc> list = GetProductDescs(language.Id);
            rpt.DataSourceID = null;
            rpt.DataSource = list;
            rpt.DataBind();
        }
    }
    #endregion

    #region 算法部分
    /// <summary>
    /// 取得指定产品
    /// </summary>
    /// <param name="productId"></param>
    /// <returns></returns>
    public Product GetProduct(object productId)
    {
        // Falls back to an empty Product, so callers such as GetCategoryDesc can read CategoryId
        // without a null check.
        Product product = ProductManager.GetProductById(productId.ToString());
        if (product != null)
        {
            return product;
        }
        else
        {
            return new Product();
        }
    }
    /// <summary>
    /// 取得商品图片
    /// </summary>
    /// <param name="productId"></param>
    /// <returns></returns>
    public ProductImage GetProductImage(object productId)
    {
        return ProductImageManager.GetProductImageByProductId(productId.ToString());
    }
    /// <summary>
    /// 取得指定分类
    /// </summary>
    /// <param name="languageId"></param>
    /// <returns></returns>
    public CategoryDesc GetCategoryDesc(object languageId, object productId)
    {
        // The category is found through the product's CategoryId. When no description exists for
        // that language, an empty CategoryDesc is returned.
        CategoryDesc model = CategoryDescManager.GetCategoryDescByLanguageIdAndCategoryId(languageId.ToString(), GetProduct(productId).CategoryId.ToString());
        if (model != null)
        {
            return model;
        }
        else
        {
            return new CategoryDesc();
        }
    }
    /// <summary>
    /// 取得图片
    /// </summary>
    /// <param name="productId"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public string GetImage(object productId, object name)
    {
        string _strField = "";
        // Builds a link from the product name to the front-end page
        // "../{folder}Product-{id}.html". When the product has a small image, that image's tag is
        // placed in the title attribute and the span gets the op_pic class.
        ProductImage productImage = GetProductImage(productId);
        string path = System.Configuration.ConfigurationManager.AppSettings["backpath"];
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        // custom_folder.xml is loaded from the folder named by the "backpath" app setting on every
        // call. A null XmlResolver stops the document from resolving external resources.
        xmlDoc.Load(Server.MapPath("~") + "\\" + path + "\\custom_folder.xml");
        string folder = "";
        string Xml_Str = "/folder/item[@name='?']";
        if (xmlDoc != null)
        {
            // Reads the attribute at index 1, by position rather than by name, of the item named
            // "product". This throws if no such item exists.
            folder = xmlDoc.SelectSingleNode(Xml_Str.Replace("?", "product")).Attributes[1].Value;
        }
        // A non-empty folder gets a trailing slash. For example, "goods" gives
        // "../goods/Product-5.html", and an empty folder gives "../Product-5.html".
        folder = folder == "" ? "" : folder + "/";
        if (productImage != null)
        {
            if (productImage.SmallImage != "")
            {
                _strField = "<span class=\"op_pic\"><a href=\"../" + folder + "Product-" + productId.ToString() + ".html\" title=\"<img src='../" + productImage.SmallImage + "'>\" target=\"_blank\">" + name.ToString() + "</a></span>";
            }
            else
            {
                _strField = "<span><a href=\"../" + folder + "Product-" + productId.ToString() + ".html\" target=\"_blank\">" + name.ToString() + "</a></span>";
            }
        }
        else
        {
            _strField = "<span><a href=\"../" + folder + "Product-" + productId.ToString() + ".html\" target=\"_blank\">" + name.ToString() + "</a></span>";
        }
        return _strField;
    }
    /// <summary>
    /// 取得商品在语言下的内容/
    /// </summary>
    /// <param name="languageId"></param>
    /// <returns></returns>
    public IList<ProductDesc> GetProductDescs(int languageId)
    {
        string searchText;
        IList<Product> products = null;
        string order;
        string orderType;
        // 查找商品
        Search(out searchText, out products, out order, out orderType);

        // productId becomes a comma-separated id list. In onekey mode it is the single requested
        // id, "0" when none is given, and Param records that mode for the pager. Otherwise it
        // holds the ids of every product that Search returned; for example, products 3 and 7 give
        // "3,7," and then "3,7".
        string productId = "";
        if (Request["action"] != null && Request["action"]=="onekey")
        {
            productId = Request["id"] != null ? Request["id"] : "0";
            ViewState["Param"]="&action=onekey&id=" + productId;
        }
        else
        {
            foreach (Product product in products)
            {
                productId += product.Id + ",";
            }
        }
        productId = productId.TrimEnd(',');
        // Fetches only the rows for the current page, using PageRow and CurrentPage, which Search
        // may just have copied from the request.
        IList<ProductDesc> listProductDesc = ProductDescManager.GetProductDescByPage(languageId.ToString(), PageRow, CurrentPage, searchText, productId, order, orderType);
        // The total for this language is compared with the stored Count and the larger value is
        // kept. For example, if one language has 45 rows and another has 30, Count ends as 45 and
        // CountPage at 20 rows per page is 3.
        ViewState["CountPage"] = Math.Max(Count, ProductDescManager.GetProductDescByWhere(languageId.ToString(), searchText, productId, order, orderType) != null ? ProductDescManager.GetProductDescByWhere(languageId.ToString(), searchText, productId, order, orderType).Count : 0);
        return listProductDesc;
    }
    /// <summary>
    /// 查找商品
    /// </summary>
    /// <param name="searchText"></param>
    /// <param name="products"></param>
    private void Search(out string searchText, out IList<Product> products, out string order, out string orderType)
    {
        string mydbtype = ConfigurationManager.AppSettings["dbtype"].ToString();
        // These defaults are passed to GetProductByCondition unchanged whenever the request
        // carries no "where" filter.
        string Featured = "-1";
        string New = "-1";
        string State = "-1";
        string category_id = "0";

        order = "";
        orderType = "";
        searchText = "";

        // 页数
        if (Request["page"] != null)
        {
            // Copying page and pagenum into ViewState is how CurrentPage and PageRow see them.
            // Without these values the getters return 1 and 20.
            ViewState["CurrentPage"] = Request["page"];
        }
        // 页行数
        if (Request.QueryString["pagenum"] != null)
        {
            ViewState["PageRow"] = Request.QueryString["pagenum"];
        }
        // 链接形式
        if (Request["actionform"] != null && Request["actionform"] == "lx")
        {
            category_id = Request["category"] != null ? Request["category"] : "0";
            ViewState["Param"] = "&category=" + category_id + "&actionform=lx";
        }
        // 按搜索形式
        if (Request["actionform"] != null && Request["actionform"] == "search")
        {
            searchText = Request["searchText1"] != null ? Request["searchText1"] : "";

            ViewState["Param"] = "&searchText1=" + searchText + "&actionform=search";
        }
        // 搜索条件
        if (Request["actionform"] != null && Request["actionform"] == "where")
        {
            Featured = Request["featured_product"] != null ? Request["featured_product"] : "-1";
            New = Request["new_product"] != null ? Request["new_product"] : "-1";
            State = Request["state_product"] != null ? Request["state_product"] : "-1";
            category_id = Request["category_id"] != null ? Request["category_id"] : "0";
            searchText = Request["searchText"] != null ? Request["searchText"] : "";

            ViewState["Param"] = "&featured_product=" + Featured + "&new_product=" + New + "&state_product=" + State + "&category_id=" + category_id + "&searchText=" + searchText + "&actionform=where";
        }
        // 排序字段
        if (Request["ordertype"] != null)
        {
            // The sort field and direction are passed to the product query as they arrive in the
            // request.
            order = Request["ordertype"];
        }
        if (Request["order"] != null)
        {
            orderType = Request["order"];
        }
        // The product list only supplies ids. Text search and paging are applied later, per
        // language, in GetProductDescs.
        products = ProductManager.GetProductByCondition(category_id, Featured, New, State, order, orderType);
    }
    /// <summary>
    /// 得到栏目树
    /// </summary>
    /// <param name="checkId"></param>
    /// <param name="count"></param>
    /// <param name="pid"></param>
    /// <returns></returns>
    public string GetCategoryList(string checkId, int count, string pid)
    {
        return Common.GetCategoryList(checkId, count, pid);
    }
    #endregion

    #region 页码参数
    /// <summary>
    /// 显示页数
    /// </summary>
    public int PageRow
    {
        get
        {
            if (ViewState["PageRow"] == null)
            {
                // Defaults to 20 rows per page when the request never set pagenum.
                return 20;
            }
            else
            {
                return Convert.ToInt16(ViewState["PageRow"]);
            }
        }
        set { ViewState["PageRow"] = value; }
    }

    /// <summary>
    /// 当前页
    /// </summary>
    public int CurrentPage
    {
        get
        {
            if (ViewState["CurrentPage"] == null)
            {
                return 1;
            }
            else
            {
                // Defaults to page 1 when the request never set page.
                return Convert.ToInt16(ViewState["CurrentPage"]);
            }
        }
        set { ViewState["CurrentPage"] = value; }
    }
    /// <summary>
    /// 总页数
    /// </summary>
    public int CountPage
    {
        get
        {
            int countpage = 0;
            // Rounds up. A Count of 45 at 20 rows per page gives 45/20 = 2 with remainder 5, so 3
            // pages; 40 gives 2 pages, and 0 gives 0 pages.
            if (Count % PageRow == 0)
            {
                countpage = Count / PageRow;
            }
            else
            {
                countpage = Count / PageRow + 1;
            }
            return countpage;
        }
    }
    /// <summary>
    /// 数据库总记录
    /// </summary>
    public int Count
    {
        get
        {
            // The ViewState key "CountPage" holds the total record count, not a page count;
            // GetProductDescs writes it.
            return Convert.ToInt16(ViewState["CountPage"]);
        }
        set { ViewState["CountPage"] = value; }
    }

    /// <summary>
    /// 参数
    /// </summary>
    public string Param
    {
        get 
        {
            // Param is either empty or a string that starts with "&", so callers either append it
            // directly or strip the leading "&".
            if (ViewState["Param"] == null)
            {
                return "";
            }
            else
            {
                return ViewState["Param"].ToString();
            }
        }
        set { ViewState["Param"] = value; }
    }
    /// <summary>
    /// 页面切换
    /// </summary>
    public void SetPage()
    {
        //连接属性，不可超链接的，不可用
        this.pagefirst.Enabled = false;
        // All eight links start disabled and are then enabled according to position. On page 1 of
        // 3, only next and last are enabled; on page 2 of 3, all are enabled; on page 3 of 3, only
        // first and back are enabled. With a single page, or no rows at all, every link stays
        // disabled.
        this.pageback.Enabled = false;
        this.pagenext.Enabled = false;
        this.pagelast.Enabled = false;
        this.btnPageback.Enabled = false;
        this.btnPagefirst.Enabled = false;
        this.btnPagelast.Enabled = false;
        this.btnPagenext.Enabled = false;

        if ((CurrentPage == 1) && (CurrentPage < CountPage))
        {
            this.pagelast.Enabled = true;
            this.pagenext.Enabled = true;
            this.btnPagelast.Enabled = true;
            this.btnPagenext.Enabled = true;
        }
        if ((CurrentPage > 1) && (CurrentPage < CountPage))
        {
            this.pagefirst.Enabled = true;
            this.pageback.Enabled = true;
            this.pagenext.Enabled = true;
            this.pagelast.Enabled = true;
            this.btnPageback.Enabled = true;
            this.btnPagefirst.Enabled = true;
            this.btnPagelast.Enabled = true;
            this.btnPagenext.Enabled = true;
        }
        if ((CurrentPage == CountPage) && (CurrentPage > 1))
        {
            this.pagefirst.Enabled = true;
            this.pageback.Enabled = true;
            this.btnPageback.Enabled = true;
            this.btnPagefirst.Enabled = true;
        }
        // URLs are built even for disabled links. Each one carries PageRow and Param so the rows
        // per page and the filter survive paging.
        pagefirst.NavigateUrl = "product.aspx?page=1&pagenum=" + PageRow + Param;
        pageback.NavigateUrl = "product.aspx?page=" + (CurrentPage - 1) + "&pagenum=" + PageRow + Param;
        pagenext.NavigateUrl = "product.aspx?page=" + (CurrentPage + 1) + "&pagenum=" + PageRow + Param;
        pagelast.NavigateUrl = "product.aspx?page=" + CountPage + "&pagenum=" + PageRow + Param;

        // The btn links mirror the text links above with identical URLs.
        btnPagefirst.NavigateUrl = "product.aspx?page=1&pagenum=" + PageRow + Param;
        btnPageback.NavigateUrl = "product.aspx?page=" + (CurrentPage - 1) + "&pagenum=" + PageRow + Param;
        btnPagenext.NavigateUrl = "product.aspx?page=" + (CurrentPage + 1) + "&pagenum=" + PageRow + Param;
        btnPagelast.NavigateUrl = "product.aspx?page=" + CountPage + "&pagenum=" + PageRow + Param;
    }
    /// <summary>
    /// 页面切换跳到至
    /// </summary>
    /// <returns></returns>
    public string GetUrl()
    {
        // The leading "&" is stripped so Param can follow "?", and the caller appends the page
        // number. For example, Param "&category=4&actionform=lx" with 20 rows gives
        // "product.aspx?category=4&actionform=lx&pagenum=20&page=".
        string _strField = Param.TrimStart('&');

        return "product.aspx?" + _strField + "&pagenum=" + PageRow + "&page=";
    }
    #endregion

    #region 执行方法
    /// <summary>
    /// 排序
    /// </summary>
    private void Order()
    {
        // 修改语言内容
        string productids = Request.Form.Get("productids");
        // productids is a comma list posted from the form. For each id, the form field
        // "sortOrder[id]" is read, and its first comma-separated value becomes that product's
        // OrderNumber in every active language.
        if (productids != "")
        {
            productids = productids.TrimEnd(',');
            productids = productids.TrimStart(',');
            string[] ids = productids.Split(',');
            IList<Language> language = LanguageManager.GetLanguageByState("1");
            // ordered holds the result of the last update, and the loops stop at the first
            // failure. Ids whose sortOrder field is empty are skipped, so if every field is empty,
            // ordered stays false and the error page follows.
            bool ordered = false;
            for (int i = 0; i < ids.Length; i++)
            {
                string sortOrders = Request.Form.Get("sortOrder[" + ids[i] + "]");
                if (sortOrders != "")
                {
                    string[] sortOrder = sortOrders.Split(',');
                    foreach (Language languagemodel in language)
                    {
                        // 规格描述
                        ProductDesc productdescmodel = ProductDescManager.GetProductDescByLanguageIdAndProductId(languagemodel.Id.ToString(), ids[i]);
                        // For example, sortOrder[12] = "5,5" sets OrderNumber 5 on product 12's
                        // description in each language.
                        productdescmodel.OrderNumber = Convert.ToInt16(sortOrder[0]);
                        if (ProductDescManager.ModifyProductDesc(productdescmodel))
                        {
                            ordered = true;
                        }
                        else
                        {
                            ordered = false;
                            break;
                        }
                    }
                    if (!ordered)
                    {
                        break;
                    }
                }
            }
            if (ordered)
            {
                // 返回参数
                string backurl = GetBackUrl();
                // backurl uses "|" instead of "&" (see GetBackUrl), so its parameters stay inside
                // this single query value.
                Response.Redirect("successful.aspx?success=排序成功!&backurl=" + backurl + "&action=return");
            }
            else
            {
                Response.Redirect("error.aspx?err=排序失败!");
            }
        }
        else
        {
            Response.Redirect("error.aspx?err=排序失败!");
        }
    }
    /// <summary>
    /// 返回
    /// </summary>
    /// <returns></returns>
    private string GetBackUrl()
    {
        // 返回参数
        string replaceParam = Param.TrimStart('&');
        // For example, Param "&category=4&actionform=lx" on page 2 gives
        // "product.aspx?category=4|actionform=lx|page=2".
        replaceParam = replaceParam.Replace('&', '|');
        return "product.aspx?" + replaceParam + "|page=" + CurrentPage;
    }
    /// <summary>
    /// 删除
    /// </summary>
    private void Delete()
    {
        // Deletes one product named by the query string. The steps run in order: mark its
        // category's UpdateFlag, delete the product, delete its descriptions, then delete its
        // images if it has any. Because of &&, the first false result stops the later steps, and
        // steps already done are not undone here.
        string productid = Request.QueryString.Get("product_id");
        Product product = ProductManager.GetProductById(productid);
        Category category = CategoryManager.GetCategoryById(product.CategoryId.ToString());
        category.UpdateFlag = true;

        // isImg is true only when every step succeeded and the images were either deleted or
        // absent.
        bool isImg = false;
        if (CategoryManager.ModifyCategory(category) && ProductManager.DeleteProduct(Convert.ToInt16(productid)) && ProductDescManager.DeleteProductDescByProductId(productid))
        {
            if (ProductImageManager.CheckHaveImage(productid))
            {
                if (ProductImageManager.DeleteProductImageByProductId(productid))
                {
                    isImg = true;
                }
            }
            else
            {
                isImg = true;
            }
        }
        if (isImg)
        {
            Response.Redirect("successful.aspx?success=商品信息删除成功!&backurl=" + GetBackUrl() + "&otherurl=product_edit.aspx?action=add&action=delete&title=产品");
            // The return keeps the error redirect below from running if the success redirect does
            // not end the response.
            return;
        }
        Response.Redirect("error.aspx?err=商品信息删除失败!");
    }
    /// <summary>
    /// 删除全部
    /// </summary>
    private void DeleteAll()
    {
        // Same flow as Delete, but for a posted id list. The category ids of all selected products
        // are collected into one comma list, which may repeat ids; for example, products 3 and 8
        // in category 2 give "2,2". That list goes to the string overload of ModifyCategory,
        // followed by batch deletes on the raw id list.
        string productids = Request.Form.Get("productids");
        bool isImg = false;
        // An empty id list leaves isImg false, so the user sees the error page.
        if (productids != "")
        {
            productids = productids.TrimEnd(',');
            productids = productids.TrimStart(',');
            string[] ids = productids.Split(',');
            string strcategory = "";
            for (int i = 0; i < ids.Length; i++)
            {
                Product product = ProductManager.GetProductById(ids[i]);
                strcategory += product.CategoryId + ",";
            }
            strcategory = strcategory.TrimEnd(',');
            strcategory = strcategory.TrimStart(',');
            if (CategoryManager.ModifyCategory(strcategory) && ProductManager.DeleteAll(productids) && ProductDescManager.DeleteProductDescAll(productids))
            {
                if (ProductImageManager.CheckHaveImage(productids))
                {
                    if (ProductImageManager.DeleteProductImageAll(productids))
                    {
                        isImg = true;
                    }
                }
                else
                {
                    isImg = true;
                }
            }
        }
        if (isImg)
        {
            Response.Redirect("successful.aspx?success=商品信息删除成功!&backurl=" + GetBackUrl() + "&otherurl=product_edit.aspx?action=add&action=delete&title=产品");
            return;
        }
        Response.Redirect("error.aspx?err=商品信息删除失败!");
    }
    /// <summary>
    /// 推荐操作
    /// </summary>
    private void Featured(string featured)
    {
        string productids = Request.Form.Get("productids");
        if (productids != "")
        {
            productids = productids.TrimEnd(',');
            productids = productids.TrimStart(',');

            // featured is "featured" or "unfeatured" and is passed through to ModifyState. The
            // result of the UpdateFlag update is not checked before the success redirect.
            if (ProductManager.ModifyState(productids, featured))
            {
                ProductManager.ModifyUpdateFlag(productids, true);
                Response.Redirect("successful.aspx?success=修改推荐成功!&backurl=" + GetBackUrl() + "&action=return");
                return;
            }
        }
        Response.Redirect("error.aspx?err=修改推荐失败!");
    }
    /// <summary>
    /// 新品操作
    /// </summary>
    private void IsNew(string isNew)
    {
        string productids = Request.Form.Get("productids");
        if (productids != "")
        {
            productids = productids.TrimEnd(',');
            productids = productids.TrimStart(',');
            // isNew is "new" or "unnew". The flow matches Featured: change the flag for all ids,
            // mark them updated, then redirect.
            if (ProductManager.ModifyIsNew(productids, isNew))
            {
                ProductManager.ModifyUpdateFlag(productids, true);
                Response.Redirect("successful.aspx?success=修改新产品成功!&backurl=" + GetBackUrl() + "&action=return");
                return;
            }
        }
        Response.Redirect("error.aspx?err=修改新产品失败!");
    }
    /// <summary>
    /// 显示状态
    /// </summary>
    /// <param name="isShow"></param>
    private void IsShow(string isShow)
    {
        string productids = Request.Form.Get("productids");
        if (productids != "")
        {
            productids = productids.TrimStart(',');
            productids = productids.TrimEnd(',');
            // isShow is "show" or "hidden". The flow matches Featured, with the leading comma
            // trimmed first rather than the trailing one.
            if (ProductManager.ModifyIsShow(productids, isShow))
            {
                ProductManager.ModifyUpdateFlag(productids, true);
                Response.Redirect("successful.aspx?success=修改显示状态成功!&backurl=" + GetBackUrl() + "&action=return");
                return;
            }
        }
        Response.Redirect("error.aspx?err=修改显示状态失败!");
    }
    /// <summary>
    /// 取得商品ID
    /// </summary>
    /// <returns></returns>
    public string GetProductId(object productId)
    {
        // Appends the current filter to the id. For example, id 5 with Param
        // "&category=4&actionform=lx" gives "5&category=4&actionform=lx".
        return productId.ToString() + Param;
    }
    #endregion
}
