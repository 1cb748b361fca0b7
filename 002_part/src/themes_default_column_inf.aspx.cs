using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jaldenia_Models;
using PelneTro;
using System.Collections.Generic;
using System.Web.SessionState;

/// <summary>
/// Single news article page. It shows the article, its column, the previous and next articles, and
/// related articles.
/// </summary>
public class themes_default_column_inf : BasePage,IRequiresSessionState
{
    protected model_defult_header head;
    protected themes_default_navigation navigation;
    protected model_defult_left left;
    protected model_defult_footer foot;
    /// <summary>
    /// This field is static, so its value is shared by every request to this page type.
    /// </summary>
    protected static string columninfid;
    protected string _contentNavigation;
    protected string baseurl;
    protected string newsurl;
    protected ColumnCategoryInf columninf;
    protected ColumnCategoryInfDesc columninfdesc;
    protected ColumnCategoryDesc columndesc;
    protected IList<ColumnCategoryInf> about_columninf;
    protected IList<ColumnCategoryInfDesc> about_columninfdesc;
    protected Hashtable backandnextnews;
    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected new HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if(!Page.IsPostBack)
        {
            baseurl = Baseurl;
            newsurl = Newsurl;
            // When "id" is absent or empty, the article id is not replaced and the shared static
            // value is used.
            if (!string.IsNullOrEmpty(Request.QueryString["id"])) { columninfid = Request.QueryString["id"]; }
            GetColumnInf();
        }
    }
    private void GetColumnInf()
    {
        columninf = ColumnCategoryInfManager.GetColumnCategoryInfByID(columninfid);
        columninfdesc = ColumnCategoryInfDescManager.GetColumnCategoryByLanguageIdAndInfId(base.language.Id.ToString(), columninfid);
        // The code reads columninf.ColumnCategoryId without a null check, so the article record
        // has to exist. The next lines rely on it as well.
        columndesc = ColumnCategoryDescManager.GetColumnCateoryDescByColumnCategoryId(columninf.ColumnCategoryId.ToString(), base.language.Id.ToString());

        _contentNavigation = base.GetColumnCategoryNavigationByColumnId(columninf.ColumnCategoryId.ToString());

        // The left menu gets the article's own column.
        left.Columncategoryid = columninf.ColumnCategoryId.ToString();
        // The main navigation gets the column's top-level ancestor, so the top menu marks the root
        // section.
        navigation.Columncategoryid = GetFirstFatherColumn(columninf.ColumnCategoryId.ToString());

        // The previous and next articles are looked up by this article's id.
        backandnextnews = base.GetBackNewsAndNextNews(columninfid);
        Hashtable objAColumninf = Getabout_ColumnCategoryInfByColumninfId(columninfid);
        if(objAColumninf != null)
        {
            about_columninf = objAColumninf["columnCategoryInfs"] as IList<ColumnCategoryInf>;
            about_columninfdesc = objAColumninf["columnCategoryInfDescs"] as IList<ColumnCategoryInfDesc>;
        }
    }
}
