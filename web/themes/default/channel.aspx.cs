/*
 * On first load, reads the page index and column id from the query string. It gives the left
 * control the column itself and the navigation control its top ancestor from GetFirstFatherColumn.
 * It then loads the column record and description, one page of articles, the page count, the pager
 * links and the breadcrumb, in that order. The page count uses all articles in the column
 * regardless of language, divided by the configured news count per page. Pager URLs are formed by
 * inserting the page number before ".html" in the column's Flag.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelneTro;
using Jaldenia_Models;
using System.Collections.Generic;
using System.Web.SessionState;

/// <summary>
/// News column page with a paged article list.
/// </summary>
public class themes_default_channel : BasePage,IRequiresSessionState
{
    protected int pagecount;
    protected string columnid;
    protected int pageindex = 1;
    protected string _columnCategoryNavigation;
    protected string baseurl;
    protected string columnurl;
    protected string newsurl;
    protected ColumnCategory columncategory;
    protected ColumnCategoryDesc columncategorydesc;
    protected IList<ColumnCategoryInf> columninf;
    protected IList<ColumnCategoryInfDesc> columninf_desc;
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
            columnurl = Columnurl;
            newsurl = Newsurl;
            // When "page" is absent, pageindex is 1.
            if (!string.IsNullOrEmpty(Request.QueryString["page"])) { pageindex = Convert.ToInt32(Request.QueryString["page"]); }
            else { pageindex = 1; }
            if (!string.IsNullOrEmpty(Request.QueryString["columnid"]))
            {
                columnid = Request.QueryString["columnid"];
                left.Columncategoryid = columnid;
                navigation.Columncategoryid = GetFirstFatherColumn(columnid);
                GetColumncategory();
                Datapage();
                Pagebutton();
                _columnCategoryNavigation = base.GetColumnCategoryNavigationByColumnId(columnid);
            }
        }
    }
    private void GetColumncategory()
    {
        // Convert.ToInt32 throws on a non-numeric "columnid", so the page stops here for such
        // input.
        columncategory = ColumnCategoryManager.GetColumnCategoryByID(Convert.ToInt32(columnid));
        columncategorydesc = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(columnid, base.language.Id.ToString());
        // Columns of type 1 or 2, and a column that does not exist, load no article list, so
        // columninf stays null for them.
        if (columncategory != null && columncategory.Type != 1 && columncategory.Type != 2) { GetColumninf(); }
    }
    private void GetColumninf()
    {
        // Requests page pageindex with NewsNum articles per page. The two parallel lists come from
        // the "columnCategoryInfs" and "columnCategoryInfDescs" keys.
        Hashtable newsTable = GetNewsList(columnid,pageindex,base.config.NewsNum);
        if(newsTable != null)
        {
            columninf = newsTable["columnCategoryInfs"] as IList<ColumnCategoryInf>;
            columninf_desc = newsTable["columnCategoryInfDescs"] as IList<ColumnCategoryInfDesc>;
        }
    }
    private void Datapage()
    {
        IList<ColumnCategoryInf> allcolumninf = ColumnCategoryInfManager.GetColumnCategoryInfByColumnid(columnid);
        if (allcolumninf != null)
        {
            // The count is rounded up to whole pages. With NewsNum 10, 23 articles give 2 + 1 = 3
            // pages and 20 give 2. An empty list gives 0, which Pagebutton treats as no pages; a
            // null list gives 1.
            pagecount = allcolumninf.Count % base.config.NewsNum > 0 ? allcolumninf.Count / base.config.NewsNum + 1 : allcolumninf.Count / base.config.NewsNum;
        }
        else
        {
            pagecount = 1;
        }
    }
    private void Pagebutton()
    {
        // The cases are checked in order. With 0 pages all links are off. With 1 page only first
        // and last are on. On page 1 of several, back is off, and on the last page next is off.
        // Any other index, including one above pagecount, turns all four on.
        if(pagecount == 0)
        {
            pagefirst.Enabled = false; pageback.Enabled = false; pagenext.Enabled = false; pagelast.Enabled = false;
        }
        else if(pagecount == 1)
        {
            pagefirst.Enabled = true; pageback.Enabled = false; pagenext.Enabled = false; pagelast.Enabled = true;
        }
        else if(pagecount > 1 && pageindex == 1)
        {
            pagefirst.Enabled = true; pageback.Enabled = false; pagenext.Enabled = true; pagelast.Enabled = true;
        }
        else if(pagecount > 1 && pageindex == pagecount)
        {
            pagefirst.Enabled = true; pageback.Enabled = true; pagenext.Enabled = false; pagelast.Enabled = true;
        }
        else
        {
            pagefirst.Enabled = true; pageback.Enabled = true; pagenext.Enabled = true; pagelast.Enabled = true;
        }
        // With Flag "news.html" and pageindex 2, back points to "news-1.html" and next to
        // "news-3.html". With no column the Flag is empty and each link ends at columnurl + "/".
        string url = columncategory == null ? "" : columncategory.Flag;
        pagefirst.NavigateUrl = columnurl + "/" + url.Replace(".html", "-1.html");
        pageback.NavigateUrl = columnurl + "/" + url.Replace(".html", "-" + (pageindex - 1).ToString() + ".html");
        pagenext.NavigateUrl = columnurl + "/" + url.Replace(".html", "-" + (pageindex + 1).ToString() + ".html");
        pagelast.NavigateUrl = columnurl + "/" + url.Replace(".html", "-" + pagecount.ToString() + ".html");
    }
}
