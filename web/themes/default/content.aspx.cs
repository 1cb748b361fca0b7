/*
 * On first load, takes the article id from the query string. It loads the article, its description
 * in the current language, and the description of the column it belongs to. Everything else is
 * keyed on that column id: the breadcrumb, the left control's column and the navigation's top
 * ancestor. The previous and next articles and the related articles are looked up by the article
 * id itself.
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

public class themes_default_content : BasePage,IRequiresSessionState
{
    protected model_defult_header head;
    protected themes_default_navigation navigation;
    protected model_defult_left left;
    protected model_defult_footer foot;
    protected string columninfid;
    protected string _contentNavigation;
    protected string baseurl;
    protected string newsurl;
    protected ColumnCategoryInf columninf;
    protected ColumnCategoryInfDesc columninfdesc;
    protected ColumnCategoryDesc columndesc;
    protected IList<ColumnCategoryInf> about_columninf;
    protected IList<ColumnCategoryInfDesc> about_columninfdesc;
    protected Hashtable backandnextnews;
    protected void Page_Load(object sender, EventArgs e)
    {
        if(!Page.IsPostBack)
        {
            baseurl = Baseurl;
            newsurl = Newsurl;
            // When "id" is absent or empty, the article id stays null and no article is shown.
            if (!string.IsNullOrEmpty(Request.QueryString["id"])) { columninfid = Request.QueryString["id"]; }
            GetColumnInf();
        }
    }
    private void GetColumnInf()
    {
        // The ?? keeps columninf non-null, so the ColumnCategoryId reads below never meet a null
        // record.
        columninf = ColumnCategoryInfManager.GetColumnCategoryInfByID(columninfid) ?? new ColumnCategoryInf();
        columninfdesc = ColumnCategoryInfDescManager.GetColumnCategoryInfDescByLanguageIdAndInfId(base.language.Id.ToString(), columninfid);
        // A missing article record reads as a blank one (column 0), so the lines below run
        // and the page shows no article.
        columndesc = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(columninf.ColumnCategoryId.ToString(), base.language.Id.ToString());

        _contentNavigation = base.GetColumnCategoryNavigationByColumnId(columninf.ColumnCategoryId.ToString());

        left.Columncategoryid = columninf.ColumnCategoryId.ToString();
        // Navigation highlights the top-level ancestor of the article's column, while the left
        // control gets the column itself.
        navigation.Columncategoryid = GetFirstFatherColumn(columninf.ColumnCategoryId.ToString());

        backandnextnews = base.GetBackNewsAndNextNews(columninfid);
        // Related articles come back as two parallel lists. A null table leaves both null.
        Hashtable aboutTable = Getabout_ColumnCategoryInfByColumninfId(columninfid);
        if(aboutTable != null)
        {
            about_columninf = aboutTable["columnCategoryInfs"] as IList<ColumnCategoryInf>;
            about_columninfdesc = aboutTable["columnCategoryInfDescs"] as IList<ColumnCategoryInfDesc>;
        }
    }
}
