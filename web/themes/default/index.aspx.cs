/*
 * Sets up the home page. On every load, not only the first, it copies the site, product and news
 * base URLs from the base page. It also sets the left and navigation controls' Flag to
 * "index.html", which they resolve to a column by flag. The markup then reads the public
 * properties, each of which queries the base page again on every read, so no result is cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelneTro;
using Jaldenia_Models;

public partial class themes_default_index : BasePage
{

    #region 网站页面对象
    protected model_defult_header head;
    protected themes_default_navigation navigation;
    protected model_defult_left left;
    #endregion

    #region 定义属性
    protected string baseurl;
    protected string producturl;
    protected string newsurl;
    #endregion

    #region 页面加载
    /// <summary>
    /// 加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        this.baseurl = base.Baseurl;
        this.producturl = base.Producturl;
        this.newsurl = base.Newsurl;
        // The navigation control uses this flag only while its Columncategoryid is empty.
        this.left.Flag = "index.html";
        this.navigation.Flag = "index.html";
    }
    #endregion

    #region 定义公共方法（寻址，转页面）
    /// <summary>
    /// 友情链接
    /// </summary>
    public HomeMark homeMark
    {
        get
        {
            return base.GetHomeMark();
        }
    }
    /// <summary>
    /// 公司简介
    /// </summary>
    public CompanyDesc companyDesc
    {
        get
        {
            // The as-cast yields null if the "companyDesc" entry is missing or of another type.
            return base.GetCompany()["companyDesc"] as CompanyDesc;
        }

    }
    /// <summary>
    ///   推荐产品信息
    /// </summary>
    public Hashtable ProductTableTJ
    {
        get
        {
            // Sorted by ordernumber descending, with config.FeaProductNum passed as the count.
            return base.GetProductList("1", "0", base.config.FeaProductNum, "ordernumber", "desc");
        }

    }
    /// <summary>
    /// 推荐产品信息
    /// </summary>
    public IList<Product> ProductsTJ
    {
        get
        {
            // Each read calls ProductTableTJ again, so every access runs a fresh GetProductList
            // query.
            return (IList<Product>)ProductTableTJ["products"];
        }
    }
    /// <summary>
    /// 最新产品信息
    /// </summary>
    public Hashtable ProductTableZX
    {
        get
        {
            return base.GetProductList("2", "0", base.config.NewProductNum, "ordernumber", "desc");
        }

    }
    /// <summary>
    /// 佑友链接
    /// </summary>
    public IList<FriendlyLink> FriendlyLink
    {
        get
        {
            return base.GetFriendlyLink();
        }
    }

    #endregion
}
