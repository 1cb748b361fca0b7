/*
 * On the first request, stores the base URL and the site map text returned by the base page in
 * fields, and passes index.html to the navigation control as its Flag.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelneTro;
using Jaldenia_Models;



public partial class themes_default_sitemap : BasePage
{
    #region 网站页面对象
    protected model_defult_header head;
    protected themes_default_navigation navigation;
    protected model_defult_left left;
    protected model_defult_footer foot;
    #endregion

    #region 定义属性
    protected string baseurl;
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
            this.SetSiteMap();
            this.navigation.Flag = "index.html";
        }
    }
    #endregion

    #region 公共方法

    public string strSiteMap;
    public void SetSiteMap()
    {
        // strSiteMap stays null on a postback, because SetSiteMap runs only in the non-postback
        // branch.
        strSiteMap = base.GetSiteMap();
    }
    #endregion

}
