/*
 * Shows a paged list of consultation records to a logged-in back-office user, and deletes one
 * record on request when the user holds the inquiry_del power. On the first request Page_Load
 * checks the login cookie. Loading then reads page, condition and searchtext from the request and
 * keeps the page number, the total record count and a query-string suffix in ViewState. It binds
 * one page of records to the repeater and calls SetBtnPage. CurrentPage, Count, RowPage and
 * Condition read those ViewState keys, and CountPage derives the page total from Count and
 * RowPage, so Loading must store them before SetBtnPage or GetPageList run.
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

public partial class office_inquiry : System.Web.UI.Page
{
    protected System.Web.UI.WebControls.HyperLink pagefirst;
    protected System.Web.UI.WebControls.HyperLink pageback;
    protected System.Web.UI.WebControls.HyperLink pagenext;
    protected System.Web.UI.WebControls.HyperLink pagelast;
    protected System.Web.UI.WebControls.Repeater rptConsult;
    protected System.Web.UI.WebControls.HyperLink pagefirst_2;
    protected System.Web.UI.WebControls.HyperLink pageback_2;
    protected System.Web.UI.WebControls.HyperLink pagenext_2;
    protected System.Web.UI.WebControls.HyperLink pagelast_2;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //验证session
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                // The script sends the browser to index.aspx, and the return keeps the list from
                // loading for a request without a valid login cookie.
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            // The list is bound before the delete check, so a delete request still runs Loading
            // first; Delete then ends the response with a redirect whether or not the delete
            // succeeds.
            Loading();
            if (Request["action"] != null)
            {
                if (Request["action"] == "del")
                {
                    //检查权限
                    if (!Common.CheckPower(Request.Cookies["use_id"], "inquiry_del"))
                    {
                        Response.Redirect("error.aspx?err=抱歉，您没有删除的权限！");
                        return;
                    }
                    Delete();
                }
            }
        }
    }

    private void Loading()
    {
        if (Request["page"] != null)
        {
            // The page number is stored as the raw string; CurrentPage converts it with
            // Convert.ToInt16, so a value that is not a number in the Int16 range throws there.
            this.ViewState["currentPage"] = Request["page"];
        }
        string condition = Request["condition"] != null ? Request["condition"] : "";
        string searchText = Request.QueryString["searchtext"] == null ? "" : Request.QueryString["searchtext"];
        // Only the size of this list is kept, as the total record count from which CountPage
        // derives the number of pages.
        System.Collections.Generic.IList<Consult> list = ConsultManager.GetCountConsult(condition, searchText);
        if (list != null && list.Count > 0)
        {
            this.ViewState["countPage"] = list.Count;
        }
        else
        {
            this.ViewState["countPage"] = 0;
        }

        if (condition != null && condition != "")
        {
            this.ViewState["condition"] = "&condition=" + condition;
        }
        // Condition here holds the suffix set just above, or an empty string, so both parts chain:
        // condition x with searchtext "a b" gives "&condition=x&searchtext=a+b".
        if (searchText != "")
        {
            this.ViewState["condition"] = Condition + "&searchtext=" + HttpUtility.UrlEncode(searchText);
        }

        System.Collections.Generic.IList<Consult> consultList = ConsultManager.GetConsultByPage(CurrentPage, RowPage, condition, searchText);

        // Clearing DataSourceID lets the repeater bind to the in-memory list, because ASP.NET
        // refuses to bind when both DataSourceID and DataSource are set.
        rptConsult.DataSourceID = null;
        rptConsult.DataSource = consultList;
        rptConsult.DataBind();
        // Runs last because the links depend on CurrentPage, CountPage and Condition, which are
        // all set above.
        SetBtnPage();
    }

    public string GetTheme(bool state,object theme)
    {
        // Wraps the text in strong tags when state is true; theme must not be null, since ToString
        // is called on it either way.
        if (state)
        {
            return "<strong>"+theme.ToString()+"</strong>";
        }
        return theme.ToString();
    }

    public string GetCountryName(object countryId)
    {
        Country  country = CountryManager.GetCountryById(countryId.ToString());
        if (country != null)
        {
            return country.Name.ToString();
        }

        // A non-breaking space keeps the output from being empty when no country matches the id.
        return "&nbsp;";
    }
    /// <summary>
    /// 当前页数
    /// </summary>
    public int CurrentPage
    {
        get
        {
            // Defaults to page 1 when no page number was given.
            if (this.ViewState["currentPage"] == null)
            {
                return 1;
            }
            return Convert.ToInt16(this.ViewState["currentPage"]);
        }
        set
        {
            this.ViewState["currentPage"] = value;
        }
    }

    /// <summary>
    /// 总数
    /// </summary>
    public int Count
    {
        get
        {
            // Convert.ToInt16 turns a missing value into 0.
            return Convert.ToInt16(this.ViewState["countPage"]);
        }
        set
        {
            this.ViewState["countPage"] = value;
        }
    }

    /// <summary>
    /// 总页数
    /// </summary>
    public int CountPage
    {
        get
        {
            int total = 0;
            // Ceiling division: 45 records at 20 per page give 45 / 20 + 1 = 3 pages, 40 records
            // give exactly 2, and 0 records give 0 pages.
            if (Count % RowPage == 0)
            {
                total = Count / RowPage;
            }
            else
            {
                total = Count / RowPage + 1;
            }
            return total;
        }
    }

    /// <summary>
    /// 每页条数
    /// </summary>
    public int RowPage
    {
        get
        {
            if (this.ViewState["rowPage"] == null)
            {
                // Defaults to 20 rows per page; nothing in this class assigns another value.
                return 20;
            }
            return Convert.ToInt16(this.ViewState["rowPage"]);
        }
        set
        {
            this.ViewState["rowPage"] = value;
        }
    }

    /// <summary>
    /// 查询条件
    /// </summary>
    private string Condition
    {
        get
        {
            if (this.ViewState["condition"] == null)
            {
                return "";
            }
            return this.ViewState["condition"].ToString();
        }
        set
        {
            this.ViewState["condition"] = value;
        }
    }

    /// <summary>
    /// 生成页码按钮
    /// </summary>
    public void SetBtnPage()
    {
        // All eight links start disabled, and the cases below enable only those that lead
        // somewhere. With one page, no pages, or a page number above the total, all eight stay
        // disabled.
        pagefirst.Enabled = false;
        pagefirst_2.Enabled = false;
        pageback.Enabled = false;
        pageback_2.Enabled = false;
        pagenext.Enabled = false;
        pagenext_2.Enabled = false;
        pagelast.Enabled = false;
        pagelast_2.Enabled = false;

        // A page strictly between the first and the last enables all eight links, for example page
        // 2 of 3.
        if (CurrentPage > 1 && CurrentPage < CountPage)
        {
            pagefirst.Enabled = true;
            pagefirst_2.Enabled = true;
            pageback.Enabled = true;
            pageback_2.Enabled = true;

            pagenext.Enabled = true;
            pagenext_2.Enabled = true;
            pagelast.Enabled = true;
            pagelast_2.Enabled = true;
        }

        // On the first of several pages only next and last are enabled: page 1 of 3 enables next
        // and last.
        if (CurrentPage == 1 && CurrentPage < CountPage)
        {
            pagenext.Enabled = true;
            pagenext_2.Enabled = true;
            pagelast.Enabled = true;
            pagelast_2.Enabled = true;
        }

        // On the last of several pages only first and back are enabled: page 3 of 3 enables first
        // and back.
        if (CurrentPage == CountPage && CurrentPage > 1)
        {
            pagefirst.Enabled = true;
            pagefirst_2.Enabled = true;
            pageback.Enabled = true;
            pageback_2.Enabled = true;
        }
        // Targets are set even on disabled links, and the Condition suffix carries the filter and
        // search text to every page.
        pagefirst.NavigateUrl = "inquiry.aspx?page=1" + Condition;
        pagefirst_2.NavigateUrl = "inquiry.aspx?page=1" + Condition;
        pageback.NavigateUrl = "inquiry.aspx?page=" + (CurrentPage - 1) + Condition;
        pageback_2.NavigateUrl = "inquiry.aspx?page=" + (CurrentPage - 1) + Condition;

        pagenext.NavigateUrl = "inquiry.aspx?page=" + (CurrentPage + 1) + Condition;
        pagenext_2.NavigateUrl = "inquiry.aspx?page=" + (CurrentPage + 1) + Condition;

        pagelast.NavigateUrl = "inquiry.aspx?page=" + CountPage + Condition;
        pagelast_2.NavigateUrl = "inquiry.aspx?page=" + CountPage + Condition;
    }

    public string GetPageList()
    {
        string returnvalue = "";
        // Builds one option per page from 1 to CountPage, none of them selected; zero pages yield
        // an empty string.
        for (int i = 1; i <= CountPage; i++)
        {
            returnvalue = returnvalue + "<option value='" + i.ToString() + "'>";
            returnvalue = returnvalue + i.ToString() + "</option>";
        }
        return returnvalue;
    }

    private void Delete()
    {        
        // A missing id falls back to "0"; Convert.ToInt16 throws on a value that is not an Int16
        // number.
        string id = Request["inquiry_id"] != null ? Request["inquiry_id"] : "0";
        if (ConsultManager.DeleteConsult(Convert.ToInt16(id)))
        {
            // The backurl value is not URL-encoded, so successful.aspx receives
            // backurl=inquiry.aspx?action=list and action=return as separate parameters.
            Response.Redirect("successful.aspx?success=咨询信息删除成功!&backurl=inquiry.aspx?action=list&action=return");
        }
        else
        {
            Response.Redirect("error.aspx?err=咨询信息删除失败!");
        }
    }
 
}
